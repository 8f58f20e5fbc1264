/*
 * Serializable enum of status values for an LDS spouse sealing date, ending in Blank.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public enum LDSSpouseSealingDateStatus
    {
        /// <summary>
        /// Cancelled is 0 and so the default; Blank is 9.
        /// </summary>
        Cancelled,
        Cleared,
        Completed,
        DNS,
        DNSCAN,
        Pre1970,
        Qualified,
        Submitted,
        Uncleared,
        Blank
    }
}

/*
 * Serializable enum of status values for an LDS child sealing date, ending in Blank.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public enum LDSChildSealingDateStatus
    {
        /// <summary>
        /// Bic is 0 and so the default; Blank is 9.
        /// </summary>
        Bic,
        Cleared,
        Completed,
        DNS,
        Pre1970,
        Qualified,
        Stillborn,
        Submitted,
        Uncleared,
        Blank
    }
}

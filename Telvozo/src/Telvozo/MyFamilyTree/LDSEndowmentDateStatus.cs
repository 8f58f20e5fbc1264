/*
 * Serializable enum of status values for an LDS endowment date, ending in Blank.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public enum LDSEndowmentDateStatus
    {
        /// <summary>
        /// Child is 0 and so the default; Blank is 9.
        /// </summary>
        Child,
        Cleared,
        Completed,
        Infant,
        Qualified,
        Pre1970,
        Stillborn,
        Submitted,
        Uncleared,
        Blank
    }
}

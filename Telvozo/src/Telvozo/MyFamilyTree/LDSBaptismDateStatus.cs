/*
 * Serializable enum of status values for an LDS baptism date, ending in Blank.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public enum LDSBaptismDateStatus
    {
        /// <summary>
        /// Child is 0 and so the default; Blank is 9.
        /// </summary>
        Child,
        Cleared,
        Completed,
        Infant,
        Pre1970,
        Qualified,
        Stillborn,
        Submitted,
        Uncleared,
        Blank
    }
}

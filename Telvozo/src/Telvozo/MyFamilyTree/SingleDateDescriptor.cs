/*
 * Serializable enum that qualifies a single date; None is 0 and so the default.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public enum SingleDateDescriptor
    {
        /// <summary>
        /// Values follow declaration order, so To is 8.
        /// </summary>
        None,
        About,
        Before,
        After,
        Estimated,
        Calculated,
        Interpreted,
        From,
        To
    }
}

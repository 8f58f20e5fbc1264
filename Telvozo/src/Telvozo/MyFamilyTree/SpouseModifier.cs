/*
 * Serializable enum that qualifies a spouse relationship, from Current and Married to Divorced,
 * Deceased and others.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public enum SpouseModifier
    {
        /// <summary>
        /// Current is 0 and so the default; After is 13.
        /// </summary>
        Current,
        NotMarried,
        Unmarried,
        Engaged,
        Former,
        Divorced,
        Deceased,
        Annulled,
        Separated,
        Unknown,
        NotApplicable,
        CommonLaw,
        Married,
        After
    }
}

/*
 * Serializable enum that classifies facts, from broad groups such as Individual and Family to
 * specific kinds such as Birth, Death and Marriage.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public enum FactType
    {
        /// <summary>
        /// Attribute is 0, so an unset FactType field reads as Attribute.
        /// </summary>
        Attribute,
        Individual,
        LDS,
        Family,
        FamilyLDS,
        Custom,
        Event,
        Birth,
        Death,
        Burial,
        Marriage,
        GenericAttribute,
        GenericIndividualAttribute,
        Member,
        Romanized,
        Related
    }
}

/*
 * Serializable enum of the roles a witness can have in a fact, covering ceremonial roles, family
 * relations and a Custom fallback.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public enum FactWitnessType
    {
        /// <summary>
        /// Witness is 0, so it is the default of an unset field; values follow declaration order,
        /// so Custom is 32, and inserting a member shifts the value of every member after it.
        /// </summary>
        Witness,
        GodParent,
        Sponsor,
        Relative,
        Friend,
        Bestman,
        Bridesmaid,
        PageBoy,
        Husband,
        Wife,
        SpousePartner,
        Father,
        Mother,
        Parent,
        Son,
        Daughter,
        Child,
        Brother,
        Sister,
        Sibling,
        GrandFather,
        GrandMother,
        GrandParent,
        GrandSon,
        GrandDaughter,
        GrandChild,
        Cousin,
        Uncle,
        Aunt,
        Neighbor,
        Officiator,
        Clergy,
        Custom
    }
}

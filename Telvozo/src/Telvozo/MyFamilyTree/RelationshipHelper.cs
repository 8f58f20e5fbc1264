namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Tells biological parent-child links from the others, as Person.NaturalParents does: only a
    /// Natural link is biological.
    /// </summary>
    internal static class RelationshipHelper
    {
        /// <summary>Whether the link is biological.</summary>
        internal static bool bjbo(ParentChildModifier modifier)
        {
            return modifier == ParentChildModifier.Natural;
        }

        internal static bool IsNonBiological(ParentChildModifier modifier)
        {
            return !bjbo(modifier);
        }
    }
}

/*
 * Compares two families by id, spouse link and both lists of child relationships, and hashes the
 * same parts. The constructor wires up a spouse link comparer and a single collection comparer for
 * child relationships. That one collection comparer serves both the natural and the non-biological
 * child lists, so both lists are judged by the same rules, including the id setting.
 */
using System.Runtime.CompilerServices;
using Telvozo.Mocks;
using Telvozo.Stubs;

namespace Telvozo.Records
{
    /// <summary>
    /// Compares two <see cref="MyFamilyTree.Family"/>s.
    /// </summary>
    /// <remarks>
    /// Checks if two <see cref="MyFamilyTree.Family"/>s are identical.
    /// </remarks>
    internal partial class FamilyEqualityComparer : Telvozo.MyFamilyTree.ObjectBaseComparer<Telvozo.MyFamilyTree.Family>
    {
        private Telvozo.MyFamilyTree.ObjectCollectionComparer<Telvozo.MyFamilyTree.ChildRelationship> m_ChildComparer;
        private Telvozo.MyFamilyTree.ObjectBaseComparer<Telvozo.MyFamilyTree.SpouseLink> m_SpouseComparer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FamilyEqualityComparer(bool checkId = false)
        {
            ContextPublisherStub.VerifyFailureUtils();
            m_SpouseComparer = new SpouseComparers.SpouseLinkComparer(false);
            FindSupportedTag(this);
            CheckId = checkId;

            // Built with false and then given checkId explicitly, so the child relationships are
            // compared with the same id setting as the family itself.
            ChildRelationshipEqualityComparer childComparer = new ChildRelationshipEqualityComparer(false);
            childComparer.CheckId = checkId;
            m_ChildComparer = new Telvozo.MyFamilyTree.ObjectCollectionComparer<Telvozo.MyFamilyTree.ChildRelationship>()
            {
                Comparer = childComparer
            };
        }

        internal static void FindSupportedTag(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Telvozo.MyFamilyTree.Family x, Telvozo.MyFamilyTree.Family y)
        {
            if (x == null || y == null)
            {
                return false;
            }

            if (!IsIdEqual(x, y))
            {
                return false;
            }

            // The spouse link is passed as is, even when null, so how a null link is treated is
            // left to the spouse comparer.
            if (!m_SpouseComparer.Equals(x.SpouseRelationship, y.SpouseRelationship))
            {
                return false;
            }

            if (!m_ChildComparer.Equals(x.NaturalChildrenRels, y.NaturalChildrenRels))
            {
                return false;
            }

            // Natural and non-biological children are compared as separate lists, so a child that
            // appears in the other list does not count as a match.
            return m_ChildComparer.Equals(x.NonBiologicalChildrenRels, y.NonBiologicalChildrenRels);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(Telvozo.MyFamilyTree.Family family)
        {
            int hash = FnvHashFolding.Offset;
            GetIdHashCode(family, ref hash);
            // A missing spouse link contributes 0 instead of being passed to the spouse comparer.
            FnvHashFolding.FoldIn(ref hash, family.SpouseRelationship == null ? 0 : m_SpouseComparer.GetHashCode(family.SpouseRelationship));
            FnvHashFolding.FoldIn(ref hash, m_ChildComparer.GetHashCode(family.NaturalChildrenRels));
            FnvHashFolding.FoldIn(ref hash, m_ChildComparer.GetHashCode(family.NonBiologicalChildrenRels));
            return hash;
        }
    }
}

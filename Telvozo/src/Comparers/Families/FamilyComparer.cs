/*
 * Compares Family values by their spouse relationship and both child-relationship lists, after the
 * base-class Id check. The checkId flag given to the constructor sets CheckId and is also passed
 * to the ChildRelationshipComparer used for each child list. GetHashCode combines the spouse hash,
 * or 0 when there is no spouse relationship, with the hashes of both child lists.
 */
using App.Comparers;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace Comparers.Families
{
    internal class FamilyComparer : ObjectBaseComparer<Family>
    {
        /// <summary>
        /// Wraps a ChildRelationshipComparer in a CollectionComparer so that whole lists of child
        /// relationships can be compared and hashed.
        /// </summary>
        private readonly CollectionComparer<ChildRelationship> childrenComparer;
        /// <summary>
        /// Built with false, whatever checkId this FamilyComparer was given.
        /// </summary>
        private readonly SpouseComparers.SpouseLinkComparer spouseComparer = new SpouseComparers.SpouseLinkComparer(false);

        public FamilyComparer(bool checkId = false)
        {
            CheckId = checkId;
            childrenComparer = new CollectionComparer<ChildRelationship> { Comparer = new ChildRelationshipComparer(checkId) };
        }

        public override bool Equals(Family a, Family b)
        {
            if (a != null)
            {
                if (b != null)
                {
                    // both a and b are not null
                    if (IsIdEqual(a, b))
                    {
                        // all created families that do not yet have been added will have that Id as well, so need to compare property values anyway
                        if (spouseComparer.Equals(a.SpouseRelationship, b.SpouseRelationship))
                        {
                            // The same collection comparer checks natural and non-biological
                            // children, and each list is compared only with its counterpart.
                            if (childrenComparer.Equals(a.NaturalChildrenRels, b.NaturalChildrenRels))
                            {
                                if (childrenComparer.Equals(a.NonBiologicalChildrenRels, b.NonBiologicalChildrenRels))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        public override int GetHashCode(Family a)
        {
            int hash = GetIdHashCode(a);

            var spouseLink = a.SpouseRelationship;
            // A missing spouse relationship adds 0 instead of being passed to the spouse comparer.
            Fnv1aHasher.Combine(ref hash,
                spouseLink == null ? 0 : spouseComparer.GetHashCode(a.SpouseRelationship));

            Fnv1aHasher.Combine(ref hash, childrenComparer.GetHashCode(a.NaturalChildrenRels));
            Fnv1aHasher.Combine(ref hash, childrenComparer.GetHashCode(a.NonBiologicalChildrenRels));

            return hash;
        }
    }
}

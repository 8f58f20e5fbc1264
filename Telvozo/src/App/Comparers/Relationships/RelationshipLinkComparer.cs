/*
 * Compares relationship links by concrete type, handing parent-child links and spouse links to
 * separate comparers from a second registry. The hash follows the same dispatch, so equal links
 * hash alike.
 */
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace App.Comparers.Relationships
{

    internal class RelationshipLinkComparer : ObjectBaseComparer<RelationshipLink>
    {

        public RelationshipLinkComparer(bool CheckId = false)
        {
            // The flag is only stored here; the Equals and GetHashCode below make no inherited id
            // check themselves.
            this.CheckId = CheckId;
        }

        public override bool Equals(RelationshipLink a, RelationshipLink b)
        {
            // If either side is a parent-child link, both must be, so a parent-child link compared
            // with a spouse link returns false here.
            if (a is ParentChildLink || b is ParentChildLink)
            {
                var parentChildLink1 = a as ParentChildLink;
                if (parentChildLink1 == null) return false;
                var parentChildLink2 = b as ParentChildLink;
                if (parentChildLink2 == null) return false;

                return Comparers2.ComparerRegistry.GetLinkComparer().Equals(parentChildLink1, parentChildLink2);
            }

            if (a is SpouseLink || b is SpouseLink)
            {
                var spouseLink1 = a as SpouseLink;
                if (spouseLink1 == null) return false;
                var spouseLink2 = b as SpouseLink;
                if (spouseLink2 == null) return false;

                return Comparers2.ComparerRegistry.GetReferenceComparer().Equals(spouseLink1, spouseLink2);
            }

            // Links of any other type, and nulls, never compare equal.
            return false;
        }

        public override int GetHashCode(RelationshipLink a)
        {
            var hash = Fnv1aHasher.Offset;

            var parentChildLink = a as ParentChildLink;
            if (parentChildLink != null)
            {
                return Comparers2.ComparerRegistry.GetLinkComparer().GetHashCode(parentChildLink);
            }

            var spouseLink = a as SpouseLink;
            if (spouseLink != null)
            {
                return Comparers2.ComparerRegistry.GetReferenceComparer().GetHashCode(spouseLink);
            }

            // All other link types share the offset value as their hash.
            return hash;
        }
    }

}

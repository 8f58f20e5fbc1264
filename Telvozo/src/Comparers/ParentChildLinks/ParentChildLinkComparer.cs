/*
 * Compares ParentChildLink values by the base-class Id check and by ParentChildModifier. The
 * custom modifier text is looked at only when the modifier is Custom. The constructor's checkId
 * sets CheckId.
 */
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace Comparers.ParentChildLinks
{
    internal class ParentChildLinkComparer : ObjectBaseComparer<ParentChildLink>
    {
        public ParentChildLinkComparer(bool checkId = false)
        {
            CheckId = checkId;
        }

        public override bool Equals(ParentChildLink a, ParentChildLink b)
        {
            // A null on either side gives false.
            if (a == null || b == null)
            {
                return false;
            }

            if (IsIdEqual(a, b) == false)
            {
                return false;
            }

            if (a.ParentChildModifier != b.ParentChildModifier)
            {
                return false;
            }

            // Links with a non-Custom modifier are equal without looking at the text. For two
            // Custom links, "Foster" and "foster" match because the comparison ignores case.
            return a.ParentChildModifier != ParentChildModifier.Custom ||
                   StringComparers.OrdinalIgnoreCase.Equals(a.CustomParentChildModifier, b.CustomParentChildModifier);
        }

        public override int GetHashCode(ParentChildLink a)
        {
            int hash = GetIdHashCode(a);

            Fnv1aHasher.Combine(ref hash, a.ParentChildModifier.GetHashCode());

            // The custom text joins the hash only for Custom, as in Equals, so text on other
            // modifiers cannot change the hash.
            if (a.ParentChildModifier == ParentChildModifier.Custom)
            {
                Fnv1aHasher.Combine(ref hash, StringComparers.OrdinalIgnoreCase.GetHashCode(a.CustomParentChildModifier));
            }

            return hash;
        }
    }
}

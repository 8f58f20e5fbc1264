/*
 * Compares MtDNASNP entries on id and Difference only, and hashes those two values; MtDNAComparer
 * uses it as the element comparer for its SNP collection.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    class MtDNASNPComparer : ObjectBaseComparer<MtDNASNP>
    {
        public override bool Equals(MtDNASNP a, MtDNASNP b)
        {
            return !(a == null || b == null || (!IsIdEqual(a, b) || !StringExtensions.EqualsOrBothEmpty(a.Difference, b.Difference, false)));
        }

        public override int GetHashCode(MtDNASNP a)
        {
            int num;
            int hash = FNVHash.Offset;
            // A null or empty Difference contributes 0.
            num = (String.IsNullOrEmpty(a.Difference)) ? 0 : a.Difference.GetHashCode();
            GetIdHashCode(a, ref hash);
            FNVHash.FNVHashNextWord(ref hash, num);
            return hash;
        }
    }
}

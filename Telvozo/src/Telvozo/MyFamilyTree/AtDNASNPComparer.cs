/*
 * Compares AtDNASNP entries by id, RSID, Chromosome, Genotype and Position, and hashes the same
 * five values. AtDNAComparer uses it as the element comparer of its SNP collection comparer.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    class AtDNASNPComparer : ObjectBaseComparer<AtDNASNP>
    {
        public override bool Equals(AtDNASNP a, AtDNASNP b)
        {
            // Either argument null gives false; otherwise the id and all four strings must match.
            return !(a == null || b == null || (!IsIdEqual(a, b) || !StringExtensions.EqualsOrBothEmpty(a.RSID, b.RSID, false) || !StringExtensions.EqualsOrBothEmpty(a.Chromosome, b.Chromosome, false) || !StringExtensions.EqualsOrBothEmpty(a.Genotype, b.Genotype, false) || !StringExtensions.EqualsOrBothEmpty(a.Position, b.Position, false)));
        }

        public override int GetHashCode(AtDNASNP a)
        {
            int num;
            int num2;
            int num3;
            int hash = FNVHash.Offset;
            num = (String.IsNullOrEmpty(a.Chromosome)) ? 0 : a.Chromosome.GetHashCode();
            num2 = (String.IsNullOrEmpty(a.RSID)) ? 0 : a.RSID.GetHashCode();
            num3 = (String.IsNullOrEmpty(a.Genotype)) ? 0 : a.Genotype.GetHashCode();
            GetIdHashCode(a, ref hash);
            // RSID is folded in before Chromosome even though it is computed after it; each FNV
            // step depends on the previous hash, so reordering these calls changes the result.
            FNVHash.FNVHashNextWord(ref hash, num2);
            FNVHash.FNVHashNextWord(ref hash, num);
            FNVHash.FNVHashNextWord(ref hash, num3);
            FNVHash.FNVHashNextWord(ref hash, (String.IsNullOrEmpty(a.Position)) ? 0 : a.Position.GetHashCode());
            return hash;
        }
    }
}

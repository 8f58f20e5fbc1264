/*
 * Compares two YDNA records on id, Name, Description and Haplogroup, then passes the STR list, the
 * SNP list and the notes to comparers from ComparerRegistry, stopping at the first mismatch.
 * GetHashCode mixes the same seven values into the id hash with Fnv1aHasher.Combine, so records
 * that Equals accepts share a hash.
 */
using System;

using Telvozo.MyFamilyTree;

using App.Comparers;
using App.Hashing;

namespace Comparers.YDna
{
  class YDnaComparer : ObjectBaseComparer<YDNA>
  {
    public override bool Equals(YDNA a, YDNA b)
    {
      if (a == null || b == null)
        return false;

      if (IsIdEqual(a, b) == false)
        return false;

      if (StringComparers.GetOrdinal().Equals(a.Name, b.Name) == false)
        return false;

      if (StringComparers.GetOrdinal().Equals(a.Description, b.Description) == false)
        return false;

      if (StringComparers.GetOrdinal().Equals(a.Haplogroup, b.Haplogroup) == false)
        return false;

      // For example, two records that are equal in every string field but have different STRs are
      // rejected here, and the SNP and note checks never run.
      if (ComparerRegistry.GetYdnaStrComparer().Equals(a.STRs, b.STRs) == false)
        return false;

      if (ComparerRegistry.GetYdnaSnpComparer().Equals(a.SNPs, b.SNPs) == false)
        return false;

      // a.Notes and b.Notes are dereferenced, so both must be non-null.
      if (ComparerRegistry.GetNoteComparer().Equals(a.Notes.Notes, b.Notes.Notes) == false)
        return false;

      return true;
    }

    public override int GetHashCode(YDNA a)
    {
      int hash_code = 0;

      hash_code = GetIdHashCode(a);
      Fnv1aHasher.Combine(ref hash_code, StringComparers.GetOrdinal().GetHashCode(a.Name));
      Fnv1aHasher.Combine(ref hash_code, StringComparers.GetOrdinal().GetHashCode(a.Description));
      Fnv1aHasher.Combine(ref hash_code, StringComparers.GetOrdinal().GetHashCode(a.Haplogroup));
      Fnv1aHasher.Combine(ref hash_code, ComparerRegistry.GetYdnaStrComparer().GetHashCode(a.STRs));
      Fnv1aHasher.Combine(ref hash_code, ComparerRegistry.GetYdnaSnpComparer().GetHashCode(a.SNPs));
      Fnv1aHasher.Combine(ref hash_code, ComparerRegistry.GetNoteComparer().GetHashCode(a.Notes.Notes));

      return hash_code;
    }
  }
}

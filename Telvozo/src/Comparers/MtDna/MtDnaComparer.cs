/*
 * Compares two MtDNA records field by field: first the id, then four strings, then the SNP list
 * and the notes list through comparers taken from ComparerRegistry. GetHashCode folds the same
 * fields, in the same order, into one value with Fnv1aHasher.Combine, which keeps hashes
 * consistent with Equals.
 */
using System;

using Telvozo.MyFamilyTree;

using App.Comparers;
using App.Hashing;

namespace Comparers.MtDna
{
  class MtDnaComparer : ObjectBaseComparer<MtDNA>
  {
    public override bool Equals(MtDNA a, MtDNA b)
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

      if (StringComparers.GetOrdinal().Equals(a.ReferenceSample, b.ReferenceSample) == false)
        return false;

      // The SNP and note collections are judged by the registry's comparers rather than by this
      // class, so their matching rules decide this result too.
      if (ComparerRegistry.GetMtDnaSnpComparer().Equals(a.SNPs, b.SNPs) == false)
        return false;

      // a.Notes and b.Notes must be non-null here, because their Notes member is read.
      if (ComparerRegistry.GetNoteComparer().Equals(a.Notes.Notes, b.Notes.Notes) == false)
        return false;

      return true;
    }

    public override int GetHashCode(MtDNA a)
    {
      int hash_code = 0;

      hash_code = GetIdHashCode(a);
      Fnv1aHasher.Combine(ref hash_code, StringComparers.GetOrdinal().GetHashCode(a.Name));
      Fnv1aHasher.Combine(ref hash_code, StringComparers.GetOrdinal().GetHashCode(a.Description));
      Fnv1aHasher.Combine(ref hash_code, StringComparers.GetOrdinal().GetHashCode(a.Haplogroup));
      Fnv1aHasher.Combine(ref hash_code, StringComparers.GetOrdinal().GetHashCode(a.ReferenceSample));

      Fnv1aHasher.Combine(ref hash_code, ComparerRegistry.GetMtDnaSnpComparer().GetHashCode(a.SNPs));
      Fnv1aHasher.Combine(ref hash_code, ComparerRegistry.GetNoteComparer().GetHashCode(a.Notes.Notes));

      return hash_code;
    }
  }
}

/*
 * Treats two YDNASNP entries as equal when id, RSID, Position and Genotype all match, and builds a
 * matching hash from those four values.
 */
using System;

using Telvozo.MyFamilyTree;

using App.Comparers;
using App.Hashing;

namespace Comparers.YSnp
{
  class YDnaSnpComparer : ObjectBaseComparer<YDNASNP>
  {
    public override bool Equals(YDNASNP a, YDNASNP b)
    {
      if (a == null || b == null)
        return false;

      if (IsIdEqual(a, b) == false)
        return false;

      if (StringComparers.GetOrdinal().Equals(a.RSID, b.RSID) == false)
        return false;

      if (StringComparers.GetOrdinal().Equals(a.Position, b.Position) == false)
        return false;

      if (StringComparers.GetOrdinal().Equals(a.Genotype, b.Genotype) == false)
        return false;

      return true;
    }

    public override int GetHashCode(YDNASNP a)
    {
      int hash_code = 0;

      hash_code = GetIdHashCode(a);
      Fnv1aHasher.Combine(ref hash_code, StringComparers.GetOrdinal().GetHashCode(a.RSID));
      // Genotype is mixed in before Position, unlike the Equals order. Because Combine works in
      // place on a running value, swapping these lines changes the resulting hashes, though
      // equality stays the same.
      Fnv1aHasher.Combine(ref hash_code, StringComparers.GetOrdinal().GetHashCode(a.Genotype));
      Fnv1aHasher.Combine(ref hash_code, StringComparers.GetOrdinal().GetHashCode(a.Position));

      return hash_code;
    }
  }
}

/*
 * Treats two MtDNASNP entries as equal when their ids match and their Difference strings are equal
 * under the ordinal comparer, and hashes those same two values.
 */
using System;

using Telvozo.MyFamilyTree;

using App.Comparers;
using App.Hashing;

namespace Comparers.MtSnp
{
  class MtDnaSnpComparer : ObjectBaseComparer<MtDNASNP>
  {
    public override bool Equals(MtDNASNP a, MtDNASNP b)
    {
      if (a == null || b == null)
        return false;

      if (IsIdEqual(a, b) == false)
        return false;

      if (StringComparers.GetOrdinal().Equals(a.Difference, b.Difference) == false)
        return false;

      return true;
    }

    public override int GetHashCode(MtDNASNP a)
    {
      int hash_code = 0;

      hash_code = GetIdHashCode(a);
      // Combine updates hash_code in place, mixing the Difference hash into the id hash.
      Fnv1aHasher.Combine(ref hash_code, StringComparers.GetOrdinal().GetHashCode(a.Difference));

      return hash_code;
    }
  }
}

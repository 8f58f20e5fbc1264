/*
 * Decides whether two AtDNASTR records match by id, Marker and Repeats, and builds a hash from the
 * same three values, so any pair that Equals accepts also hashes alike.
 */
using System;

using Telvozo.MyFamilyTree;

using App.Comparers;
using App.Hashing;

namespace Comparers.AtStr
{
  class AtDnaStrComparer : ObjectBaseComparer<AtDNASTR>
  {
    public override bool Equals(AtDNASTR a, AtDNASTR b)
    {
      // A null on either side makes the pair unequal before any property is read.
      if (a == null || b == null)
        return false;

      if (IsIdEqual(a, b) == false)
        return false;

      if (StringComparers.GetOrdinal().Equals(a.Marker, b.Marker) == false)
        return false;

      if (StringComparers.GetOrdinal().Equals(a.Repeats, b.Repeats) == false)
        return false;

      return true;
    }

    public override int GetHashCode(AtDNASTR a)
    {
      int hash_code = 0;

      hash_code = GetIdHashCode(a);
      Fnv1aHasher.Combine(ref hash_code, StringComparers.GetOrdinal().GetHashCode(a.Marker));
      Fnv1aHasher.Combine(ref hash_code, StringComparers.GetOrdinal().GetHashCode(a.Repeats));

      return hash_code;
    }
  }
}

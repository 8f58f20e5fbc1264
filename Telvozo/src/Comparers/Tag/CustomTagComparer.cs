/*
 * Compares CustomTag values by Level, Tag and Data only. Unlike the other comparers here, it
 * implements IEqualityComparer directly and has no id check.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Telvozo.MyFamilyTree;

using App.Hashing;

namespace Comparers.Tag
{
  class CustomTagComparer : IEqualityComparer<CustomTag>
  {
    public bool Equals(CustomTag a, CustomTag b)
    {
      if (a == null || b == null)
        return false;

      if (StringComparers.GetOrdinal().Equals(a.Level, b.Level) == false)
        return false;

      if (StringComparers.GetOrdinal().Equals(a.Tag, b.Tag) == false)
        return false;

      if (StringComparers.GetOrdinal().Equals(a.Data, b.Data) == false)
        return false;

      return true;
    }

    public int GetHashCode(CustomTag a)
    {
      // With no id hash to start from, the seed is Fnv1aHasher.Offset. Level, Data and Tag are
      // then mixed in, an order that differs from Equals but covers the same three fields.
      int hash_code = Fnv1aHasher.Offset;

      Fnv1aHasher.Combine(ref hash_code, StringComparers.GetOrdinal().GetHashCode(a.Level));
      Fnv1aHasher.Combine(ref hash_code, StringComparers.GetOrdinal().GetHashCode(a.Data));
      Fnv1aHasher.Combine(ref hash_code, StringComparers.GetOrdinal().GetHashCode(a.Tag));

      return hash_code;
    }
  }
}

/*
 * Compares objects by their Id string alone, ordinally, with any null argument counting as
 * unequal.
 */
using System;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;

namespace ObjectComparers
{
  internal class ObjectIdComparer<T> : IEqualityComparer<T> where T : ObjectBase
  {
    public bool Equals(T a, T b)
    {
      return !ReferenceEquals(a, null) && !ReferenceEquals(b, null) && StringComparers.Ordinal.Equals(a.Id, b.Id);
    }

    public int GetHashCode(T a)
    {
      return StringComparers.Ordinal.GetHashCode(a.Id);
    }
  }
}

/*
 * Treats two names as equal when their given names, prefix, suffix, surname and surname prefix all
 * match under one ordinal string comparer, and hashes those same five strings.
 */
using System.Collections.Generic;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace NameComparison
{
   internal class NameEqualityComparer : IEqualityComparer<Name>
   {
      public bool Equals(Name a, Name b)
      {
         // Returns false if either name is null, so two nulls are unequal too.
         if (a == null || b == null)
         {
            return false;
         }

         OrdinalStringComparer comparer = StringComparers.GetOrdinal();

         return comparer.Equals(a.Names, b.Names)
            && comparer.Equals(a.Prefix, b.Prefix)
            && comparer.Equals(a.Suffix, b.Suffix)
            && comparer.Equals(a.Surname, b.Surname)
            && comparer.Equals(a.SurnamePrefix, b.SurnamePrefix);
      }

      public int GetHashCode(Name a)
      {
         OrdinalStringComparer comparer = StringComparers.GetOrdinal();

         // Starts from the FNV-1a offset and folds in each part's hash, matching the fields
         // checked in Equals.
         int hash = Fnv1aHasher.Offset;
         Fnv1aHasher.Combine(ref hash, comparer.GetHashCode(a.Names));
         Fnv1aHasher.Combine(ref hash, comparer.GetHashCode(a.Prefix));
         Fnv1aHasher.Combine(ref hash, comparer.GetHashCode(a.Suffix));
         Fnv1aHasher.Combine(ref hash, comparer.GetHashCode(a.Surname));
         Fnv1aHasher.Combine(ref hash, comparer.GetHashCode(a.SurnamePrefix));
         return hash;
      }
   }
}

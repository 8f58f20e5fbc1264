/*
 * Decides when two FamilyProperties values count as equal for hashed collections. Five text fields
 * are compared ordinally and Comment through the registry's date comparer, and the hash is built
 * from the same six fields with the same comparers, so equal values always hash alike.
 */
using App.Hashing;
using Telvozo.MyFamilyTree;
using Comparers2;

namespace App.Comparison
{
    /// <summary>
    /// Equality compares six fields; the hash takes in the same six.
    /// </summary>
    internal class FamilyPropertiesComparer : System.Collections.Generic.IEqualityComparer<FamilyProperties>
    {
        public bool Equals(FamilyProperties a, FamilyProperties b)
        {
            // Either argument being null gives false, so two nulls are not equal either.
            if (a == null)
                return false;
            else if (b == null)
                return false;
            else
                return StringComparers.GetOrdinal().Equals(a.Copyright, b.Copyright)
                    && StringComparers.GetOrdinal().Equals(a.Title, b.Title)
                    && StringComparers.GetOrdinal().Equals(a.Language, b.Language)
                    && ComparerRegistry.GetDateComparer().Equals(a.Comment, b.Comment)
                    && StringComparers.GetOrdinal().Equals(a.PlaceFormat, b.PlaceFormat)
                    && StringComparers.GetOrdinal().Equals(a.HomePersonId, b.HomePersonId);
        }

        public int GetHashCode(FamilyProperties a)
        {
            int Offset = default;
            // Starts from the hasher's offset and folds each field's hash into the running value
            // through the ref argument. The order differs from Equals, which is harmless because
            // every call uses this same order.
            Offset = Fnv1aHasher.Offset;
            Fnv1aHasher.Combine(ref Offset, StringComparers.GetOrdinal().GetHashCode(a.Copyright));
            Fnv1aHasher.Combine(ref Offset, StringComparers.GetOrdinal().GetHashCode(a.Title));
            Fnv1aHasher.Combine(ref Offset, ComparerRegistry.GetDateComparer().GetHashCode(a.Comment));
            Fnv1aHasher.Combine(ref Offset, StringComparers.GetOrdinal().GetHashCode(a.PlaceFormat));
            Fnv1aHasher.Combine(ref Offset, StringComparers.GetOrdinal().GetHashCode(a.Language));
            Fnv1aHasher.Combine(ref Offset, StringComparers.GetOrdinal().GetHashCode(a.HomePersonId));
            return Offset;
        }
    }
}

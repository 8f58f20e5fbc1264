/*
 * Equality comparer for CustomUniqueId that has no base-class Id step, unlike the other comparers
 * here. Two values are equal when Kind matches and Id and Type match ordinal and
 * case-insensitively.
 */
using System.Collections.Generic;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace Comparers.CustomIds
{
    internal class CustomUniqueIdComparer : IEqualityComparer<CustomUniqueId>
    {
        public bool Equals(CustomUniqueId a, CustomUniqueId b)
        {
            // A null on either side, or on both, gives false.
            if (a != null)
            {
                // both a and b are not null
                if (b != null)
                {
                    if (a.Kind == b.Kind)
                    {
                        if (StringComparers.OrdinalIgnoreCase.Equals(a.Id, b.Id))
                        {
                            if (StringComparers.OrdinalIgnoreCase.Equals(a.Type, b.Type))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        public int GetHashCode(CustomUniqueId a)
        {
            // Hashing starts from the Fnv1aHasher offset and folds in Id, Type and Kind, the same
            // three values Equals compares. a must not be null.
            int num = Fnv1aHasher.Offset;
            Fnv1aHasher.Combine(ref num, StringComparers.OrdinalIgnoreCase.GetHashCode(a.Id));
            Fnv1aHasher.Combine(ref num, StringComparers.OrdinalIgnoreCase.GetHashCode(a.Type));
            Fnv1aHasher.Combine(ref num, a.Kind.GetHashCode());
            return num;
        }
    }
}

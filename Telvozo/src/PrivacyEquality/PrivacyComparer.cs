/*
 * Two Privacy settings are equal when both their IsReadOnly and IsPrivate flags match, and the
 * hash mixes exactly those two flags into Fnv1aHasher.Offset.
 */
using System.Collections.Generic;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace PrivacyEquality
{
    internal class PrivacyComparer : IEqualityComparer<Privacy>
    {
        public bool Equals(Privacy x, Privacy y)
        {
            // A null on either side, or on both, returns false.
            if (x == null || y == null)
                return false;

            return x.IsReadOnly == y.IsReadOnly
                && x.IsPrivate == y.IsPrivate;
        }

        public int GetHashCode(Privacy x)
        {
            int hash = Fnv1aHasher.Offset;
            Fnv1aHasher.Combine(ref hash, x.IsReadOnly.GetHashCode());
            Fnv1aHasher.Combine(ref hash, x.IsPrivate.GetHashCode());
            return hash;
        }
    }
}

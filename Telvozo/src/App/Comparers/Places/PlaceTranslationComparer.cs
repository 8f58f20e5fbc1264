/*
 * Matches place translations on description and language using ordinal string comparison, and
 * hashes the same two fields with FNV-1a from the hasher's offset seed.
 */
using System.Collections.Generic;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace App.Comparers.Places
{

    internal class PlaceTranslationComparer : IEqualityComparer<PlaceTranslation>
    {

        public bool Equals(PlaceTranslation a, PlaceTranslation b)
        {
            // Null on either side, even both, counts as not equal.
            if (a == null) return false;
            if (b == null) return false;

            if (!StringComparers.Ordinal.Equals(a.Description, b.Description)) return false;
            if (!StringComparers.Ordinal.Equals(a.Language, b.Language)) return false;

            return true;
        }

        public int GetHashCode(PlaceTranslation a)
        {
            // No id takes part, unlike the comparers built on ObjectBaseComparer.
            var hash = Fnv1aHasher.Offset;
            Fnv1aHasher.Combine(ref hash, StringComparers.Ordinal.GetHashCode(a.Description));
            Fnv1aHasher.Combine(ref hash, StringComparers.Ordinal.GetHashCode(a.Language));

            return hash;
        }
    }

}

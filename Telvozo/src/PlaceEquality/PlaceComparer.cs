/*
 * Treats two Place records as equal when their description, latitude, longitude, format and
 * language match under the ordinal string comparer and their custom ids, translations and notes
 * match under registry comparers. The hash folds the same eight values, in the same order, into
 * Fnv1aHasher.Offset, so places that compare equal hash alike.
 */
using System.Collections.Generic;
using App.Comparers;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace PlaceEquality
{
    internal class PlaceComparer : IEqualityComparer<Place>
    {
        public bool Equals(Place x, Place y)
        {
            // A null on either side, even both, returns false, so two missing places are never
            // equal.
            if (x == null || y == null)
                return false;

            var strings = StringComparers.GetOrdinal();
            // The && chain returns false at the first differing value, reaching the registry
            // comparers only after all five text values match.
            return strings.Equals(x.Description, y.Description)
                && strings.Equals(x.Latitude, y.Latitude)
                && strings.Equals(x.Longitude, y.Longitude)
                && strings.Equals(x.Format, y.Format)
                && strings.Equals(x.Language, y.Language)
                && ComparerRegistry.GetCustomUniqueIdComparer().Equals(x.CustomIds, y.CustomIds)
                && ComparerRegistry.GetPlaceTranslationComparer().Equals(x.Translations, y.Translations)
                && ComparerRegistry.GetNoteComparer().Equals(x.Notes.Notes, y.Notes.Notes);
        }

        public int GetHashCode(Place x)
        {
            var strings = StringComparers.GetOrdinal();
            int hash = Fnv1aHasher.Offset;
            Fnv1aHasher.Combine(ref hash, strings.GetHashCode(x.Description));
            Fnv1aHasher.Combine(ref hash, strings.GetHashCode(x.Latitude));
            Fnv1aHasher.Combine(ref hash, strings.GetHashCode(x.Longitude));
            Fnv1aHasher.Combine(ref hash, strings.GetHashCode(x.Format));
            Fnv1aHasher.Combine(ref hash, strings.GetHashCode(x.Language));
            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetCustomUniqueIdComparer().GetHashCode(x.CustomIds));
            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetPlaceTranslationComparer().GetHashCode(x.Translations));
            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetNoteComparer().GetHashCode(x.Notes.Notes));
            return hash;
        }
    }
}

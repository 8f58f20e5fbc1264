/*
 * Compares name translations on name, language and six string collections (prefixes, names,
 * suffixes, nicknames, surnames, surname prefixes), passing each collection to the registry's
 * string-key comparer, and folds the same fields into an FNV-1a hash.
 */
using System.Collections.Generic;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace App.Comparers.Names
{

    internal class NameTranslationComparer : IEqualityComparer<NameTranslation>
    {

        public bool Equals(NameTranslation a, NameTranslation b)
        {
            // A null on either side, including both, gives false rather than equality.
            if (a == null) return false;
            if (b == null) return false;

            if (!StringComparers.Ordinal.Equals(a.Name, b.Name)) return false;
            if (!StringComparers.Ordinal.Equals(a.Language, b.Language)) return false;

            // The comparer is fetched from the registry on each call rather than kept in a field,
            // so this class holds no state of its own.
            if (!ComparerRegistry.GetStringKeyComparer().Equals(a.Prefixes, b.Prefixes)) return false;
            if (!ComparerRegistry.GetStringKeyComparer().Equals(a.Names, b.Names)) return false;
            if (!ComparerRegistry.GetStringKeyComparer().Equals(a.Suffixes, b.Suffixes)) return false;

            if (!ComparerRegistry.GetStringKeyComparer().Equals(a.Nicknames, b.Nicknames)) return false;
            if (!ComparerRegistry.GetStringKeyComparer().Equals(a.Surnames, b.Surnames)) return false;
            if (!ComparerRegistry.GetStringKeyComparer().Equals(a.SurnamePrefixes, b.SurnamePrefixes)) return false;

            return true;
        }

        public int GetHashCode(NameTranslation a)
        {
            // Fields are combined here in a different order from Equals. Only the order within
            // this method matters, so equal translations still hash alike.
            var hash = Fnv1aHasher.Offset;
            Fnv1aHasher.Combine(ref hash, StringComparers.Ordinal.GetHashCode(a.Name));

            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetStringKeyComparer().GetHashCode(a.Prefixes));
            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetStringKeyComparer().GetHashCode(a.Names));
            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetStringKeyComparer().GetHashCode(a.Nicknames));
            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetStringKeyComparer().GetHashCode(a.SurnamePrefixes));
            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetStringKeyComparer().GetHashCode(a.Surnames));
            Fnv1aHasher.Combine(ref hash, ComparerRegistry.GetStringKeyComparer().GetHashCode(a.Suffixes));

            Fnv1aHasher.Combine(ref hash, StringComparers.Ordinal.GetHashCode(a.Language));

            return hash;
        }
    }

}

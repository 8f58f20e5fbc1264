/*
 * Treats two flat notes as equal when the inherited id check passes and their format, language and
 * text match ordinally. Hashes those fields with FNV-1a, starting from the inherited id hash.
 */
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace App.Comparers.Notes
{

    internal class FlatNoteComparer : ObjectBaseComparer<FlatNote>
    {

        public override bool Equals(FlatNote a, FlatNote b)
        {
            if (a == null) return false;
            if (b == null) return false;

            if (!this.IsIdEqual(a, b)) return false;

            // Ordinal comparison is case-sensitive, so "Text" and "text" differ.
            if (!StringComparers.Ordinal.Equals(a.Format, b.Format)) return false;
            if (!StringComparers.Ordinal.Equals(a.Language, b.Language)) return false;
            if (!StringComparers.Ordinal.Equals(a.Text, b.Text)) return false;

            return true;
        }

        public override int GetHashCode(FlatNote a)
        {
            var hash = GetIdHashCode(a);
            Fnv1aHasher.Combine(ref hash, StringComparers.Ordinal.GetHashCode(a.Format));
            Fnv1aHasher.Combine(ref hash, StringComparers.Ordinal.GetHashCode(a.Language));
            Fnv1aHasher.Combine(ref hash, StringComparers.Ordinal.GetHashCode(a.Text));

            return hash;
        }
    }

}

/*
 * Decides whether two repository citations of a source match on ID, multimedia type, call number,
 * repository and notes, with text compared ASCII case-insensitively. GetHashCode folds the same
 * fields through Fnv1aHasher with the same string and note comparers, so values that Equals treats
 * as equal hash alike.
 */
#nullable enable
using App.Comparers;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace SourceComparers
{
    class SourceRepositoryCitationComparer : ObjectBaseComparer<SourceRepositoryCitation>
    {
        public override bool Equals(
            SourceRepositoryCitation? a,
            SourceRepositoryCitation? b)
        {
            // A null on either side gives false, even when both are null. The custom type text
            // counts only when both types are Custom, so two non-Custom citations that differ only
            // in CustomMultimediaType still match.
            return
                a != null &&
                b != null &&
                IsIdEqual(a, b) &&
                a.MultimediaType == b.MultimediaType &&
                (a.MultimediaType != MultimediaType.Custom ||
                    StringComparers.AsciiCaseInsensitive.Equals(a.CustomMultimediaType, b.CustomMultimediaType)) &&

                StringComparers.AsciiCaseInsensitive.Equals(a.CallNumber, b.CallNumber) &&
                StringComparers.AsciiCaseInsensitive.Equals(a.Repository, b.Repository) &&
                ComparerRegistry.GetNoteComparer().Equals(a.Notes.Notes, b.Notes.Notes);
        }

        public override int GetHashCode(
            SourceRepositoryCitation a)
        {
            var hashCode = GetIdHashCode(a);

            Fnv1aHasher.Combine(ref hashCode, a.MultimediaType.GetHashCode());
            Fnv1aHasher.Combine(ref hashCode, StringComparers.AsciiCaseInsensitive.GetHashCode(a.CallNumber));
            Fnv1aHasher.Combine(ref hashCode, StringComparers.AsciiCaseInsensitive.GetHashCode(a.Repository));
            Fnv1aHasher.Combine(ref hashCode, ComparerRegistry.GetNoteComparer().GetHashCode(a.Notes.Notes));

            // This is mixed in only for Custom, mirroring Equals, so text that Equals ignores
            // cannot split equal citations into different hashes.
            if (a.MultimediaType == MultimediaType.Custom)
            {
                Fnv1aHasher.Combine(ref hashCode, StringComparers.AsciiCaseInsensitive.GetHashCode(a.CustomMultimediaType));
            }

            return hashCode;
        }
    }
}

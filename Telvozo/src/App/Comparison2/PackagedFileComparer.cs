/*
 * Decides when two packaged files count as the same value and gives a matching hash, so they can
 * serve as keys in hashed sets or dictionaries. Equals checks the id, then file name, privacy,
 * citations, notes, path and the properties one by one, using StringComparers.Ordinal or comparers
 * from two registries, and stops at the first difference. GetHashCode folds a hash of each of
 * those same members into the id hash, so files that Equals accepts hash alike.
 */
using System;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace App.Comparison2
{
    /// <summary>
    /// Equals() and GetHashCode() for packaged files, based on the id, the file and its properties.
    /// </summary>
    internal class PackagedFileComparer : ObjectBaseComparer<PackagedFile>
    {
        /// <summary>
        /// Returns false as soon as any member differs; the result is true only when every check
        /// passes.
        /// </summary>
        public override bool Equals(PackagedFile a, PackagedFile b)
        {
            // A null on either side gives false, so even two nulls are unequal.
            if (a == null)
                return false;
            if (b == null)
                return false;
            if (!IsIdEqual(a, b))
                return false;
            if (!StringComparers.Ordinal.Equals(a.FileName, b.FileName))
                return false;
            if (!Comparers2.ComparerRegistry.GetChildRefComparer().Equals(a.Privacy, b.Privacy))
                return false;
            if (!App.Comparers.ComparerRegistry.GetCitationComparer().Equals(a.Citations.Citations, b.Citations.Citations))
                return false;
            if (!App.Comparers.ComparerRegistry.GetNoteComparer().Equals(a.Notes.Notes, b.Notes.Notes))
                return false;
            if (!App.Comparers.ComparerRegistry.GetNoteComparer().Equals(a.LastSavedNotes.Notes, b.LastSavedNotes.Notes))
                return false;
            if (!StringComparers.Ordinal.Equals(a.RelativePath, b.RelativePath))
                return false;

            // Properties are dereferenced below without a null check, so a file with null
            // Properties throws there.
            PackagedFileProperties ap = a.Properties;
            PackagedFileProperties bp = b.Properties;

            if (!StringComparers.Ordinal.Equals(ap.Description, bp.Description))
                return false;
            if (ap.MultimediaType != bp.MultimediaType)
                return false;
            // Both types are already known to be equal, so this branch means both files are
            // Custom. The custom name is compared only then, so two non-custom files with
            // different leftover custom names still match.
            if (ap.MultimediaType == MultimediaType.Custom)
            {
                if (!StringComparers.Ordinal.Equals(ap.CustomMultimediaType, bp.CustomMultimediaType))
                    return false;
            }
            if (!Comparers2.ComparerRegistry.GetCitationComparer().Equals(ap.PlaceDetails, bp.PlaceDetails))
                return false;
            if (ap.Rating != bp.Rating)
                return false;
            if (!StringComparers.Ordinal.Equals(ap.Title, bp.Title))
                return false;
            // Translations are read from the file itself, not from its properties.
            if (!App.Comparers.ComparerRegistry.GetStringValueComparer().Equals(a.Translations, b.Translations))
                return false;
            if (!Comparers2.ComparerRegistry.GetResearchComparer().Equals(ap.Date, bp.Date))
                return false;

            return true;
        }

        /// <summary>
        /// Starts from the id hash and mixes in each member that Equals compares, each through the
        /// same comparer Equals uses, so files Equals calls equal get equal hashes.
        /// </summary>
        public override int GetHashCode(PackagedFile a)
        {
            int hash;

            hash = GetIdHashCode(a);
            // unchecked lets overflow in the expressions written here wrap rather than throw.
            unchecked
            {
                PackagedFileProperties ap = a.Properties;

                Fnv1aHasher.Combine(ref hash, StringComparers.Ordinal.GetHashCode(a.FileName));
                Fnv1aHasher.Combine(ref hash, StringComparers.Ordinal.GetHashCode(a.RelativePath));
                Fnv1aHasher.Combine(ref hash, StringComparers.Ordinal.GetHashCode(ap.Description));
                Fnv1aHasher.Combine(ref hash, Comparers2.ComparerRegistry.GetCitationComparer().GetHashCode(ap.PlaceDetails));
                Fnv1aHasher.Combine(ref hash, StringComparers.Ordinal.GetHashCode(ap.Title));
                Fnv1aHasher.Combine(ref hash, ap.MultimediaType.GetHashCode());
                Fnv1aHasher.Combine(ref hash, ap.Rating.GetHashCode());
                Fnv1aHasher.Combine(ref hash, Comparers2.ComparerRegistry.GetResearchComparer().GetHashCode(ap.Date));
                Fnv1aHasher.Combine(ref hash, Comparers2.ComparerRegistry.GetChildRefComparer().GetHashCode(a.Privacy));
                Fnv1aHasher.Combine(ref hash, App.Comparers.ComparerRegistry.GetStringValueComparer().GetHashCode(a.Translations));
                Fnv1aHasher.Combine(ref hash, App.Comparers.ComparerRegistry.GetNoteComparer().GetHashCode(a.Notes.Notes));
                Fnv1aHasher.Combine(ref hash, App.Comparers.ComparerRegistry.GetNoteComparer().GetHashCode(a.LastSavedNotes.Notes));
                Fnv1aHasher.Combine(ref hash, App.Comparers.ComparerRegistry.GetCitationComparer().GetHashCode(a.Citations.Citations));
                // Mirrors Equals: the custom name counts only for Custom files, so files that
                // differ only in an unused custom name still hash the same.
                if (ap.MultimediaType == MultimediaType.Custom)
                {
                    Fnv1aHasher.Combine(ref hash, StringComparers.Ordinal.GetHashCode(ap.CustomMultimediaType));
                }
            }
            return hash;
        }
    }
}

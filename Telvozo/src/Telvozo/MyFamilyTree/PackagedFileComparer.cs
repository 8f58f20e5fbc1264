/*
 * Decides whether two packaged files hold the same content by comparing identity, file name,
 * relative path, privacy, citations, notes and the descriptive properties. Privacy and the
 * citation and note collections are delegated to comparers built once in the constructor and
 * shared by Equals and GetHashCode. GetHashCode feeds the same fields into FNVHash in a fixed
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{   
    class PackagedFileComparer : ObjectBaseComparer<PackagedFile>
    {
        private PrivacyComparer privacyComparer;
        private ObjectCollectionComparer<Citation> citationComparer;
        private ObjectCollectionComparer<Note> noteComparer;

        /// <summary>
        /// Returns false if either argument is null, including when both are, so a null never
        /// equals anything. The || chain stops at the first mismatch, so later comparisons,
        /// including the collection ones, run only when every earlier field agrees.
        /// </summary>
        public override bool Equals(PackagedFile a, PackagedFile b)
        {
            if (a == null ||
                b == null ||
                !IsIdEqual(a, b) ||
                !a.FileName.IsEqual(b.FileName, false) ||
                !privacyComparer.Equals(a.Privacy, b.Privacy) ||
                !citationComparer.Equals(a.Citations.Citations, b.Citations.Citations) ||
                !noteComparer.Equals(a.Notes.Notes, b.Notes.Notes) ||
                a.RelativePath != b.RelativePath)
            {
                return false;
            }

            // Two missing dates count as equal, and a missing date never equals a set one. Two set
            // dates must match exactly.
            DateTime? a1, b1;
            {
                a1 = a.Properties.DateTaken;
                b1 = b.Properties.DateTaken;
                if (a1.HasValue != b1.HasValue ||
                    (a1.HasValue && a1.GetValueOrDefault() != b1.GetValueOrDefault()))
                {
                    return false;
                }
            }

            if (!a.Properties.Description.IsEqual(b.Properties.Description, false) ||
                a.Properties.MediaType != b.Properties.MediaType ||
                !a.Properties.Place.IsEqual(b.Properties.Place, false))
            {
                return false;
            }

            double? a2, b2;
            {
                a2 = a.Properties.Rating;
                b2 = b.Properties.Rating;
                // HasValue is checked as well as the value because GetValueOrDefault turns null
                // into 0. For a null rating against 0.0, both sides read 0 but HasValue differs,
                // so the files are unequal.
                if (a2.GetValueOrDefault() != b2.GetValueOrDefault() ||
                    a2.HasValue != b2.HasValue ||
                    !a.Properties.Title.IsEqual(b.Properties.Title, false))
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode(PackagedFile a)
        {
            // Null and empty strings both contribute 0 here and in the blocks below, so no string
            // is dereferenced when it is null.
            int description;
            if (string.IsNullOrEmpty(a.Properties.Description))
            {
                description = 0;
            }
            else
            {
                description = a.Properties.Description.GetHashCode();
            }

            int place;
            if (string.IsNullOrEmpty(a.Properties.Place))
            {
                place = 0;
            }
            else
            {
                place = a.Properties.Place.GetHashCode();
            }

            int title;
            if (string.IsNullOrEmpty(a.Properties.Title))
            {
                title = 0;
            }
            else
            {
                title = a.Properties.Title.GetHashCode();
            }

            int fileName;
            if (string.IsNullOrEmpty(a.FileName))
            {
                fileName = 0;
            }
            else
            {
                fileName = a.FileName.GetHashCode();
            }

            int relativePath;
            if (string.IsNullOrEmpty(a.RelativePath))
            {
                relativePath = 0;
            }
            else
            {
                relativePath = a.RelativePath.GetHashCode();
            }

            // Seeds the hash, mixes in the identity part from the base class, then adds each field
            // in a fixed order. Reordering these calls changes every resulting hash value.
            int hash = FNVHash.Offset;
            GetIdHashCode(a, ref hash);

            FNVHash.Shuffle(ref hash, fileName);
            FNVHash.Shuffle(ref hash, relativePath);
            FNVHash.Shuffle(ref hash, description);
            FNVHash.Shuffle(ref hash, place);
            FNVHash.Shuffle(ref hash, title);
            FNVHash.Shuffle(ref hash, a.Properties.MediaType.GetHashCode());
            // A null Rating or DateTaken contributes 0, which is what Nullable<T>.GetHashCode
            // returns when no value is set.
            FNVHash.Shuffle(ref hash, a.Properties.Rating.GetHashCode());
            FNVHash.Shuffle(ref hash, a.Properties.DateTaken.GetHashCode());
            FNVHash.Shuffle(ref hash, privacyComparer.GetHashCode(a.Privacy));
            FNVHash.Shuffle(ref hash, noteComparer.GetHashCode(a.Notes.Notes));
            FNVHash.Shuffle(ref hash, citationComparer.GetHashCode(a.Citations.Citations));

            return hash;
        }

        /// <summary>
        /// Builds the helper comparers. Equals and GetHashCode use these fields without null
        /// checks, so they must be set before either method is called.
        /// </summary>
        public PackagedFileComparer()
        {
            citationComparer = new ObjectCollectionComparer<Citation>
            {
                Comparer = new CitationComparer(),
            };
            noteComparer = new ObjectCollectionComparer<Note>
            {
                Comparer = new NoteComparer(),
            };
            privacyComparer = new PrivacyComparer();
        }
    }
}

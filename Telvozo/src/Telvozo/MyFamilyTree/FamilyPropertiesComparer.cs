/*
 * Decides whether two FamilyProperties describe the same family settings and produces a hash
 * consistent with that test. Equals checks the scalar fields first, then the string fields through
 * StringExtensions.IsNotSameAs, then the crest and notes, and returns false at the first
 * difference. GetHashCode folds the same fields into one FNVHash value, mapping null or empty
 * strings to 0. The crest takes part in both only when HasFamilyCrest is true.
 */
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    internal class FamilyPropertiesComparer : IEqualityComparer<FamilyProperties>
    {
        /// <summary>
        /// Built without setting CheckId, unlike the packaged file comparer that
        /// DataCollectionComparer uses.
        /// </summary>
        private PackagedFileComparer _packagedFileComparer;
        private ObjectCollectionComparer<Note> _noteCollectionComparer;

        /// <summary>Initializes a new instance of the <see cref="FamilyPropertiesComparer"/> class.</summary>
        public FamilyPropertiesComparer()
        {
            _packagedFileComparer = new PackagedFileComparer();

            _noteCollectionComparer = new ObjectCollectionComparer<Note>
            {
                Comparer = new NoteComparer()
            };
        }

        /// <summary>Determines whether the specified object instances are considered equal.</summary>
        /// <remarks>Notes are compared without regard to their internal ids.</remarks>
        public bool Equals(FamilyProperties a, FamilyProperties b)
        {
            // Either argument being null yields false, including when both are null.
            if (a == null)
            {
                return false;
            }

            if (b == null)
            {
                return false;
            }

            // Cheap value comparisons run before the string and collection comparisons.
            if (a.TempleCode != b.TempleCode)
            {
                return false;
            }
            if (a.IsTempleReady != b.IsTempleReady)
            {
                return false;
            }
            if (StringExtensions.IsNotSameAs(a.Submitter, b.Submitter))
            {
                return false;
            }
            if (StringExtensions.IsNotSameAs(a.Copyright, b.Copyright))
            {
                return false;
            }
            if (StringExtensions.IsNotSameAs(a.Title, b.Title))
            {
                return false;
            }
            if (StringExtensions.IsNotSameAs(a.Description, b.Description))
            {
                return false;
            }
            if (StringExtensions.IsNotSameAs(a.Destination, b.Destination))
            {
                return false;
            }
            if (StringExtensions.IsNotSameAs(a.HomePersonId, b.HomePersonId))
            {
                return false;
            }
            if (StringExtensions.IsNotSameAs(a.LanguageOfText, b.LanguageOfText))
            {
                return false;
            }
            // Because the flag is compared first, the next check runs only when both sides have a
            // crest. A crest object left on a side whose flag is false is ignored.
            if (a.HasFamilyCrest != b.HasFamilyCrest)
            {
                return false;
            }
            if (a.HasFamilyCrest && _packagedFileComparer.Equals(a.FamilyCrest, b.FamilyCrest) == false)
            {
                return false;
            }
            // Both sides' Notes must be non-null here, since their inner Notes collections are
            // read directly and compared as collections by ObjectCollectionComparer.
            if (_noteCollectionComparer.Equals(a.Notes.Notes, b.Notes.Notes) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>Returns a hash code for this instance.</summary>
        public int GetHashCode(FamilyProperties a)
        {
            int hash = FNVHash.Offset;

            // Null and empty strings both contribute 0. For example, a Title of null and a Title
            // of "" add the same value.
            int hashCopyright = string.IsNullOrEmpty(a.Copyright) ? 0 : a.Copyright.GetHashCode();
            int hashTitle = string.IsNullOrEmpty(a.Title) ? 0 : a.Title.GetHashCode();
            int hashDescription = string.IsNullOrEmpty(a.Description) ? 0 : a.Description.GetHashCode();
            int hashDestination = string.IsNullOrEmpty(a.Destination) ? 0 : a.Destination.GetHashCode();
            int hashHomePersonId = string.IsNullOrEmpty(a.HomePersonId) ? 0 : a.HomePersonId.GetHashCode();
            int hashLanguageOfText = string.IsNullOrEmpty(a.LanguageOfText) ? 0 : a.LanguageOfText.GetHashCode();
            int hashSubmitter = string.IsNullOrEmpty(a.Submitter) ? 0 : a.Submitter.GetHashCode();

            FNVHash.Hash(ref hash, hashCopyright);
            FNVHash.Hash(ref hash, hashTitle);
            FNVHash.Hash(ref hash, hashDescription);
            FNVHash.Hash(ref hash, hashDestination);
            FNVHash.Hash(ref hash, hashHomePersonId);
            FNVHash.Hash(ref hash, hashLanguageOfText);
            FNVHash.Hash(ref hash, hashSubmitter);
            // The fold order here differs from the check order in Equals. This does not matter,
            // because every object is hashed in this same order.
            FNVHash.Hash(ref hash, a.IsTempleReady.GetHashCode());
            FNVHash.Hash(ref hash, a.TempleCode.GetHashCode());
            FNVHash.Hash(ref hash, _noteCollectionComparer.GetHashCode(a.Notes.Notes));

            // A missing crest adds 0, matching Equals, which ignores FamilyCrest when
            // HasFamilyCrest is false.
            FNVHash.Hash(ref hash, a.HasFamilyCrest ? _packagedFileComparer.GetHashCode(a.FamilyCrest) : 0);

            return hash;
        }
    }
}

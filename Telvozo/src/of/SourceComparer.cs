/*
 * Decides whether two Source records hold the same data and gives a hash code that agrees with
 * that decision. The constructor's checkId flag picks, once, whether the nested
 * repository-citation and data-event collections are compared with or without their ids. Equals
 * checks the fields one after another and stops at the first difference. GetHashCode folds the
 * same fields into one value with an FNV-1a combine step. Both methods must cover the same fields
 * with the same comparers, or two equal sources could get different hashes.
 */
using App.Comparers;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace of
{
    /// <summary>
    /// Provides methods for comparing <see cref="Source"/> objects.
    /// </summary>
    internal class SourceComparer : ObjectBaseComparer<Source>
    {
        /// <summary>
        /// Chosen in the constructor from the checkId flag; compares the DataEvents collections of
        /// two sources.
        /// </summary>
        private readonly CollectionComparer<SourceDataEvent> _dataEventComparer;
        /// <summary>
        /// Chosen in the constructor from the checkId flag; compares the Repositories collections
        /// of two sources.
        /// </summary>
        private readonly CollectionComparer<SourceRepositoryCitation> _repositoryCitationComparer;

        /// <summary>
        /// Initializes a new instance of the <see cref="SourceComparer"/> class.
        /// </summary>
        public SourceComparer(bool checkId = false)
        {
            CheckId = checkId;
            _dataEventComparer = checkId ? ComparerRegistry.GetSourceDataEventIdComparer() : ComparerRegistry.GetSourceDataEventComparer();
            _repositoryCitationComparer = checkId ? ComparerRegistry.GetSourceRepositoryCitationIdComparer() : ComparerRegistry.GetSourceRepositoryCitationComparer();
        }

        /// <summary>
        /// Compares two <see cref="Source"/> objects to determine whether they are equal.
        /// </summary>
        public override bool Equals(Source x, Source y)
        {
            // A null on either side counts as unequal, even when both are null.
            if (x == null || y == null) return false;
            if (!(IsIdEqual(x, y)
                    && ComparerRegistry.GetStringValueComparer().Equals(x.Multimedia, y.Multimedia)
                    && StringComparers.OrdinalCaseSensitive().Equals(x.Abbreviation, y.Abbreviation)
                    && StringComparers.OrdinalCaseSensitive().Equals(x.Author, y.Author)
                    && StringComparers.OrdinalCaseSensitive().Equals(x.Publisher, y.Publisher)
                    && StringComparers.OrdinalCaseSensitive().Equals(x.Title, y.Title)
                    && Comparers2.ComparerRegistry.GetDateComparer().Equals(x.ActualText, y.ActualText)
                    && ComparerRegistry.GetNoteComparer().Equals(x.DataNotes.Notes, y.DataNotes.Notes))) return false;
            // Reached only when the id, text fields, date, multimedia and data notes all match;
            // the other note sets and both collections are compared next.
            return ComparerRegistry.GetNoteComparer().Equals(x.Notes.Notes, y.Notes.Notes)
                && ComparerRegistry.GetNoteComparer().Equals(x.LastSavedNotes.Notes, y.LastSavedNotes.Notes)
                && _repositoryCitationComparer.Equals(x.Repositories, y.Repositories)
                && _dataEventComparer.Equals(x.DataEvents, y.DataEvents);
        }

        /// <summary>
        /// Generates a hash code for a <see cref="Source"/> object.
        /// </summary>
        public override int GetHashCode(Source x)
        {
            // Starts from the id hash, then folds in each field in a fixed order, since changing
            // the order changes the result.
            var hashCode = GetIdHashCode(x);
            Fnv1aHasher.Combine(ref hashCode, StringComparers.OrdinalCaseSensitive().GetHashCode(x.Abbreviation));
            Fnv1aHasher.Combine(ref hashCode, StringComparers.OrdinalCaseSensitive().GetHashCode(x.Author));
            Fnv1aHasher.Combine(ref hashCode, StringComparers.OrdinalCaseSensitive().GetHashCode(x.Publisher));
            Fnv1aHasher.Combine(ref hashCode, StringComparers.OrdinalCaseSensitive().GetHashCode(x.Title));
            Fnv1aHasher.Combine(ref hashCode, Comparers2.ComparerRegistry.GetDateComparer().GetHashCode(x.ActualText));
            Fnv1aHasher.Combine(ref hashCode, ComparerRegistry.GetNoteComparer().GetHashCode(x.DataNotes.Notes));
            Fnv1aHasher.Combine(ref hashCode, ComparerRegistry.GetNoteComparer().GetHashCode(x.Notes.Notes));
            Fnv1aHasher.Combine(ref hashCode, ComparerRegistry.GetNoteComparer().GetHashCode(x.LastSavedNotes.Notes));
            // Multimedia is hashed late though Equals compares it early; only the set of fields
            // and their comparers must match Equals, not their order.
            Fnv1aHasher.Combine(ref hashCode, ComparerRegistry.GetStringValueComparer().GetHashCode(x.Multimedia));
            Fnv1aHasher.Combine(ref hashCode, _repositoryCitationComparer.GetHashCode(x.Repositories));
            Fnv1aHasher.Combine(ref hashCode, _dataEventComparer.GetHashCode(x.DataEvents));
            // Unequal sources may still share a hash; Equals tells them apart.
            return hashCode;
        }
    }
}

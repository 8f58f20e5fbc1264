/*
 * Decides whether two citations have the same editable content: multimedia, source, page, text,
 * notes, date summary and event. GetHashCode folds hashes of the same fields into a running value
 * seeded with FNVHash.Offset through FNVHash.hew.
 */
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    internal class CitationEditComparer : IEqualityComparer<Citation>
    {
        private StringCollectionComparer multimediaComparer;
        private ObjectCollectionComparer<Note> notesComparer;

        public CitationEditComparer()
        {
            multimediaComparer = new StringCollectionComparer();
            notesComparer = new ObjectCollectionComparer<Note>() { Comparer = new NoteComparer() };
        }

        public bool Equals(Citation a, Citation b)
        {
            // Null on either side counts as unequal, even when both are null.
            if (a == null || b == null)
                return false;
            // Each check returns false at the first field that differs, so true is reached only
            // after every field has passed.
            if (!multimediaComparer.Equals(a.Multimedia, b.Multimedia))
                return false;
            if (!a.Source.AreEqual(b.Source, false) || !a.Page.AreEqual(b.Page, false))
                return false;
            if (!a.Text.AreEqual(b.Text, false) || !notesComparer.Equals(a.Notes.Notes, b.Notes.Notes))
                return false;
            // Dates are compared only by their text summary. The event is compared with != rather
            // than by one of the comparers.
            if (!a.Date.TextSummary.AreEqual(b.Date.TextSummary, false) || (a.Event != b.Event))
                return false;
            return true;
        }

        public int GetHashCode(Citation a)
        {
            // Null and empty strings both contribute 0 here, so they hash alike.
            int sourceHashCode = !string.IsNullOrEmpty(a.Source) ? a.Source.GetHashCode() : 0;
            int pageHashCode = !string.IsNullOrEmpty(a.Page) ? a.Page.GetHashCode() : 0;
            int textHashCode = !string.IsNullOrEmpty(a.Text) ? a.Text.GetHashCode() : 0;
            int dateHashCode = !string.IsNullOrEmpty(a.Date.TextSummary) ? a.Date.TextSummary.GetHashCode() : 0;
            // The order of the hew calls is part of the result, so swapping two of them changes
            // the hash of the same citation.
            int hash = FNVHash.Offset;
            FNVHash.hew(ref hash, sourceHashCode);
            FNVHash.hew(ref hash, pageHashCode);
            FNVHash.hew(ref hash, textHashCode);
            FNVHash.hew(ref hash, dateHashCode);
            FNVHash.hew(ref hash, a.Event.GetHashCode());
            FNVHash.hew(ref hash, notesComparer.GetHashCode(a.Notes.Notes));
            FNVHash.hew(ref hash, multimediaComparer.GetHashCode(a.Multimedia));
            return hash;
        }
    }
}

/*
 * Compares two spouse links field by field: ID, citations, couple facts, privacy, notes,
 * associations, last-saved notes, relationship status, person and spouse order, authors and
 * multimedia. The constructor decides once per instance whether the fact, citation, note and
 * association collection comparers are the ID-aware ones from ComparerRegistry. Equals and
 * GetHashCode then share those comparers. GetHashCode folds every field that Equals checks into
 * one Fnv1aHasher value.
 */
#nullable enable
using App.Comparers;
using App.Hashing;
using Telvozo.MyFamilyTree;
using RelationshipTagging;

namespace SpouseComparers
{
    class SpouseLinkComparer : ObjectBaseComparer<SpouseLink>
    {
        private readonly CollectionComparer<Fact> FactComparer;
        private readonly CollectionComparer<Citation> CitationComparer;
        private readonly CollectionComparer<Note> NoteComparer;
        private readonly CollectionComparer<Association> AssociationComparer;

        /// <summary>
        /// checkId defaults to false, which selects the plain comparers. It is also stored in
        /// CheckId before the four comparers are chosen.
        /// </summary>
        public SpouseLinkComparer(
            bool checkId = false)
        {
            CheckId = checkId;

            this.FactComparer = checkId ? ComparerRegistry.GetFactIdComparer() : ComparerRegistry.GetFactComparer();
            this.CitationComparer = checkId ? ComparerRegistry.GetCitationIdComparer() : ComparerRegistry.GetCitationComparer();
            this.NoteComparer = checkId ? ComparerRegistry.GetNoteIdComparer() : ComparerRegistry.GetNoteComparer();
            this.AssociationComparer = checkId ? ComparerRegistry.GetAssociationIdComparer() : ComparerRegistry.GetAssociationComparer();
        }

        public override bool Equals(
            SpouseLink? a,
            SpouseLink? b)
        {
            // A null on either side yields false, even for two nulls. Facts are not read from a
            // field; SpouseRelationships2.GetCoupleFacts builds them for each link. Last-saved
            // notes always use the plain note comparer, whatever checkId was.
            return
                a != null &&
                b != null &&
                IsIdEqual(a, b) &&
                this.CitationComparer.Equals(a.Citations.Citations, b.Citations.Citations) &&
                this.FactComparer.Equals(SpouseRelationships2.GetCoupleFacts(a), SpouseRelationships2.GetCoupleFacts(b)) &&
                Comparers2.ComparerRegistry.GetChildRefComparer().Equals(a.Privacy, b.Privacy) &&
                this.NoteComparer.Equals(a.Notes.Notes, b.Notes.Notes) &&
                this.AssociationComparer.Equals(a.Associations, b.Associations) &&
                ComparerRegistry.GetNoteComparer().Equals(a.LastSavedNotes.Notes, b.LastSavedNotes.Notes) &&
                a.SpouseRelationshipStatus == b.SpouseRelationshipStatus &&
                a.PersonOrder == b.PersonOrder &&
                a.SpouseOrder == b.SpouseOrder &&

                ComparerRegistry.GetStringValueComparer().Equals(a.Authors, b.Authors) &&
                ComparerRegistry.GetStringValueComparer().Equals(a.Multimedia, b.Multimedia);
        }

        public override int GetHashCode(
            SpouseLink a)
        {
            // Fields are combined in a different order than Equals checks them. This does no harm,
            // because every link is hashed in this same fixed order and each field uses the same
            // comparer that Equals uses.
            var hashCode = GetIdHashCode(a);

            Fnv1aHasher.Combine(ref hashCode, ComparerRegistry.GetStringValueComparer().GetHashCode(a.Multimedia));
            Fnv1aHasher.Combine(ref hashCode, ComparerRegistry.GetStringValueComparer().GetHashCode(a.Authors));
            Fnv1aHasher.Combine(ref hashCode, this.CitationComparer.GetHashCode(a.Citations.Citations));
            Fnv1aHasher.Combine(ref hashCode, this.FactComparer.GetHashCode(SpouseRelationships2.GetCoupleFacts(a)));
            Fnv1aHasher.Combine(ref hashCode, Comparers2.ComparerRegistry.GetChildRefComparer().GetHashCode(a.Privacy));
            Fnv1aHasher.Combine(ref hashCode, this.NoteComparer.GetHashCode(a.Notes.Notes));
            Fnv1aHasher.Combine(ref hashCode, ComparerRegistry.GetNoteComparer().GetHashCode(a.LastSavedNotes.Notes));
            Fnv1aHasher.Combine(ref hashCode, a.PersonOrder.GetHashCode());
            Fnv1aHasher.Combine(ref hashCode, a.SpouseOrder.GetHashCode());
            Fnv1aHasher.Combine(ref hashCode, a.SpouseRelationshipStatus.GetHashCode());
            Fnv1aHasher.Combine(ref hashCode, this.AssociationComparer.GetHashCode(a.Associations));

            return hashCode;
        }
    }
}

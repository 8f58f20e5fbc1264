/*
 * Tests two family-child links for a match on id, status, custom status text and notes, and hashes
 * the same fields with FNV-1a. CheckId both turns on the inherited id check and picks a note
 * comparer that does or does not compare note ids.
 */
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace App.Comparers.FamilyLinks
{

    internal class FamilyChildLinkComparer : ObjectBaseComparer<FamilyChildLink>
    {
        private readonly CollectionComparer<Note> m_NoteCollectionComparer;

        public FamilyChildLinkComparer(bool CheckId = false)
        {
            this.CheckId = CheckId;
            m_NoteCollectionComparer = CheckId ? ComparerRegistry.GetNoteIdComparer() : ComparerRegistry.GetNoteComparer();
        }

        public override bool Equals(FamilyChildLink a, FamilyChildLink b)
        {
            if (a == null) return false;
            if (b == null) return false;

            if (!this.IsIdEqual(a, b)) return false;

            if (a.Status != b.Status) return false;
            // Custom status text only counts when the status is Custom, so two links with another
            // status but different leftover text are equal.
            if (a.Status == FamilyChildStatus.Custom)
            {
                if (!StringComparers.Ordinal.Equals(a.CustomStatus, b.CustomStatus)) return false;
            }

            if (!m_NoteCollectionComparer.Equals(a.Notes.Notes, b.Notes.Notes)) return false;

            return true;
        }

        public override int GetHashCode(FamilyChildLink a)
        {
            var hash = GetIdHashCode(a);

            var status = a.Status;
            Fnv1aHasher.Combine(ref hash, status.GetHashCode());

            Fnv1aHasher.Combine(ref hash, m_NoteCollectionComparer.GetHashCode(a.Notes.Notes));

            // This uses the same Custom condition as Equals, so links that Equals treats as equal
            // get the same hash.
            if (a.Status == FamilyChildStatus.Custom)
            {
                Fnv1aHasher.Combine(ref hash, StringComparers.Ordinal.GetHashCode(a.CustomStatus));
            }

            return hash;
        }
    }

}

/*
 * Decides whether two spouse links are equal by their ids and then their notes, and gives a
 * matching hash. The constructor sets CheckId and, when it is true, picks the id-aware note
 * comparer, so Equals and GetHashCode judge notes the same way.
 */
using Telvozo.MyFamilyTree;
using App.Comparers;
using App.Hashing;

namespace Comparers
{
    internal class SpouseLinkComparer : ObjectBaseComparer<FamilySpouseLink>
    {
        private readonly CollectionComparer<Note> noteComparer;
        internal static object Instance;

        public SpouseLinkComparer(bool checkId = false)
        {
          InitializeComparer();
          SetCheckId(this, checkId);
          noteComparer = checkId ? ComparerRegistry.GetNoteIdComparer() : ComparerRegistry.GetNoteComparer();
        }

        /// <summary>
        /// One null link or two null links count as unequal. Notes are compared only after the ids
        /// match. a's notes come through GetNotes and a cast to NoteCollection, while b's are read
        /// directly.
        /// </summary>
        public override bool Equals(FamilySpouseLink a, FamilySpouseLink b) => a != null && b != null && IsIdEqual(a, b) && noteComparer.Equals(((NoteCollection) GetNotes(a)).Notes, b.Notes.Notes);

        public override int GetHashCode(FamilySpouseLink a)
        {
          int hash = this.GetIdHashCode(a);
          Fnv1aHasher.Combine(ref hash, noteComparer.GetHashCode(((NoteCollection) GetNotes(a)).Notes));
          return hash;
        }

        internal static void InitializeComparer()
        {
          Startup.Bootstrapper.cwdq();
        }

        internal static void SetCheckId(object a, bool b) => ((ObjectBaseComparer<FamilySpouseLink>) a).CheckId = b;

        internal static bool IsComparerMissing() => SpouseLinkComparer.Instance == null;

        internal static SpouseLinkComparer GetComparer() => (SpouseLinkComparer) SpouseLinkComparer.Instance;

        internal static object GetNotes(object a) => ((FamilySpouseLink) a).Notes;
    }
}

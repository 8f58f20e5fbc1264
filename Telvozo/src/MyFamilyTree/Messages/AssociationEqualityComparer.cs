/*
 * Decides whether two associations match by comparing their type text, person id text, citation
 * list and note list. It builds a hash from the same values plus the base class id hash. The
 * constructor builds both collection comparers once, one wrapping a citation comparer and one a
 * note comparer. Equals and GetHashCode both rely on those fields having been set there.
 */
using System.Runtime.CompilerServices;
using Telvozo.Mocks;
using Telvozo.Stubs;

namespace MyFamilyTree.Messages
{
    /// <summary>
    /// Compares two <see cref="Telvozo.MyFamilyTree.Association"/>s.
    /// </summary>
    internal partial class AssociationEqualityComparer : Telvozo.MyFamilyTree.ObjectBaseComparer<Telvozo.MyFamilyTree.Association>
    {
        /// <summary>
        /// Assigned only in the constructor and reused by every Equals and GetHashCode call; the
        /// note field below follows the same pattern.
        /// </summary>
        private Telvozo.MyFamilyTree.ObjectCollectionComparer<Telvozo.MyFamilyTree.Citation> _citationComparer;
        private Telvozo.MyFamilyTree.ObjectCollectionComparer<Telvozo.MyFamilyTree.Note> _noteComparer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Telvozo.MyFamilyTree.Association x, Telvozo.MyFamilyTree.Association y)
        {
            // Either side being null yields false, so two null associations are not equal either.
            if (x == null || y == null)
            {
                return false;
            }

            if (!TextExtensions.AreEqual(x.Type, y.Type, false))
            {
                return false;
            }

            if (!TextExtensions.AreEqual(x.PersonId, y.PersonId, false))
            {
                return false;
            }

            // The cheaper text checks run first, so a mismatch there returns before either the
            // citation or the note collection is walked.
            if (!_citationComparer.Equals(x.Citations.Citations, y.Citations.Citations))
            {
                return false;
            }

            return _noteComparer.Equals(x.Notes.Notes, y.Notes.Notes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(Telvozo.MyFamilyTree.Association association)
        {
            // Null and empty text both contribute 0, so an association whose Type is null hashes
            // the same as one whose Type is empty; the person id is treated the same way.
            int typeHash = string.IsNullOrEmpty(association.Type) ? 0 : association.Type.GetHashCode();
            int personHash = string.IsNullOrEmpty(association.PersonId) ? 0 : association.PersonId.GetHashCode();

            int hash = FnvHashFolding.Offset;
            GetIdHashCode(association, ref hash);
            FnvHashFolding.FoldIn(ref hash, typeHash);
            FnvHashFolding.FoldIn(ref hash, personHash);
            FnvHashFolding.FoldIn(ref hash, _citationComparer.GetHashCode(association.Citations.Citations));
            FnvHashFolding.FoldIn(ref hash, _noteComparer.GetHashCode(association.Notes.Notes));
            return hash;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AssociationEqualityComparer()
        {
            ContextPublisherStub.VerifyFailureUtils();
            _citationComparer = new Telvozo.MyFamilyTree.ObjectCollectionComparer<Telvozo.MyFamilyTree.Citation>()
            {
                Comparer = new MyFamilyTree.Classes.CitationEqualityComparer()
            };
            _noteComparer = new Telvozo.MyFamilyTree.ObjectCollectionComparer<Telvozo.MyFamilyTree.Note>()
            {
                Comparer = new Telvozo.Listeners.ServicePrototype()
            };
            OrderSupportedTag(this);
        }

        internal static void OrderSupportedTag(object instance)
        {
        }
    }
}

/*
 * Compares two spouse relationships for equality and hashes them consistently with that
 * comparison. The constructor builds collection comparers for facts, notes and citations, all
 * sharing one flag that says whether internal ids count. Equals walks the relationship's fields
 * and returns false at the first difference, finishing with the id check inherited from
 * ObjectBaseComparer. GetHashCode folds the id and each compared part into one FNVHash value.
 */
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>Defines methods to support the comparison of SpouseRelationship instances for equality.</summary>
    internal class SpouseRelationshipComparer : ObjectBaseComparer<SpouseRelationship>
    {
        private ObjectCollectionComparer<Fact> _factCollectionComparer;
        private ObjectCollectionComparer<Citation> _citationCollectionComparer;
        private StringCollectionComparer _stringCollectionComparer;
        private PrivacyComparer _privacyComparer;
        private ObjectCollectionComparer<Note> _noteCollectionComparer;

        /// <summary>
        /// The single flag reaches the fact, note and citation comparers and is also stored in the
        /// inherited CheckId. The privacy and string collection comparers take no flag.
        /// </summary>
        public SpouseRelationshipComparer(bool checkInternalIdOnNotesAndFacts = false)
        {
            _factCollectionComparer = new ObjectCollectionComparer<Fact>
            {
                Comparer = new FactComparer { CheckId = checkInternalIdOnNotesAndFacts }
            };
            // Used only for hashing Multimedia and Authors; Equals compares those with IsSameAs
            // instead.
            _stringCollectionComparer = new StringCollectionComparer();
            _noteCollectionComparer = new ObjectCollectionComparer<Note>
            {
                Comparer = new NoteComparer { CheckId = checkInternalIdOnNotesAndFacts }
            };
            _citationCollectionComparer = new ObjectCollectionComparer<Citation>
            {
                Comparer = new CitationComparer { CheckId = checkInternalIdOnNotesAndFacts }
            };
            _privacyComparer = new PrivacyComparer();

            CheckId = checkInternalIdOnNotesAndFacts;
        }

        public override bool Equals(SpouseRelationship a, SpouseRelationship b)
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

            if (a.Authors.IsSameAs(b.Authors) == false)
            {
                return false;
            }
            if (a.NumberOfChildren != b.NumberOfChildren)
            {
                return false;
            }
            if (a.SpouseModifier != b.SpouseModifier)
            {
                return false;
            }
            if (_privacyComparer.Equals(a.Privacy, b.Privacy) == false)
            {
                return false;
            }
            if (a.Multimedia.IsSameAs(b.Multimedia) == false)
            {
                return false;
            }
            // Notes and LinkNotes are separate collections, both checked with the same note
            // comparer.
            if (_noteCollectionComparer.Equals(a.Notes.Notes, b.Notes.Notes) == false)
            {
                return false;
            }
            if (_citationCollectionComparer.Equals(a.Citations.Citations, b.Citations.Citations) == false)
            {
                return false;
            }
            if (_noteCollectionComparer.Equals(a.LinkNotes.Notes, b.LinkNotes.Notes) == false)
            {
                return false;
            }
            // Only non-hidden facts take part, so two relationships that differ only in hidden
            // facts compare equal.
            if (_factCollectionComparer.Equals(a.AllNonHiddenFacts, b.AllNonHiddenFacts) == false)
            {
                return false;
            }
            // The inherited id comparison runs only after all content has matched.
            if (IsIdEqual(a, b) == false)
            {
                return false;
            }

            return true;
        }
        public override int GetHashCode(SpouseRelationship a)
        {
            int hash = FNVHash.Offset;
            // GetIdHashCode receives the running hash by reference before any content is folded.
            GetIdHashCode(a, ref hash);
            FNVHash.Hash(ref hash, _stringCollectionComparer.GetHashCode(a.Multimedia));
            FNVHash.Hash(ref hash, _stringCollectionComparer.GetHashCode(a.Authors));
            FNVHash.Hash(ref hash, _citationCollectionComparer.GetHashCode(a.Citations.Citations));
            FNVHash.Hash(ref hash, _factCollectionComparer.GetHashCode(a.AllNonHiddenFacts));
            FNVHash.Hash(ref hash, _privacyComparer.GetHashCode(a.Privacy));
            FNVHash.Hash(ref hash, _noteCollectionComparer.GetHashCode(a.Notes.Notes));
            FNVHash.Hash(ref hash, _noteCollectionComparer.GetHashCode(a.LinkNotes.Notes));
            // A null NumberOfChildren adds 0, the same as a count of 0 (int 0 hashes to 0). So
            // null and 0 hash alike even though Equals tells them apart, and unequal objects may
            // share a hash.
            FNVHash.Hash(ref hash, !a.NumberOfChildren.HasValue ? 0 : a.NumberOfChildren.GetHashCode());
            FNVHash.Hash(ref hash, a.SpouseModifier.GetHashCode());

            return hash;
        }
    }

}

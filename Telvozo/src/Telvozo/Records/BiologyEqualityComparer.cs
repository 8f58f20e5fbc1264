/*
 * Compares Biology records by value. Five scalar traits must be equal: gender, blood group, right
 * eye colour, left eye colour and hair colour. Then the YDNA, AtDNA and MtDNA collections and the
 * attached notes must match through collection comparers. GetHashCode folds the same nine values
 * into a seed, in the same order Equals checks them. The constructor builds all four collection
 * comparers once, each wrapping an element comparer, and both methods depend on those fields being
 * set.
 */
using Telvozo.Listeners;
using Telvozo.Maps;
using Telvozo.MyFamilyTree;
using Telvozo.Mocks;
using Telvozo.Stubs;
using MyFamilyTree.Classes;
using MyFamilyTree.Filter;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Telvozo.Records
{
    internal partial class BiologyEqualityComparer : IEqualityComparer<Biology>
    {
        /// <summary>
        /// Compares the Notes lists held in each record's NoteCollection, using ServicePrototype as
        /// the element comparer.
        /// </summary>
        private ObjectCollectionComparer<Note> publisherPredicate;

        /// <summary>
        /// Collection comparers for the three DNA lists. Each one wraps the matching element
        /// comparer assigned in the constructor.
        /// </summary>
        private ObjectCollectionComparer<YDNA> m_CodePredicate;

        private ObjectCollectionComparer<AtDNA> _AnnotationPredicate;

        private ObjectCollectionComparer<MtDNA> m_StubPredicate;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(Biology first, Biology connection)
        {
            // Either argument being null returns false, so two nulls are not equal.
            if (first == null || connection == null)
            {
                return false;
            }
            // Scalar traits are compared before the collections, so a mismatch returns before any
            // collection comparer runs.
            if (MapSupportedStatus(first) != MapSupportedStatus(connection))
            {
                return false;
            }
            if (ManageSupportedStatus(first) != ManageSupportedStatus(connection))
            {
                return false;
            }
            if (RemoveSupportedStatus(first) != RemoveSupportedStatus(connection))
            {
                return false;
            }
            if (VerifySupportedStatus(first) != VerifySupportedStatus(connection))
            {
                return false;
            }
            if (LoginSupportedStatus(first) != LoginSupportedStatus(connection))
            {
                return false;
            }
            // The DNA lists are compared through the collection comparers built in the
            // constructor, in the order YDNA, AtDNA, MtDNA.
            if (!m_CodePredicate.Equals(first.YDNA, connection.YDNA))
            {
                return false;
            }
            if (!_AnnotationPredicate.Equals(first.AtDNA, connection.AtDNA))
            {
                return false;
            }
            if (!m_StubPredicate.Equals(first.MtDNA, connection.MtDNA))
            {
                return false;
            }
            // Notes are read through the ObjectBaseWithNote base and cast to NoteCollection, and
            // its Notes list is what the comparer receives.
            return publisherPredicate.Equals(((NoteCollection)WriteSupportedStatus(first)).Notes, ((NoteCollection)WriteSupportedStatus(connection)).Notes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetHashCode(Biology last)
        {
            // Starts from FnvHashFolding.Offset. Each FoldIn updates hashCode in place, so
            // reordering these lines changes every hash value produced.
            int hashCode = CheckSupportedStatus();
            FnvHashFolding.FoldIn(ref hashCode, MapSupportedStatus(last).GetHashCode());
            FnvHashFolding.FoldIn(ref hashCode, ManageSupportedStatus(last).GetHashCode());
            FnvHashFolding.FoldIn(ref hashCode, RemoveSupportedStatus(last).GetHashCode());
            FnvHashFolding.FoldIn(ref hashCode, VerifySupportedStatus(last).GetHashCode());
            FnvHashFolding.FoldIn(ref hashCode, LoginSupportedStatus(last).GetHashCode());
            // Collection hashes come from the same comparers that Equals uses, so records that
            // compare equal also hash alike.
            FnvHashFolding.FoldIn(ref hashCode, m_CodePredicate.GetHashCode(last.YDNA));
            FnvHashFolding.FoldIn(ref hashCode, _AnnotationPredicate.GetHashCode(last.AtDNA));
            FnvHashFolding.FoldIn(ref hashCode, m_StubPredicate.GetHashCode(last.MtDNA));
            FnvHashFolding.FoldIn(ref hashCode, publisherPredicate.GetHashCode(((NoteCollection)WriteSupportedStatus(last)).Notes));
            return hashCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BiologyEqualityComparer()
        {
            RateSupportedStatus();
            // Notes use ServicePrototype as their element comparer, the same choice
            // PlaceEqualityComparer makes.
            publisherPredicate = new ObjectCollectionComparer<Note>
            {
                Comparer = new ServicePrototype()
            };
            m_CodePredicate = new ObjectCollectionComparer<YDNA>
            {
                Comparer = new YDNAEqualityComparer()
            };
            _AnnotationPredicate = new ObjectCollectionComparer<AtDNA>
            {
                Comparer = new AtDNAEqualityComparer()
            };
            m_StubPredicate = new ObjectCollectionComparer<MtDNA>
            {
                Comparer = new MtDNAEqualityComparer()
            };
            InstantiateSupportedStatus(this);
        }

        internal static void InstantiateSupportedStatus(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Gender MapSupportedStatus(object a)
        {
            return ((Biology)a).Gender;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static BloodGroup ManageSupportedStatus(object a)
        {
            return ((Biology)a).BloodGroup;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EyeColor RemoveSupportedStatus(object a)
        {
            // Right and left eye colours are separate traits, so two records whose eye colours are
            // swapped compare unequal.
            return ((Biology)a).RightEyeColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EyeColor VerifySupportedStatus(object a)
        {
            return ((Biology)a).LeftEyeColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static HairColor LoginSupportedStatus(object a)
        {
            return ((Biology)a).HairColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object WriteSupportedStatus(object a)
        {
            // Reads Notes through the ObjectBaseWithNote type, so the cast succeeds only if the
            // argument derives from it.
            return ((ObjectBaseWithNote)a).Notes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool NewSupportedStatus()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadSupportedStatus()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CheckSupportedStatus()
        {
            return FnvHashFolding.Offset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RateSupportedStatus()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
    }
}

/*
 * Compares Place records by value. The Description, Latitude and Longitude strings must agree
 * through TextExtensions.AreEqual, and the attached notes must match through a collection comparer
 * that uses ServicePrototype for each note. GetHashCode hashes the three strings, mapping null or
 * empty to 0, and folds them together with the notes hash into a seed. The notes comparer is
 * created once in the constructor and shared by both methods.
 */
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.Mocks;
using Telvozo.Stubs;
using MyFamilyTree.Messages;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Telvozo.Watchers
{
    internal partial class PlaceEqualityComparer : IEqualityComparer<Place>
    {
        /// <summary>
        /// Collection comparer for the notes. The constructor must set it before Equals or
        /// GetHashCode is called.
        /// </summary>
        private ObjectCollectionComparer<Note> m_InitializerPredicate;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(Place first, Place map)
        {
            // Either argument being null returns false, including when both are null.
            if (first == null || map == null)
            {
                return false;
            }
            // Each text field is compared with false as the third argument to
            // TextExtensions.AreEqual. The order is Description, Latitude, then Longitude, and the
            // first mismatch stops the comparison.
            if (!TextExtensions.AreEqual(SortSupportedStatus(first), SortSupportedStatus(map), false))
            {
                return false;
            }
            if (!TextExtensions.AreEqual(VisitSupportedStatus(first), VisitSupportedStatus(map), false))
            {
                return false;
            }
            if (!TextExtensions.AreEqual(GetSupportedStatus(first), GetSupportedStatus(map), false))
            {
                return false;
            }
            // Notes are read through ObjectBaseWithNote and cast to NoteCollection before the
            // lists are compared.
            return m_InitializerPredicate.Equals(((NoteCollection)SearchSupportedStatus(first)).Notes, ((NoteCollection)SearchSupportedStatus(map)).Notes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetHashCode(Place value)
        {
            // Null or empty strings hash as 0 instead of calling GetHashCode. For example, a Place
            // with Latitude "" and one with Latitude null both contribute 0 here.
            int num = SetupSupportedStatus(SortSupportedStatus(value)) ? 0 : SortSupportedStatus(value).GetHashCode();
            int num2 = SetupSupportedStatus(VisitSupportedStatus(value)) ? 0 : VisitSupportedStatus(value).GetHashCode();
            int num3 = SetupSupportedStatus(GetSupportedStatus(value)) ? 0 : GetSupportedStatus(value).GetHashCode();
            // The three text hashes are computed before the seed. They are then folded in the same
            // order Equals compares the fields, followed by the notes hash.
            int hashCode = ComputeSupportedStatus();
            FnvHashFolding.FoldIn(ref hashCode, num);
            FnvHashFolding.FoldIn(ref hashCode, num2);
            FnvHashFolding.FoldIn(ref hashCode, num3);
            FnvHashFolding.FoldIn(ref hashCode, m_InitializerPredicate.GetHashCode(((NoteCollection)SearchSupportedStatus(value)).Notes));
            return hashCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PlaceEqualityComparer()
        {
            PushSupportedStatus();
            m_InitializerPredicate = new ObjectCollectionComparer<Note>
            {
                Comparer = new ServicePrototype()
            };
            RunSupportedStatus(this);
        }

        internal static void RunSupportedStatus(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SortSupportedStatus(object a)
        {
            return ((Place)a).Description;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VisitSupportedStatus(object a)
        {
            // Latitude and Longitude are returned as objects and later cast to string, so they are
            // handled as text, not numbers.
            return ((Place)a).Latitude;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSupportedStatus(object a)
        {
            return ((Place)a).Longitude;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SearchSupportedStatus(object a)
        {
            return ((ObjectBaseWithNote)a).Notes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CollectSupportedStatus()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FlushSupportedStatus()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SetupSupportedStatus(object a)
        {
            // A non-string argument throws InvalidCastException here.
            return string.IsNullOrEmpty((string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSupportedStatus()
        {
            return FnvHashFolding.Offset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PushSupportedStatus()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
    }
}

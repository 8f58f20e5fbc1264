/*
 * Decides whether two Source records hold the same data and computes a hash from the same parts.
 * The constructor builds collection comparers for notes, data events and repository citations, and
 * passes its id-check flag to the base comparer and to the data-event and repository comparers.
 * Equals checks nulls, the id, the multimedia list, five text fields, two note collections,
 * repositories and data events in turn, and returns false at the first mismatch. GetHashCode folds
 * those parts into an FNV seed. Static helpers read each Source field through an object parameter
 * and a cast.
 */
using Telvozo.Listeners;
using Telvozo.Mocks;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using MyFamilyTree.Licensing;
using MyFamilyTree.Messages;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Telvozo.States
{
    /// <summary>
    /// Classe de comparaison de deux objets "Source".
    /// </summary>
    internal partial class SourceEqualityComparer : ObjectBaseComparer<Source>
    {
        /// <summary>
        /// Holds a StringCollectionComparer typed as object. Only GetHashCode casts it back, to
        /// hash Multimedia; Equals compares Multimedia with MultisetEquals instead.
        /// </summary>
        private object policyInvocation;
        /// <summary>
        /// Compares DataEvents lists element by element through a SourceDataEventEqualityComparer
        /// whose CheckId follows the constructor flag.
        /// </summary>
        private ObjectCollectionComparer<SourceDataEvent> _RegistryInvocation;
        /// <summary>
        /// Compares Repositories lists through a SourceRepositoryCitationEqualityComparer whose
        /// CheckId follows the constructor flag.
        /// </summary>
        private ObjectCollectionComparer<SourceRepositoryCitation> _EventInvocation;
        /// <summary>
        /// One note comparer, with ServicePrototype as its element comparer, serves both the Notes
        /// and the DataNotes collections.
        /// </summary>
        private ObjectCollectionComparer<Note> _ClientInvocation;
        /// <summary>
        /// Initializes a new instance of the <see cref="SourceEqualityComparer"/> class.
        /// </summary>
        /// <param name="isconfig">if set to <c>true</c> check the identifier.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SourceEqualityComparer(bool isconfig = false)
        {
            // Runs ContextPublisherStub.VerifyFailureUtils before any field is assigned.
            GetSupportedException();
            policyInvocation = new StringCollectionComparer();
            _ClientInvocation = new ObjectCollectionComparer<Note> { Comparer = new ServicePrototype() };
            SearchSupportedException(this);
            // Sets this comparer's own CheckId to isconfig, which IsIdEqual and GetIdHashCode in
            // the base class can read.
            SetupSupportedException(this, isconfig);

            SourceDataEventEqualityComparer dataEventComparer = new SourceDataEventEqualityComparer();
            // The flag is set on the element comparer before it is wrapped, so the collection
            // comparer checks ids the same way as this comparer.
            ComputeSupportedException(dataEventComparer, isconfig);
            _RegistryInvocation = new ObjectCollectionComparer<SourceDataEvent> { Comparer = dataEventComparer };

            SourceRepositoryCitationEqualityComparer repositoryComparer = new SourceRepositoryCitationEqualityComparer();
            PushSupportedException(repositoryComparer, isconfig);
            _EventInvocation = new ObjectCollectionComparer<SourceRepositoryCitation> { Comparer = repositoryComparer };
        }

        internal static void SearchSupportedException(object instance)
        {
        }
        /// <returns>true if the specified objects are equal; otherwise, false.</returns>
        /// <param name="first">The first object of type <see cref="Source"/> to compare.</param>
        /// <param name="second">The second object of type <see cref="Source"/> to compare.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Source first, Source second)
        {
            // If either side is null, the result is false, even when both are null.
            if (first == null || second == null)
            {
                return false;
            }

            // The id is checked before any other field, so sources with different ids fail without
            // any collection being compared.
            if (!IsIdEqual(first, second))
            {
                return false;
            }

            // Multiset equality ignores order but counts duplicates. For example, ["a","b","a"]
            // equals ["a","a","b"] but not ["a","b"].
            if (!EnumerableExtensions.MultisetEquals<string>(first.Multimedia, second.Multimedia))
            {
                return false;
            }

            // Abbreviation, Author, Publisher, Text and Title are each compared with
            // TextExtensions.AreEqual, passing false as the third argument each time.
            if (!TextExtensions.AreEqual(RunSupportedException(first), RunSupportedException(second), false))
            {
                return false;
            }

            if (!TextExtensions.AreEqual(FillSupportedException(first), FillSupportedException(second), false))
            {
                return false;
            }

            if (!TextExtensions.AreEqual(PrintSupportedException(first), PrintSupportedException(second), false))
            {
                return false;
            }

            if (!TextExtensions.AreEqual(SelectSupportedException(first), SelectSupportedException(second), false))
            {
                return false;
            }

            if (!TextExtensions.AreEqual(LogoutSupportedException(first), LogoutSupportedException(second), false))
            {
                return false;
            }

            // The Notes property is cast to NoteCollection and its inner Notes list is compared. A
            // value of another type throws InvalidCastException.
            if (!_ClientInvocation.Equals(((NoteCollection)SetSupportedException(first)).Notes, ((NoteCollection)SetSupportedException(second)).Notes))
            {
                return false;
            }

            // DataNotes goes through the same cast and the same note comparer as Notes.
            if (!_ClientInvocation.Equals(((NoteCollection)StartSupportedException(first)).Notes, ((NoteCollection)StartSupportedException(second)).Notes))
            {
                return false;
            }

            if (!_EventInvocation.Equals(first.Repositories, second.Repositories))
            {
                return false;
            }

            if (!_RegistryInvocation.Equals(first.DataEvents, second.DataEvents))
            {
                return false;
            }

            // Reached only when every check above has matched.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(Source first)
        {
            // A null or empty string hashes to 0, so null and "" contribute the same value. A
            // Source with no Abbreviation adds 0 here.
            int abbreviationHash = ResolveSupportedException(RunSupportedException(first)) ? 0 : RunSupportedException(first).GetHashCode();
            int authorHash = ResolveSupportedException(FillSupportedException(first)) ? 0 : FillSupportedException(first).GetHashCode();
            int publisherHash = ResolveSupportedException(PrintSupportedException(first)) ? 0 : PrintSupportedException(first).GetHashCode();
            int textHash = ResolveSupportedException(SelectSupportedException(first)) ? 0 : SelectSupportedException(first).GetHashCode();
            int titleHash = ResolveSupportedException(LogoutSupportedException(first)) ? 0 : LogoutSupportedException(first).GetHashCode();

            // Each field is folded into this seed in a fixed order. Reordering the FoldIn
            // calls changes every hash that was computed before.
            int hash = NewSupportedException();
            // The id hash is folded into the seed first, through the ref parameter.
            GetIdHashCode(first, ref hash);
            FnvHashFolding.FoldIn(ref hash, abbreviationHash);
            FnvHashFolding.FoldIn(ref hash, authorHash);
            FnvHashFolding.FoldIn(ref hash, publisherHash);
            FnvHashFolding.FoldIn(ref hash, textHash);
            FnvHashFolding.FoldIn(ref hash, titleHash);
            FnvHashFolding.FoldIn(ref hash, _ClientInvocation.GetHashCode(((NoteCollection)SetSupportedException(first)).Notes));
            FnvHashFolding.FoldIn(ref hash, _ClientInvocation.GetHashCode(((NoteCollection)StartSupportedException(first)).Notes));
            // Multimedia is hashed through StringCollectionComparer, while Equals compares it with
            // MultisetEquals.
            FnvHashFolding.FoldIn(ref hash, ((StringCollectionComparer)policyInvocation).GetHashCode(first.Multimedia));
            FnvHashFolding.FoldIn(ref hash, _EventInvocation.GetHashCode(first.Repositories));
            // Data events are folded last, and the hash after this fold is returned.
            FnvHashFolding.FoldIn(ref hash, _RegistryInvocation.GetHashCode(first.DataEvents));
            return hash;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetSupportedException()
        {
            // Static, and takes no arguments.
            ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// The object is cast to ObjectBaseComparer&lt;Source&gt;, so any other type throws
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetupSupportedException(object a, bool b)
        {
            ((ObjectBaseComparer<Source>)a).CheckId = b;
        }

        /// <summary>
        /// Same as SetupSupportedException, but the cast is to the SourceDataEvent comparer type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ComputeSupportedException(object a, bool b)
        {
            ((ObjectBaseComparer<SourceDataEvent>)a).CheckId = b;
        }

        /// <summary>
        /// Same as SetupSupportedException, but the cast is to the SourceRepositoryCitation
        /// comparer type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PushSupportedException(object a, bool b)
        {
            ((ObjectBaseComparer<SourceRepositoryCitation>)a).CheckId = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SortSupportedException()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VisitSupportedException()
        {
            return false;
        }

        /// <summary>
        /// This helper and the next four each cast their argument to Source and return one string
        /// property as object. A null argument throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RunSupportedException(object a)
        {
            return ((Source)a).Abbreviation;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FillSupportedException(object a)
        {
            return ((Source)a).Author;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrintSupportedException(object a)
        {
            return ((Source)a).Publisher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectSupportedException(object a)
        {
            return ((Source)a).Text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LogoutSupportedException(object a)
        {
            return ((Source)a).Title;
        }

        /// <summary>
        /// Reads Notes through the ObjectBaseWithNote base type rather than through Source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetSupportedException(object a)
        {
            return ((ObjectBaseWithNote)a).Notes;
        }

        /// <summary>
        /// Reads DataNotes, which Source declares itself, unlike Notes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StartSupportedException(object a)
        {
            return ((Source)a).DataNotes;
        }

        /// <summary>
        /// The cast to string throws InvalidCastException for a non-string argument. A null
        /// argument returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResolveSupportedException(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }

        /// <summary>
        /// Supplies the FNV offset as the starting value that every GetHashCode call folds into.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int NewSupportedException()
        {
            return FnvHashFolding.Offset;
        }
    }
}

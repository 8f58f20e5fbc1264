/*
 * Decides whether two SpouseRelationship values match, and produces a hash to go with that. The
 * constructor builds an element comparer each for facts, citations and notes, passes its checkId
 * flag to them and to itself, and wraps each in a collection comparer. It also keeps a string-list
 * comparer and a privacy comparer as object fields. Equals runs the inherited id test first, then
 * checks citations, visible facts, privacy, both note lists, spouse modifier, child count and the
 * author and multimedia lists, stopping at the first difference. GetHashCode folds these parts
 * into a running hash seeded from FnvHashFolding.Offset.
 */
namespace Telvozo.Listeners
{
    using Telvozo.MyFamilyTree;
    using Telvozo.Stubs;
    using global::MyFamilyTree.Classes;
    using global::MyFamilyTree.Factories;
    using global::MyFamilyTree.Licensing;
    using System;
    using System.Runtime.CompilerServices;

    internal partial class SpouseRelationshipEqualityComparer : ObjectBaseComparer<SpouseRelationship>
    {
        /// <summary>
        /// Compares AllNonHiddenFacts lists; its FactEqualityComparer receives the constructor's
        /// checkId flag.
        /// </summary>
        private ObjectCollectionComparer<Telvozo.MyFamilyTree.Fact> m_ProcessPrototype;
        /// <summary>
        /// Compares the Citations lists; its CitationEqualityComparer also receives checkId.
        /// </summary>
        private ObjectCollectionComparer<Citation> _AccountPrototype;
        /// <summary>
        /// Stored as object and cast to StringCollectionComparer in GetHashCode, where it hashes
        /// Multimedia and Authors.
        /// </summary>
        private object m_WriterPrototype;
        /// <summary>
        /// Stored as object and cast to PrivacyEqualityComparer inside EnableSupportedServer and
        /// DestroySupportedServer. Unlike the other comparers, it gets no CheckId setting.
        /// </summary>
        private object m_StructPrototype;
        /// <summary>
        /// Shared by both note lists, Notes and LinkNotes, so they are judged by the same rules.
        /// </summary>
        private ObjectCollectionComparer<Note> _TokenizerPrototype;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpouseRelationshipEqualityComparer(bool initreguired = false)
        {
            InterruptSupportedServer();
            m_WriterPrototype = new StringCollectionComparer();
            m_StructPrototype = new PrivacyEqualityComparer();
            PublishSupportedServer(this);
            // initreguired goes to this comparer's own CheckId and to the fact, citation and note
            // comparers. Each is set before its comparer is wrapped in a collection comparer.
            AddSupportedServer(this, initreguired);
            FactEqualityComparer factComparer = new FactEqualityComparer();
            InsertSupportedServer(factComparer, initreguired);
            this.m_ProcessPrototype = new ObjectCollectionComparer<Telvozo.MyFamilyTree.Fact>() { Comparer = factComparer };
            CitationEqualityComparer citationComparer = new CitationEqualityComparer();
            CalcSupportedServer(citationComparer, initreguired);
            this._AccountPrototype = new ObjectCollectionComparer<Citation>() { Comparer = citationComparer };
            ServicePrototype noteComparer = new ServicePrototype();
            OrderSupportedServer(noteComparer, initreguired);
            this._TokenizerPrototype = new ObjectCollectionComparer<Note>() { Comparer = noteComparer };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(SpouseRelationship first, SpouseRelationship second)
        {
            // Either argument being null gives false, even when both are null.
            if (first == null)
            {
                return false;
            }

            if (second == null)
            {
                return false;
            }

            // IsIdEqual is inherited from ObjectBaseComparer and runs before any content
            // comparison.
            if (!IsIdEqual(first, second))
            {
                return false;
            }

            if (!_AccountPrototype.Equals(((CitationCollection)CancelSupportedServer(first)).Citations, ((CitationCollection)CancelSupportedServer(second)).Citations))
            {
                return false;
            }

            // Only the non-hidden facts take part, so relationships that differ only in hidden
            // facts pass this check.
            if (!this.m_ProcessPrototype.Equals(first.AllNonHiddenFacts, second.AllNonHiddenFacts))
            {
                return false;
            }

            if (!EnableSupportedServer(m_StructPrototype, CloneSupportedServer(first), CloneSupportedServer(second)))
            {
                return false;
            }

            if (!_TokenizerPrototype.Equals(((NoteCollection)RestartSupportedServer(first)).Notes, ((NoteCollection)RestartSupportedServer(second)).Notes))
            {
                return false;
            }

            // LinkNotes is a second note list, read through AwakeSupportedServer and checked with
            // the same comparer as Notes.
            if (!_TokenizerPrototype.Equals(((NoteCollection)AwakeSupportedServer(first)).Notes, ((NoteCollection)AwakeSupportedServer(second)).Notes))
            {
                return false;
            }

            if (MoveSupportedServer(first) != MoveSupportedServer(second))
            {
                return false;
            }

            int? numberOfChildren = first.NumberOfChildren;
            int? otherNumberOfChildren = second.NumberOfChildren;

            // Both conditions are needed. Null and 0 share the default 0 but differ in HasValue,
            // so they are unequal. Two nulls give 0 == 0 with matching HasValue, so they pass. 2
            // and 3 fail on the value.
            if ((numberOfChildren.GetValueOrDefault() != otherNumberOfChildren.GetValueOrDefault()) || (numberOfChildren.HasValue != otherNumberOfChildren.HasValue))
            {
                return false;
            }

            // Authors and multimedia are string lists compared by EnumerableExtensions.MultisetEquals.
            if (!EnumerableExtensions.MultisetEquals<string>(first.Authors, second.Authors))
            {
                return false;
            }

            return EnumerableExtensions.MultisetEquals<string>(first.Multimedia, second.Multimedia);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode(SpouseRelationship res)
        {
            // The running hash starts from the shared seed Mocks.FnvHashFolding.Offset.
            int num = ListSupportedServer();
            // GetIdHashCode is inherited and receives num by reference, updating it before the
            // content terms are added.
            GetIdHashCode(res, ref num);
            // Hashing uses StringCollectionComparer for Multimedia and Authors, and folds
            // Multimedia first, while Equals compares them with MultisetEquals, Authors first.
            Mocks.FnvHashFolding.FoldIn(ref num, ((StringCollectionComparer)this.m_WriterPrototype).GetHashCode(res.Multimedia));
            Mocks.FnvHashFolding.FoldIn(ref num, ((StringCollectionComparer)this.m_WriterPrototype).GetHashCode(res.Authors));
            Mocks.FnvHashFolding.FoldIn(ref num, this._AccountPrototype.GetHashCode(((CitationCollection)CancelSupportedServer(res)).Citations));
            Mocks.FnvHashFolding.FoldIn(ref num, this.m_ProcessPrototype.GetHashCode(res.AllNonHiddenFacts));
            Mocks.FnvHashFolding.FoldIn(ref num, DestroySupportedServer(this.m_StructPrototype, CloneSupportedServer(res)));
            Mocks.FnvHashFolding.FoldIn(ref num, this._TokenizerPrototype.GetHashCode(((NoteCollection)RestartSupportedServer(res)).Notes));
            Mocks.FnvHashFolding.FoldIn(ref num, this._TokenizerPrototype.GetHashCode(((NoteCollection)AwakeSupportedServer(res)).Notes));
            // A null child count adds 0, and so does a count of 0, since Int32 hashes to its own
            // value. Equals still tells them apart; a hash may collide there.
            Mocks.FnvHashFolding.FoldIn(ref num, ((res.NumberOfChildren != null) ? res.NumberOfChildren.GetHashCode() : 0));
            Mocks.FnvHashFolding.FoldIn(ref num, MoveSupportedServer(res).GetHashCode());
            return num;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InterruptSupportedServer()
        {
            // Only forwards to ContextPublisherStub.VerifyFailureUtils; the constructor calls it
            // first.
            ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// The obfuscator's instance hook; it reads and changes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PublishSupportedServer(object instance)
        {
        }

        /// <summary>
        /// Sets CheckId on the comparer itself; the cast fits because this class derives from
        /// ObjectBaseComparer&lt;SpouseRelationship&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSupportedServer(object comparer, bool checkId)
        {
            ((ObjectBaseComparer<SpouseRelationship>)comparer).CheckId = checkId;
        }

        /// <summary>
        /// This setter and the next two do the same for the fact, citation and note comparers. Each
        /// cast throws if it is given another comparer type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertSupportedServer(object comparer, bool checkId)
        {
            ((ObjectBaseComparer<Telvozo.MyFamilyTree.Fact>)comparer).CheckId = checkId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalcSupportedServer(object comparer, bool checkId)
        {
            ((ObjectBaseComparer<Citation>)comparer).CheckId = checkId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OrderSupportedServer(object comparer, bool checkId)
        {
            ((ObjectBaseComparer<Note>)comparer).CheckId = checkId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallSupportedServer()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CreateSupportedServer()
        {
            return false;
        }

        /// <summary>
        /// These accessors cast their argument to SpouseRelationship, except
        /// RestartSupportedServer, which casts to ObjectBaseWithNote. Any other type throws
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CancelSupportedServer(object relationship)
        {
            return ((SpouseRelationship)relationship).Citations;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneSupportedServer(object relationship)
        {
            return ((SpouseRelationship)relationship).Privacy;
        }

        /// <summary>
        /// Casts factory to PrivacyEqualityComparer and both values to Privacy before comparing;
        /// DestroySupportedServer does the same for hashing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool EnableSupportedServer(object factory, object firstPrivacy, object secondPrivacy)
        {
            return ((PrivacyEqualityComparer)factory).Equals((Privacy)firstPrivacy, (Privacy)secondPrivacy);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RestartSupportedServer(object item)
        {
            return ((ObjectBaseWithNote)item).Notes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AwakeSupportedServer(object relationship)
        {
            return ((SpouseRelationship)relationship).LinkNotes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SpouseModifier MoveSupportedServer(object relationship)
        {
            return ((SpouseRelationship)relationship).SpouseModifier;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ListSupportedServer()
        {
            // Same seed that the family-properties comparer uses.
            return Mocks.FnvHashFolding.Offset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DestroySupportedServer(object factory, object privacy)
        {
            return ((PrivacyEqualityComparer)factory).GetHashCode((Privacy)privacy);
        }
    }
}

/*
 * Scores how likely two Repository objects are the same record for a merge, returning a MergeMatch
 * with Rank 0 when the repository comparer calls them equal, and otherwise 1, 2, 3 or 10 from
 * title, note and address checks. The constructor builds the three comparers that GetMatchRank
 * later casts and uses, so a ranker can only rank once construction has finished. The static
 * helpers pull the title, notes and full address out of each repository by casting their object
 * argument, so they throw if given another type.
 */
using System.Runtime.CompilerServices;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.States;
using MyFamilyTree.Configurations;
using MyFamilyTree.Messages;

namespace MyFamilyTree.Licensing
{
    partial class RepositoryMergeRanker : IMergeMatcher<Repository>
    {
        /// <summary>
        /// Held as object and cast to ObjectBaseComparer&lt;Repository&gt; on every GetMatchRank
        /// call, so whatever is assigned here must derive from that type or the cast throws.
        /// </summary>
        object m_ConfigPrototype;
        object _BasePrototype;
        /// <summary>
        /// Compares the two repositories' note lists element by element, using the element comparer
        /// set in the constructor.
        /// </summary>
        ObjectCollectionComparer<Note> _RefPrototype;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MergeMatch GetMatchRank(Repository config, Repository cfg)
        {
            MergeMatch resultMax;
            // A full match by the repository comparer skips all field checks and returns the best
            // rank, 0.
            if (((ObjectBaseComparer<Repository>)m_ConfigPrototype).Equals(config, cfg))
            {
                resultMax = new MergeMatch {Rank = 0, NewItem = config, ExistingItem = cfg};
                return resultMax;
            }

            bool titleSuspect = TextExtensions.AreEqual(InsertSupportedProccesor(config), InsertSupportedProccesor(cfg), false);
            // Same title comparison with the flag set to true. It only changes the rank when
            // titleSuspect is false, because every case with titleSuspect true is settled at rank
            // 1 or 2 first.
            bool similarSuspect = TextExtensions.AreEqual(InsertSupportedProccesor(config), InsertSupportedProccesor(cfg), true);

            // Notes are reached through ObjectBaseWithNote and then cast to NoteCollection, so
            // both casts must hold for each repository.
            bool noteSuspect = _RefPrototype.Equals(
                ((NoteCollection)CalcSupportedProccesor(config)).Notes,
                ((NoteCollection)CalcSupportedProccesor(cfg)).Notes);

            // _BasePrototype holds a ThreadInvocation, which must be usable as an
            // ObjectBaseComparer<Address> for this cast to succeed.
            bool addressSuspect = ((ObjectBaseComparer<Address>)_BasePrototype).Equals((Address)OrderSupportedProccesor(config), (Address)OrderSupportedProccesor(cfg));

            int rangeMax = 10;

            // The first matching branch wins. For example, titles equal only with the flag true,
            // notes equal and addresses different give rank 2; only the address equal gives 3;
            // nothing matching leaves 10.
            if (titleSuspect && addressSuspect || noteSuspect && addressSuspect)
                rangeMax = 1;
            else if (titleSuspect || similarSuspect && addressSuspect || similarSuspect && noteSuspect)
                rangeMax = 2;
            else if (similarSuspect || addressSuspect)
                rangeMax = 3;

            resultMax = new MergeMatch {Rank = rangeMax, NewItem = config, ExistingItem = cfg};
            return resultMax;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RepositoryMergeRanker()
        {
            CancelSupportedProccesor();
            m_ConfigPrototype = new RepositoryEqualityComparer();
            _BasePrototype = new ThreadInvocation();

            // The element comparer is supplied here; without it the note comparison in
            // GetMatchRank could not compare individual notes.
            _RefPrototype = new ObjectCollectionComparer<Note> {Comparer = new ServicePrototype()};
            CloneSupportedProccesor(this);
        }

        internal static void CloneSupportedProccesor(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InsertSupportedProccesor(object item)
        {
            return ((Repository)item).Title;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcSupportedProccesor(object item)
        {
            return ((ObjectBaseWithNote)item).Notes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OrderSupportedProccesor(object item)
        {
            return ((Repository)item).FullAddress;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PublishSupportedProccesor()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AddSupportedProccesor()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelSupportedProccesor()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}

/*
 * Ranks how closely two Source objects match for a merge, returning rank 0 when the
 * SourceEqualityComparer in m_MockPrototype reports them equal. Otherwise it compares titles with
 * the flag false and with it true, and publisher and author with the flag false. It then maps the
 * combination to ranks 1 to 5, or 10 if no check succeeds. TitleOf, PublisherOf and AuthorOf cast
 * their object argument to Source before reading the field.
 */
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;
using Telvozo.States;

namespace Telvozo.Mocks
{
    partial class SourceMergeMatcher : IMergeMatcher<Source>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MergeMatch GetMatchRank(Source task, Source ord)
        {
            MergeMatch resultMax;
            if (((ObjectBaseComparer<Source>)m_MockPrototype).Equals(task, ord))
            {
                resultMax = new MergeMatch {Rank = 0, NewItem = task, ExistingItem = ord};
                return resultMax;
            }

            // taskSuspect and ordSuspect both compare titles and differ only in the flag.
            // Publisher and author are only ever compared with the flag false.
            bool taskSuspect = global::MyFamilyTree.Messages.TextExtensions.AreEqual(TitleOf(task), TitleOf(ord), false);
            bool ordSuspect = global::MyFamilyTree.Messages.TextExtensions.AreEqual(TitleOf(task), TitleOf(ord), true);
            bool sourceSuspect = global::MyFamilyTree.Messages.TextExtensions.AreEqual(PublisherOf(task), PublisherOf(ord), false);
            bool authorSuspect = global::MyFamilyTree.Messages.TextExtensions.AreEqual(AuthorOf(task), AuthorOf(ord), false);

            int rangeMax = 10;
            // Ordered from strongest to weakest, and the first hit wins. A flag-false title with
            // both publisher and author gives 1, and with either one gives 2. A flag-true title
            // with either gives 3, and a title match alone gives 4 or 5. A publisher and author
            // match with no title match still gives 10.
            if (taskSuspect && sourceSuspect && authorSuspect)
                rangeMax = 1;
            else if (taskSuspect && sourceSuspect || taskSuspect && authorSuspect)
                rangeMax = 2;
            else if (ordSuspect && sourceSuspect || ordSuspect && authorSuspect)
                rangeMax = 3;
            else if (taskSuspect)
                rangeMax = 4;
            else if (ordSuspect)
                rangeMax = 5;

            resultMax = new MergeMatch {Rank = rangeMax, NewItem = task, ExistingItem = ord};
            return resultMax;
        }


        /// <summary>
        /// Stored as object and cast to ObjectBaseComparer&lt;Source&gt; in GetMatchRank, so it
        /// must be assigned before the first call.
        /// </summary>
        private object m_MockPrototype;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SourceMergeMatcher()
        {
            CreateSupportedProccesor();
            // The comparer is created before InterruptSupportedProccesor receives this instance,
            // because GetMatchRank relies on it being set.
            m_MockPrototype = new SourceEqualityComparer(false);

            InterruptSupportedProccesor(this);
        }

        internal static void InterruptSupportedProccesor(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TitleOf(object item)
        {
            // The cast throws for any item that is not a Source; PublisherOf and AuthorOf below
            // behave the same way.
            return ((Source)item).Title;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PublisherOf(object item)
        {
            return ((Source)item).Publisher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AuthorOf(object item)
        {
            return ((Source)item).Author;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StopSupportedProccesor()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConcatSupportedProccesor()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreateSupportedProccesor()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}

/*
 * Ranks how closely two Author objects match for a merge. An AuthorEqualityComparer decides exact
 * equality, which gives rank 0. Otherwise the name is compared twice, with the flag false and then
 * true, and the full address once, and the combination maps to rank 1 to 4, or 10 when nothing
 * matches. Both comparer fields are stored as object and cast on every call, so the constructor
 * must assign them before any ranking.
 */
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;
using Telvozo.States;
using MyFamilyTree.Messages;
using MyFamilyTree.Properties;

namespace MyFamilyTree.Workers
{
    partial class AuthorMergeMatcher : IMergeMatcher<Author>
    {
        /// <summary>
        /// Cast to ObjectBaseComparer&lt;Address&gt; to compare the two authors' full addresses.
        /// </summary>
        object m_DatabasePrototype;
        /// <summary>
        /// Cast to ObjectBaseComparer&lt;Author&gt; for the whole-author check that yields rank 0.
        /// </summary>
        object advisorPrototype;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MergeMatch GetMatchRank(Author v, Author token)
        {
            MergeMatch resultMax;
            if (((ObjectBaseComparer<Author>)advisorPrototype).Equals(v, token))
            {
                resultMax = new MergeMatch {Rank = 0, NewItem = v, ExistingItem = token};
                return resultMax;
            }

            bool dataSuspect = TextExtensions.AreEqual(ChangeSupportedProccesor(v), ChangeSupportedProccesor(token), false);
            // Same name comparison with the flag true. On its own it only reaches rank 2 with a
            // matching address, or rank 4 without one.
            bool cheeseSuspect = TextExtensions.AreEqual(ChangeSupportedProccesor(v), ChangeSupportedProccesor(token), true);
            bool supportAttr = ((ObjectBaseComparer<Address>)m_DatabasePrototype).Equals
                ((Address)DefineSupportedProccesor(v), (Address)DefineSupportedProccesor(token));

            int rangeMax = 10;
            // Checked in order, and the first hit wins. A flag-false name plus the same address
            // gives 1; a flag-true name plus the address gives 2; the flag-false name or the
            // address alone gives 3; only the flag-true name gives 4. For example, different names
            // with the same address give 3.
            if (dataSuspect && supportAttr)
                rangeMax = 1;
            else if (cheeseSuspect && supportAttr)
                rangeMax = 2;
            else if (dataSuspect || supportAttr)
                rangeMax = 3;
            else if (cheeseSuspect)
                rangeMax = 4;

            resultMax = new MergeMatch {Rank = rangeMax, NewItem = v, ExistingItem = token};
            return resultMax;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AuthorMergeMatcher()
        {
            DeleteSupportedProccesor();
            // Both comparers must be set before PatchSupportedProccesor receives this instance,
            // since GetMatchRank casts them without a null check.
            m_DatabasePrototype = new ThreadInvocation();
            advisorPrototype = new AuthorEqualityComparer();
            PatchSupportedProccesor(this);
        }

        internal static void PatchSupportedProccesor(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChangeSupportedProccesor(object item)
        {
            // The cast throws for any item that is not an Author.
            return ((Author)item).Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DefineSupportedProccesor(object item)
        {
            return ((Author)item).FullAddress;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AssetSupportedProccesor()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrepareSupportedProccesor()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteSupportedProccesor()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}

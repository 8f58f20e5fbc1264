/*
 * Ranks how closely two repositories match for merging, with a lower rank meaning a closer match.
 * Full equality from the repository comparer gives 0 at once; otherwise title (exact and fuzzy),
 * notes and address are each compared once and combined into rank 1 to 3, or 10 when none of the
 * tests pass. Both return paths put a in NewItem and b in ExistingItem.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    internal class RepositorySimilarityRanker : ISimilarity<Repository>
    {
        private ObjectBaseComparer<Repository> repositoryComparer;
        private ObjectBaseComparer<Address> addressComparer;
        private ObjectCollectionComparer<Note> notesComparer;

        public RepositorySimilarityRanker()
        {
            repositoryComparer = new RepositoryComparer();
            addressComparer = new global::Comparers.Address.AddressComparer();
            notesComparer = new ObjectCollectionComparer<Note>() { Comparer = new NoteComparer() };
        }

        public MergeMatch GetMatchRank(Repository a, Repository b)
        {
            MergeMatch result = default(MergeMatch);
            // Rank 0 returns early, so none of the field comparisons below run for an equal pair.
            if (repositoryComparer.Equals(a, b))
            {
                result.Rank = 0;
                result.NewItem = a;
                result.ExistingItem = b;
                return result;
            }

            bool titleMatch = a.Title.EqualsOrBothEmpty(b.Title, false);
            bool titleFuzzyMatch = a.Title.EqualsOrBothEmpty(b.Title, true);
            // Notes are compared as collections through NoteComparer, so notes must be non-null on
            // both sides.
            bool notesMatch = notesComparer.Equals(a.Notes.Notes, b.Notes.Notes);
            bool addressMatch = addressComparer.Equals(a.FullAddress, b.FullAddress);
            // 10 stays when no branch fires; for example, matching notes alone give 10, since
            // notes count only with an address or a fuzzy title.
            int rank = 10;
            // Address with either title or notes gives 1; an exact title alone already gives 2,
            // ahead of a fuzzy title with address.
            if ((titleMatch & addressMatch) || (notesMatch & addressMatch))
                rank = 1;
            else if (titleMatch || (titleFuzzyMatch & addressMatch) || (titleFuzzyMatch & notesMatch))
                rank = 2;
            else if (titleFuzzyMatch | addressMatch)
                rank = 3;

            result.Rank = rank;
            result.NewItem = a;
            result.ExistingItem = b;
            return result;
        }
    }
}

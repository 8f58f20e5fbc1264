/*
 * Scores how closely a new Author resembles an existing one and returns a MergeMatch holding both
 * items, a rank and a category. Equality under the registered author comparer returns at once;
 * otherwise agreement on name and address picks a tier.
 */
using Telvozo.MyFamilyTree;
using Comparers2;
using Matching2;

namespace MatchRules.Authors
{
    internal class AuthorMatcher : GenericComparerBase<Author>
    {
        public MergeMatch IsSimilar(Author newItem, Author existingItem)
        {
            // Full equality gives rank 0, which is below every tier computed afterwards.
            if (ComparerRegistry.GetAuthorComparer().Equals(newItem, existingItem))
            {
                MergeMatch others = default(MergeMatch);
                others.Rank = 0;
                others.NewItem = newItem;
                others.ExistingItem = existingItem;
                others.Category = MatchCategory.Possible;
                return others;
            }

            bool nameMatch = StringComparers.SpaceAndCaseHandling.Equals(newItem.Name, existingItem.Name);
            bool nameFilterMatch = StringComparers.NameFilter.Equals(newItem.Name, existingItem.Name);
            bool addressMatch = ComparerRegistry.GetNoteComparer().Equals(newItem.Address, existingItem.Address);
            int rank;
            // The first tier that holds wins. Equal names with different addresses skip tiers 1
            // and 2 and get 3. A name accepted only by NameFilter, with a matching address, gets
            // 2.
            if (nameMatch && addressMatch)
            {
                rank = 1;
            }
            else if (nameFilterMatch && addressMatch)
            {
                rank = 2;
            }
            else if (nameMatch || addressMatch)
            {
                rank = 3;
            }
            else if (nameFilterMatch)
            {
                rank = 4;
            }
            else
            {
                rank = 10;
            }

            MergeMatch result = default(MergeMatch);
            result.Rank = rank;
            result.NewItem = newItem;
            result.ExistingItem = existingItem;
            // Only the fallback rank 10 becomes NoMatch.
            result.Category = rank == 10 ? MatchCategory.NoMatch : MatchCategory.Possible;
            return result;
        }
    }
}

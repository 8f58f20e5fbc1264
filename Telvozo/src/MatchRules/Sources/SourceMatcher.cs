/*
 * Ranks how closely a new Source resembles an existing one for merge matching. Equality under the
 * registered source comparer returns rank 0 at once. Otherwise title, publisher and author are
 * compared field by field, and the first tier that holds, from 1 to 5, sets the rank.
 */
using Telvozo.MyFamilyTree;
using Comparers2;
using Matching2;

namespace MatchRules.Sources
{
    internal class SourceMatcher : GenericComparerBase<Source>
    {
        public MergeMatch IsSimilar(Source newItem, Source existingItem)
        {
            MergeMatch result = default(MergeMatch);
            if (ComparerRegistry.GetSourceComparer().Equals(newItem, existingItem))
            {
                result = default(MergeMatch);
                result.Rank = 0;
                result.NewItem = newItem;
                result.ExistingItem = existingItem;
                result.Category = MatchCategory.Possible;
                return result;
            }

            int rank;
            bool titleMatch = StringComparers.SpaceAndCaseHandling.Equals(newItem.Title, existingItem.Title);
            bool titleFilterMatch = StringComparers.NameFilter.Equals(newItem.Title, existingItem.Title);
            bool publisherMatch = StringComparers.SpaceAndCaseHandling.Equals(newItem.Publisher, existingItem.Publisher);
            bool authorMatch = StringComparers.SpaceAndCaseHandling.Equals(newItem.Author, existingItem.Author);
            // Tiers run from strongest to weakest. Identical titles and authors with different
            // publishers fail tier 1 and get 2. A title accepted only by NameFilter gets 3 with a
            // matching publisher and 5 with neither publisher nor author matching.
            if (titleMatch && publisherMatch && authorMatch)
            {
                rank = 1;
            }
            else if (titleMatch && (publisherMatch || authorMatch))
            {
                rank = 2;
            }
            else if (titleFilterMatch && (publisherMatch || authorMatch))
            {
                rank = 3;
            }
            else if (titleMatch)
            {
                rank = 4;
            }
            else if (titleFilterMatch)
            {
                rank = 5;
            }
            else
            {
                // Publisher or author agreement with no title match of either kind still falls
                // here and becomes NoMatch.
                rank = 10;
            }

            result = default(MergeMatch);
            result.Rank = rank;
            result.NewItem = newItem;
            result.ExistingItem = existingItem;
            result.Category = rank == 10 ? MatchCategory.NoMatch : MatchCategory.Possible;
            return result;
        }
    }
}

/*
 * Ranks how closely a new Task resembles an existing one and returns a MergeMatch holding both
 * items, a rank and a category. Title and description decide the tier.
 */
using Telvozo.MyFamilyTree;
using Comparers2;
using Matching2;

namespace MatchRules.Tasks
{
    internal class TaskMatcher : GenericComparerBase<Task>
    {
        public MergeMatch IsSimilar(Task newItem, Task existingItem)
        {
            MergeMatch result = default(MergeMatch);
            // Equality under the registered task comparer returns rank 0 before any field is
            // compared.
            if (ComparerRegistry.GetTaskComparer().Equals(newItem, existingItem))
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
            bool descriptionMatch = StringComparers.SpaceAndCaseHandling.Equals(newItem.Description, existingItem.Description);
            // Title and description both equal under the same comparer give 1, exactly one equal
            // gives 2, and neither gives 10.
            if (titleMatch && descriptionMatch)
            {
                rank = 1;
            }
            else if (titleMatch || descriptionMatch)
            {
                rank = 2;
            }
            else
            {
                rank = 10;
            }

            result = default(MergeMatch);
            result.Rank = rank;
            result.NewItem = newItem;
            result.ExistingItem = existingItem;
            // Ranks 0, 1 and 2 all stay Possible; only 10 is NoMatch.
            result.Category = rank == 10 ? MatchCategory.NoMatch : MatchCategory.Possible;
            return result;
        }
    }
}

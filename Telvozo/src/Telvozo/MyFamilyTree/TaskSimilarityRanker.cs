/*
 * Scores two tasks for merging, where a lower rank is a closer match. Rank 0 means the task
 * comparer judges them equal. Otherwise the description, summary and start date choose a rank of 1
 * to 3, or 10 when none of these applies.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    internal class TaskSimilarityRanker : ISimilarity<Task>
    {
        private ObjectBaseComparer<Task> taskComparer;

        public TaskSimilarityRanker()
        {
            taskComparer = new TaskComparer();
        }

        public MergeMatch GetMatchRank(Task a, Task b)
        {
            MergeMatch result = default(MergeMatch);
            if (taskComparer.Equals(a, b))
            {
                result.Rank = 0;
                result.NewItem = a;
                result.ExistingItem = b;
                return result;
            }

            bool coreFactsMatch = a.TaskDescription.EqualsOrBothEmpty(b.TaskDescription, false);
            bool taskSummaryMatch = a.TaskSummary.EqualsOrBothEmpty(b.TaskSummary, false);
            bool dateMatch = a.StartDate == b.StartDate;
            int rank = 10;
            // A matching date alone never raises the rank, so the same start date with a different
            // description and summary stays at 10. A matching description or summary without the
            // date gives 3.
            if (coreFactsMatch & taskSummaryMatch & dateMatch)
                rank = 1;
            else if ((coreFactsMatch & dateMatch) || (taskSummaryMatch & dateMatch))
                rank = 2;
            else if (coreFactsMatch | taskSummaryMatch)
                rank = 3;

            result.Rank = rank;
            result.NewItem = a;
            result.ExistingItem = b;
            return result;
        }
    }
}

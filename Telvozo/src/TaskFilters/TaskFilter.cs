using Telvozo.MyFamilyTree;
using System;

namespace TaskFilters
{
    /// <summary>
    /// Filter class for task lists.
    /// </summary>
    internal sealed class TaskFilter : Filter
    {
        /// <summary>
        /// Performs filter logic and returns a value indicating whether the object
        /// passes through the filter.
        /// </summary>
        /// <param name="item">The object to test for filter acceptance.</param>
        /// <returns>
        /// <see langword="true"/> if the object passes through the filter;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        public override bool FilterCallback(object item)
        {
            // Items that are not tasks never pass, even when the search text is empty.
            if (!(item is TaskViewModel task)) return false;
            // Empty search text shows every task.
            if (IsEmpty) return true;
            // Title and Location use MatchesSpelling, while the other text fields use
            // MatchesSimple. The first match returns, so the order of the checks only affects how
            // much work is done.
            if (MatchesSpelling(task.Title)) return true;
            if (MatchesSimple((string)task.Description)) return true;
            if (MatchesSimple((string)task.Category)) return true;
            if (MatchesSimple((string)task.Type)) return true;
            if (MatchesSpelling((string)task.Location)) return true;
            // Dates are matched through their text summary, not through their date values.
            if (MatchesSimple((string)task.OpenDate.TextSummary)) return true;
            if (MatchesSimple((string)task.ClosedDate.TextSummary)) return true;
            if (MatchesSimple((string)task.ReviewDate.TextSummary)) return true;
            // Status and Priority are compared ignoring case under the current culture.
            if (MatchesEnum(task.Status, StringComparison.CurrentCultureIgnoreCase)) return true;
            if (MatchesEnum(task.Priority, StringComparison.CurrentCultureIgnoreCase)) return true;
            // Custom text is only searched when the value is Custom. Custom text left on a task
            // with another status or priority never matches.
            if (task.Status == TaskStatus.Custom && MatchesSimple(task.CustomStatus)) return true;
            if (task.Priority == TaskPriority.Custom && MatchesSimple((string)task.CustomPriority)) return true;
            return false;
        }
    }
}

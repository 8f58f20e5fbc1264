/*
 * Keeps a task row when the base filter's search text matches any task column enabled in the
 * application settings. The columns are tried in order and the first match returns true. If no
 * column is enabled, or none matches, the row is hidden.
 */
namespace Telvozo.MyFamilyTree
{
	using Telvozo.MyFamilyTree.Properties;

	public class TaskFilter : Filter
	{
		public override bool FilterCallback(object item)
		{
			var test = item as TaskViewModel;
			if (test == null)
				return false;

			if (Settings.Default.Column_TaskSummary)
			{
				var valueMatch = Matches(test.TaskSummary);
				if (valueMatch)
					return true;
			}

			if (Settings.Default.Column_TaskStatus)
			{
				// Status and priority are matched by their localized text, so the search uses the
				// displayed words.
				var wordMatch = Matches(test.TaskStatus.LocalizedValue());
				if (wordMatch)
					return true;
			}

			if (Settings.Default.Column_TaskPriority)
			{
				var wordMatch = Matches(test.TaskPriority.LocalizedValue());
				if (wordMatch)
					return true;
			}

			if (Settings.Default.Column_TaskDescription)
			{
				var valueMatch = Matches(test.TaskDescription);
				if (valueMatch)
					return true;
			}

			return false;
		}
	}
}

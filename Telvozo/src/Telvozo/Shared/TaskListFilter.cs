/*
 * Filters task rows by testing each column enabled in the user settings against the inherited
 * Matches check. A task is accepted as soon as any enabled column matches.
 */
namespace Telvozo.Shared
{
	using Settings = global::Telvozo.MyFamilyTree.Properties.Settings;
	using TaskViewModel = global::Telvozo.MyFamilyTree.TaskViewModel;

	internal sealed class TaskListFilter : global::Telvozo.MyFamilyTree.Filter
	{
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TaskListFilter()
		{
			global::Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool FilterCallback(object config)
        {
            TaskViewModel task = config as TaskViewModel;
            if (task == null)
                return false;

            // Columns are tried in the order summary, description, status, priority, stopping at
            // the first match. If no column is enabled, every task is rejected.
            if (Settings.Default.Column_TaskSummary && Matches(task.TaskSummary))
                return true;
            if (Settings.Default.Column_TaskDescription && Matches(task.TaskDescription))
                return true;
            // Status and priority are enums, so they are converted to their localized text before
            // matching.
            if (Settings.Default.Column_TaskStatus && Matches((string)global::MyFamilyTree.Workers.EnumLocalizationExtensions.LocalizedValue(task.TaskStatus)))
                return true;
            if (Settings.Default.Column_TaskPriority && Matches((string)global::MyFamilyTree.Workers.EnumLocalizationExtensions.LocalizedValue(task.TaskPriority)))
                return true;
            return false;
        }
	}
}

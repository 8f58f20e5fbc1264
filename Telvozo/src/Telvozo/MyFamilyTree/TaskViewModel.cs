namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A task as the task list shows and filters it; its fields are read from the task.
    /// </summary>
    public class TaskViewModel : ViewModelBase
    {
        public TaskViewModel(Task task)
        {
            Task = task;
        }

        public Task Task { get; }

        public string Title => Task.Title;
        public string Description => Task.Description;
        public string Category => Task.Category;
        public string Type => Task.Type;
        public string Location => Task.Location;
        public CustomDate OpenDate => Task.OpenDate;
        public CustomDate ClosedDate => Task.ClosedDate;
        public CustomDate ReviewDate => Task.ReviewDate;
        public TaskStatus Status => Task.Status;
        public TaskPriority Priority => Task.Priority;
        public string CustomStatus => Task.CustomStatus;
        public string CustomPriority => Task.CustomPriority;

        // The same fields under the names of older versions.
        public string TaskSummary => Task.TaskSummary;
        public string TaskDescription => Task.TaskDescription;
        public TaskStatus TaskStatus => Task.TaskStatus;
        public TaskPriority TaskPriority => Task.TaskPriority;
    }
}

using System;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A research task of the to-do list: what to do, its status and priority, its dates and the
	/// people, source and repository it concerns.
	/// </summary>
	[Serializable]
	public class Task : ObjectBaseWithNote, INote, ILastSaved
	{
		private string title;
		private string description;
		private TaskStatus status;
		private TaskPriority priority = TaskPriority.Normal;
		private string type;
		private string category;
		private string location;
		private string comments;
		private string results;

		public string Title
		{
			get => this.title;
			set { this.title = value; OnPropertyChanged(nameof(Title)); }
		}
		public string Description
		{
			get => this.description;
			set { this.description = value; OnPropertyChanged(nameof(Description)); }
		}
		public TaskStatus Status
		{
			get => this.status;
			set { this.status = value; OnPropertyChanged(nameof(Status)); }
		}
		public TaskPriority Priority
		{
			get => this.priority;
			set { this.priority = value; OnPropertyChanged(nameof(Priority)); }
		}
		/// <summary>The label of a task whose Status is Custom.</summary>
		public string CustomStatus { get; set; }
		/// <summary>The label of a task whose Priority is Custom.</summary>
		public string CustomPriority { get; set; }
		public string Type
		{
			get => this.type;
			set { this.type = value; OnPropertyChanged(nameof(Type)); }
		}
		public string Category
		{
			get => this.category;
			set { this.category = value; OnPropertyChanged(nameof(Category)); }
		}
		public string Location
		{
			get => this.location;
			set { this.location = value; OnPropertyChanged(nameof(Location)); }
		}
		public string Comments
		{
			get => this.comments;
			set { this.comments = value; OnPropertyChanged(nameof(Comments)); }
		}
		public string Results
		{
			get => this.results;
			set { this.results = value; OnPropertyChanged(nameof(Results)); }
		}
		public CustomDate OpenDate { get; set; } = new CustomDate();
		public CustomDate ReviewDate { get; set; } = new CustomDate();
		public CustomDate ClosedDate { get; set; } = new CustomDate();
		public DateTime? StartDate { get; set; }
		public DateTime? CompletedDate { get; set; }
		public string SourceId { get; set; }
		public string RepositoryId { get; set; }
		/// <summary>Ids of the people the task concerns.</summary>
		public ObservableCollectionBase<string> People { get; set; } = new ObservableCollectionBase<string>();
		public NoteCollection LastSavedNotes { get; set; } = new NoteCollection();

		// The names of the same fields in older versions.
		[XmlIgnore]
		public string TaskSummary { get => Title; set => Title = value; }
		[XmlIgnore]
		public string TaskDescription { get => Description; set => Description = value; }
		[XmlIgnore]
		public TaskStatus TaskStatus { get => Status; set => Status = value; }
		[XmlIgnore]
		public TaskPriority TaskPriority { get => Priority; set => Priority = value; }

		// Fields of older file versions, moved into the current ones on load.
		public string ObsoleteTaskSummary { get; set; }
		public string ObsoleteTaskDescription { get; set; }
		public TaskStatus ObsoleteTaskStatus { get; set; }
		public TaskPriority ObsoleteTaskPriority { get; set; }
		public DateTime? ObsoleteStartDate { get; set; }
		public DateTime? ObsoleteCompletedDate { get; set; }
	}
}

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
		public string Title { get; set; }
		public string Description { get; set; }
		public TaskStatus Status { get; set; }
		public TaskPriority Priority { get; set; } = TaskPriority.Normal;
		/// <summary>The label of a task whose Status is Custom.</summary>
		public string CustomStatus { get; set; }
		/// <summary>The label of a task whose Priority is Custom.</summary>
		public string CustomPriority { get; set; }
		public string Type { get; set; }
		public string Category { get; set; }
		public string Location { get; set; }
		public string Comments { get; set; }
		public string Results { get; set; }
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

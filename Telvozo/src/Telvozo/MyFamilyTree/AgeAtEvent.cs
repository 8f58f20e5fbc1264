using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The age of one person at an event as the record states it (a custom age, with an optional
	/// less-than or greater-than prefix, or a text); Calculated means none is stated and the age
	/// comes from the dates.
	/// </summary>
	[Serializable]
	public class AgeAtEvent : ObjectBase
	{
		/// <summary>The person whose age this is, for facts shared by several people.</summary>
		public string PersonId { get; set; }
		public AgeAtEventType Type { get; set; }
		public AgeAtEventKind Kind { get; set; }
		public AgeAtEventPrefix Prefix { get; set; }
		public int Years { get; set; }
		public int Months { get; set; }
		public int Weeks { get; set; }
		public int Days { get; set; }
		public string Text { get; set; }
		public string ObsoleteType { get; set; }
	}
}

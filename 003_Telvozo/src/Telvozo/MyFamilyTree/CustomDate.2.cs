using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A date as the model stores it: a descriptor, a calendar, a start part and, for spans and
	/// ranges, an end part. A text-only date keeps just its text.
	/// </summary>
	[Serializable]
	internal class CustomDate : ObjectBase
	{
		internal DateDescriptor DateDescriptor { get; set; }
		internal CalendarDescriptor CalendarType { get; set; }

		internal int StartEra { get; set; } = 1;
		internal int? StartYear { get; set; }
		internal int StartMonth { get; set; }
		internal int? StartDay { get; set; }
		internal bool IsStartMonthLeap { get; set; }
		internal bool IsStartDayLeap { get; set; }
		internal DateTime? StartTime { get; set; }

		internal int EndEra { get; set; } = 1;
		internal int? EndYear { get; set; }
		internal int EndMonth { get; set; }
		internal int? EndDay { get; set; }
		internal bool IsEndMonthLeap { get; set; }
		internal bool IsEndDayLeap { get; set; }
		internal DateTime? EndTime { get; set; }

		internal bool NewYear { get; set; }
		internal string Text { get; set; }
		internal string InterpretedText { get; set; }

		/// <summary>
		/// Spans and ranges carry an end part as well as a start part.
		/// </summary>
		internal bool IsDoubleDate
		{
			get { return DateDescriptor == DateDescriptor.Span || DateDescriptor == DateDescriptor.Range; }
		}
	}
}

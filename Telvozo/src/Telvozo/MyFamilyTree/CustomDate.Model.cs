using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A date as the model stores it: a descriptor, a calendar, a start part and, for spans and
	/// ranges, an end part. A text-only date keeps just its text.
	/// </summary>
	[Serializable]
	public class CustomDate : ObjectBase
	{
		public DateDescriptor DateDescriptor { get; set; }
		public CalendarDescriptor CalendarType { get; set; }

		public int StartEra { get; set; } = 1;
		public int? StartYear { get; set; }
		public int StartMonth { get; set; }
		public int? StartDay { get; set; }
		public bool IsStartMonthLeap { get; set; }
		public bool IsStartDayLeap { get; set; }
		public DateTime? StartTime { get; set; }

		public int EndEra { get; set; } = 1;
		public int? EndYear { get; set; }
		public int EndMonth { get; set; }
		public int? EndDay { get; set; }
		public bool IsEndMonthLeap { get; set; }
		public bool IsEndDayLeap { get; set; }
		public DateTime? EndTime { get; set; }

		public int NewYear { get; set; }

		/// <summary>The start or end year is written as a dual year, such as 1700/01.</summary>
		public bool IsStartYearDual { get; set; }
		public bool IsEndYearDual { get; set; }
		public string Text { get; set; }
		public string InterpretedText { get; set; }
		/// <summary>The date as it is shown.</summary>
		public string TextSummary => DateFormatter.FormatDate(this);

		/// <summary>
		/// One calendar serves both parts of a date; these are its names as the start's and the
		/// end's calendar.
		/// </summary>
		internal CalendarDescriptor StartCalendar
		{
			get { return CalendarType; }
			set { CalendarType = value; }
		}

		internal CalendarDescriptor EndCalendar
		{
			get { return CalendarType; }
			set { CalendarType = value; }
		}

		/// <summary>
		/// The date to show and to reckon with.
		/// </summary>
		internal CustomDate DisplayDate
		{
			get { return this; }
		}

		/// <summary>
		/// Fixed day number of the earliest day of the date, a partial date widened to its whole
		/// period; null with no start year, for a text-only date, or when the calendar has no such
		/// day.
		/// </summary>
		internal double? FirstDate
		{
			get { return DateConversion.DateHelper.FirstFixedDate(this); }
		}

		/// <summary>
		/// Fixed day number of the latest day of the date: the end of a span or range or of a
		/// widened partial date; for a date open at one end (before, after, from, to), its one
		/// part.
		/// </summary>
		internal double? SecondDate
		{
			get { return DateConversion.DateHelper.SecondFixedDate(this); }
		}

		/// <summary>
		/// The fixed day numbers of the first and the last day of the date; null when the date
		/// has no first day.
		/// </summary>
		internal (double Start, double End)? AbsoluteDateRange
		{
			get
			{
				double? first = FirstDate;
				if (!first.HasValue)
					return null;
				return (first.Value, SecondDate ?? first.Value);
			}
		}

		/// <summary>The date read as a possibly partial date: see ExactValue and BestYear.</summary>
		internal CustomDate FuzzyDate
		{
			get { return this; }
		}

		/// <summary>The date read for its calendar day: see DateTime.</summary>
		internal CustomDate Date
		{
			get { return this; }
		}

		/// <summary>
		/// Fixed day number of an exact date with a day; null for any other date.
		/// </summary>
		internal double? ExactValue
		{
			get { return DateDescriptor == DateDescriptor.Exact && StartDay.HasValue && StartMonth > 0 ? FirstDate : null; }
		}

		/// <summary>The year the date is best placed in: its start year.</summary>
		internal int? BestYear
		{
			get { return StartYear; }
		}

		/// <summary>
		/// The first day of the date as a Gregorian day (fixed day 1 is 1 January of year 1);
		/// null when the date has no first day or it falls before year 1 or after year 9999.
		/// </summary>
		internal System.DateTime? DateTime
		{
			get
			{
				double? first = FirstDate;
				if (!first.HasValue || first.Value < 1 || first.Value > System.DateTime.MaxValue.Subtract(System.DateTime.MinValue).TotalDays + 1)
					return null;
				return System.DateTime.MinValue.AddDays(Math.Floor(first.Value) - 1);
			}
		}

		/// <summary>A start year is given.</summary>
		internal bool HasYear
		{
			get { return StartYear.HasValue; }
		}

		internal int? Year
		{
			get { return StartYear; }
		}

		/// <summary>
		/// The fields of the older file format, read once and turned into the fields above by
		/// the file conversion.
		/// </summary>
		public DateTime? ObsoleteStartDate { get; set; }
		public DateTime? ObsoleteEndDate { get; set; }
		public bool ObsoleteIsTextDate { get; set; }
		public bool ObsoleteIsDateRange { get; set; }
		public bool ObsoleteIsStartBC { get; set; }
		public bool ObsoleteIsEndBC { get; set; }
		public CalendarDescriptor ObsoleteCalendarType { get; set; }
		public StartDateDescriptor ObsoleteStartDateDescriptor { get; set; }
		public SingleDateDescriptor ObsoleteDescriptor { get; set; }

		/// <summary>
		/// Overwrites the date parts of target with those of source; the callers pass a date that
		/// may be missing, and then nothing is copied.
		/// </summary>
		internal static void CopyDate(CustomDate target, CustomDate source)
		{
			if (target == null || source == null)
				return;
			target.DateDescriptor = source.DateDescriptor;
			target.CalendarType = source.CalendarType;
			target.StartEra = source.StartEra;
			target.StartYear = source.StartYear;
			target.StartMonth = source.StartMonth;
			target.StartDay = source.StartDay;
			target.IsStartMonthLeap = source.IsStartMonthLeap;
			target.IsStartDayLeap = source.IsStartDayLeap;
			target.StartTime = source.StartTime;
			target.EndEra = source.EndEra;
			target.EndYear = source.EndYear;
			target.EndMonth = source.EndMonth;
			target.EndDay = source.EndDay;
			target.IsEndMonthLeap = source.IsEndMonthLeap;
			target.IsEndDayLeap = source.IsEndDayLeap;
			target.EndTime = source.EndTime;
			target.NewYear = source.NewYear;
			target.IsStartYearDual = source.IsStartYearDual;
			target.IsEndYearDual = source.IsEndYearDual;
			target.Text = source.Text;
			target.InterpretedText = source.InterpretedText;
		}

		/// <summary>
		/// A text-only date: only its text counts.
		/// </summary>
		internal bool IsText
		{
			get { return DateDescriptor == DateDescriptor.TextOnly; }
		}

		/// <summary>
		/// Spans and ranges carry an end part as well as a start part.
		/// </summary>
		internal bool IsDoubleDate
		{
			get { return DateDescriptor == DateDescriptor.Span || DateDescriptor == DateDescriptor.Range; }
		}
	}
}

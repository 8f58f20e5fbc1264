namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A date in whole numbers as the calendar converters work with it: year, month, day, era (1
	/// is the default era) and the leap flags.
	/// </summary>
	internal class CalendarDate
	{
		internal int Year { get; set; }
		internal int Month { get; set; }
		internal int Day { get; set; }
		internal int Era { get; set; }
		internal bool IsLeapMonth { get; set; }
		internal bool IsLeapDay { get; set; }

		internal CalendarDate(int year, int month, int day)
			: this(year, month, day, null, null, null)
		{
		}

		internal CalendarDate(int year, int month, int day, int? era, bool? isLeapMonth, bool? isLeapDay = null)
		{
			Year = year;
			Month = month;
			Day = day;
			Era = era ?? 1;
			IsLeapMonth = isLeapMonth ?? false;
			IsLeapDay = isLeapDay ?? false;
		}
	}
}

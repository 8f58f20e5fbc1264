namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A date as a calendar calculator works with it: year, month and day as numbers, an era
	/// (1 is the default era) and the leap flags.
	/// </summary>
	internal class Date
	{
		internal double Year { get; set; }
		internal double Month { get; set; }
		internal double Day { get; set; }
		internal int Era { get; set; }
		internal bool IsLeapMonth { get; set; }
		internal bool IsLeapDay { get; set; }

		internal Date()
		{
			Era = 1;
		}

		internal Date(double year, double month, double day)
			: this(year, month, day, null, null, null)
		{
		}

		internal Date(double year, double month, double day, int? era, bool? isLeapMonth, bool? isLeapDay)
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

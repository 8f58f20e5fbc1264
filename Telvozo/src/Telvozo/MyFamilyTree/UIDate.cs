namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A date as the user sees it: years before era 1 count backwards from 1, with no year 0.
	/// </summary>
	internal class UIDate
	{
		internal int Year { get; set; }
		internal int Month { get; set; }
		internal int Day { get; set; }
		internal int Era { get; set; }
		internal bool IsLeapMonth { get; set; }
		internal bool IsLeapDay { get; set; }

		internal UIDate(int year, int month, int day, int era, bool isLeapMonth, bool isLeapDay)
		{
			Year = year;
			Month = month;
			Day = day;
			Era = era;
			IsLeapMonth = isLeapMonth;
			IsLeapDay = isLeapDay;
		}

		/// <summary>
		/// From the whole-number parts of a calculator's date.
		/// </summary>
		internal UIDate(double year, double month, double day, int era, bool isLeapMonth, bool isLeapDay)
			: this((int)year, (int)month, (int)day, era, isLeapMonth, isLeapDay)
		{
		}
	}
}

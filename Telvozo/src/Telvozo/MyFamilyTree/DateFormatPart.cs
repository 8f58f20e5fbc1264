namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The part of a date a format string is asked for; the day-month parts are the day and the
	/// month of a date shown without its year.
	/// </summary>
	internal enum DateFormatPart
	{
		Day,
		Month,
		Year,
		DayOfDayMonth,
		MonthOfDayMonth
	}
}

namespace Telvozo.Authentication
{
	/// <summary>
	/// One part pattern of a calendar's date formats, numbered as its index in the list
	/// CalendarDateFormatter.GetDatePartFormats builds: from the full format the year (3), month (4) and
	/// day (5); from the day-month format the month (11) and the day (12).
	/// </summary>
	internal enum PiePoints
	{
		Year = 3,
		Month = 4,
		Day = 5,
		DayMonthMonth = 11,
		DayMonthDay = 12
	}
}

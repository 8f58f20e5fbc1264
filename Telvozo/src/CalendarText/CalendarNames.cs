namespace CalendarText
{
	/// <summary>
	/// The name tables of one calendar: weekday names (full and short), month names by month
	/// number (short, long, leap and era format, index 0 empty) and era names (short and narrow).
	/// </summary>
	internal class CalendarNames
	{
		string[] monthNames;
		string[] monthNamesGenitive;
		string[] shortMonthNames;
		string[] longMonthNames;
		string[] dayNamesShort;
		string[] dayNamesNarrow;
		string[] leapMonthNames;
		string[] eraMonthNames;

		internal string[] GetMonthNames() { return monthNames; }
		internal void SetMonthNames(string[] value) { monthNames = value; }

		internal string[] GetMonthNamesGenitive() { return monthNamesGenitive; }
		internal void SetMonthNamesGenitive(string[] value) { monthNamesGenitive = value; }

		internal string[] GetShortMonthNames() { return shortMonthNames; }
		internal void SetShortMonthNamesList(string[] value) { shortMonthNames = value; }

		internal string[] GetLongMonthNames() { return longMonthNames; }
		internal void SetLongMonthNamesList(string[] value) { longMonthNames = value; }

		internal string[] GetDayNamesShort() { return dayNamesShort; }
		internal void SetDayNamesShort(string[] value) { dayNamesShort = value; }

		internal string[] GetDayNamesNarrow() { return dayNamesNarrow; }
		internal void SetDayNamesNarrow(string[] value) { dayNamesNarrow = value; }
		internal void SetDayNames(string[] value) { dayNamesNarrow = value; }

		/// <summary>Names of the leap months, by month number.</summary>
		internal string[] GetLeapMonthNames() { return leapMonthNames; }
		internal void SetLeapMonthNamesList(string[] value) { leapMonthNames = value; }

		/// <summary>Month names of the era format, by month number.</summary>
		internal string[] GetEraNames() { return eraMonthNames; }
		internal void SetEraNamesList(string[] value) { eraMonthNames = value; }
	}
}

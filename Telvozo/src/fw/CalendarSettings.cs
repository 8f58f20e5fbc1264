namespace fw
{
	/// <summary>
	/// The numbers that set a calendar up, as the converters fill them in: the day number of its
	/// epoch, the month its year opens with, the first day of the week, the days of a week, the
	/// months of a common and of a leap year, the number of named months and the number of eras. The setters come in
	/// the naming schemes the converters use; each scheme writes the same seven values.
	/// </summary>
	internal class CalendarSettings
	{
		int epoch;
		int firstMonthOfYear;
		int firstDayOfWeek;
		int daysInWeek;
		int monthsInYear;
		int monthsInLeapYear;
		int namedMonths;
		int eraCount = 2;

		internal string Abbreviation { get; set; }

		internal void aflw(int value) { epoch = value; }
		internal void afly(int value) { firstMonthOfYear = value; }
		internal void afma(int value) { firstDayOfWeek = value; }
		internal void afmc(int value) { daysInWeek = value; }
		internal void afme(int value) { monthsInYear = value; }
		internal void afmg(int value) { monthsInLeapYear = value; }
		internal void afmi(int value) { namedMonths = value; }

		internal void SetEpoch(int value) { epoch = value; }
		internal void SetStartMonth(int value) { firstMonthOfYear = value; }
		internal void SetStartDay(int value) { firstDayOfWeek = value; }
		internal void SetLeapInterval(int value) { daysInWeek = value; }
		internal void SetMonthLength(int value) { monthsInYear = value; }
		internal void SetWeekLength(int value) { monthsInLeapYear = value; }
		internal void SetCycleLength(int value) { namedMonths = value; }

		internal void SetMaximum(int value) { epoch = value; }
		internal void SetMinimum(int value) { firstMonthOfYear = value; }
		internal void SetResolution(int value) { firstDayOfWeek = value; }
		internal void SetOther(int value) { daysInWeek = value; }
		internal void SetMaximumEra(int value) { monthsInYear = value; }
		internal void SetMinimumEra(int value) { monthsInLeapYear = value; }
		internal void SetMaximumExtent(int value) { namedMonths = value; }

		internal void SetEraValue1(int value) { firstMonthOfYear = value; }
		internal void SetEraValue2(int value) { firstDayOfWeek = value; }
		internal void SetEraValue3(int value) { daysInWeek = value; }
		internal void SetEraValue4(int value) { monthsInYear = value; }
		internal void SetEraValue5(int value) { monthsInLeapYear = value; }
		internal void SetEraValue6(int value) { namedMonths = value; }

		internal void SetYearOffset(int value) { epoch = value; }
		internal void SetWeekStart(int value) { firstMonthOfYear = value; }
		internal void SetMaxMonths(int value) { firstDayOfWeek = value; }
		internal void SetMinDays(int value) { daysInWeek = value; }
		internal void SetMonthCount(int value) { monthsInYear = value; }
		internal void SetLeapMonth(int value) { monthsInLeapYear = value; }
		internal void SetIntercalaryMonth(int value) { namedMonths = value; }

		/// <summary>Number of eras; two (before and after the epoch) unless set.</summary>
		internal void SetYearsPerEra(int value) { eraCount = value; }

		/// <summary>Day number of the calendar's epoch.</summary>
		internal int GetMinimumYear() { return epoch; }

		/// <summary>The month the year opens with.</summary>
		internal int GetYearsInCycle() { return firstMonthOfYear; }

		/// <summary>The first day of the week.</summary>
		internal int GetMonthsPerYear() { return firstDayOfWeek; }

		/// <summary>Days in a week, the modulus of the weekday searches.</summary>
		internal int GetMonthLength() { return daysInWeek; }

		/// <summary>Months in a common year.</summary>
		internal int GetEraCount() { return monthsInYear; }

		/// <summary>Months in a leap year.</summary>
		internal int GetDaysPerWeek() { return monthsInLeapYear; }

		/// <summary>Highest month number that has a name.</summary>
		internal int GetLeapMonthIndex() { return namedMonths; }

		/// <summary>Number of eras; era numbers run from 0 to one below it.</summary>
		internal int GetEraLimit() { return eraCount; }
	}
}

using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The members the calculators override that the other part of the base leaves out: the
	/// conversions between a date and its day number, the leap-year test, the year bounds, the era of today, and the data
	/// accessors under the names the calculators override them.
	/// </summary>
	internal abstract partial class CalendarBase
	{
		/// <summary>
		/// Hook run by the constructor once the data objects exist; no calculator fills it in.
		/// </summary>
		static partial void OnInit(CalendarBase calendar);

		/// <summary>Day number of a date.</summary>
		internal abstract double GetJulianDayNumberFrom(Date date);

		/// <summary>Date of a day number.</summary>
		internal abstract Date GetDateFromJulianDayNumber(double jdn);

		/// <summary>True for a leap year; no year is one unless the calendar says so.</summary>
		internal virtual bool IsLeapYear(double year)
		{
			return false;
		}

		/// <summary>Year of a day number.</summary>
		internal virtual double GetYearFromJulianDayNumber(double jdn)
		{
			return GetDateFromJulianDayNumber(jdn).Year;
		}

		/// <summary>Day number of the last day of a year: the day before the next year begins.</summary>
		internal virtual double GetLastDayOfYear(double year)
		{
			return GetJulianDayNumberFrom(year + 1) - 1;
		}

		/// <summary>Day numbers of the first and last day of a year.</summary>
		internal virtual Tuple<double, double> GetYearBounds(double year)
		{
			return new Tuple<double, double>(GetJulianDayNumberFrom(year), GetLastDayOfYear(year));
		}

		/// <summary>Day number of the first day of a year.</summary>
		internal virtual double GetFirstDayOfYear(double reference, double year)
		{
			return GetJulianDayNumberFrom(year);
		}

		/// <summary>Number of days in a year.</summary>
		internal virtual int DaysInYear(int year)
		{
			return (int)(GetJulianDayNumberFrom((double)(year + 1)) - GetJulianDayNumberFrom((double)year));
		}

		/// <summary>
		/// What a calendar's names and months are like; none of it holds unless the calendar
		/// says so.
		/// </summary>
		internal virtual bool UsesLunisolarCalendar()
		{
			return false;
		}

		internal virtual bool UsesLocalization()
		{
			return false;
		}

		internal virtual bool UsesSexagesimalNames()
		{
			return false;
		}

		/// <summary>
		/// The era of today; 1, the default era, unless the calendar counts eras. The era
		/// calendars override it under either name.
		/// </summary>
		internal virtual int CurrentEra
		{
			get { return _maxDay; }
		}

		internal virtual int _maxDay
		{
			get { return 1; }
		}

		internal virtual CalendarData GetData()
		{
			return _Dta;
		}

		internal virtual CalendarLocalizationData GetLocalizationData()
		{
			return _LocDta;
		}

		internal virtual CalendarLocalizationData GetAlternateLocalizationData()
		{
			return _AltLocDta;
		}

		// The names the date helpers, the GEDCOM date reader, the date formatter and the date
		// comparer call the base's members by.

		internal double Today()
		{
			return GetJulianDayNumberFromLocal();
		}

		internal bool IsLegalDate(Date date)
		{
			return IsValid(date);
		}

		internal bool IsValidDate(Date date)
		{
			return IsValid(date);
		}

		internal double ToFixedDate(Date date)
		{
			return GetJulianDayNumberFrom(date);
		}

		internal Date ToDate(double? year, double month, double? day, int era, bool isLeapMonth, bool isLeapDay)
		{
			return GetDateFromDateTimeParams(year, month, day, era, isLeapMonth, isLeapDay);
		}

		internal Date GetDate(double fixedDate)
		{
			return GetDateFromJulianDayNumber(fixedDate);
		}

		internal UIDate GetUIDate(Date date)
		{
			return GetUIDateFromDate(date);
		}

		internal double FixedDateOfNewYear(double year)
		{
			return GetJulianDayNumberFrom(year);
		}

		internal double Year(double fixedDate)
		{
			return GetYearFromJulianDayNumber(fixedDate);
		}

		internal int MonthsInYear(int year)
		{
			return GetMonthsInYear(year);
		}

		internal int DaysInMonth(int year, int month, bool isLeapMonth)
		{
			return GetDaysInMonth(year, month, isLeapMonth);
		}

		/// <summary>Days of a month, in a year with no leap month.</summary>
		internal int DaysInMonth(int month, int year)
		{
			return GetDaysInMonth(year, month, false);
		}

		/// <summary>Number of named months.</summary>
		internal int GetMonthCount()
		{
			return NamedMonthsInYear;
		}

		internal Date FirstDayOfMonth(Date date)
		{
			return GetDateFromJulianDayNumber(GetJulianDayNumberFrom(date.Year, date.Month, date.IsLeapMonth));
		}

		internal double LengthOfMonth(Date date)
		{
			return GetDaysInMonth((int)date.Year, (int)date.Month, date.IsLeapMonth);
		}

		internal double DaysSinceBeginningOfMonth(Date date)
		{
			return date.Day - 1;
		}

		internal double DaysUntilEndOfMonth(Date date)
		{
			return LengthOfMonth(date) - date.Day;
		}

		internal bool HasLeapDay()
		{
			return SupportsLeapDays();
		}

		internal bool HasLeapMonth()
		{
			return SupportsLeapMonths();
		}

		internal string GetStringMonth(Date date, string format, DateFormatter.TextOption option)
		{
			return GetMonthOfYearString(date, format, option);
		}

		/// <summary>The name of a month in a given year.</summary>
		internal string GetStringMonthOfYear(Date date, int year, string format, DateFormatter.TextOption option)
		{
			return GetMonthOfYearString(new Date(year, date.Month, date.Day, date.Era, date.IsLeapMonth, date.IsLeapDay), format, option);
		}

		internal string GetStringEra(Date date, DateFormatter.TextOption option)
		{
			return GetEraNameFromDate(date, option);
		}

		internal string GetStringDayOfMonth(Date date, string format)
		{
			return GetDayOfMonthString(date, format);
		}

		internal string GetStringYear(Date date, int value, string format)
		{
			return GetYearString(date, value, format);
		}
	}
}

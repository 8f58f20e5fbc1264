using System.Collections.Generic;
using App.Calendars;
using CalendarConversion2;
using Telvozo.MyFamilyTree;

namespace DateConversion
{
	/// <summary>
	/// Date conversions through the calendar converters the registry hands out: fixed day
	/// numbers to calendar dates and back, dates entered as the user sees them, and the month and
	/// day keys the age calculation compares. The fixed dates of a model date come from
	/// <see cref="DateHelpers"/>, which widens partial dates to whole periods.
	/// </summary>
	internal static class DateHelper
	{
		private static CalendarConverter Converter(CalendarDescriptor calendar)
		{
			return CalendarRegistry.GetCalendarSystem(calendar);
		}

		/// <summary>Fixed day number of today, by the local clock.</summary>
		internal static double GetTodayFixedDate()
		{
			return CalendarConverter.GetCurrentJulianDay();
		}

		/// <summary>
		/// Fixed day number of a date, or null when the calendar has no such date.
		/// </summary>
		internal static double? ToFixedDate(CalendarDescriptor calendar, CalendarDate date)
		{
			CalendarConverter converter = Converter(calendar);
			if (!converter.IsValidDate(date))
				return null;
			return converter.ToJulianDay(date);
		}

		internal static CalendarDate ToCalendarDate(CalendarDescriptor calendar, double fixedDate)
		{
			return Converter(calendar).FromJulianDay(fixedDate);
		}

		/// <summary>
		/// A date from the values the user sees (era 0 counting its years backwards).
		/// </summary>
		internal static CalendarDate CreateCalendarDate(CalendarDescriptor calendar, int? year, int month, int? day, int era, bool isLeapMonth, bool isLeapDay)
		{
			return Converter(calendar).FromUIDate(year, month, day, era, isLeapMonth, isLeapDay);
		}

		internal static CustomDate CreateCustomDate(CalendarDescriptor calendar, int? year, int month, int? day, int era, bool isLeapMonth, bool isLeapDay)
		{
			return new CustomDate
			{
				CalendarType = calendar,
				StartYear = year,
				StartMonth = month,
				StartDay = day,
				StartEra = era,
				IsStartMonthLeap = isLeapMonth,
				IsStartDayLeap = isLeapDay
			};
		}

		/// <summary>
		/// An exact model date holding the date as the user sees it.
		/// </summary>
		internal static CustomDate ToCustomDate(CalendarDescriptor calendar, CalendarDate date)
		{
			UIDate ui = Converter(calendar).ToUIDate(date);
			return CreateCustomDate(calendar, ui.Year, ui.Month, ui.Day, ui.Era, ui.IsLeapMonth, ui.IsLeapDay);
		}

		internal static CustomDate FromFixedDateToCustom(CalendarDescriptor calendar, double fixedDate)
		{
			return ToCustomDate(calendar, ToCalendarDate(calendar, fixedDate));
		}

		/// <summary>
		/// The date some years, months and days after a fixed day, by the calendar's rules.
		/// </summary>
		internal static CalendarDate Add(CalendarDescriptor calendar, double fixedDate, int years, int months, int days)
		{
			CalendarConverter converter = Converter(calendar);
			return converter.Add(years, months, days, converter.FromJulianDay(fixedDate));
		}

		/// <summary>Month key: the month number, a leap month half a month after its namesake.</summary>
		internal static double GetFixedDateOf(CalendarDescriptor calendar, CalendarDate date)
		{
			return Converter(calendar).GetMonthWithLeapHalf(date);
		}

		/// <summary>Day key: the day number, a leap day half a day after its namesake.</summary>
		internal static double GetFixedDate(CalendarDescriptor calendar, CalendarDate date)
		{
			return Converter(calendar).GetDayWithLeapHalf(date);
		}

		/// <summary>Place of the date's month in its year, leap months counted.</summary>
		internal static int GetWeekday(CalendarDescriptor calendar, CalendarDate date)
		{
			return Converter(calendar).GetMonth(date);
		}

		/// <summary>Day of the month.</summary>
		internal static int FixedDateOf(CalendarDescriptor calendar, CalendarDate date)
		{
			return Converter(calendar).GetDay(date);
		}

		internal static int GetMonthsInYear(CalendarDescriptor calendar, int year)
		{
			return Converter(calendar).CountMonthsInYear(year);
		}

		/// <summary>Number of days of a month.</summary>
		internal static int GetDayOfYear(CalendarDescriptor calendar, int year, int month, bool isLeapMonth)
		{
			return Converter(calendar).GetDaysInMonth2(year, month, isLeapMonth);
		}

		/// <summary>First day of the month before the date's month.</summary>
		internal static CalendarDate NormalizeCalendarDate(CalendarDescriptor calendar, CalendarDate date)
		{
			return Converter(calendar).GetPreviousMonthStart(date);
		}

		/// <summary>Year, as the user sees it, of a fixed day.</summary>
		internal static int GetYearFromFixedDate(CalendarDescriptor calendar, double fixedDate)
		{
			CalendarConverter converter = Converter(calendar);
			return converter.ToUIDate(converter.FromJulianDay(fixedDate)).Year;
		}

		internal static int GetGregorianYear(double fixedDate)
		{
			return GetYearFromFixedDate(CalendarDescriptor.GregorianCalendar, fixedDate);
		}

		/// <summary>First days of the months of a year, leap months included, in order.</summary>
		internal static IEnumerable<CalendarDate> GetDatesInYear(CalendarDescriptor calendar, int year)
		{
			CalendarConverter converter = Converter(calendar);
			int months = converter.CountMonthsInYear(year);
			for (int month = 1; month <= months; month++)
			{
				CalendarDate date = converter.CreateDate(year, month);
				yield return new CalendarDate(date.Year, date.Month, 1, date.Era, date.IsLeapMonth, null);
			}
		}

		/// <summary>
		/// True when the second day falls on the first day's month and day in the second day's
		/// year (the day clamped to that month's length): an anniversary.
		/// </summary>
		internal static bool IsFixedDateRoundTrip(CalendarDescriptor calendar, double fixedDate, double candidate)
		{
			CalendarConverter converter = Converter(calendar);
			return converter.ToJulianDayInMonth(fixedDate, converter.FromJulianDay(candidate).Year) == candidate;
		}

		/// <summary>Fixed day of a single day or of the start of a valid range.</summary>
		internal static double? GetFirstFixedDate(CustomDate date)
		{
			return DateHelpers.GetFirstFixedDate(date);
		}

		/// <summary>Earliest fixed day the date allows; null when it is open at the start.</summary>
		internal static double? GetPrimaryFixedDate(CustomDate date)
		{
			return DateHelpers.GetMinFixedDate(date);
		}

		/// <summary>Latest fixed day the date allows; null when it is open at the end.</summary>
		internal static double? GetSecondFixedDate(CustomDate date)
		{
			return DateHelpers.GetMaxFixedDate(date);
		}

		internal static bool IsFixedDate(CustomDate date)
		{
			return GetFirstFixedDate(date).HasValue;
		}

		/// <summary>An exact day or a valid range.</summary>
		internal static bool IsValidDate(CustomDate date)
		{
			return date != null && DateHelpers.IsExactOrValidRange(date);
		}
	}
}

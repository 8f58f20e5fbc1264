using System.Collections.Generic;
using App.Calendars;
using CalendarConversion2;
using Telvozo.MyFamilyTree;

namespace DateConversion
{
	/// <summary>
	/// Date conversions through the calendar converters the registry hands out: fixed day
	/// numbers to calendar dates and back, dates entered as the user sees them, and the month and
	/// day keys the age calculation compares, and the fixed days a model date spans.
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
		/// The earliest of the given times as an exact Gregorian model date (its day only).
		/// </summary>
		internal static CustomDate ToEarliestCustomDate(System.DateTime[] dates)
		{
			System.DateTime earliest = System.Linq.Enumerable.Min(dates);
			return CreateCustomDate(CalendarDescriptor.GregorianCalendar, earliest.Year, earliest.Month, earliest.Day, 1, false, false);
		}

		/// <summary>
		/// A date and time as the current culture writes it, read as an exact Gregorian model
		/// date (its day only); an empty model date when the text is no date.
		/// </summary>
		internal static CustomDate ParseDate(string text)
		{
			System.DateTime date;
			if (!System.DateTime.TryParse(text, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out date))
				return new CustomDate();
			return CreateCustomDate(CalendarDescriptor.GregorianCalendar, date.Year, date.Month, date.Day, 1, false, false);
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

		/// <summary>
		/// Fixed day of a date entered as the user sees it; null without a year or a day, with no
		/// month, or when the calendar has no such day.
		/// </summary>
		internal static double? ToFixedDate(CalendarDescriptor calendar, int? year, int month, int? day, int era, bool isLeapMonth, bool isLeapDay)
		{
			if (!year.HasValue || !day.HasValue || month <= 0)
				return null;
			return ToFixedDate(calendar, CreateCalendarDate(calendar, year, month, day, era, isLeapMonth, isLeapDay));
		}

		/// <summary>
		/// Fixed day of the earliest day of a model date's start: a partial date is widened to
		/// its whole period (a missing month to the first month, a missing day to day 1), and a
		/// date before or up to a partial date to its latest day. Null for a text-only date.
		/// </summary>
		internal static double? FirstFixedDate(CustomDate date)
		{
			if (date.DateDescriptor == DateDescriptor.TextOnly || !date.StartYear.HasValue)
				return null;
			bool toLatest = date.DateDescriptor == DateDescriptor.Before || date.DateDescriptor == DateDescriptor.ToOnly;
			return WidenedFixedDate(date.CalendarType, date.StartYear.Value, date.StartMonth, date.StartDay, date.StartEra, date.IsStartMonthLeap, date.IsStartDayLeap, toLatest);
		}

		/// <summary>
		/// Fixed day of the latest day of a model date: the end of a span or range, or the last
		/// day of a partial single date's period; for a date open at one end (before, after, from,
		/// to), the day its one part gives.
		/// </summary>
		internal static double? SecondFixedDate(CustomDate date)
		{
			switch (date.DateDescriptor)
			{
				case DateDescriptor.TextOnly:
					return null;
				case DateDescriptor.Before:
				case DateDescriptor.After:
				case DateDescriptor.FromOnly:
				case DateDescriptor.ToOnly:
					return FirstFixedDate(date);
				case DateDescriptor.Span:
				case DateDescriptor.Range:
					// An end year of 0 is not widened.
					if (!date.EndYear.HasValue || date.EndYear.Value == 0)
						return ToFixedDate(date.CalendarType, date.EndYear, date.EndMonth, date.EndDay, date.EndEra, date.IsEndMonthLeap, date.IsEndDayLeap);
					return WidenedFixedDate(date.CalendarType, date.EndYear.Value, date.EndMonth, date.EndDay, date.EndEra, date.IsEndMonthLeap, date.IsEndDayLeap, true);
				default:
					if (!date.StartYear.HasValue)
						return null;
					return WidenedFixedDate(date.CalendarType, date.StartYear.Value, date.StartMonth, date.StartDay, date.StartEra, date.IsStartMonthLeap, date.IsStartDayLeap, true);
			}
		}

		/// <summary>
		/// A day given in full is kept; with no month, or no day, it becomes the first day of its
		/// period, or the last when <paramref name="toLatest"/> (the last month of the year, the
		/// month's last day).
		/// </summary>
		private static double? WidenedFixedDate(CalendarDescriptor calendar, int year, int month, int? day, int era, bool isLeapMonth, bool isLeapDay, bool toLatest)
		{
			bool hasDay = day.HasValue && day.Value != 0 && month != 0;
			if (month <= 0)
			{
				if (toLatest)
				{
					CalendarConverter converter = Converter(calendar);
					month = converter.CountMonthsInYear(converter.FromUIDate(year, 1, 1, era, false, false).Year);
				}
				else
				{
					month = 1;
				}
			}
			if (!hasDay)
			{
				if (toLatest)
				{
					CalendarConverter converter = Converter(calendar);
					CalendarDate first = converter.FromUIDate(year, month, 1, era, isLeapMonth, false);
					day = converter.GetDaysInMonth2(first.Year, first.Month, first.IsLeapMonth);
				}
				else
				{
					day = 1;
				}
			}
			return ToFixedDate(calendar, year, month, day, era, isLeapMonth, isLeapDay);
		}

		/// <summary>A span or range whose end is not before its start.</summary>
		private static bool IsValidRange(CustomDate date)
		{
			if (date.DateDescriptor != DateDescriptor.Span && date.DateDescriptor != DateDescriptor.Range)
				return false;
			double? first = date.FirstDate;
			double? second = date.SecondDate;
			return first.HasValue && second.HasValue && second.Value >= first.Value;
		}

		/// <summary>Fixed day of a valid date: a point date's day or the start of a valid range.</summary>
		internal static double? GetFirstFixedDate(CustomDate date)
		{
			return IsValidDate(date) ? date.FirstDate : null;
		}

		/// <summary>Earliest fixed day the date allows; null when it is open at the start.</summary>
		internal static double? GetPrimaryFixedDate(CustomDate date)
		{
			if (date == null)
				return null;
			switch (date.DateDescriptor)
			{
				case DateDescriptor.Before:
				case DateDescriptor.ToOnly:
				case DateDescriptor.TextOnly:
				case DateDescriptor.EitherOr:
					return null;
				default:
					return date.FirstDate;
			}
		}

		/// <summary>Latest fixed day the date allows; null when it is open at the end.</summary>
		internal static double? GetSecondFixedDate(CustomDate date)
		{
			if (date == null)
				return null;
			switch (date.DateDescriptor)
			{
				case DateDescriptor.Exact:
				case DateDescriptor.About:
				case DateDescriptor.Estimated:
				case DateDescriptor.Calculated:
				case DateDescriptor.Interpreted:
					return date.FirstDate;
				case DateDescriptor.Before:
				case DateDescriptor.ToOnly:
				case DateDescriptor.Span:
				case DateDescriptor.Range:
					return date.SecondDate;
				default:
					return null;
			}
		}

		internal static bool IsFixedDate(CustomDate date)
		{
			return GetFirstFixedDate(date).HasValue;
		}

		/// <summary>A point date with a first day, or a valid range.</summary>
		internal static bool IsValidDate(CustomDate date)
		{
			if (date == null)
				return false;
			switch (date.DateDescriptor)
			{
				case DateDescriptor.Exact:
				case DateDescriptor.About:
				case DateDescriptor.Estimated:
				case DateDescriptor.Calculated:
				case DateDescriptor.Interpreted:
					return date.FirstDate.HasValue;
				default:
					return IsValidRange(date);
			}
		}

		/// <summary>Month number of a month name of the calendar, ignoring case; -1 when no name matches.</summary>
		internal static int FindMonthNameIndex(string name, CalendarDescriptor calendar)
		{
			return System.Array.FindIndex(DateDisplay.DateFormatting2.GetCalendarParts(calendar), m => string.Equals(m, name, System.StringComparison.CurrentCultureIgnoreCase));
		}
	}
}

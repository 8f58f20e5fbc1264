using CalendarText;
using fw;
using Telvozo.MyFamilyTree;

namespace go
{
	/// <summary>
	/// The ISO week calendar: a year of 52 or 53 weeks, the week in the month's place and the
	/// weekday (1 Monday to 7 Sunday) in the day's. Week 1 is the week that holds the year's
	/// first Thursday, so it is the week that holds 4 January.
	/// </summary>
	internal class IsoCalendarSystem : CalendarConversion2.CalendarConverter
	{
		private static readonly CalendarSettings Settings;

		private static readonly CalendarAdapters.CalendarConverter Gregorian = new CalendarAdapters.CalendarConverter();

		static IsoCalendarSystem()
		{
			CalendarSettings settings = new CalendarSettings();
			settings.Abbreviation = Gregorian.Abbreviation;
			settings.aflw(1);
			settings.afly(1);
			settings.afma(1);
			settings.afmc(7);
			settings.afme(52);
			settings.afmg(53);
			settings.afmi(53);
			Settings = settings;
		}

		internal override CalendarSettings GetSettings()
		{
			return Settings;
		}

		/// <summary>
		/// Weeks have no names; the weekday and era names are the Gregorian calendar's.
		/// </summary>
		internal override CalendarNames GetMonthNames()
		{
			return Gregorian.GetMonthNames();
		}

		internal override CalendarNames GetEraNames()
		{
			return Gregorian.GetEraNames();
		}

		/// <summary>
		/// A year has 53 weeks when it is 371 days long.
		/// </summary>
		internal override bool IsLeapYear(int year)
		{
			return YearStart(year + 1) - YearStart(year) == 371d;
		}

		internal override int CountMonthsInYear(int year)
		{
			return IsLeapYear(year) ? GetDaysPerWeek() : GetEraCount();
		}

		internal override int GetDaysInMonth2(int year, int month, bool isLeapMonth)
		{
			return GetMonthLength();
		}

		/// <summary>
		/// Week n of a year starts n weeks after the Sunday before 28 December of the year before;
		/// the weekday counts on from there.
		/// </summary>
		internal override double ToJulianDay(CalendarDate date)
		{
			return 7d * date.Month + GetPreviousDayOf(0, Gregorian.ToJulianDay(new CalendarDate(date.Year - 1, 12, 28))) + date.Day;
		}

		/// <summary>
		/// The ISO year is the Gregorian year of the day three days earlier, or the one after if
		/// the day already lies in that year's week 1.
		/// </summary>
		internal override CalendarDate FromJulianDay(double julianDay)
		{
			int year = Gregorian.FromJulianDay(julianDay - 3d).Year;
			if (julianDay >= YearStart(year + 1))
				year++;
			int week = (int)Numerics.MathHelper.FloorValue((julianDay - YearStart(year)) / 7d) + 1;
			int day = (int)(julianDay - ToJulianDay(new CalendarDate(year, week, 0)));
			return new CalendarDate(year, week, day);
		}

		private double YearStart(int year)
		{
			return ToJulianDay(new CalendarDate(year, 1, 1));
		}
	}
}

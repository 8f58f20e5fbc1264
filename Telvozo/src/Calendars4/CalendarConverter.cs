using System;
using System.Collections.Generic;
using System.Linq;
using CalendarText;
using Telvozo.MyFamilyTree;
using Ephemeris;
using Localization3;
using Numerics;

namespace Calendars4
{

	internal class CalendarConverter : CalendarConversion2.CalendarConverter
	{
		#region Private static fields

		/// <summary>
		/// Settings of the calendar.
		/// </summary>
		private static readonly object calendarSettings;

		/// <summary>
		/// Names of months and days.
		/// </summary>
		private static readonly object monthNames;

		/// <summary>
		/// Names of eras.
		/// </summary>
		private static readonly object eraNames;

		/// <summary>
		/// Map a displayed month number to the calendar's month number.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<int, int> monthToDays = new System.Collections.Generic.Dictionary<int, int>
		{
			{ 1, 1 }, { 2, 2 }, { 3, 3 }, { 4, 4 }, { 5, 5 }, { 6, 6 }, { 7, 7 }, { 8, 8 }, { 9, 9 },
			{ 10, 10 }, { 11, 11 }, { 12, 12 }, { 13, 13 }, { 14, 14 }, { 15, 15 }, { 16, 16 },
			{ 17, 17 }, { 18, 18 }, { 19, 0 }, { 20, 19 }
		};

		/// <summary>
		/// Map the calendar's month number to the displayed month number (reverse of <see cref="monthToDays" />).
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<int, int> daysToMonth = monthToDays.ToDictionary(i => i.Value, i => i.Key);

		/// <summary>
		/// Reference location for the astronomical calculations.
		/// </summary>
		private static readonly Location epochLocation;

		#endregion Private static fields


		#region Class initializer

		/// <summary>
		/// Initialize the class.
		/// </summary>
		static CalendarConverter()
		{
			// Settings of the calendar
			var settings = new fw.CalendarSettings();
			settings.Abbreviation = StringTable.cwao(79310);
			settings.aflw(673222);
			settings.afly(1);
			settings.afma(6);
			settings.afmc(7);
			settings.afme(20);
			settings.afmg(20);
			settings.afmi(20);
			calendarSettings = settings;

			// Names of months and days
			var names = new CalendarNames();
			names.SetMonthNames(new string[]
			{
				StringTable.cwao(79318), StringTable.cwao(79330), StringTable.cwao(79342), StringTable.cwao(79354),
				StringTable.cwao(79366), StringTable.cwao(79384), StringTable.cwao(79402)
			});
			names.SetMonthNamesGenitive(new string[]
			{
				StringTable.cwao(79318), StringTable.cwao(79330), StringTable.cwao(79342), StringTable.cwao(79354),
				StringTable.cwao(79366), StringTable.cwao(79384), StringTable.cwao(79402)
			});
			names.SetShortMonthNamesList(new string[]
			{
				string.Empty, StringTable.cwao(79414), StringTable.cwao(79402), StringTable.cwao(79318), StringTable.cwao(79426),
				StringTable.cwao(79438), StringTable.cwao(79448), StringTable.cwao(79460), StringTable.cwao(79330), StringTable.cwao(79474),
				StringTable.cwao(79490), StringTable.cwao(79500), StringTable.cwao(79512), StringTable.cwao(79522), StringTable.cwao(79534),
				StringTable.cwao(79544), StringTable.cwao(79558), StringTable.cwao(79568), StringTable.cwao(79582), StringTable.cwao(79592),
				StringTable.cwao(79616)
			});
			names.SetLongMonthNamesList(new string[]
			{
				string.Empty, StringTable.cwao(79414), StringTable.cwao(79402), StringTable.cwao(79318), StringTable.cwao(79426),
				StringTable.cwao(79438), StringTable.cwao(79448), StringTable.cwao(79460), StringTable.cwao(79330), StringTable.cwao(79474),
				StringTable.cwao(79490), StringTable.cwao(79500), StringTable.cwao(79512), StringTable.cwao(79522), StringTable.cwao(79534),
				StringTable.cwao(79544), StringTable.cwao(79558), StringTable.cwao(79568), StringTable.cwao(79582), StringTable.cwao(79592),
				StringTable.cwao(79616)
			});
			names.SetDayNamesShort(new string[] { StringTable.cwao(79628), StringTable.cwao(79640) });
			monthNames = names;

			// Names of eras
			names = new CalendarNames();
			names.SetMonthNames(new string[]
			{
				StringTable.cwao(79648), StringTable.cwao(79662), StringTable.cwao(79676), StringTable.cwao(79690),
				StringTable.cwao(79704), StringTable.cwao(79724), StringTable.cwao(79744)
			});
			names.SetMonthNamesGenitive(new string[]
			{
				StringTable.cwao(79648), StringTable.cwao(79662), StringTable.cwao(79676), StringTable.cwao(79690),
				StringTable.cwao(79704), StringTable.cwao(79724), StringTable.cwao(79744)
			});
			names.SetShortMonthNamesList(new string[]
			{
				string.Empty, StringTable.cwao(79758), StringTable.cwao(79744), StringTable.cwao(79648), StringTable.cwao(79770),
				StringTable.cwao(79788), StringTable.cwao(79798), StringTable.cwao(79814), StringTable.cwao(79662), StringTable.cwao(79832),
				StringTable.cwao(79846), StringTable.cwao(79862), StringTable.cwao(79884), StringTable.cwao(79896), StringTable.cwao(79912),
				StringTable.cwao(79924), StringTable.cwao(79942), StringTable.cwao(79958), StringTable.cwao(79974), StringTable.cwao(79986),
				StringTable.cwao(80010)
			});
			names.SetLongMonthNamesList(new string[]
			{
				string.Empty, StringTable.cwao(79758), StringTable.cwao(79744), StringTable.cwao(79648), StringTable.cwao(79770),
				StringTable.cwao(79788), StringTable.cwao(79798), StringTable.cwao(79814), StringTable.cwao(79662), StringTable.cwao(79832),
				StringTable.cwao(79846), StringTable.cwao(79862), StringTable.cwao(79884), StringTable.cwao(79896), StringTable.cwao(79912),
				StringTable.cwao(79924), StringTable.cwao(79942), StringTable.cwao(79958), StringTable.cwao(79974), StringTable.cwao(79986),
				StringTable.cwao(80010)
			});
			names.SetDayNamesShort(new string[] { StringTable.cwao(79628), StringTable.cwao(79640) });
			eraNames = names;

			// Reference location
			var location = new Location
			{
				Latitude = 35.696111,
				Longitude = 51.423056
			};
			location.SetElevation(0d);
			location.SetZone(0.14583333333333334);
			epochLocation = location;
		}

		#endregion Class initializer


		#region Public methods

		/// <summary>
		/// Settings of the calendar.
		/// </summary>
		internal override fw.CalendarSettings GetCalendarSettings()
		{
			// The settings, names and eras are shared static instances. Every caller gets the same
			// object.
			return (fw.CalendarSettings)calendarSettings;
		}

		/// <summary>
		/// Names of months and days.
		/// </summary>
		internal override CalendarNames GetMonthNames()
		{
			return (CalendarNames)monthNames;
		}

		/// <summary>
		/// Names of eras.
		/// </summary>
		internal override CalendarNames GetEraNames()
		{
			return (CalendarNames)eraNames;
		}

		/// <summary>
		/// Is the year a leap year (366 days)?
		/// </summary>
		/// <param name="Year">A year in the calendar</param>
		internal override bool IsLeapYear(int Year)
		{
			// A year is a leap year when the gap to the next computed new year is 366 days. Each
			// call therefore runs two equinox searches.
			return (int)(GetYearStartDay(Year + 1) - GetYearStartDay(Year)) == 366;
		}

		/// <summary>
		/// Number of months in a year.
		/// </summary>
		/// <param name="Year">A year in the calendar</param>
		internal override int CountMonthsInYear(int Year)
		{
			return GetEraCount();
		}

		/// <summary>
		/// Convert a <see cref="CalendarDate" /> to a Julian day.
		/// </summary>
		/// <param name="CalendarDate">A calendar date</param>
		/// <returns>Julian day</returns>
		internal override double ToJulianDay(CalendarDate CalendarDate)
		{
			switch (CalendarDate.Month)
			{
				case 0:
					// Intercalary days (month 0) follow the 18 full months. The year starts at
					// offset 0, and 18 × 19 = 342, so day 1 is at offset 341 + 1 = 342.
					return ComputeEpoch(GetMinimumYear() + MathHelper.FloorValue(365.242189 * (CalendarDate.Year - 0.5))) + 341d + CalendarDate.Day;
				case 19:
					// Month 19 is counted back from the next year's start. The probe uses Year +
					// 0.5, so day 1 falls 19 days before that start and the month fills the year's
					// last 19 days. Month 0 then gets what remains: 365 − 342 − 19 = 4, or 5 in a
					// 366-day year.
					return ComputeEpoch(GetMinimumYear() + MathHelper.FloorValue(365.242189 * (CalendarDate.Year + 0.5))) - 20d + CalendarDate.Day;
				default:
					// The probe lands about half a year into the target year, away from both
					// equinoxes, so ComputeEpoch returns that year's start. For example, month 3
					// day 5 is (3 − 1) × 19 + 5 − 1 = 42 days after it.
					return ComputeEpoch(GetMinimumYear() + MathHelper.FloorValue(365.242189 * (CalendarDate.Year - 0.5))) + (CalendarDate.Month - 1) * 19 + CalendarDate.Day - 1d;
			}
		}

		/// <summary>
		/// Convert a Julian day to a <see cref="CalendarDate" />.
		/// </summary>
		/// <param name="JulianDay">Julian day</param>
		/// <returns>A calendar date</returns>
		internal override CalendarDate FromJulianDay(double JulianDay)
		{
			var newYear = ComputeEpoch(JulianDay);
			// The year is rounded from the elapsed tropical years since the start, so a new-year
			// day a little off the mean still gives the right year.
			var year = (int)MathHelper.Round((newYear - GetMinimumYear()) / 365.242189) + 1;
			var month = (int)MathHelper.FloorValue((JulianDay - newYear) / 19d) + 1;
			// Months 19 and 0 can't be read from the 19-day division, so they are tested here.
			// Month 19 is tested first because it starts later in the year than the intercalary
			// days.
			if (JulianDay >= ToJulianDay(new CalendarDate(year, 19, 1, null, null, null)))
				month = 19;
			else if (JulianDay >= ToJulianDay(new CalendarDate(year, 0, 1, null, null, null)))
				month = 0;

			// The day is 1-based. One day after the month start gives day 2.
			var day = (int)(JulianDay + 1d - ToJulianDay(new CalendarDate(year, month, 1, null, null, null)));
			return new CalendarDate(year, month, day, null, null, null);
		}

		/// <summary>
		/// Number of days in a month.
		/// </summary>
		/// <param name="Year">A year in the calendar</param>
		/// <param name="Month">A calendar month</param>
		/// <param name="IsLeapMonth">Is the month a leap month?</param>
		/// <returns>Number of days in the month</returns>
		internal override int GetDaysInMonth2(int Year, int Month, bool IsLeapMonth)
		{
			if (Month == 0)
				return IsLeapYear(Year) ? 5 : 4;
			return 19;
		}

		/// <summary>
		/// Leap month offset for a calendar month.
		/// </summary>
		/// <param name="Month">A calendar month</param>
		internal override int GetLeapMonthOffset(int Month)
		{
			if (Month == 19)
				return 5;
			return 19;
		}

		/// <summary>
		/// Create the first day of a displayed month.
		/// </summary>
		/// <param name="Year">Year</param>
		/// <param name="Month">Displayed month number</param>
		internal override CalendarDate CreateDate(int Year, int Month)
		{
			return new CalendarDate(Year, monthToDays[Month], 1, null, null, null);
		}

		/// <summary>
		/// Displayed month number of a <see cref="CalendarDate" />.
		/// </summary>
		/// <param name="CalendarDate">A calendar date</param>
		internal override int GetUIMonth(CalendarDate CalendarDate)
		{
			return daysToMonth[CalendarDate.Month];
		}

		/// <summary>
		/// Create a <see cref="CalendarDate" /> from given values.
		/// </summary>
		/// <param name="Year">Year</param>
		/// <param name="Month">Month</param>
		/// <param name="Day">Day</param>
		/// <param name="Era">Era</param>
		/// <param name="IsLeapMonth">Is this a leap month?</param>
		/// <param name="IsLeapDay">Is this a leap day?</param>
		/// <returns>A date of type <see cref="CalendarDate" /></returns>
		internal override CalendarDate CreateDate(int? Year, int Month, int? Day, int Era, bool IsLeapMonth, bool IsLeapDay)
		{
			var calendarDate = new CalendarDate(Year.GetValueOrDefault(), Month, Day.GetValueOrDefault(), Era, IsLeapMonth, null);
			if (Era == 0)
			{
				// Era 0 counts backward. Displayed year 1 becomes 0, and 2 becomes −1.
				calendarDate.Year = -(calendarDate.Year) + 1;
			}

			// The clamp keeps the lookup inside keys 1–20, so an out-of-range month can't throw
			// KeyNotFoundException. Out-of-range months become the first or last month.
			calendarDate.Month = monthToDays[MathHelper.Clamp(calendarDate.Month, 1, 20)];
			return calendarDate;
		}

		/// <summary>
		/// Convert a <see cref="CalendarDate" /> to a <see cref="UIDate" />.
		/// </summary>
		/// <param name="CalendarDate">A <see cref="CalendarDate" /></param>
		/// <returns>A <see cref="UIDate" /></returns>
		internal override UIDate ToUIDate(CalendarDate CalendarDate)
		{
			var year = CalendarDate.Year;
			// This reverses the era conversion in CreateDate: year 0 shows as 1, and −1 shows as
			// 2.
			if (year <= 0)
			{
				year = (year * -1) + 1;
			}

			// The displayed number goes to the UIDate only; the caller's CalendarDate keeps its
			// month. The clamp keeps the value inside keys 0–19.
			var month = daysToMonth[MathHelper.Clamp(CalendarDate.Month, 0, 19)];

			return new UIDate(year, month, CalendarDate.Day, CalendarDate.Era, CalendarDate.IsLeapMonth, CalendarDate.IsLeapDay);
		}

		/// <summary>
		/// Month of a date, with the intercalary days placed between months 18 and 19.
		/// </summary>
		/// <param name="CalendarDate">Calendar date</param>
		/// <returns>Month as a number</returns>
		internal override double GetMonthWithLeapHalf(CalendarDate CalendarDate)
		{
			var month = CalendarDate.Month;
			if (month == 0)
				return 18.5;
			return month;
		}

		#endregion Public methods


		#region Private methods

		/// <summary>
		/// Local time at the reference location for a given day.
		/// </summary>
		/// <param name="JulianDay">Julian day</param>
		private static double ComputeSolarDay(double JulianDay)
		{
			// Day boundaries follow sunset at the reference location, converted back by its
			// offset.
			return Astronomy.SubtractLocationOffset(Astronomy.EstimateSunset(JulianDay, epochLocation), epochLocation);
		}

		/// <summary>
		/// First day of the year (spring equinox at the reference location) on or before a given day.
		/// </summary>
		/// <param name="JulianDay">Julian day</param>
		private static double ComputeEpoch(double JulianDay)
		{
			// The search starts one day before the floored estimate, so a first qualifying day
			// just before the estimate is still found.
			var approximate = MathHelper.FloorValue(Astronomy.NearestSolarTermTime(0d, ComputeSolarDay(JulianDay))) - 1d;
			// The year starts on a day whose sun longitude at the reference location passes the
			// 2-degree test.
			return MathHelper.Min(approximate, Day => Astronomy.SunTrueLongitude(ComputeSolarDay(Day)) <= 2d);
		}

		#endregion
	}
}

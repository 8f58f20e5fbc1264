/*
 * Converts between day numbers and Badí' calendar dates, whose years begin on a Naw-Rúz day found
 * from the sun's longitude at Tehran sunset near the March equinox. Internally, months 1–18 come
 * first, month 0 holds the 4 or 5 intercalary days, and month 19 ends the year. Two dictionaries
 * translate between that order and the 1–20 numbering used for input and display. Both conversion
 * directions rely on NauRuz, which uses the Tehran location set once in the static constructor, so
 * leap years follow the astronomy rather than a fixed cycle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Telvozo.MyFamilyTree.AstronomicalCalendarCalculator;
using static Ephemeris.Astronomy;
using static Telvozo.MyFamilyTree.Global;
namespace Telvozo.MyFamilyTree
{
	/// <remarks>https://en.wikipedia.org/wiki/Badi_calendar</remarks>
	internal class BahaiCalendarCalculator : CalendarBase
	{
		#region Override
		/// <summary>
		/// MonthsInCalendarYear counts the intercalary days as a twentieth month, so ordinary and
		/// leap years both have 20 months.
		/// </summary>
		private static readonly CalendarData itCalendarData = new CalendarData
		{
			Abbreviation = "Abbreviation",
			Epoch = 673222,
			FirstMonthOfYear = 1,
			FirstDayOfWeek = 6,
			DaysInCalendarWeek = 7,
			MonthsInCalendarYear = 20,
			MonthsInCalendarLeapYear = 20,
			NamedMonthsInYear = 20
		};
		internal override CalendarData Data
		{
			get => itCalendarData;
		}
		private static readonly CalendarLocalizationData itLocalizationData = new CalendarLocalizationData
		{
			DayOfWeekNames = new string[] { "Weekday1", "Weekday2", "Weekday3", "Weekday4", "Weekday5", "Weekday6", "Weekday7" },
			ShortDayOfWeekNames = new string[] { "Weekday1", "Weekday2", "Weekday3", "Weekday4", "Weekday5", "Weekday6", "Weekday7" },
			MMMMMonthNames = new string[] { string.Empty, "Month1", "Weekday7", "Weekday1", "Month4", "Month5", "Month6", "Month7", "Weekday2", "Month9", "Month10", "Month11", "Month12", "Month13", "Month14", "Month15", "Month16", "Month17", "Month18", "Month19", "Month20" },
			MMMMonthNames = new string[] { string.Empty, "Month1", "Weekday7", "Weekday1", "Month4", "Month5", "Month6", "Month7", "Weekday2", "Month9", "Month10", "Month11", "Month12", "Month13", "Month14", "Month15", "Month16", "Month17", "Month18", "Month19", "Month20" },
			EraNames = new string[] { "Era1", "Era2" }
		};
		internal override CalendarLocalizationData LocalizationData
		{
			get => itLocalizationData;
		}
		private static readonly CalendarLocalizationData itInvariantLocalizationData = new CalendarLocalizationData
		{
			DayOfWeekNames = new string[] { "InvariantWeekday1", "InvariantWeekday2", "InvariantWeekday3", "InvariantWeekday4", "InvariantWeekday5", "InvariantWeekday6", "InvariantWeekday7" },
			ShortDayOfWeekNames = new string[] { "InvariantWeekday1", "InvariantWeekday2", "InvariantWeekday3", "InvariantWeekday4", "InvariantWeekday5", "InvariantWeekday6", "InvariantWeekday7" },
			MMMMMonthNames = new string[] { string.Empty, "InvariantMonth1", "InvariantWeekday7", "InvariantWeekday1", "InvariantMonth4", "InvariantMonth5", "InvariantMonth6", "InvariantMonth7", "InvariantWeekday2", "InvariantMonth9", "InvariantMonth10", "InvariantMonth11", "InvariantMonth12", "InvariantMonth13", "InvariantMonth14", "InvariantMonth15", "InvariantMonth16", "InvariantMonth17", "InvariantMonth18", "InvariantMonth19", "InvariantMonth20" },
			MMMMonthNames = new string[] { string.Empty, "InvariantMonth1", "InvariantWeekday7", "InvariantWeekday1", "InvariantMonth4", "InvariantMonth5", "InvariantMonth6", "InvariantMonth7", "InvariantWeekday2", "InvariantMonth9", "InvariantMonth10", "InvariantMonth11", "InvariantMonth12", "InvariantMonth13", "InvariantMonth14", "InvariantMonth15", "InvariantMonth16", "InvariantMonth17", "InvariantMonth18", "InvariantMonth19", "InvariantMonth20" },
			EraNames = new string[] { "Era1", "Era2" }
		};
		internal override CalendarLocalizationData AlternateLocalizationData
		{
			get => itInvariantLocalizationData;
		}

		/// <summary>
		/// Estimates sunset on day a in Tehran standard time and converts it to universal time,
		/// giving one moment per day for the solar tests in NauRuz.
		/// </summary>
		private static double SunsetInTehran(double a)
			=> UniversalFromStandard(EstimateSunset(a, itTehran), itTehran);
		/// <summary>
		/// A year is leap when the next Naw-Rúz comes 366 days after its own, and GetDaysInMonth
		/// then gives the intercalary month 5 days instead of 4.
		/// </summary>
		internal override bool IsLeapYear(double a) => FixedNewYear(a + 1) - FixedNewYear(a) == 366;
		internal int GetNextEpoch(int epoch) => CurrentHHBadiYear();
		/// <summary>
		/// Seeding NauRuz half a tropical year into the year (Year - 0.5) finds that year's
		/// Naw-Rúz. Month 19 seeds with Year + 0.5 to get the next Naw-Rúz and counts back, so its
		/// day 1 falls 19 days before it. Month 0 starts at offset 342, right after months 1–18 (18
		/// × 19 days). Other months start at (Month - 1) × 19, so month 3 day 2 is Naw-Rúz + 39.
		/// </summary>
		internal override double GetJulianDayNumberFrom(Date a)
		{
			if (a.Month == 19)
			{
				return NauRuz(Epoch + FloorDay(365.242189 * (a.Year + 0.5))) - 20 + a.Day;
			}
			if (a.Month == 0)
			{
				return NauRuz(Epoch + FloorDay(365.242189 * (a.Year - 0.5))) + 341 + a.Day;
			}
			return NauRuz(Epoch + FloorDay(365.242189 * (a.Year - 0.5))) + (a.Month - 1) * 19 + a.Day - 1;
		}
		
		internal override Date GetDateFromJulianDayNumber(double a)
		{
			double date, year, month, day;
			// The rounded count of tropical years from Epoch to the Naw-Rúz found from a gives the
			// year, so a Naw-Rúz at Epoch is year 1.
			year = MathExtensions.Round(((date = NauRuz(a)) - Epoch) / 365.242189) + 1;
			// Months 19 and 0 are tested first because their starts are off the 19-day grid.
			// Otherwise, a day 40 days after Naw-Rúz falls in month floor(40 / 19) + 1 = 3.
			if (a >= GetJulianDayNumberFrom(new Date(year, 19, 1)))
				month = 19;
			else if (a >= GetJulianDayNumberFrom(new Date(year, 0, 1)))
				month = 0;
			else
				month = FloorDay((a - date) / 19) + 1;
			// Days are one-based: in that example month 3 starts at Naw-Rúz + 38, so the day is 3.
			day = a + 1 - GetJulianDayNumberFrom(new Date(year, month, 1));
			return new Date(year, month, day);
		}
		/// <summary>
		/// Month 0 is intercalary and every other month has 19 days, giving 342 + 4 or 5 + 19 = 365
		/// or 366 days.
		/// </summary>
		internal override int GetDaysInMonth(int a, int b, bool c) => (b == 0 ? (IsLeapYear(a) ? 5 : 4) : 19);

		/// <summary>
		/// Maps the 1–20 display month to the internal month: display 19 is intercalary month 0,
		/// and display 20 is internal 19.
		/// </summary>
		private static readonly Dictionary<int, int> itMonthStarts = new Dictionary<int, int>
		{
			[1] = 1,
			[2] = 2,
			[3] = 3,
			[4] = 4,
			[5] = 5,
			[6] = 6,
			[7] = 7,
			[8] = 8,
			[9] = 9,
			[10] = 10,
			[11] = 11,
			[12] = 12,
			[13] = 13,
			[14] = 14,
			[15] = 15,
			[16] = 16,
			[17] = 17,
			[18] = 18,
			[19] = 0,
			[20] = 19
		};
		/// <summary>
		/// Reverse map from internal to display month. A key outside these values makes the indexer
		/// throw KeyNotFoundException.
		/// </summary>
		private static readonly Dictionary<int, int> itMonths = itMonthStarts.ToDictionary(i => i.Value, i => i.Key);
		internal override Date NewDate(int year, int month) => new Date(year, itMonthStarts[month], 1);
		internal override int GetMonthFromDate(Date a) => itMonths[(int)a.Month];
		/// <summary>
		/// Returns an empty Date when the year or day is missing or the month is not positive.
		/// </summary>
		internal override Date GetDateFromDateTimeParams(double? a, double month, double? day, int libraEpoch, bool isLeapMonth, bool isLeapDay)
		{
			if (a == null || day == null || month <= 0)
				return new Date();
			var date = new Date(a.Value, month, day.Value, libraEpoch, isLeapMonth, isLeapDay);
			// Era 0 years are stored as 1 - year, so display year 1 becomes 0 and 5 becomes -4.
			if (libraEpoch == 0)
			{
				date.Year *= -1;
				++date.Year;
			}
			date.Month = itMonthStarts[(int)date.Month];
			return date;
		}
		internal override UIDate GetUIDateFromDate(Date a)
		{
			double month = itMonths[(int)a.Month];
			double year = a.Year;
			// Undoes the era mapping: stored 0 shows as 1, and stored -4 shows as 5.
			if (year <= 0)
			{
				--year;
				year *= -1;
			}
			return new UIDate(year, month, a.Day, a.Era, a.IsLeapMonth, a.IsLeapDay);
		}
		/// <summary>
		/// Places the intercalary month between months 18 and 19 when months are compared as
		/// numbers.
		/// </summary>
		internal override double MonthToDouble(Date a) => a.Month == 0 ? 18.5 : a.Month;
		#endregion
		/// <summary>
		/// Tehran at sea level, with a zone offset of 3.5 / 24 of a day, is set once before any
		/// sunset is computed.
		/// </summary>
		static BahaiCalendarCalculator()
		{
			var tehran = new Location
			{
				Latitude = 35.696111,
				Longitude = 51.423056
			};
			tehran.SetElevation(0);
			tehran.SetZone(3.5 / 24);
			itTehran = tehran;
		}
		#region Static
		private static readonly Location itTehran;

		private static double FloorDay(double k) => Math.Floor(k);
		/// <summary>The day of Naw-Rúz that begins a year, found as in GetJulianDayNumberFrom.</summary>
		private double FixedNewYear(double year) => NauRuz(Epoch + FloorDay(365.242189 * (year - 0.5)));
		/// <summary>
		/// Starts one day before the estimated time of solar longitude 0 preceding day a's Tehran
		/// sunset, and gives MathExtensions.Min the test that the sun's longitude at a day's sunset
		/// is at most 2 degrees.
		/// </summary>
		private static double NauRuz(double a)
		{
			return MathExtensions.Min(FloorDay(EstimatePriorSolarLongitude(0, SunsetInTehran(a))) - 1, day => SolarLongitude(SunsetInTehran(day)) <= 2);
		}
		#endregion
	}
}

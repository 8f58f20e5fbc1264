/*
 * Converts between day numbers and dates in a calendar of twelve 30-day months plus a thirteenth
 * month of five or six days. A year begins on the day at whose end, in Paris, the sun's longitude
 * has reached 180 degrees. NewYearOnOrBefore drives both directions: day numbers are built from a
 * year start, and dates are read by counting 30-day blocks from one. Leap years, week lengths and
 * month lengths all follow from whether day 6 of month 13 is valid. Names, calendar data and the
 * Paris location are built once, in the static constructor.
 */
using System;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	internal class FrenchRepublicanCalendarCalculator : CalendarBase
	{
		private static readonly CalendarData calendarData;
		private static readonly CalendarLocalizationData localizationData;
		private static readonly String[] intercalaryDayNames;
		private static readonly Location paris;

		internal override CalendarData GetData()
		{
			return calendarData;
		}

		internal override CalendarLocalizationData GetLocalizationData()
		{
			return localizationData;
		}

		internal override CalendarLocalizationData GetAlternateLocalizationData()
		{
			return localizationData;
		}

		public FrenchRepublicanCalendarCalculator()
		{
		}

		/// <summary>
		/// Midnight starting day a+1 in Paris standard time, converted to universal time, so the
		/// solar test looks at the end of day a.
		/// </summary>
		private static double MidnightInParis(double a)
		{
			return AstronomicalCalendarCalculator.UniversalFromStandard(AstronomicalCalendarCalculator.Midnight(a + 1, paris), paris);
		}

		private static double NewYearOnOrBefore(double a)
		{
			// The search starts one day before the estimated crossing of longitude 180 and takes
			// the smallest day whose end-of-day longitude is at least 180, which is the year
			// start.
			return MathExtensions.Min(Math.Floor(AstronomicalCalendarCalculator.EstimatePriorSolarLongitude(180, MidnightInParis(a))) - 1, p => 180 <= AstronomicalCalendarCalculator.SolarLongitude(MidnightInParis(p)));
		}

		internal override bool IsLeapYear(double a)
		{
			// Month 13 has a sixth day only in leap years, so the validity of that day decides.
			Date date = new Date(a, 13, 6);

			return IsValid(date);
		}

		internal override int GetMonthsInYear(int a)
		{
			return MonthsInCalendarYear;
		}

		internal override double GetJulianDayNumberFrom(Date a)
		{
			// Epoch + 180 + 365.242189 × (year − 1) lands mid-year, so the search finds that
			// year's start; the −1 and the day offset then put month 1, day 1 on the new year
			// itself.
			return NewYearOnOrBefore(Math.Floor(Epoch + 180 + 365.242189 * (a.Year - 1))) - 1 + 30 * (a.Month - 1) + a.Day;
		}

		internal override Date GetDateFromJulianDayNumber(double a)
		{
			double newYears = NewYearOnOrBefore(a);
			// Rounds elapsed average years to the nearest whole, so drift from the mean length
			// does not shift the year.
			double year = Math.Floor((newYears - Epoch) / 365.242189 + 0.5) + 1;
			// Example: 365 days after new year gives month floor(365/30)+1 = 13 and day 365 mod 30
			// + 1 = 6.
			double month = (Math.Floor((a - newYears) / 30) + 1);
			double day = MathExtensions.Modulo(a - newYears, 30) + 1;

			return new Date(year, month, day);
		}

		internal override int NumberOfDaysOfWeek(double a, int b)
		{
			if (b != 13) return 10;
			return IsLeapYear(a) ? 6 : 5;
		}

		internal override int GetDaysInMonth(int a, int b, bool c)
		{
			if (b == 13) return IsLeapYear(a) ? 6 : 5;
			return 30;
		}

		internal override double ModuloDaysInWeek(double a)
		{
			Date b = GetDateFromJulianDayNumber(a);
			// Days 10, 20 and 30 yield 0, as does day 6 of month 13.
			return b.Month != 13 ? MathExtensions.Modulo(b.Day, 10) : MathExtensions.Modulo(b.Day, 6);
		}

		internal override string GetDayOfWeek(Date a, int b, string c, DateFormatter.TextOption d)
		{
			if (a.Month == 13) return intercalaryDayNames[b];
			return GetLocalizationData().DayOfWeekNames[b];
		}

		static FrenchRepublicanCalendarCalculator()
		{
			calendarData = new CalendarData {
				Abbreviation = GetString(38958),
				Epoch = 654415,
				FirstMonthOfYear = 1,
				FirstDayOfWeek = 1,
				DaysInCalendarWeek = 10,
				MonthsInCalendarYear = 13,
				MonthsInCalendarLeapYear = 13,
				NamedMonthsInYear = 13
			};

			CalendarLocalizationData localization = new CalendarLocalizationData();
			localization.DayOfWeekNames = new String[]
			{
				GetString(38966), GetString(38982), GetString(39000), GetString(39014), GetString(39028), GetString(39048), GetString(39068), GetString(39086), GetString(39104), GetString(39120)
			};
			// The leading empty entry makes the index equal the month number.
			localization.MMMMMonthNames = new String[]
			{
				String.Empty,
				GetString(39136), GetString(39162), GetString(39182), GetString(39202), GetString(39218), GetString(39238), GetString(39256), GetString(39276), GetString(39294), GetString(39314), GetString(39334), GetString(39356), GetString(39378)
			};
			localization.MMMMonthNames = new String[]
			{
				String.Empty,
				GetString(39424), GetString(39436), GetString(39448), GetString(39460), GetString(39472), GetString(39484), GetString(39496), GetString(39508), GetString(39520), GetString(39532), GetString(39544), GetString(39558), GetString(39570)
			};
			localization.EraNames = new String[]
			{
				GetString(39582), GetString(39598)
			};
			localizationData = localization;

			intercalaryDayNames = new String[]
			{
				GetString(39606),
				GetString(39652),
				GetString(39688),
				GetString(39718),
				GetString(39752),
				GetString(39790)
			};

			Location location = new Location { Latitude = AstronomicalCalendarCalculator.Angle(48, 50, 11), Longitude = AstronomicalCalendarCalculator.Angle(2, 20, 15) };
			location.Elevation = 27;
			// The timezone is a fraction of a day, here one hour.
			location.Timezone = 1d / 24;
			paris = location;
		}

		internal static String GetString(int i)
		{
			return (String)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(i);
		}
	}
}

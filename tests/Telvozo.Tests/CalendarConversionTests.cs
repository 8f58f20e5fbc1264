using App.Calendars;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// Converting a day between calendars through the converters the program's registry hands
	// out: to a fixed day number in one calendar and back out in another.
	public class CalendarConversionTests
	{
		static CalendarDate Convert(CalendarDescriptor from, CalendarDate date, CalendarDescriptor to)
		{
			double day = CalendarRegistry.GetCalendarSystem(from).ToJulianDay(date);
			return CalendarRegistry.GetCalendarSystem(to).FromJulianDay(day);
		}

		static void AssertDate(int year, int month, int day, CalendarDate date)
		{
			Assert.Equal(new[] { year, month, day }, new[] { date.Year, date.Month, date.Day });
		}

		[Fact]
		public void ConvertsFirstJanuary2000BetweenGregorianAndOtherCalendars()
		{
			CalendarDate newYear2000 = new CalendarDate(2000, 1, 1);
			Assert.Equal(730120d, CalendarRegistry.GetCalendarSystem(CalendarDescriptor.GregorianCalendar).ToJulianDay(newYear2000));

			AssertDate(1999, 12, 19, Convert(CalendarDescriptor.GregorianCalendar, newYear2000, CalendarDescriptor.JulianCalendar));
			// 23 Tevet 5760; months count from Nisan, so Tevet is month 10.
			AssertDate(5760, 10, 23, Convert(CalendarDescriptor.GregorianCalendar, newYear2000, CalendarDescriptor.HebrewCalendar));
			// 24 Ramadan 1420.
			AssertDate(1420, 9, 24, Convert(CalendarDescriptor.GregorianCalendar, newYear2000, CalendarDescriptor.LunarHijriCalendar));
			// 11 Dey 1378.
			AssertDate(1378, 10, 11, Convert(CalendarDescriptor.GregorianCalendar, newYear2000, CalendarDescriptor.AstronomicalSolarHijriCalendar));

			// And back: 1 Tishri 5760 was 11 September 1999.
			AssertDate(1999, 9, 11, Convert(CalendarDescriptor.HebrewCalendar, new CalendarDate(5760, 7, 1), CalendarDescriptor.GregorianCalendar));
		}

		// An Umm al-Qura date of the table years whose day is unknown (0) is reckoned by the
		// arithmetic Hijri calendar instead of failing in the table lookup.
		[Fact]
		public void UmmAlQuraDateWithUnknownDayFallsBackToTheArithmeticHijri()
		{
			var date = new Date(1400, 5, 0, null, null, null);
			double expected = new global::MyFamilyTree.Configurations.LunarHijriCalendarConverter().GetDayNumber(date);

			Assert.Equal(expected, new global::MyFamilyTree.Serialization.UmmAlQuraCalendarConverter().GetDayNumber(date));
		}

		// A Hindu solar year has twelve months, the month it opens with counted once.
		[Fact]
		public void HinduSolarYearHasTwelveMonths()
		{
			Assert.Equal(12, new global::MyFamilyTree.Classes.HinduSolarCalendarConverter().GetMonthsInYear(1921));
		}

		// The Julian calendar has a leap day every fourth year, century years included; the
		// Gregorian calendar skips it in 1900.
		[Fact]
		public void JulianKeepsTheCenturyLeapDayThatGregorianDrops()
		{
			AssertDate(1900, 3, 13, Convert(CalendarDescriptor.JulianCalendar, new CalendarDate(1900, 2, 29), CalendarDescriptor.GregorianCalendar));
			AssertDate(1900, 3, 1, Convert(CalendarDescriptor.GregorianCalendar, new CalendarDate(1900, 3, 14), CalendarDescriptor.JulianCalendar));
		}

		// Sweden dropped the leap day of 1700, so from March 1700 its dates run one day ahead of
		// the Julian calendar: 11 April 1700 (Gregorian) was 1 April there.
		[Fact]
		public void ReadsSwedishDatesAfterTheDroppedLeapDay()
		{
			AssertDate(1700, 4, 1, Convert(CalendarDescriptor.GregorianCalendar, new CalendarDate(1700, 4, 11), CalendarDescriptor.SwedishCalendar));
		}

		// A day of Adar II (month 13) of a leap year falls in Adar (month 12) of a common year.
		[Fact]
		public void KeepsAHebrewDayOfTheLastMonthInTheLastMonthOfAnotherYear()
		{
			var hebrew = CalendarRegistry.GetCalendarSystem(CalendarDescriptor.HebrewCalendar);
			double day = hebrew.ToJulianDayInMonth(hebrew.ToJulianDay(new CalendarDate(5760, 13, 15)), 5761);
			AssertDate(5761, 12, 15, hebrew.FromJulianDay(day));
		}

		// The Bahá'í intercalary days (stored month 0) show as month 19 each time the date is
		// shown, and the stored date keeps its month.
		[Fact]
		public void BahaiIntercalaryDayShowsAsMonth19EachTime()
		{
			var bahai = CalendarRegistry.GetCalendarSystem(CalendarDescriptor.BahaiCalendar);
			var date = new CalendarDate(180, 0, 2);
			Assert.Equal(19, bahai.ToUIDate(date).Month);
			Assert.Equal(19, bahai.ToUIDate(date).Month);
			Assert.Equal(0, date.Month);
		}

		// The month ordinal of a Hindu lunisolar date counts the date's own month even on its
		// first day, which the 28-day steps through the year pass over.
		[Fact]
		public void HinduLunisolarFirstDayOfTheSecondMonthIsMonthTwo()
		{
			var hindu = new HinduLunisolarCalendarCalculator();
			double day = hindu.GetJulianDayNumberFrom(1900d);
			Date date;
			do
			{
				date = hindu.GetDateFromJulianDayNumber(++day);
			}
			while (date.Month == 1);

			Assert.Equal(2, hindu.GetMonthFromDate(date));
		}

		// Chinese year 2001 has a leap fourth month, so thirteen months; 2000 has twelve.
		[Fact]
		public void ChineseYear2001HasALeapMonth()
		{
			var chinese = new ChineseLunisolarCalendarCalculator();
			Assert.Equal(new[] { 12, 13 }, new[] { chinese.GetMonthsInYear(2000), chinese.GetMonthsInYear(2001) });
			// Its new year fell on 24 January 2001.
			Assert.Equal(new GregorianCalendarCalculator().GetJulianDayNumberFrom(new Date(2001, 1, 24, null, null, null)), chinese.GetJulianDayNumberFrom(new Date(2001, 1, 1, null, null, null)));
		}

		// Localizing the Icelandic calendar keeps the month tables of the "M" format and of the
		// three-character option, so a month name is still found after it.
		[Fact]
		public void IcelandicMonthNamesSurviveLocalization()
		{
			var icelandic = new IcelandicCalendarCalculator();
			Date date = icelandic.GetDateFromJulianDayNumber(730120);
			string before = icelandic.GetMonthOfYearString(date, "M", DateFormatter.TextOption.Long);

			icelandic.LoadLocalization(System.Globalization.CultureInfo.InvariantCulture);

			Assert.Equal(before, icelandic.GetMonthOfYearString(date, "M", DateFormatter.TextOption.Long));
		}

		// Meiji years count from 1868, so 1869 is Meiji 2; 1868, before the era's first day here,
		// is the first year of era 0, which counts back from it.
		[Fact]
		public void JapaneseYearsAroundTheStartOfMeiji()
		{
			var japanese = new JapaneseCalendarCalculator();
			var gregorian = new GregorianCalendarCalculator();
			UIDate meiji = japanese.GetUIDateFromDate(japanese.GetDateFromJulianDayNumber(gregorian.GetJulianDayNumberFrom(new Date(1869, 6, 1))));
			UIDate before = japanese.GetUIDateFromDate(japanese.GetDateFromJulianDayNumber(gregorian.GetJulianDayNumberFrom(new Date(1868, 6, 1))));

			Assert.Equal(new[] { 1, 2 }, new[] { meiji.Era, meiji.Year });
			Assert.Equal(new[] { 0, 1 }, new[] { before.Era, before.Year });
		}

		// In the ISO week calendar a day of week 53 of 2020 falls in the last week (52) of 2021.
		[Fact]
		public void KeepsADayOfTheLastWeekInTheLastWeekOfAShorterYear()
		{
			var weeks = new IsoCalendarCalculator();
			Date moved = weeks.GetDateFromJulianDayNumber(weeks.GetJulianDayNumberInYear(weeks.GetJulianDayNumberFrom(new Date(2020, 53, 3, null, null, null)), 2021));
			Assert.Equal(new[] { 2021d, 52d, 3d }, new[] { moved.Year, moved.Month, moved.Day });
		}

		// An Armenian year is written in Armenian numerals, its units digit last: 5 is Ե.
		[Fact]
		public void ArmenianYearEndsWithTheNumeralOfItsUnitsDigit()
		{
			string year = new ArmenianCalendarCalculator().GetYearString(new Date(5, 1, 1, null, null, null), 1, "yyyy");
			Assert.EndsWith("\u0535", year);
		}

		// The clock correction of the 1600s meets that of the 1700s, so the sun's longitude
		// moves alike over the last day of 1699 and the first day of 1700.
		[Fact]
		public void SolarLongitudeRunsOnEvenlyInto1700()
		{
			double newYear1700 = new GregorianCalendarCalculator().GetJulianDayNumberFrom(new Date(1700, 1, 1, null, null, null));
			double lastDay = AstronomicalCalendarCalculator.SolarLongitude(newYear1700) - AstronomicalCalendarCalculator.SolarLongitude(newYear1700 - 1);
			double dayBefore = AstronomicalCalendarCalculator.SolarLongitude(newYear1700 - 1) - AstronomicalCalendarCalculator.SolarLongitude(newYear1700 - 2);
			Assert.InRange(lastDay - dayBefore, -0.0005, 0.0005);
		}

		// The Hindu sine table holds the sines of every 225 arc minutes in arc minutes of a
		// 3438-minute radius, as the Surya Siddhanta gives them: 225, 449, ... 3438 at 90 degrees.
		[Fact]
		public void HinduSineTableStepsBy225ArcMinutes()
		{
			var tabularSine = typeof(HinduAstronomicalCalculator).GetMethod("TabularSine", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			var table = new double[24];
			for (int k = 1; k <= 24; k++)
				table[k - 1] = System.Math.Round(3438 * (double)tabularSine.Invoke(null, new object[] { (double)k }));

			Assert.Equal(new double[] { 225, 449, 671, 890, 1105, 1315, 1520, 1719, 1910, 2093, 2267, 2431, 2585, 2728, 2859, 2978, 3084, 3177, 3256, 3321, 3372, 3409, 3431, 3438 }, table);
		}

		// True noon in Tehran on 19 April 1943 (day 709409) came at 12:03:37 Tehran time, 0.502516
		// of the day, some 40 seconds before the mean noon of Tehran's longitude.
		[Fact]
		public void TrueNoonInTehranFollowsTheEquationOfTime()
		{
			var tehran = new Location { Latitude = 35.68, Longitude = 51.42, Elevation = 1100, Timezone = 3.5 / 24 };
			double noon = AstronomicalCalendarCalculator.StandardFromUniversal(AstronomicalCalendarCalculator.Midday(709409, tehran), tehran);
			Assert.Equal(709409.502516, noon, 5);
		}
	}
}

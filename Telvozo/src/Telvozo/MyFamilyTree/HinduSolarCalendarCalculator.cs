/*
 * Converts between day numbers and dates of a solar calendar whose months follow the zodiac sign
 * at sunrise, using HinduAstronomicalCalculator for sunrise, zodiac, solar longitude and solar
 * year. Both conversion directions find a month's first day with the same sunrise-and-zodiac test,
 * so they agree on where months begin.
 */
using System;
namespace Telvozo.MyFamilyTree
{
	internal class HinduSolarCalendarCalculator : CalendarBase
	{
		private static readonly CalendarData calendarData = new CalendarData {
			Abbreviation = "Hini",
			Epoch = -1132959,
			FirstMonthOfYear = 1,
			FirstDayOfWeek = (int)DayOfWeek.Sunday,
			DaysInCalendarWeek = 7,
			MonthsInCalendarYear = 12,
			MonthsInCalendarLeapYear = 12,
			NamedMonthsInYear = 12
		};

		/// <summary>
		/// Month-name arrays carry an empty entry at index 0, so month numbers 1 to 12 index them
		/// directly.
		/// </summary>
		private static readonly CalendarLocalizationData calendarLocalizationData = new CalendarLocalizationData {
			MMMMonthNames = new [] {
				"", "चैत्र", "वैशाख", "ज्येष्ठ",
				"आषाढ़", "श्रावण", "भाद्रपद",
				"आश्विन", "कार्तिक", "मार्गशीर्ष",
				"पौष", "माघ", "फाल्गुन"
			},
			DayOfWeekNames = new [] {
				"locIntTimeTredayOriintZonsunless", "locMonNoskaz", "locTuePetkakudinitskorWed", "locExmerregcybecscScolNiblihor",
				"locThuKeepisweather", "locKristerredagarInDagdompred", "locSatbidrightWednesday"
			},
			ShortDayOfWeekNames = new [] {
				"locIntTimeTredayOriintZonsunless", "locMonNoskaz", "locTuePetkakudinitskorWed", "locExmerregcybecscScolNiblihor",
				"locThuKeepisweather", "locKristerredagarInDagdompred", "locSatbidrightWednesday"
			},
			MMMMMonthNames = new [] {
				"", "चैत्र", "वैशाख", "ज्येष्ठ", "आषाढ़",
				"श्रावण", "भाद्रपद", "आश्विन", "कार्तिक",
				"मार्गशीर्ष", "पौष", "माघ", "फाल्गुन"
			},
			EraNames = new [] { "ई.शका", "वि.सं." }
		};

		/// <summary>
		/// Assigned once in the static constructor. It has the same day and era names as the main
		/// data, with different month spellings.
		/// </summary>
		private static readonly CalendarLocalizationData alternateLocalizationData;

		internal override CalendarData GetData()
		{
			return calendarData;
		}

		internal override CalendarLocalizationData GetLocalizationData()
		{
			return calendarLocalizationData;
		}

		internal override CalendarLocalizationData GetAlternateLocalizationData()
		{
			return alternateLocalizationData;
		}

		public HinduSolarCalendarCalculator()
		{
		}

		internal override bool IsLeapYear(double a)
		{
			// A year is leap when the day numbers returned for year a + 1 and year a differ by
			// exactly 366.
			return GetJulianDayNumberFrom(a + 1.0) - GetJulianDayNumberFrom(a) == 366.0;
		}

		internal override double GetJulianDayNumberFrom(Date a)
		{
			// Rough start of the month: the shifted year plus a month fraction, times a mean year
			// length, floored and offset by Epoch.
			double critical = Math.Floor((a.Year + 3179.0 + (a.Month - 1.0) / 12.0) * 365.2587564814815) + Epoch;
			// The search starts three days before the estimate and accepts a day whose following
			// sunrise lies in the sign numbered like the month. That day is day 1, so Day - 1 is
			// added to it.
			return a.Day - 1.0 + MathExtensions.Min(critical - 3.0, new Func<double, bool>(d =>
				HinduAstronomicalCalculator.GetZodiac(HinduAstronomicalCalculator.GetSunrise(d + 1.0)) == a.Month));
		}

		internal override Date GetDateFromJulianDayNumber(double a)
		{
			// Month and year are read at the next day's sunrise, the same point the forward search
			// tests.
			double critical = HinduAstronomicalCalculator.GetSunrise(a + 1.0);
			double month = HinduAstronomicalCalculator.GetZodiac(critical);
			double year = HinduAstronomicalCalculator.GetSolarYear(critical) - 3179.0;
			// Backs off three days plus the whole part of the solar longitude modulo 30. For
			// example, longitude 47.6 gives 17 + 3 = 20 days back. It then applies the forward
			// month-start test.
			double begin = MathExtensions.Min(a - 3.0 - MathExtensions.Modulo(Math.Floor(HinduAstronomicalCalculator.GetSolarLongitude(critical)), 30.0),
				new Func<double, bool>(i => HinduAstronomicalCalculator.GetZodiac(HinduAstronomicalCalculator.GetSunrise(i + 1.0)) == month));
			double day = a - begin + 1.0;
			return new Date(year, month, day, (int?)null, (bool?)null, (bool?)null);
		}

		static HinduSolarCalendarCalculator()
		{
			alternateLocalizationData = new CalendarLocalizationData {
				MMMMonthNames = new [] {
					"", "चित्र", "विश्ज", "बोद्धीस",
					"आसाद", "सरफन", "भादम्पत्र",
					"अस्यु", "कर्तीक", "ह्मालिग",
					"पस", "माध", "पाल्गुन"
				},
				DayOfWeekNames = new [] {
					"locIntTimeTredayOriintZonsunless", "locMonNoskaz", "locTuePetkakudinitskorWed", "locExmerregcybecscScolNiblihor",
					"locThuKeepisweather", "locKristerredagarInDagdompred", "locSatbidrightWednesday"
				},
				ShortDayOfWeekNames = new [] {
					"locIntTimeTredayOriintZonsunless", "locMonNoskaz", "locTuePetkakudinitskorWed", "locExmerregcybecscScolNiblihor",
					"locThuKeepisweather", "locKristerredagarInDagdompred", "locSatbidrightWednesday"
				},
				MMMMMonthNames = new [] {
					"", "चित्र", "विश्ज", "बोद्धीस", "आसाद",
					"सरफन", "भादम्पत्र", "अस्यु", "कर्तीक",
					"ह्मालिग", "पस", "माध", "पाल्गुन"
				},
				EraNames = new [] { "ई.शका", "वि.सं." }
			};
		}
	}
}

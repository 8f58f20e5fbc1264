/*
 * Implements an arithmetic Islamic calendar on a 30-year cycle of 354-day years with 11 leap days,
 * converting dates to and from a day count anchored at Epoch and supplying month, weekday and era
 * names. Date conversion, month lengths and leap years all come from closed formulas, and
 * GetDaysInMonth reuses the date-to-day conversion rather than a table. All state is static and
 * shared by every instance: the static constructor builds the calendar data and two name tables,
 * and LoadLocalization swaps localData when the culture changes, so returned names follow the last
 * culture loaded.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Calculator for the Hijri calendar.
	/// </summary>
	class IslamicCalendarCalculator : CalendarBase
	{
		private static readonly CalendarData data;
		private static CalendarLocalizationData invariantLocalData;
		private static readonly CalendarLocalizationData defaultLocalData;
		/// <summary>
		/// Starts as the invariant table and is replaced by each LoadLocalization call that changes
		/// the culture.
		/// </summary>
		private static CalendarLocalizationData localData;

		internal override CalendarData GetData()
		{
			return data;
		}
		
		internal override CalendarLocalizationData GetLocalizationData()
		{
			return localData;
		}
		
		internal override CalendarLocalizationData GetAlternateLocalizationData()
		{
			// Always the transliterated table; LoadLocalization never replaces it.
			return defaultLocalData;
		}
		

		/// <summary>
		/// Is given year a leap year?
		/// </summary>
		/// <param name="year">Year</param>
		/// <returns>Is leap year?</returns>
		internal override bool IsLeapYear(double year)
		{
            // Because 11 and 30 share no factor, 11 years in every 30 give a value below 11. For
            // year 2, 14+22=36 leaves 6, so it is leap; year 1 leaves 25, so it is common.
            return MathExtensions.Modulo(14 + 11 * year, 30) < 11;
		}

		internal override int GetMonthsInYear(int year)
		{
            return MonthsInCalendarYear;
		}

		internal override int GetDaysInMonth(int year, int month, bool leap)
		{
            int iMonth = month + 1;
            int iYear = year;
            // Month 12 rolls over to month 1 of the next year, so the last month's length comes
            // from the year boundary and picks up the leap day.
            if (month >= GetMonthsInYear(year))
            {
                iMonth = 1;
                iYear++;
            }
            // Odd months give 30 and even months 29; in leap year 2, month 12 spans 355-325=30
            // days.
            return (int)GetDaysBetween(new Date(year, month, 1.0), new Date(iYear, iMonth, 1.0));
		}

		/// <summary>
		/// Convert date to a day number.
		/// </summary>
		/// <param name="dDate">Date</param>
		/// <returns>Day number</returns>
		internal override double GetJulianDayNumberFrom(Date dDate)
		{
            // Sums whole prior years at 354 days, the leap days before this year, 29 days per
            // prior month plus one for each 30-day odd month passed (floor of Month/2), then the
            // day. Year 1, month 1, day 1 yields exactly Epoch.
            return Epoch - 1 +
                   (dDate.Year - 1) * 354 +
                   Math.Floor((3 + 11 * dDate.Year) / 30.0) +
                   29 * (dDate.Month - 1) +
                   Math.Floor(dDate.Month / 2.0) +
                   dDate.Day;
		}

		/// <summary>
		/// Convert day number to date.
		/// </summary>
		/// <param name="Day">Day</param>
		/// <returns>Date</returns>
		internal override Date GetDateFromJulianDayNumber(double Day)
		{
            // 10631 is the length of a 30-year cycle (30*354+11); the extra 15 pushes the estimate
            // so that day Epoch falls in year 1.
            double dYear = Math.Floor(((30.0 * (Day - Epoch)) + 10646) / 10631.0),
                dMonth, dDay,
                dYearDays = Day - GetJulianDayNumberFrom(new Date(dYear, 1, 1));

            // dYearDays is zero-based: offsets 0 to 29 give month 1 and offset 30 gives 2,
            // matching a 30-day first month.
            dMonth = Math.Floor((11 * dYearDays + 330) / 325.0);
            // Day is the offset from the first of the found month plus one.
            dDay = 1 + Day - GetJulianDayNumberFrom(new Date(dYear, dMonth, 1));
            return new Date(dYear, dMonth, dDay);
		}

		/// <summary>
		/// Initialize the calendar. Resets any static fields that contain globalized data.
		/// </summary>
		internal override void LoadLocalization(CultureInfo culture)
		{
			if (culture == null)
				return;

			CultureInfo current = CurrentCulture;
			// A culture with the same name as the current one is skipped, so localData is rebuilt
			// only on a real change.
			if (culture.Name == (current == null ? null : current.Name))
				return;

			CurrentCulture = culture;

			// Without a Hijri calendar option the culture has no Hijri month names, so the English
			// names are used.
			if (culture.OptionalCalendars.FirstOrDefault(c => c is HijriCalendar) == null)
			{
				// Culture has no Hijri calendar: use the built-in names
				localData = new CalendarLocalizationData()
				{
					MMMMonthNames = invariantLocalData.MMMMonthNames,
					MMMMMonthNames = invariantLocalData.MMMMMonthNames,
					ShortDayOfWeekNames = invariantLocalData.ShortDayOfWeekNames,
					DayOfWeekNames = invariantLocalData.DayOfWeekNames,
					EraNames = invariantLocalData.EraNames,
				};
				return;
			}

			// Month arrays get one extra slot because index 0 stays empty and names are 1-based.
			localData = new CalendarLocalizationData()
			{
				MMMMonthNames = new string[NamedMonthsInYear + 1],
				MMMMMonthNames = new string[NamedMonthsInYear + 1],
				ShortDayOfWeekNames = new string[DaysInCalendarWeek],
				DayOfWeekNames = new string[DaysInCalendarWeek],
				EraNames = invariantLocalData.EraNames,
			};

			// A fresh culture is built so the Hijri calendar can be set without changing the
			// caller's culture object.
			CultureInfo CI = new CultureInfo(culture.Name);
			CI.DateTimeFormat.Calendar = new HijriCalendar();

			// Use the calendar months straight away
			CI.DateTimeFormat.AbbreviatedMonthNames
				.Where(m => !string.IsNullOrWhiteSpace(m))
				.ToList()
				.CopyTo(0, localData.MMMMonthNames, 1, NamedMonthsInYear);

			CI.DateTimeFormat.MonthNames
				.Where(m => !string.IsNullOrWhiteSpace(m))
				.ToList()
				.CopyTo(0, localData.MMMMMonthNames, 1, NamedMonthsInYear);

			// Use the current culture versions of the day names

			localData.ShortDayOfWeekNames = CI.DateTimeFormat.AbbreviatedDayNames
					.Where(d => !string.IsNullOrWhiteSpace(d)).ToArray();

			// Day names come Sunday first, matching FirstDayOfWeek 0.
			localData.DayOfWeekNames = CI.DateTimeFormat.DayNames
				.Where(d => !string.IsNullOrWhiteSpace(d)).ToArray();
		}

        public IslamicCalendarCalculator() : base()
        {
        }

        /// <summary>
        /// Initializes the <see cref="IslamicCalendarCalculator" /> class.
        /// </summary>
        static IslamicCalendarCalculator()
		{
			// Runs once before first use and sets the shared data every instance returns.
			data = new CalendarData()
			{
				Abbreviation = "HIJRI", // No locale needed
				Epoch = 227015,
				FirstMonthOfYear = 1,
				FirstDayOfWeek = 0,
				DaysInCalendarWeek = 7,
				MonthsInCalendarYear = 12,
				MonthsInCalendarLeapYear = 12,
				NamedMonthsInYear = 12,
			};

            invariantLocalData = new CalendarLocalizationData()
            {
                DayOfWeekNames = new string[7] { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" },
                ShortDayOfWeekNames = new string[7] { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" },

                MMMMMonthNames = new string[13] { 
                    string.Empty, // this is a 1-based index
                    "Muharram",
                    "Safar",
                    "Rabi I",
                    "Rabi II",
                    "Jumada I",
                    "Jumada II",
                    "Rajab",
                    "Shaban",
                    "Ramadan",
                    "Shawwal",
                    "Dhu al-Qidah",
                    "Dhu al-Hijjah"
                },

                MMMMonthNames = new string[13] { 
                    string.Empty, // this is a 1-based index
                    "Muharram",
                    "Safar",
                    "Rabi I",
                    "Rabi II",
                    "Jumada I",
                    "Jumada II",
                    "Rajab",
                    "Shaban",
                    "Ramadan",
                    "Shawwal",
                    "Dhu al-Qidah",
                    "Dhu al-Hijjah"
                },

                EraNames = new string[] { 
                    "Hijri",
                    "AH"
                },
            };

            defaultLocalData = new CalendarLocalizationData()
            {
                DayOfWeekNames = new string[7] { "Hea", "Ibt", "Thu", "Arb", "Kha", "Juu", "Saa" },
                ShortDayOfWeekNames = new string[7] { "Hea", "Ibt", "Thu", "Arb", "Kha", "Juu", "Saa" },

                MMMMMonthNames = new string[13] { 
                    string.Empty, // this is a 1-based index
                    "Muḥarram",
                    "Ṣafar",
                    "Rabīʿ al-Awwal",
                    "Rabīʿ al-Thānī",
                    "Jumādá al-Ūlá",
                    "Jumādá al-Ākhirah",
                    "Rajab",
                    "Shaˁbān",
                    "Ramaḍān",
                    "Shawwāl",
                    "Dhū al-Qiˁdah",
                    "Dhū al-Ḥijjah"
                },

                MMMMonthNames = new string[13] { 
                    string.Empty, // this is a 1-based index
                    "Muḥarram",
                    "Ṣafar",
                    "Rabīʿ al-Awwal",
                    "Rabīʿ al-Thānī",
                    "Jumādá al-Ūlá",
                    "Jumādá al-Ākhirah",
                    "Rajab",
                    "Shaˁbān",
                    "Ramaḍān",
                    "Shawwāl",
                    "Dhū al-Qiˁdah",
                    "Dhū al-Ḥijjah"
                },

                EraNames = new string[] { 
                    "Hijri",
                    "AH"
                },
            };

            // Until LoadLocalization runs, localData is the same object as the invariant table.
            localData = invariantLocalData;
		}
	}
}

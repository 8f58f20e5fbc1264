/*
 * Converts between Julian day numbers and Icelandic calendar dates, and supplies month names and
 * era names for formatting. Each year starts on the day FirstDayOfSummer returns, and
 * FirstDayOfWinter is 180 days before the next year's start. Conversions in both directions count
 * 30-day months forward from that start and from 90 days before winter, with a 4-day month 4 and a
 * 7-day month 5 placed between them. Julian and Gregorian calculators held in static fields decide
 * which calendar year a day number falls in and where each summer threshold lies. Localization
 * tables are static, so loading a culture on one instance changes what every instance returns.
 */
using System;
using System.Linq;
using System.Globalization;
using Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// This calendar class implements the Icelandic Calendar calculation.
    /// </summary>
    class IcelandicCalendarCalculator : CalendarBase
    {
        #region Calendar Data
        /// <summary>
        /// One shared instance is returned by GetData; its 13 and 14 month counts are what
        /// GetMonthsInYear picks between.
        /// </summary>
        static readonly CalendarData _CalendarData = new CalendarData
        {
            Abbreviation = "Ice",
            Epoch = 109,
            FirstMonthOfYear = 1,
            FirstDayOfWeek = (int)DayOfWeek.Monday,
            DaysInCalendarWeek = 7,
            MonthsInCalendarYear = 13,
            MonthsInCalendarLeapYear = 14,
            NamedMonthsInYear = 14
        };
        internal override CalendarData GetData()
        {
            return _CalendarData;
        }

        /// <summary>
        /// Built once by the static constructor; LoadLocalization copies its day and month tables
        /// into each new localization object.
        /// </summary>
        static readonly CalendarLocalizationData _CalendarLocalizationData;
        /// <summary>
        /// Starts as the defaults and is replaced by LoadLocalization; being static, the
        /// replacement is seen by every instance.
        /// </summary>
        static CalendarLocalizationData _CurrentCalendarLocalizationData;

        /// <summary>
        /// Both are created in the static constructor and serve only to find calendar years and
        /// summer thresholds as day numbers.
        /// </summary>
        static CalendarBase _JulianCalendar;
        static CalendarBase _GregorianCalendar;

        internal override CalendarLocalizationData GetLocalizationData()
        {
            return _CurrentCalendarLocalizationData;
        }

        internal override CalendarLocalizationData GetAlternateLocalizationData()
        {
            // Returns the same object as GetLocalizationData, so primary and alternate lookups
            // always agree.
            return _CurrentCalendarLocalizationData;
        }

        #endregion Calendar Data

        #region Core Calculations
        internal override bool IsLeapYear(double a) // IsLeapYear
        {
            // A common year runs 12 months of 30 days plus 4 extra nights, giving 364 days; any
            // other gap between successive first days of summer, such as 371, marks a leap year.
            return FirstDayOfSummer(a + 1) - FirstDayOfSummer(a) != 364; // Number of Days in Icelandic Calendar's year
        }

        internal override int GetMonthsInYear(int a)
        {
            if (IsLeapYear(a)) return MonthsInCalendarLeapYear;
            else return MonthsInCalendarYear;
        }

        internal override int GetDaysInMonth(int a, int b, bool leap) // GetNumberOfDays
        {
            // Month 4 always has 4 days and month 5 exists only in leap years, so 360 + 4 = 364
            // and a leap year adds 7 for 371.
            if (b == 4)
                return 4;
            if (b == 5)
            {
                if (IsLeapYear(a)) return 7;
                return 0;
            }
            return 30;
        }

        internal override double GetJulianDayNumberFrom(Date a)
        {
            double daysToNewMonth, daysInNewYear, daysToWinter;

            // Months 1 to 3 count from the first day of summer, month 4 holds the extra nights,
            // month 5 the leap week and months 6 to 14 count back from the first day of winter
            daysToWinter = FirstDayOfWinter(a.Year);
            daysInNewYear = FirstDayOfSummer(a.Year);
            daysToNewMonth = 0;

            // Example: month 2 day 5 gives summer + 30 − 1 + 5 = summer + 34. Month 6 day 1 is
            // winter − 90, which is summer + 94 in a common year (just after extra nights at
            // summer + 90..93) and summer + 101 in a leap year (after the week at summer +
            // 94..100). A month outside 1–14 leaves the base at 0, so only the day is returned.
            if (a.Month >= 1 && a.Month <= 3)
                daysToNewMonth = daysInNewYear + (a.Month - 1) * 30 - 1;
            else if (a.Month >= 6 && a.Month <= 14)
                daysToNewMonth = daysToWinter - 90 + (a.Month - 6) * 30 - 1;
            else if (a.Month == 4)
                daysToNewMonth = daysInNewYear + 90 - 1;
            else if (a.Month == 5)
                daysToNewMonth = daysInNewYear + 94 - 1;

            return daysToNewMonth + a.Day; // return JDN
        }

        internal override Date GetDateFromJulianDayNumber(double a)
        {
            double gregorianYear, epochYear, jdnNewYear, jdnWinterMonths, jdnExtraNights;
            double calendarMonth = 0, calendarDay = 0;

            #region Year and Month
            // The 620548 cutoff decides which calculator supplies the calendar year for this day
            // number.
            if (a < 620548)
                gregorianYear = _JulianCalendar.GetYearFromJulianDayNumber(a);
            else
                gregorianYear = _GregorianCalendar.GetYearFromJulianDayNumber(a);

            // Days before that year's first day of summer belong to the Icelandic year that began
            // in the previous calendar year.
            if (a >= FirstDayOfSummer(gregorianYear))
                epochYear = gregorianYear;
            else
                epochYear = gregorianYear - 1;

            jdnNewYear = FirstDayOfSummer(epochYear);
            jdnWinterMonths = FirstDayOfWinter(epochYear) - 90;
            jdnExtraNights = jdnNewYear + 90;

            // The winter-month test comes first: in a common year winter − 90 equals summer + 94,
            // so days after the extra nights fall straight into month 6 and the month 5 branch is
            // reached only in leap years. Example: a = winter − 90 + 95 gives floor(95 / 30) + 6 =
            // month 9, day 95 mod 30 + 1 = 6.
            if (a >= jdnWinterMonths)
            {
                calendarMonth = Math.Floor((a - jdnWinterMonths) / 30) + 1 + 5;
                calendarDay = MathExtensions.Modulo(a - jdnWinterMonths, 30) + 1;
            }
            else if (a < jdnExtraNights)
            {
                // Inverse of the forward count: a = summer + 34 gives month 2, day 5.
                calendarMonth = Math.Floor((a - jdnNewYear) / 30) + 1;
                calendarDay = MathExtensions.Modulo(a - jdnNewYear, 30) + 1;
            }
            else if (a < jdnExtraNights + 4)
            {
                calendarMonth = 4;
                calendarDay = a - jdnExtraNights + 1;
            }
            else if (a < jdnExtraNights + 4 + 7)
            {
                calendarMonth = 5;
                calendarDay = a - jdnExtraNights - 4 + 1;
            }
            #endregion Year and Month

            // If no branch matched, the month and day stay 0.
            return new Date(epochYear, calendarMonth, calendarDay);

        } // Return DateObject of parsed JDN

        internal override double GetJulianDayNumberInYear(double a, double b)
        {
            Date date = GetDateFromJulianDayNumber(a);

            // The leap week does not exist in a common year
            if (date.Month == 5 && !IsLeapYear(b))
                return GetJulianDayNumberFrom(new Date(b, 6, 1));

            // Every other date goes to the base calculation.
            return base.GetJulianDayNumberInYear(a, b);
        }
        #endregion Core Calculations

        #region Calculations
        double FirstDayOfSummer(double a)
        {
            double iControlThreshhold;

            // Before 1700 the threshold is April 9 in the Julian calendar; from 1700 it is April
            // 19 in the Gregorian calendar. The result is whatever DayOfWeekOnOrAfter returns for
            // weekday 4 from that day number.
            if (a < 1700)
                iControlThreshhold = _JulianCalendar.GetJulianDayNumberFrom(new Date(a, 4, 9));
            else
                iControlThreshhold = _GregorianCalendar.GetJulianDayNumberFrom(new Date(a, 4, 19));

            return DayOfWeekOnOrAfter(4, iControlThreshhold);
        } // Icelandic Year

        /// <summary>
        /// Winter starts 180 days before the next summer, so it falls 184 days after this summer in
        /// a common year and 191 days after it in a leap year.
        /// </summary>
        double FirstDayOfWinter(double a) { return (FirstDayOfSummer(a + 1) - 180); }
        #endregion Calculations

        #region Formatting
        internal override string GetMonthOfYearString(Date a, string b, DateFormatter.TextOption c) // Month Name Shortcuts
        {
            // The month number indexes 15-entry tables whose slot 0 is empty, so months 1–14 map
            // directly.
            UIDate a1 = GetUIDateFromDate(a);

            // Each comparison is an exact, case-sensitive match. The long option reads
            // MMonthNames, "M" reads MMMonthNames, "MM" reads MMMMonthNames and "MMM" reads
            // MMMMMonthNames; any other pattern, "MMMM" included, yields an empty string.
            if (b == "Expand the Month-Names on All Dates to 3 characters")
                return GetLocalizationData().MMonthNames[(int)a1.Month];

            if (b == "M")
                return GetLocalizationData().MMMonthNames[(int)a1.Month];

            else if (b == "MM")
                return GetLocalizationData().MMMMonthNames[(int)a1.Month];

            else if (b == "MMM")
                return GetLocalizationData().MMMMMonthNames[(int)a1.Month];

            return string.Empty;
        }
        #endregion Formatting

        #region Methods
        /// <summary>
        /// Localizes the era names; the other names are taken from the default localization data.
        /// </summary>
        /// <param name="culture"></param>
        internal override void LoadLocalization(CultureInfo culture)
        {
            // A fresh object is built so the static default tables are never overwritten.
            CalendarLocalizationData __CalendarLocalizationData = new CalendarLocalizationData();

            // Era names are the only entries looked up through LocalizationManager, using the same
            // keys the defaults hold.
            __CalendarLocalizationData.EraNames =
                new string[]{
                    LocalizationManager.GetStringWithFallBack("IcelandicEraName0"),
                    LocalizationManager.GetStringWithFallBack("IcelandicEraName1")};

            __CalendarLocalizationData.EraNamesAlt =
                new string[]{
                    LocalizationManager.GetStringWithFallBack("IcelandicEraName2"),
                    LocalizationManager.GetStringWithFallBack("IcelandicEraName3")};

            // These copy array references, so the new object shares the default arrays rather than
            // holding copies.
            __CalendarLocalizationData.DayOfWeekNames = _CalendarLocalizationData.DayOfWeekNames;
            __CalendarLocalizationData.ShortDayOfWeekNames = _CalendarLocalizationData.ShortDayOfWeekNames;
            __CalendarLocalizationData.MMMMonthNames = _CalendarLocalizationData.MMMMonthNames;
            __CalendarLocalizationData.MMMMMonthNames = _CalendarLocalizationData.MMMMMonthNames;
            __CalendarLocalizationData.MMonthNames = _CalendarLocalizationData.MMonthNames;
            __CalendarLocalizationData.MMMonthNames = _CalendarLocalizationData.MMMonthNames;

            // MMonthNames and MMMonthNames are shared with the static defaults as well, so after
            // this call the "M" format and the three-character option read those tables from this object.
            _CurrentCalendarLocalizationData = __CalendarLocalizationData;
        }
        #endregion Methods

        #region Constructors
        /// <summary>
        /// Initializes the <see cref="IcelandicCalendarCalculator"/> class by populating the Calendar Localization data in <see cref="CalendarLocalizationData"/> with Icelandic Names.
        /// </summary>
        static IcelandicCalendarCalculator()
        {
            // The static constructor runs once before first use, so the tables and both
            // calculators exist before any instance method needs them.
            CalendarLocalizationData __CalendarLocalizationData;

            #region Localization
            __CalendarLocalizationData = new CalendarLocalizationData();

            __CalendarLocalizationData.EraNames =
                new string[]{
                    "IcelandicEraName0",
                    "IcelandicEraName1"
                };

            __CalendarLocalizationData.EraNamesAlt =
                new string[]{
                    "IcelandicEraName2",
                    "IcelandicEraName3"};


            __CalendarLocalizationData.DayOfWeekNames =
                new string[]{
                    "IcelandicEraName4",
                    "IcelandicEraName5",
                    "IcelandicEraName6",
                    "IcelandicEraName7",
                    "IcelandicEraName8",
                    "IcelandicEraName9",
                    "IcelandicEraName10"};

            __CalendarLocalizationData.ShortDayOfWeekNames =
                new string[]{
                    "IcelandicEraName11",
                    "IcelandicEraName12",
                    "IcelandicEraName13",
                    "IcelandicEraName14",
                    "IcelandicEraName15",
                    "IcelandicEraName16",
                    "IcelandicEraName17"};

            // The tables hold key strings as given, not looked-up text; slots 4 and 5 reuse the
            // keys from EraNamesAlt.
            __CalendarLocalizationData.MMonthNames =
                new string[]{
                    "",
                    "IcelandicEraName27",
                    "IcelandicEraName28",
                    "IcelandicEraName29",
                    "IcelandicEraName3",
                    "IcelandicEraName2",
                    "IcelandicEraName30",
                    "IcelandicEraName31",
                    "IcelandicEraName32",
                    "IcelandicEraName33",
                    "IcelandicEraName34",
                    "IcelandicEraName35",
                    "IcelandicEraName45",
                    "IcelandicEraName46",
                    "IcelandicEraName14"};

            __CalendarLocalizationData.MMMonthNames =
                new string[]{
                    "",
                    "IcelandicEraName36",
                    "IcelandicEraName37",
                    "IcelandicEraName38",
                    "IcelandicEraName3",
                    "IcelandicEraName2",
                    "IcelandicEraName39",
                    "IcelandicEraName40",
                    "IcelandicEraName41",
                    "IcelandicEraName42",
                    "IcelandicEraName43",
                    "IcelandicEraName44",
                    "IcelandicEraName45",
                    "IcelandicEraName46",
                    "IcelandicEraName14"};

            // MMMMonthNames and MMMMMonthNames hold identical keys, so the "MM" and "MMM" formats
            // return the same names.
            __CalendarLocalizationData.MMMMonthNames =
                new string[]{
                    "",
                    "IcelandicEraName47",
                    "IcelandicEraName48",
                    "IcelandicEraName49",
                    "IcelandicEraName3",
                    "IcelandicEraName2",
                    "IcelandicEraName50",
                    "IcelandicEraName51",
                    "IcelandicEraName52",
                    "IcelandicEraName53",
                    "IcelandicEraName54",
                    "IcelandicEraName55",
                    "IcelandicEraName56",
                    "IcelandicEraName57",
                    "IcelandicEraName58"};

            __CalendarLocalizationData.MMMMMonthNames =
                new string[]{
                    "",
                    "IcelandicEraName47",
                    "IcelandicEraName48",
                    "IcelandicEraName49",
                    "IcelandicEraName3",
                    "IcelandicEraName2",
                    "IcelandicEraName50",
                    "IcelandicEraName51",
                    "IcelandicEraName52",
                    "IcelandicEraName53",
                    "IcelandicEraName54",
                    "IcelandicEraName55",
                    "IcelandicEraName56",
                    "IcelandicEraName57",
                    "IcelandicEraName58"};
            #endregion Localization

            // The defaults also serve as the current data until LoadLocalization replaces them.
            _CalendarLocalizationData = __CalendarLocalizationData;
            _CurrentCalendarLocalizationData = _CalendarLocalizationData;

            // FirstDayOfSummer and GetDateFromJulianDayNumber depend on these two calculators.
            _JulianCalendar = new JulianCalendarCalculator();
            _GregorianCalendar = new GregorianCalendarCalculator();
        }
        #endregion Constructors
    }
}

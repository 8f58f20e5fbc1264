/*
 * Converts between day numbers and solar-calendar dates by astronomical lookup rather than fixed
 * month lengths. A date's month is the zodiac value at the sunrise after a day, and its year is
 * the solar year from that same sunrise less 3179. ToJulianDay estimates a day near the month's
 * start from the year and month, then passes a start day and a same-month test to MathHelper.Min;
 * FromJulianDay works back from a day number in the same way. The static constructor calls the
 * bootstrapper once, then fills the shared settings and two name tables that the getters cast back
 * and return.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Calendars.Conversion
{
    internal class SolarCalendar : CalendarConversion2.CalendarConverter
    {
        /// <summary>
        /// Built once in the static constructor and stored as object, so each getter casts it back
        /// on every call; all instances share the one object.
        /// </summary>
        private static readonly object settings;

        /// <summary>
        /// Holds the seven-entry lists and the 1-based thirteen-entry month lists built in the
        /// static constructor, returned by GetMonthNames.
        /// </summary>
        private static readonly object monthNames;

        /// <summary>
        /// A second names object built from other string keys, returned by GetEraNames.
        /// </summary>
        private static readonly object eraNames;

        internal override fw.CalendarSettings __n1fdec0a3db0b5b441e990566()
        {
            return (fw.CalendarSettings)settings;
        }

        internal override CalendarText.CalendarNames GetMonthNames()
        {
            return (CalendarText.CalendarNames)monthNames;
        }

        internal override CalendarText.CalendarNames GetEraNames()
        {
            return (CalendarText.CalendarNames)eraNames;
        }

        /// <summary>
        /// Both year starts come from GetYearStartDay through YearStartDay. The (int) cast
        /// truncates the difference, so a gap of 366.9 days still counts as 366 and makes a leap
        /// year.
        /// </summary>
        internal override bool IsLeapYear(int a)
        {
            // A year is a leap year exactly when the next year starts 366 days after this one.
            return (int)(YearStartDay(this, a + 1) - YearStartDay(this, a)) == 366;
        }

        internal override double ToJulianDay(Telvozo.MyFamilyTree.CalendarDate a)
        {
            // The estimate takes the year plus 3179 plus (Month - 1)/12, multiplies by
            // 365.2587564814815, floors, and adds GetMinimumYear(). For Year 0, Month 1: 3179 ×
            // 365.2587564814815 ≈ 1161157.59, floored to 1161157 before the offset. The + 3179
            // undoes the − 3179 in FromJulianDay, so the two constants must change together.
            int d = (int)(Numerics.MathHelper.FloorValue((a.Year + 3179d + (a.Month - 1) / 12d) * 365.2587564814815) + GetMinimumYear());
            // MathHelper.Min receives a start three days before the estimate and a test that the
            // zodiac value at the sunrise after day x, cast to int, equals the month. The day it
            // returns serves as day 1 of the month, so Day - 1 is added to it.
            return a.Day - 1 + Numerics.MathHelper.Min((double)(d - 3), new Func<double, bool>(x => (int)ExtractMonth(Telvozo.MyFamilyTree.HinduAstronomicalCalculator.GetSunrise(x + 1d)) == a.Month));
        }

        internal override Telvozo.MyFamilyTree.CalendarDate FromJulianDay(double a)
        {
            // Every value below is read from the sunrise after day a, which is the same sunrise
            // ToJulianDay's test checks, so both directions use one rule for the month.
            double value = Telvozo.MyFamilyTree.HinduAstronomicalCalculator.GetSunrise(a + 1d);
            int month = (int)ExtractMonth(value);
            // Subtracting 3179 maps the solar year onto this calendar's year numbers; ToJulianDay
            // adds the same 3179 back.
            int year = (int)(ExtractYear(value) - 3179d);
            // The start given to MathHelper.Min is a − 3 minus the whole part of the solar
            // longitude taken modulo 30. For example, a longitude of 47.3 floors to 47, and 47 mod
            // 30 = 17, so the start is a − 20.
            double start = Numerics.MathHelper.Min(a - 3d - Modulo(Floor(MonthStartOf(value)), 30d), new Func<double, bool>(i => (int)ExtractMonth(Telvozo.MyFamilyTree.HinduAstronomicalCalculator.GetSunrise(i + 1d)) == month));
            // Days count from 1 at the month start found above: if start is a − 16, the day is 17.
            // The (int) cast drops any fraction.
            int day = (int)(a - start + 1d);
            return new Telvozo.MyFamilyTree.CalendarDate(year, month, day, default(int?), default(bool?), default(bool?));
        }

        /// <summary>
        /// Calls the bootstrapper again for each instance; C# runs the static constructor, which
        /// makes its own call, before the first instance constructor.
        /// </summary>
        public SolarCalendar()
        {
            SolarCalendar.EnsureInitialized();
        }

        static SolarCalendar()
        {
            SolarCalendar.EnsureInitialized();
            // Each Set helper forwards one value to a single CalendarSettings member. The finished
            // object is published on the last line of this block and shared by every instance.
            fw.CalendarSettings calendarSettings = new fw.CalendarSettings();
            SolarCalendar.SetAbbreviation(calendarSettings, SolarCalendar.LookupText(81478));
            SolarCalendar.SetOffset(calendarSettings, -1132959);
            SolarCalendar.SetCycle(calendarSettings, 1);
            calendarSettings.afma(0);
            SolarCalendar.SetDayCount(calendarSettings, 7);
            SolarCalendar.SetMonthLength(calendarSettings, 12);
            SolarCalendar.SetYearMonths(calendarSettings, 12);
            calendarSettings.afmi(12);
            SolarCalendar.settings = calendarSettings;
            CalendarText.CalendarNames calendarNames = new CalendarText.CalendarNames();
            // SetOrdinalNames forwards this seven-entry list to SetMonthNames, and the same seven
            // strings then go to SetMonthNamesGenitive.
            SolarCalendar.SetOrdinalNames(calendarNames, new string[]
			{
				(string)SolarCalendar.LookupText(80686),
				(string)SolarCalendar.LookupText(80702),
				(string)SolarCalendar.LookupText(80718),
				(string)SolarCalendar.LookupText(80736),
				(string)SolarCalendar.LookupText(80752),
				(string)SolarCalendar.LookupText(80770),
				(string)SolarCalendar.LookupText(80790)
			});
            calendarNames.SetMonthNamesGenitive(new string[]
			{
				(string)SolarCalendar.LookupText(80686),
				(string)SolarCalendar.LookupText(80702),
				(string)SolarCalendar.LookupText(80718),
				(string)SolarCalendar.LookupText(80736),
				(string)SolarCalendar.LookupText(80752),
				(string)SolarCalendar.LookupText(80770),
				(string)SolarCalendar.LookupText(80790)
			});
            // The month lists are 1-based: index 0 is string.Empty, so month numbers 1 to 12 index
            // directly. SetMonthNamesFull forwards to SetShortMonthNamesList and
            // SetMonthNamesShort forwards to SetLongMonthNamesList, and both receive identical
            // arrays.
            SolarCalendar.SetMonthNamesFull(calendarNames, new string[]
			{
				string.Empty,
				(string)SolarCalendar.LookupText(80898),
				(string)SolarCalendar.LookupText(80912),
				(string)SolarCalendar.LookupText(80930),
				(string)SolarCalendar.LookupText(80942),
				(string)SolarCalendar.LookupText(80958),
				(string)SolarCalendar.LookupText(80976),
				(string)SolarCalendar.LookupText(80994),
				(string)SolarCalendar.LookupText(81012),
				(string)SolarCalendar.LookupText(81036),
				(string)SolarCalendar.LookupText(81046),
				(string)SolarCalendar.LookupText(81056),
				(string)SolarCalendar.LookupText(80884)
			});
            SolarCalendar.SetMonthNamesShort(calendarNames, new string[]
			{
				string.Empty,
				(string)SolarCalendar.LookupText(80898),
				(string)SolarCalendar.LookupText(80912),
				(string)SolarCalendar.LookupText(80930),
				(string)SolarCalendar.LookupText(80942),
				(string)SolarCalendar.LookupText(80958),
				(string)SolarCalendar.LookupText(80976),
				(string)SolarCalendar.LookupText(80994),
				(string)SolarCalendar.LookupText(81012),
				(string)SolarCalendar.LookupText(81036),
				(string)SolarCalendar.LookupText(81046),
				(string)SolarCalendar.LookupText(81056),
				(string)SolarCalendar.LookupText(80884)
			});
            // This is a two-entry list, unlike the seven-entry lists above.
            calendarNames.SetDayNamesShort(new string[]
			{
				(string)SolarCalendar.LookupText(81486),
				(string)SolarCalendar.LookupText(81498)
			});
            SolarCalendar.monthNames = calendarNames;
            // The era table is built the same way as the month table and uses the same helpers in
            // the same order.
            CalendarText.CalendarNames calendarEraNames = new CalendarText.CalendarNames();
            calendarEraNames.SetMonthNames(new string[]
			{
				(string)SolarCalendar.LookupText(81094),
				(string)SolarCalendar.LookupText(81114),
				(string)SolarCalendar.LookupText(81132),
				(string)SolarCalendar.LookupText(81160),
				(string)SolarCalendar.LookupText(81182),
				(string)SolarCalendar.LookupText(81202),
				(string)SolarCalendar.LookupText(81224)
			});
            SolarCalendar.SetDayNamesFull(calendarEraNames, new string[]
			{
				(string)SolarCalendar.LookupText(81094),
				(string)SolarCalendar.LookupText(81114),
				(string)SolarCalendar.LookupText(81132),
				(string)SolarCalendar.LookupText(81160),
				(string)SolarCalendar.LookupText(81182),
				(string)SolarCalendar.LookupText(81202),
				(string)SolarCalendar.LookupText(81224)
			});
            calendarEraNames.SetShortMonthNamesList(new string[]
			{
				string.Empty,
				(string)SolarCalendar.LookupText(81262),
				(string)SolarCalendar.LookupText(81282),
				(string)SolarCalendar.LookupText(81300),
				(string)SolarCalendar.LookupText(81318),
				(string)SolarCalendar.LookupText(81336),
				(string)SolarCalendar.LookupText(81360),
				(string)SolarCalendar.LookupText(81376),
				(string)SolarCalendar.LookupText(81394),
				(string)SolarCalendar.LookupText(81418),
				(string)SolarCalendar.LookupText(81432),
				(string)SolarCalendar.LookupText(81446),
				(string)SolarCalendar.LookupText(81244)
			});
            calendarEraNames.SetLongMonthNamesList(new string[]
			{
				string.Empty,
				(string)SolarCalendar.LookupText(81262),
				(string)SolarCalendar.LookupText(81282),
				(string)SolarCalendar.LookupText(81300),
				(string)SolarCalendar.LookupText(81318),
				(string)SolarCalendar.LookupText(81336),
				(string)SolarCalendar.LookupText(81360),
				(string)SolarCalendar.LookupText(81376),
				(string)SolarCalendar.LookupText(81394),
				(string)SolarCalendar.LookupText(81418),
				(string)SolarCalendar.LookupText(81432),
				(string)SolarCalendar.LookupText(81446),
				(string)SolarCalendar.LookupText(81244)
			});
            // SetEraNames forwards this two-entry list to SetDayNamesShort.
            SolarCalendar.SetEraNames(calendarEraNames, new string[]
			{
				(string)SolarCalendar.LookupText(81486),
				(string)SolarCalendar.LookupText(81498)
			});
            SolarCalendar.eraNames = calendarEraNames;
        }

        /// <summary>
        /// a must be a CalendarConverter; any other type throws InvalidCastException at the cast.
        /// The call dispatches to a's own GetYearStartDay.
        /// </summary>
        internal static double YearStartDay(object a, int b)
        {
            return ((CalendarConversion2.CalendarConverter)a).GetYearStartDay(b);
        }

        /// <summary>
        /// The zodiac value serves as the month number; callers cast it to int, which truncates any
        /// fraction.
        /// </summary>
        internal static double ExtractMonth(double a)
        {
            return Telvozo.MyFamilyTree.HinduAstronomicalCalculator.GetZodiac(a);
        }

        internal static double ExtractYear(double a)
        {
            return Telvozo.MyFamilyTree.HinduAstronomicalCalculator.GetSolarYear(a);
        }

        /// <summary>
        /// The solar longitude is reduced modulo 30 in FromJulianDay to pick where the month-start
        /// search begins.
        /// </summary>
        internal static double MonthStartOf(double a)
        {
            return Telvozo.MyFamilyTree.HinduAstronomicalCalculator.GetSolarLongitude(a);
        }

        internal static double Floor(double a)
        {
            return Numerics.MathHelper.FloorValue(a);
        }

        internal static double Modulo(double a, double b)
        {
            return Numerics.MathHelper.Modulo(a, b);
        }

        /// <summary>
        /// Both constructors call this.
        /// </summary>
        internal static void EnsureInitialized()
        {
            Startup.Bootstrapper.cwdq();
        }

        internal static void SetAbbreviation(object a, object b)
        {
            ((fw.CalendarSettings)a).Abbreviation = (string)b;
        }

        internal static void SetOffset(object a, int b)
        {
            ((fw.CalendarSettings)a).aflw(b);
        }

        internal static void SetCycle(object a, int b)
        {
            ((fw.CalendarSettings)a).afly(b);
        }

        internal static void SetDayCount(object a, int b)
        {
            ((fw.CalendarSettings)a).afmc(b);
        }

        internal static void SetMonthLength(object a, int b)
        {
            ((fw.CalendarSettings)a).afme(b);
        }

        internal static void SetYearMonths(object a, int b)
        {
            ((fw.CalendarSettings)a).afmg(b);
        }

        /// <summary>
        /// Returns object; every caller casts the result to string before storing it.
        /// </summary>
        internal static object LookupText(int a)
        {
            return Localization3.StringTable.cwao(a);
        }

        internal static void SetOrdinalNames(object a, object b)
        {
            ((CalendarText.CalendarNames)a).SetMonthNames((string[])b);
        }

        internal static void SetMonthNamesFull(object a, object b)
        {
            ((CalendarText.CalendarNames)a).SetShortMonthNamesList((string[])b);
        }

        internal static void SetMonthNamesShort(object a, object b)
        {
            ((CalendarText.CalendarNames)a).SetLongMonthNamesList((string[])b);
        }

        internal static void SetDayNamesFull(object a, object b)
        {
            ((CalendarText.CalendarNames)a).SetMonthNamesGenitive((string[])b);
        }

        internal static void SetEraNames(object a, object b)
        {
            ((CalendarText.CalendarNames)a).SetDayNamesShort((string[])b);
        }
    }
}

/*
 * Converts between Gregorian dates and a continuous day count in which day 1 is 1 January of year
 * 1, applying the 4/100/400 leap-year rule to every year, and supplies month, day and era names
 * for display. GetJulianDayNumberFrom computes day numbers with a closed formula.
 * GetDateFromJulianDayNumber inverts it by finding the year first, then the month, then taking the
 * day as an offset from that month's first day. Month lengths and year bounds are both derived
 * from the same formula. LoadLocalization fills one static localization object, which both
 * localization getters return until a different culture is loaded.
 */
using System;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree
{
    internal class GregorianCalendarCalculator : CalendarBase
    {
        // Epoch day 1 (1 January 1), weeks of 7 days, 12 months; the Julian calculator beside it
        // sets the same fields.
        private static readonly CalendarData calendarData = new CalendarData
        {
            Epoch = 1,
            FirstMonthOfYear = 1,
            FirstDayOfWeek = 1,
            DaysInCalendarWeek = 7,
            MonthsInCalendarYear = 12,
            MonthsInCalendarLeapYear = 12,
            NamedMonthsInYear = 12
        };
        private static readonly CalendarLocalizationData defaultLocalizationData;
        /// <summary>
        /// Set by LoadLocalization. It is static, so a culture change affects every instance.
        /// </summary>
        private static CalendarLocalizationData localizationData;
        // Days of a common year before each month, by month number (0 for no month).
        private static readonly int[] daysBeforeMonth = { 0, 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };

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
            // The alternate data is the same object as the main localization data.
            return localizationData;
        }

        internal override bool IsLeapYear(double a)
        {
            // 1996 and 2000 are leap years; 1900 is not.
            return (((MathExtensions.Modulo(a, 4d) == 0d) && (MathExtensions.Modulo(a, 100d) != 0d)) || (MathExtensions.Modulo(a, 400d) == 0d));
        }

        internal override int GetMonthsInYear(int a)
        {
            return MonthsInCalendarYear;
        }

        internal override int GetDaysInMonth(int a, int b, bool c)
        {
            int year = a;
            int month = b;
            int nextMonth = month + 1;
            int nextYear = year;
            if (month >= GetMonthsInYear(year))
            {
                nextMonth = 1;
                nextYear++;
            }
            // A month's length is the day count from its first day to the next month's first day,
            // so February follows the leap rule without a table. For December 2023 the span is 1
            // Dec 2023 to 1 Jan 2024, which is 31 days.
            return (int)GetDaysBetween(new Date((double)year, (double)month, 1.0, null, null, null), new Date((double)nextYear, (double)nextMonth, 1.0, null, null, null));
        }

        internal override double GetJulianDayNumberFrom(Date a)
        {
            int correction;
            if (a.Month <= 2.0)
                correction = 0;
            else if (IsLeapYear(a.Year))
                correction = -1;
            else
                correction = -2;
            // Adds the days of all earlier years (365 each, plus the leap days counted by the
            // 4/100/400 terms). It then adds the days of earlier months through floor((367m -
            // 362)/12), which assumes a 30-day February; the correction removes 2 days after
            // February in a common year and 1 in a leap year. Example, 1 March 2000: 729635 + 484
            // + 61 - 1 + 1 = 730180.
            return (((((((Epoch - 1.0) + (365.0 * (a.Year - 1.0))) + (Math.Floor((a.Year - 1.0) / 4.0) - Math.Floor((a.Year - 1.0) / 100.0))) + Math.Floor((a.Year - 1.0) / 400.0)) + Math.Floor(0.08333333333333333 * ((367.0 * a.Month) - 362.0))) +
                correction) + a.Day);
        }

        internal override double GetJulianDayNumberFrom(double a)
        {
            return GetJulianDayNumberFrom(new Date(a, 1.0, 1.0, null, null,null));
        }

        internal override double GetLastDayOfYear(double a)
        {
            // 0x1f is 31, so this is the day number of 31 December of year a.
            return GetJulianDayNumberFrom(new Date(a, 12.0, 0x1f, null, null,null));
        }

        internal override Tuple<double, double> GetYearBounds(double a)
        {
            return new Tuple<double, double>(GetJulianDayNumberFrom(a), GetLastDayOfYear(a));
        }

        internal override double GetYearFromJulianDayNumber(double a)
        {
            // Splits the day offset into 400-year cycles of 146097 days, 100-year cycles of 36524,
            // 4-year cycles of 1461 and single years of 365, which together count the completed
            // years. Example, day 730120 (1 January 2000) gives counts of 4, 3, 24 and 3, so 1999
            // years are completed and the year is 2000.
            double days = a - Epoch;
            double cycles400 = Math.Floor(days / 146097.0);
            double rest400 = MathExtensions.Modulo(days, 146097.0);
            double cycles100 = Math.Floor(rest400 / 36524.0);
            double rest100 = MathExtensions.Modulo(rest400, 36524.0);
            double cycles4 = Math.Floor(rest100 / 1461.0);
            double years = Math.Floor(MathExtensions.Modulo(rest100, 1461.0) / 365.0);
            double year = (((400.0 * cycles400) + (100.0 * cycles100)) + (4.0 * cycles4)) + years;
            // A count of 4 in either place occurs only on the last day of a 400-year or 4-year
            // cycle. That day is the 366th day of a leap year and still belongs to the counted
            // year, so 1 is not added.
            if (cycles100 == 4.0 || years == 4.0)
                return year;
            return year + 1.0;
        }

        internal override Date GetDateFromJulianDayNumber(double a)
        {
            double year = GetYearFromJulianDayNumber(a);
            double priorDays = a - GetJulianDayNumberFrom(year);
            // Mirrors the forward formula: days before March need no adjustment, and later days
            // are shifted as if February had 30 days (+1 in a leap year, +2 in a common year).
            int correction = 2;
            if (a < GetJulianDayNumberFrom(new Date(year, 3.0, 1.0, null, null, null)))
                correction = 0;
            else if (IsLeapYear(year))
                correction = 1;
            // 0.0027247956403269754 is 1/367 and inverts the month term. Example, day 730180: year
            // 2000, priorDays 60 and correction 1 give (12*61 + 373)/367 = 3.01, so the month is
            // March and the day is 1.
            double month = Math.Floor(0.0027247956403269754 * ((12.0 * (priorDays + correction)) + 373.0));
            double day = 1.0 + a - GetJulianDayNumberFrom(new Date(year, month, 1.0, null, null, null));
            return new Date(year, month, day, null, null,null);
        }

        internal override void LoadLocalization(CultureInfo a)
        {
            // A null culture, or one with the same name as the current culture, leaves the loaded
            // names unchanged.
            if (a == null)
                return;

            CultureInfo current = CurrentCulture;
            if (a.Name == (current == null ? null : current.Name))
                return;

            CurrentCulture = a;

            CalendarLocalizationData data;
            // If the culture's optional calendars include no localized Gregorian calendar, the
            // default month and day name arrays are reused as they are, and only the era names are
            // looked up.
            if (a.OptionalCalendars.FirstOrDefault(cal => cal is GregorianCalendar && ((GregorianCalendar)cal).CalendarType == GregorianCalendarTypes.Localized) == null)
            {
                data = new CalendarLocalizationData();
                data.MMMMonthNames = defaultLocalizationData.MMMMonthNames;
                data.MMMMMonthNames = defaultLocalizationData.MMMMMonthNames;
                data.ShortDayOfWeekNames = defaultLocalizationData.ShortDayOfWeekNames;
                data.DayOfWeekNames = defaultLocalizationData.DayOfWeekNames;
                data.EraNames = new string[] { LocalizationManager.GetStringWithFallBack(ProtectedString(21672)), LocalizationManager.GetStringWithFallBack(ProtectedString(21680)) };
                data.EraNamesAlt = new string[] { LocalizationManager.GetStringWithFallBack(ProtectedString(17494)), LocalizationManager.GetStringWithFallBack(ProtectedString(17504)) };
                localizationData = data;
                return;
            }

            data = new CalendarLocalizationData();
            // One slot larger than the month count, so each name sits at its month number and
            // index 0 stays null.
            data.MMMMonthNames = new string[NamedMonthsInYear + 1];
            data.MMMMMonthNames = new string[NamedMonthsInYear + 1];
            data.ShortDayOfWeekNames = new string[DaysInCalendarWeek];
            data.DayOfWeekNames = new string[DaysInCalendarWeek];
            data.EraNames = new string[] { LocalizationManager.GetStringWithFallBack(ProtectedString(21672)), LocalizationManager.GetStringWithFallBack(ProtectedString(21680)) };
            data.EraNamesAlt = new string[] { LocalizationManager.GetStringWithFallBack(ProtectedString(17494)), LocalizationManager.GetStringWithFallBack(ProtectedString(17504)) };
            // Assigned before filling, so the copies below write into this same object.
            localizationData = data;

            // A fresh culture with its calendar set to Gregorian supplies month names for that
            // calendar. Blank entries are dropped, which removes the empty 13th entry .NET gives
            // for 12-month calendars, and NamedMonthsInYear names are then copied to index 1
            // onward.
            CultureInfo info = new CultureInfo(a.Name);
            info.DateTimeFormat.Calendar = new GregorianCalendar();

            (from m in info.DateTimeFormat.AbbreviatedMonthNames
             where !string.IsNullOrWhiteSpace(m)
             select m).ToList<string>().CopyTo(0, localizationData.MMMMonthNames, 1, NamedMonthsInYear);
            (from m in info.DateTimeFormat.MonthNames
             where !string.IsNullOrWhiteSpace(m)
             select m).ToList<string>().CopyTo(0, localizationData.MMMMMonthNames, 1, NamedMonthsInYear);
            // The day name arrays are replaced outright by the filtered culture names, in .NET
            // order starting with Sunday.
            localizationData.ShortDayOfWeekNames = (from d in info.DateTimeFormat.AbbreviatedDayNames
                                                    where !string.IsNullOrWhiteSpace(d)
                                                    select d).ToArray<string>();
            localizationData.DayOfWeekNames = (from d in info.DateTimeFormat.DayNames
                                               where !string.IsNullOrWhiteSpace(d)
                                               select d).ToArray<string>();
        }

        internal override string GetYearString(Date a, int b, string c)
        {
            // A b of 1 hands formatting entirely to the base.
            if (b == 1)
            {
                return base.GetYearString(a, b, c);
            }

            bool hasDay = a.Day > 0.0;
            bool hasMonth = a.Month > 0.0;
            int month = hasMonth ? (int)a.Month : 0;
            int day = hasDay ? (int)a.Day : 0;
            // Day of year from the common-year table: a full date adds its day, a month alone
            // counts only the days before it, and no month gives 0. Example, 10 February: 31 + 10
            // = 41.
            int dayOfYear = daysBeforeMonth[month] + ((hasMonth && hasDay) ? day : 0);

            // For a common year, a limit of 60 is lowered to 59.
            if (b == 60 && !IsLeapYear(a.Year))
            {
                b--;
            }

            // Dates whose known position falls before day b are formatted with both the previous
            // year and the last two digits of the year. For example, b = 84 with 10 February and a
            // UI year of 1700 passes 1699 and 0 to the format.
            if (dayOfYear > 0 && dayOfYear < b)
            {
                UIDate uiDate = GetUIDateFromDate(a);
                int year = (int)uiDate.Year;
                return string.Format(ProtectedString(39836), year - 1, year % 100).Trim();
            }

            return base.GetYearString(a, b, c);
        }

        private static string ProtectedString(int id)
        {
            // Returns the string the helper call gives for the numeric id.
            return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
        }
    }
}

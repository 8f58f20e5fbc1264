/*
 * Converts between day numbers and Hebrew-calendar dates, and supplies month, weekday and era
 * names for displaying them. Year starts come from GetMolad through GetElapsedDays and
 * GetYearLengthCorrection. Year lengths, month lengths and date-to-day-number conversion all build
 * on those year starts, and GetDateFromJulianDayNumber reverses them by searching. Stored dates
 * number their months so that month 7 opens the year; NewDate, GetDateFromDateTimeParams and
 * GetUIDateFromDate shift between that numbering and positions counted from the year's first
 * month. Name sets live in static fields, and LoadLocalization swaps the current set when the
 * culture changes.
 */
using System;
using System.Linq;
using System.Globalization;
using Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Most arithmetic uses double so that values can pass straight into the MathExtensions search
    /// and summation helpers; the int overrides wrap the double logic.
    /// </summary>
    internal class HebrewCalendarCalculator : CalendarBase
    {
        /// <summary>
        /// Built once in the static constructor and returned as-is by GetData, so every instance
        /// shares the same object.
        /// </summary>
        private static readonly CalendarData calendarData;

        private static CalendarLocalizationData defaultLocalization;

        /// <summary>
        /// Returned by GetAlternateLocalizationData regardless of culture; LoadLocalization never
        /// replaces it.
        /// </summary>
        private static readonly CalendarLocalizationData nativeLocalization;

        /// <summary>
        /// Static and shared by all instances; starts as the default names and is replaced on each
        /// culture change that LoadLocalization accepts.
        /// </summary>
        private static CalendarLocalizationData currentLocalization;

        static HebrewCalendarCalculator()
        {
            calendarData = new CalendarData
            {
                Abbreviation = GetText(40212),
                Epoch = -1373427,
                FirstMonthOfYear = 7,
                FirstDayOfWeek = 0,
                DaysInCalendarWeek = 7,
                MonthsInCalendarYear = 12,
                MonthsInCalendarLeapYear = 13,
                NamedMonthsInYear = 13
            };

            var defaultNames = new CalendarLocalizationData();
            defaultNames.DayOfWeekNames = new string[] { GetText(40220),
    GetText(40242),
    GetText(40260),
    GetText(40282),
    GetText(40304),
    GetText(40326),
    GetText(40346) };
            defaultNames.ShortDayOfWeekNames = new string[] { GetText(40364),
    GetText(40380),
    GetText(40396),
    GetText(40412),
    GetText(40428),
    GetText(40444),
    GetText(40460) };
            // Slot 0 is empty so that a month number from 1 to 13 can index the array directly.
            defaultNames.MMMMMonthNames = new string[] { string.Empty,
    GetText(40470),
    GetText(40482),
    GetText(40496),
    GetText(40508),
    GetText(40518),
    GetText(40528),
    GetText(40538),
    GetText(40554),
    GetText(40566),
    GetText(40578),
    GetText(40592),
    GetText(40604),
    GetText(40612) };
            defaultNames.MMMMonthNames = new string[] { string.Empty,
    GetText(40470),
    GetText(40624),
    GetText(40496),
    GetText(40508),
    GetText(40518),
    GetText(40528),
    GetText(40636),
    GetText(40554),
    GetText(40566),
    GetText(40652),
    GetText(40592),
    GetText(40604),
    GetText(40612) };
            defaultNames.EraNames = new string[] { GetText(40664), GetText(40676) };
            defaultLocalization = defaultNames;

            var nativeNames = new CalendarLocalizationData();
            nativeNames.DayOfWeekNames = new string[] { GetText(40684),
    GetText(40708),
    GetText(40730),
    GetText(40756),
    GetText(40780),
    GetText(40808),
    GetText(40832) };
            // The short weekday names reuse the same text ids as the full names, so both arrays
            // hold identical strings.
            nativeNames.ShortDayOfWeekNames = new string[] { GetText(40684),
    GetText(40708),
    GetText(40730),
    GetText(40756),
    GetText(40780),
    GetText(40808),
    GetText(40832) };
            nativeNames.MMMMMonthNames = new string[] { string.Empty,
    GetText(40858),
    GetText(40874),
    GetText(40898),
    GetText(40914),
    GetText(40928),
    GetText(40942),
    GetText(40954),
    GetText(40972),
    GetText(40986),
    GetText(41000),
    GetText(41014),
    GetText(41030),
    GetText(41038) };
            nativeNames.MMMMonthNames = new string[] { string.Empty,
    GetText(40858),
    GetText(40874),
    GetText(40898),
    GetText(40914),
    GetText(40928),
    GetText(40942),
    GetText(40954),
    GetText(40972),
    GetText(40986),
    GetText(41000),
    GetText(41014),
    GetText(41030),
    GetText(41038) };
            nativeNames.EraNames = new string[] { GetText(40664), GetText(40676) };
            nativeLocalization = nativeNames;

            currentLocalization = defaultLocalization;
        }

        /// <summary>
        /// Every display string, including format patterns compared in GetMonthOfYearString, is
        /// fetched through this lookup by numeric id.
        /// </summary>
        private static string GetText(int id)
        {
            return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
        }

        internal override CalendarData GetData()
        {
            return calendarData;
        }

        internal override CalendarLocalizationData GetLocalizationData()
        {
            return currentLocalization;
        }

        internal override CalendarLocalizationData GetAlternateLocalizationData()
        {
            return nativeLocalization;
        }

        /// <summary>
        /// A year counts as complete when it has the longer of the two possible lengths in its kind
        /// (355 common, 385 leap).
        /// </summary>
        private bool IsCompleteYear(double year)
        {
            var days = GetDaysInYear(year);
            return days == 355.0d || days == 385.0d;
        }

        /// <summary>
        /// A year counts as deficient when it has the shorter length in its kind (353 common, 383
        /// leap); any other length is regular.
        /// </summary>
        private bool IsDeficientYear(double year)
        {
            var days = GetDaysInYear(year);
            return days == 353.0d || days == 383.0d;
        }

        internal double GetMonthsInYear(double year)
        {
            return IsLeapYear(year) ? 13.0d : 12.0d;
        }

        /// <summary>
        /// Months 1 to 6 come after month 7 in the same year, so their cycle position is reckoned
        /// from the following year's term; 235 months per 19 years gives the number of months
        /// elapsed before month 7 of cycleYear.
        /// </summary>
        private double GetMolad(double month, double year)
        {
            var cycleYear = month < 7.0d ? year + 1.0d : year;
            var monthsBase = (235.0d * cycleYear) - 234.0d;
            var factor = 1.0d / 19.0d;
            var scaled = factor * monthsBase;
            // Month 7 itself adds nothing, and later months add their distance from it, so the
            // result is the molad of the requested month.
            var monthsElapsed = month - 7.0d + Math.Floor(scaled);
            return Epoch - 0.033796296296296297d + (monthsElapsed * 29.53059413580247d);
        }

        private double GetElapsedDays(double year)
        {
            // Rounds the molad of month 7 to a whole day count after the epoch.
            double days = Math.Floor(GetMolad(7.0d, year) - Epoch + 0.5d);
            // When three times the next day count falls in residues 0 to 2 of 7, the year start is
            // pushed one day later.
            if (MathExtensions.Modulo(3.0d * (days + 1.0d), 7.0d) < 3.0d)
            {
                days += 1.0d;
            }
            return days;
        }

        /// <summary>
        /// Adds days to the year start so that neighbouring years do not get lengths outside the
        /// allowed sets: 2 days when the following year would otherwise last 356 days, 1 day when
        /// the previous year would last 382.
        /// </summary>
        private double GetYearLengthCorrection(double year)
        {
            double previous = GetElapsedDays(year - 1.0d);
            double current = GetElapsedDays(year);
            if (GetElapsedDays(year + 1.0d) - current == 356.0d)
            {
                return 2.0d;
            }
            if (current - previous == 382.0d)
            {
                return 1.0d;
            }
            return 0.0d;
        }

        private double GetDaysInMonth(double year, double month)
        {
            // Months 2, 4, 6, 10 and 13 always have 29 days; 12 has 29 only in a common year, 8
            // has 30 only in a complete year, and 9 has 29 only in a deficient year.
            if (month == 2.0d || month == 4.0d || month == 6.0d || month == 10.0d || month == 13.0d)
            {
                return 29.0d;
            }
            if (month == 12.0d && !IsLeapYear(year))
            {
                return 29.0d;
            }
            if (month == 8.0d && !IsCompleteYear(year))
            {
                return 29.0d;
            }
            if (month == 9.0d && IsDeficientYear(year))
            {
                return 29.0d;
            }
            return 30.0d;
        }

        /// <summary>
        /// Each call evaluates two year starts, and each year start calls GetElapsedDays three
        /// times, so the month-length checks for months 8 and 9 are comparatively costly.
        /// </summary>
        private double GetDaysInYear(double year)
        {
            return GetJulianDayNumberFrom(year + 1.0d) - GetJulianDayNumberFrom(year);
        }

        /// <summary>
        /// The 19-year leap rule: for year 5784, 7 × 5784 + 1 = 40489, which is an exact multiple
        /// of 19, and 0 &lt; 7 makes it a leap year.
        /// </summary>
        internal override bool IsLeapYear(double year)
        {
            return MathExtensions.Modulo(7.0d * year + 1.0d, 19.0d) < 7.0d;
        }

        internal override int GetMonthsInYear(int year)
        {
            return IsLeapYear(year) ? MonthsInCalendarLeapYear : MonthsInCalendarYear;
        }

        /// <summary>
        /// Measures a month as the gap between its first day and the next month's first day.
        /// </summary>
        internal override int GetDaysInMonth(int year, int month, bool flag)
        {
            int nextMonth = month + 1;
            int nextYear = year;
            // Month 6 closes the year, so the month after it is month 7 of the next year.
            if (month == 6)
            {
                nextYear++;
            }
            // After the final month (12, or 13 in a leap year) the numbering wraps to month 1
            // within the same year.
            if (nextMonth > GetMonthsInYear(year))
            {
                nextMonth = 1;
            }
            return (int)GetDaysBetween(new Date(year, month, 1.0d), new Date(nextYear, nextMonth, 1.0d));
        }

        internal override double GetJulianDayNumberFrom(double year)
        {
            // The day number of the first day of month 7, which opens the year.
            return Epoch + GetElapsedDays(year) + GetYearLengthCorrection(year);
        }

        internal override double GetJulianDayNumberFrom(Date date)
        {
            double year = date.Year;
            double month = date.Month;
            double days = 0.0d;
            // Months 1 to 6 lie after the whole run from month 7 to the last month, so that run
            // and the earlier months from 1 are both added.
            if (month < 7.0d)
            {
                days += MathExtensions.Summation(7.0d, m => m <= GetMonthsInYear(year), m => GetDaysInMonth(year, m));
                days += MathExtensions.Summation(1.0d, m => m < month, m => GetDaysInMonth(year, m));
            }
            else
            {
                // From month 7 onward only the months between 7 and the target month come before
                // it.
                days += MathExtensions.Summation(7.0d, m => m < month, m => GetDaysInMonth(year, m));
            }
            // Day 1 adds nothing, so the first day of month 7 maps to the year start itself.
            return GetJulianDayNumberFrom(date.Year) + date.Day - 1.0d + days;
        }

        internal override Date GetDateFromJulianDayNumber(double fixedDate)
        {
            // Produces a rough year estimate; the search below begins one year under it so that a
            // slight overestimate still finds the correct year.
            double approximateYear = Math.Floor(0.0027378746075333634d * (fixedDate - Epoch)) + 1.0d;
            double year = MathExtensions.Max(approximateYear - 1.0d, y => GetJulianDayNumberFrom(y) <= fixedDate);
            // A day before the first day of month 1 falls in the months 7 and later that open the
            // year, so the month search starts at 7; otherwise it starts at 1.
            double firstMonth = fixedDate < GetJulianDayNumberFrom(new Date(year, 1.0d, 1.0d)) ? 7.0d : 1.0d;
            // Picks the first month whose last day is on or after the target day.
            double month = MathExtensions.Min(firstMonth, m => fixedDate <= GetJulianDayNumberFrom(new Date(year, m, GetDaysInMonth(year, m))));
            double day = fixedDate - GetJulianDayNumberFrom(new Date(year, month, 1.0d)) + 1.0d;
            return new Date(year, month, day);
        }

        internal override Date NewDate(int year, int month)
        {
            // Turns a position counted from the year's first month into a stored month number:
            // position 1 becomes 1 + 7 − 1 = 7.
            return new Date(year, MathExtensions.Modulo_Ruby(month + FirstMonthOfYear - 1, IsLeapYear(year) ? MonthsInCalendarLeapYear : MonthsInCalendarYear), 1.0d);
        }

        internal override int GetMonthFromDate(Date date)
        {
            // The divisor is 13 only for months before 7 in a leap year; all other dates use 12.
            var month = MathExtensions.Modulo_Ruby(date.Month + FirstMonthOfYear - 1.0d, date.Month < FirstMonthOfYear && IsLeapYear(date.Year) ? MonthsInCalendarLeapYear : MonthsInCalendarYear);
            return (int)(month);
        }

        internal override Date GetDateFromDateTimeParams(double? year, double month, double? day, int era, bool isLeapMonth, bool isLeapDay)
        {
            // A missing year or day, or a month of zero or below, yields the default Date rather
            // than a partial one.
            if (year == null || day == null || month <= 0.0d)
            {
                return default(Date);
            }
            var date = new Date(year.Value, month, day.Value, era, isLeapMonth, isLeapDay);
            // Era 0 counts years backwards: the entered year y becomes 1 − y, so 5 becomes −4.
            if (era == 0)
            {
                date.Year *= -1.0d;
                date.Year++;
            }
            date.Month = MathExtensions.Modulo_Ruby(date.Month + FirstMonthOfYear - 1.0d, MonthsInCalendarLeapYear);
            return date;
        }

        internal override UIDate GetUIDateFromDate(Date date)
        {
            double year = date.Year;
            // Reverses the era mapping: a stored year y of 0 or below is shown as 1 − y, so −4
            // becomes 5 and 0 becomes 1.
            if (year <= 0.0d)
            {
                year--;
                year *= -1.0d;
            }
            double month = MathExtensions.Modulo_Ruby(date.Month + FirstMonthOfYear, MonthsInCalendarLeapYear);
            return new UIDate(year, month, date.Day, date.Era, date.IsLeapMonth, date.IsLeapDay);
        }

        internal override void LoadLocalization(CultureInfo culture)
        {
            // A null culture leaves the current names unchanged.
            if (culture == null)
            {
                return;
            }
            CultureInfo currentCulture = CurrentCulture;
            // Reloading is skipped when the culture name matches CurrentCulture, so repeated calls
            // from GetMonthOfYearString stay cheap.
            if (culture.Name == (currentCulture == null ? null : currentCulture.Name))
            {
                return;
            }
            CurrentCulture = culture;
            // Cultures without a Hebrew calendar option get a fresh object whose arrays are the
            // same instances as the default ones.
            if (culture.OptionalCalendars.FirstOrDefault(calendar => calendar is HebrewCalendar) == null)
            {
                currentLocalization = new CalendarLocalizationData
                {
                    MMMMonthNames = defaultLocalization.MMMMonthNames,
                    MMMMMonthNames = defaultLocalization.MMMMMonthNames,
                    ShortDayOfWeekNames = defaultLocalization.ShortDayOfWeekNames,
                    DayOfWeekNames = defaultLocalization.DayOfWeekNames,
                    EraNames = defaultLocalization.EraNames
                };
                return;
            }
            currentLocalization = new CalendarLocalizationData
            {
                MMMMonthNames = new string[NamedMonthsInYear + 1],
                MMMMMonthNames = new string[NamedMonthsInYear + 1],
                ShortDayOfWeekNames = new string[DaysInCalendarWeek],
                DayOfWeekNames = new string[DaysInCalendarWeek],
                EraNames = defaultLocalization.EraNames
            };
            // A separate CultureInfo is built so that switching its calendar to HebrewCalendar
            // leaves the caller's culture unchanged.
            CultureInfo hebrewCulture = new CultureInfo(culture.Name);
            hebrewCulture.DateTimeFormat.Calendar = new HebrewCalendar();
            // Blank entries are removed before copying the 13 names into slots 1 to 13, leaving
            // slot 0 null; List.CopyTo throws if fewer than 13 non-blank names remain.
            hebrewCulture.DateTimeFormat.AbbreviatedMonthNames.Where(name => !string.IsNullOrWhiteSpace(name)).ToList().CopyTo(0, currentLocalization.MMMMonthNames, 1, NamedMonthsInYear);
            hebrewCulture.DateTimeFormat.MonthNames.Where(name => !string.IsNullOrWhiteSpace(name)).ToList().CopyTo(0, currentLocalization.MMMMMonthNames, 1, NamedMonthsInYear);
            // These arrays replace the ones sized in the initializer, so their length is just the
            // number of non-blank names.
            currentLocalization.ShortDayOfWeekNames = hebrewCulture.DateTimeFormat.AbbreviatedDayNames.Where(name => !string.IsNullOrWhiteSpace(name)).ToArray();
            currentLocalization.DayOfWeekNames = hebrewCulture.DateTimeFormat.DayNames.Where(name => !string.IsNullOrWhiteSpace(name)).ToArray();
        }

        internal override string GetEraNameFromDate(Date date, DateFormatter.TextOption option)
        {
            UIDate uIDate = GetUIDateFromDate(date);
            var key = uIDate.Era;
            // The era from GetUIDateFromDate is used directly as an index into the two-entry
            // EraNames array.
            return GetLocalizationData().EraNames[key];
        }

        internal override string GetMonthOfYearString(Date date, string format, DateFormatter.TextOption option)
        {
            UIDate uIDate = GetUIDateFromDate(date);
            // Month 6 of a leap year gets one of two fixed texts and never loads the culture's
            // names.
            if (uIDate.Month == 6.0d && IsLeapYear(date.Year))
            {
                return option == DateFormatter.TextOption.Localized ? GetText(40180) : GetText(40196);
            }
            // Loads the names for the current UI culture first, so GetLocalizationData reflects it
            // on the next line.
            LoadLocalization(LocalizationManager.CurrentUICulture);
            // Any of the three format patterns selects the abbreviated names; every other format
            // selects the full ones.
            bool abbreviated = format == GetText(18682) || format == GetText(18688) || format == GetText(18696);
            // The Localized option uses the culture-dependent names, and any other option uses the
            // fixed native names.
            CalendarLocalizationData names = option == DateFormatter.TextOption.Localized ? GetLocalizationData() : GetAlternateLocalizationData();
            return abbreviated ? names.MMMMonthNames[(int)uIDate.Month] : names.MMMMMonthNames[(int)uIDate.Month];
        }

        internal override double MonthToDouble(Date date)
        {
            // Month 13 returns 6.5 so that it sorts between positions 6 and 7. Every other month
            // is shifted by FirstMonthOfYear and wrapped at 12.
            if (date.Month != 13.0d)
            {
                return MathExtensions.Modulo_Ruby(date.Month + FirstMonthOfYear - 1.0d, 12.0d);
            }
            return 6.5d;
        }

        internal override double GetJulianDayNumberInYear(double fixedDate, double year)
        {
            Date date = GetDateFromJulianDayNumber(fixedDate);
            // This uses the target year's month count, so a day in month 13 of a leap year maps to
            // month 12 of a common year.
            double lastMonth = GetMonthsInYear(year);
            // Only a date in the last month of its own year is placed into the last month of the
            // given year with the same day; other dates go to the base handling.
            if (date.Month != GetMonthsInYear(date.Year))
            {
                return base.GetJulianDayNumberInYear(fixedDate, year);
            }
            return GetJulianDayNumberFrom(new Date(year, lastMonth, date.Day));
        }
    }
}

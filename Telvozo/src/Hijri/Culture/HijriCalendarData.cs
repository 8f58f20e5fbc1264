/*
 * Supplies an arithmetic Islamic calendar to the CalendarConverter base: day-number conversion in
 * both directions, leap-year and month-length rules, and the name tables used for display. A
 * static constructor builds one settings object and two name sets once; the default set is active
 * at start and is what GetMonthNames returns until OnCultureChanged replaces it. FromJulianDay
 * inverts ToJulianDay, and GetDaysInMonth2 passes first-of-month dates to GetDayDifference.
 * Because _currentNames is static, a culture change made through any instance changes the names
 * every instance reports.
 */
using System.Globalization;
using System.Linq;
using CalendarConversion2;
using CalendarText;
using Telvozo.MyFamilyTree;
using fw;
using Localization3;
using Numerics;

namespace Hijri.Culture
{
    /// <summary>
    /// Represents the Islamic Hijri calendar as alternate calendar for dates.
    /// </summary>
    internal class HijriCalendarData : CalendarConverter
    {
        /// <summary>
        /// Built once in the static constructor and returned as-is by GetSettings, so every
        /// instance shares the same settings object.
        /// </summary>
        private static readonly CalendarSettings    _CALENDAR_SETTINGS;
        private static readonly CalendarNames       _CALENDAR_DEFAULT_NAMES;
        private static readonly CalendarNames       _CALENDAR_HIJRI_NAMES;

        /// <summary>
        /// Names returned by GetMonthNames. It starts as the default set and is replaced by a new
        /// CalendarNames on each culture change that gets past the early returns in
        /// OnCultureChanged.
        /// </summary>
        private static CalendarNames    _currentNames;

        /// <summary>
        /// Initializes a new instance of the <see cref="HijriCalendarData"/> class.
        /// </summary>
        public HijriCalendarData()
        {
            // Intentionally empty
        }

        /// <summary>
        /// Runs once before the type is first used and fills all readonly fields before
        /// _currentNames is pointed at the finished default set.
        /// </summary>
        static HijriCalendarData()
        {
            CalendarSettings    settings;
            CalendarNames       names;

            settings = new CalendarSettings();
            settings.Abbreviation = StringTable.cwao(177878);
            settings.aflw(227015);
            settings.afly(1);
            settings.afma(0);
            settings.afmc(7);
            settings.afme(12);
            settings.afmg(12);
            settings.afmi(12);
            _CALENDAR_SETTINGS = settings;

            names = new CalendarNames();

            names.SetMonthNames(new string[]
            {
                StringTable.cwao(177886),
                StringTable.cwao(177900),
                StringTable.cwao(177918),
                StringTable.cwao(177938),
                StringTable.cwao(177958),
                StringTable.cwao(177974),
                StringTable.cwao(177990),
            });

            names.SetMonthNamesGenitive(new string[]
            {
                StringTable.cwao(177886),
                StringTable.cwao(177900),
                StringTable.cwao(177918),
                StringTable.cwao(177938),
                StringTable.cwao(177958),
                StringTable.cwao(177974),
                StringTable.cwao(177990),
            });

            // Month lists hold 13 slots with string.Empty at index 0, so the name for month m sits
            // at index m; the short and long lists use the same string ids.
            names.SetShortMonthNamesList(new string[]
            {
                string.Empty,
                StringTable.cwao(178004),
                StringTable.cwao(178028),
                StringTable.cwao(178042),
                StringTable.cwao(178072),
                StringTable.cwao(178100),
                StringTable.cwao(178130),
                StringTable.cwao(178162),
                StringTable.cwao(178176),
                StringTable.cwao(178192),
                StringTable.cwao(178210),
                StringTable.cwao(178226),
                StringTable.cwao(178250),
            });

            names.SetLongMonthNamesList(new string[]
            {
                string.Empty,
                StringTable.cwao(178004),
                StringTable.cwao(178028),
                StringTable.cwao(178042),
                StringTable.cwao(178072),
                StringTable.cwao(178100),
                StringTable.cwao(178130),
                StringTable.cwao(178162),
                StringTable.cwao(178176),
                StringTable.cwao(178192),
                StringTable.cwao(178210),
                StringTable.cwao(178226),
                StringTable.cwao(178250),
            });

            names.SetDayNamesShort(new string[]
            {
                StringTable.cwao(178274),
                StringTable.cwao(178286),
            });

            // Stored before the local is reused for the second set, so the Hijri set is built in a
            // separate object.
            _CALENDAR_DEFAULT_NAMES = names;

            names = new CalendarNames();

            names.SetMonthNames(new string[]
            {
                StringTable.cwao(178294),
                StringTable.cwao(178312),
                StringTable.cwao(178336),
                StringTable.cwao(178366),
                StringTable.cwao(178390),
                StringTable.cwao(178412),
                StringTable.cwao(178434),
            });

            names.SetMonthNamesGenitive(new string[]
            {
                StringTable.cwao(178294),
                StringTable.cwao(178312),
                StringTable.cwao(178336),
                StringTable.cwao(178366),
                StringTable.cwao(178390),
                StringTable.cwao(178412),
                StringTable.cwao(178434),
            });

            names.SetShortMonthNamesList(new string[]
            {
                string.Empty,
                StringTable.cwao(178452),
                StringTable.cwao(178472),
                StringTable.cwao(178486),
                StringTable.cwao(178502),
                StringTable.cwao(178520),
                StringTable.cwao(178540),
                StringTable.cwao(178562),
                StringTable.cwao(178576),
                StringTable.cwao(178594),
                StringTable.cwao(178612),
                StringTable.cwao(178630),
                StringTable.cwao(178658),
            });

            names.SetLongMonthNamesList(new string[]
            {
                string.Empty,
                StringTable.cwao(178452),
                StringTable.cwao(178472),
                StringTable.cwao(178486),
                StringTable.cwao(178502),
                StringTable.cwao(178520),
                StringTable.cwao(178540),
                StringTable.cwao(178562),
                StringTable.cwao(178576),
                StringTable.cwao(178594),
                StringTable.cwao(178612),
                StringTable.cwao(178630),
                StringTable.cwao(178658),
            });

            names.SetDayNamesShort(new string[]
            {
                StringTable.cwao(178686),
                StringTable.cwao(178694),
            });

            _CALENDAR_HIJRI_NAMES = names;

            // The default set stays active until OnCultureChanged accepts a new culture.
            _currentNames = _CALENDAR_DEFAULT_NAMES;
        }

        /// <summary>
        /// Gets the settings of the calendar.
        /// </summary>
        /// <returns>Calendar settings.</returns>
        internal override CalendarSettings GetSettings()
        {
            return (_CALENDAR_SETTINGS);
        }

        /// <summary>
        /// Gets the names currently used for displaying the calendar.
        /// </summary>
        /// <returns>Current names.</returns>
        internal override CalendarNames GetMonthNames()
        {
            return (_currentNames);
        }

        /// <summary>
        /// Gets the Hijri names of the calendar.
        /// </summary>
        /// <returns>Hijri names.</returns>
        internal override CalendarNames GetEraNames()
        {
            return (_CALENDAR_HIJRI_NAMES);
        }

        /// <summary>
        /// Determines whether the given year is a leap year.
        /// </summary>
        /// <param name="year">Year to check.</param>
        /// <returns>True for a leap year.</returns>
        internal override bool IsLeapYear(int year)
        {
            // Year 2 gives 14 + 22 = 36, which is 6 mod 30, so it is a leap year; year 1 gives 25
            // and is not. Since 11 and 30 share no factor, any 30 consecutive years hit every
            // residue once, giving 11 leap years per 30.
            return (MathHelper.Modulo(14 + (11 * year), 30d) < 11d);
        }

        /// <summary>
        /// Gets the number of months in the given year.
        /// </summary>
        /// <param name="year">Year to check.</param>
        /// <returns>Number of months.</returns>
        internal override int CountMonthsInYear(int year)
        {
            // The count from GetEraCount decides where GetDaysInMonth2 wraps into the next year.
            return (GetEraCount());
        }

        /// <summary>
        /// Gets the number of days in the given month.
        /// </summary>
        /// <param name="year">Year of the month.</param>
        /// <param name="month">Month to check.</param>
        /// <param name="flag">Not used.</param>
        /// <returns>Number of days.</returns>
        internal override int GetDaysInMonth2(int year, int month, bool flag)
        {
            int     nextYear;
            int     nextMonth;

            nextYear = year;
            nextMonth = month + 1;

            // At or past the last month, the end point rolls to month 1 of the following year;
            // with a count of 12, month 12 of year 5 is measured against year 6, month 1.
            if (month >= CountMonthsInYear(year))
            {
                nextMonth = 1;
                nextYear++;
            }

            // The length is the gap between two first-of-month dates, truncated to int.
            return ((int)GetDayDifference(new CalendarDate(year, month, 1, null, null, null), new CalendarDate(nextYear, nextMonth, 1, null, null, null)));
        }

        /// <summary>
        /// Gets the fixed number of days of the given month.
        /// </summary>
        /// <param name="month">Month to check.</param>
        /// <returns>Number of days, 0 for an unknown month.</returns>
        internal override int GetLeapMonthOffset(int month)
        {
            // Odd months get 30 days and even months 29, except month 12, which returns 30; any
            // other month number yields 0.
            switch (month)
            {
                case 1:
                    return (30);
                case 2:
                    return (29);
                case 3:
                    return (30);
                case 4:
                    return (29);
                case 5:
                    return (30);
                case 6:
                    return (29);
                case 7:
                    return (30);
                case 8:
                    return (29);
                case 9:
                    return (30);
                case 10:
                    return (29);
                case 11:
                    return (30);
                case 12:
                    return (30);
                default:
                    return (0);
            }
        }

        /// <summary>
        /// Converts calendar date to calculated date.
        /// </summary>
        /// <param name="date">Date to convert.</param>
        /// <returns>Converted date.</returns>
        internal override double ToJulianDay(CalendarDate date)
        {
            // Year 1, month 1, day 1 gives 0 + 0 + 0 + 0 + 1, so it maps to GetMinimumYear().
            // 29*(M-1) + floor(M/2) counts 30 days before month 2 and 59 before month 3, matching
            // alternating 30/29 months. The floor term adds a day after each leap year: year 3
            // starts 708 + 1 = 709 days in, so leap year 2 has 355 days.
            return (GetMinimumYear() - 1 + ((date.Year - 1) * 354) + MathHelper.FloorValue((3 + (11 * date.Year)) / 30d)
                + (29 * (date.Month - 1)) + MathHelper.FloorValue(date.Month / 2d) + date.Day);
        }

        /// <summary>
        /// Converts calculated date to calendar date.
        /// </summary>
        /// <param name="calculatedDate">Date to convert.</param>
        /// <returns>Date as <see cref="CalendarDate"/></returns>
        internal override CalendarDate FromJulianDay(double calculatedDate)
        {
            int         year;
            double      partialYear;
            int         month;
            int         day;

            // 10631 is 30 * 354 + 11, the day count of a 30-year cycle under IsLeapYear. For the
            // first day, 10646 / 10631 floors to year 1.
            year = (int)MathHelper.FloorValue(((30d * (calculatedDate - GetMinimumYear())) + 10646d) / 10631d);

            // Days elapsed since the first day of the found year, starting at 0.
            partialYear = calculatedDate - ToJulianDay(new CalendarDate(year, 1, 1, null, null, null));

            // The offsets of 29 and 30 (last day of month 1 and first day of month 2) give 649 /
            // 325 = 1.99 and 660 / 325 = 2.03, so they land in months 1 and 2. The last day of a
            // leap year, 354, gives 12.99 and stays in month 12.
            month = (int)MathHelper.FloorValue(((11d * partialYear) + 330d) / 325d);

            // Day is one more than the days elapsed since the first of the found month.
            day = (int)(1d + calculatedDate - ToJulianDay(new CalendarDate(year, month, 1, null, null, null)));

            return (new CalendarDate(year, month, day, null, null, null));
        }

        /// <summary>
        /// Sets the culture to use for displaying the calendar.
        /// </summary>
        /// <param name="culture">Culture to use.</param>
        internal override void OnCultureChanged(CultureInfo culture)
        {
            CultureInfo         currentCulture;
            CultureInfo         newCulture;
            CalendarNames       names;

            // A null culture leaves both the culture and the names unchanged.
            if (culture == null)
            {
                return;
            }

            currentCulture = GetCulture();

            // The same culture name as the current one is a no-op; when no culture is set yet, the
            // comparison is against null, so any culture passes.
            if (culture.Name == ((currentCulture == null) ? null : currentCulture.Name))
            {
                return;
            }

            // The culture is recorded before the names are rebuilt, so a later call with the same
            // name returns early.
            SetCulture(culture);

            // Cultures that don't list HijriCalendar get a fresh CalendarNames filled from the
            // default set's lists. The calendar assignment below is not reached for them, because
            // DateTimeFormatInfo rejects a calendar that the culture does not support.
            if (culture.OptionalCalendars.FirstOrDefault(c => c is HijriCalendar) == null)
            {
                names = new CalendarNames();

                names.SetLongMonthNamesList(_CALENDAR_DEFAULT_NAMES.GetLongMonthNames());
                names.SetShortMonthNamesList(_CALENDAR_DEFAULT_NAMES.GetShortMonthNames());
                names.SetMonthNamesGenitive(_CALENDAR_DEFAULT_NAMES.GetMonthNamesGenitive());
                names.SetMonthNames(_CALENDAR_DEFAULT_NAMES.GetMonthNames());
                names.SetDayNamesShort(_CALENDAR_DEFAULT_NAMES.GetDayNamesShort());

                _currentNames = names;

                return;
            }

            names = new CalendarNames();

            // Arrays are sized from GetLeapMonthIndex and GetMonthLength, and _currentNames is set
            // before the copies below, which write into the arrays its getters return.
            names.SetLongMonthNamesList(new string[GetLeapMonthIndex() + 1]);
            names.SetShortMonthNamesList(new string[GetLeapMonthIndex() + 1]);
            names.SetMonthNamesGenitive(new string[GetMonthLength()]);
            names.SetMonthNames(new string[GetMonthLength()]);
            names.SetDayNamesShort(_CALENDAR_DEFAULT_NAMES.GetDayNamesShort());

            _currentNames = names;

            // A new CultureInfo built from the name is writable, so its DateTimeFormat can take
            // the Hijri calendar and produce that calendar's month and day names.
            newCulture = new CultureInfo(culture.Name);
            newCulture.DateTimeFormat.Calendar = new HijriCalendar();

            // Blank entries, such as the empty 13th month name .NET gives 12-month calendars, are
            // filtered out. GetLeapMonthIndex names are then copied into slots starting at index
            // 1, leaving slot 0 unset. List.CopyTo throws if fewer names than that remain.
            newCulture.DateTimeFormat.AbbreviatedMonthNames.Where(m => !string.IsNullOrWhiteSpace(m)).ToList()
                .CopyTo(0, _currentNames.GetLongMonthNames(), 1, GetLeapMonthIndex());

            newCulture.DateTimeFormat.MonthNames.Where(m => !string.IsNullOrWhiteSpace(m)).ToList()
                .CopyTo(0, _currentNames.GetShortMonthNames(), 1, GetLeapMonthIndex());

            // Both of these lists are replaced outright with the culture's non-blank day names,
            // instead of being copied into the arrays allocated above.
            _currentNames.SetMonthNamesGenitive(newCulture.DateTimeFormat.AbbreviatedDayNames.Where(d => !string.IsNullOrWhiteSpace(d)).ToArray());

            _currentNames.SetMonthNames(newCulture.DateTimeFormat.DayNames.Where(d => !string.IsNullOrWhiteSpace(d)).ToArray());
        }
    }
}

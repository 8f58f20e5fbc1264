/*
 * Implements a Gregorian calendar whose leap rule applies to every year, on top of the
 * CalendarConversion2 base, by mapping dates to and from a continuous day count. ToJulianDay and
 * GetYearOfDay measure from the same origin, GetMinimumYear(), so FromJulianDay can find the year
 * first and then the month and day inside it. Years are held astronomically, with 1 BC as year 0;
 * CreateDate and ToUIDate convert between that form and era-plus-year. Month and day names are
 * static state built once and swapped, for every instance at once, when OnCultureChanged sees a
 * new culture.
 */
using System;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using CalendarText;
using DateDisplay;
using fw;
using Localization3;
using Numerics;
using Startup;

namespace CalendarAdapters
{
    internal class CalendarConverter : CalendarConversion2.CalendarConverter
    {
        /// <summary>
        /// Inclusive range of stored years that IsInDualDatingPeriod accepts; it is compared
        /// against the astronomical year, not the displayed one.
        /// </summary>
        const Int32 FirstDualDatingYear = 1582;
        const Int32 LastDualDatingYear = 1923;

        static readonly CalendarSettings settings;
        static readonly CalendarNames defaultNames;
        /// <summary>
        /// Static, so a culture change made through one converter is seen by all of them; it starts
        /// as the same object as defaultNames.
        /// </summary>
        static CalendarNames currentNames;

        internal override CalendarSettings GetCalendarSettings() => settings;
        internal override CalendarNames GetMonthNames() => currentNames;
        internal override CalendarNames GetEraNames() => currentNames;

        public CalendarConverter()
        {
            Bootstrapper.cwdq();
        }

        static CalendarConverter()
        {
            // Runs before any static field is built, as the instance constructor also does.
            Bootstrapper.cwdq();

            var calendarSettings = new CalendarSettings();
            calendarSettings.Abbreviation = StringTable.cwao(176654);
            calendarSettings.aflw(1);
            calendarSettings.afly(1);
            calendarSettings.afma(1);
            calendarSettings.afmc(7);
            calendarSettings.afme(12);
            calendarSettings.afmg(12);
            calendarSettings.afmi(12);
            settings = calendarSettings;

            var names = new CalendarNames();
            names.SetMonthNames(new String[] { StringTable.cwao(84186), StringTable.cwao(84202), StringTable.cwao(84218), StringTable.cwao(84236), StringTable.cwao(84258), StringTable.cwao(84278), StringTable.cwao(84294) });
            names.SetMonthNamesGenitive(new String[] { StringTable.cwao(84314), StringTable.cwao(84324), StringTable.cwao(84334), StringTable.cwao(84344), StringTable.cwao(84354), StringTable.cwao(84364), StringTable.cwao(84374) });
            // Slot 0 is String.Empty so months 1 to 12 index the list directly; both month lists
            // hold 13 entries.
            names.SetShortMonthNamesList(new String[] { String.Empty, StringTable.cwao(176662), StringTable.cwao(176680), StringTable.cwao(176700), StringTable.cwao(176714), StringTable.cwao(176728), StringTable.cwao(176738), StringTable.cwao(176750), StringTable.cwao(176762), StringTable.cwao(176778), StringTable.cwao(176800), StringTable.cwao(176818), StringTable.cwao(176838) });
            names.SetLongMonthNamesList(new String[] { String.Empty, StringTable.cwao(176858), StringTable.cwao(176868), StringTable.cwao(176878), StringTable.cwao(176888), StringTable.cwao(176728), StringTable.cwao(176898), StringTable.cwao(176908), StringTable.cwao(176918), StringTable.cwao(176928), StringTable.cwao(176938), StringTable.cwao(176948), StringTable.cwao(176958) });
            names.SetDayNamesShort(new String[] { StringTable.cwao(84914), StringTable.cwao(84922) });
            names.SetDayNamesNarrow(new String[] { StringTable.cwao(80044), StringTable.cwao(80054) });
            defaultNames = names;
            currentNames = defaultNames;
        }

        internal override Boolean IsLeapYear(Int32 year)
        {
            // The leap rule is applied to every year: 1900 fails at the century test and is
            // common, while 2000 passes the 400 test and is leap.
            if (MathHelper.Modulo(year, 4d) != 0d)
                return false;

            if (MathHelper.Modulo(year, 100d) != 0d)
                return true;

            return MathHelper.Modulo(year, 400d) == 0d;
        }

        internal override Int32 CountMonthsInYear(Int32 month) => GetEraCount();

        /// <summary>
        /// Length is the day difference between the first of this month and the first of the next,
        /// so it follows the leap rule without a table.
        /// </summary>
        internal override Int32 GetDaysInMonth2(Int32 year, Int32 month, Boolean includeMonth)
        {
            Int32 nextMonth = month + 1;
            Int32 nextYear = year;

            // Past the last month the end date wraps to month 1 of the next year; for example
            // December 2023 ends at 1 January 2024.
            if (month >= CountMonthsInYear(year))
            {
                nextMonth = 1;
                nextYear++;
            }

            var startDate = new CalendarDate(year, month, 1, null, null, null);
            var endDate = new CalendarDate(nextYear, nextMonth, 1, null, null, null);
            return (Int32)GetDayDifference(startDate, endDate);
        }

        internal override Int32 GetLeapMonthOffset(Int32 month)
        {
            Int32 daysInMonth;

            switch (month)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    daysInMonth = 31;
                    break;

                case 2:
                    daysInMonth = 29;
                    break;

                case 4:
                case 6:
                case 9:
                case 11:
                    daysInMonth = 30;
                    break;

                default:
                    daysInMonth = 0;
                    break;
            }

            return daysInMonth;
        }

        internal override Double ToJulianDay(CalendarDate date)
        {
            Int32 lpyr;

            // The month term below gives 61 days before March, counting February as 30, so lpyr
            // subtracts 2 for a common year (59) or 1 for a leap year (60); January and February
            // need no correction.
            if (date.Month <= 2)
                lpyr = 0;
            else if (IsLeapYear(date.Year))
                lpyr = -1;
            else
                lpyr = -2;

            // For 1 January of year 1 every term but the first and the day is zero, so the result
            // is GetMinimumYear() itself, the origin GetYearOfDay subtracts.
            return GetMinimumYear() - 1d + 365d * (date.Year - 1) +       // Number of days thru previous year.
                MathHelper.FloorValue((date.Year - 1) / 4d) -                                        // Add leap day for most recent preceding 4 year span.
                MathHelper.FloorValue((date.Year - 1) / 100d) +                                      // Add back leap day lost by most recent preceding 100 year span.
                MathHelper.FloorValue((date.Year - 1) / 400d) +                                      // Add leap day regained by most recent 400 year span.
                MathHelper.FloorValue(0.08333333333333333 * (367 * date.Month - 362)) +      // Number of days thru the previous month, assuming Feb has 28 - to be corrected for leap year.
                lpyr + date.Day;                                                    // Adjust for leap year and add days in current month.
        }

        internal override Int32 GetYearOfDay(Double fixedDate)
        {
            // Peels off whole 400-year (146097 days), 100-year (36524), 4-year (1461) and
            // single-year (365) spans from the offset from the shared origin.
            Double d0 = fixedDate - GetMinimumYear();
            Double n400 = MathHelper.FloorValue(d0 / 146097d);
            Double d1 = MathHelper.Modulo(d0, 146097d);
            Double n100 = MathHelper.FloorValue(d1 / 36524d);
            Double d2 = MathHelper.Modulo(d1, 36524d);
            Double n4 = MathHelper.FloorValue(d2 / 1461d);
            Double n1 = MathHelper.FloorValue(MathHelper.Modulo(d2, 1461d) / 365d);

            Int32 norm4 = (Int32)(400d * n400 + 100d * n100 + 4d * n4 + n1);

            // A count of 4 happens only on the last day of a 400-year or 4-year cycle, 31 December
            // of a leap year; for example offset 1460 gives n1 = 4 and year 4, while offset 365
            // gives norm4 = 1 and year 2.
            if ((Int32)n100 == 4 || (Int32)n1 == 4)
                return norm4;

            return norm4 + 1;
        }

        internal override CalendarDate FromJulianDay(Double d)
        {
            Int32 year = GetYearOfDay(d);
            Double day = d - GetYearStartDay(year);
            Int32 priorDays;

            // priorDays mirrors lpyr in ToJulianDay: before 1 March nothing is added, otherwise 1
            // in a leap year or 2 in a common year restores the 30-day-February scale.
            if (d < ToJulianDay(new CalendarDate(year, 3, 1, null, null, null)))
                priorDays = 0;
            else if (IsLeapYear(year))
                priorDays = 1;
            else
                priorDays = 2;

            // 0.0027247956403269754 is 1/367; a corrected offset of 0 gives floor(373/367) = 1,
            // and 59 + 2 = 61 in a common year gives floor(1105/367) = 3.
            var month = (Int32)MathHelper.FloorValue(0.0027247956403269754 * (12d * (day + priorDays) + 373d));
            // The day is the distance from the first of the found month plus one.
            var dayOfMonth = (Int32)(1d + d - ToJulianDay(new CalendarDate(year, month, 1, null, null, null)));
            return new CalendarDate(year, month, dayOfMonth, null, null, null);
        }

        internal override CalendarDate CreateDate(
            Int32? year, Int32 month, Int32? day, Int32 era, Boolean isLeapMonth, Boolean isLeapDay)
        {
            // A null year or day becomes 0 through GetValueOrDefault.
            CalendarDate val = new CalendarDate(year.GetValueOrDefault(), month, day.GetValueOrDefault(), era, isLeapMonth, isLeapDay);

            // Era 0 turns a BC year y into 1 - y, so 1 BC is stored as 0 and 44 BC as -43.
            if (era == 0)
            {
                val.Year *= -1;
                val.Year++;
            }

            return val;
        }

        internal override UIDate ToUIDate(CalendarDate val)
        {
            Int32 year = val.Year;
            Int32 era = val.Era;

            // Inverse of CreateDate: stored 0 shows as era 0 year 1, and -43 as era 0 year 44.
            if (year <= 0)
            {
                era = 0;
                year--;
                year *= -1;
            }

            return new UIDate(year, val.Month, val.Day, era, val.IsLeapMonth, val.IsLeapDay);
        }

        internal override Boolean SupportsLeapMonths() => true;

        internal override String FormatCycleYear(CalendarDate val, String format, DateFormatting2.LeapMode f, Int32 min, Int32 max)
        {
            // Non-positive month or day become 0; month 0 never falls in the dual-dating period
            // unless max is 0.
            Int32 month = val.Month > 0 ? val.Month : 0;
            Int32 day = val.Day > 0 ? val.Day : 0;

            if (!IsInDualDatingPeriod(day, month, val.Year, min, max))
                return FormatYear(val, format, f);

            UIDate u = ToUIDate(val);
            Int32 year = u.Year;
            // In era 1 the partner year is the one before, so 1705 gives the arguments 1704 and 5;
            // era 0 and year 1 take the next year instead.
            Int32 otherYear = u.Era == 1 && year > 1 ? year - 1 : year + 1;

            return String.Format(CultureInfo.CurrentCulture, StringTable.cwao(176624), otherYear, year % 100).Trim();
        }

        static Boolean IsInDualDatingPeriod(Int32 day, Int32 month, Int32 year, Int32 endDay, Int32 endMonth)
        {
            // A period ending on day 1 of month 1 covers no dates, so dual dating is off.
            if (endDay == 1 && endMonth == 1)
                return false;

            if (year < FirstDualDatingYear || year > LastDualDatingYear)
                return false;

            // With endDay 25 and endMonth 3, 10 February and 24 March fall inside while 25 March
            // and any later month do not.
            if (month > 0 && month < endMonth)
                return true;

            if (month == endMonth)
                return day < endDay;

            return false;
        }

        internal override void OnCultureChanged(CultureInfo culture)
        {
            // A null culture, or one with the current culture's name, leaves the names untouched,
            // so repeated calls rebuild nothing.
            if (culture == null)
                return;

            CultureInfo current = GetCulture();
            String currentName = current == null ? null : current.Name;

            if (culture.Name == currentName)
                return;

            SetCulture(culture);

            // The names are only read from the culture when it offers a localized Gregorian
            // calendar among its optional calendars.
            System.Globalization.Calendar localizedGregorian = culture.OptionalCalendars.FirstOrDefault(
                c => c is GregorianCalendar gregorian && gregorian.CalendarType == GregorianCalendarTypes.Localized);

            var names = new CalendarNames();

            if (localizedGregorian == null)
            {
                // Without such a calendar the default month lists are reused and only the day
                // names go through LocalizationManager.
                names.SetLongMonthNamesList(defaultNames.GetLongMonthNames());
                names.SetShortMonthNamesList(defaultNames.GetShortMonthNames());
                names.SetMonthNamesGenitive(defaultNames.GetMonthNamesGenitive());
                names.SetMonthNames(defaultNames.GetMonthNames());
                names.SetDayNamesShort(new String[] { LocalizationManager.GetStringWithFallBack(StringTable.cwao(84914)), LocalizationManager.GetStringWithFallBack(StringTable.cwao(84922)) });
                names.SetDayNamesNarrow(new String[] { LocalizationManager.GetStringWithFallBack(StringTable.cwao(80044)), LocalizationManager.GetStringWithFallBack(StringTable.cwao(80054)) });
                currentNames = names;
                return;
            }

            // Arrays are sized from the base class; slot 0 of both month lists stays null because
            // the copies below start at index 1.
            names.SetLongMonthNamesList(new String[GetLeapMonthIndex() + 1]);
            names.SetShortMonthNamesList(new String[GetLeapMonthIndex() + 1]);
            names.SetMonthNamesGenitive(new String[GetMonthLength()]);
            names.SetMonthNames(new String[GetMonthLength()]);
            names.SetDayNamesShort(new String[] { LocalizationManager.GetStringWithFallBack(StringTable.cwao(84914)), LocalizationManager.GetStringWithFallBack(StringTable.cwao(84922)) });
            names.SetDayNamesNarrow(new String[] { LocalizationManager.GetStringWithFallBack(StringTable.cwao(80044)), LocalizationManager.GetStringWithFallBack(StringTable.cwao(80054)) });
            currentNames = names;

            // A fresh culture set to a plain GregorianCalendar ensures the DateTimeFormat name
            // arrays belong to Gregorian months.
            var ca = new CultureInfo(culture.Name);
            ca.DateTimeFormat.Calendar = new GregorianCalendar();

            // The filter drops the empty 13th entry that .NET supplies for 12-month calendars
            // before GetLeapMonthIndex() names are copied.
            ca.DateTimeFormat.AbbreviatedMonthNames
                .Where(m => !String.IsNullOrWhiteSpace(m))
                .ToList()
                .CopyTo(0, currentNames.GetLongMonthNames(), 1, GetLeapMonthIndex());

            ca.DateTimeFormat.MonthNames
                .Where(m => !String.IsNullOrWhiteSpace(m))
                .ToList()
                .CopyTo(0, currentNames.GetShortMonthNames(), 1, GetLeapMonthIndex());

            // Empty entries are dropped before each array replaces the one created above.
            currentNames.SetMonthNamesGenitive(ca.DateTimeFormat.AbbreviatedDayNames
                .Where(d => !String.IsNullOrWhiteSpace(d))
                .ToArray());

            currentNames.SetMonthNames(ca.DateTimeFormat.DayNames
                .Where(d => !String.IsNullOrWhiteSpace(d))
                .ToArray());
        }
    }
}

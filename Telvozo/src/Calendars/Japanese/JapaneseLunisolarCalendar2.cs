/*
 * Works as a calendar converter built like its Chinese counterpart: getters return shared static
 * settings, name lists and maps to the base CalendarConverter, GetYearDatum reads one of four
 * values stored per year, and the Format methods index name lists after converting with ToUIDate.
 * It adds a FormatYear override that replaces the year text for year 1 of any era above 0 and
 * leaves every other year to the base class.
 */
using System.Collections.Generic;
using System.Globalization;
using Telvozo.MyFamilyTree;
using CalendarText;
using Localization3;

namespace Calendars.Japanese
{
    internal class JapaneseLunisolarCalendar2 : global::Calendar.CalendarConverter
    {
        private static readonly fw.CalendarSettings settings;
        private static readonly CalendarNames calendarNames;
        private static readonly string[] shortNames;
        private static readonly string[] secondaryNames;
        private static readonly string[] dayNames;

        private static readonly Dictionary<double, int> startMap;
        private static readonly Dictionary<double, int> indexMap;

        /// <summary>
        /// Stored as char, so each datum reads as an unsigned 16-bit value from 0 to 65535.
        /// </summary>
        private static readonly char[] yearData;

        private readonly int minYear;
        private readonly int maxYear;

        /// <summary>
        /// Fixes the year range at -9999 to 9999, which GetYearDatum uses as its offset and bound.
        /// </summary>
        public JapaneseLunisolarCalendar2()
        {
            Startup.Bootstrapper.Initialize();
            minYear = -9999;
            maxYear = 9999;
        }

        internal override fw.CalendarSettings GetSettings()
        {
            return settings;
        }

        internal override CalendarNames GetMonthNames()
        {
            return calendarNames;
        }

        internal override CalendarNames GetEraNames()
        {
            return calendarNames;
        }

        internal override Dictionary<double, int> GetStartMap()
        {
            return startMap;
        }

        internal override Dictionary<double, int> GetIndexMap()
        {
            return indexMap;
        }

        internal override string[] GetShortNames()
        {
            return shortNames;
        }

        internal override string[] GetSecondaryNames()
        {
            return secondaryNames;
        }

        internal override string GetCalendarName()
        {
            return StringTable.GetString(81900);
        }

        internal override int GetMinYear()
        {
            return minYear;
        }

        internal override int GetMaxYear()
        {
            return maxYear;
        }

        internal override int GetYearDatum(int year, int type)
        {
            // Same offset rule: year 1 maps to index 10000 and element 40000 + type, while an
            // out-of-range index reads record 0.
            int index = year - GetMinYear();
            if (index < 0 || index > GetMaxYear() - GetMinYear() + 1)
            {
                index = 0;
            }
            // The char widens implicitly to int, so the result is never negative.
            return yearData[index * 4 + type];
        }

        internal override string FormatEra(CalendarDate date, DateDisplay.DateFormatting2.LeapMode leapMode)
        {
            UIDate uiDate = ToUIDate(date);
            if (!IsEraInRange(uiDate.Era))
            {
                return string.Empty;
            }
            // The era number indexes the short day-name list of the shared CalendarNames.
            return GetMonthNames().GetDayNamesShort()[uiDate.Era];
        }

        internal override string FormatDay(CalendarDate date, string format)
        {
            // A day at or past dayNames.Length yields empty text.
            if (date.Day < dayNames.Length)
            {
                return dayNames[date.Day];
            }
            return string.Empty;
        }

        internal override string FormatMonth(CalendarDate date, string formatType, DateDisplay.DateFormatting2.LeapMode leapMode)
        {
            UIDate uiDate = ToUIDate(date);
            if (!IsMonthInRange(uiDate.Month))
            {
                return string.Empty;
            }

            string monthName;

            // Ordinal comparison against four localized keys; any other formatType gives empty
            // text, and leapMode is ignored.
            if (formatType == StringTable.GetString(37218))
            {
                monthName = GetMonthNames().GetEraNames()[uiDate.Month];
            }
            else if (formatType == StringTable.GetString(80024))
            {
                monthName = GetMonthNames().GetLeapMonthNames()[uiDate.Month];
            }
            else if (formatType == StringTable.GetString(57304))
            {
                monthName = GetMonthNames().GetLongMonthNames()[uiDate.Month];
            }
            else if (formatType == StringTable.GetString(80032))
            {
                monthName = GetMonthNames().GetShortMonthNames()[uiDate.Month];
            }
            else
            {
                monthName = string.Empty;
            }

            return monthName;
        }

        internal override string FormatYear(CalendarDate date, string formatType, DateDisplay.DateFormatting2.LeapMode leapMode)
        {
            UIDate uiDate = ToUIDate(date);

            int year = uiDate.Year;
            int era = uiDate.Era;

            // Only the first year of an era above 0 gets the special text, e.g. year 1 of era 2;
            // year 1 of era 0 and year 2 of any era go to base.FormatYear.
            if (year == 1 && era > 0)
            {
                // The localized format string takes one localized argument and is formatted with
                // the current culture.
                return string.Format(CultureInfo.CurrentCulture, StringTable.GetString(56196), StringTable.GetString(81912));
            }

            return base.FormatYear(date, formatType, leapMode);
        }
    }
}

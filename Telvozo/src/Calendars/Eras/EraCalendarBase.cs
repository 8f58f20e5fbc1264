/*
 * Converts between stored calendar years and era-relative display years, using two tables keyed by
 * day number: the primary table maps a period start to a year offset, and the secondary table maps
 * the same start to an era value. Subclasses supply both tables by overriding the two getters.
 * Each lookup takes the last primary entry whose key is at or below the given day, so it depends
 * on entries enumerating in ascending key order. Date construction and ToUIDate are inverses: era
 * 0 years are mirrored around 1 before the offset is applied.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTree;
using DateConversion;
using DateDisplay;
using Localization3;

namespace Calendars.Eras
{
    internal abstract class EraCalendarBase : CalendarAdapters.CalendarConverter
    {
        private static readonly CalendarAdapters.CalendarConverter Converter = new CalendarAdapters.CalendarConverter();

        private Dictionary<int, int> primaryOffsets;

        private Dictionary<int, int> secondaryOffsets;

        [System.Runtime.CompilerServices.SpecialName]
        internal virtual Dictionary<int, int> GetPrimaryOffsets()
        {
            return primaryOffsets;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal virtual Dictionary<int, int> GetSecondaryOffsets()
        {
            return secondaryOffsets;
        }

        internal virtual int FindEraStartYear(double value)
        {
            Dictionary<int, int> secondary = GetSecondaryOffsets();
            // When no key is at or below value, LastOrDefault yields key 0, so the lookup below
            // throws KeyNotFoundException unless 0 is a secondary key.
            KeyValuePair<int, int> entry = GetPrimaryOffsets().LastOrDefault(k => value >= k.Key);
            return secondary[entry.Key];
        }

        internal virtual int FindYearOffset(double value)
        {
            // Returns 0 when no key is at or below value, because the default pair holds 0.
            KeyValuePair<int, int> entry = GetPrimaryOffsets().LastOrDefault(k => value >= k.Key);
            return entry.Value;
        }

        internal virtual int GetEraYearOffset(CalendarDate date)
        {
            // The era is used as a position in enumeration order, not as a key; an era past the
            // table's length throws IndexOutOfRangeException.
            return GetPrimaryOffsets().ToArray()[date.Era].Value;
        }

        internal int GetOffsetByIndex(double index)
        {
            // The cast truncates, so an index of 2.9 reads position 2.
            return GetPrimaryOffsets().ToArray()[(int)index].Value;
        }

        internal override CalendarDate __n130dec46f4e5b33100952153(int? year, int month, int? day, int era, bool isLeapMonth, bool isLeapDay)
        {
            // Era 0 years are mirrored: year 5 becomes -5 + 1 = -4, and the offset is subtracted
            // afterwards. A null year skips mirroring and becomes 0.
            if (year.HasValue && era == 0)
            {
                year = year * -1;
                year = year + 1;
            }

            CalendarDate date = new CalendarDate(year.GetValueOrDefault(), month, day.GetValueOrDefault(), era, isLeapMonth, isLeapDay);
            int offset = GetEraYearOffset(date);
            date.Year -= offset;
            return date;
        }

        /// <summary>對外顯示週期曆的日期值。</summary>
        internal override UIDate ToUIDate(CalendarDate date)
        {
            int year = date.Year;
            // Undoes the construction step: a stored -4 - O becomes -5 - O, then 5 + O, and
            // subtracting O gives 5; other eras just add O back.
            if (date.Era == 0)
            {
                year--;
                year *= -1;
            }

            UIDate uiDate = new UIDate(year, date.Month, date.Day, date.Era, date.IsLeapMonth, date.IsLeapDay);
            int offset = GetEraYearOffset(date);
            if (date.Era == 0)
            {
                uiDate.Year -= offset;
            }
            else
            {
                uiDate.Year += offset;
            }

            return uiDate;
        }

        /// <summary>將 Julian 日計算為週期日曆的日期。</summary>
        internal override CalendarDate FromJulianDay(double julianDay)
        {
            // Month and day come unchanged from the base conversion; only the era is replaced,
            // using the secondary value for the period that contains the Julian day.
            CalendarDate date = base.FromJulianDay(julianDay);
            date.Era = FindEraStartYear(julianDay);
            return date;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override int GetMinimumEra()
        {
            // The same period lookup as FindEraStartYear, applied to today's fixed date, so the
            // result shifts as the date passes a primary key.
            return GetSecondaryOffsets()[GetPrimaryOffsets().LastOrDefault(k => DateHelper.GetTodayFixedDate() >= k.Key).Key];
        }

        internal override bool SupportsLeapMonths()
        {
            return false;
        }

        internal string FormatEraYear(int year, int era)
        {
            // Repeats the display-to-stored year conversion with a position-based offset, then
            // formats through the shared plain converter rather than this instance.
            int offset = GetOffsetByIndex(era);
            int calendarYear = year;
            if (era == 0)
            {
                calendarYear *= -1;
                calendarYear++;
            }

            calendarYear -= offset;
            CalendarDate date = new CalendarDate(calendarYear, 1, 1, null, null, null);
            string yearText = Converter.FormatYear(date, StringTable.cwao(83488), (DateFormatting2.LeapMode)1);
            string eraText = Converter.FormatEra(date, (DateFormatting2.LeapMode)3);
            return string.Format(CultureInfo.CurrentCulture, StringTable.cwao(83472), yearText, eraText);
        }
    }
}

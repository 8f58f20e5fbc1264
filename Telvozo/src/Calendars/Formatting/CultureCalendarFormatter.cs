/*
 * Supplies the year-offset tables that the base era lookups read and keeps one shared set of month
 * names, which is rebuilt when the culture changes. FormatMonth reads the names set by
 * OnCultureChanged after mapping the date to its display form. Because the names field is static,
 * a culture change on any instance affects every instance. When the culture offers TaiwanCalendar,
 * the names come from a copy of the culture switched to that calendar; otherwise they are copied
 * from the fallback set.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calendars.Eras;
using CalendarText;
using Telvozo.MyFamilyTree;
using DateDisplay;
using Localization3;

namespace Calendars.Formatting
{
    /// <summary>台灣歷法（民國紀年）。</summary>
    internal class CultureCalendarFormatter : EraCalendarBase
    {
        private static readonly fw.CalendarSettings Settings;

        private static readonly CalendarNames FallbackNames;

        /// <summary>
        /// Static and mutable: OnCultureChanged replaces it, and both name getters return it.
        /// </summary>
        private static CalendarNames monthNames;

        /// <summary>
        /// Override the base instance fields, so the base class's FindEraStartYear, FindYearOffset
        /// and offset-by-position lookups use these shared tables.
        /// </summary>
        private static readonly Dictionary<int, int> PrimaryOffsets;

        private static readonly Dictionary<int, int> SecondaryOffsets;

        [System.Runtime.CompilerServices.SpecialName]
        internal override fw.CalendarSettings __n1fdec0a3db0b5b441e990566()
        {
            return Settings;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override CalendarNames GetMonthNames()
        {
            return monthNames;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override CalendarNames GetEraNames()
        {
            return monthNames;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override Dictionary<int, int> GetPrimaryOffsets()
        {
            return PrimaryOffsets;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override Dictionary<int, int> GetSecondaryOffsets()
        {
            return SecondaryOffsets;
        }

        internal override string FormatMonth(CalendarDate date, string format, DateFormatting2.LeapMode mode)
        {
            // Converts to the display date first, so the month index is the displayed month. The
            // name arrays are indexed directly by month number, and slot 0 stays empty.
            UIDate uiDate = ToUIDate(date);
            if (!IsMonthInRange(uiDate.Month))
            {
                return string.Empty;
            }

            // Three format codes select long names and one selects short names; any other format
            // yields an empty string.
            if (format == StringTable.cwao(37218) || format == StringTable.cwao(80024) || format == StringTable.cwao(57304))
            {
                return GetMonthNames().GetLongMonthNames()[uiDate.Month];
            }

            if (format == StringTable.cwao(80032))
            {
                return GetMonthNames().GetShortMonthNames()[uiDate.Month];
            }

            return string.Empty;
        }

        internal override void OnCultureChanged(CultureInfo culture)
        {
            // A null culture, or one whose Name matches the current culture, leaves the names
            // untouched. Two cultures are compared only by Name.
            if (culture == null)
            {
                return;
            }

            CultureInfo current = GetCulture();
            if (culture.Name == current?.Name)
            {
                return;
            }

            SetCulture(culture);
            // A culture without TaiwanCalendar among its optional calendars gets a new names
            // object built from the fallback lists.
            if (culture.OptionalCalendars.FirstOrDefault(calendar => calendar is TaiwanCalendar) == null)
            {
                CalendarNames fallback = new CalendarNames();
                fallback.SetLongMonthNamesList(FallbackNames.GetLongMonthNames());
                fallback.SetShortMonthNamesList(FallbackNames.GetShortMonthNames());
                fallback.SetMonthNamesGenitive(FallbackNames.GetMonthNamesGenitive());
                fallback.SetMonthNames(FallbackNames.GetMonthNames());
                fallback.SetDayNamesShort(FallbackNames.GetDayNamesShort());
                monthNames = fallback;
                return;
            }

            CalendarNames taiwanNames = new CalendarNames();
            // Sized GetLeapMonthIndex() + 1 so names fill slots 1 to GetLeapMonthIndex(); a value
            // of 12 gives 13 slots, with slot 0 unused.
            taiwanNames.SetLongMonthNamesList(new string[GetLeapMonthIndex() + 1]);
            taiwanNames.SetShortMonthNamesList(new string[GetLeapMonthIndex() + 1]);
            taiwanNames.SetMonthNamesGenitive(new string[GetMonthLength()]);
            taiwanNames.SetMonthNames(new string[GetMonthLength()]);
            taiwanNames.SetDayNamesShort(FallbackNames.GetDayNamesShort());
            monthNames = taiwanNames;

            // Builds a separate CultureInfo so the caller's culture, which may be read-only, is
            // not changed. Assigning the calendar would throw ArgumentOutOfRangeException for a
            // calendar the culture does not support, and the check above rules that out.
            CultureInfo taiwanCulture = new CultureInfo(culture.Name);
            taiwanCulture.DateTimeFormat.Calendar = new TaiwanCalendar();

            // The whitespace filter drops the blank thirteenth entry that .NET month-name arrays
            // carry. CopyTo throws ArgumentException if fewer than GetLeapMonthIndex() names
            // remain.
            taiwanCulture.DateTimeFormat.AbbreviatedMonthNames
                .Where(name => !string.IsNullOrWhiteSpace(name))
                .ToList()
                .CopyTo(0, monthNames.GetLongMonthNames(), 1, GetLeapMonthIndex());

            taiwanCulture.DateTimeFormat.MonthNames
                .Where(name => !string.IsNullOrWhiteSpace(name))
                .ToList()
                .CopyTo(0, monthNames.GetShortMonthNames(), 1, GetLeapMonthIndex());

            // The filtered arrays replace the ones sized by GetMonthLength() above, so their
            // length becomes the count of non-blank names.
            monthNames.SetMonthNamesGenitive(taiwanCulture.DateTimeFormat.AbbreviatedDayNames
                .Where(day => !string.IsNullOrWhiteSpace(day))
                .ToArray());

            monthNames.SetMonthNames(taiwanCulture.DateTimeFormat.DayNames
                .Where(day => !string.IsNullOrWhiteSpace(day))
                .ToArray());
        }
    }
}

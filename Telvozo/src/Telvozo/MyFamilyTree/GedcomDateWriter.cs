/*
 * Turns a CustomDate into text, either as a pair of formatted DateTime values or as a composed
 * date built from day, month, year, era, calendar and descriptor parts. Every literal piece,
 * including month names, format templates, prefixes and separators, comes from GetString by
 * numeric id. Write is the main composer: FormatGedcomDate and FormatDisplayDate render each end
 * of the date, and GetCalendarEscape, GetDescriptorPrefix and GetRangeSeparator supply the pieces
 * placed around it. The month tables are static state filled once in the static constructor and
 * only read afterwards.
 */
namespace Telvozo.MyFamilyTree
{
    using System;
    using System.Globalization;

    internal partial class GedcomDateWriter
    {
        /// <summary>
        /// Holds 13 entries, read by GetMonthName at index month minus one.
        /// </summary>
        private static readonly string[] FrenchRepublicanMonths;
        /// <summary>
        /// Holds 12 entries and serves both the Gregorian and the Julian calendar, so a month value
        /// of 13 must be rejected before indexing.
        /// </summary>
        private static readonly string[] GregorianMonths;
        /// <summary>
        /// Holds 13 entries, indexed by month minus one like the French Republican table.
        /// </summary>
        private static readonly string[] HebrewMonths;

        /// <summary>
        /// InitializeRuntime runs before the first GetString call, so the runtime is set up before
        /// any month table is filled.
        /// </summary>
        static GedcomDateWriter()
        {
            InitializeRuntime();
            FrenchRepublicanMonths = new string[]
            {
                GetString(65484), GetString(65496), GetString(65508), GetString(65520), GetString(65532),
                GetString(65544), GetString(65556), GetString(65568), GetString(65580), GetString(65592),
                GetString(65604), GetString(65616), GetString(65628)
            };
            GregorianMonths = new string[]
            {
                GetString(65640), GetString(65650), GetString(65660), GetString(45160), GetString(65670),
                GetString(65680), GetString(65690), GetString(65700), GetString(65710), GetString(65720),
                GetString(65730), GetString(65740)
            };
            HebrewMonths = new string[]
            {
                GetString(65750), GetString(65760), GetString(65770), GetString(65780), GetString(65790),
                GetString(65800), GetString(65810), GetString(65820), GetString(65830), GetString(65840),
                GetString(65850), GetString(65860), GetString(65870)
            };
        }

        /// <summary>
        /// Repeats the runtime setup for each instance and then hands the instance to lmy.
        /// </summary>
        public GedcomDateWriter()
        {
            InitializeRuntime();
            lmy(this);
        }

        /// <summary>
        /// The body is empty, so the call made from the constructor has no effect on the instance.
        /// </summary>
        internal static void lmy(object instance)
        {
        }

        /// <summary>
        /// All text in this class passes through here, so changing an id changes that string
        /// everywhere it is used.
        /// </summary>
        internal static string GetString(int id)
            => btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);

        internal static void InitializeRuntime()
            => cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();

        /// <summary>
        /// Text dates yield an empty string. Otherwise each DateTime end is rendered with one
        /// shared format string and upper-cased with the invariant culture, so the result does not
        /// depend on the current culture.
        /// </summary>
        internal static string FormatDateTimes(object value)
        {
            var date = (CustomDate)value;
            if (date.IsText)
            {
                return string.Empty;
            }

            DateTime? startTime = date.StartTime;
            string start = startTime.HasValue
                ? startTime.Value.ToString(GetString(64932), CultureInfo.InvariantCulture).ToUpperInvariant()
                : null;

            DateTime? endTime = date.EndTime;
            string end = endTime.HasValue
                ? endTime.Value.ToString(GetString(64932), CultureInfo.InvariantCulture).ToUpperInvariant()
                : null;

            // A rendered value equal to the GetString(64946) text counts as a blank date, in the
            // same way as a missing or whitespace value.
            bool startIsBlankDate = start == GetString(64946);
            bool endIsBlankDate = end == GetString(64946);
            bool startEmpty = string.IsNullOrWhiteSpace(start);
            bool endEmpty = string.IsNullOrWhiteSpace(end);

            // A single date uses only StartTime and ignores EndTime entirely.
            if (!date.IsDoubleDate)
            {
                if (startEmpty || startIsBlankDate)
                {
                    return string.Empty;
                }
                return start;
            }

            // A double date is suppressed when both ends are blank dates, or when one end is a
            // blank date and the other is missing. Every other combination is joined with the pair
            // template.
            if (startIsBlankDate && endIsBlankDate)
            {
                return string.Empty;
            }
            if (startIsBlankDate && endEmpty)
            {
                return string.Empty;
            }
            if (startEmpty && endIsBlankDate)
            {
                return string.Empty;
            }
            return string.Format(CultureInfo.InvariantCulture, GetString(64960), new object[] { start, end });
        }

        /// <summary>
        /// The result is chosen by one branch in this order: free text, double date, interpreted
        /// date, an empty start, and finally a plain single date. Every branch's output is trimmed
        /// on return.
        /// </summary>
        internal static string Write(object value)
        {
            var date = (CustomDate)value;
            string result = string.Empty;
            // Both ends are rendered in advance, even when the chosen branch uses only the start
            // or only the text.
            string calendar = GetCalendarEscape(date.CalendarType);
            string start = FormatGedcomDate(date.StartDay, date.StartMonth, date.StartYear, date.StartEra, date.CalendarType);
            string end = FormatGedcomDate(date.EndDay, date.EndMonth, date.EndYear, date.EndEra, date.CalendarType);
            string prefix = GetDescriptorPrefix(date.DateDescriptor);
            string separator = GetRangeSeparator(date.DateDescriptor);
            bool startEmpty = string.IsNullOrWhiteSpace(start);
            bool endEmpty = string.IsNullOrWhiteSpace(end);

            // A text date is wrapped in the GetString(44002) template, or left empty when Text is
            // blank.
            if (date.IsText)
            {
                if (!string.IsNullOrWhiteSpace(date.Text))
                {
                    result = string.Format(GetString(44002), date.Text);
                }
            }
            else if (date.IsDoubleDate)
            {
                // When neither end renders in the strict form, both fall back to
                // FormatDisplayDate, and the date is dropped only if those are blank as well.
                if (startEmpty && endEmpty)
                {
                    start = FormatDisplayDate(date.StartDay, date.StartMonth, date.StartYear, date.StartEra, date.CalendarType);
                    end = FormatDisplayDate(date.EndDay, date.EndMonth, date.EndYear, date.EndEra, date.CalendarType);
                    if (string.IsNullOrWhiteSpace(start) && string.IsNullOrWhiteSpace(end))
                    {
                        return string.Empty;
                    }
                    result = string.Format(GetString(64978), new object[] { calendar, prefix, start, separator, end });
                }
                else if (startEmpty)
                {
                    // With only the end present, a Range loses its start, so the Before prefix
                    // takes the place of the range separator in front of the end.
                    if (date.DateDescriptor == DateDescriptor.Range)
                    {
                        separator = GetDescriptorPrefix(DateDescriptor.Before);
                    }
                    result = string.Format(GetString(43794), calendar, separator, end);
                }
                else if (endEmpty)
                {
                    // With only the start present, a Range's prefix becomes the After prefix
                    // instead.
                    if (date.DateDescriptor == DateDescriptor.Range)
                    {
                        prefix = GetDescriptorPrefix(DateDescriptor.After);
                    }
                    result = string.Format(GetString(43794), calendar, prefix, start);
                }
                else
                {
                    result = string.Format(GetString(65016), new object[] { calendar, prefix, start, separator, end });
                }
            }
            else if (date.DateDescriptor == DateDescriptor.Interpreted)
            {
                // Interpreted dates may carry InterpretedText. That text stands alone when the
                // start is empty, is appended after the start when both exist, and is omitted when
                // it is blank.
                bool noInterpretedText = string.IsNullOrWhiteSpace(date.InterpretedText);
                if (startEmpty && noInterpretedText)
                {
                    result = string.Empty;
                }
                else if (startEmpty)
                {
                    result = string.Format(GetString(44002), date.InterpretedText);
                }
                else if (!noInterpretedText)
                {
                    result = string.Format(GetString(65050), new object[] { prefix, calendar, start, date.InterpretedText }).Trim();
                }
                else
                {
                    result = string.Format(GetString(43794), calendar, string.Empty, start).Trim();
                }
            }
            else if (startEmpty)
            {
                // A single date whose strict form is empty falls back to the looser display form,
                // and the result stays empty if that is blank too.
                start = FormatDisplayDate(date.StartDay, date.StartMonth, date.StartYear, date.StartEra, date.CalendarType);
                if (!string.IsNullOrWhiteSpace(start))
                {
                    result = string.Format(GetString(65084), calendar, prefix, start);
                }
            }
            else
            {
                result = string.Format(GetString(43794), calendar, prefix, start).Trim();
            }

            return result.Trim();
        }

        /// <summary>
        /// Months outside 1 to 13 and calendars without a table yield an empty name. For example,
        /// month 3 in the Hebrew calendar reads HebrewMonths[2].
        /// </summary>
        private static string GetMonthName(int month, CalendarDescriptor calendar)
        {
            if (month == 0 || month > 13)
            {
                return string.Empty;
            }

            switch (calendar)
            {
                case CalendarDescriptor.FrenchRepublicanCalendar:
                    return FrenchRepublicanMonths[month - 1];
                case CalendarDescriptor.GregorianCalendar:
                case CalendarDescriptor.JulianCalendar:
                    // Gregorian and Julian dates have only 12 names, so month 13 returns empty
                    // instead of indexing past the end of the array.
                    return month > GregorianMonths.Length ? string.Empty : GregorianMonths[month - 1];
                case CalendarDescriptor.HebrewCalendar:
                    return HebrewMonths[month - 1];
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The strict form is returned only for the Gregorian, Julian and French Republican
        /// calendars, and for the Hebrew calendar when era is nonzero. Any other calendar gives an
        /// empty string.
        /// </summary>
        private static string FormatGedcomDate(int? day, int month, int? year, int era, CalendarDescriptor calendar)
        {
            if (calendar != CalendarDescriptor.GregorianCalendar
                && calendar != CalendarDescriptor.JulianCalendar
                && calendar != CalendarDescriptor.FrenchRepublicanCalendar)
            {
                if (calendar == CalendarDescriptor.HebrewCalendar)
                {
                    if (era == 0)
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }

            bool hasDay = day.HasValue && day.Value != 0;
            bool hasYear = year.HasValue && year.Value != 0;

            // A year with no month and no day is written as the year alone, with the
            // GetString(65134) suffix added only when era is zero.
            if (hasYear && month == 0 && !hasDay)
            {
                return string.Format(GetString(65110), (object)year, (object)(era == 0 ? GetString(65134) : string.Empty)).Trim();
            }
            // Month with year, and day with month and year, both require a nonzero era. For
            // example, day 5, month 3, year 1850 and era 1 in the Gregorian calendar fill the
            // GetString(65170) template with 5, GregorianMonths[2] and 1850.
            if (hasYear && month != 0 && !hasDay && era != 0)
            {
                return string.Format(GetString(65146), (object)GetMonthName(month, calendar), (object)year).Trim();
            }
            if (hasYear && month != 0 && hasDay && era != 0)
            {
                return string.Format(GetString(65170), (object)day, (object)GetMonthName(month, calendar), (object)year).Trim();
            }
            return string.Empty;
        }

        /// <summary>
        /// Unlike FormatGedcomDate, this renders every part, substituting a placeholder string for
        /// a zero day, month or year. A null day or year formats as an empty slot.
        /// </summary>
        private static string FormatDisplayDate(int? day, int month, int? year, int era, CalendarDescriptor calendar)
        {
            bool hasDay = day.HasValue && day.Value != 0;
            bool hasYear = year.HasValue && year.Value != 0;
            // Nothing is produced only when there is no day, no month, no year and a nonzero era.
            // With era zero, the era text is still emitted.
            if (!hasDay && month <= 0 && !hasYear && era != 0)
            {
                return string.Empty;
            }

            string dayText = day.HasValue && day.Value == 0 ? GetString(65214) : string.Format(GetString(65202), (object)day);
            // A nonzero month contributes its name followed by the GetString(28424) text. An
            // unknown month still contributes that text, after an empty name.
            string monthText = month == 0 ? GetString(65224) : GetMonthName(month, calendar) + GetString(28424);
            string yearText = year.HasValue && year.Value == 0 ? GetString(65254) : string.Format(GetString(65236), (object)year);
            string eraText = era == 0 ? GetString(65134) : string.Empty;
            return string.Format(GetString(38780), new object[] { dayText, monthText, yearText, eraText }).Trim();
        }

        /// <summary>
        /// The Gregorian calendar and any unlisted value get no escape text.
        /// </summary>
        private static string GetCalendarEscape(CalendarDescriptor calendar)
        {
            switch (calendar)
            {
                case CalendarDescriptor.FrenchRepublicanCalendar:
                    return GetString(65268);
                case CalendarDescriptor.JulianCalendar:
                    return GetString(65298);
                case CalendarDescriptor.HebrewCalendar:
                    return GetString(65324);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Each descriptor maps to one prefix string, and unlisted descriptors get none.
        /// </summary>
        private static string GetDescriptorPrefix(DateDescriptor descriptor)
        {
            switch (descriptor)
            {
                case DateDescriptor.About:
                    return GetString(65350);
                case DateDescriptor.Calculated:
                    return GetString(65362);
                case DateDescriptor.Estimated:
                    return GetString(65374);
                case DateDescriptor.Interpreted:
                    return GetString(65386);
                case DateDescriptor.FromOnly:
                // FromOnly and Span share one prefix string.
                case DateDescriptor.Span:
                    return GetString(65398);
                case DateDescriptor.ToOnly:
                    return GetString(65412);
                case DateDescriptor.After:
                    return GetString(65422);
                case DateDescriptor.Before:
                    return GetString(65434);
                case DateDescriptor.Range:
                    return GetString(65446);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only Span and Range have a separator between the two ends. Every other descriptor joins
        /// the ends with nothing.
        /// </summary>
        private static string GetRangeSeparator(DateDescriptor descriptor)
        {
            if (descriptor == DateDescriptor.Span)
            {
                return GetString(65472);
            }
            if (descriptor == DateDescriptor.Range)
            {
                return GetString(65458);
            }
            return string.Empty;
        }
    }
}

/*
 * Converts dates, times and change stamps read from a GedcomFile into CustomDate and DateTime
 * values. ToCustomDate uses a timestamp when one is present. Otherwise it sorts the date text into
 * a range, span, qualified or exact date and hands each date part to TryParseDateParts. That
 * method asks a static list of calendars, in order, and keeps the first one that accepts the text.
 * Each calendar matches the text with regexes built from its calendar marker, month names and
 * optional era name, then checks day, month and year against its own month lengths and leap rules.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Telvozo.MyFamilyTree;
using Genealogy3;
using Localization3;
using Startup;

namespace DateParsing
{
    internal class DateParser
    {
        /// <summary>
        /// Built once in the static constructor; list order sets precedence, because
        /// TryParseDateParts stops at the first calendar that accepts a date part.
        /// </summary>
        private static readonly List<CalendarBase> Calendars;
        /// <summary>
        /// Compiled once and shared by all callers; read only through named groups in
        /// ParseChangeDate.
        /// </summary>
        private static readonly Regex ChangeDateRegex;
        private static readonly Regex DateRangeRegex;
        private static readonly Regex DateQualifierRegex;

        /// <summary>
        /// A non-blank Timestamp wins outright and skips both the date text and the Time field.
        /// Otherwise the Date text is parsed, and text that fails is kept verbatim as a TextOnly
        /// date.
        /// </summary>
        internal static CustomDate ToCustomDate(GedcomFile.GedcomDate gedcomDate)
        {
            if (!String.IsNullOrWhiteSpace(gedcomDate.Timestamp))
                return (CustomDate)DateParsing3.DateParser.ParseDate(gedcomDate.Timestamp);

            // TryParseDateText returns true for blank text, so an empty date stays a default
            // CustomDate rather than becoming TextOnly.
            if (!TryParseDateText(gedcomDate.Date, out CustomDate date))
            {
                date = new CustomDate();
                date.DateDescriptor = DateDescriptor.TextOnly;
                // Falls back to DateString when Date is null.
                date.Text = gedcomDate.Date ?? gedcomDate.DateString;
            }

            var (time, isUtc) = ParseTime(gedcomDate.Time);
            // Only the time of day goes into StartTime, so its date part is the DateTime minimum.
            // A missing or invalid time gives zero ticks with Unspecified kind.
            date.StartTime = new DateTime(time.Ticks, isUtc ? DateTimeKind.Utc : DateTimeKind.Unspecified);
            return date;
        }

        /// <summary>
        /// Returns null when the change date does not parse. The time is added only to a parsed
        /// date.
        /// </summary>
        internal static DateTime? ParseDateTime(GedcomFile.ChangeStamp changeStamp)
        {
            var (time, isUtc) = ParseTime(changeStamp.Time);
            DateTime? date = ParseChangeDate(changeStamp.Date);
            if (date.HasValue)
            {
                try
                {
                    // If the summed ticks fall outside the DateTime range, the constructor throws
                    // and the catch leaves the date without its time.
                    date = new DateTime(date.Value.Ticks + time.Ticks, isUtc ? DateTimeKind.Utc : DateTimeKind.Unspecified);
                }
                catch
                {
                }
            }
            return date;
        }

        /// <summary>
        /// A trailing 'Z' marks UTC and is stripped before splitting. Example: "13:45:07.2589Z"
        /// gives 13 h, 45 min, 7 s and 258 ms, with IsUtc true.
        /// </summary>
        private static (TimeSpan Time, bool IsUtc) ParseTime(string text)
        {
            if (String.IsNullOrWhiteSpace(text))
                return default;

            bool isUtc = StringExtensions.StringHelpers.EndsWithChar(text, 'Z');
            string[] parts = isUtc ? text.Substring(0, text.Length - 1).Split(':') : text.Split(':');
            int count = parts.Length;
            // Only "h:m" or "h:m:s" forms are accepted. Any other part count falls through to the
            // default result of zero time, not UTC.
            if (count >= 2 && count <= 3)
            {
                // Unparseable components come back as 0, so "xx:30" reads as 00:30 rather than
                // failing.
                int hours = ParseTimeComponent(parts[0]);
                int minutes = ParseTimeComponent(parts[1]);
                decimal seconds = 0m;
                if (count == 3)
                    seconds = ParseSecondsValue(parts[2]);

                if (hours >= 0 && hours <= 23 && minutes >= 0 && minutes <= 59 && seconds >= 0.000m && seconds <= 59.999m)
                {
                    int wholeSeconds = (int)Math.Truncate(seconds);
                    // Milliseconds are truncated, not rounded: 7.2589 s leaves 0.2589 × 1000 =
                    // 258.9, which becomes 258.
                    int milliseconds = (int)((seconds - wholeSeconds) * 1000m);
                    return (new TimeSpan(0, hours, minutes, wholeSeconds, milliseconds), isUtc);
                }
            }
            // An out-of-range value such as 24:00 also drops the UTC flag, because default is
            // (zero, false).
            return default;
        }

        /// <summary>
        /// Returns null for blank text, a failed regex match, or any unparseable day, year or
        /// month.
        /// </summary>
        private static DateTime? ParseChangeDate(string text)
        {
            if (!String.IsNullOrWhiteSpace(text))
            {
                Match match = ChangeDateRegex.Match(text);
                if (match.Success)
                {
                    string dayText = match.Groups[StringTable.cwao(40622)].Value;
                    string yearText = match.Groups[StringTable.cwao(40584)].Value;
                    string monthText = match.Groups[StringTable.cwao(40596)].Value;
                    if (int.TryParse(dayText, out int day) && int.TryParse(yearText, out int year) && Parsing.TokenParser.TryParseUnit(monthText, out int month, true))
                    {
                        try
                        {
                            // The DateTime constructor throws for impossible combinations such as
                            // day 31 in a 30-day month. The catch turns that into null.
                            return new DateTime(year, month, day);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false only when the text is non-blank but cannot be parsed. The caller then
        /// replaces the date with a TextOnly one.
        /// </summary>
        private static bool TryParseDateText(string text, out CustomDate date)
        {
            date = new CustomDate();
            if (String.IsNullOrWhiteSpace(text))
                return true;

            Match rangeMatch = DateRangeRegex.Match(text);
            if (rangeMatch.Success)
            {
                string prefix = rangeMatch.Groups[StringTable.cwao(42018)].Value;
                string infix = rangeMatch.Groups[StringTable.cwao(42032)].Value;

                // Only two prefix and infix pairings are accepted. The first pairing yields Span
                // and the second Range, and any mismatched pairing rejects the text.
                if (prefix == StringTable.cwao(42046))
                {
                    if (infix != StringTable.cwao(42068))
                        return false;
                    date.DateDescriptor = DateDescriptor.Span;
                }
                else if (prefix == StringTable.cwao(42058))
                {
                    if (infix != StringTable.cwao(42076))
                        return false;
                    date.DateDescriptor = DateDescriptor.Range;
                }
                else
                {
                    return false;
                }

                bool startValid = TryParseDateParts(rangeMatch.Groups[StringTable.cwao(42086)].Value, ref date, true);
                bool endValid = TryParseDateParts(rangeMatch.Groups[StringTable.cwao(42100)].Value, ref date, false);
                // The non-short-circuit & makes the end part parse and fill the End fields even
                // when the start part fails.
                return startValid & endValid;
            }

            Match qualifierMatch = DateQualifierRegex.Match(text);
            if (!qualifierMatch.Success)
            {
                // Text without a recognised qualifier is treated as a single exact date.
                date.DateDescriptor = DateDescriptor.Exact;
                return TryParseDateParts(text, ref date, true);
            }

            string dateText = qualifierMatch.Groups[StringTable.cwao(42114)].Value;
            string qualifier = qualifierMatch.Groups[StringTable.cwao(42126)].Value;

            // The same tokens that open and join a Span also serve as lone qualifiers, giving
            // FromOnly and ToOnly here. A qualifier outside this chain leaves the descriptor at
            // its CustomDate default.
            if (qualifier == StringTable.cwao(40560))
                date.DateDescriptor = DateDescriptor.About;
            else if (qualifier == StringTable.cwao(42158))
                date.DateDescriptor = DateDescriptor.Estimated;
            else if (qualifier == StringTable.cwao(42168))
                date.DateDescriptor = DateDescriptor.Calculated;
            else if (qualifier == StringTable.cwao(42138))
                date.DateDescriptor = DateDescriptor.Before;
            else if (qualifier == StringTable.cwao(42148))
                date.DateDescriptor = DateDescriptor.After;
            else if (qualifier == StringTable.cwao(42046))
                date.DateDescriptor = DateDescriptor.FromOnly;
            else if (qualifier == StringTable.cwao(42068))
                date.DateDescriptor = DateDescriptor.ToOnly;

            return TryParseDateParts(dateText, ref date, true);
        }

        /// <summary>
        /// Bootstrapper.cwdq runs before any table string is read for the regexes.
        /// </summary>
        static DateParser()
        {
            Bootstrapper.cwdq();
            // Each calendar's constructor builds its own regexes, so creating this list compiles
            // all calendar patterns once for the type.
            Calendars = new List<CalendarBase> { new GregorianCalendar2(), new JulianCalendar2(), new HebrewCalendar2(), new FrenchRepublicanCalendar2() };
            ChangeDateRegex = new Regex(StringTable.cwao(42178), RegexOptions.Compiled);
            DateRangeRegex = new Regex(StringTable.cwao(42378), RegexOptions.Compiled);
            DateQualifierRegex = new Regex(StringTable.cwao(42508), RegexOptions.Compiled);
        }

        /// <summary>
        /// NumberStyles.None rejects signs and surrounding whitespace, so "-1" and " 5" both give 0
        /// like blank or non-numeric text.
        /// </summary>
        internal static int ParseTimeComponent(string text)
        {
            if (String.IsNullOrWhiteSpace(text))
                return 0;
            if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out int val))
                return 0;
            return val;
        }

        /// <summary>
        /// Allows only digits and a decimal point in the invariant culture. Signs, spaces and
        /// exponents make the result 0.
        /// </summary>
        internal static decimal ParseSecondsValue(string text)
        {
            if (String.IsNullOrWhiteSpace(text))
                return 0m;
            if (!decimal.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal val))
                return 0m;
            return val;
        }

        /// <summary>
        /// Writes into either the Start or End fields of date, depending on isStart. When no
        /// calendar accepts the text it returns false and leaves date unchanged. A missing month is
        /// stored as 0 through GetValueOrDefault.
        /// </summary>
        internal static bool TryParseDateParts(string text, ref CustomDate date, bool isStart)
        {
            foreach (CalendarBase calendar in Calendars)
            {
                if (!calendar.IsValidDate(text, out int era, out int? day, out int? month, out int? year, false))
                    continue;

                if (isStart)
                {
                    date.StartCalendar = calendar.Descriptor;
                    date.StartEra = era;
                    date.StartDay = day;
                    date.StartMonth = month.GetValueOrDefault();
                    date.StartYear = year;
                }
                else
                {
                    date.EndCalendar = calendar.Descriptor;
                    date.EndEra = era;
                    date.EndDay = day;
                    date.EndMonth = month.GetValueOrDefault();
                    date.EndYear = year;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// BuildPatterns must run before IsValidDate, because it creates the regexes that method
        /// uses. Subclass constructors first set Calendar, Months and Name, which BuildPatterns
        /// reads.
        /// </summary>
        private abstract class CalendarBase
        {
            private Regex _regex;
            private Regex _regexExact;

            /// <summary>
            /// The properties Calendar, Months and Name are formatted into the regexes. A non-empty
            /// Name also turns on era support in SupportsEras.
            /// </summary>
            internal string Calendar { get; set; }
            internal string Months { get; set; }
            internal string Name { get; set; }
            internal CalendarDescriptor Descriptor { get; set; }
            internal bool IsActive { get; set; } = true;

            /// <summary>
            /// Builds two case-insensitive regexes. _regex adds the calendar marker and, when Name
            /// is set, an era suffix. _regexExact has only day, month names and year, and is
            /// consulted just when exactOnly is requested.
            /// </summary>
            internal void BuildPatterns(bool isActive)
            {
                IsActive = isActive;

                string eraFormat = StringTable.cwao(325084);
                // IsActive selects which calendar-marker format wraps Calendar.
                string calendarFormat = IsActive ? StringTable.cwao(56438) : StringTable.cwao(325136);
                string datePattern = StringTable.cwao(325150);
                string months = Months;
                string yearPattern = StringTable.cwao(325222);

                string exactPattern = String.Format(CultureInfo.InvariantCulture, StringTable.cwao(325510),
                    String.Format(CultureInfo.InvariantCulture, StringTable.cwao(325264), datePattern, months, yearPattern));
                string eraPattern = String.Format(CultureInfo.InvariantCulture, StringTable.cwao(325326), datePattern, months,
                    String.Format(CultureInfo.InvariantCulture, eraFormat, yearPattern, Name));
                string plainPattern = String.Format(CultureInfo.InvariantCulture, StringTable.cwao(325326), datePattern, months, yearPattern);
                string calendarPattern = String.Format(CultureInfo.InvariantCulture, calendarFormat, Calendar);

                string pattern = String.IsNullOrWhiteSpace(Name) ? plainPattern : eraPattern;
                pattern = String.Format(CultureInfo.InvariantCulture, StringTable.cwao(325440), calendarPattern, pattern);

                _regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                _regexExact = new Regex(exactPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            }

            /// <summary>Tries to convert the given date into its components.</summary>
            /// <param name="date">The string containing the date to parse.</param>
            /// <param name="era">The calendar's era.</param>
            /// <param name="day">The day of the given date.</param>
            /// <param name="month">The month of the given date.</param>
            /// <param name="year">The year of the given date.</param>
            /// <param name="exactOnly">True if the match must match the exact expression.</param>
            /// <returns>True if conversion was successful; false otherwise.</returns>
            internal bool IsValidDate(string date, out int era, out int? day, out int? month, out int? year, bool exactOnly = false)
            {
                return GetRegexGroups(date, out era, out day, out month, out year, exactOnly);
            }

            /// <summary>
            /// Outputs are reset first, so every false return leaves era 0, day and year null, and
            /// month 0.
            /// </summary>
            private bool GetRegexGroups(string input, out int era, out int? day, out int? month, out int? year, bool exactOnly = false)
            {
                string d, m, y, e;

                era = 0; day = null; month = 0; year = null;

                if (String.IsNullOrWhiteSpace(input))
                    return false;

                if (exactOnly && !_regexExact.IsMatch(input))
                    return false;

                Match match = _regex.Match(input);
                if (!match.Success)
                    return false;

                e = match.Groups[StringTable.cwao(325500)]?.Value;
                d = match.Groups[StringTable.cwao(40622)]?.Value;
                m = match.Groups[StringTable.cwao(40596)]?.Value;
                y = match.Groups[StringTable.cwao(40584)]?.Value;

                // An empty era group means era 1. Any era text means era 0, which HandleMatch
                // accepts only for calendars with a Name.
                era = String.IsNullOrEmpty(e) ? 1 : 0;

                if (int.TryParse(d, out var day_tmp))
                    day = day_tmp;
                else
                    day = null;

                // The base TryParseDay always succeeds and leaves year null for a missing or
                // non-numeric year.
                if (!TryParseDay(y, m, d, era, out year))
                    return false;

                // The parsed year is passed in because a calendar's month lookup may depend on it.
                month = ParseMonthName(m, year);

                return HandleMatch(era, day, month, year);
            }

            /// <summary>
            /// Returns true even when the year is absent. Completeness is judged later in
            /// HandleMatch.
            /// </summary>
            internal virtual bool TryParseDay(string yearText, string monthText, string dayText, int era, out int? year)
            {
                if (int.TryParse(yearText, out int value))
                    year = value;
                else
                    year = null;
                return true;
            }

            /// <summary>
            /// The defaults and era shift below change only these local copies. The caller's out
            /// values keep the raw day, month and year.
            /// </summary>
            private bool HandleMatch(int era, int? day, int? month, int? year)
            {
                // An explicit zero in any part is rejected. A subclass that leaves the base
                // ParseMonthName returning 0 therefore fails every match.
                if (year == 0 || month == 0 || day == 0)
                    return false;

                if (era == 0 && !SupportsEras())
                    return false;

                // A month with neither year nor day is rejected, as is a day with neither month
                // nor year. A year alone passes and is checked as day 1 of month 1.
                if (year == null && day == null && month > 0)
                    return false;

                if (day > 0 && month == null && year == null)
                    return false;

                if (day == null)
                    day = 1;
                if (month == null)
                    month = 1;

                // Era 0 years are mapped with no year zero: 44 becomes -43 and 1 becomes 0.
                if (era == 0 && year > 0)
                    year = -year + 1;

                return IsValidDate2(day, month, year);
            }

            /// <summary>
            /// The base calendar accepts nothing, so each usable calendar overrides this.
            /// </summary>
            internal virtual bool IsValidDate2(int? day, int? month, int? year)
            {
                return false;
            }

            internal virtual int GetDays(int? month)
            {
                return 0;
            }

            internal virtual int? ParseMonthName(string monthText, int? year)
            {
                return 0;
            }

            private bool SupportsEras()
            {
                return !String.IsNullOrEmpty(Name);
            }
        }

        /// <summary>
        /// Shares the base era, day and year handling. It supplies month names, month lengths and
        /// the Gregorian leap rule.
        /// </summary>
        private class GregorianCalendar2 : CalendarBase
        {
            /// <summary>
            /// Keyed by year length (365 or 366) and indexed by month number.
            /// </summary>
            private static readonly Dictionary<int, int[]> MonthDays;

            internal override bool TryParseDay(string yearText, string monthText, string dayText, int era, out int? year)
            {
                if (int.TryParse(yearText, out int value))
                    year = value;
                else
                    year = null;
                return true;
            }

            internal override int GetDays(int? month)
            {
                // Always reads the 366-day table, so February reports its leap-year length.
                if (month > 0 && month <= 12)
                    return MonthDays[366][month.Value];
                return 0;
            }

            internal override int? ParseMonthName(string monthText, int? year)
            {
                if (Parsing.TokenParser.TryParseUnit(monthText, out int month, true))
                    return month;
                return null;
            }

            internal override bool IsValidDate2(int? day, int? month, int? year)
            {
                if (year == null)
                    return false;

                int y = year.Value;
                // Example: 1900 is divisible by 100 but not by 400, so it is not leap; 2000 is
                // leap.
                bool isLeap = y % 4 == 0 && (y % 100 != 0 || y % 400 == 0);

                if (month.HasValue && (month <= 0 || month > 12))
                    return false;

                // With no month the day is not range-checked.
                if (month.HasValue)
                {
                    int maxDay = isLeap ? MonthDays[366][month.Value] : MonthDays[365][month.Value];
                    if (day.HasValue && (day <= 0 || day > maxDay))
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Sets Name, so this is the calendar that accepts era-suffixed dates. Eraless calendars
        /// reject era 0.
        /// </summary>
        private class JulianCalendar2 : CalendarBase
        {
            private static readonly Dictionary<int, int[]> MonthDays;

            public JulianCalendar2()
            {
                Descriptor = CalendarDescriptor.JulianCalendar;
                Calendar = StringTable.cwao(253978);
                Months = StringTable.cwao(325546);
                Name = StringTable.cwao(80044);
                BuildPatterns(true);
            }

            internal override bool TryParseDay(string yearText, string monthText, string dayText, int era, out int? year)
            {
                if (int.TryParse(yearText, out int value))
                    year = value;
                else
                    year = null;
                return true;
            }

            internal override int GetDays(int? month)
            {
                if (month > 0 && month <= 12)
                    return MonthDays[366][month.Value];
                return 0;
            }

            internal override int? ParseMonthName(string monthText, int? year)
            {
                if (Parsing.TokenParser.TryParseUnit(monthText, out int month, true))
                    return month;
                return null;
            }

            internal override bool IsValidDate2(int? day, int? month, int? year)
            {
                if (year == null)
                    return false;

                int y = year.Value;
                // Every year before -7 counts as leap, as does any year divisible by 4. For
                // example, -9 is leap and 5 is not.
                bool isLeap = y < -7 || y % 4 == 0;

                if (month.HasValue && (month <= 0 || month > 12))
                    return false;

                if (month.HasValue)
                {
                    int maxDay = isLeap ? MonthDays[366][month.Value] : MonthDays[365][month.Value];
                    if (day.HasValue && (day <= 0 || day > maxDay))
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Has no Name, so era-suffixed dates are never accepted here. Years pass through the base
        /// TryParseDay.
        /// </summary>
        private class HebrewCalendar2 : CalendarBase
        {
            /// <summary>
            /// MonthDays is keyed by the year length computed in IsValidDate2. LeapYears is indexed
            /// by year % 19, and a zero entry makes month 6 invalid for that year.
            /// </summary>
            private static readonly Dictionary<int, int[]> MonthDays;
            private static readonly int[] LeapYears;

            public HebrewCalendar2()
            {
                Descriptor = CalendarDescriptor.HebrewCalendar;
                Calendar = StringTable.cwao(325644);
                Months = StringTable.cwao(325660);
                BuildPatterns(true);
            }

            internal override int GetDays(int? month)
            {
                // Thirteen month numbers are recognised; months outside 1–13 give 0.
                switch (month.GetValueOrDefault())
                {
                    case 1:
                    case 2:
                    case 3:
                    case 5:
                    case 6:
                    case 8:
                    case 10:
                    case 12:
                        return 30;
                    case 4:
                    case 7:
                    case 9:
                    case 11:
                    case 13:
                        return 29;
                    default:
                        return 0;
                }
            }

            internal override int? ParseMonthName(string monthText, int? year)
            {
                // Unlike the other calendars, the month lookup receives the year.
                if (Parsing.TokenParser.TryParseCode(monthText, out int month, year, true))
                    return month;
                return null;
            }

            internal override bool IsValidDate2(int? day, int? month, int? year)
            {
                if (year == null)
                    return false;

                // Year lengths are taken as differences between consecutive year starts, so four
                // epoch values are needed to place this year's start and the next one's.
                int thisYear = DaysSinceEpoch(year.Value);
                int lastYear = DaysSinceEpoch(year.Value - 1);
                int nextYear = DaysSinceEpoch(year.Value + 1);
                int yearAfter = DaysSinceEpoch(year.Value + 2);
                int correction = 0;
                int nextCorrection = 0;
                // A year's start is delayed by 2 when the gap after it is 356 days and by 1 when
                // the gap before it is 382 days; the same holds for the next year's start.
                if (nextYear - thisYear == 356)
                    correction = 2;
                if (thisYear - lastYear == 382)
                    correction = 1;
                if (yearAfter - nextYear == 356)
                    nextCorrection = 2;
                if (nextYear - thisYear == 382)
                    nextCorrection = 1;
                // Example: DaysSinceEpoch gives 0 for year 1 and 355 for year 2, so with no
                // corrections year 1 is 355 days long.
                int yearLength = nextYear + nextCorrection - thisYear - correction;

                if (month.HasValue && (month <= 0 || month > 13))
                    return false;

                // Month 6 is allowed only in years whose LeapYears entry is non-zero.
                if (month.HasValue && (month <= 0 || (month == 6 && LeapYears[year.Value % 19] == 0)))
                    return false;

                // The day limit comes from the row for this year's computed length, so one month
                // number can have different limits in different years.
                if (month.HasValue && day.HasValue && (day <= 0 || day > MonthDays[yearLength][month.Value]))
                    return false;

                return true;
            }

            /// <summary>Computes the number of days since the first day of the first year 1 (arbitrarily chosen).</summary>
            /// <param name="year">The year to compute.</param>
            /// <returns>The number of days on the date provided since arbitrary point in the past.</returns>
            private static int DaysSinceEpoch(int year)
            {
                double mo;
                double md;
                int dt;

                // For year 2: mo = floor(236 × 0.0526…) = 12 and md = 12084 + 13753 × 12 = 177120.
                // That gives dt = 348 + floor(177120 / 25920) = 354.
                mo = Math.Floor(0.05263157894736842 * ((235 * year) - 234));
                md = 12084 + (13753 * mo);
                dt = (int)(29 * mo + Math.Floor(md / 25920.0));

                // For year 2, (3 × 355) % 7 = 1, which is below 3, so dt moves on to 355.
                if ((3 * (dt + 1)) % 7 < 3) dt++;
                return dt;
            }
        }

        /// <summary>
        /// Has no Name, so no eras. Month text is read with TokenParser.TryReadToken, not the unit
        /// or code parsers the other calendars use.
        /// </summary>
        private class FrenchRepublicanCalendar2 : CalendarBase
        {
            public FrenchRepublicanCalendar2()
            {
                Descriptor = CalendarDescriptor.FrenchRepublicanCalendar;
                Calendar = StringTable.cwao(325766);
                Months = StringTable.cwao(325786);
                BuildPatterns(true);
            }

            internal override int GetDays(int? month)
            {
                // Months 1–12 report 30 days and month 13 reports 6, the sextile length, whatever
                // the year.
                switch (month.GetValueOrDefault())
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                        return 30;
                    case 13:
                        return 6;
                    default:
                        return 0;
                }
            }

            internal override int? ParseMonthName(string monthText, int? year)
            {
                if (Parsing.TokenParser.TryReadToken(monthText, out int month, true))
                    return month;
                return null;
            }

            internal override bool IsValidDate2(int? day, int? month, int? year)
            {
                if (year == null)
                    return false;

                // Example: year 3 is sextile because 3 + 1 is divisible by 4, year 4 is not, and
                // every year above 16 or below 0 is.
                bool isSextile = year < 0 || year > 16 || (year + 1) % 4 == 0;

                if (month.HasValue && (month <= 0 || month > 13))
                    return false;

                int maxDay = 30;
                // Only month 13 varies, with 6 days in a sextile year and 5 otherwise. Every other
                // month, and a missing month, allows up to 30.
                if (month == 13)
                    maxDay = isSextile ? 6 : 5;

                if (day.HasValue && (day <= 0 || day > maxDay))
                    return false;

                return true;
            }
        }
    }
}

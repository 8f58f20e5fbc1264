/*
 * Turns GEDCOM-style date strings, which may start with a calendar escape, into CustomDate values.
 * GedcomToDate tries the Gregorian, Julian, French Republican and Hebrew parsers in that order.
 * The first parser whose patterns match, and whose calendar accepts the date, builds the result
 * through GedcomToDate2. That method splits the text into one or two dates and picks a descriptor
 * from the leading keyword. If no parser matches, a rewrite chosen by the language argument turns
 * quarter names, weekdays, ordinals and numeric dates into GEDCOM form and retries the Gregorian
 * parser; otherwise the text is kept as text only. Each parser subclass keeps its compiled regexes
 * in static dictionaries keyed by its type name.
 */
namespace Telvozo.MyFamilyTree
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// One parser per calendar is built during type initialization, so the first use of any member
    /// compiles every parser's regexes.
    /// </summary>
    internal class GedcomDateHelper
    {
        /// <summary>
        /// The four calendar parsers are shared by every call; GedcomToDate fixes the order in
        /// which they are tried.
        /// </summary>
        private static DateParser gregorian = new GregorianDateParser();
        private static DateParser julian = new JulianDateParser();
        private static DateParser hebrew = new HebrewDateParser();
        private static DateParser frenchRepublican = new FrenchRepublicanDateParser();
        /// <summary>
        /// The two cultures let ConvertNumericDate parse the same digits month-first (en-US) and
        /// day-first (en-GB). The en-US culture also formats every converted date.
        /// </summary>
        private static readonly CultureInfo firstCulture = CultureInfo.CreateSpecificCulture("en-US");
        private static readonly CultureInfo secondCulture = CultureInfo.CreateSpecificCulture("en-GB");
        /// <summary>
        /// The match is greedy, from the first "(" to the last ")", so nested or repeated
        /// parentheses end up in one match.
        /// </summary>
        private static Regex interpretedTextRegex = new Regex("\\(.*\\)", RegexOptions.Compiled);
        /// <summary>
        /// Drops an ordinal suffix only when it follows a digit and ends a word, so "3RD MAY"
        /// becomes "3 MAY" while "THURSDAY" is untouched.
        /// </summary>
        private static Regex ordinalRegex = new Regex("(?<=\\d)(ST|ND|RD|TH)\\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Only a weekday name at the very start is matched; one later in the text stays.
        /// </summary>
        private static Regex weekdayRegex = new Regex("^(MONDAY|TUESDAY|WEDNESDAY|THURSDAY|FRIDAY|SATURDAY|SUNDAY)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// The dash must have whitespace on both sides, so the hyphens inside "1900-04-13" never
        /// split a range.
        /// </summary>
        private static Regex rangeSplitRegex = new Regex("\\s+-\\s+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Matches three digit groups joined by "-", "/" or "." in any mix. The groups hold 1–4,
        /// 1–2 and 1–4 digits, so year-first and year-last forms both qualify.
        /// </summary>
        private static Regex numericDateRegex = new Regex("\\b\\d{1,4}[-/.]\\d{1,2}[-/.]\\d{1,4}\\b");

        /// <summary>
        /// This is the output shape of every converted numeric date, for example "13 APR 1900"
        /// after upper-casing.
        /// </summary>
        private const string GedcomFormat = "dd MMM yyyy";
        private const string RangeFormat = "BET {0} AND {1}";
        /// <summary>
        /// The placeholders are {0} for the first month, {1} for the last month and {2} for the
        /// year, so a quarter becomes a range of two month-year dates.
        /// </summary>
        private const string QuarterFormat = "BET {0} {2} AND {1} {2}";
        private const string QuarterMarker = "Q";

        /// <summary>
        /// These are the last-resort formats, parsed with the current UI culture. They cover
        /// year-first numeric forms and dates with spelled-out month names.
        /// </summary>
        private static readonly string[] generalFormats = {
            "d MMM yyyy", "d MMMM yyyy", GedcomFormat, "dd MMMM yyyy", "yyyy-MM-dd",
            "yyyy-M-d", "yyyy/MM/dd", "yyyy/M/d", "yyyy.MM.dd", "yyyy.M.d",
            "d-MMM-yyyy", "dd-MMM-yyyy", "d-MMMM-yyyy", "dd-MMMM-yyyy", "d. MMMM yyyy",
            "dd. MMMM yyyy", "d. MMM yyyy", "dd. MMM yyyy", "yyyyMMdd", "d MMM, yyyy"
        };

        /// <summary>
        /// These month-first formats are parsed with en-US; "3/4/1900" reads as 4 March here.
        /// </summary>
        private static readonly string[] firstFormats = {
            "M/d/yyyy", "MM/dd/yyyy", "M-d-yyyy", "MM-dd-yyyy", "M.d.yyyy", "MM.dd.yyyy", "M/d/yy", "MM/dd/yy",
            "MMM d yyyy", "MMM dd yyyy", "MMMM d yyyy", "MMMM dd yyyy", "MMM d, yyyy", "MMM dd, yyyy", "MMMM d, yyyy", "MMMM dd, yyyy"
        };

        /// <summary>
        /// These day-first formats are parsed with en-GB; "3/4/1900" reads as 3 April here.
        /// </summary>
        private static readonly string[] secondFormats = {
            "d/M/yyyy", "dd/MM/yyyy", "d-M-yyyy", "dd-MM-yyyy", "d.M.yyyy", "dd.MM.yyyy", "d/M/yy", "dd/MM/yy",
            "d MMM yyyy", "dd MMM yyyy", "d MMMM yyyy", "dd MMMM yyyy", "d-MMM-yyyy", "dd-MMM-yyyy", "d-MMMM-yyyy", "dd-MMMM-yyyy"
        };

        /// <summary>
        /// Each allow flag can skip its calendar. The language value 1 retries after
        /// ConvertQuarterDate, 2 retries after PrepareDate, and any other value goes straight to
        /// the text-only result. Example: "@#DJULIAN@ 5 MAR 1700" fails every Gregorian pattern,
        /// because that anchor accepts only the Gregorian escape or none, and is then accepted by
        /// the Julian parser.
        /// </summary>
        internal static CustomDate GedcomToDate(string gedcomDate, bool allowGregorian = true, bool allowJulian = true, bool allowFrenchRepublican = true, bool allowHebrew = true, int language = 0)
        {
            CustomDate result;

            if (allowGregorian && gregorian.ParseCorrectDate(gedcomDate))
            {
                result = GedcomToDate2(gedcomDate, gregorian);
                return result;
            }

            if (allowJulian && julian.ParseCorrectDate(gedcomDate))
            {
                result = GedcomToDate2(gedcomDate, julian);
                // The non-Gregorian branches stamp their calendar on the result. The Gregorian
                // branch leaves CalendarType as CustomDate starts it.
                result.CalendarType = CalendarDescriptor.JulianCalendar;
                return result;
            }

            if (allowFrenchRepublican && frenchRepublican.ParseCorrectDate(gedcomDate))
            {
                result = GedcomToDate2(gedcomDate, frenchRepublican);
                result.CalendarType = CalendarDescriptor.FrenchRepublicanCalendar;
                return result;
            }

            if (allowHebrew && hebrew.ParseCorrectDate(gedcomDate))
            {
                result = GedcomToDate2(gedcomDate, hebrew);
                result.CalendarType = CalendarDescriptor.HebrewCalendar;
                return result;
            }

            // An empty string means no rewrite was made, so the Gregorian retry below is skipped.
            string converted = string.Empty;
            if (language == 1)
            {
                converted = ConvertQuarterDate(gedcomDate);
            }
            else if (language == 2)
            {
                converted = PrepareDate(gedcomDate);
            }

            // Rewritten text carries no calendar escape, so only the Gregorian parser is tried on
            // it. A rewrite that still fails to parse falls through to the text-only result.
            if (language > 0 && !String.IsNullOrWhiteSpace(converted) && gregorian.ParseCorrectDate(converted))
            {
                result = GedcomToDate2(converted, gregorian);
                return result;
            }

            // Nothing parsed, so the original text is kept, minus one enclosing pair of
            // parentheses.
            return new CustomDate {
                DateDescriptor = DateDescriptor.TextOnly,
                Text = RemoveApprox(gedcomDate)
            };
        }

        /// <summary>
        /// The entries from ParseDate fill the result: one entry fills the start fields, and two
        /// fill the start and end fields. For any other count the result is returned as first
        /// constructed, with no fields set.
        /// </summary>
        private static CustomDate GedcomToDate2(string gedcomDate, DateParser parser)
        {
            var result = new CustomDate();
            // Null or blank input gives a CustomDate with nothing set.
            if (String.IsNullOrWhiteSpace(gedcomDate))
            {
                return result;
            }

            // Text wholly inside parentheses is kept as text without those parentheses. Unlike
            // RemoveApprox, the inner text is not trimmed here.
            if (gedcomDate.StartsWith("(", StringComparison.OrdinalIgnoreCase) && gedcomDate.EndsWith(")", StringComparison.OrdinalIgnoreCase))
            {
                result.Text = gedcomDate.Substring(1, gedcomDate.Length - 2);
                result.DateDescriptor = DateDescriptor.TextOnly;
                return result;
            }

            // ParseDate returns one entry per piece that parsed, so a range whose second piece
            // fails leaves a single entry.
            var dates = parser.ParseDate(gedcomDate).ToArray();
            if (dates.Length == 1)
            {
                // An entry that carries text makes the whole result text only. The descriptor
                // changes only when the text is still non-blank after RemoveApprox.
                if (!String.IsNullOrWhiteSpace(dates[0].Text))
                {
                    result.Text = RemoveApprox(dates[0].Text);
                    result.DateDescriptor = !String.IsNullOrWhiteSpace(result.Text) ? DateDescriptor.TextOnly : result.DateDescriptor;
                }
                else
                {
                    // Day and Year stay null where the parser left them unset. Era falls back to
                    // 1, meaning not BC.
                    result.StartDay = dates[0]?.Day;
                    result.StartMonth = dates[0].Month;
                    result.StartYear = dates[0]?.Year;
                    result.StartEra = dates[0]?.Era ?? 1;
                    // Passing true makes a date with no leading keyword count as Exact, and makes
                    // FROM or TO alone count as open-ended.
                    result.DateDescriptor = parser.GetDateDescriptor(gedcomDate, true);
                    if (result.DateDescriptor == DateDescriptor.Interpreted)
                    {
                        // For "INT 1900 (about then)", the greedy match takes "(about then)" and
                        // RemoveApprox peels it to "about then".
                        string interpreted = interpretedTextRegex.Match(gedcomDate).Value;
                        result.InterpretedText = RemoveApprox(interpreted);
                    }
                }
            }
            else if (dates.Length == 2)
            {
                // Text-only applies only when both entries carry text; otherwise both dates are
                // copied field by field.
                if (!String.IsNullOrWhiteSpace(dates[0].Text) && !String.IsNullOrWhiteSpace(dates[1].Text))
                {
                    result.Text = RemoveApprox(dates[0].Text);
                    result.DateDescriptor = !String.IsNullOrWhiteSpace(result.Text) ? DateDescriptor.TextOnly : result.DateDescriptor;
                }
                else
                {
                    result.StartDay = dates[0]?.Day;
                    result.StartMonth = dates[0].Month;
                    result.StartYear = dates[0]?.Year;
                    result.StartEra = dates[0]?.Era ?? 1;
                    result.EndDay = dates[1]?.Day;
                    result.EndMonth = dates[1]?.Month ?? 0;
                    result.EndYear = dates[1]?.Year;
                    result.EndEra = dates[1]?.Era ?? 1;
                    // Passing false makes "BET 1900 AND 1910" a Range and "FROM 1900 TO 1910" a
                    // Span. Two dates with no keyword also count as a Span.
                    result.DateDescriptor = parser.GetDateDescriptor(gedcomDate, false);
                }
            }

            return result;
        }

        /// <summary>
        /// Strips exactly one outer pair of parentheses and trims what was inside, so "(ABT 1900)"
        /// gives "ABT 1900". Null, empty or unwrapped text comes back unchanged.
        /// </summary>
        private static string RemoveApprox(string gedcomDate)
        {
            if (String.IsNullOrEmpty(gedcomDate))
            {
                return gedcomDate;
            }

            if (gedcomDate.StartsWith("(", StringComparison.OrdinalIgnoreCase) && gedcomDate.EndsWith(")", StringComparison.OrdinalIgnoreCase))
            {
                return gedcomDate.Substring(1, gedcomDate.Length - 2).Trim();
            }
            return gedcomDate;
        }

        private static string PrepareDate(string gedcomDate)
        {
            // Upper-casing with the invariant culture lets month names, weekdays and suffixes
            // match the upper-case keywords and formats used later.
            gedcomDate = gedcomDate != null ? gedcomDate.Trim().ToUpperInvariant() : null;
            if (String.IsNullOrWhiteSpace(gedcomDate))
            {
                // An empty result tells GedcomToDate that there is nothing to retry.
                return string.Empty;
            }

            return NormalizeDate(gedcomDate);
        }

        /// <summary>
        /// Recognizes quarter notations at fixed character positions and rewrites each as a
        /// three-month range. Text it doesn't recognize is passed to NormalizeDate.
        /// </summary>
        private static string ConvertQuarterDate(string gedcomDate)
        {
            gedcomDate = gedcomDate != null ? gedcomDate.Trim().ToUpperInvariant() : null;
            if (String.IsNullOrWhiteSpace(gedcomDate))
            {
                return string.Empty;
            }

            int length = gedcomDate.Length;
            // Both long forms need at least 16 characters, so the fixed Substring offsets below
            // stay in range.
            if (length >= 16)
            {
                // This is the year-first form. In "1850 Q JAN-FEB-MAR", index 5 is "Q", the month
                // starts at index 7 and the year fills indexes 0–3, giving "BET JAN 1850 AND MAR
                // 1850".
                if (gedcomDate.Substring(5, 1).ToUpperInvariant() == QuarterMarker)
                {
                    string firstMonth = gedcomDate.Substring(7, 3).ToUpperInvariant();
                    string year = gedcomDate.Substring(0, 4).ToUpperInvariant();
                    switch (firstMonth)
                    {
                        case "JAN":
                            return string.Format(QuarterFormat, "JAN", "MAR", year);
                        case "APR":
                            return string.Format(QuarterFormat, "APR", "JUN", year);
                        case "JUL":
                            return string.Format(QuarterFormat, "JUL", "SEP", year);
                        case "OCT":
                            return string.Format(QuarterFormat, "OCT", "DEC", year);
                    }
                }
                else
                {
                    // This is the label-first form: an 11-character label, a space, then a
                    // four-character year. "3RD QUARTER 1850" becomes "BET JUL 1850 AND SEP 1850",
                    // and "2E KWARTAAL 1850" becomes "BET APR 1850 AND JUN 1850".
                    string quarter = gedcomDate.Substring(0, 11).ToUpperInvariant();
                    string year = gedcomDate.Substring(12, 4).ToUpperInvariant();
                    switch (quarter)
                    {
                        case "1ST QUARTER":
                        case "1E KWARTAAL":
                            return string.Format(QuarterFormat, "JAN", "MAR", year);
                        case "2ND QUARTER":
                        case "2E KWARTAAL":
                            return string.Format(QuarterFormat, "APR", "JUN", year);
                        case "3RD QUARTER":
                        case "3E KWARTAAL":
                            return string.Format(QuarterFormat, "JUL", "SEP", year);
                        case "4TH QUARTER":
                        case "4E KWARTAAL":
                            return string.Format(QuarterFormat, "OCT", "DEC", year);
                    }
                }
            }

            // Text under 8 characters cannot hold the "KW" form, whose year is read from indexes
            // 4–7.
            if (length < 8)
            {
                return NormalizeDate(gedcomDate);
            }

            // Despite its name, shortYear holds four characters. "KW4 1850" gives prefix "KW4" and
            // year "1850", which become "BET OCT 1850 AND DEC 1850".
            string prefix = gedcomDate.Substring(0, 3).ToUpperInvariant();
            string shortYear = gedcomDate.Substring(4, 4).ToUpperInvariant();
            switch (prefix)
            {
                case "KW1":
                    return string.Format(QuarterFormat, "JAN", "MAR", shortYear);
                case "KW2":
                    return string.Format(QuarterFormat, "APR", "JUN", shortYear);
                case "KW3":
                    return string.Format(QuarterFormat, "JUL", "SEP", shortYear);
                case "KW4":
                    return string.Format(QuarterFormat, "OCT", "DEC", shortYear);
            }

            // Text that no quarter form fits, including unmatched long forms, gets the general
            // normalization.
            return NormalizeDate(gedcomDate);
        }

        /// <summary>
        /// The steps run in a fixed order: strip a leading weekday, strip ordinal suffixes, rewrite
        /// numeric dates, then turn a dashed pair into a range. "SUNDAY, 3RD MAY 1900" becomes ",
        /// 3RD MAY 1900", then "3RD MAY 1900" after trimming spaces and commas, then "3 MAY 1900".
        /// </summary>
        private static string NormalizeDate(string text)
        {
            text = text != null ? text.Trim() : null;
            if (String.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }

            // The weekday step runs only on text of 11 or more characters.
            if (text.Length >= 11)
            {
                text = weekdayRegex.Replace(text, string.Empty).Trim(' ', ',');
            }

            text = ordinalRegex.Replace(text, string.Empty);
            // The matches are taken from the text before the loop starts, and Replace swaps every
            // copy of a matched string. Example: "1900-04-13 - 1900-05-01" becomes "13 APR 1900 -
            // 01 MAY 1900", which ConvertRange turns into "BET 13 APR 1900 AND 01 MAY 1900".
            foreach (Match match in numericDateRegex.Matches(text))
            {
                text = text.Replace(match.ToString(), ConvertNumericDate(match.ToString()));
            }

            return ConvertRange(text);
        }

        /// <summary>
        /// Picks a reading for an ambiguous numeric date. When only one of the US and UK readings
        /// parses, that reading wins: "12/25/1900" and "25/12/1900" both give "25 DEC 1900". When
        /// both readings parse, the US reading is used only if its month equals its day, as in
        /// "04/04/1900". Otherwise the general formats decide, and if none of them fits the text
        /// comes back unchanged.
        /// </summary>
        private static string ConvertNumericDate(string text)
        {
            DateTime firstDate;
            DateTime secondDate;
            DateTime otherDate;
            bool isFirst = DateTime.TryParseExact(text, firstFormats, firstCulture, DateTimeStyles.AllowWhiteSpaces, out firstDate);
            bool isSecond = DateTime.TryParseExact(text, secondFormats, secondCulture, DateTimeStyles.AllowWhiteSpaces, out secondDate);

            // When month and day are equal both readings give the same date, so taking the US one
            // loses nothing.
            if (isFirst && isSecond && firstDate.Month == firstDate.Day)
            {
                return firstDate.ToString(GedcomFormat, firstCulture).ToUpperInvariant();
            }

            if (isFirst && !isSecond)
            {
                return firstDate.ToString(GedcomFormat, firstCulture).ToUpperInvariant();
            }

            if (isSecond && !isFirst)
            {
                return secondDate.ToString(GedcomFormat, firstCulture).ToUpperInvariant();
            }

            // This step is reached when neither reading parsed, as for year-first "1900-04-13", or
            // when both parsed but disagree.
            if (DateTime.TryParseExact(text, generalFormats, CultureInfo.CurrentUICulture, DateTimeStyles.AllowWhiteSpaces, out otherDate))
            {
                return otherDate.ToString(GedcomFormat, firstCulture).ToUpperInvariant();
            }

            return text;
        }

        /// <summary>
        /// Only a split into exactly two parts becomes a range: "1900 - 1910" gives "BET 1900 AND
        /// 1910". Text with no dash or with several dashes comes back as it was.
        /// </summary>
        private static string ConvertRange(string text)
        {
            string[] parts = rangeSplitRegex.Split(text);
            if (parts.Length != 2)
            {
                return text;
            }

            return string.Format(RangeFormat, parts[0].Trim(), parts[1].Trim());
        }

        /// <summary>
        /// ParseDate and AddDate produce these entries. Era is 0 for BC and 1 otherwise. Day and
        /// Year stay null when their value was zero, and Month is 0 when no month name was found.
        /// </summary>
        internal class DateTimeBC
        {
            internal int Era { get; set; }
            internal int? Day { get; set; }
            internal int Month { get; set; }
            internal int? Year { get; set; }
            internal string Text { get; set; }
        }

        /// <summary>
        /// Base of the calendar parsers. A subclass sets Anchor, MonthRegex, YearRegex and
        /// DualYearRegex and then calls ConfigureRegexes, which composes every pattern from those
        /// four strings. Subclasses override ParseMonth, and may override ParseSimpleCustomDate and
        /// TryDualYear to handle years written with a slash.
        /// </summary>
        internal abstract class DateParser
        {
            /// <summary>
            /// Anchor is a regex for the calendar escape that must, or in the Gregorian case may,
            /// open the text. DualYearRegex finds the year at the end of stripped text.
            /// </summary>
            internal string Anchor { get; set; }
            internal string MonthRegex { get; set; }
            internal string YearRegex { get; set; }
            internal string DayRegex { get; set; }
            internal string DualYearRegex { get; set; }
            private CalendarDescriptor cal;
            private CalendarBase calendar;
            /// <summary>
            /// These two regexes are static and shared by every subclass; each ConfigureRegexes
            /// call reassigns them with the same patterns. StripParentheses and the BC checks
            /// depend on at least one parser having been configured.
            /// </summary>
            private static Regex parenthesesRegex;
            private static Regex bcRegex;
            /// <summary>
            /// Each dictionary is keyed by GetType().Name, so all instances of one subclass share a
            /// single regex set. Configuring another instance of that subclass replaces the set for
            /// all of them.
            /// </summary>
            private static Dictionary<string, Regex> patternregexes = new Dictionary<string, Regex>();
            private static Dictionary<string, Regex> betweenregexes = new Dictionary<string, Regex>();
            private static Dictionary<string, Regex> approxregexes = new Dictionary<string, Regex>();
            private static Dictionary<string, Regex> beforeafterregexes = new Dictionary<string, Regex>();
            private static Dictionary<string, Regex> spanregexes = new Dictionary<string, Regex>();
            private static Dictionary<string, Regex> toregexes = new Dictionary<string, Regex>();
            private static Dictionary<string, Regex> fromregexes = new Dictionary<string, Regex>();
            private static Dictionary<string, Regex> interpretedregexes = new Dictionary<string, Regex>();
            private static Dictionary<string, Regex> descriptorregexes = new Dictionary<string, Regex>();
            private static Dictionary<string, Regex> monthsregexes = new Dictionary<string, Regex>();
            private static Dictionary<string, Regex> yearregexes = new Dictionary<string, Regex>();
            private static Dictionary<string, Regex> dayregexes = new Dictionary<string, Regex>();
            private static Dictionary<string, Regex> daypartregexes = new Dictionary<string, Regex>();
            private static Dictionary<string, Regex> yearpartregexes = new Dictionary<string, Regex>();
            private static Dictionary<string, Regex> issplitregexes = new Dictionary<string, Regex>();
            /// <summary>
            /// These are the keywords StripOut removes before the day, month and year are read.
            /// </summary>
            private static readonly string[] StripOuts = {
                "ABOUT", "ABT", "CALCULATED", "CAL", "ESTIMATED", "EST", "BET", "AND",
                "FROM", "TO", "INT", "BEFORE", "BEF", "AFTER", "AFT"
            };

            private static readonly char[] StartEndChars = new char[] { '(', ')' };

            /// <summary>
            /// Each regex property below works the same way. The getter looks up this subclass's
            /// entry and gives null until ConfigureRegexes has stored one, and the setter replaces
            /// the entry for every instance of the subclass.
            /// </summary>
            public Regex PatternRegex
            {
                get
                {
                    Regex value;
                    if (!patternregexes.TryGetValue(GetType().Name, out value))
                        return null;
                    else
                        return value;
                }
                set { patternregexes[GetType().Name] = value; }
            }

            /// <summary>
            /// This property holds the "BET date AND date" pattern.
            /// </summary>
            public Regex BetweenRegex
            {
                get
                {
                    Regex value;
                    if (!betweenregexes.TryGetValue(GetType().Name, out value))
                        return null;
                    else
                        return value;
                }
                set { betweenregexes[GetType().Name] = value; }
            }

            /// <summary>
            /// This property holds the leading-keyword pattern used by GetDateDescriptor.
            /// </summary>
            public Regex Descriptor
            {
                get
                {
                    Regex value;
                    if (!descriptorregexes.TryGetValue(GetType().Name, out value))
                        return null;
                    else
                        return value;
                }
                set { descriptorregexes[GetType().Name] = value; }
            }

            /// <summary>
            /// This property holds the "INT date (text)" pattern.
            /// </summary>
            public Regex Interpreted
            {
                get
                {
                    Regex value;
                    if (!interpretedregexes.TryGetValue(GetType().Name, out value))
                        return null;
                    else
                        return value;
                }
                set { interpretedregexes[GetType().Name] = value; }
            }

            /// <summary>
            /// This property holds the ABT, CAL and EST families, each in short and long spelling.
            /// </summary>
            public Regex ApproxRegex
            {
                get
                {
                    Regex value;
                    if (!approxregexes.TryGetValue(GetType().Name, out value))
                        return null;
                    else
                        return value;
                }
                set { approxregexes[GetType().Name] = value; }
            }

            /// <summary>
            /// This property holds the BEF and AFT families.
            /// </summary>
            public Regex BeforeAfterRegex
            {
                get
                {
                    Regex value;
                    if (!beforeafterregexes.TryGetValue(GetType().Name, out value))
                        return null;
                    else
                        return value;
                }
                set { beforeafterregexes[GetType().Name] = value; }
            }

            /// <summary>
            /// This property holds "FROM date" with no end.
            /// </summary>
            public Regex From
            {
                get
                {
                    Regex value;
                    if (!fromregexes.TryGetValue(GetType().Name, out value))
                        return null;
                    else
                        return value;
                }
                set { fromregexes[GetType().Name] = value; }
            }

            /// <summary>
            /// This property holds "TO date" with no start.
            /// </summary>
            public Regex To
            {
                get
                {
                    Regex value;
                    if (!toregexes.TryGetValue(GetType().Name, out value))
                        return null;
                    else
                        return value;
                }
                set { toregexes[GetType().Name] = value; }
            }

            /// <summary>
            /// This property holds "FROM date TO date".
            /// </summary>
            public Regex SpanRegex
            {
                get
                {
                    Regex value;
                    if (!spanregexes.TryGetValue(GetType().Name, out value))
                        return null;
                    else
                        return value;
                }
                set { spanregexes[GetType().Name] = value; }
            }

            /// <summary>
            /// This property holds the month-name alternation alone, used to find and read a month
            /// anywhere in a piece.
            /// </summary>
            public Regex Months
            {
                get
                {
                    Regex value;
                    if (!monthsregexes.TryGetValue(GetType().Name, out value))
                        return null;
                    else
                        return value;
                }
                set { monthsregexes[GetType().Name] = value; }
            }

            /// <summary>
            /// This property holds the bare year pattern, which skips numbers that a month name
            /// follows.
            /// </summary>
            public Regex Year
            {
                get
                {
                    Regex value;
                    if (!yearregexes.TryGetValue(GetType().Name, out value))
                        return null;
                    else
                        return value;
                }
                set { yearregexes[GetType().Name] = value; }
            }

            /// <summary>
            /// This property holds the day pattern that TryDualYear and IsValidDate use.
            /// </summary>
            public Regex Days
            {
                get
                {
                    Regex value;
                    if (!dayregexes.TryGetValue(GetType().Name, out value))
                        return null;
                    else
                        return value;
                }
                set { dayregexes[GetType().Name] = value; }
            }

            /// <summary>
            /// This property holds the day pattern that ParseSimpleCustomDate uses.
            /// </summary>
            public Regex DayPartRegex
            {
                get
                {
                    Regex value;
                    if (!daypartregexes.TryGetValue(GetType().Name, out value))
                        return null;
                    else
                        return value;
                }
                set { daypartregexes[GetType().Name] = value; }
            }

            /// <summary>
            /// This property holds the year pattern anchored at the end of the text.
            /// </summary>
            public Regex YearPartRegex
            {
                get
                {
                    Regex value;
                    if (!yearpartregexes.TryGetValue(GetType().Name, out value))
                        return null;
                    else
                        return value;
                }
                set { yearpartregexes[GetType().Name] = value; }
            }

            /// <summary>
            /// This property holds the pattern for the first year, which ParseDate uses to cut a
            /// range in two.
            /// </summary>
            public Regex SplitSpan
            {
                get
                {
                    Regex value;
                    if (!issplitregexes.TryGetValue(GetType().Name, out value))
                        return null;
                    else
                        return value;
                }
                set { issplitregexes[GetType().Name] = value; }
            }

            /// <summary>
            /// ParseMonth results are numbered in this calendar. IsValidDate uses it to apply the
            /// Hebrew month shift.
            /// </summary>
            internal CalendarDescriptor CalendarType
            {
                get { return this.cal; }
                set { this.cal = value; }
            }

            /// <summary>
            /// This calendar object checks leap years and the final year-month-day combination.
            /// </summary>
            internal CalendarBase Calendar
            {
                get { return this.calendar; }
                set { this.calendar = value; }
            }

            protected DateParser()
            {
            }

            /// <summary>
            /// Must run after Anchor, MonthRegex, YearRegex and DualYearRegex are set, because
            /// every pattern is built from them.
            /// </summary>
            internal void ConfigureRegexes()
            {
                parenthesesRegex = new Regex("[()]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                bcRegex = new Regex("\\bB\\.?\\s?C\\.?(E\\.?)?(?!\\w)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

                // A date is a year alone, a month and year, or a day, month and year. A day with
                // no month never matches, so "5 1900" fails every full pattern.
                string date = "(((\\d{1,2}\\s+)?" + this.MonthRegex + "\\s+)?" + this.YearRegex + ")";

                // Every full pattern is anchored at both ends and allows optional whitespace after
                // the escape. "ABT 1900 OR SO" therefore fails them all.
                string patternRegexString = "^" + this.Anchor + "\\s*" + date + "$";
                string patternBetween = "^" + this.Anchor + "\\s*BET\\s+" + date + "\\s+AND\\s+" + date + "$";
                string patternApprox = "^" + this.Anchor + "\\s*(ABT|ABOUT|CAL|CALCULATED|EST|ESTIMATED)\\s+" + date + "$";
                string patternBeforeAfter = "^" + this.Anchor + "\\s*(BEF|BEFORE|AFT|AFTER)\\s+" + date + "$";
                string patternSpan = "^" + this.Anchor + "\\s*FROM\\s+" + date + "\\s+TO\\s+" + date + "$";
                string patternFrom = "^" + this.Anchor + "\\s*FROM\\s+" + date + "$";
                string patternTo = "^" + this.Anchor + "\\s*TO\\s+" + date + "$";
                // The interpreted form needs a trailing parenthesised phrase after the date, with
                // any content inside it.
                string patternInterpreted = "^" + this.Anchor + "\\s*INT\\s+" + date + "\\s*\\(.*\\)$";
                string patternSplit = "(" + this.YearRegex + ")";

                // The lookbehind lets a keyword match only at the start, after an optional escape.
                // In "FROM 1900 TO 1910" it finds FROM, not TO.
                this.Descriptor = new Regex("(?<=^(" + this.Anchor + ")?\\s*)(ABT|ABOUT|CAL|CALCULATED|EST|ESTIMATED|BEF|BEFORE|AFT|AFTER|BET|FROM|TO|INT)\\s+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                this.PatternRegex = new Regex(patternRegexString, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                this.BetweenRegex = new Regex(patternBetween, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                this.ApproxRegex = new Regex(patternApprox, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                this.BeforeAfterRegex = new Regex(patternBeforeAfter, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                this.SpanRegex = new Regex(patternSpan, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                this.To = new Regex(patternTo, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                this.From = new Regex(patternFrom, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                this.Interpreted = new Regex(patternInterpreted, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                this.Months = new Regex(this.MonthRegex, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                this.Year = new Regex(this.YearRegex, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                this.SplitSpan = new Regex(patternSplit, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                // Matches one or two digits followed by whitespace and a letter, so "5 MAR 1700"
                // yields 5 while the digits of a year do not.
                this.Days = new Regex("\\b\\d{1,2}(?=\\s+\\p{L})", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                this.YearPartRegex = new Regex(this.DualYearRegex, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                // Matches one or two digits at the start, after an optional escape, that
                // whitespace follows. For "5 MAR 1700" it yields 5; for "1700" it yields nothing,
                // since "17" is followed by a digit.
                this.DayPartRegex = new Regex("(?<=^(" + this.Anchor + ")?\\s*)\\d{1,2}(?=\\s)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            }

            /// <summary>
            /// A string passes if it has an accepted shape, or is wholly inside parentheses, and
            /// IsValidDate also accepts its date.
            /// </summary>
            internal bool ParseCorrectDate(string toParse)
            {
                if (this.PatternRegex.IsMatch(toParse)
                    || this.BetweenRegex.IsMatch(toParse)
                    || this.ApproxRegex.IsMatch(toParse)
                    || this.BeforeAfterRegex.IsMatch(toParse)
                    || this.SpanRegex.IsMatch(toParse)
                    || this.From.IsMatch(toParse)
                    || this.To.IsMatch(toParse)
                    || this.IsApproxDate(toParse)
                    || this.Interpreted.IsMatch(toParse))
                {
                    return this.IsValidDate(toParse);
                }

                return false;
            }

            /// <summary>
            /// Any text wrapped in parentheses counts here, whatever it contains.
            /// </summary>
            internal bool IsApproxDate(string toParse)
            {
                return toParse.StartsWith("(", StringComparison.InvariantCulture) && toParse.EndsWith(")", StringComparison.InvariantCulture);
            }

            /// <summary>
            /// Builds a year, month and day from the text and asks the calendar whether they form a
            /// real date. A missing month or day counts as 1, so "1900" is checked as 1 January
            /// 1900.
            /// </summary>
            internal virtual bool IsValidDate(string toParse)
            {
                // The BC test runs on the raw text, before StripOut can change it.
                bool isBC = bcRegex.IsMatch(toParse);
                string stripped = this.StripOut(toParse);
                Match yearMatch = this.YearPartRegex.Match(stripped);
                // The text is cut just after the year that ends the stripped text. With "1900
                // 1910" from "BET 1900 AND 1910", that is the full length, so one piece remains;
                // Year then finds 1900 first.
                var parts = StringExtensions.SplitAfterCount(stripped, new[] { yearMatch.Index + yearMatch.Length }).Where(i => !String.IsNullOrWhiteSpace(i));
                foreach (var part in parts)
                {
                    int year;
                    int month;
                    int day;
                    string yearString = this.YearPartRegex.Match(part).Value;
                    // A year with a slash goes to TryDualYear. The base version rejects it, and
                    // only the Gregorian override can accept one.
                    if (yearString.IndexOf('/') >= 0)
                    {
                        if (!this.TryDualYear(part, yearString, isBC, out year))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // If no year is found, year stays 0 and the zero check below rejects the
                        // date.
                        int.TryParse(this.Year.Match(part).Value, NumberStyles.None, CultureInfo.InvariantCulture, out year);
                    }

                    Match monthMatch = this.Months.Match(part);
                    if (monthMatch.Success)
                    {
                        month = this.ParseMonth(monthMatch.Value);
                        // In a year the calendar reports as not leap, month numbers above 7 drop
                        // by one; NSN, numbered 8, is checked as 7.
                        if (this.CalendarType == CalendarDescriptor.HebrewCalendar && !this.Calendar.IsLeapYear(year) && month > 7)
                        {
                            month--;
                        }
                    }
                    else
                    {
                        month = 1;
                    }

                    if (!int.TryParse(this.Days.Match(part).Value, NumberStyles.None, CultureInfo.InvariantCulture, out day))
                    {
                        day = 1;
                    }

                    // A zero from any part rejects the date; "00 JAN 1900" fails because its day
                    // parses as 0.
                    if (day == 0 || month == 0 || year == 0)
                    {
                        return false;
                    }

                    // The method returns inside the loop, so only the first non-blank piece is
                    // checked.
                    return this.Calendar.IsValidDate(new Date(year, month, day, null, null, null));
                }

                // Reached when no non-blank piece remains, for example "()" once its parentheses
                // are stripped.
                return true;
            }

            internal virtual int ParseMonth(string s)
            {
                return 0;
            }

            /// <summary>
            /// Parentheses are removed, the text is cut just after its first year, and each
            /// non-blank piece is parsed on its own.
            /// </summary>
            internal IEnumerable<DateTimeBC> ParseDate(string dateToParse)
            {
                string original = dateToParse;
                dateToParse = StripParentheses(dateToParse);
                Match splitMatch = this.SplitSpan.Match(dateToParse);
                // "BET 1 JAN 1900 AND 5 MAR 1910" is cut after the first year, 1900, giving "BET 1
                // JAN 1900" and " AND 5 MAR 1910". The "1" before JAN is not taken as a year. When
                // no year is found, the cut falls at index 0.
                var possibilities = StringExtensions.SplitAfterCount(dateToParse, new[] { splitMatch.Index + splitMatch.Length });
                var results = new List<DateTimeBC>();
                if (possibilities == null)
                {
                    return results;
                }

                foreach (var datestring in possibilities.Where(s => !String.IsNullOrWhiteSpace(s)))
                {
                    // The BC marker is judged per piece, so each side of a range can carry its own
                    // era.
                    int era = bcRegex.IsMatch(datestring) ? 0 : 1;
                    int year, day, month;

                    // A piece that fails, such as a rejected dual year, is left out instead of
                    // ending the parse.
                    if (this.ParseSimpleCustomDate(datestring, era, out year, out day, out month))
                    {
                        AddDate(results, year, day, month, era, original);
                    }
                }
                return results;
            }

            /// <summary>
            /// The non-short-circuit &amp; evaluates both sides, but only a single date with no
            /// leading keyword returns Exact early. Anything else goes through the keyword switch.
            /// </summary>
            internal DateDescriptor GetDateDescriptor(string dateToParse, bool single)
            {
                if (!this.Descriptor.IsMatch(dateToParse) & single)
                {
                    return DateDescriptor.Exact;
                }

                // With no keyword, Match yields an empty string and the default case decides.
                switch (this.Descriptor.Match(dateToParse).ToString().ToUpperInvariant().Trim())
                {
                    case "ABT":
                    case "ABOUT":
                        return DateDescriptor.About;
                    case "BEF":
                    case "BEFORE":
                        return DateDescriptor.Before;
                    case "AFT":
                    case "AFTER":
                        return DateDescriptor.After;
                    case "FROM":
                        if (single)
                            return DateDescriptor.FromOnly;
                        else
                            return DateDescriptor.Span;
                    case "TO":
                        if (single)
                            return DateDescriptor.ToOnly;
                        else
                            return DateDescriptor.Span;
                    case "CAL":
                    case "CALCULATED":
                        return DateDescriptor.Calculated;
                    case "EST":
                    case "ESTIMATED":
                        return DateDescriptor.Estimated;
                    case "BET":
                        return DateDescriptor.Range;
                    case "INT":
                        return DateDescriptor.Interpreted;
                    default:
                        if (single)
                            return DateDescriptor.Exact;
                        else
                            return DateDescriptor.Span;
                }
            }

            /// <summary>
            /// Appends one entry to results from the parsed parts.
            /// </summary>
            private static void AddDate(ICollection<DateTimeBC> results, int year, int day, int month, int era, object original)
            {
                var temp = new DateTimeBC();
                if (day == 0 && month == 0 && year == 0) {
                    temp.Text = (string)original;
                    return;
                }
                // Zero day or year means not found, so those fields stay null. Month is stored
                // even when 0.
                temp.Era = era;
                if (day > 0)
                {
                    temp.Day = day;
                }
                temp.Month = month;
                if (year > 0)
                {
                    temp.Year = year;
                }
                results.Add(temp);
            }

            /// <summary>
            /// Reads the day from the start of the stripped piece, the month from the first month
            /// name and the year from the end. The result is true whenever the year has no slash,
            /// even if it was not found and left 0.
            /// </summary>
            internal virtual bool ParseSimpleCustomDate(string toParse, int era, out int year, out int day, out int month)
            {
                toParse = this.StripOut(toParse);
                string dayString = this.DayPartRegex.Match(toParse).Value;
                // DayPartRegex anchors at the start, after any calendar escape, so a leading number
                // counts as a day only when whitespace follows it.
                int.TryParse(dayString != null ? dayString.Trim() : null, NumberStyles.None, CultureInfo.InvariantCulture, out day);
                month = this.ParseMonth(this.Months.Match(toParse).Value);
                string yearString = this.YearPartRegex.Match(toParse).Value;
                // A slash year is refused here, so the piece is skipped; subclasses whose
                // DualYearRegex has no slash never reach this branch.
                if (yearString.IndexOf('/') < 0)
                {
                    int.TryParse(yearString, NumberStyles.None, CultureInfo.InvariantCulture, out year);
                    return true;
                }

                year = 0;
                return false;
            }

            /// <summary>
            /// Every parenthesis anywhere in the text is removed, not only an outer pair: "(ABT
            /// 1900)" becomes "ABT 1900".
            /// </summary>
            internal static string StripParentheses(string toParse)
            {
                if (toParse.IndexOfAny(StartEndChars) >= 0)
                {
                    return parenthesesRegex.Replace(toParse, string.Empty).Trim();
                }

                return toParse.Trim();
            }

            /// <summary>
            /// Removes these keywords where they stand as whole words, so a keyword inside another
            /// word, such as TO in OCTOBER, stays.
            /// </summary>
            internal string StripOut(string toParse)
            {
                var stripouts = StripOuts;
                for (int i = 0; i < stripouts.Length; i++)
                {
                    toParse = Regex.Replace(toParse, "\\b" + stripouts[i] + "\\b", string.Empty);
                }

                // Removing keywords can leave doubled inner spaces: "BET 1900 AND 1910" becomes
                // "1900  1910" after the final trim.
                return StripParentheses(toParse.Trim());
            }

            /// <summary>
            /// Rejects every slash year and leaves year at 0.
            /// </summary>
            internal virtual bool TryDualYear(string toParse, string yearText, bool isBC, out int year)
            {
                year = 0;
                return false;
            }
        }

        internal class GregorianDateParser : DateParser
        {
            /// <summary>
            /// Dates of the Gregorian calendar, also without its escape; a year may be dual, such as 1700/01; the month names are the ones ParseMonth reads.
            /// </summary>
            internal GregorianDateParser()
            {
                // The escape is optional, so text with no escape at all is treated as Gregorian.
                this.Anchor = "(@#DGREGORIAN@)?";
                this.MonthRegex = "\\b(SEPTEMBER|DECEMBER|FEBRUARY|NOVEMBER|JANUARY|OCTOBER|AUGUST|APRIL|MARCH|JULY|JUNE|SEPT|APR|AUG|DEC|FEB|JAN|JUL|JUN|MAR|MAY|NOV|OCT|SEP)\\b";
                // The optional "/\d{2}" part lets a dual year such as 1700/01 count as a single
                // year.
                this.YearRegex = "\\d{1,4}(?!\\d)(/\\d{2})?(?!\\s*" + this.MonthRegex + ")";
                // A number followed by a month name is a day, not a year, and its digits are
                // taken whole (the "1" of "12 MAY" is no year). The year is the last part of a
                // date once the keywords are stripped out.
                this.DualYearRegex = "\\d{1,4}(/\\d{2})?$";
                this.CalendarType = CalendarDescriptor.GregorianCalendar;
                this.Calendar = CalendarHelper.Get(CalendarDescriptor.GregorianCalendar);
                this.ConfigureRegexes();
            }

            /// <summary>
            /// Same as the base version, except that a dual year can be accepted. It is then read
            /// as its later year: "20 FEB 1700/01" gives year 1701.
            /// </summary>
            internal override bool ParseSimpleCustomDate(string toParse, int era, out int year, out int day, out int month)
            {
                toParse = this.StripOut(toParse);
                string dayString = this.DayPartRegex.Match(toParse).Value;
                int.TryParse(dayString != null ? dayString.Trim() : null, out day);
                month = this.ParseMonth(this.Months.Match(toParse).Value);
                string yearString = this.YearPartRegex.Match(toParse).Value;
                if (yearString.IndexOf('/') < 0)
                {
                    int.TryParse(yearString, NumberStyles.None, CultureInfo.InvariantCulture, out year);
                    return true;
                }

                string[] years = yearString.Split(new char[] { '/' });
                int secondYear;
                int.TryParse(years[0], NumberStyles.None, CultureInfo.InvariantCulture, out year);
                int.TryParse(years[1], NumberStyles.None, CultureInfo.InvariantCulture, out secondYear);
                int lastDigits = year % 100;
                // A dual year together with a BC marker is refused.
                if (era == 0)
                {
                    return false;
                }

                // The second part must be the last two digits of the first year plus one. 1700/01
                // passes, 1699/00 passes through the 99-to-0 wrap, and 1700/02 fails.
                if (NextYearDigits(lastDigits) != secondYear)
                {
                    return false;
                }

                // Only no month, January, February, or March before the 25th are allowed. "24 MAR
                // 1700/01" passes and "25 MAR 1700/01" fails; with no day, day is 0 and March
                // passes.
                if (month != 0 && month != 1 && month != 2 && (month != 3 || day >= 25))
                {
                    return false;
                }

                // The first year must lie strictly between 1581 and 1923.
                if (year >= 1923 || year <= 1581)
                {
                    return false;
                }

                year = year + 1;
                return true;
            }

            internal override int ParseMonth(string s)
            {
                if (String.IsNullOrWhiteSpace(s))
                {
                    return 0;
                }

                switch (s.Trim().ToUpperInvariant())
                {
                    case "JAN":
                    case "JANUARY":
                        return 1;
                    case "FEB":
                    case "FEBRUARY":
                        return 2;
                    case "MAR":
                    case "MARCH":
                        return 3;
                    case "APR":
                    case "APRIL":
                        return 4;
                    case "MAY":
                        return 5;
                    case "JUN":
                    case "JUNE":
                        return 6;
                    case "JUL":
                    case "JULY":
                        return 7;
                    case "AUG":
                    case "AUGUST":
                        return 8;
                    case "SEP":
                    case "SEPT":
                    case "SEPTEMBER":
                        return 9;
                    case "OCT":
                    case "OCTOBER":
                        return 10;
                    case "NOV":
                    case "NOVEMBER":
                        return 11;
                    case "DEC":
                    case "DECEMBER":
                        return 12;
                }

                return 0;
            }

            /// <summary>
            /// Applies the same dual-year rules for IsValidDate. Here the month comes from the
            /// first month name anywhere in the piece, and the day from the Days pattern instead of
            /// DayPartRegex.
            /// </summary>
            internal override bool TryDualYear(string toParse, string yearText, bool isBC, out int year)
            {
                MatchCollection monthsFound = this.Months.Matches(toParse);
                Match dayMatch = this.Days.Match(toParse);
                int month = monthsFound.Count > 0 ? this.ParseMonth(monthsFound[0].Value) : 0;
                int day;
                int.TryParse(dayMatch.Value, NumberStyles.None, CultureInfo.InvariantCulture, out day);
                string[] years = yearText.Split(new char[] { '/' });
                int secondYear;
                int.TryParse(years[0], NumberStyles.None, CultureInfo.InvariantCulture, out year);
                int.TryParse(years[1], NumberStyles.None, CultureInfo.InvariantCulture, out secondYear);
                int lastDigits = year % 100;
                if (isBC)
                {
                    return false;
                }

                if (NextYearDigits(lastDigits) != secondYear)
                {
                    return false;
                }

                if (month != 0 && month != 1 && month != 2 && (month != 3 || day >= 25))
                {
                    return false;
                }

                if (year >= 1923 || year <= 1581)
                {
                    return false;
                }

                year = year + 1;
                return true;
            }

            /// <summary>
            /// Wraps 99 to 0, so the year after 1699 is written "00".
            /// </summary>
            private static int NextYearDigits(int digits)
            {
                if (digits == 99)
                {
                    return 0;
                }

                return digits + 1;
            }
        }

        internal class JulianDateParser : DateParser
        {
            /// <summary>
            /// Dates of the Julian calendar, after its escape; the month names are the ones ParseMonth reads.
            /// </summary>
            internal JulianDateParser()
            {
                // Unlike the Gregorian anchor, this escape is required, so plain dates never reach
                // the Julian parser.
                this.Anchor = "@#DJULIAN@";
                this.MonthRegex = "\\b(SEPTEMBER|DECEMBER|FEBRUARY|NOVEMBER|JANUARY|OCTOBER|AUGUST|APRIL|MARCH|JULY|JUNE|SEPT|APR|AUG|DEC|FEB|JAN|JUL|JUN|MAR|MAY|NOV|OCT|SEP)\\b";
                // There is no slash part here, so a dual year never matches the Julian patterns.
                this.YearRegex = "\\d{1,4}(?!\\d)(?!\\s*" + this.MonthRegex + ")";
                // A number followed by a month name is a day, not a year. The year is the last
                // part of a date once the keywords are stripped out.
                this.DualYearRegex = "\\d{1,4}$";
                this.CalendarType = CalendarDescriptor.JulianCalendar;
                this.Calendar = CalendarHelper.Get(CalendarDescriptor.JulianCalendar);
                this.ConfigureRegexes();
            }

            /// <summary>
            /// Reads the same English month names as the Gregorian parser and maps them to 1–12; an
            /// unknown name gives 0.
            /// </summary>
            internal override int ParseMonth(string s)
            {
                if (String.IsNullOrWhiteSpace(s))
                {
                    return 0;
                }

                switch (s.Trim().ToUpperInvariant())
                {
                    case "JAN":
                    case "JANUARY":
                        return 1;
                    case "FEB":
                    case "FEBRUARY":
                        return 2;
                    case "MAR":
                    case "MARCH":
                        return 3;
                    case "APR":
                    case "APRIL":
                        return 4;
                    case "MAY":
                        return 5;
                    case "JUN":
                    case "JUNE":
                        return 6;
                    case "JUL":
                    case "JULY":
                        return 7;
                    case "AUG":
                    case "AUGUST":
                        return 8;
                    case "SEP":
                    case "SEPT":
                    case "SEPTEMBER":
                        return 9;
                    case "OCT":
                    case "OCTOBER":
                        return 10;
                    case "NOV":
                    case "NOVEMBER":
                        return 11;
                    case "DEC":
                    case "DECEMBER":
                        return 12;
                }

                return 0;
            }
        }

        internal class HebrewDateParser : DateParser
        {
            /// <summary>
            /// Dates of the Hebrew calendar, after its escape; the month names are the ones ParseMonth reads.
            /// </summary>
            internal HebrewDateParser()
            {
                // The escape is required before any Hebrew date.
                this.Anchor = "@#DHEBREW@";
                this.MonthRegex = "\\b(CSHVN|TSHRN|AAVT|ADRA|ADRB|ELLL|IYAR|KSLV|NSAN|SHVT|SVAN|TMZN|TVTH|AAV|ADR|ADS|CSH|ELL|IYR|KSL|NSN|SHV|SVN|TMZ|TSH|TVT)\\b";
                this.YearRegex = "\\d{1,4}(?!\\d)(?!\\s*" + this.MonthRegex + ")";
                // A number followed by a month name is a day, not a year. The year is the last
                // part of a date once the keywords are stripped out.
                this.DualYearRegex = "\\d{1,4}$";
                this.CalendarType = CalendarDescriptor.HebrewCalendar;
                this.Calendar = CalendarHelper.Get(CalendarDescriptor.HebrewCalendar);
                this.ConfigureRegexes();
            }

            /// <summary>
            /// Maps the 13 month codes, in short and long spellings, to 1–13. ADR and ADS are 6 and
            /// 7, and IsValidDate shifts months above 7 down one in years that are not leap.
            /// </summary>
            internal override int ParseMonth(string s)
            {
                if (String.IsNullOrWhiteSpace(s))
                {
                    return 0;
                }

                switch (s.Trim().ToUpperInvariant())
                {
                    case "TSH":
                    case "TSHRN":
                        return 1;
                    case "CSH":
                    case "CSHVN":
                        return 2;
                    case "KSL":
                    case "KSLV":
                        return 3;
                    case "TVT":
                    case "TVTH":
                        return 4;
                    case "SHV":
                    case "SHVT":
                        return 5;
                    case "ADR":
                    case "ADRA":
                        return 6;
                    case "ADS":
                    case "ADRB":
                        return 7;
                    case "NSN":
                    case "NSAN":
                        return 8;
                    case "IYR":
                    case "IYAR":
                        return 9;
                    case "SVN":
                    case "SVAN":
                        return 10;
                    case "TMZ":
                    case "TMZN":
                        return 11;
                    case "AAV":
                    case "AAVT":
                        return 12;
                    case "ELL":
                    case "ELLL":
                        return 13;
                }
                
                return 0;
            }
        }

        internal class FrenchRepublicanDateParser : DateParser
        {
            /// <summary>
            /// Dates of the French Republican calendar, after its escape; the month names are the ones ParseMonth reads.
            /// </summary>
            internal FrenchRepublicanDateParser()
            {
                // The escape contains a space, which the pattern matches literally.
                this.Anchor = "@#DFRENCH R@";
                this.MonthRegex = "\\b(VINDEMIAIRE|FRUCTIDOR|THERMIDOR|BRUMAIRE|FRIMAIRE|GERMINAL|MESSIDOR|PLUVIOSE|PRAIRIAL|VENTOSE|FLORAL|NIVOSE|JOUR|BRM|FLR|FRC|FRI|GRM|MSS|NIV|PLV|PRR|THR|VND|VNT|JR)\\b";
                this.YearRegex = "\\d{1,4}(?!\\d)(?!\\s*" + this.MonthRegex + ")";
                // A number followed by a month name is a day, not a year. The year is the last
                // part of a date once the keywords are stripped out.
                this.DualYearRegex = "\\d{1,4}$";
                this.CalendarType = CalendarDescriptor.FrenchRepublicanCalendar;
                this.Calendar = CalendarHelper.Get(CalendarDescriptor.FrenchRepublicanCalendar);
                this.ConfigureRegexes();
            }

            /// <summary>
            /// Maps the 12 month names to 1–12 and JOUR or JR to 13; an unknown name gives 0.
            /// </summary>
            internal override int ParseMonth(string s)
            {
                if (String.IsNullOrWhiteSpace(s))
                {
                    return 0;
                }

                switch (s.Trim().ToUpperInvariant())
                {
                    case "VND":
                    case "VINDEMIAIRE":
                        return 1;
                    case "BRM":
                    case "BRUMAIRE":
                        return 2;
                    case "FRI":
                    case "FRIMAIRE":
                        return 3;
                    case "NIV":
                    case "NIVOSE":
                        return 4;
                    case "PLV":
                    case "PLUVIOSE":
                        return 5;
                    case "VNT":
                    case "VENTOSE":
                        return 6;
                    case "GRM":
                    case "GERMINAL":
                        return 7;
                    case "FLR":
                    case "FLORAL":
                        return 8;
                    case "PRR":
                    case "PRAIRIAL":
                        return 9;
                    case "MSS":
                    case "MESSIDOR":
                        return 10;
                    case "THR":
                    case "THERMIDOR":
                        return 11;
                    case "FRC":
                    case "FRUCTIDOR":
                        return 12;
                    case "JR":
                    case "JOUR":
                        return 13;
                }

                return 0;
            }
        }
    }
}

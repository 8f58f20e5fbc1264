/*
 * Turns dates held as CustomDate values, fixed day numbers or loose day/month/year/era fields into
 * display text for many calendar systems. The static constructor builds the raw per-calendar
 * patterns and the time patterns. It then fills static caches from settings, resources and the
 * current culture: parsed patterns and formats, calendar names and descriptor texts. Handlers for
 * hub and language events rebuild those caches later. Each formatting call picks a composite
 * pattern by DatePart and fills its positional slots with day, month, year, era, era-year and
 * cycle pieces, which the helpers get from the calendar converters returned by CalendarRegistry.
 * ReloadSettings must run before ReloadCalendarFormats, because the latter reads the current
 * calendar that the former stores.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using App.Calendars;
using CalendarConversion2;
using Calendars.Eras;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using Conversion;
using DateConversion;
using DateParsing2;
using Genealogy.Shell;
using Localization3;
using PersonVisibility;
using StringExtensions;
using CycleCalendarConverter = Calendar.CalendarConverter;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;
using Settings = Telvozo.MyFamilyTree.Properties.Settings;

namespace DateDisplay
{
    internal abstract class DateFormatting2
    {
        /// <summary>
        /// Its numeric values index the three-entry arrays in timeFormatPatterns, so the order
        /// Short, Long, Alternate must match the order those arrays are built in.
        /// </summary>
        internal enum TimeFormatPart
        {
            Short = 0,
            Long = 1,
            Alternate = 2
        }

        /// <summary>
        /// Its numeric values index the four-entry pattern arrays in calendarPatterns and
        /// parsedPatterns, so FullDate, MonthYear, DayMonth and Year must stay in that order.
        /// </summary>
        internal enum DatePart
        {
            FullDate = 0,
            MonthYear = 1,
            DayMonth = 2,
            Year = 3
        }

        /// <summary>
        /// Values 0 through 13 follow, one for one, the order of the array ParseDateFormat returns,
        /// and GetFormat uses the value directly as the index into that array.
        /// </summary>
        internal enum FormatStyle
        {
            EraYear = 0,
            Cycle = 1,
            Era = 2,
            Year = 3,
            Month = 4,
            Day = 5,
            MonthYearEraYear = 6,
            MonthYearCycle = 7,
            MonthYearEra = 8,
            MonthYearYear = 9,
            MonthYearMonth = 10,
            DayMonthMonth = 11,
            DayMonthDay = 12,
            DayMonthMonthName = 13,
            MonthName = 14,
            Short = 15
        }

        /// <summary>
        /// The value is chosen from the romanized-name and alternate-era-name settings and passed
        /// to the converter's name and number formatting calls.
        /// </summary>
        internal enum LeapMode
        {
            Romanized = 0,
            Native = 1,
            AlternateRomanized = 2,
            AlternateNative = 3,
            // The names the calendar converters use for the same four modes.
            Default = Romanized,
            DefaultNarrow = AlternateRomanized,
            AlternateNarrow = AlternateNative,
            Short = Native,
            Long = AlternateNative
        }

        /// <summary>
        /// Both tables are cleared and refilled by ReloadDescriptorTexts. The Get* descriptor
        /// helpers pick the long or the short table according to useShortDescriptors, and fall back
        /// to an empty string for a missing key.
        /// </summary>
        private static readonly Dictionary<DateDescriptor, string> longDescriptorTexts = new Dictionary<DateDescriptor, string>();
        private static readonly Dictionary<DateDescriptor, string> shortDescriptorTexts = new Dictionary<DateDescriptor, string>();
        /// <summary>
        /// Matches only at the start of the string: a run of digits followed by one non-digit, e.g.
        /// "1/" in "1/2/3".
        /// </summary>
        private static readonly Regex DayTokenRegex = new Regex("^(\\d+)\\D", RegexOptions.Compiled);
        /// <summary>
        /// Anchored at the start: digits, non-digits, exactly one digit, then a non-digit, e.g.
        /// "1/2/" in "1/2/3".
        /// </summary>
        private static readonly Regex MonthTokenRegex = new Regex("^(\\d+)\\D+(\\d)\\D", RegexOptions.Compiled);
        /// <summary>
        /// Anchored at the start like MonthTokenRegex, but the second digit group may be longer, so
        /// any string it matches also has the shape DayTokenRegex needs.
        /// </summary>
        private static readonly Regex YearRegex = new Regex("^(\\d+)\\D+(\\d+)\\D", RegexOptions.Compiled);
        /// <summary>
        /// Requires the whole string to be three digit groups separated by non-digits; only the
        /// last group is captured.
        /// </summary>
        private static readonly Regex YearTokenRegex = new Regex("^\\d+\\D+\\d+\\D+(\\d+)$", RegexOptions.Compiled);
        /// <summary>
        /// Same whole-string shape as YearTokenRegex, but it captures all three digit groups; it
        /// matches "1/2/3" as a whole.
        /// </summary>
        private static readonly Regex EraTokenRegex = new Regex("^(\\d+)\\D+(\\d+)\\D+(\\d+)$", RegexOptions.Compiled);
        /// <summary>
        /// Not anchored, so every run of non-digits anywhere in the string matches, and Replace
        /// swaps each of them.
        /// </summary>
        private static readonly Regex EraYearTokenRegex = new Regex("\\D+", RegexOptions.Compiled);
        /// <summary>
        /// Anchored at the start: non-digits, then exactly two digits, then more non-digits.
        /// </summary>
        private static readonly Regex CycleTokenRegex = new Regex("^\\D+\\D+\\d\\d\\D+", RegexOptions.Compiled);
        /// <summary>
        /// Splitting on runs of whitespace yields the space-separated words of a pattern, e.g. "a b
        /// c" gives "a", "b", "c".
        /// </summary>
        private static readonly Regex WordSeparatorRegex = new Regex("\\s+", RegexOptions.Compiled);
        /// <summary>
        /// \b is zero-width, so splitting on it keeps both the word runs and the separator runs
        /// between them as separate pieces.
        /// </summary>
        private static readonly Regex FilterSeparatorRegex = new Regex("\\b", RegexOptions.Compiled);
        /// <summary>
        /// Splitting on runs of two or more word characters keeps only the text between those runs,
        /// such as punctuation and spaces.
        /// </summary>
        private static readonly Regex FormatSeparatorRegex = new Regex("\\w{2,}", RegexOptions.Compiled);
        /// <summary>
        /// Set by ReloadCalendarFormats from the current calendar's month format.
        /// FormatCalendarName reads it to decide whether non-current calendars are named.
        /// </summary>
        private static bool showCalendarNames = false;
        /// <summary>
        /// Loaded from resources on each format reload. FormatCustomDate uses it in place of a
        /// range end whose text is null.
        /// </summary>
        private static string questionMark;
        /// <summary>
        /// These three are rebuilt on every ReloadCalendarFormats as new instances. A caller that
        /// keeps a reference from a getter keeps the old instance after a reload.
        /// </summary>
        private static List<string> dateWords = null;
        private static List<string> filteredWords = null;
        private static string[] settingsFormats = null;
        /// <summary>
        /// Both are copied from settings by ReloadSettings and only exposed through getters here.
        /// </summary>
        private static CalendarDescriptor defaultCalendar;
        private static DateDescriptor defaultDescriptor;

        /// <summary>
        /// Chosen from settings by ReloadSettings. It selects which entry of timeFormatPatterns
        /// FormatTimeStamp and GetCurrentTimeFormatString use.
        /// </summary>
        internal static TimeFormat TimeFormat { get; private set; }

        /// <summary>
        /// These flags mirror settings values. ReloadCalendarFormats refreshes them, except
        /// useNativeCalendar, which ReloadSettings sets.
        /// </summary>
        private static bool useAltEraNames = false;
        private static bool useShortDescriptors = false;
        private static bool useNativeCalendar = false;
        private static bool useRomanizedMonthNames = false;
        private static bool useRomanizedEraNames = false;
        private static bool useAbbreviatedMonthNames = false;
        /// <summary>
        /// The calendar treated as the display calendar. Fixed day numbers are converted into it,
        /// and FormatCalendarName omits its name.
        /// </summary>
        private static CalendarDescriptor currentCalendarDescriptor;

        /// <summary>
        /// Filled with one entry per CalendarDescriptor value by ReloadCalendarNames, so the
        /// indexer in FormatCalendarName finds every value.
        /// </summary>
        private static readonly Dictionary<CalendarDescriptor, string> calendarNames = new Dictionary<CalendarDescriptor, string>();
        /// <summary>
        /// The field reference never changes, but the TimeFormat.Default entry is replaced on every
        /// format reload with patterns taken from the current culture.
        /// </summary>
        private static readonly Dictionary<TimeFormat, string[]> timeFormatPatterns;
        /// <summary>
        /// Raw localized patterns, four per calendar, in DatePart order. The Gregorian array is
        /// changed in place when settings formats pass the checks in ReloadCalendarFormats.
        /// </summary>
        private static readonly Dictionary<CalendarDescriptor, string[]> calendarPatterns;
        /// <summary>
        /// Both are derived from calendarPatterns and are cleared and rebuilt together in
        /// ReloadCalendarFormats. GetPattern and GetFormat index them directly, so a calendar
        /// missing from calendarPatterns has no entry here either.
        /// </summary>
        private static readonly Dictionary<CalendarDescriptor, string[]> parsedPatterns = new Dictionary<CalendarDescriptor, string[]>();
        private static readonly Dictionary<CalendarDescriptor, string[]> parsedFormats = new Dictionary<CalendarDescriptor, string[]>();

        /// <summary>
        /// The getters below return the cached static values as of the most recent reload. Lists,
        /// arrays and the dictionary are handed out as the shared instances, not copies.
        /// </summary>
        internal static List<string> GetDateWords()
        {
            return dateWords;
        }

        internal static List<string> GetFilteredWords()
        {
            return filteredWords;
        }

        internal static string[] GetSettingsFormats()
        {
            return settingsFormats;
        }

        internal static CalendarDescriptor GetDefaultCalendar()
        {
            return defaultCalendar;
        }

        internal static DateDescriptor GetDefaultDescriptor()
        {
            return defaultDescriptor;
        }

        internal static bool GetUseAltEraNames()
        {
            return useAltEraNames;
        }

        internal static bool GetUseShortDescriptors()
        {
            return useShortDescriptors;
        }

        internal static bool GetUseNativeCalendar()
        {
            return useNativeCalendar;
        }

        internal static bool GetUseRomanizedMonthNames()
        {
            return useRomanizedMonthNames;
        }

        internal static bool GetUseRomanizedEraNames()
        {
            return useRomanizedEraNames;
        }

        internal static bool GetUseAbbreviatedMonthNames()
        {
            return useAbbreviatedMonthNames;
        }

        internal static CalendarDescriptor GetCurrentCalendarDescriptor()
        {
            return currentCalendarDescriptor;
        }

        /// <summary>
        /// Returns the live dictionary that ReloadCalendarNames clears and refills, so its contents
        /// change in place after a language change or a dirtied event.
        /// </summary>
        internal static Dictionary<CalendarDescriptor, string> GetCalendarNames()
        {
            return calendarNames;
        }

        /// <summary>
        /// Runs once before the first use of the class. It builds the fixed tables, fills every
        /// cache through the four reloads, and only then registers for the change events that
        /// repeat those reloads.
        /// </summary>
        static DateFormatting2()
        {
            // The Default entry starts as empty strings and is replaced with the culture's time
            // patterns during ReloadCalendarFormats. The fixed twelve- and twenty-four-hour
            // patterns begin with a space so they can be appended after a date.
            Dictionary<TimeFormat, string[]> dictionary = new Dictionary<TimeFormat, string[]>();
            dictionary.Add(
                TimeFormat.Default,
                new[]
                {
                    string.Empty,
                    string.Empty,
                    string.Empty
                });
            dictionary.Add(
                TimeFormat.TwelveHour,
                new[]
                {
                    " h:mm:ss tt",
                    " h:mm tt",
                    " h tt"
                });
            dictionary.Add(
                TimeFormat.TwentyFourHour,
                new[]
                {
                    " HH:mm:ss",
                    " HH:mm",
                    " HH"
                });
            timeFormatPatterns = dictionary;

            // Each array holds the full-date, month-year, day-month and year patterns in DatePart
            // order. Many calendars share the same set of localized strings.
            Dictionary<CalendarDescriptor, string[]> dictionary2 = new Dictionary<CalendarDescriptor, string[]>();
            dictionary2.Add(CalendarDescriptor.TibetanLunisolarCalendar, new[] { GetLocalizedString(179948), GetLocalizedString(179980), GetLocalizedString(180006), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.HinduLunisolarCalendar, new[] { GetLocalizedString(179948), GetLocalizedString(179980), GetLocalizedString(180006), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.HinduSolarCalendar, new[] { GetLocalizedString(179948), GetLocalizedString(179980), GetLocalizedString(180006), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.BahaiCalendar, new[] { GetLocalizedString(179948), GetLocalizedString(179980), GetLocalizedString(180006), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.EgyptianCalendar, new[] { GetLocalizedString(179948), GetLocalizedString(179980), GetLocalizedString(180006), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.GregorianCalendar, new[] { GetLocalizedString(180040), GetLocalizedString(180070), GetLocalizedString(180094), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.JulianCalendar, new[] { GetLocalizedString(180040), GetLocalizedString(180070), GetLocalizedString(180094), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.SwedishCalendar, new[] { GetLocalizedString(180040), GetLocalizedString(180070), GetLocalizedString(180094), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.QuakerCalendar, new[] { GetLocalizedString(180040), GetLocalizedString(180070), GetLocalizedString(180094), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.HebrewCalendar, new[] { GetLocalizedString(180110), GetLocalizedString(180140), GetLocalizedString(180094), GetLocalizedString(180164) });
            dictionary2.Add(CalendarDescriptor.LunarHijriCalendar, new[] { GetLocalizedString(179948), GetLocalizedString(179980), GetLocalizedString(180006), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.UmmAlQuraCalendar, new[] { GetLocalizedString(179948), GetLocalizedString(179980), GetLocalizedString(180006), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.AstronomicalSolarHijriCalendar, new[] { GetLocalizedString(179948), GetLocalizedString(179980), GetLocalizedString(180006), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.ArmenianCalendar, new[] { GetLocalizedString(179948), GetLocalizedString(179980), GetLocalizedString(180006), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.CopticCalendar, new[] { GetLocalizedString(180040), GetLocalizedString(180070), GetLocalizedString(180094), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.EthiopicCalendar, new[] { GetLocalizedString(180040), GetLocalizedString(180070), GetLocalizedString(180094), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.FrenchRepublicanCalendar, new[] { GetLocalizedString(179948), GetLocalizedString(179980), GetLocalizedString(180006), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.IcelandicCalendar, new[] { GetLocalizedString(179948), GetLocalizedString(179980), GetLocalizedString(180006), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.IsoCalendar, new[] { GetLocalizedString(180180), GetLocalizedString(180208), GetLocalizedString(180230), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.JapaneseCalendar, new[] { GetLocalizedString(180244), GetLocalizedString(180266), GetLocalizedString(180284), GetLocalizedString(180294) });
            dictionary2.Add(CalendarDescriptor.JapaneseLunisolarCalendar, new[] { GetLocalizedString(180310), GetLocalizedString(180338), GetLocalizedString(180362), GetLocalizedString(180376) });
            dictionary2.Add(CalendarDescriptor.ChineseLunisolarCalendar, new[] { GetLocalizedString(180394), GetLocalizedString(180338), GetLocalizedString(180420), GetLocalizedString(180376) });
            dictionary2.Add(CalendarDescriptor.KoreanCalendar, new[] { GetLocalizedString(180432), GetLocalizedString(180458), GetLocalizedString(180478), GetLocalizedString(180490) });
            dictionary2.Add(CalendarDescriptor.KoreanLunisolarCalendar, new[] { GetLocalizedString(180506), GetLocalizedString(180538), GetLocalizedString(180564), GetLocalizedString(180580) });
            dictionary2.Add(CalendarDescriptor.TaiwanCalendar, new[] { GetLocalizedString(180244), GetLocalizedString(180266), GetLocalizedString(180284), GetLocalizedString(180294) });
            dictionary2.Add(CalendarDescriptor.TaiwanLunisolarCalendar, new[] { GetLocalizedString(180394), GetLocalizedString(180338), GetLocalizedString(180420), GetLocalizedString(180376) });
            dictionary2.Add(CalendarDescriptor.ThaiBuddhistCalendar, new[] { GetLocalizedString(180598), GetLocalizedString(179980), GetLocalizedString(180628), GetLocalizedString(180024) });
            dictionary2.Add(CalendarDescriptor.VietnameseLunisolarCalendar, new[] { GetLocalizedString(180644), GetLocalizedString(180710), GetLocalizedString(180756), GetLocalizedString(180802) });
            calendarPatterns = dictionary2;

            // ReloadSettings comes first because ReloadCalendarFormats reads the current calendar
            // it stores. Calendar names and descriptor texts must exist before any formatting call
            // reads them.
            ReloadSettings();
            ReloadCalendarNames();
            ReloadDescriptorTexts();
            ReloadCalendarFormats();

            // The handlers are registered only after every cache has been filled.
            ApplicationHub.Instance.AddDirtied(OnDirtied);
            ApplicationHub.Instance.AddDeselected(OnDeselected);
            LocalizationManager.LanguageChanged += OnLanguageChanged;
        }

        /// <summary>
        /// Reloads settings and parsed formats only. Calendar names and descriptor texts are kept,
        /// since they depend on the language and not on the selection.
        /// </summary>
        private static void OnDeselected(object sender, EventArgs e)
        {
            ReloadSettings();
            ReloadCalendarFormats();
        }

        /// <summary>
        /// Rebuilds every cache in the same order as the static constructor, then raises the hub's
        /// progress notification so listeners can redraw with the new texts.
        /// </summary>
        private static void OnDirtied(object sender, EventArgs e)
        {
            ReloadSettings();
            ReloadCalendarNames();
            ReloadDescriptorTexts();
            ReloadCalendarFormats();
            ApplicationHub.Instance.RaiseProgressed();
        }

        /// <summary>
        /// Settings are not reread here. Only the language-dependent caches are rebuilt, and then
        /// progress is raised.
        /// </summary>
        private static void OnLanguageChanged(object sender, EventArgs e)
        {
            ReloadCalendarNames();
            ReloadDescriptorTexts();
            ReloadCalendarFormats();
            ApplicationHub.Instance.RaiseProgressed();
        }

        /// <summary>
        /// Formats date b, using a as the reference whose descriptor and start fields serve bounded
        /// dates. A true c asks for year-level text where the code supports it. a must be a
        /// non-null CustomDate, because its descriptor is read before any other check.
        /// </summary>
        internal static string FormatCustomDate(object a, object b, bool c = false)
        {
            if (b == null)
            {
                return null;
            }

            // The descriptor starts out as the reference date's. For text dates it is replaced
            // further down by the descriptor the parser reports.
            DateDescriptor descriptor = ((CustomDate) a).DateDescriptor;
            CustomDate date = (CustomDate) b;

            // Free-text dates are parsed again. If the parse still yields text, the raw text is
            // returned, or null when it is blank or c is set.
            if (date.IsText)
            {
                bool parsed;
                CustomDate parsedDate = DateParser.ParseDateText(date.Text, out parsed);
                date = (CustomDate) DateHelpers.ParseDateInfo(date.Text);

                if (date.IsText)
                {
                    return string.IsNullOrWhiteSpace(date.Text) || c ? null : date.Text;
                }

                descriptor = parsedDate.DateDescriptor;
            }

            bool useNative = GetUseNativeCalendar();
            CalendarDescriptor calendar = GetCurrentCalendarDescriptor();
            string prefix = GetDescriptorText(descriptor);

            // A date with two ends takes one of two routes. When either end lacks a fixed day
            // number, or native display is on, the ends are formatted from their stored fields in
            // their own calendars. Otherwise both ends are converted into the current calendar.
            if (date.IsDoubleDate)
            {
                if (!date.FirstDate.HasValue || !date.SecondDate.HasValue || useNative)
                {
                    string start = FormatDateFields(date.StartDay, date.StartMonth, date.StartYear, date.StartEra, date.IsStartMonthLeap, date.IsStartDayLeap, date.IsStartYearDual, date.StartCalendar, c);
                    string end = FormatDateFields(date.EndDay, date.EndMonth, date.EndYear, date.EndEra, date.IsEndMonthLeap, date.IsEndDayLeap, date.IsEndYearDual, date.EndCalendar, c);

                    // FormatDateFields returns null for field combinations it has no pattern for,
                    // such as a day with no month, so both ends can vanish here.
                    if (string.IsNullOrWhiteSpace(start) && string.IsNullOrWhiteSpace(end))
                    {
                        return null;
                    }

                    string calendarName = FormatCalendarName(date.StartCalendar, c);

                    // Each of these three checks requires the same month, year, era and calendar
                    // on both ends. When they hold, only the start text is shown, followed by the
                    // start calendar's name.
                    if (date.StartDay == date.EndDay && date.StartMonth == date.EndMonth && date.StartYear == date.EndYear
                        && date.StartEra == date.EndEra && date.StartCalendar == date.EndCalendar)
                    {
                        return string.Format(CultureInfo.CurrentCulture, "{0} {1}", start, calendarName);
                    }

                    if (date.StartDay == 0 && date.EndDay == 0 && date.StartMonth == date.EndMonth && date.StartYear == date.EndYear
                        && date.StartEra == date.EndEra && date.StartCalendar == date.EndCalendar)
                    {
                        return string.Format(CultureInfo.CurrentCulture, "{0} {1}", start, calendarName);
                    }

                    if (date.StartDay == 0 && date.EndDay == 0 && date.StartMonth == 0 && date.EndMonth == 0 && date.StartYear == date.EndYear
                        && date.StartEra == date.EndEra && date.StartCalendar == date.EndCalendar)
                    {
                        return string.Format(CultureInfo.CurrentCulture, "{0} {1}", start, calendarName);
                    }

                    // In compact mode a same-calendar range is tried first, with its year-only
                    // switch on. FormatSameCalendarRange then returns the start year (or the end
                    // year if the start has none), or null when the calendars differ.
                    string range = c ? FormatSameCalendarRange(date, true) : string.Empty;
                    if (c && !string.IsNullOrWhiteSpace(range))
                    {
                        return string.Format(CultureInfo.CurrentCulture, "{0} {1}", range, calendarName);
                    }

                    string endCalendarName = FormatCalendarName(date.EndCalendar, c);
                    string separator = GetRangeSeparator(date, c);
                    // The localized pattern receives five values in order: start text, start
                    // calendar name, separator, end text and end calendar name. A null end is
                    // shown as the question-mark resource.
                    return string.Format(CultureInfo.CurrentCulture, GetLocalizedString(56450), start ?? questionMark, calendarName, separator, end ?? questionMark, endCalendarName);
                }

                DateDescriptor kind = date.DateDescriptor;
                // A span or range whose first fixed day lies after its second yields null rather
                // than text.
                if ((kind == DateDescriptor.Span || kind == DateDescriptor.Range) && date.FirstDate > date.SecondDate)
                {
                    return null;
                }

                // When both ends fall on the same day, one full date is shown after the qualifier
                // prefix. The prefix is left off when the formatted date is blank.
                if (DateHelpers.IsSingleDay(date))
                {
                    string single = FormatJulianDay(date.FirstDate, calendar, date.IsStartYearDual, c, false);
                    if (string.IsNullOrWhiteSpace(single))
                    {
                        return single;
                    }

                    return string.Format(CultureInfo.CurrentCulture, "{0} {1}", prefix, single);
                }

                // Outside compact mode both ends are shown as full dates in the current calendar,
                // joined by the descriptor's separator, without a qualifier prefix.
                if (!c)
                {
                    string separator = GetRangeSeparator(date, c);
                    return string.Format(
                        CultureInfo.CurrentCulture,
                        "{0} {1} {2}",
                        FormatJulianDay(date.FirstDate, calendar, date.IsStartYearDual, false, false),
                        separator,
                        FormatJulianDay(date.SecondDate, calendar, date.IsEndYearDual, false, false));
                }

                // In compact mode only the first end's year is shown. If that text is blank,
                // control falls through to the single-date handling below.
                string yearOnly = FormatJulianDay(date.FirstDate, calendar, date.IsStartYearDual, true, false);
                if (!string.IsNullOrWhiteSpace(yearOnly))
                {
                    return string.Format(CultureInfo.CurrentCulture, "{0} {1}", prefix, yearOnly);
                }
            }

            DateDescriptor current = date.DateDescriptor;
            // For bounded descriptors the bound is read from the reference date a, not from b.
            // When that bound yields no text, the code goes on to the general paths below.
            if (current == DateDescriptor.ToOnly || current == DateDescriptor.FromOnly || current == DateDescriptor.Before || current == DateDescriptor.After)
            {
                CustomDate reference = (CustomDate) a;
                string bound = FormatDateFields(reference.StartDay, reference.StartMonth, reference.StartYear, reference.StartEra, reference.IsStartMonthLeap, reference.IsStartDayLeap, reference.IsStartYearDual, reference.StartCalendar, c);
                if (!string.IsNullOrWhiteSpace(bound))
                {
                    string boundPrefix = GetDescriptorPrefix(date, c);
                    return string.Format(CultureInfo.CurrentCulture, "{0} {1} {2}", boundPrefix, bound, FormatCalendarName(date.StartCalendar, c));
                }
            }

            // Dates without a fixed day number, or with native display on, are formatted from
            // their fields in their own calendar. A blank result falls through, and then ends in
            // null when there is no fixed day number.
            if (!date.FirstDate.HasValue || useNative)
            {
                string fields = FormatDateFields(date.StartDay, date.StartMonth, date.StartYear, date.StartEra, date.IsStartMonthLeap, date.IsStartDayLeap, date.IsStartYearDual, date.StartCalendar, c);
                if (!string.IsNullOrWhiteSpace(fields))
                {
                    string fieldsPrefix = GetDescriptorPrefix(date, c);
                    return string.Format(CultureInfo.CurrentCulture, "{0} {1} {2}", fieldsPrefix, fields, FormatCalendarName(date.StartCalendar, c));
                }
            }

            if (!date.FirstDate.HasValue)
            {
                return null;
            }

            // The remaining case has a fixed day number, which is converted into the current
            // calendar and shown as a full date, or as year text when c is set.
            string datePrefix = GetDescriptorPrefix(date, c);
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", datePrefix, FormatJulianDay(date.FirstDate, calendar, date.IsStartYearDual, c, false));
        }

        /// <summary>
        /// Formats one date value, where a true b asks for year-level text. Non-text dates are
        /// formatted from their DisplayDate, but bounded descriptors take their bound fields from
        /// the original value.
        /// </summary>
        internal static string FormatDateValue(object a, bool b = false)
        {
            if (a == null)
            {
                return null;
            }

            CustomDate original = (CustomDate) a;
            DateDescriptor descriptor = original.DateDescriptor;
            CustomDate date;

            // As in FormatCustomDate, text is parsed twice. The structured result comes from
            // DateHelpers and the descriptor from DateParser. Unparseable text is returned as is
            // unless it is blank or b is set.
            if (original.IsText)
            {
                bool parsed;
                CustomDate parsedDate = DateParser.ParseDateText(original.Text, out parsed);
                date = (CustomDate) DateHelpers.ParseDateInfo(original.Text);

                if (date.IsText)
                {
                    return string.IsNullOrWhiteSpace(date.Text) || b ? null : date.Text;
                }

                descriptor = parsedDate.DateDescriptor;
            }
            else
            {
                date = (CustomDate) original.DisplayDate;
            }

            bool useNative = GetUseNativeCalendar();
            CalendarDescriptor calendar = GetCurrentCalendarDescriptor();
            string prefix = GetDescriptorText(descriptor);

            if (date.IsDoubleDate)
            {
                // Without both fixed day numbers, or with native display on, the range is only
                // shown when both ends share a calendar. FormatSameCalendarRange returns null
                // otherwise, and this method then returns null too.
                if (!date.FirstDate.HasValue || !date.SecondDate.HasValue || useNative)
                {
                    string range = FormatSameCalendarRange(date, b);
                    if (string.IsNullOrWhiteSpace(range))
                    {
                        return null;
                    }

                    return string.Format(CultureInfo.CurrentCulture, "{0} {1}", range, FormatCalendarName(date.StartCalendar, b));
                }

                DateDescriptor kind = date.DateDescriptor;
                if ((kind == DateDescriptor.Span || kind == DateDescriptor.Range) && date.FirstDate > date.SecondDate)
                {
                    return null;
                }

                string text = string.Empty;
                // The detail level follows the span the two fixed days cover: one day gives a full
                // date; a span that is not a whole year and passes the single-month check gives
                // month and year; a whole year that passes the single-year check gives the year
                // alone; anything else gives a full date of the first day, or year text when b is
                // set.
                if (DateHelpers.IsSingleDay(date))
                {
                    text = FormatJulianDay(date.FirstDate, calendar, date.IsStartYearDual, b, false);
                }
                else if (!DateHelpers.HasNoSingleMonth(calendar, date) && !DateHelpers.IsWholeYear(calendar, date))
                {
                    text = FormatJulianDay(date.FirstDate, calendar, date.IsStartYearDual, b, true);
                }
                else if (DateHelpers.IsWholeYear(calendar, date) && !DateHelpers.HasNoSingleYear(calendar, date))
                {
                    text = FormatJulianDay(date.FirstDate, calendar, date.IsStartYearDual, true, false);
                }
                else
                {
                    text = FormatJulianDay(date.FirstDate, calendar, date.IsStartYearDual, b, false);
                }

                if (string.IsNullOrWhiteSpace(text))
                {
                    return text;
                }

                return string.Format(CultureInfo.CurrentCulture, "{0} {1}", prefix, text);
            }

            // Bounded descriptors read their bound from the original value's start fields, so the
            // bound shown is the one that was entered, not the display date.
            DateDescriptor current = date.DateDescriptor;
            if (current == DateDescriptor.ToOnly || current == DateDescriptor.FromOnly || current == DateDescriptor.Before || current == DateDescriptor.After)
            {
                string bound = FormatDateFields(original.StartDay, original.StartMonth, original.StartYear, original.StartEra, original.IsStartMonthLeap, original.IsStartDayLeap, original.IsStartYearDual, original.StartCalendar, b);
                if (!string.IsNullOrWhiteSpace(bound))
                {
                    string boundPrefix = GetDescriptorPrefix(date, b);
                    return string.Format(CultureInfo.CurrentCulture, "{0} {1} {2}", boundPrefix, bound, FormatCalendarName(date.StartCalendar, b));
                }
            }

            // Unlike FormatCustomDate, a blank field result here returns null straight away
            // instead of trying the fixed day number.
            if (!date.FirstDate.HasValue || useNative)
            {
                string fields = FormatDateFields(date.StartDay, date.StartMonth, date.StartYear, date.StartEra, date.IsStartMonthLeap, date.IsStartDayLeap, date.IsStartYearDual, date.StartCalendar, b);
                if (string.IsNullOrWhiteSpace(fields))
                {
                    return null;
                }

                string fieldsPrefix = GetDescriptorPrefix(date, b);
                return string.Format(CultureInfo.CurrentCulture, "{0} {1} {2}", fieldsPrefix, fields, FormatCalendarName(date.StartCalendar, b));
            }

            string datePrefix = GetDescriptorPrefix(date, b);
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", datePrefix, FormatJulianDay(date.FirstDate, calendar, date.IsStartYearDual, b, false));
        }

        /// <summary>
        /// Builds one text for a two-ended date whose ends share a calendar, using only the detail
        /// both ends agree on. The start is always shown, and the end only when the start has no
        /// year. It returns null for mixed calendars or when neither end has a year.
        /// </summary>
        private static string FormatSameCalendarRange(object a, bool b = false)
        {
            CustomDate date = (CustomDate) a;

            if (date.StartCalendar != date.EndCalendar)
            {
                return null;
            }

            // A missing year on one end borrows the other end's year. When both are missing, the
            // year is 0, which the checks below treat as absent.
            int startYear = date.StartYear ?? date.EndYear.GetValueOrDefault();
            int startEra = date.StartEra;
            int startDay = date.StartDay.GetValueOrDefault();
            bool isStartDayLeap = date.IsStartDayLeap;
            int startMonth = date.StartMonth;
            bool isStartMonthLeap = date.IsStartMonthLeap;
            int endDay = date.EndDay.GetValueOrDefault();
            int endYear = date.EndYear ?? date.StartYear.GetValueOrDefault();
            int endEra = date.EndEra;
            int endMonth = date.EndMonth;

            // Each level requires the one above it. Same year needs equal nonzero years and equal
            // eras. Same month also needs equal positive months. Same day also needs equal
            // positive days. For example 3 July 1850 to 20 July 1850 is same month but not same
            // day.
            bool sameYear = startYear != 0 && endYear != 0 && endYear == startYear && startEra == endEra;
            bool sameMonth = sameYear && date.StartMonth > 0 && date.EndMonth > 0 && date.EndMonth == date.StartMonth;
            bool sameDay = sameMonth && startDay > 0 && endDay > 0 && endDay == startDay;

            string startYearText = FormatYearNumber(date.StartCalendar, startYear, startMonth, startDay, startEra, date.IsStartYearDual);
            string startEraYear = FormatEra(date.StartCalendar, startYear, startEra);
            string startCycle = FormatCycleYear(date.StartCalendar, startYear, startEra);
            string endYearText = FormatYearNumber(date.EndCalendar, endYear, endMonth, endDay, endEra, date.IsEndYearDual);
            string endEraYear = FormatEra(date.EndCalendar, endYear, endEra);
            string endCycle = FormatCycleYear(date.EndCalendar, endYear, endEra);
            string monthText = FormatMonthValue(date.StartCalendar, startMonth, startYear, startEra, isStartMonthLeap);
            string eraText = FormatDayOfWeek(date.StartCalendar, startYear, startMonth, startDay, startEra);
            string dayText = FormatDayName(date.StartCalendar, startDay, isStartDayLeap, FormatStyle.Day);

            // With b set, the day and month levels are skipped, so only year text can come back.
            if (!b && sameDay)
            {
                string pattern = GetPattern(date.StartCalendar, DatePart.FullDate);
                return string.Format(CultureInfo.CurrentCulture, pattern, dayText, monthText, startYearText, eraText, startEraYear, startCycle).Trim();
            }

            if (!b && sameMonth)
            {
                string pattern = GetPattern(date.StartCalendar, DatePart.MonthYear);
                return string.Format(CultureInfo.CurrentCulture, pattern, monthText, startYearText, eraText, startEraYear, startCycle).Trim();
            }

            // For a range such as 1850 to 1852, the start year is nonzero, so only the start's
            // year text, 1850, is rendered.
            if (startYear != 0)
            {
                string pattern = GetPattern(date.StartCalendar, DatePart.Year);
                return string.Format(CultureInfo.CurrentCulture, pattern, startYearText, eraText, startEraYear, startCycle).Trim();
            }

            // Reached only when the start year is 0. The end's year, era-year and cycle texts are
            // used, but the era text is still the start's.
            if (endYear != 0)
            {
                string pattern = GetPattern(date.EndCalendar, DatePart.Year);
                return string.Format(CultureInfo.CurrentCulture, pattern, endYearText, eraText, endEraYear, endCycle).Trim();
            }

            return null;
        }

        /// <summary>
        /// Builds a short birth-to-death line for a person, showing each date only when the privacy
        /// filter allows it. It returns an empty string for a null person.
        /// </summary>
        internal static string FormatLifeSpan(object a)
        {
            if (a == null)
            {
                return string.Empty;
            }

            DateHelper.GetTodayFixedDate();

            Person person = (Person) a;
            // Both dates are formatted with the year-level switch set. Each can be null when the
            // date is missing or produces no text.
            string birth = FormatDateValue(person.BirthDate, true);
            string death = FormatDateValue(person.DeathDate, true);

            string birthText;
            // The same localized two-value pattern joins a sex-dependent phrase with the date.
            // Birth uses GetPersonSexPhrase and death uses GetPersonSexLabel.
            if (PrivacyFilter.IsBirthInformationVisible(a, true) && !string.IsNullOrWhiteSpace(birth))
            {
                birthText = string.Format(CultureInfo.CurrentCulture, GetLocalizedString(13630), RelationshipPhrases.GetPersonSexPhrase(a, false, false), birth);
            }
            else if (person.IsLiving)
            {
                birthText = Resources.Dates_Living;
            }
            else
            {
                birthText = string.Empty;
            }

            string deathText;
            if (PrivacyFilter.IsDeathInformationVisible(a, true) && !string.IsNullOrWhiteSpace(death))
            {
                deathText = string.Format(CultureInfo.CurrentCulture, GetLocalizedString(13630), RelationshipPhrases.GetPersonSexLabel(a, false, false), death);
            }
            else if (person.IsLiving)
            {
                deathText = string.Empty;
            }
            else
            {
                deathText = Resources.Dates_Deceased;
            }

            // Living people show only the birth part, which may be the living label. Deceased
            // people with no birth text show only the death part, which falls back to the deceased
            // label when the death date is hidden or blank.
            if (person.IsLiving)
            {
                return birthText;
            }

            if (string.IsNullOrWhiteSpace(birthText))
            {
                return deathText;
            }

            // When both parts exist, the localized pattern combines them with the birth text
            // first.
            return string.Format(CultureInfo.CurrentCulture, GetLocalizedString(13670), birthText, deathText);
        }

        /// <summary>
        /// Formats loose fields: a is the day, b the month, c the year, d the era, e and f the
        /// leap-month and leap-day flags, g the dual-year flag, i the calendar, and j the year-only
        /// switch. Day counts only when positive, month only when positive, and year whenever it is
        /// nonzero, so negative years count as present.
        /// </summary>
        internal static string FormatDateFields(int? a, int b, int? c, int d, bool e, bool f, bool g, CalendarDescriptor i, bool j = false)
        {
            bool hasDay = a.HasValue && a.Value > 0;
            bool hasMonth = b > 0;
            bool hasYear = c.HasValue && c.Value != 0;

            // All pieces are built before the shape is known, because each pattern below takes a
            // different subset of them as positional arguments.
            string yearText = FormatYearNumber(i, c, b, a, d, g);
            string eraYearText = FormatEra(i, c, d);
            string cycleText = FormatCycleYear(i, c, d);
            string monthText = FormatMonthValue(i, b, c, d, e);
            string eraText = FormatDayOfWeek(i, c.GetValueOrDefault(), b, a.GetValueOrDefault(), d);
            string dayText = FormatDayName(i, a, f, FormatStyle.Day);

            // In year-only mode a date without a year returns null, even when it has a month and
            // day.
            if (j)
            {
                if (hasYear)
                {
                    string pattern = GetPattern(i, DatePart.Year);
                    return string.Format(CultureInfo.CurrentCulture, pattern, yearText, eraText, eraYearText, cycleText).Trim();
                }
            }
            else
            {
                // A year with no month uses the year pattern and drops any day. For example day
                // 12, month 0, year 1900 gives just the year text.
                if (hasYear && !hasMonth)
                {
                    string pattern = GetPattern(i, DatePart.Year);
                    return string.Format(CultureInfo.CurrentCulture, pattern, yearText, eraText, eraYearText, cycleText).Trim();
                }

                if (hasYear && hasMonth && !hasDay)
                {
                    string pattern = GetPattern(i, DatePart.MonthYear);
                    return string.Format(CultureInfo.CurrentCulture, pattern, monthText, yearText, eraText, eraYearText, cycleText).Trim();
                }

                if (hasYear && hasMonth && hasDay)
                {
                    string pattern = GetPattern(i, DatePart.FullDate);
                    return string.Format(CultureInfo.CurrentCulture, pattern, dayText, monthText, yearText, eraText, eraYearText, cycleText).Trim();
                }

                // Without a year, a day and month use the DayMonth pattern, and a month alone
                // returns the bare month text. A day with no month, or no fields at all, falls
                // through to null.
                if (!hasYear && hasMonth && hasDay)
                {
                    string pattern = GetPattern(i, DatePart.DayMonth);
                    return string.Format(CultureInfo.CurrentCulture, pattern, dayText, monthText).Trim();
                }

                if (!hasYear && hasMonth && !hasDay)
                {
                    return monthText;
                }
            }

            return null;
        }

        /// <summary>
        /// Converts fixed day number a into calendar b and formats it. c is the dual-year flag, d
        /// asks for year text, and e asks for month-and-year text. d wins when both are set, and a
        /// null a returns null.
        /// </summary>
        internal static string FormatJulianDay(double? a, CalendarDescriptor b, bool c, bool d = false, bool e = false)
        {
            if (!a.HasValue)
            {
                return null;
            }

            UIDate date = DateHelpers.GetUIDate(b, a.Value);
            // Math.Abs drops the sign before formatting, so a year of -44 is formatted as 44
            // together with the date's era value.
            int year = Math.Abs(date.Year);
            int month = date.Month;
            int day = date.Day;
            int era = date.Era;
            bool isLeapMonth = date.IsLeapMonth;
            bool isLeapDay = date.IsLeapDay;

            string yearText = FormatYearNumber(b, year, month, day, era, c);
            string eraYearText = FormatEra(b, year, era);
            string cycleText = FormatCycleYear(b, year, era);
            string monthText = FormatMonthValue(b, month, year, era, isLeapMonth);
            string eraText = FormatDayOfWeek(b, year, month, day, era);
            string dayText = FormatDayName(b, day, isLeapDay, FormatStyle.Day);

            // Every branch trims its result, so pieces that come back empty at either end of a
            // pattern leave no stray spaces there.
            if (d)
            {
                string yearPattern = GetPattern(b, DatePart.Year);
                return string.Format(CultureInfo.CurrentCulture, yearPattern, yearText, eraText, eraYearText, cycleText).Trim();
            }

            if (e)
            {
                string monthYearPattern = GetPattern(b, DatePart.MonthYear);
                return string.Format(CultureInfo.CurrentCulture, monthYearPattern, monthText, yearText, eraText, eraYearText, cycleText).Trim();
            }

            string fullPattern = GetPattern(b, DatePart.FullDate);
            return string.Format(CultureInfo.CurrentCulture, fullPattern, dayText, monthText, yearText, eraText, eraYearText, cycleText).Trim();
        }

        /// <summary>
        /// Shows only the day and month of fixed day b in calendar a, using the DayMonth pattern
        /// and its own day and month formats. The year never appears.
        /// </summary>
        internal static string FormatCalendarDateValue(CalendarDescriptor a, double? b)
        {
            if (!b.HasValue)
            {
                return null;
            }

            CalendarDate date = DateHelper.ToCalendarDate(a, b.Value);
            string dayText = FormatDayName(a, date.Day, date.IsLeapDay, FormatStyle.DayMonthDay);
            string monthText = FormatCalendarDate(a, date, FormatStyle.DayMonthMonth);
            string pattern = GetPattern(a, DatePart.DayMonth);
            return string.Format(CultureInfo.CurrentCulture, pattern, dayText, monthText).Trim();
        }

        /// <summary>
        /// Formats a DateTime as a Gregorian date followed by its time. A true b selects the
        /// alternate time pattern instead of the long one. The default DateTime value gives an
        /// empty string.
        /// </summary>
        internal static string FormatTimeStamp(DateTime a, bool b = false)
        {
            if (a == default(DateTime))
            {
                return string.Empty;
            }

            CustomDate date = DateHelper.CreateCustomDate(CalendarDescriptor.GregorianCalendar, a.Year, a.Month, a.Day, 1, false, false);
            // The chosen pattern comes from the current TimeFormat. For TwentyFourHour with b
            // false it is " HH:mm", so 14:05 renders as " 14:05". That leading space separates the
            // time from the date inside the joining pattern.
            string time = a.ToString(GetTimePattern(TimeFormat, b ? TimeFormatPart.Alternate : TimeFormatPart.Long), CultureInfo.CurrentCulture);

            // Only UTC values get the localized suffix. Local and unspecified kinds are shown
            // without any zone marker.
            if (a.Kind == DateTimeKind.Utc)
            {
                time = time + GetLocalizedString(54906);
            }

            return string.Format(CultureInfo.CurrentCulture, GetLocalizedString(13630), FormatDateValue(date, false), time);
        }

        /// <summary>
        /// Returns the Long entry for the current time format, which omits seconds in the fixed
        /// twelve- and twenty-four-hour patterns.
        /// </summary>
        internal static string GetCurrentTimeFormatString()
        {
            return GetTimePattern(TimeFormat, TimeFormatPart.Long);
        }

        /// <summary>
        /// Returns the Short entry of the given format. In the fixed patterns that is the one with
        /// seconds, e.g. " HH:mm:ss", while for Default it is the culture's short time pattern.
        /// </summary>
        internal static string GetTimeFormatString(TimeFormat a)
        {
            return GetTimePattern(a, TimeFormatPart.Short);
        }

        /// <summary>
        /// Converts fixed day b into calendar a and formats it with the chosen format style, which
        /// defaults to the month format. A null b gives null.
        /// </summary>
        internal static string FormatCalendarDateAt(CalendarDescriptor a, double? b, FormatStyle c = FormatStyle.Month)
        {
            if (!b.HasValue)
            {
                return null;
            }

            CalendarDate date = DateHelper.ToCalendarDate(a, b.Value);
            return FormatCalendarDate(a, date, c);
        }

        /// <summary>
        /// Formats a month number through a CalendarDate with day 0 and the given year, era and
        /// leap-month flag. A missing year becomes 0, so only the month, year and era context reach
        /// the converter.
        /// </summary>
        internal static string FormatMonthValue(CalendarDescriptor a, int b, int? c, int d, bool e)
        {
            CalendarDate date = DateHelper.CreateCalendarDate(a, c.GetValueOrDefault(), b, 0, d, e, false);
            return FormatCalendarDate(a, date, FormatStyle.Month);
        }

        /// <summary>
        /// Picks the converter's month formatting with the calendar's parsed format for style c.
        /// When that format equals one particular localized format and abbreviated month names are
        /// on, it is swapped for another localized format first. The naming mode follows the
        /// romanized-month setting.
        /// </summary>
        internal static string FormatCalendarDate(CalendarDescriptor a, CalendarDate b, FormatStyle c = FormatStyle.Month)
        {
            LeapMode mode = GetUseRomanizedMonthNames() ? LeapMode.Romanized : LeapMode.Native;
            string format = GetFormat(a, c);

            if (format == GetLocalizedString(80032))
            {
                format = GetUseAbbreviatedMonthNames() ? GetLocalizedString(57304) : format;
            }

            return CalendarRegistry.GetCalendarSystem(a).FormatMonth(b, format, mode);
        }

        /// <summary>
        /// Takes the year and month of fixed day b in calendar a, then delegates to
        /// FormatMonthNameFor. A null b gives null.
        /// </summary>
        internal static string FormatMonthName(CalendarDescriptor a, double? b)
        {
            if (!b.HasValue)
            {
                return null;
            }

            int year = DateHelper.GetYearFromFixedDate(a, b.Value);
            int month = DateHelper.ToCalendarDate(a, b.Value).Month;
            return FormatMonthNameFor(a, year, month);
        }

        /// <summary>
        /// Builds a CalendarDate that carries only the month and passes the year separately to the
        /// converter's FormatWeekdayName call with a fixed localized format.
        /// </summary>
        internal static string FormatMonthNameFor(CalendarDescriptor a, int b, int c)
        {
            CalendarDate date = new CalendarDate(0, c, 0, null, null, null);
            LeapMode mode = GetUseRomanizedMonthNames() ? LeapMode.Romanized : LeapMode.Native;
            return CalendarRegistry.GetCalendarSystem(a).FormatWeekdayName(date, b, GetLocalizedString(175742), mode);
        }

        /// <summary>
        /// Formats the year b, with month c, day d and era e as context. A null year gives an empty
        /// string. Gregorian, Julian, Swedish and Icelandic switch to the alternate modes only when
        /// alternate era names are on, while Quaker always uses them.
        /// </summary>
        internal static string FormatYearNumber(CalendarDescriptor a, int? b, int c, int? d, int e, bool f)
        {
            if (!b.HasValue)
            {
                return string.Empty;
            }

            LeapMode mode = GetUseRomanizedEraNames() ? LeapMode.Romanized : LeapMode.Native;
            switch (a)
            {
                case CalendarDescriptor.GregorianCalendar:
                case CalendarDescriptor.JulianCalendar:
                case CalendarDescriptor.SwedishCalendar:
                case CalendarDescriptor.IcelandicCalendar:
                    mode = GetUseAltEraNames() ? (GetUseRomanizedEraNames() ? LeapMode.AlternateRomanized : LeapMode.AlternateNative) : mode;
                    break;
                case CalendarDescriptor.QuakerCalendar:
                    mode = GetUseRomanizedEraNames() ? LeapMode.AlternateRomanized : LeapMode.AlternateNative;
                    break;
            }

            CalendarConverter converter = CalendarRegistry.GetCalendarSystem(a);
            CalendarDate date = DateHelper.CreateCalendarDate(a, b, c, d, e, false, false);

            // Dual years get the converter's cycle-year formatting with the two fixed arguments
            // shown. This happens only for Gregorian and Julian dates when native display is on or
            // the calendar is the current one. Otherwise the plain year format is used.
            if ((a == CalendarDescriptor.GregorianCalendar || a == CalendarDescriptor.JulianCalendar)
                && f
                && (GetUseNativeCalendar() || GetCurrentCalendarDescriptor() == a))
            {
                return converter.FormatCycleYear(date, GetFormat(a, FormatStyle.Year), mode, 25, 3);
            }

            return converter.FormatYear(date, GetFormat(a, FormatStyle.Year), mode);
        }

        /// <summary>
        /// Only the Japanese, Korean and Taiwan calendars and the five lunisolar calendars produce
        /// era-year text. Every other calendar, and a null year, gives an empty string. The casts
        /// assume the registry returns the matching converter type for these calendars and would
        /// throw otherwise.
        /// </summary>
        internal static string FormatEra(CalendarDescriptor a, int? b, int c)
        {
            if (!b.HasValue)
            {
                return string.Empty;
            }

            switch (a)
            {
                case CalendarDescriptor.JapaneseCalendar:
                case CalendarDescriptor.KoreanCalendar:
                case CalendarDescriptor.TaiwanCalendar:
                    EraCalendarBase eraCalendar = (EraCalendarBase) CalendarRegistry.GetCalendarSystem(a);
                    int year = b.Value;
                    return eraCalendar.FormatEraYear(year, c);
                case CalendarDescriptor.JapaneseLunisolarCalendar:
                case CalendarDescriptor.KoreanLunisolarCalendar:
                case CalendarDescriptor.TaiwanLunisolarCalendar:
                case CalendarDescriptor.ChineseLunisolarCalendar:
                case CalendarDescriptor.VietnameseLunisolarCalendar:
                    CycleCalendarConverter cycleCalendar = (CycleCalendarConverter) CalendarRegistry.GetCalendarSystem(a);
                    int cycleYear = b.Value;
                    return cycleCalendar.FormatYearLabel(cycleYear, c);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only the five lunisolar calendars produce cycle text. Every other calendar and a null
        /// year give an empty string.
        /// </summary>
        internal static string FormatCycleYear(CalendarDescriptor a, int? b, int c)
        {
            if (!b.HasValue)
            {
                return string.Empty;
            }

            switch (a)
            {
                case CalendarDescriptor.JapaneseLunisolarCalendar:
                case CalendarDescriptor.KoreanLunisolarCalendar:
                case CalendarDescriptor.TaiwanLunisolarCalendar:
                case CalendarDescriptor.ChineseLunisolarCalendar:
                case CalendarDescriptor.VietnameseLunisolarCalendar:
                    CycleCalendarConverter cycleCalendar = (CycleCalendarConverter) CalendarRegistry.GetCalendarSystem(a);
                    int year = b.Value;
                    return cycleCalendar.FormatStemBranch(year, c);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the converter's era text for year b and month c. Callers place this result in
        /// the era slot of their patterns. The mode rules match FormatYearNumber, and the French
        /// Republican case leaves the romanized-or-native default unchanged.
        /// </summary>
        internal static string FormatDayOfWeek(CalendarDescriptor a, int b, int c, int d, int e)
        {
            CalendarDate date = DateHelper.CreateCalendarDate(a, b, c, 0, e, false, false);
            LeapMode mode = GetUseRomanizedEraNames() ? LeapMode.Romanized : LeapMode.Native;

            switch (a)
            {
                case CalendarDescriptor.GregorianCalendar:
                case CalendarDescriptor.JulianCalendar:
                case CalendarDescriptor.SwedishCalendar:
                case CalendarDescriptor.IcelandicCalendar:
                    if (GetUseAltEraNames())
                    {
                        mode = GetUseRomanizedEraNames() ? LeapMode.AlternateRomanized : LeapMode.AlternateNative;
                    }
                    break;
                case CalendarDescriptor.FrenchRepublicanCalendar:
                    break;
                case CalendarDescriptor.QuakerCalendar:
                    mode = GetUseRomanizedEraNames() ? LeapMode.AlternateRomanized : LeapMode.AlternateNative;
                    break;
            }

            return CalendarRegistry.GetCalendarSystem(a).FormatEra(date, mode);
        }

        /// <summary>
        /// Formats day b on its own with the calendar's day format for style d. The CalendarDate
        /// carries only the day and its leap flag, and a null day gives an empty string.
        /// </summary>
        internal static string FormatDayName(CalendarDescriptor a, int? b, bool c, FormatStyle d = FormatStyle.Day)
        {
            if (!b.HasValue)
            {
                return string.Empty;
            }

            CalendarDate date = new CalendarDate(0, 0, b.Value, null, null, c);
            return CalendarRegistry.GetCalendarSystem(a).FormatDay(date, GetFormat(a, d));
        }

        /// <summary>
        /// The current calendar is never named. Gregorian, Julian and Swedish dates in another
        /// calendar are always named, and other calendars only when showCalendarNames or b is set.
        /// The name is prefixed with the same localized joiner that ReloadDescriptorTexts appends
        /// to the long qualifiers.
        /// </summary>
        internal static string FormatCalendarName(CalendarDescriptor a, bool b = false)
        {
            if (GetCurrentCalendarDescriptor() == a)
            {
                return string.Empty;
            }

            if (a == CalendarDescriptor.GregorianCalendar
                || a == CalendarDescriptor.JulianCalendar
                || a == CalendarDescriptor.SwedishCalendar
                || showCalendarNames
                || b)
            {
                return GetLocalizedString(19724) + calendarNames[a];
            }

            return string.Empty;
        }

        /// <summary>
        /// Only span, range and either-or dates have a separator. It comes from the short table
        /// when short descriptors are on, and every other descriptor gets an empty string.
        /// </summary>
        private static string GetRangeSeparator(object a, bool b)
        {
            DateDescriptor descriptor = ((CustomDate) a).DateDescriptor;
            string result;

            switch (descriptor)
            {
                case DateDescriptor.Span:
                case DateDescriptor.Range:
                case DateDescriptor.EitherOr:
                    if (GetUseShortDescriptors())
                    {
                        return shortDescriptorTexts.TryGetValue(descriptor, out result) ? result : string.Empty;
                    }

                    return longDescriptorTexts.TryGetValue(descriptor, out result) ? result : string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Covers qualifiers that precede a single date, including bounded ones. Calculated and
        /// interpreted always use the long table; about, estimated and the bounded descriptors use
        /// the short table when short descriptors are on; anything else gives an empty string.
        /// </summary>
        private static string GetDescriptorPrefix(object a, bool b)
        {
            DateDescriptor descriptor = ((CustomDate) a).DateDescriptor;
            string result;

            switch (descriptor)
            {
                case DateDescriptor.About:
                case DateDescriptor.Estimated:
                case DateDescriptor.ToOnly:
                case DateDescriptor.FromOnly:
                case DateDescriptor.Before:
                case DateDescriptor.After:
                    if (GetUseShortDescriptors())
                    {
                        return shortDescriptorTexts.TryGetValue(descriptor, out result) ? result : string.Empty;
                    }
                    break;
                case DateDescriptor.Calculated:
                case DateDescriptor.Interpreted:
                    break;
                default:
                    return string.Empty;
            }

            return longDescriptorTexts.TryGetValue(descriptor, out result) ? result : string.Empty;
        }

        /// <summary>
        /// Unlike GetDescriptorPrefix, this leaves out the bounded descriptors, so the range and
        /// single-day outputs that use it only ever carry about, estimated, calculated or
        /// interpreted qualifiers.
        /// </summary>
        private static string GetDescriptorText(DateDescriptor a)
        {
            string result;

            switch (a)
            {
                case DateDescriptor.About:
                case DateDescriptor.Estimated:
                case DateDescriptor.Calculated:
                case DateDescriptor.Interpreted:
                    if (GetUseShortDescriptors())
                    {
                        return shortDescriptorTexts.TryGetValue(a, out result) ? result : string.Empty;
                    }

                    return longDescriptorTexts.TryGetValue(a, out result) ? result : string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gregorian, Julian, Swedish and Quaker read user settings instead of calendarPatterns:
        /// the month-day setting for DayMonth and the day-month-year setting for every other part.
        /// Other calendars use their raw localized pattern.
        /// </summary>
        private static string GetDefaultPattern(CalendarDescriptor a, DatePart b)
        {
            if (a == CalendarDescriptor.GregorianCalendar
                || a == CalendarDescriptor.JulianCalendar
                || a == CalendarDescriptor.SwedishCalendar
                || a == CalendarDescriptor.QuakerCalendar)
            {
                if (b == DatePart.DayMonth)
                {
                    return Settings.Default.Dates_MDFormat;
                }

                return Settings.Default.Dates_DMYFormat;
            }

            return calendarPatterns[a][(int) b];
        }

        /// <summary>
        /// Both lookups index cached arrays directly. A calendar not present in calendarPatterns
        /// throws KeyNotFoundException, and the enum value must lie within the array's length.
        /// </summary>
        private static string GetPattern(CalendarDescriptor a, DatePart b)
        {
            return parsedPatterns[a][(int) b];
        }

        private static string GetFormat(CalendarDescriptor a, FormatStyle b)
        {
            return parsedFormats[a][(int) b];
        }

        private static string GetTimePattern(TimeFormat a, TimeFormatPart b)
        {
            return timeFormatPatterns[a][(int) b];
        }

        /// <summary>
        /// Refreshes the format-related flags, then the culture time patterns, then every parsed
        /// pattern and format, and then the word lists and the calendar-name switch that are
        /// derived from the current calendar. It relies on ReloadSettings having already stored the
        /// current calendar.
        /// </summary>
        private static void ReloadCalendarFormats()
        {
            questionMark = Resources.QuestionMark;
            useShortDescriptors = Settings.Default.Dates_UseShortDescriptors;
            useAltEraNames = Settings.Default.Dates_UseAltEraNames;
            useAbbreviatedMonthNames = Settings.Default.Dates_UseAbbreviatedMonthNames;
            useRomanizedMonthNames = Settings.Default.Dates_UseRomanizedMonthNames;
            useRomanizedEraNames = Settings.Default.Dates_UseRomanizedEraNames;

            DateTimeFormatInfo timeFormatInfo = CultureInfo.CurrentCulture.DateTimeFormat;
            // The Alternate entry is the culture's long time pattern with one localized substring
            // replaced by another. Both Default entries track the current culture at the moment of
            // the reload.
            timeFormatPatterns[TimeFormat.Default] = new[]
            {
                timeFormatInfo.ShortTimePattern,
                timeFormatInfo.LongTimePattern,
                CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern.Replace(GetLocalizedString(180824), GetLocalizedString(180832))
            };

            // Parsed caches are rebuilt from the raw patterns, so any earlier Gregorian override
            // already written into calendarPatterns is parsed again here.
            parsedFormats.Clear();
            parsedPatterns.Clear();

            foreach (KeyValuePair<CalendarDescriptor, string[]> pair in calendarPatterns)
            {
                parsedPatterns.Add(pair.Key, ParseDatePattern(pair.Value));
                parsedFormats.Add(pair.Key, ParseDateFormat(pair.Value));
            }

            // With Gregorian as the current calendar, each settings format replaces its slot only
            // when it has the expected shape. All four regexes are anchored at the start, so each
            // Matches count is 0 or 1. For example "1/2/3" matches all four and is accepted as a
            // full-date format.
            if (GetCurrentCalendarDescriptor() == CalendarDescriptor.GregorianCalendar)
            {
                string[] patterns = calendarPatterns[CalendarDescriptor.GregorianCalendar];

                string dmyFormat = Settings.Default.Dates_DMYFormat;
                if (MonthTokenRegex.Matches(dmyFormat).Count == 1
                    && YearRegex.Matches(dmyFormat).Count == 1
                    && EraTokenRegex.Matches(dmyFormat).Count == 1
                    && DayTokenRegex.Matches(dmyFormat).Count == 1)
                {
                    // This writes into the shared Gregorian array in calendarPatterns, so the
                    // override stays in place for later reloads and for other readers of that
                    // array.
                    patterns[0] = dmyFormat;
                }

                string ymFormat = Settings.Default.Dates_YMFormat;
                if (MonthTokenRegex.Matches(ymFormat).Count == 1
                    && YearRegex.Matches(ymFormat).Count == 1
                    && EraTokenRegex.Matches(ymFormat).Count == 1
                    && DayTokenRegex.Matches(ymFormat).Count == 0)
                {
                    patterns[1] = ymFormat;
                }

                string mdFormat = Settings.Default.Dates_MDFormat;
                if (MonthTokenRegex.Matches(mdFormat).Count == 1
                    && YearRegex.Matches(mdFormat).Count == 0
                    && EraTokenRegex.Matches(mdFormat).Count == 0
                    && DayTokenRegex.Matches(mdFormat).Count == 1)
                {
                    patterns[2] = mdFormat;
                }

                // The Gregorian entries are parsed again because the loop above parsed the array
                // before the overrides were written.
                parsedPatterns[CalendarDescriptor.GregorianCalendar] = ParseDatePattern(patterns);
                parsedFormats[CalendarDescriptor.GregorianCalendar] = ParseDateFormat(patterns);
            }

            // These three lists all derive from the default pattern of the current calendar.
            // dateWords splits the full-date pattern on whitespace, and filteredWords splits the
            // day-month pattern at word boundaries, so "dd.MM" gives "dd", "." and "MM".
            dateWords = WordSeparatorRegex.Split(GetDefaultPattern(GetCurrentCalendarDescriptor(), DatePart.FullDate))
                .Where(s => !string.IsNullOrEmpty(s))
                .ToList();
            filteredWords = FilterSeparatorRegex.Split(GetDefaultPattern(GetCurrentCalendarDescriptor(), DatePart.DayMonth))
                .Where(s => !string.IsNullOrEmpty(s))
                .ToList();
            // Splitting on runs of two or more word characters keeps only the separators, so
            // "dd.MM yyyy" gives "." and " ". The localized joiner is then added as the last
            // entry.
            settingsFormats = FormatSeparatorRegex.Split(GetDefaultPattern(GetCurrentCalendarDescriptor(), DatePart.FullDate))
                .Where(s => !string.IsNullOrEmpty(s))
                .Concat(new[] { GetLocalizedString(19724) })
                .ToArray();

            // Two localized month formats turn calendar names on and two others turn them off. Any
            // other format leaves showCalendarNames as it was after the previous reload.
            string monthFormat = GetFormat(GetCurrentCalendarDescriptor(), FormatStyle.Month);
            if (monthFormat == GetLocalizedString(37218) || monthFormat == GetLocalizedString(80024))
            {
                showCalendarNames = true;
                return;
            }

            if (monthFormat == GetLocalizedString(57304) || monthFormat == GetLocalizedString(80032))
            {
                showCalendarNames = false;
            }
        }

        /// <summary>
        /// Long texts are resource words followed by the localized joiner, except exact (empty),
        /// either-or (built from a localized pattern and the "or" resource) and range or span
        /// (".."). Short texts are mostly symbols, with calculated and interpreted identical in
        /// both tables.
        /// </summary>
        private static void ReloadDescriptorTexts()
        {
            longDescriptorTexts.Clear();

            longDescriptorTexts.Add(DateDescriptor.ToOnly, Resources.ToOnly + GetLocalizedString(19724));
            longDescriptorTexts.Add(DateDescriptor.FromOnly, Resources.FromOnly + GetLocalizedString(19724));
            longDescriptorTexts.Add(DateDescriptor.About, Resources.DateDescriptorAbt + GetLocalizedString(19724));
            longDescriptorTexts.Add(DateDescriptor.After, Resources.DateDescriptorAft + GetLocalizedString(19724));
            longDescriptorTexts.Add(DateDescriptor.Before, Resources.DateDescriptorBef + GetLocalizedString(19724));
            longDescriptorTexts.Add(DateDescriptor.Calculated, Resources.DateDescriptorCal + GetLocalizedString(19724));
            longDescriptorTexts.Add(DateDescriptor.Estimated, Resources.DateDescriptorEst + GetLocalizedString(19724));
            longDescriptorTexts.Add(DateDescriptor.Interpreted, Resources.DateDescriptorInt + GetLocalizedString(19724));
            longDescriptorTexts.Add(DateDescriptor.Exact, string.Empty);
            longDescriptorTexts.Add(DateDescriptor.EitherOr, string.Format(CultureInfo.CurrentCulture, GetLocalizedString(149124), Resources.Dates_Or));
            longDescriptorTexts.Add(DateDescriptor.Range, "..");
            longDescriptorTexts.Add(DateDescriptor.Span, "..");

            shortDescriptorTexts.Clear();

            shortDescriptorTexts.Add(DateDescriptor.ToOnly, "<");
            shortDescriptorTexts.Add(DateDescriptor.FromOnly, ">");
            shortDescriptorTexts.Add(DateDescriptor.About, "~");
            shortDescriptorTexts.Add(DateDescriptor.After, ">");
            shortDescriptorTexts.Add(DateDescriptor.Before, "<");
            shortDescriptorTexts.Add(DateDescriptor.Estimated, "?");
            shortDescriptorTexts.Add(DateDescriptor.Calculated, Resources.DateDescriptorCal + GetLocalizedString(19724));
            shortDescriptorTexts.Add(DateDescriptor.Interpreted, Resources.DateDescriptorInt + GetLocalizedString(19724));
            shortDescriptorTexts.Add(DateDescriptor.Exact, string.Empty);
            shortDescriptorTexts.Add(DateDescriptor.EitherOr, "|");
            shortDescriptorTexts.Add(DateDescriptor.Range, "..");
            shortDescriptorTexts.Add(DateDescriptor.Span, "..");
        }

        /// <summary>
        /// Adds an entry for every value of CalendarDescriptor, so FormatCalendarName can index the
        /// dictionary for any calendar without a lookup failure.
        /// </summary>
        private static void ReloadCalendarNames()
        {
            calendarNames.Clear();

            foreach (CalendarDescriptor cd in Enum.GetValues(typeof (CalendarDescriptor)))
            {
                calendarNames.Add(cd, FormatCalendarLabel(cd));
            }
        }

        /// <summary>
        /// Copies the five setting-backed values that the other reloads and the formatting paths
        /// read. It does not touch the format flags that ReloadCalendarFormats sets.
        /// </summary>
        private static void ReloadSettings()
        {
            TimeFormat = Settings.Default.Dates_TimeFormat;
            defaultDescriptor = Settings.Default.Dates_DefaultDateDescriptor;
            defaultCalendar = Settings.Default.Dates_DefaultCalendarDescriptor;
            useNativeCalendar = Settings.Default.Dates_UseNativeCalendar;
            currentCalendarDescriptor = Settings.Default.Dates_CurrentCalendarDescriptor;
        }

        /// <summary>
        /// Applies the same month-format choice as FormatCalendarDate, including the
        /// abbreviated-name swap, and returns the converter's array of names for that format and
        /// mode.
        /// </summary>
        internal static string[] GetCalendarParts(CalendarDescriptor a)
        {
            LeapMode mode = GetUseRomanizedMonthNames() ? LeapMode.Romanized : LeapMode.Native;
            string format = GetFormat(a, FormatStyle.Month);

            if (format == GetLocalizedString(80032))
            {
                format = GetUseAbbreviatedMonthNames() ? GetLocalizedString(57304) : format;
            }

            return CalendarRegistry.GetCalendarSystem(a).GetNameArray(format, mode);
        }

        /// <summary>
        /// Uses the same mode rules as FormatDayOfWeek and returns the converter's full list of era
        /// names.
        /// </summary>
        internal static string[] GetEraNames(CalendarDescriptor a)
        {
            LeapMode mode = GetUseRomanizedEraNames() ? LeapMode.Romanized : LeapMode.Native;

            switch (a)
            {
                case CalendarDescriptor.GregorianCalendar:
                case CalendarDescriptor.JulianCalendar:
                case CalendarDescriptor.SwedishCalendar:
                case CalendarDescriptor.IcelandicCalendar:
                    if (GetUseAltEraNames())
                    {
                        mode = GetUseRomanizedEraNames() ? LeapMode.AlternateRomanized : LeapMode.AlternateNative;
                    }
                    break;
                case CalendarDescriptor.FrenchRepublicanCalendar:
                    break;
                case CalendarDescriptor.QuakerCalendar:
                    mode = GetUseRomanizedEraNames() ? LeapMode.AlternateRomanized : LeapMode.AlternateNative;
                    break;
            }

            return CalendarRegistry.GetCalendarSystem(a).GetEraNameArray(mode);
        }

        /// <summary>
        /// Turns the four raw patterns of a calendar into composite patterns. It accepts an object
        /// that must be an object array; a string array qualifies through array covariance. Each
        /// regex runs on the output of the one before, so the order of the Replace calls matters.
        /// </summary>
        internal static string[] ParseDatePattern(object a)
        {
            object[] parts = (object[]) a;
            string fullDate = (string) parts[0];
            string monthYear = (string) parts[1];
            string dayMonth = (string) parts[2];
            string year = (string) parts[3];

            // The full-date part receives the six localized replacement strings in order. The
            // month-year part drops the day and shifts the rest by one step, and the year part
            // shifts by two. This matches the argument order callers pass: day, month, year, era,
            // era-year, cycle, with the leading pieces dropped.
            fullDate = DayTokenRegex.Replace(fullDate, GetLocalizedString(56196));
            fullDate = MonthTokenRegex.Replace(fullDate, GetLocalizedString(170210));
            fullDate = YearTokenRegex.Replace(fullDate, GetLocalizedString(180848));
            fullDate = EraTokenRegex.Replace(fullDate, GetLocalizedString(180858));
            // EraYearTokenRegex is unanchored, so this step rewrites every non-digit run still
            // present, including text that earlier replacements inserted.
            fullDate = EraYearTokenRegex.Replace(fullDate, GetLocalizedString(180868));
            fullDate = CycleTokenRegex.Replace(fullDate, GetLocalizedString(180878));
            fullDate = StringHelpers.ReplaceWith(fullDate, GetLocalizedString(59204), string.Empty, StringComparison.Ordinal);

            monthYear = DayTokenRegex.Replace(monthYear, string.Empty);
            monthYear = MonthTokenRegex.Replace(monthYear, GetLocalizedString(56196));
            monthYear = YearTokenRegex.Replace(monthYear, GetLocalizedString(170210));
            monthYear = EraTokenRegex.Replace(monthYear, GetLocalizedString(180848));
            monthYear = EraYearTokenRegex.Replace(monthYear, GetLocalizedString(180858));
            monthYear = CycleTokenRegex.Replace(monthYear, GetLocalizedString(180868));
            monthYear = StringHelpers.ReplaceWith(monthYear, GetLocalizedString(59204), string.Empty, StringComparison.Ordinal);

            // The day-month part keeps only day and month substitutions. Year, era, era-year and
            // cycle matches are removed.
            dayMonth = DayTokenRegex.Replace(dayMonth, GetLocalizedString(56196));
            dayMonth = MonthTokenRegex.Replace(dayMonth, GetLocalizedString(170210));
            dayMonth = YearTokenRegex.Replace(dayMonth, string.Empty);
            dayMonth = EraTokenRegex.Replace(dayMonth, string.Empty);
            dayMonth = EraYearTokenRegex.Replace(dayMonth, string.Empty);
            dayMonth = CycleTokenRegex.Replace(dayMonth, string.Empty);
            dayMonth = StringHelpers.ReplaceWith(dayMonth, GetLocalizedString(59204), string.Empty, StringComparison.Ordinal);

            year = DayTokenRegex.Replace(year, string.Empty);
            year = MonthTokenRegex.Replace(year, string.Empty);
            year = YearTokenRegex.Replace(year, GetLocalizedString(56196));
            year = EraTokenRegex.Replace(year, GetLocalizedString(170210));
            year = EraYearTokenRegex.Replace(year, GetLocalizedString(180848));
            year = CycleTokenRegex.Replace(year, GetLocalizedString(180858));
            year = StringHelpers.ReplaceWith(year, GetLocalizedString(59204), string.Empty, StringComparison.Ordinal);

            return new[] {fullDate, monthYear, dayMonth, year};
        }

        /// <summary>
        /// Extracts the matched token text from the full-date, month-year and day-month raw
        /// patterns as per-style formats for the converters. A token that does not match gives an
        /// empty string after Match.Value and Trim.
        /// </summary>
        internal static string[] ParseDateFormat(object a)
        {
            object[] parts = (object[]) a;
            string fullDate = (string) parts[0];
            string monthYear = (string) parts[1];
            string dayMonth = (string) parts[2];

            string month = MonthTokenRegex.Match(fullDate).Value.Trim();
            string day = DayTokenRegex.Match(fullDate).Value.Trim();
            string year = YearTokenRegex.Match(fullDate).Value.Trim();
            string era = EraTokenRegex.Match(fullDate).Value.Trim();
            string eraYear = EraYearTokenRegex.Match(fullDate).Value.Trim();
            string cycle = CycleTokenRegex.Match(fullDate).Value.Trim();

            string monthYearMonth = MonthTokenRegex.Match(monthYear).Value.Trim();
            string monthYearYear = YearTokenRegex.Match(monthYear).Value.Trim();
            string monthYearEra = EraTokenRegex.Match(monthYear).Value.Trim();
            string monthYearEraYear = EraYearTokenRegex.Match(monthYear).Value.Trim();
            string monthYearCycle = CycleTokenRegex.Match(monthYear).Value.Trim();

            string dayMonthDay = DayTokenRegex.Match(dayMonth).Value.Trim();
            string dayMonthMonth = MonthTokenRegex.Match(dayMonth).Value.Trim();
            // A day-month month token shorter than three characters, including an empty one when
            // nothing matched, is replaced by a fixed localized month format.
            string dayMonthMonthName = dayMonthMonth != null && dayMonthMonth.Length < 3 ? GetLocalizedString(57304) : dayMonthMonth;

            // The order here defines the FormatStyle indexes 0 through 13, so reordering either
            // the enum or this array breaks GetFormat.
            return new[]
            {
                eraYear,
                cycle,
                era,
                year,
                month,
                day,
                monthYearEraYear,
                monthYearCycle,
                monthYearEra,
                monthYearYear,
                monthYearMonth,
                dayMonthMonth,
                dayMonthDay,
                dayMonthMonthName
            };
        }

        /// <summary>
        /// Builds a calendar's display label from a localized pattern and the converter's
        /// abbreviation. ReloadCalendarNames caches the result for each calendar.
        /// </summary>
        internal static string FormatCalendarLabel(CalendarDescriptor a)
        {
            return string.Format(CultureInfo.CurrentCulture, GetLocalizedString(14754), CalendarRegistry.GetCalendarSystem(a).Abbreviation);
        }

        /// <summary>
        /// Every localized text in this class comes through this one lookup by numeric id, so each
        /// language change is picked up on the next reload.
        /// </summary>
        private static string GetLocalizedString(int id)
        {
            return StringTable.cwao(id);
        }
    }
}

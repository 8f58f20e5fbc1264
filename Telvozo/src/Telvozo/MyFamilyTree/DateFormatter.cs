using Telvozo.MyFamilyTree.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Generates a human-readable String representation from a value representing a date according to several parameters.
    /// </summary>
    internal static partial class DateFormatter
    {
        /// <summary>
        /// Dictionary to lookup the prefix Strings of date descriptors
        /// </summary>
        static Dictionary<DateDescriptor, string> dateDescriptorDictionary;

        /// <summary>
        /// RegEx to find the day value of a date format
        /// </summary>
        static Regex dayValueInFormatRegex;

        /// <summary>
        /// RegEx to find the month value of a date format
        /// </summary>
        static Regex monthValueInFormatRegex;

        /// <summary>
        /// RegEx to determine whether a date format has a year value
        /// </summary>
        static Regex yearValueInFormatRegex;

        /// <summary>
        /// RegEx to find the year number of a date format
        /// </summary>
        static Regex yearNumberInFormatRegex;

        /// <summary>
        /// RegEx to find the era value of a date format
        /// </summary>
        static Regex eraValueInFormatRegex;

        /// <summary>
        /// RegEx to find the cyclic year value of a date format
        /// </summary>
        static Regex cyclicYearValueInFormatRegex;

        /// <summary>
        /// RegEx to find the year symbol value of a date format
        /// </summary>
        static Regex yearSymbolValueInFormatRegex;

        /// <summary>
        /// If set, the calendar abbreviation is shown for every calendar other than the current one
        /// </summary>
        static bool alwaysShowCalendarAbbreviation;

        /// <summary>
        /// Text shown in place of a missing value
        /// </summary>
        static string unknownValuePlaceholder;

        /// <summary>
        /// Parts of the current day-month-year format
        /// </summary>
        static List<string> dayMonthYearFormatParts;

        /// <summary>
        /// Parts of the current day-month format
        /// </summary>
        static List<string> dayMonthFormatParts;

        /// <summary>
        /// Separators of the current day-month-year format
        /// </summary>
        static string[] dayMonthYearFormatSeparators;

        /// <summary>
        /// Default calendar, according to settings
        /// </summary>
        static CalendarDescriptor defaultCalendarDescriptor;

        /// <summary>
        /// Current default date descriptor, according to settings
        /// </summary>
        static DateDescriptor defaultDateDescriptor;

        /// <summary>
        /// If set, alternative era names are used
        /// </summary>
        static bool useAltEraNames;

        /// <summary>
        /// If set, dates should be calculated natively
        /// </summary>
        static bool useNativeCalendar;

        /// <summary>
        /// If set, month names should be shown romanized
        /// </summary>
        static bool useRomanizedMonthNames;

        /// <summary>
        /// If set, era names should be shown romanized
        /// </summary>
        static bool useRomanizedEraNames;

        /// <summary>
        /// If set, prefer abbreviated month values over full values
        /// </summary>
        static bool useAbbreviatedMonthNames;

        /// <summary>
        /// Current calendar descriptor, according to settings
        /// </summary>
        static CalendarDescriptor currentCalendarDescriptor;

        /// <summary>
        /// Abbreviation of every calendar
        /// </summary>
        static readonly Dictionary<CalendarDescriptor, string> calendarAbbreviations;

        /// <summary>
        /// Date format templates per calendar: day-month-year, year-month, month-day and year
        /// </summary>
        static readonly Dictionary<CalendarDescriptor, string[]> dateFormatTemplates;

        /// <summary>
        /// Composite format strings per calendar, derived from the templates
        /// </summary>
        static Dictionary<CalendarDescriptor, string[]> dateFormats;

        /// <summary>
        /// Formats of the single date parts per calendar, derived from the templates
        /// </summary>
        static Dictionary<CalendarDescriptor, string[]> datePartFormats;

        /// <summary>
        /// Returns dayMonthYearFormatParts
        /// </summary>
        internal static List<string> DayMonthYearFormatParts
        {
            get { return dayMonthYearFormatParts; }
            private set { dayMonthYearFormatParts = value; }
        }

        /// <summary>
        /// Returns dayMonthFormatParts
        /// </summary>
        internal static List<string> DayMonthFormatParts
        {
            get { return dayMonthFormatParts; }
            private set { dayMonthFormatParts = value; }
        }

        /// <summary>
        /// Returns dayMonthYearFormatSeparators
        /// </summary>
        internal static string[] DayMonthYearFormatSeparators
        {
            get { return dayMonthYearFormatSeparators; }
            private set { dayMonthYearFormatSeparators = value; }
        }

        /// <summary>
        /// Returns defaultCalendarDescriptor
        /// </summary>
        internal static CalendarDescriptor DefaultCalendarDescriptor
        {
            get { return defaultCalendarDescriptor; }
            private set { defaultCalendarDescriptor = value; }
        }

        /// <summary>
        /// Returns defaultDateDescriptor
        /// </summary>
        internal static DateDescriptor DefaultDateDescriptor
        {
            get { return defaultDateDescriptor; }
            private set { defaultDateDescriptor = value; }
        }

        /// <summary>
        /// Returns useAltEraNames
        /// </summary>
        internal static bool UseAltEraNames
        {
            get { return useAltEraNames; }
            private set { useAltEraNames = value; }
        }

        /// <summary>
        /// Returns useNativeCalendar
        /// </summary>
        internal static bool UseNativeCalendar
        {
            get { return useNativeCalendar; }
            private set { useNativeCalendar = value; }
        }

        /// <summary>
        /// Returns useRomanizedMonthNames
        /// </summary>
        internal static bool UseRomanizedMonthNames
        {
            get { return useRomanizedMonthNames; }
            private set { useRomanizedMonthNames = value; }
        }

        /// <summary>
        /// Returns useRomanizedEraNames
        /// </summary>
        internal static bool UseRomanizedEraNames
        {
            get { return useRomanizedEraNames; }
            private set { useRomanizedEraNames = value; }
        }

        /// <summary>
        /// Returns useAbbreviatedMonthNames
        /// </summary>
        internal static bool UseAbbreviatedMonthNames
        {
            get { return useAbbreviatedMonthNames; }
            private set { useAbbreviatedMonthNames = value; }
        }

        /// <summary>
        /// Returns currentCalendarDescriptor
        /// </summary>
        internal static CalendarDescriptor CurrentCalendarDescriptor
        {
            get { return currentCalendarDescriptor; }
            private set { currentCalendarDescriptor = value; }
        }

        /// <summary>
        /// Returns calendarAbbreviations
        /// </summary>
        internal static Dictionary<CalendarDescriptor, string> CalendarAbbreviations
        {
            get { return calendarAbbreviations; }
        }

        /// <summary>
        /// Assigns all values upon first calling the class.
        /// </summary>
        static DateFormatter()
        {
            dateDescriptorDictionary = new Dictionary<DateDescriptor, string>();

            dayValueInFormatRegex = new Regex("{(0|1[0-9]|3[0-3]|6[35])}", RegexOptions.Compiled);
            monthValueInFormatRegex = new Regex("{(0|7[^}]|8[^}]|9[^}]|[1-6]|1[1-9]|4)}", RegexOptions.Compiled);
            yearValueInFormatRegex = new Regex("{([23])}", RegexOptions.Compiled);
            yearNumberInFormatRegex = new Regex("", RegexOptions.Compiled);
            eraValueInFormatRegex = new Regex("", RegexOptions.Compiled);
            cyclicYearValueInFormatRegex = new Regex("", RegexOptions.Compiled);
            yearSymbolValueInFormatRegex = new Regex("", RegexOptions.Compiled);

            calendarAbbreviations = new Dictionary<CalendarDescriptor, string>();

            #region DateFormats

            dateFormatTemplates = new Dictionary<CalendarDescriptor, string[]>
            {
                { CalendarDescriptor.TibetanLunisolarCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.HinduLunisolarCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.HinduSolarCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.BahaiCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.EgyptianCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.GregorianCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.JulianCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.SwedishCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.HebrewCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.LunarHijriCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.UmmAlQuraCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.AstronomicalSolarHijriCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.ArmenianCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.CopticCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.EthiopicCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.FrenchRepublicanCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.IcelandicCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.IsoCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.JapaneseCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.JapaneseLunisolarCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.ChineseLunisolarCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.KoreanCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.KoreanLunisolarCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.TaiwanCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.TaiwanLunisolarCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.ThaiBuddhistCalendar, new string[] { "", "", "", "" } },
                { CalendarDescriptor.VietnameseLunisolarCalendar, new string[] { "", "", "", "" } },
            };

            #endregion

            dateFormats = new Dictionary<CalendarDescriptor, string[]>();
            datePartFormats = new Dictionary<CalendarDescriptor, string[]>();

            // Order matters. UpdateCalendarSettings must run first because
            // UpdateDateFormatSettings reads CurrentCalendarDescriptor. The abbreviations and
            // descriptor prefixes are filled before any formatting call can look them up.
            UpdateCalendarSettings();
            UpdateCalendarAbbreviations();
            HandleDateDescriptorDict();
            UpdateDateFormatSettings();

            // If any of the settings has been changed, recalculate the parts
            AppEventManager.Instance.CalendarSettingsChanged += OnDateLanguageChanged;
            AppEventManager.Instance.DateSettingsChanged += OnDateFormatChanged;
        }

        /// <summary>
        /// Recalculates the formats after the date format settings have been changed
        /// </summary>
        private static void OnDateFormatChanged(object sender, EventArgs e)
        {
            UpdateCalendarSettings();
            UpdateDateFormatSettings();
        }

        /// <summary>
        /// Recalculates all texts and formats after the date language has been changed
        /// </summary>
        private static void OnDateLanguageChanged(object sender, EventArgs e)
        {
            UpdateCalendarSettings();
            UpdateCalendarAbbreviations();
            HandleDateDescriptorDict();
            UpdateDateFormatSettings();
            // Listeners are notified only after every table has been rebuilt, so a redraw they
            // trigger sees the new language throughout.
            AppEventManager.Instance.OnDateFormatterUpdated();
        }

        #region Settings

        /// <summary>
        /// Fills the dictionary of date descriptor prefixes with the texts of the current language
        /// </summary>
        static void HandleDateDescriptorDict()
        {
            // The dictionary is cleared first because Add throws on a duplicate key, and this runs
            // again on every language change.
            dateDescriptorDictionary.Clear();
            dateDescriptorDictionary.Add(DateDescriptor.ToOnly, Resources.ToOnly + " ");
            dateDescriptorDictionary.Add(DateDescriptor.FromOnly, Resources.FromOnly + " ");
            dateDescriptorDictionary.Add(DateDescriptor.About, Resources.DateDescriptorAbt + " ");
            dateDescriptorDictionary.Add(DateDescriptor.After, Resources.DateDescriptorAft + " ");
            dateDescriptorDictionary.Add(DateDescriptor.Before, Resources.DateDescriptorBef + " ");
            dateDescriptorDictionary.Add(DateDescriptor.Calculated, Resources.DateDescriptorCal + " ");
            dateDescriptorDictionary.Add(DateDescriptor.Estimated, Resources.DateDescriptorEst + " ");
            dateDescriptorDictionary.Add(DateDescriptor.Interpreted, Resources.DateDescriptorInt + " ");
            // Exact dates get no prefix, so the lookup still succeeds and yields an empty text.
            dateDescriptorDictionary.Add(DateDescriptor.Exact, string.Empty);
        }

        /// <summary>
        /// Rebuilds the abbreviations of all calendars
        /// </summary>
        private static void UpdateCalendarAbbreviations()
        {
            // Cleared first for the same reason: this runs again on language changes, and Add
            // would throw on keys that already exist.
            CalendarAbbreviations.Clear();

            // Every enum value gets an entry, so the indexer in GetCalendarSuffix finds a key for
            // any CalendarDescriptor.
            foreach (CalendarDescriptor calendarType in Enum.GetValues(typeof(CalendarDescriptor)))
            {
                CalendarAbbreviations.Add(calendarType, GetCalendarAbbreviation(calendarType));
            }
        }

        /// <summary>
        /// Updates all settings regarding calendar types
        /// </summary>
        private static void UpdateCalendarSettings()
        {
            DefaultDateDescriptor = Settings.Default.DefaultDateDescriptor;
            DefaultCalendarDescriptor = Settings.Default.DefaultCalendarDescriptor;
            UseNativeCalendar = Settings.Default.UseNativeCalendar;
            CurrentCalendarDescriptor = Settings.Default.CurrentCalendarDescriptor;
        }

        /// <summary>
        /// Updates all settings regarding date formats
        /// </summary>
        private static void UpdateDateFormatSettings()
        {
            unknownValuePlaceholder = Resources.QuestionMark;
            UseAltEraNames = Settings.Default.UseAltEraNames;
            UseAbbreviatedMonthNames = Settings.Default.UseAbbreviatedMonthNames;
            UseRomanizedMonthNames = Settings.Default.UseRomanizedMonthNames;
            UseRomanizedEraNames = Settings.Default.UseRomanizedEraNames;

            // Both tables are emptied before being refilled, because Add throws on duplicate keys
            // when the format settings change again.
            datePartFormats.Clear();
            dateFormats.Clear();

            // The templates are first turned into formats for every calendar. The Gregorian entry
            // is then overwritten below when the user's own formats apply.
            foreach (KeyValuePair<CalendarDescriptor, string[]> entry in dateFormatTemplates)
            {
                dateFormats.Add(entry.Key, GetDateFormats(entry.Value));
                datePartFormats.Add(entry.Key, GetDatePartFormats(entry.Value));
            }

            // The user's own formats only take effect when the current calendar is Gregorian.
            if (CurrentCalendarDescriptor == CalendarDescriptor.GregorianCalendar)
            {
                // This is the array stored in dateFormatTemplates, not a copy. Assigning into it
                // changes the stored template, which later calls keep seeing.
                string[] gregorianTemplates = dateFormatTemplates[CalendarDescriptor.GregorianCalendar];

                // The user's formats are taken over only if they hold each date part the expected number of times
                if (monthValueInFormatRegex.Matches(Settings.Default.DMYFormat).Count == 1 &&
                    yearValueInFormatRegex.Matches(Settings.Default.DMYFormat).Count == 1 &&
                    eraValueInFormatRegex.Matches(Settings.Default.DMYFormat).Count == 1 &&
                    dayValueInFormatRegex.Matches(Settings.Default.DMYFormat).Count == 1)
                {
                    gregorianTemplates[0] = Settings.Default.DMYFormat;
                }

                // A year-month format must hold month, year and era exactly once and no day.
                // Otherwise the stored template stays.
                if (monthValueInFormatRegex.Matches(Settings.Default.YMFormat).Count == 1 &&
                    yearValueInFormatRegex.Matches(Settings.Default.YMFormat).Count == 1 &&
                    eraValueInFormatRegex.Matches(Settings.Default.YMFormat).Count == 1 &&
                    dayValueInFormatRegex.Matches(Settings.Default.YMFormat).Count == 0)
                {
                    gregorianTemplates[1] = Settings.Default.YMFormat;
                }

                // A month-day format must hold month and day once and neither year nor era,
                // because FormatDateParts passes only day and month to it.
                if (monthValueInFormatRegex.Matches(Settings.Default.MDFormat).Count == 1 &&
                    yearValueInFormatRegex.Matches(Settings.Default.MDFormat).Count == 0 &&
                    eraValueInFormatRegex.Matches(Settings.Default.MDFormat).Count == 0 &&
                    dayValueInFormatRegex.Matches(Settings.Default.MDFormat).Count == 1)
                {
                    gregorianTemplates[2] = Settings.Default.MDFormat;
                }

                // The composite and part formats are rebuilt from the changed templates. Without
                // this the Gregorian tables would still reflect the stored templates.
                dateFormats[CalendarDescriptor.GregorianCalendar] = GetDateFormats(gregorianTemplates);
                datePartFormats[CalendarDescriptor.GregorianCalendar] = GetDatePartFormats(gregorianTemplates);
            }

            // Splitting can yield empty entries at the ends or between adjacent matches, and these
            // are dropped.
            DayMonthYearFormatParts = Regex.Split(GetDateFormatSetting(CurrentCalendarDescriptor, DateFormat.DMY), "").Where(s => !string.IsNullOrEmpty(s)).ToList();
            DayMonthFormatParts = Regex.Split(GetDateFormatSetting(CurrentCalendarDescriptor, DateFormat.MD), "").Where(s => !string.IsNullOrEmpty(s)).ToList();
            // A single space is appended as the last separator, so the array holds one more entry
            // than the split produced.
            DayMonthYearFormatSeparators = Regex.Split(GetDateFormatSetting(CurrentCalendarDescriptor, DateFormat.DMY), "").Where(s => !string.IsNullOrEmpty(s)).Concat(new string[] { " " }).ToArray();

            string monthFormat = GetDatePartFormat(CurrentCalendarDescriptor, DateFormatPart.Month);

            // If the month format matches neither branch, the flag keeps the value it had before
            // this call.
            if (monthFormat == "" || monthFormat == "")
            {
                alwaysShowCalendarAbbreviation = true;
            }
            else if (monthFormat == "M" || monthFormat == "")
            {
                alwaysShowCalendarAbbreviation = false;
            }
        }

        #endregion

        #region Get Format Metrics

        /// <summary>
        /// Returns an array of strings with all month value representations in the specified calendar
        /// </summary>
        /// <param name="calendarType">The calendar type for which month names are to be returned</param>
        /// <returns>An array of strings with all month names</returns>
        internal static string[] GetMonthNames(CalendarDescriptor calendarType)
        {
            // The abbreviated-names setting overrides the calendar's own month part format.
            TextOption monthNamesType = UseRomanizedMonthNames ? TextOption.Romanized : TextOption.Native;
            string monthFormat = UseAbbreviatedMonthNames ? "M" : GetDatePartFormat(calendarType, DateFormatPart.Month);

            return CalendarHelper.GetCalendar(calendarType).GetMonthNames(monthFormat, monthNamesType);
        }

        /// <summary>
        /// Returns an array of strings with all era value representations in the specified calendar
        /// </summary>
        /// <param name="calendarType">The calendar type for which era names are to be returned</param>
        /// <returns>An array of strings with all era names</returns>
        internal static string[] GetEraNames(CalendarDescriptor calendarType)
        {
            TextOption eraNamesType = UseRomanizedEraNames ? TextOption.Romanized : TextOption.Native;

            // Alternative era names exist only for these four calendars. All others keep the plain
            // or romanized names even when the setting is on.
            if ((calendarType == CalendarDescriptor.GregorianCalendar ||
                calendarType == CalendarDescriptor.JulianCalendar ||
                calendarType == CalendarDescriptor.SwedishCalendar ||
                calendarType == CalendarDescriptor.IsoCalendar) && UseAltEraNames)
            {
                eraNamesType = UseRomanizedEraNames ? TextOption.RomanizedAlternative : TextOption.NativeAlternative;
            }

            return CalendarHelper.GetCalendar(calendarType).GetEraNames(eraNamesType);
        }

        /// <summary>
        /// Defines the date parts of which a date representation consists
        /// </summary>
        internal enum DateFormat { DMY, YM, MD, Year };

        /// <summary>
        /// Which names a calendar gives: romanized or native, each plain or alternative (the
        /// localized names are the romanized ones; short, complete and long are the names the
        /// era text uses for native, romanized alternative and native alternative).
        /// </summary>
        internal enum TextOption { Romanized = 0, Native = 1, RomanizedAlternative = 2, NativeAlternative = 3, Localized = Romanized, Short = Native, Complete = RomanizedAlternative, Long = NativeAlternative };

        #endregion

        #region Format Dates

        /// <summary>
        /// Formats a date, a date range or a text date according to the active settings
        /// </summary>
        /// <param name="date">The CustomDate to be formatted</param>
        /// <param name="yearOnly">Whether only the year is to be shown</param>
        /// <returns>The formatted date, or null if there is nothing to show</returns>
        internal static string FormatDate(object date, bool yearOnly = false)
        {
            if (date == null)
                return null;

            // Throws InvalidCastException when the object is not a CustomDate.
            CustomDate customDate = (CustomDate)date;

            // A text may hold a date that can be read after all
            if (customDate.IsText)
            {
                // The text is parsed again. A readable text is then formatted like any other date.
                // An unreadable one is shown unchanged, except when it is blank or only the year
                // is requested.
                customDate = DateHelpers.ParseDateInfo(customDate.Text);

                if (customDate.IsText)
                {
                    if (string.IsNullOrWhiteSpace(customDate.Text) || yearOnly)
                        return null;

                    return customDate.Text;
                }
            }

            bool useNative = UseNativeCalendar;
            CalendarDescriptor calendarType = CurrentCalendarDescriptor;

            if (customDate.IsDoubleDate)
            {
                // Without both epochs, or when native calculation is set, the stored parts are
                // formatted in the date's own calendar and marked with its suffix. Otherwise both
                // ends are converted into the current calendar.
                if (!customDate.FirstDate.HasValue || !customDate.SecondDate.HasValue || useNative)
                {
                    string startString = FormatDateParts(customDate.StartDay, customDate.StartMonth, customDate.StartYear, customDate.StartEra, customDate.IsStartMonthLeap, customDate.IsStartDayLeap, customDate.CalendarType, yearOnly, customDate.NewYear);
                    string endString = FormatDateParts(customDate.EndDay, customDate.EndMonth, customDate.EndYear, customDate.EndEra, customDate.IsEndMonthLeap, customDate.IsEndDayLeap, customDate.CalendarType, yearOnly, customDate.NewYear);

                    if (string.IsNullOrWhiteSpace(startString) && string.IsNullOrWhiteSpace(endString))
                        return null;

                    string calendarSuffix = GetCalendarSuffix(customDate.CalendarType, yearOnly);
                    // The compact range is only needed for year-only output, where both ends
                    // collapse to a common year.
                    string compactRange = yearOnly ? FormatDateRangeCompact(customDate, true) : string.Empty;

                    if (yearOnly && !string.IsNullOrWhiteSpace(compactRange))
                        return string.Format("", compactRange, calendarSuffix);

                    // An end with no formattable parts is shown as the placeholder, so a range
                    // with one known end still reads as a range.
                    return string.Format("", startString ?? unknownValuePlaceholder, endString ?? unknownValuePlaceholder, calendarSuffix);
                }

                // A range that ends before it starts is not shown
                if (customDate.FirstDate > customDate.SecondDate)
                    return null;

                // These checks run in order, so a range covering one day shows as that day. A
                // range within one month shows as month and year, unless it also covers the whole
                // year. A whole single year shows only the year.
                if (DateHelpers.IsSingleDay(customDate))
                    return FormatEpoch(customDate.FirstDate, calendarType, yearOnly, false, customDate.NewYear);

                if (!DateHelpers.HasNoSingleMonth(calendarType, customDate) && !DateHelpers.IsWholeYear(calendarType, customDate))
                    return FormatEpoch(customDate.FirstDate, calendarType, yearOnly, true, customDate.NewYear);

                if (DateHelpers.IsWholeYear(calendarType, customDate) && !DateHelpers.HasNoSingleYear(calendarType, customDate))
                    return FormatEpoch(customDate.FirstDate, calendarType, true, false, customDate.NewYear);

                // In year-only mode a multi-year range is shown by its start year alone.
                if (yearOnly)
                    return FormatEpoch(customDate.FirstDate, calendarType, true, false, customDate.NewYear);

                return string.Format("", FormatEpoch(customDate.FirstDate, calendarType, false, false, customDate.NewYear), FormatEpoch(customDate.SecondDate, calendarType, false, false, customDate.NewYear));
            }

            // If the parts give nothing but an epoch exists, control falls through and the epoch
            // path below is used instead.
            if (!customDate.FirstDate.HasValue || useNative)
            {
                string dateString = FormatDateParts(customDate.StartDay, customDate.StartMonth, customDate.StartYear, customDate.StartEra, customDate.IsStartMonthLeap, customDate.IsStartDayLeap, customDate.CalendarType, yearOnly, customDate.NewYear);

                if (!string.IsNullOrWhiteSpace(dateString))
                {
                    string prefix = GetDateDescriptorPrefix(customDate, yearOnly);
                    return string.Format("", prefix, dateString, GetCalendarSuffix(customDate.CalendarType, yearOnly));
                }
            }

            if (!customDate.FirstDate.HasValue)
                return null;

            // The prefix is empty for ranges, text dates and year-only output, as
            // GetDateDescriptorPrefix shows.
            string descriptorPrefix = GetDateDescriptorPrefix(customDate, yearOnly);
            return string.Format("", descriptorPrefix, FormatEpoch(customDate.FirstDate, calendarType, yearOnly, false, customDate.NewYear));
        }

        /// <summary>
        /// Formats a date in short form; a date range is represented by its start only
        /// </summary>
        /// <param name="date">The CustomDate to be formatted</param>
        /// <param name="yearOnly">Whether only the year is to be shown</param>
        /// <returns>The formatted date, or null if there is nothing to show</returns>
        internal static string FormatDateShort(object date, bool yearOnly = false)
        {
            if (date == null)
                return null;

            CustomDate customDate = (CustomDate)date;

            // A text may hold a date that can be read after all
            if (customDate.IsText)
            {
                customDate = DateHelpers.ParseDateInfo(customDate.Text);

                if (customDate.IsText)
                {
                    if (string.IsNullOrWhiteSpace(customDate.Text) || yearOnly)
                        return null;

                    return customDate.Text;
                }
            }

            bool useNative = UseNativeCalendar;
            CalendarDescriptor calendarType = CurrentCalendarDescriptor;

            if (customDate.IsDoubleDate)
            {
                // Unlike FormatDate, an incomplete or native range is reduced to the parts both
                // ends share, not shown as two dates.
                if (!customDate.FirstDate.HasValue || !customDate.SecondDate.HasValue || useNative)
                {
                    string rangeString = FormatDateRangeCompact(customDate, yearOnly);

                    if (string.IsNullOrWhiteSpace(rangeString))
                        return null;

                    return string.Format("", rangeString, GetCalendarSuffix(customDate.CalendarType, yearOnly));
                }

                // A range that ends before it starts is not shown
                if (customDate.FirstDate > customDate.SecondDate)
                    return null;

                if (DateHelpers.IsSingleDay(customDate))
                    return FormatEpoch(customDate.FirstDate, calendarType, yearOnly, false, customDate.NewYear);

                if (!DateHelpers.HasNoSingleMonth(calendarType, customDate) && !DateHelpers.IsWholeYear(calendarType, customDate))
                    return FormatEpoch(customDate.FirstDate, calendarType, yearOnly, true, customDate.NewYear);

                if (DateHelpers.IsWholeYear(calendarType, customDate) && !DateHelpers.HasNoSingleYear(calendarType, customDate))
                    return FormatEpoch(customDate.FirstDate, calendarType, true, false, customDate.NewYear);

                // Longer ranges are represented by their start only.
                return FormatEpoch(customDate.FirstDate, calendarType, yearOnly, false, customDate.NewYear);
            }

            if (!customDate.FirstDate.HasValue || useNative)
            {
                string dateString = FormatDateParts(customDate.StartDay, customDate.StartMonth, customDate.StartYear, customDate.StartEra, customDate.IsStartMonthLeap, customDate.IsStartDayLeap, customDate.CalendarType, yearOnly, customDate.NewYear);

                if (string.IsNullOrWhiteSpace(dateString))
                    return null;

                string prefix = GetDateDescriptorPrefix(customDate, yearOnly);
                return string.Format("", prefix, dateString, GetCalendarSuffix(customDate.CalendarType, yearOnly));
            }

            string descriptorPrefix = GetDateDescriptorPrefix(customDate, yearOnly);
            return string.Format("", descriptorPrefix, FormatEpoch(customDate.FirstDate, calendarType, yearOnly, false, customDate.NewYear));
        }

        /// <summary>
        /// Formats a date range by the parts both ends have in common
        /// </summary>
        /// <param name="customDate">The date range to be formatted</param>
        /// <param name="yearOnly">Whether only the year is to be shown</param>
        /// <returns>The formatted range, or null if neither end has a year</returns>
        private static string FormatDateRangeCompact(CustomDate customDate, bool yearOnly = false)
        {
            // A missing start year falls back to the end year and the reverse, and zero stands for
            // none. For example, start 1850 with no end gives 1850 for both, so the range counts
            // as one year.
            int startYear = customDate.StartYear ?? customDate.EndYear ?? 0;
            int startEra = customDate.StartEra;
            int startDay = customDate.StartDay ?? 0;
            bool isStartDayLeap = customDate.IsStartDayLeap;
            int startMonth = customDate.StartMonth;
            bool isStartMonthLeap = customDate.IsStartMonthLeap;
            int endDay = customDate.EndDay ?? 0;
            int endYear = customDate.EndYear ?? customDate.StartYear ?? 0;
            int endEra = customDate.EndEra;

            // The same year number in different eras is not the same year.
            bool isSameYear = startYear != 0 && endYear != 0 && endYear == startYear && startEra == endEra;
            bool isSameMonth = isSameYear && customDate.StartMonth > 0 && customDate.EndMonth > 0 && customDate.EndMonth == customDate.StartMonth;
            bool isSameDay = isSameMonth && startDay > 0 && endDay > 0 && endDay == startDay;

            string startYearString = GetFormattedYearString(customDate.CalendarType, startYear, startEra);
            string startCyclicYearString = GetFormattedCyclicYearString(customDate.CalendarType, startYear, startEra);
            string startYearSymbolString = GetFormattedYearSymbolString(customDate.CalendarType, startYear, startEra);
            string endYearString = GetFormattedYearString(customDate.CalendarType, endYear, endEra);
            string endCyclicYearString = GetFormattedCyclicYearString(customDate.CalendarType, endYear, endEra);
            string endYearSymbolString = GetFormattedYearSymbolString(customDate.CalendarType, endYear, endEra);
            // Month and day are taken from the start, which is valid because they are only used
            // when both ends agree.
            string monthString = GetFormattedMonthString(customDate.CalendarType, startMonth, startYear, startEra, isStartMonthLeap);
            string eraString = GetFormattedEraString(customDate.CalendarType, startEra);
            string dayString = GetFormattedDayString(customDate.CalendarType, startDay, isStartDayLeap, DateFormatPart.Day);

            if (!yearOnly && isSameDay)
                return string.Format(GetDateFormat(customDate.CalendarType, DateFormat.DMY), dayString, monthString, startYearString, eraString, startCyclicYearString, startYearSymbolString).Trim();

            if (!yearOnly && isSameMonth)
                return string.Format(GetDateFormat(customDate.CalendarType, DateFormat.YM), monthString, startYearString, eraString, startCyclicYearString, startYearSymbolString).Trim();

            // Either year is formatted with the start era. When the years differ, the start year
            // is shown.
            if (startYear != 0)
                return string.Format(GetDateFormat(customDate.CalendarType, DateFormat.Year), startYearString, eraString, startCyclicYearString, startYearSymbolString);

            if (endYear != 0)
                return string.Format(GetDateFormat(customDate.CalendarType, DateFormat.Year), endYearString, eraString, endCyclicYearString, endYearSymbolString);

            // Null means neither end has a year.
            return null;
        }

        /// <summary>
        /// Builds the life span of a person, optionally with the age
        /// </summary>
        /// <param name="person">The Person whose life span is to be shown</param>
        /// <param name="referenceEpoch">The point in time for which the age is calculated; now if not set</param>
        /// <returns>The life span text</returns>
        internal static string GetLifeSpanString(object person, double? referenceEpoch)
        {
            if (person == null)
                return string.Empty;

            Person individual = (Person)person;
            bool showAge = ChartSettings.DisplayAges;
            bool showFullDates = ChartSettings.ShowFullDate;

            // Without a reference point the age is calculated for the current time.
            double epoch = referenceEpoch ?? DateHelpers.Today();
            Age age = AgeCalculator.CalculateAge(individual, epoch);

            // Only years are shown unless full dates are enabled in the chart settings.
            string birthString = FormatDateShort(individual.BirthDate?.DisplayDate, !showFullDates);
            string deathString = FormatDateShort(individual.DeathDate?.DisplayDate, !showFullDates);

            // A date hidden for privacy and a date that cannot be formatted both show as the
            // placeholder.
            string birthText = !PrivacyHelper.IsBirthInformationVisible(individual, showFullDates) || string.IsNullOrWhiteSpace(birthString) ? unknownValuePlaceholder : birthString;
            string deathText = !PrivacyHelper.IsDeathInformationVisible(individual, showFullDates) || string.IsNullOrWhiteSpace(deathString) ? unknownValuePlaceholder : deathString;
            string ageText = !PrivacyHelper.IsLifespanVisible(individual) ? unknownValuePlaceholder : AgeCalculator.AgeToString(age, true);

            var deathDate = individual.DeathDate;
            // A person counts as alive at the reference point when marked living, or when the
            // death lies after that point. In that case only birth and age are shown.
            bool isAliveAtEpoch = individual.IsLiving || (deathDate != null && deathDate.DisplayDate?.FirstDate > epoch);

            if (isAliveAtEpoch)
            {
                if (!showAge)
                    return birthText;

                return string.Format("", birthText, ageText);
            }

            if (!showAge)
                return string.Format("", birthText, deathText);

            return string.Format("", birthText, deathText, ageText);
        }

        /// <summary>
        /// Formats a date given by its single parts
        /// </summary>
        /// <returns>The formatted date, the month alone, or null if the parts do not make up a date</returns>
        internal static string FormatDateParts(int? day, int month, int? year, int era, bool isLeapMonth, bool isLeapDay, CalendarDescriptor calendarType, bool yearOnly = false, int newYear = 1)
        {
            // A day or month of zero or less counts as absent. A year counts as absent only when
            // it is null or zero, so negative years are kept.
            bool hasDay = day.HasValue && day.Value > 0;
            bool hasMonth = month > 0;
            bool hasYear = year.HasValue && year.Value != 0;

            string yearString = GetFormattedYearString(calendarType, year, era, newYear);
            string cyclicYearString = GetFormattedCyclicYearString(calendarType, year, era);
            string yearSymbolString = GetFormattedYearSymbolString(calendarType, year, era);
            string monthString = GetFormattedMonthString(calendarType, month, year, era, isLeapMonth);
            string eraString = GetFormattedEraString(calendarType, era);
            string dayString = GetFormattedDayString(calendarType, day, isLeapDay, DateFormatPart.Day);

            if (yearOnly)
            {
                if (hasYear)
                    return string.Format(GetDateFormat(calendarType, DateFormat.Year), yearString, eraString, cyclicYearString, yearSymbolString).Trim();
            }
            else
            {
                if (hasYear && !hasMonth)
                    return string.Format(GetDateFormat(calendarType, DateFormat.Year), yearString, eraString, cyclicYearString, yearSymbolString).Trim();

                if (hasYear && hasMonth && !hasDay)
                    return string.Format(GetDateFormat(calendarType, DateFormat.YM), monthString, yearString, eraString, cyclicYearString, yearSymbolString).Trim();

                if (hasYear && hasMonth && hasDay)
                    return string.Format(GetDateFormat(calendarType, DateFormat.DMY), dayString, monthString, yearString, eraString, cyclicYearString, yearSymbolString).Trim();

                // Without a year only month and day are formatted, and a day without a month
                // yields null.
                if (!hasYear && hasMonth && hasDay)
                    return string.Format(GetDateFormat(calendarType, DateFormat.MD), dayString, monthString).Trim();

                // A month alone is returned as its bare name, with no format applied.
                if (!hasYear && hasMonth && !hasDay)
                    return monthString;
            }

            return null;
        }

        /// <summary>
        /// Formats a datetime epoch in the given calendar
        /// </summary>
        /// <param name="epoch">The datetime epoch to be formatted</param>
        /// <param name="calendarType">The calendar in which the date is to be shown</param>
        /// <param name="yearOnly">Whether only the year is to be shown</param>
        /// <param name="monthAndYearOnly">Whether only month and year are to be shown</param>
        /// <param name="newYear">The month with which the year begins</param>
        /// <returns>The formatted date, or null if there is no epoch</returns>
        internal static string FormatEpoch(double? epoch, CalendarDescriptor calendarType, bool yearOnly = false, bool monthAndYearOnly = false, int newYear = 1)
        {
            if (!epoch.HasValue)
                return null;

            UIDate date = DateHelpers.GetUIDate(calendarType, epoch.Value);
            // The sign of the year is dropped, so the era alone must tell the years before and
            // after its start apart. The casts truncate fractional values.
            int year = (int)Math.Abs(date.Year);
            int month = (int)date.Month;
            int day = (int)date.Day;
            int era = date.Era;
            bool isLeapMonth = date.IsLeapMonth;
            bool isLeapDay = date.IsLeapDay;

            string yearString = GetFormattedYearString(calendarType, year, era, newYear);
            string cyclicYearString = GetFormattedCyclicYearString(calendarType, year, era);
            string yearSymbolString = GetFormattedYearSymbolString(calendarType, year, era);
            string monthString = GetFormattedMonthString(calendarType, month, year, era, isLeapMonth);
            string eraString = GetFormattedEraString(calendarType, era);
            string dayString = GetFormattedDayString(calendarType, day, isLeapDay, DateFormatPart.Day);

            if (yearOnly)
                return string.Format(GetDateFormat(calendarType, DateFormat.Year), yearString, eraString, cyclicYearString, yearSymbolString).Trim();

            if (monthAndYearOnly)
                return string.Format(GetDateFormat(calendarType, DateFormat.YM), monthString, yearString, eraString, cyclicYearString, yearSymbolString).Trim();

            return string.Format(GetDateFormat(calendarType, DateFormat.DMY), dayString, monthString, yearString, eraString, cyclicYearString, yearSymbolString).Trim();
        }

        #endregion

        #region Chart Formats

        /// <summary>
        /// Gets a human-readable string representation for a ChartTimeline ticksize
        /// </summary>
        /// <param name="calendarType">Calendar type for the ChartTimeline</param>
        /// <param name="val">Day timeperiod</param>
        /// <returns>Day and month of the value corresponding to the ChartTimeline's ticksize</returns>
        internal static string GetChartDayRelativeFormat(CalendarDescriptor calendarType, double? val)
        {
            if (!val.HasValue)
                return null;

            Date date = DateHelpers.GetDate(calendarType, val.Value);
            // Uses the day and month parts of the month-day template, not those of the full date.
            string dayString = GetFormattedDayString(calendarType, (int)date.Day, date.IsLeapDay, DateFormatPart.DayOfDayMonth);
            string monthString = GetFormattedMonthName(calendarType, date, DateFormatPart.MonthOfDayMonth);

            return string.Format(GetDateFormat(calendarType, DateFormat.MD), dayString, monthString).Trim();
        }

        /// <summary>
        /// Gets the string-representation of a month within a year
        /// </summary>
        /// <param name="calendarType">The calendar-system to use when parsing</param>
        /// <param name="val">The value from which the month of year is to be derived</param>
        /// <returns>String-representation of the Month value within the year</returns>
        internal static string GetChartMonthRelativeMonthFormat(CalendarDescriptor calendarType, double? val)
        {
            if (!val.HasValue)
                return null;

            Date date = DateHelpers.GetDate(calendarType, val.Value);
            return GetFormattedMonthName(calendarType, date, DateFormatPart.Month);
        }

        /// <summary>
        /// Gets a human-readable string representation of month and year for a ChartTimeline ticksize
        /// </summary>
        /// <param name="calendarType">Calendar type for the ChartTimeline</param>
        /// <param name="val">Month timeperiod</param>
        /// <returns>Month and year of the value corresponding to the ChartTimeline's ticksize</returns>
        internal static string GetChartMonthYearRelativeFormat(CalendarDescriptor calendarType, double? val)
        {
            if (!val.HasValue)
                return null;

            int year = DateHelpers.Year(calendarType, val.Value);
            double month = DateHelpers.GetDate(calendarType, val.Value).Month;

            // The month is truncated to a whole number before formatting.
            return GetFormattedMonthOfYearString(calendarType, year, (int)month);
        }

        #endregion

        #region Format Date Parts

        /// <summary>
        /// Formats a string representation of a month related to the calendar
        /// </summary>
        internal static string GetFormattedMonthString(CalendarDescriptor calendarType, int month, int? year, int era, bool isLeapMonth)
        {
            // Day zero is passed so the date carries only year, month and era. A missing year
            // becomes zero.
            Date date = DateHelpers.ToDate(calendarType, year ?? 0, month, 0, era, isLeapMonth, false);
            return GetFormattedMonthName(calendarType, date, DateFormatPart.Month);
        }

        /// <summary>
        /// Formats the month of a date according to the month name settings
        /// </summary>
        internal static string GetFormattedMonthName(CalendarDescriptor calendarType, Date date, DateFormatPart dateFormatPart = DateFormatPart.Month)
        {
            TextOption monthNameType = UseRomanizedMonthNames ? TextOption.Romanized : TextOption.Native;
            string monthFormat = UseAbbreviatedMonthNames ? "M" : GetDatePartFormat(calendarType, dateFormatPart);

            return CalendarHelper.GetCalendar(calendarType).GetStringMonth(date, monthFormat, monthNameType);
        }

        /// <summary>
        /// Formats a month within a given year
        /// </summary>
        internal static string GetFormattedMonthOfYearString(CalendarDescriptor calendarType, int year, int month)
        {
            // Only the month is set. The year is passed separately to the calendar.
            Date date = new Date(0, month, 0, null, null, null);
            TextOption monthNameType = UseRomanizedMonthNames ? TextOption.Romanized : TextOption.Native;

            return CalendarHelper.GetCalendar(calendarType).GetStringMonthOfYear(date, year, "", monthNameType);
        }

        /// <summary>
        /// Formats a string representation of a year related to the calendar
        /// </summary>
        internal static string GetFormattedYearString(CalendarDescriptor calendarType, int? year, int era, int? newYear = 1)
        {
            if (!year.HasValue)
                return string.Empty;

            CalendarBase calendar = CalendarHelper.GetCalendar(calendarType);
            // Month and day 1 are used so the year is formatted from a complete date. The newYear
            // month then lets the calendar adjust the shown year; a null value means the first
            // month.
            Date date = DateHelpers.ToDate(calendarType, year, 1, 1, era, false, false);

            return calendar.GetStringYear(date, newYear ?? 1, GetDatePartFormat(calendarType, DateFormatPart.Year));
        }

        /// <summary>
        /// Formats the cyclic year name of lunisolar calendars
        /// </summary>
        internal static string GetFormattedCyclicYearString(CalendarDescriptor calendarType, int? year, int era)
        {
            if (!year.HasValue)
                return string.Empty;

            switch (calendarType)
            {
                case CalendarDescriptor.JapaneseLunisolarCalendar:
                case CalendarDescriptor.KoreanLunisolarCalendar:
                case CalendarDescriptor.TaiwanLunisolarCalendar:
                case CalendarDescriptor.ChineseLunisolarCalendar:
                case CalendarDescriptor.VietnameseLunisolarCalendar:
                    // The cast is only reached for the lunisolar calendars listed above. Every
                    // other calendar has no cyclic year name.
                    var lunisolarCalendar = (LunisolarCalendarCalculator)CalendarHelper.GetCalendar(calendarType);
                    return lunisolarCalendar.CycleYearName(year.Value, era);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Formats the year symbol of lunisolar calendars
        /// </summary>
        internal static string GetFormattedYearSymbolString(CalendarDescriptor calendarType, int? year, int era)
        {
            if (!year.HasValue)
                return string.Empty;

            switch (calendarType)
            {
                case CalendarDescriptor.JapaneseLunisolarCalendar:
                case CalendarDescriptor.KoreanLunisolarCalendar:
                case CalendarDescriptor.TaiwanLunisolarCalendar:
                case CalendarDescriptor.ChineseLunisolarCalendar:
                case CalendarDescriptor.VietnameseLunisolarCalendar:
                    // Same restriction as for cyclic years: only the listed lunisolar calendars
                    // have a year symbol.
                    var lunisolarCalendar = (LunisolarCalendarCalculator)CalendarHelper.GetCalendar(calendarType);
                    return lunisolarCalendar.GetYearSymbolName(year.Value, era);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Formats a string representation of an era related to the calendar
        /// </summary>
        internal static string GetFormattedEraString(CalendarDescriptor calendarType, int era)
        {
            // Only the era is set, since only the era name is needed.
            Date date = new Date(0, 0, 0, era, null, null);
            TextOption eraNameType = UseRomanizedEraNames ? TextOption.Romanized : TextOption.Native;

            if ((calendarType == CalendarDescriptor.GregorianCalendar ||
                calendarType == CalendarDescriptor.JulianCalendar ||
                calendarType == CalendarDescriptor.SwedishCalendar ||
                calendarType == CalendarDescriptor.IsoCalendar) && UseAltEraNames)
            {
                eraNameType = UseRomanizedEraNames ? TextOption.RomanizedAlternative : TextOption.NativeAlternative;
            }

            return CalendarHelper.GetCalendar(calendarType).GetStringEra(date, eraNameType);
        }

        /// <summary>
        /// Formats a string representation of a day-value related to the calendar
        /// </summary>
        internal static string GetFormattedDayString(CalendarDescriptor calendarType, int? day, bool isLeapDay, DateFormatPart dateFormatPart = DateFormatPart.Day)
        {
            if (!day.HasValue)
                return string.Empty;

            // Only the day and its leap flag are set. The format depends on whether the day
            // belongs to a full date or a month-day value.
            Date date = new Date(0, 0, day.Value, null, null, isLeapDay);
            return CalendarHelper.GetCalendar(calendarType).GetStringDayOfMonth(date, GetDatePartFormat(calendarType, dateFormatPart));
        }

        /// <summary>
        /// Gets the calendar abbreviation to be appended to a date of the given calendar
        /// </summary>
        /// <param name="calendarType">The calendar of the date</param>
        /// <param name="force">Whether the abbreviation is to be shown for any calendar other than the current one</param>
        /// <returns>The abbreviation with a leading space, or an empty string</returns>
        internal static string GetCalendarSuffix(CalendarDescriptor calendarType, bool force = false)
        {
            // A date in the current calendar never gets a suffix. For the Gregorian, Julian and
            // Swedish calendars a suffix is always added when they are not the current calendar.
            // Other calendars get one only when the month-format flag or the force argument asks
            // for it.
            if (CurrentCalendarDescriptor == calendarType)
                return string.Empty;

            if (calendarType == CalendarDescriptor.GregorianCalendar ||
                calendarType == CalendarDescriptor.JulianCalendar ||
                calendarType == CalendarDescriptor.SwedishCalendar)
            {
                return " " + CalendarAbbreviations[calendarType];
            }

            if (alwaysShowCalendarAbbreviation || force)
                return " " + CalendarAbbreviations[calendarType];

            return string.Empty;
        }

        /// <summary>
        /// Gets the text that precedes a date according to its descriptor
        /// </summary>
        private static string GetDateDescriptorPrefix(CustomDate date, bool yearOnly)
        {
            // Ranges, text dates and year-only output never carry a prefix. An unknown descriptor
            // yields an empty text.
            if (date.IsText || yearOnly)
                return string.Empty;

            if (date.IsDoubleDate)
                return string.Empty;

            string prefix;
            if (dateDescriptorDictionary.TryGetValue(date.DateDescriptor, out prefix))
                return prefix;

            return string.Empty;
        }

        /// <summary>
        /// Builds the abbreviation of a calendar
        /// </summary>
        internal static string GetCalendarAbbreviation(CalendarDescriptor calendarType)
        {
            return string.Format("", CalendarHelper.GetCalendar(calendarType).Abbreviation);
        }

        #endregion

        #region Format Strings

        /// <summary>
        /// Gets the date format template of a calendar; the Gregorian, Julian and Swedish calendars use the settings
        /// </summary>
        private static string GetDateFormatSetting(CalendarDescriptor calendarType, DateFormat format)
        {
            // These three calendars take their templates from the settings. A month-day request
            // returns the month-day setting, and every other request returns the day-month-year
            // setting.
            if (calendarType == CalendarDescriptor.GregorianCalendar ||
                calendarType == CalendarDescriptor.JulianCalendar ||
                calendarType == CalendarDescriptor.SwedishCalendar)
            {
                if (format == DateFormat.MD)
                    return Settings.Default.MDFormat;

                return Settings.Default.DMYFormat;
            }

            // The enum value is used as the array index, so the order of DateFormat must match the
            // template order: day-month-year, year-month, month-day, year.
            return dateFormatTemplates[calendarType][(int)format];
        }

        /// <summary>
        /// Gets the composite format string of a calendar
        /// </summary>
        private static string GetDateFormat(CalendarDescriptor calendarType, DateFormat format)
        {
            // Throws KeyNotFoundException for a calendar without templates, since the tables are
            // filled only from dateFormatTemplates.
            return dateFormats[calendarType][(int)format];
        }

        /// <summary>
        /// Gets the format of a single date part of a calendar
        /// </summary>
        private static string GetDatePartFormat(CalendarDescriptor calendarType, DateFormatPart part)
        {
            // The DateFormatPart value is used as the index, so its order must match the array
            // built in GetDatePartFormats.
            return datePartFormats[calendarType][(int)part];
        }

        /// <summary>
        /// Turns the date format templates into composite format strings
        /// </summary>
        /// <param name="templates">Day-month-year, year-month, month-day and year template</param>
        /// <returns>The composite format strings in the same order</returns>
        internal static string[] GetDateFormats(object templates)
        {
            // Expects a string array with at least four entries, in the order day-month-year,
            // year-month, month-day, year.
            string[] formats = (string[])templates;
            string dayMonthYear = formats[0];
            string yearMonth = formats[1];
            string monthDay = formats[2];
            string year = formats[3];

            // Every date part in each template is replaced in turn, leaving a composite format
            // whose placeholders follow the argument order the callers use.
            dayMonthYear = dayValueInFormatRegex.Replace(dayMonthYear, "");
            dayMonthYear = monthValueInFormatRegex.Replace(dayMonthYear, "");
            dayMonthYear = yearNumberInFormatRegex.Replace(dayMonthYear, "");
            dayMonthYear = eraValueInFormatRegex.Replace(dayMonthYear, "");
            dayMonthYear = cyclicYearValueInFormatRegex.Replace(dayMonthYear, "");
            dayMonthYear = yearSymbolValueInFormatRegex.Replace(dayMonthYear, "");
            dayMonthYear = dayMonthYear.Replace("", string.Empty);

            yearMonth = dayValueInFormatRegex.Replace(yearMonth, string.Empty);
            yearMonth = monthValueInFormatRegex.Replace(yearMonth, "");
            yearMonth = yearNumberInFormatRegex.Replace(yearMonth, "");
            yearMonth = eraValueInFormatRegex.Replace(yearMonth, "");
            yearMonth = cyclicYearValueInFormatRegex.Replace(yearMonth, "");
            yearMonth = yearSymbolValueInFormatRegex.Replace(yearMonth, "");
            yearMonth = yearMonth.Replace("", string.Empty);

            monthDay = dayValueInFormatRegex.Replace(monthDay, "");
            monthDay = monthValueInFormatRegex.Replace(monthDay, "");
            monthDay = yearNumberInFormatRegex.Replace(monthDay, string.Empty);
            monthDay = eraValueInFormatRegex.Replace(monthDay, string.Empty);
            monthDay = cyclicYearValueInFormatRegex.Replace(monthDay, string.Empty);
            monthDay = yearSymbolValueInFormatRegex.Replace(monthDay, string.Empty);
            monthDay = monthDay.Replace("", string.Empty);

            year = dayValueInFormatRegex.Replace(year, string.Empty);
            year = monthValueInFormatRegex.Replace(year, string.Empty);
            year = yearNumberInFormatRegex.Replace(year, "");
            year = eraValueInFormatRegex.Replace(year, "");
            year = cyclicYearValueInFormatRegex.Replace(year, "");
            year = yearSymbolValueInFormatRegex.Replace(year, "");
            year = year.Replace("", string.Empty);

            return new string[] { dayMonthYear, yearMonth, monthDay, year };
        }

        /// <summary>
        /// Extracts the formats of the single date parts from the date format templates
        /// </summary>
        /// <param name="templates">Day-month-year, year-month, month-day and year template</param>
        /// <returns>The formats of the date parts, indexed by DateFormatPart</returns>
        internal static string[] GetDatePartFormats(object templates)
        {
            // Only the first three templates are read, since the year template holds no part the
            // others lack.
            string[] formats = (string[])templates;
            string dayMonthYear = formats[0];
            string yearMonth = formats[1];
            string monthDay = formats[2];

            // The entries must stay in this order, because GetDatePartFormat indexes them by
            // DateFormatPart. A part that is not found yields an empty string.
            return new string[]
            {
                cyclicYearValueInFormatRegex.Match(dayMonthYear).Value.Trim(),
                yearSymbolValueInFormatRegex.Match(dayMonthYear).Value.Trim(),
                eraValueInFormatRegex.Match(dayMonthYear).Value.Trim(),
                yearNumberInFormatRegex.Match(dayMonthYear).Value.Trim(),
                monthValueInFormatRegex.Match(dayMonthYear).Value.Trim(),
                dayValueInFormatRegex.Match(dayMonthYear).Value.Trim(),
                cyclicYearValueInFormatRegex.Match(yearMonth).Value.Trim(),
                yearSymbolValueInFormatRegex.Match(yearMonth).Value.Trim(),
                eraValueInFormatRegex.Match(yearMonth).Value.Trim(),
                yearNumberInFormatRegex.Match(yearMonth).Value.Trim(),
                monthValueInFormatRegex.Match(yearMonth).Value.Trim(),
                monthValueInFormatRegex.Match(monthDay).Value.Trim(),
                dayValueInFormatRegex.Match(monthDay).Value.Trim()
            };
        }

        #endregion
    }
}

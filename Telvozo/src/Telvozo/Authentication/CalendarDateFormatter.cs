using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Telvozo.Dispatcher;
using Telvozo.Maps;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.Shared;
using Telvozo.Stubs;
using Telvozo.Watchers;

namespace Telvozo.Authentication
{
    // sets the date formats of all calendars and turns custom dates into display text
    internal static partial class CalendarDateFormatter
    {
        // the localized texts of the date descriptors
        private static Dictionary<DateDescriptor, string> m_StructBridge;

        // regular expressions that find the parts of a date format
        private static object m_TokenizerBridge; // day
        private static object _CollectionBridge; // month
        private static object broadcasterBridge;
        private static object _ThreadBridge; // year
        private static object _ConnectionBridge; // era
        private static object proxyBridge;
        private static object m_AdapterBridge;

        private static bool filterBridge;

        // text shown for an unknown part of a date
        private static object m_ItemBridge;

        private static List<string> m_ParameterBridge;
        private static List<string> strategyBridge;
        private static string[] m_ImporterBridge;

        // these static properties are read from the settings
        private static CalendarDescriptor authenticationBridge;
        private static DateDescriptor issuerBridge;
        private static bool _GetterBridge;
        private static bool _FactoryBridge;
        private static bool algoBridge;
        private static bool dispatcherBridge;
        private static bool iteratorBridge;
        private static CalendarDescriptor expressionBridge;

        // the name of each calendar
        private static readonly Dictionary<CalendarDescriptor, string> m_ProccesorBridge;

        // the date formats of each calendar: full date, month and year, day and month, year
        private static readonly Dictionary<CalendarDescriptor, string[]> _RecordBridge;
        private static Dictionary<CalendarDescriptor, string[]> templateBridge;
        private static Dictionary<CalendarDescriptor, string[]> observerBridge;

        internal static List<string> GetDayMonthYearFormatParts()
        {
            return m_ParameterBridge;
        }

        private static void FlushConnection(List<string> config)
        {
            m_ParameterBridge = config;
        }

        internal static List<string> GetDayMonthFormatParts()
        {
            return strategyBridge;
        }

        private static void CancelConnection(List<string> instance)
        {
            strategyBridge = instance;
        }

        internal static string[] GetDayMonthYearFormatSeparators()
        {
            return m_ImporterBridge;
        }

        private static void ReadConnection(object param)
        {
            m_ImporterBridge = (string[])param;
        }

        internal static CalendarDescriptor DefaultCalendarDescriptor { get => authenticationBridge; private set => authenticationBridge = value; }
        internal static DateDescriptor DefaultDateDescriptor { get => issuerBridge; private set => issuerBridge = value; }
        internal static bool UseAltEraNames { get => _GetterBridge; private set => _GetterBridge = value; }
        internal static bool UseNativeCalendar { get => _FactoryBridge; private set => _FactoryBridge = value; }
        internal static bool UseRomanizedMonthNames { get => algoBridge; private set => algoBridge = value; }
        internal static bool UseRomanizedEraNames { get => dispatcherBridge; private set => dispatcherBridge = value; }
        internal static bool UseAbbreviatedMonthNames { get => iteratorBridge; private set => iteratorBridge = value; }
        internal static CalendarDescriptor CurrentCalendarDescriptor { get => expressionBridge; private set => expressionBridge = value; }

        internal static Dictionary<CalendarDescriptor, string> AssetConnection()
        {
            return m_ProccesorBridge;
        }

        /// <summary>
        /// Setup order matters. The regexes and the calendar formats must exist before
        /// InvokeSupportedDefinition builds the composite formats from them. The settings are read
        /// first (InstantiateSupportedDefinition) because DefineConnection depends on
        /// CurrentCalendarDescriptor.
        /// </summary>
        static CalendarDateFormatter()
        {
            CheckSupportedDefinition();

            m_StructBridge = new Dictionary<DateDescriptor, string>();

            // Each regex finds one part of a date format. GetDateFormats and GetDatePartFormats apply
            // them in a fixed order, and DefineConnection counts their matches to validate the
            // user's format settings.
            m_TokenizerBridge = new Regex((string)RateSupportedDefinition(49342), RegexOptions.Compiled);
            _CollectionBridge = new Regex((string)RateSupportedDefinition(49400), RegexOptions.Compiled);
            broadcasterBridge = new Regex((string)RateSupportedDefinition(49458), RegexOptions.Compiled);
            _ThreadBridge = new Regex((string)RateSupportedDefinition(49516), RegexOptions.Compiled);
            _ConnectionBridge = new Regex((string)RateSupportedDefinition(49574), RegexOptions.Compiled);
            proxyBridge = new Regex((string)RateSupportedDefinition(49632), RegexOptions.Compiled);
            m_AdapterBridge = new Regex((string)RateSupportedDefinition(49690), RegexOptions.Compiled);

            m_ProccesorBridge = new Dictionary<CalendarDescriptor, string>();

            // Base formats per calendar, indexed by RequestClosedStatus: Full, MonthYear,
            // DayMonth, Year. Several calendars share the same entries. Every value of
            // CalendarDescriptor used for display needs a key here, because MoveConnection and
            // PrepareConnection index the derived dictionaries without a check.
            _RecordBridge = new Dictionary<CalendarDescriptor, string[]>
            {
                { CalendarDescriptor.TibetanLunisolarCalendar, new[] { (string)RateSupportedDefinition(49748), (string)RateSupportedDefinition(49780), (string)RateSupportedDefinition(49806), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.HinduLunisolarCalendar, new[] { (string)RateSupportedDefinition(49748), (string)RateSupportedDefinition(49780), (string)RateSupportedDefinition(49806), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.HinduSolarCalendar, new[] { (string)RateSupportedDefinition(49748), (string)RateSupportedDefinition(49780), (string)RateSupportedDefinition(49806), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.BahaiCalendar, new[] { (string)RateSupportedDefinition(49748), (string)RateSupportedDefinition(49780), (string)RateSupportedDefinition(49806), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.EgyptianCalendar, new[] { (string)RateSupportedDefinition(49748), (string)RateSupportedDefinition(49780), (string)RateSupportedDefinition(49806), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.GregorianCalendar, new[] { (string)RateSupportedDefinition(49840), (string)RateSupportedDefinition(49870), (string)RateSupportedDefinition(49894), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.JulianCalendar, new[] { (string)RateSupportedDefinition(49840), (string)RateSupportedDefinition(49870), (string)RateSupportedDefinition(49894), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.SwedishCalendar, new[] { (string)RateSupportedDefinition(49840), (string)RateSupportedDefinition(49870), (string)RateSupportedDefinition(49894), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.HebrewCalendar, new[] { (string)RateSupportedDefinition(49910), (string)RateSupportedDefinition(49940), (string)RateSupportedDefinition(49894), (string)RateSupportedDefinition(49964) } },
                { CalendarDescriptor.LunarHijriCalendar, new[] { (string)RateSupportedDefinition(49748), (string)RateSupportedDefinition(49780), (string)RateSupportedDefinition(49806), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.UmmAlQuraCalendar, new[] { (string)RateSupportedDefinition(49748), (string)RateSupportedDefinition(49780), (string)RateSupportedDefinition(49806), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.AstronomicalSolarHijriCalendar, new[] { (string)RateSupportedDefinition(49748), (string)RateSupportedDefinition(49780), (string)RateSupportedDefinition(49806), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.ArmenianCalendar, new[] { (string)RateSupportedDefinition(49748), (string)RateSupportedDefinition(49780), (string)RateSupportedDefinition(49806), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.CopticCalendar, new[] { (string)RateSupportedDefinition(49840), (string)RateSupportedDefinition(49870), (string)RateSupportedDefinition(49894), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.EthiopicCalendar, new[] { (string)RateSupportedDefinition(49840), (string)RateSupportedDefinition(49870), (string)RateSupportedDefinition(49894), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.FrenchRepublicanCalendar, new[] { (string)RateSupportedDefinition(49748), (string)RateSupportedDefinition(49780), (string)RateSupportedDefinition(49806), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.IcelandicCalendar, new[] { (string)RateSupportedDefinition(49748), (string)RateSupportedDefinition(49780), (string)RateSupportedDefinition(49806), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.IsoCalendar, new[] { (string)RateSupportedDefinition(49980), (string)RateSupportedDefinition(50008), (string)RateSupportedDefinition(50030), (string)RateSupportedDefinition(49824) } },
                { CalendarDescriptor.JapaneseCalendar, new[] { (string)RateSupportedDefinition(50044), (string)RateSupportedDefinition(50060), (string)RateSupportedDefinition(50072), (string)RateSupportedDefinition(50082) } },
                { CalendarDescriptor.JapaneseLunisolarCalendar, new[] { (string)RateSupportedDefinition(50092), (string)RateSupportedDefinition(50112), (string)RateSupportedDefinition(50128), (string)RateSupportedDefinition(50142) } },
                { CalendarDescriptor.ChineseLunisolarCalendar, new[] { (string)RateSupportedDefinition(50152), (string)RateSupportedDefinition(50112), (string)RateSupportedDefinition(50170), (string)RateSupportedDefinition(50142) } },
                { CalendarDescriptor.KoreanCalendar, new[] { (string)RateSupportedDefinition(50182), (string)RateSupportedDefinition(50206), (string)RateSupportedDefinition(50224), (string)RateSupportedDefinition(50236) } },
                { CalendarDescriptor.KoreanLunisolarCalendar, new[] { (string)RateSupportedDefinition(50250), (string)RateSupportedDefinition(50274), (string)RateSupportedDefinition(50292), (string)RateSupportedDefinition(50308) } },
                { CalendarDescriptor.TaiwanCalendar, new[] { (string)RateSupportedDefinition(50044), (string)RateSupportedDefinition(50060), (string)RateSupportedDefinition(50072), (string)RateSupportedDefinition(50082) } },
                { CalendarDescriptor.TaiwanLunisolarCalendar, new[] { (string)RateSupportedDefinition(50152), (string)RateSupportedDefinition(50112), (string)RateSupportedDefinition(50170), (string)RateSupportedDefinition(50142) } },
                { CalendarDescriptor.ThaiBuddhistCalendar, new[] { (string)RateSupportedDefinition(50318), (string)RateSupportedDefinition(50348), (string)RateSupportedDefinition(50374), (string)RateSupportedDefinition(49964) } },
                { CalendarDescriptor.VietnameseLunisolarCalendar, new[] { (string)RateSupportedDefinition(50390), (string)RateSupportedDefinition(50452), (string)RateSupportedDefinition(50494), (string)RateSupportedDefinition(50540) } },
            };

            // These are rebuilt from _RecordBridge on every DefineConnection run. They are cleared
            // and refilled, never replaced, so the references stay the same.
            templateBridge = new Dictionary<CalendarDescriptor, string[]>();
            observerBridge = new Dictionary<CalendarDescriptor, string[]>();

            // Order: settings flags, calendar names, descriptor texts, then the format tables,
            // which read the flags set by the first step.
            InstantiateSupportedDefinition();
            ForgotSupportedDefinition();
            CalculateSupportedDefinition();
            InvokeSupportedDefinition();

            // ForgotThread is registered through DeletePrototype and MapThread through
            // InsertPrototype on the same annotation instance. The two handlers do different
            // amounts of rebuilding.
            RegisterSupportedDefinition(CountSupportedDefinition(), new EventHandler(ForgotThread));
            RevertSupportedDefinition(CountSupportedDefinition(), new EventHandler(MapThread));
            // A language change only needs the localized texts rebuilt, so CloneThread does not
            // reread the settings.
            AssetSupportedValue(new EventHandler(CloneThread));
        }

        /// <summary>
        /// This reloads the settings and rebuilds the format tables only. Calendar names and
        /// descriptor texts stay as they were, and the annotation is not notified.
        /// </summary>
        private static void MapThread(object sender, object e)
        {
            InstantiateSupportedDefinition();
            InvokeSupportedDefinition();
        }

        /// <summary>
        /// A full rebuild, in the same order as the static constructor. PrepareSupportedValue runs
        /// last, after every table is consistent again.
        /// </summary>
        private static void ForgotThread(object sender, object e)
        {
            InstantiateSupportedDefinition();
            ForgotSupportedDefinition();
            CalculateSupportedDefinition();
            InvokeSupportedDefinition();
            PrepareSupportedValue(CountSupportedDefinition());
        }

        // this function is called when the selected ui culture is changed
        private static void CloneThread(object sender, object e)
        {
            ForgotSupportedDefinition();
            CalculateSupportedDefinition();
            InvokeSupportedDefinition();
            PrepareSupportedValue(CountSupportedDefinition());
        }

        #region public methods

        // visualizes the date, including its descriptor and the name of its calendar
        internal static string FormatDate(object instance, bool testord = false)
        {
            // A null date gives null, not an empty string.
            if (instance == null)
                return null;

            // A text date is first passed through CalendarDateHelpers.ParseDateInfo. The text is returned
            // only if it is still text after that; otherwise the converted value is formatted as a
            // structured date below.
            if (ChangeSupportedValue(instance))
            {
                instance = DeleteSupportedValue(DefineSupportedValue(instance));

                if (ChangeSupportedValue(instance))
                {
                    // testord suppresses free text as well as blank text, so the caller gets null
                    // in both cases.
                    if (PatchSupportedValue(DefineSupportedValue(instance)) | testord)
                        return null;

                    return (string)DefineSupportedValue(instance);
                }
            }

            // The cast to CustomDate below throws if instance is of another type.
            bool useNative = StopSupportedValue();
            CalendarDescriptor calendar = ConcatSupportedValue();
            CustomDate date = (CustomDate)instance;

            if (!PostSupportedValue(instance))
            {
                // A single date without a resolved moment, or with the native calendar on, is
                // built from its stored parts in its own calendar. A resolved moment is converted
                // into the current calendar instead.
                if (!date.FirstDate.HasValue | useNative)
                {
                    string parts = FormatDateParts(date.StartDay, CompareSupportedValue(instance), date.StartYear, CallSupportedValue(instance), CreateSupportedValue(instance), InterruptSupportedValue(instance), PublishSupportedValue(instance), testord, AddSupportedValue(instance));

                    // If the parts give no text, this falls through to the FirstDate path, which
                    // returns null when there is no moment.
                    if (!PatchSupportedValue(parts))
                    {
                        string descriptor = (string)DestroySupportedValue(instance, testord);
                        string calendarName = GetCalendarSuffix(PublishSupportedValue(instance), testord);
                        return (string)EnableSupportedValue(RateSupportedDefinition(50608), descriptor, parts, calendarName);
                    }
                }

                if (!date.FirstDate.HasValue)
                    return null;

                string prefix = (string)DestroySupportedValue(instance, testord);
                return (string)CloneSupportedValue(RateSupportedDefinition(27000), prefix, FormatEpoch(date.FirstDate, calendar, testord, false, AddSupportedValue(instance)));
            }

            // A range missing either moment, or with the native calendar on, is shown from its
            // parts. Missing ends are replaced by the unknown text m_ItemBridge, and null is
            // returned only when both ends are blank.
            if (!date.FirstDate.HasValue || !date.SecondDate.HasValue || useNative)
            {
                string start = FormatDateParts(date.StartDay, CompareSupportedValue(instance), date.StartYear, CallSupportedValue(instance), CreateSupportedValue(instance), InterruptSupportedValue(instance), PublishSupportedValue(instance), testord, AddSupportedValue(instance));
                string end = FormatDateParts(date.EndDay, InsertSupportedValue(instance), date.EndYear, CalcSupportedValue(instance), OrderSupportedValue(instance), CancelSupportedValue(instance), PublishSupportedValue(instance), testord, AddSupportedValue(instance));

                if (PatchSupportedValue(start) && PatchSupportedValue(end))
                    return null;

                string calendarName = GetCalendarSuffix(PublishSupportedValue(instance), testord);
                // ComputeThread only runs in testord mode. Otherwise span stays empty and the
                // start/end format is used.
                string span = testord ? ComputeThread(instance, true) : string.Empty;

                if (testord && !PatchSupportedValue(span))
                    return (string)CloneSupportedValue(RateSupportedDefinition(27000), span, calendarName);

                return (string)EnableSupportedValue(RateSupportedDefinition(50558), start ?? m_ItemBridge, end ?? m_ItemBridge, calendarName);
            }

            // A reversed range (first moment after second) gives null rather than swapped text.
            if (date.FirstDate > date.SecondDate)
                return null;

            // The three checks below run in order: CalendarDateHelpers.IsSingleDay, HasNoSingleDay, then
            // HasNoSingleMonth/HasNoSingleYear. Each can reduce the range to a single rendering of
            // FirstDate; the first one that matches decides. A testord range always ends up
            // year-only.
            if (RestartSupportedValue(instance))
                return FormatEpoch(date.FirstDate, calendar, testord, false, AddSupportedValue(instance));

            if (AwakeSupportedValue(instance) && !MoveSupportedValue(calendar, instance))
                return FormatEpoch(date.FirstDate, calendar, testord, true, AddSupportedValue(instance));

            if ((MoveSupportedValue(calendar, instance) && !ListSupportedValue(calendar, instance)) || testord)
                return FormatEpoch(date.FirstDate, calendar, true, false, AddSupportedValue(instance));

            // Only a range that passes none of the checks shows both ends.
            return (string)CloneSupportedValue(RateSupportedDefinition(50586), FormatEpoch(date.FirstDate, calendar, false, false, AddSupportedValue(instance)), FormatEpoch(date.SecondDate, calendar, false, false, AddSupportedValue(instance)));
        }

        #endregion

        #region internal methods

        /// <summary>
        /// This is the same as FormatDate except for the cases below. Blank parts return null
        /// instead of falling back to the moment. Ranges are always condensed through ComputeThread
        /// and never shown as start–end. The last fallback returns a single date instead of both
        /// ends.
        /// </summary>
        internal static string FormatDateShort(object config, bool isselection = false)
        {
            if (config == null)
                return null;

            if (ChangeSupportedValue(config))
            {
                config = DeleteSupportedValue(DefineSupportedValue(config));

                if (ChangeSupportedValue(config))
                {
                    if (PatchSupportedValue(DefineSupportedValue(config)) | isselection)
                        return null;

                    return (string)DefineSupportedValue(config);
                }
            }

            bool useNative = StopSupportedValue();
            CalendarDescriptor calendar = ConcatSupportedValue();
            CustomDate date = (CustomDate)config;

            // Here a single date's descriptor text is added only as a prefix of the converted
            // moment. There is no null check on FirstDate in this path; FormatEpoch returns
            // null for a missing value, so the result is just the prefix.
            if (!PostSupportedValue(config))
            {
                if (!date.FirstDate.HasValue | useNative)
                {
                    string parts = FormatDateParts(date.StartDay, CompareSupportedValue(config), date.StartYear, CallSupportedValue(config), CreateSupportedValue(config), InterruptSupportedValue(config), PublishSupportedValue(config), isselection, AddSupportedValue(config));

                    if (PatchSupportedValue(parts))
                        return null;

                    string descriptor = (string)DestroySupportedValue(config, isselection);
                    string calendarName = GetCalendarSuffix(PublishSupportedValue(config), isselection);
                    return (string)EnableSupportedValue(RateSupportedDefinition(50608), descriptor, parts, calendarName);
                }

                string prefix = (string)DestroySupportedValue(config, isselection);
                return (string)CloneSupportedValue(RateSupportedDefinition(27000), prefix, FormatEpoch(date.FirstDate, calendar, isselection, false, AddSupportedValue(config)));
            }

            // With isselection set, ComputeThread gives a year-only text. Otherwise it may give a
            // day or month form when both ends share them.
            if (!date.FirstDate.HasValue || !date.SecondDate.HasValue || useNative)
            {
                string span = ComputeThread(config, isselection);

                if (PatchSupportedValue(span))
                    return null;

                string calendarName = GetCalendarSuffix(PublishSupportedValue(config), isselection);
                return (string)CloneSupportedValue(RateSupportedDefinition(27000), span, calendarName);
            }

            if (date.FirstDate > date.SecondDate)
                return null;

            if (RestartSupportedValue(config))
                return FormatEpoch(date.FirstDate, calendar, isselection, false, AddSupportedValue(config));

            if (AwakeSupportedValue(config) && !MoveSupportedValue(calendar, config))
                return FormatEpoch(date.FirstDate, calendar, isselection, true, AddSupportedValue(config));

            if (MoveSupportedValue(calendar, config) && !ListSupportedValue(calendar, config))
                return FormatEpoch(date.FirstDate, calendar, true, false, AddSupportedValue(config));

            return FormatEpoch(date.FirstDate, calendar, isselection, false, AddSupportedValue(config));
        }

        // visualizes a period that is only known by its parts (day, month, year and era)
        private static string ComputeThread(object i, bool allowtoken = false)
        {
            CustomDate date = (CustomDate)i;
            CalendarDescriptor calendar = PublishSupportedValue(i);

            int startYear = date.StartYear ?? date.EndYear ?? 0;
            int startEra = CallSupportedValue(i);
            int startDay = date.StartDay ?? 0;
            bool isStartDayLeap = InterruptSupportedValue(i);
            int startMonth = CompareSupportedValue(i);
            bool isStartMonthLeap = CreateSupportedValue(i);
            int endDay = date.EndDay ?? 0;
            int endYear = date.EndYear ?? date.StartYear ?? 0;
            int endEra = CalcSupportedValue(i);

            // Both years must be nonzero and in the same era, and both months must be positive,
            // before the range counts as within one month.
            bool sameMonth = startYear != 0 && endYear != 0 && endYear == startYear && startEra == endEra
                && startMonth > 0 && InsertSupportedValue(i) > 0 && InsertSupportedValue(i) == startMonth;
            bool sameDay = sameMonth && startDay > 0 && endDay > 0 && endDay == startDay;

            string year = GetFormattedYearString(calendar, startYear, startEra, 1);
            string yearName = GetFormattedCyclicYearString(calendar, startYear, startEra);
            string yearSign = GetFormattedYearSymbolString(calendar, startYear, startEra);
            string endYearText = GetFormattedYearString(calendar, endYear, endEra, 1);
            string endYearName = GetFormattedCyclicYearString(calendar, endYear, endEra);
            string endYearSign = GetFormattedYearSymbolString(calendar, endYear, endEra);
            string month = GetFormattedMonthString(calendar, startMonth, startYear, startEra, isStartMonthLeap);
            string era = (string)PopSupportedValue(calendar, startEra);
            string day = GetFormattedDayString(calendar, startDay, isStartDayLeap, PiePoints.Day);

            // Non-short mode collapses to a single day or month. The Year form needs no Trim,
            // unlike these two.
            if (!allowtoken & sameDay)
                return (string)ViewSupportedValue(CustomizeSupportedValue(ExcludeSupportedValue(calendar, RequestClosedStatus.Full), new object[] { day, month, year, era, yearName, yearSign }));

            if (!allowtoken & sameMonth)
                return (string)ViewSupportedValue(CustomizeSupportedValue(ExcludeSupportedValue(calendar, RequestClosedStatus.MonthYear), new object[] { month, year, era, yearName, yearSign }));

            // The start year is preferred. The end-year branch below is reached only when
            // startYear is 0, which after the fallback means both years were missing and endYear
            // is 0 too; then null is returned.
            if (startYear != 0)
                return (string)CustomizeSupportedValue(ExcludeSupportedValue(calendar, RequestClosedStatus.Year), new object[] { year, era, yearName, yearSign });

            if (endYear == 0)
                return null;

            return (string)CustomizeSupportedValue(ExcludeSupportedValue(calendar, RequestClosedStatus.Year), new object[] { endYearText, era, endYearName, endYearSign });
        }

        // visualizes the lifetime of a person
        internal static string GetLifeSpanString(object task, double? result)
        {
            if (task == null)
                return string.Empty;

            bool includeAge = global::MyFamilyTree.Configurations.ChartDisplaySettings.DisplayAges;
            bool detailed = global::MyFamilyTree.Configurations.ChartDisplaySettings.ShowFullDate;

            // without a given moment, the present moment is used
            double presentMomentAsDouble = result ?? CalendarDateHelpers.Today();

            Age age = AgeCalculations.CalculateAge(task, presentMomentAsDouble);
            Person person = (Person)task;

            // The detailed setting switches the dates off year-only mode.
            string birthDate = FormatDateShort(person.BirthDate?.DisplayDate, !detailed);
            string deathDate = FormatDateShort(person.DeathDate?.DisplayDate, !detailed);

            string birth = (string)(!global::MyFamilyTree.Licensing.PrivacyVisibility.IsBirthInformationVisible(task, detailed) || string.IsNullOrWhiteSpace(birthDate) ? m_ItemBridge : birthDate);
            string death = (string)(!global::MyFamilyTree.Licensing.PrivacyVisibility.IsDeathInformationVisible(task, detailed) || string.IsNullOrWhiteSpace(deathDate) ? m_ItemBridge : deathDate);
            string ageText = (string)(!global::MyFamilyTree.Licensing.PrivacyVisibility.IsLifespanVisible(task) ? m_ItemBridge : AgeCalculations.AgeToBrief(age, true));

            // A death date after the chosen moment counts as still living. The age text is then
            // shown instead of a death text.
            bool living = person.IsLiving || (person.DeathDate != null && person.DeathDate.DisplayDate?.FirstDate > presentMomentAsDouble);

            if (living)
            {
                if (!includeAge)
                    return birth;

                return string.Format((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(50630), birth, ageText);
            }

            if (!includeAge)
                return string.Format((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(50586), birth, death);

            return string.Format((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(50652), birth, death, ageText);
        }

        #endregion

        /// <summary>
        /// Year 0 or null counts as missing, and day or month 0 or below counts as missing. The
        /// format argument order must match the placeholders that GetDateFormats wrote for each
        /// RequestClosedStatus. Full gets day, month, year, era, year name, year sign; MonthYear
        /// drops the day; DayMonth takes only day and month; Year starts at the year.
        /// </summary>
        internal static string FormatDateParts(int? day, int month, int? year, int era, bool isMonthLeap, bool isDayLeap, CalendarDescriptor calendar, bool yearOnly = false, int newYear = 1)
        {
            bool hasDay = day > 0;
            bool hasMonth = month > 0;
            bool hasYear = year.HasValue && year.Value != 0;

            string yearText = GetFormattedYearString(calendar, year, era, newYear);
            string yearName = GetFormattedCyclicYearString(calendar, year, era);
            string yearSign = GetFormattedYearSymbolString(calendar, year, era);
            string monthText = GetFormattedMonthString(calendar, month, year, era, isMonthLeap);
            string eraText = GetFormattedEraString(calendar, era);
            string dayText = GetFormattedDayString(calendar, day, isDayLeap, PiePoints.Day);

            // Year-only mode ignores month and day. It returns null when there is no year.
            if (yearOnly)
            {
                if (hasYear)
                    return string.Format(MoveConnection(calendar, RequestClosedStatus.Year), yearText, eraText, yearName, yearSign).Trim();
            }
            else
            {
                if (hasYear && !hasMonth)
                    return string.Format(MoveConnection(calendar, RequestClosedStatus.Year), yearText, eraText, yearName, yearSign).Trim();

                if (hasYear & hasMonth && !hasDay)
                    return string.Format(MoveConnection(calendar, RequestClosedStatus.MonthYear), monthText, yearText, eraText, yearName, yearSign).Trim();

                if (hasYear & hasMonth & hasDay)
                    return string.Format(MoveConnection(calendar, RequestClosedStatus.Full), dayText, monthText, yearText, eraText, yearName, yearSign).Trim();

                // A day with neither month nor year, or a year with a day but no month, matches no
                // branch and gives null.
                if (!hasYear & hasMonth & hasDay)
                    return string.Format(MoveConnection(calendar, RequestClosedStatus.DayMonth), dayText, monthText).Trim();

                if (!hasYear & hasMonth && !hasDay)
                    return monthText;
            }

            return null;
        }

        #region internal customized methods

        /// <summary>
        /// The moment is converted into the given calendar. The year is passed as its absolute
        /// value because the era carries the sign. yearOnly takes precedence over monthYear.
        /// </summary>
        internal static string FormatEpoch(double? date, CalendarDescriptor calendar, bool yearOnly = false, bool monthYear = false, int newYear = 1)
        {
            if (!date.HasValue)
                return null;

            UIDate uiDate = CalendarDateHelpers.GetUIDate(calendar, date.Value);

            int year = (int)Math.Abs(uiDate.Year);
            int month = (int)uiDate.Month;
            int day = (int)uiDate.Day;
            int era = uiDate.Era;
            bool isLeapMonth = uiDate.IsLeapMonth;
            bool isLeapDay = uiDate.IsLeapDay;

            string yearText = GetFormattedYearString(calendar, year, era, newYear);
            string yearName = GetFormattedCyclicYearString(calendar, year, era);
            string yearSign = GetFormattedYearSymbolString(calendar, year, era);
            string monthText = GetFormattedMonthString(calendar, month, year, era, isLeapMonth);
            string eraText = GetFormattedEraString(calendar, era);
            string dayText = GetFormattedDayString(calendar, day, isLeapDay, PiePoints.Day);

            if (yearOnly)
                return string.Format(MoveConnection(calendar, RequestClosedStatus.Year), yearText, eraText, yearName, yearSign).Trim();

            if (monthYear)
                return string.Format(MoveConnection(calendar, RequestClosedStatus.MonthYear), monthText, yearText, eraText, yearName, yearSign).Trim();

            return string.Format(MoveConnection(calendar, RequestClosedStatus.Full), dayText, monthText, yearText, eraText, yearName, yearSign).Trim();
        }

        /// <summary>
        /// Gives day-and-month text only. The Date values are doubles and are truncated to int for
        /// the day.
        /// </summary>
        internal static string GetChartDayRelativeFormat(CalendarDescriptor calendar, double? date)
        {
            if (!date.HasValue)
                return null;

            Date localDate = CalendarDateHelpers.GetDate(calendar, date.Value);

            string dayText = GetFormattedDayString(calendar, (int)localDate.Day, localDate.IsLeapDay, PiePoints.DayMonthDay);

            if (UseAbbreviatedMonthNames == false)
                PrepareConnection(calendar, PiePoints.DayMonthMonth);
            string monthText = GetFormattedMonthName(calendar, localDate, PiePoints.DayMonthMonth);

            return string.Format(MoveConnection(calendar, RequestClosedStatus.DayMonth), dayText, monthText).Trim();
        }

        internal static string GetChartMonthRelativeMonthFormat(CalendarDescriptor calendar, double? date)
        {
            if (!date.HasValue)
                return null;

            Date localDate = CalendarDateHelpers.GetDate(calendar, date.Value);

            return GetFormattedMonthName(calendar, localDate, PiePoints.Month);
        }

        /// <summary>
        /// Builds a Date with day 0 so that only the month (and leap-month flag) is formatted. The
        /// year and era are still passed in for calendars where month names depend on them.
        /// </summary>
        internal static string GetFormattedMonthString(CalendarDescriptor calendar, int month, int? year, int era, bool isLeapMonth)
        {
            Date date = CalendarDateHelpers.ToDate(calendar, year ?? 0, month, 0, era, isLeapMonth, false);
            return GetFormattedMonthName(calendar, date, PiePoints.Month);
        }

        /// <summary>
        /// The abbreviated-month setting replaces the calendar's own month pattern with one fixed
        /// pattern.
        /// </summary>
        internal static string GetFormattedMonthName(CalendarDescriptor calendar, Date date, PiePoints pattern = PiePoints.Month)
        {
            ListOrderDispatcher style = InitSupportedValue() ? ListOrderDispatcher.Romanized : ListOrderDispatcher.Native;

            string format = (string)(FindSupportedValue() ? RateSupportedDefinition(25460) : UpdateSupportedValue(calendar, pattern));

            return (string)ReflectSupportedValue(ValidateSupportedValue(calendar), date, format, style);
        }

        internal static string GetChartMonthYearRelativeFormat(CalendarDescriptor calendar, double? date)
        {
            if (!date.HasValue)
                return null;

            int year = CalendarDateHelpers.YearOfFixedDate(calendar, date.Value);
            double month = CalendarDateHelpers.GetDate(calendar, date.Value).Month;
            return GetFormattedMonthOfYearString(calendar, year, (int)month);
        }

        /// <summary>
        /// Only the month is set on the Date. The year is passed separately to ExcludeGenericCode.
        /// </summary>
        internal static string GetFormattedMonthOfYearString(CalendarDescriptor calendar, int year, int month)
        {
            Date date = new Date(0d, month, 0d, null, null, null);
            ListOrderDispatcher style = InitSupportedValue() ? ListOrderDispatcher.Romanized : ListOrderDispatcher.Native;

            return (string)ResetSupportedValue(ValidateSupportedValue(calendar), date, year, RateSupportedDefinition(45760), style);
        }

        /// <summary>
        /// A null year gives an empty string, so an empty placeholder lands in the format and Trim
        /// removes edge spaces. newYear null is treated as 1.
        /// </summary>
        internal static string GetFormattedYearString(CalendarDescriptor calendar, int? year, int era, int? newYear = 1)
        {
            if (!year.HasValue)
                return string.Empty;

            global::MyFamilyTree.Messages.CalendarConverterBase calendarInfo = global::MyFamilyTree.Licensing.CalendarConverters.GetConverter(calendar);

            Date date = CalendarDateHelpers.ToDate(calendar, year, 1, 1, era, false, false);
            return calendarInfo.VisitGenericPublisher(date, newYear ?? 1, PrepareConnection(calendar, PiePoints.Year));
        }

        /// <summary>
        /// A year name exists only for the five lunisolar calendars listed. GetConverter must return
        /// an LunisolarCalendarRules for them, or the cast throws. Every other calendar gets an empty string.
        /// </summary>
        internal static string GetFormattedCyclicYearString(CalendarDescriptor calendar, int? year, int era)
        {
            if (!year.HasValue)
                return string.Empty;

            switch (calendar)
            {
                case CalendarDescriptor.JapaneseLunisolarCalendar:
                case CalendarDescriptor.KoreanLunisolarCalendar:
                case CalendarDescriptor.TaiwanLunisolarCalendar:
                case CalendarDescriptor.ChineseLunisolarCalendar:
                case CalendarDescriptor.VietnameseLunisolarCalendar:
                    return ((LunisolarCalendarRules)(object)global::MyFamilyTree.Licensing.CalendarConverters.GetConverter(calendar)).ValidateGenericPublisher(year.Value, era);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Same calendar list and cast rule as GetFormattedCyclicYearString, but for the year sign.
        /// </summary>
        internal static string GetFormattedYearSymbolString(CalendarDescriptor calendar, int? year, int era)
        {
            if (!year.HasValue)
                return string.Empty;

            switch (calendar)
            {
                case CalendarDescriptor.JapaneseLunisolarCalendar:
                case CalendarDescriptor.KoreanLunisolarCalendar:
                case CalendarDescriptor.TaiwanLunisolarCalendar:
                case CalendarDescriptor.ChineseLunisolarCalendar:
                case CalendarDescriptor.VietnameseLunisolarCalendar:
                    return ((LunisolarCalendarRules)(object)global::MyFamilyTree.Licensing.CalendarConverters.GetConverter(calendar)).ListBridge(year.Value, era);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The alternative era names apply only to the four calendars listed. Elsewhere
        /// UseAltEraNames has no effect.
        /// </summary>
        internal static string GetFormattedEraString(CalendarDescriptor calendar, int era)
        {
            Date date = new Date(0d, 0d, 0d, era, null, null);
            ListOrderDispatcher style = IncludeSupportedValue() ? ListOrderDispatcher.Romanized : ListOrderDispatcher.Native;

            switch (calendar)
            {
                case CalendarDescriptor.GregorianCalendar:
                case CalendarDescriptor.JulianCalendar:
                case CalendarDescriptor.SwedishCalendar:
                case CalendarDescriptor.EthiopicCalendar:
                    if (QuerySupportedValue())
                        style = IncludeSupportedValue() ? ListOrderDispatcher.AltRomanized : ListOrderDispatcher.AltNative;
                    break;
            }

            return (string)ConnectSupportedValue(ValidateSupportedValue(calendar), date, style);
        }

        internal static string GetFormattedDayString(CalendarDescriptor calendar, int? day, bool isLeapDay, PiePoints pattern = PiePoints.Day)
        {
            if (!day.HasValue)
                return string.Empty;

            Date date = new Date(0d, 0d, day.Value, null, null, isLeapDay);
            return global::MyFamilyTree.Licensing.CalendarConverters.GetConverter(calendar).TestGenericPublisher(date, PrepareConnection(calendar, pattern));
        }

        // returns the name of the calendar if it has to be shown next to the date
        internal static string GetCalendarSuffix(CalendarDescriptor first, bool updatemap = false)
        {
            if (ConcatSupportedValue() == first)
                return string.Empty;

            switch (first)
            {
                case CalendarDescriptor.GregorianCalendar:
                case CalendarDescriptor.JulianCalendar:
                case CalendarDescriptor.SwedishCalendar:
                    return (string)TestSupportedValue(RateSupportedDefinition(35294), AssetConnection()[first]);
            }

            if (!(filterBridge | updatemap))
                return string.Empty;

            return (string)TestSupportedValue(RateSupportedDefinition(35294), AssetConnection()[first]);
        }

        #endregion

        #region private methods

        // this function returns the text of the date descriptor of a single date
        private static string PrintConnection(object last, bool noreg)
        {
            if (ChangeSupportedValue(last) | noreg)
                return string.Empty;

            if (PostSupportedValue(last))
                return string.Empty;

            string descriptorString;
            if (m_StructBridge.TryGetValue(DisableSupportedValue(last), out descriptorString))
                return descriptorString;

            return string.Empty;
        }

        // this function returns the date format of a calendar; gregorian-like calendars use the formats of the settings
        private static string NewConnection(CalendarDescriptor setup, RequestClosedStatus cont)
        {
            switch (setup)
            {
                case CalendarDescriptor.GregorianCalendar:
                case CalendarDescriptor.JulianCalendar:
                case CalendarDescriptor.SwedishCalendar:
                    if (cont == RequestClosedStatus.DayMonth)
                        return (string)SortSupportedValue(CollectSupportedValue());
                    return (string)FlushSupportedValue(CollectSupportedValue());
            }

            return _RecordBridge[setup][(int)cont];
        }

        // this function returns the date format for visualization
        private static string MoveConnection(CalendarDescriptor spec, RequestClosedStatus vis)
        {
            return templateBridge[spec][(int)vis];
        }

        // this function returns the pattern of one part of a date format
        private static string PrepareConnection(CalendarDescriptor item, PiePoints connection)
        {
            return observerBridge[item][(int)connection];
        }

        #endregion

        #region private methods (general structure)

        /// <summary>
        /// Flags are set before the tables, because the tables and the lists below read them. Both
        /// dictionaries are cleared first so that Add does not throw on a rebuild.
        /// </summary>
        private static void DefineConnection()
        {
            m_ItemBridge = VisitSupportedValue();

            SearchSupportedValue(GetSupportedValue(CollectSupportedValue()));
            ComputeSupportedValue(SetupSupportedValue(CollectSupportedValue()));
            RunSupportedValue(PushSupportedValue(CollectSupportedValue()));
            PrintSupportedValue(FillSupportedValue(CollectSupportedValue()));

            SelectSupportedValue(observerBridge);
            SelectSupportedValue(templateBridge);

            // Each calendar keeps two derived arrays: composite formats from GetDateFormats and
            // part patterns from GetDatePartFormats.
            foreach (KeyValuePair<CalendarDescriptor, string[]> record in _RecordBridge)
            {
                templateBridge.Add(record.Key, (string[])LogoutSupportedValue(record.Value));
                observerBridge.Add(record.Key, (string[])SetSupportedValue(record.Value));
            }

            // The user's format settings override the Gregorian base formats only when it is the
            // current calendar.
            if (ConcatSupportedValue() == CalendarDescriptor.GregorianCalendar)
            {
                // This is the same array instance stored in _RecordBridge, so accepted settings
                // overwrite the base formats there and stay in place after later rebuilds.
                string[] formats = _RecordBridge[CalendarDescriptor.GregorianCalendar];

                // the formats of the settings are used only if they hold the expected parts
                if (ResolveSupportedValue(StartSupportedValue(_CollectionBridge, FlushSupportedValue(CollectSupportedValue()))) == 1
                    && ResolveSupportedValue(StartSupportedValue(broadcasterBridge, FlushSupportedValue(CollectSupportedValue()))) == 1
                    && ResolveSupportedValue(StartSupportedValue(_ConnectionBridge, FlushSupportedValue(CollectSupportedValue()))) == 1
                    && ResolveSupportedValue(StartSupportedValue(m_TokenizerBridge, FlushSupportedValue(CollectSupportedValue()))) == 1)
                {
                    formats[0] = (string)FlushSupportedValue(CollectSupportedValue());
                }

                if (ResolveSupportedValue(StartSupportedValue(_CollectionBridge, NewSupportedValue(CollectSupportedValue()))) == 1
                    && ResolveSupportedValue(StartSupportedValue(broadcasterBridge, NewSupportedValue(CollectSupportedValue()))) == 1
                    && ResolveSupportedValue(StartSupportedValue(_ConnectionBridge, NewSupportedValue(CollectSupportedValue()))) == 1
                    && ResolveSupportedValue(StartSupportedValue(m_TokenizerBridge, NewSupportedValue(CollectSupportedValue()))) == 0)
                {
                    formats[1] = (string)NewSupportedValue(CollectSupportedValue());
                }

                if (ResolveSupportedValue(StartSupportedValue(_CollectionBridge, SortSupportedValue(CollectSupportedValue()))) == 1
                    && ResolveSupportedValue(StartSupportedValue(broadcasterBridge, SortSupportedValue(CollectSupportedValue()))) == 0
                    && ResolveSupportedValue(StartSupportedValue(_ConnectionBridge, SortSupportedValue(CollectSupportedValue()))) == 0
                    && ResolveSupportedValue(StartSupportedValue(m_TokenizerBridge, SortSupportedValue(CollectSupportedValue()))) == 1)
                {
                    formats[2] = (string)SortSupportedValue(CollectSupportedValue());
                }

                // The Gregorian entries are replaced after the loop has already added them, so the
                // indexer is used here rather than Add.
                templateBridge[CalendarDescriptor.GregorianCalendar] = (string[])LogoutSupportedValue(formats);
                observerBridge[CalendarDescriptor.GregorianCalendar] = (string[])SetSupportedValue(formats);
            }

            // Split results drop empty entries, because a separator at either end produces one.
            FlushConnection(((string[])MapSupportedValue(ReadSupportedValue(ConcatSupportedValue(), RequestClosedStatus.Full), RateSupportedDefinition(50686))).Where(s => !string.IsNullOrEmpty(s)).ToList());

            CancelConnection(((string[])MapSupportedValue(ReadSupportedValue(ConcatSupportedValue(), RequestClosedStatus.DayMonth), RateSupportedDefinition(50720))).Where(s => !string.IsNullOrEmpty(s)).ToList());

            // One extra fixed entry is appended after the split parts.
            ManageSupportedValue(((string[])MapSupportedValue(ReadSupportedValue(ConcatSupportedValue(), RequestClosedStatus.Full), RateSupportedDefinition(50750))).Where(s => !string.IsNullOrEmpty(s)).Concat(new[] { (string)RateSupportedDefinition(35294) }).ToArray());

            string monthPattern = (string)UpdateSupportedValue(ConcatSupportedValue(), PiePoints.Month);

            // filterBridge is set only when the month pattern equals one of these four; any other
            // pattern keeps its previous value.
            if (RemoveSupportedValue(monthPattern, RateSupportedDefinition(25446)) || RemoveSupportedValue(monthPattern, RateSupportedDefinition(25452)))
                filterBridge = true;
            else if (RemoveSupportedValue(monthPattern, RateSupportedDefinition(25460)) || RemoveSupportedValue(monthPattern, RateSupportedDefinition(25470)))
                filterBridge = false;
        }

        /// <summary>
        /// These texts must be rebuilt after each language change. Exact maps to an empty string so
        /// a lookup never fails for it.
        /// </summary>
        private static void RegisterConnection()
        {
            // the localized texts of the date descriptors
            VerifySupportedValue(m_StructBridge);

            // The same fixed text is appended to each descriptor, so callers can place it directly
            // before a date.
            m_StructBridge.Add(DateDescriptor.ToOnly, (string)TestSupportedValue(LoginSupportedValue(), RateSupportedDefinition(35294)));
            m_StructBridge.Add(DateDescriptor.FromOnly, (string)TestSupportedValue(WriteSupportedValue(), RateSupportedDefinition(35294)));
            m_StructBridge.Add(DateDescriptor.About, (string)TestSupportedValue(CheckSupportedValue(), RateSupportedDefinition(35294)));
            m_StructBridge.Add(DateDescriptor.After, (string)TestSupportedValue(RateSupportedValue(), RateSupportedDefinition(35294)));
            m_StructBridge.Add(DateDescriptor.Before, (string)TestSupportedValue(InstantiateSupportedValue(), RateSupportedDefinition(35294)));
            m_StructBridge.Add(DateDescriptor.Calculated, (string)TestSupportedValue(ForgotSupportedValue(), RateSupportedDefinition(35294)));
            m_StructBridge.Add(DateDescriptor.Estimated, (string)TestSupportedValue(CalculateSupportedValue(), RateSupportedDefinition(35294)));
            m_StructBridge.Add(DateDescriptor.Interpreted, (string)TestSupportedValue(InvokeSupportedValue(), RateSupportedDefinition(35294)));
            m_StructBridge.Add(DateDescriptor.Exact, string.Empty);
        }

        private static void PublishConnection()
        {
            // The names are cleared and refilled for every value of the enum type resolved from
            // the token, so no calendar is skipped.
            CountSupportedValue(AssetConnection());

            IEnumerator calendars = (IEnumerator)PrepareSupportedListener(AssetSupportedListener(typeof(CalendarDescriptor)));
            try
            {
                while (DeleteSupportedListener(calendars))
                {
                    CalendarDescriptor calendar = (CalendarDescriptor)ChangeSupportedListener(calendars);
                    AssetConnection().Add(calendar, (string)DefineSupportedListener(calendar));
                }
            }
            finally
            {
                // The enumerator is disposed only if it implements IDisposable; an array
                // enumerator may not.
                IDisposable disposable = calendars as IDisposable;
                if (disposable != null)
                    PatchSupportedListener(disposable);
            }
        }

        /// <summary>
        /// Copies four settings into the static properties that the other methods read.
        /// </summary>
        private static void ExcludeConnection()
        {
            ConcatSupportedListener(StopSupportedListener(CollectSupportedValue()));
            CompareSupportedListener(PostSupportedListener(CollectSupportedValue()));
            CreateSupportedListener(CallSupportedListener(CollectSupportedValue()));
            PublishSupportedListener(InterruptSupportedListener(CollectSupportedValue()));
        }

        /// <summary>
        /// Month names use the same style and abbreviated-pattern rule as GetFormattedMonthName.
        /// </summary>
        internal static string[] GetMonthNames(CalendarDescriptor calendar)
        {
            ListOrderDispatcher style = InitSupportedValue() ? ListOrderDispatcher.Romanized : ListOrderDispatcher.Native;
            string format = (string)(FindSupportedValue() ? RateSupportedDefinition(25460) : UpdateSupportedValue(calendar, PiePoints.Month));
            return (string[])AddSupportedListener(ValidateSupportedValue(calendar), format, style);
        }

        /// <summary>
        /// Era names use the same style rule as GetFormattedEraString.
        /// </summary>
        internal static string[] GetEraNames(CalendarDescriptor calendar)
        {
            ListOrderDispatcher style = IncludeSupportedValue() ? ListOrderDispatcher.Romanized : ListOrderDispatcher.Native;

            switch (calendar)
            {
                case CalendarDescriptor.GregorianCalendar:
                case CalendarDescriptor.JulianCalendar:
                case CalendarDescriptor.SwedishCalendar:
                case CalendarDescriptor.EthiopicCalendar:
                    if (QuerySupportedValue())
                        style = IncludeSupportedValue() ? ListOrderDispatcher.AltRomanized : ListOrderDispatcher.AltNative;
                    break;
            }

            return (string[])InsertSupportedListener(ValidateSupportedValue(calendar), style);
        }

        // turns the four date formats of a calendar into composite format strings
        internal static string[] GetDateFormats(object param)
        {
            string[] formats = (string[])param;
            string full = formats[0];
            string monthYear = formats[1];
            string dayMonth = formats[2];
            string year = formats[3];

            // The replacements must run day, month, year, era, and then the two remaining regexes.
            // Reordering them changes which placeholder each part receives.
            full = (string)CalcSupportedListener(m_TokenizerBridge, full, RateSupportedDefinition(25482));
            full = (string)CalcSupportedListener(_CollectionBridge, full, RateSupportedDefinition(50766));
            full = (string)CalcSupportedListener(_ThreadBridge, full, RateSupportedDefinition(50776));
            full = (string)CalcSupportedListener(_ConnectionBridge, full, RateSupportedDefinition(50786));
            full = (string)CalcSupportedListener(proxyBridge, full, RateSupportedDefinition(50796));
            full = (string)CalcSupportedListener(m_AdapterBridge, full, RateSupportedDefinition(50806));
            full = (string)OrderSupportedListener(full, RateSupportedDefinition(38116), string.Empty);

            monthYear = (string)CalcSupportedListener(m_TokenizerBridge, monthYear, string.Empty);
            monthYear = (string)CalcSupportedListener(_CollectionBridge, monthYear, RateSupportedDefinition(25482));
            monthYear = (string)CalcSupportedListener(_ThreadBridge, monthYear, RateSupportedDefinition(50766));
            monthYear = (string)CalcSupportedListener(_ConnectionBridge, monthYear, RateSupportedDefinition(50776));
            monthYear = (string)CalcSupportedListener(proxyBridge, monthYear, RateSupportedDefinition(50786));
            monthYear = (string)CalcSupportedListener(m_AdapterBridge, monthYear, RateSupportedDefinition(50796));
            monthYear = (string)OrderSupportedListener(monthYear, RateSupportedDefinition(38116), string.Empty);

            dayMonth = (string)CalcSupportedListener(m_TokenizerBridge, dayMonth, RateSupportedDefinition(25482));
            dayMonth = (string)CalcSupportedListener(_CollectionBridge, dayMonth, RateSupportedDefinition(50766));
            dayMonth = (string)CalcSupportedListener(_ThreadBridge, dayMonth, string.Empty);
            dayMonth = (string)CalcSupportedListener(_ConnectionBridge, dayMonth, string.Empty);
            dayMonth = (string)CalcSupportedListener(proxyBridge, dayMonth, string.Empty);
            dayMonth = (string)CalcSupportedListener(m_AdapterBridge, dayMonth, string.Empty);
            dayMonth = (string)OrderSupportedListener(dayMonth, RateSupportedDefinition(38116), string.Empty);

            year = (string)CalcSupportedListener(m_TokenizerBridge, year, string.Empty);
            year = (string)CalcSupportedListener(_CollectionBridge, year, string.Empty);
            year = (string)CalcSupportedListener(_ThreadBridge, year, RateSupportedDefinition(25482));
            year = (string)CalcSupportedListener(_ConnectionBridge, year, RateSupportedDefinition(50766));
            year = (string)CalcSupportedListener(proxyBridge, year, RateSupportedDefinition(50776));
            year = (string)CalcSupportedListener(m_AdapterBridge, year, RateSupportedDefinition(50786));
            year = (string)OrderSupportedListener(year, RateSupportedDefinition(38116), string.Empty);

            return new string[] { full, monthYear, dayMonth, year };
        }

        // takes the pattern of each part out of the date formats of a calendar
        internal static string[] GetDatePartFormats(object res)
        {
            string[] formats = (string[])res;
            string full = formats[0];
            string monthYear = formats[1];
            string dayMonth = formats[2];

            return new string[]
            {
                (string)ViewSupportedValue(CloneSupportedListener(CancelSupportedListener(proxyBridge, full))),
                (string)ViewSupportedValue(CloneSupportedListener(CancelSupportedListener(m_AdapterBridge, full))),
                (string)ViewSupportedValue(CloneSupportedListener(CancelSupportedListener(_ConnectionBridge, full))),
                (string)ViewSupportedValue(CloneSupportedListener(CancelSupportedListener(_ThreadBridge, full))),
                (string)ViewSupportedValue(CloneSupportedListener(CancelSupportedListener(_CollectionBridge, full))),
                (string)ViewSupportedValue(CloneSupportedListener(CancelSupportedListener(m_TokenizerBridge, full))),
                (string)ViewSupportedValue(CloneSupportedListener(CancelSupportedListener(proxyBridge, monthYear))),
                (string)ViewSupportedValue(CloneSupportedListener(CancelSupportedListener(m_AdapterBridge, monthYear))),
                (string)ViewSupportedValue(CloneSupportedListener(CancelSupportedListener(_ConnectionBridge, monthYear))),
                (string)ViewSupportedValue(CloneSupportedListener(CancelSupportedListener(_ThreadBridge, monthYear))),
                (string)ViewSupportedValue(CloneSupportedListener(CancelSupportedListener(_CollectionBridge, monthYear))),
                (string)ViewSupportedValue(CloneSupportedListener(CancelSupportedListener(_CollectionBridge, dayMonth))),
                (string)ViewSupportedValue(CloneSupportedListener(CancelSupportedListener(m_TokenizerBridge, dayMonth)))
            };
        }

        /// <summary>
        /// The calendar name shown is a fixed format around the calendar's abbreviation.
        /// </summary>
        internal static string GetCalendarAbbreviation(CalendarDescriptor v)
        {
            return (string)RestartSupportedListener(RateSupportedDefinition(50816), EnableSupportedListener(ValidateSupportedValue(v)));
        }

        #endregion

        internal static void CheckSupportedDefinition()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        internal static object RateSupportedDefinition(int id)
        {
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }

        internal static void InstantiateSupportedDefinition()
        {
            ExcludeConnection();
        }

        internal static void ForgotSupportedDefinition()
        {
            PublishConnection();
        }

        internal static void CalculateSupportedDefinition()
        {
            RegisterConnection();
        }

        internal static void InvokeSupportedDefinition()
        {
            DefineConnection();
        }

        internal static object CountSupportedDefinition()
        {
            return global::MyFamilyTree.Serialization.AppEventHub.Instance;
        }

        internal static void RegisterSupportedDefinition(object annotation, object handler)
        {
            ((global::MyFamilyTree.Serialization.AppEventHub)annotation).DeletePrototype((EventHandler)handler);
        }

        internal static void RevertSupportedDefinition(object annotation, object handler)
        {
            ((global::MyFamilyTree.Serialization.AppEventHub)annotation).InsertPrototype((EventHandler)handler);
        }

        internal static void AssetSupportedValue(object handler)
        {
            LocalizationManager.LanguageChanged += (EventHandler)handler;
        }

        internal static void PrepareSupportedValue(object annotation)
        {
            ((global::MyFamilyTree.Serialization.AppEventHub)annotation).DestroyError();
        }

        internal static bool ChangeSupportedValue(object date)
        {
            return ((CustomDate)date).IsText;
        }

        internal static object DefineSupportedValue(object date)
        {
            return ((CustomDate)date).Text;
        }

        internal static object DeleteSupportedValue(object text)
        {
            return CalendarDateHelpers.ParseDateInfo(text);
        }

        internal static bool PatchSupportedValue(object text)
        {
            return string.IsNullOrWhiteSpace((string)text);
        }

        internal static bool StopSupportedValue()
        {
            return UseNativeCalendar;
        }

        internal static CalendarDescriptor ConcatSupportedValue()
        {
            return CurrentCalendarDescriptor;
        }

        internal static bool PostSupportedValue(object date)
        {
            return ((CustomDate)date).IsDoubleDate;
        }

        internal static int CompareSupportedValue(object date)
        {
            return ((CustomDate)date).StartMonth;
        }

        internal static int CallSupportedValue(object date)
        {
            return ((CustomDate)date).StartEra;
        }

        internal static bool CreateSupportedValue(object date)
        {
            return ((CustomDate)date).IsStartMonthLeap;
        }

        internal static bool InterruptSupportedValue(object date)
        {
            return ((CustomDate)date).IsStartDayLeap;
        }

        internal static CalendarDescriptor PublishSupportedValue(object date)
        {
            return ((CustomDate)date).CalendarType;
        }

        internal static int AddSupportedValue(object date)
        {
            return ((CustomDate)date).NewYear;
        }

        internal static int InsertSupportedValue(object date)
        {
            return ((CustomDate)date).EndMonth;
        }

        internal static int CalcSupportedValue(object date)
        {
            return ((CustomDate)date).EndEra;
        }

        internal static bool OrderSupportedValue(object date)
        {
            return ((CustomDate)date).IsEndMonthLeap;
        }

        internal static bool CancelSupportedValue(object date)
        {
            return ((CustomDate)date).IsEndDayLeap;
        }

        internal static object CloneSupportedValue(object format, object first, object second)
        {
            return string.Format((string)format, first, second);
        }

        internal static object EnableSupportedValue(object format, object first, object second, object third)
        {
            return string.Format((string)format, first, second, third);
        }

        internal static bool RestartSupportedValue(object date)
        {
            return CalendarDateHelpers.IsSingleDay(date);
        }

        internal static bool AwakeSupportedValue(object date)
        {
            return CalendarDateHelpers.HasNoSingleDay(date);
        }

        internal static bool MoveSupportedValue(CalendarDescriptor calendar, object date)
        {
            return CalendarDateHelpers.HasNoSingleMonth(calendar, date);
        }

        internal static bool ListSupportedValue(CalendarDescriptor calendar, object date)
        {
            return CalendarDateHelpers.HasNoSingleYear(calendar, date);
        }

        internal static object DestroySupportedValue(object date, bool noreg)
        {
            return PrintConnection(date, noreg);
        }

        internal static object PopSupportedValue(CalendarDescriptor calendar, int era)
        {
            return GetFormattedEraString(calendar, era);
        }

        internal static object ExcludeSupportedValue(CalendarDescriptor spec, RequestClosedStatus vis)
        {
            return MoveConnection(spec, vis);
        }

        internal static object CustomizeSupportedValue(object format, object args)
        {
            return string.Format((string)format, (object[])args);
        }

        internal static object ViewSupportedValue(object text)
        {
            return ((string)text).Trim();
        }

        internal static bool InitSupportedValue()
        {
            return UseRomanizedMonthNames;
        }

        internal static bool FindSupportedValue()
        {
            return UseAbbreviatedMonthNames;
        }

        internal static object UpdateSupportedValue(CalendarDescriptor item, PiePoints connection)
        {
            return PrepareConnection(item, connection);
        }

        internal static object ValidateSupportedValue(CalendarDescriptor calendar)
        {
            return global::MyFamilyTree.Licensing.CalendarConverters.GetConverter(calendar);
        }

        internal static object ReflectSupportedValue(object calendarInfo, Date date, object format, ListOrderDispatcher style)
        {
            return ((global::MyFamilyTree.Messages.CalendarConverterBase)calendarInfo).ListGenericPublisher(date, (string)format, style);
        }

        internal static object ResetSupportedValue(object calendarInfo, Date date, int year, object format, ListOrderDispatcher style)
        {
            return ((global::MyFamilyTree.Messages.CalendarConverterBase)calendarInfo).ExcludeGenericCode(date, year, (string)format, style);
        }

        internal static bool IncludeSupportedValue()
        {
            return UseRomanizedEraNames;
        }

        internal static bool QuerySupportedValue()
        {
            return UseAltEraNames;
        }

        internal static object ConnectSupportedValue(object calendarInfo, Date date, ListOrderDispatcher style)
        {
            return ((global::MyFamilyTree.Messages.CalendarConverterBase)calendarInfo).PatchGenericPublisher(date, style);
        }

        internal static object TestSupportedValue(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        internal static DateDescriptor DisableSupportedValue(object date)
        {
            return ((CustomDate)date).DateDescriptor;
        }

        internal static object CollectSupportedValue()
        {
            return Telvozo.MyFamilyTree.Properties.Settings.Default;
        }

        internal static object FlushSupportedValue(object settings)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)settings).DMYFormat;
        }

        internal static object SortSupportedValue(object settings)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)settings).MDFormat;
        }

        internal static object VisitSupportedValue()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.QuestionMark;
        }

        internal static bool GetSupportedValue(object settings)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)settings).UseAltEraNames;
        }

        internal static void SearchSupportedValue(bool value)
        {
            UseAltEraNames = value;
        }

        internal static bool SetupSupportedValue(object settings)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)settings).UseAbbreviatedMonthNames;
        }

        internal static void ComputeSupportedValue(bool value)
        {
            UseAbbreviatedMonthNames = value;
        }

        internal static bool PushSupportedValue(object settings)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)settings).UseRomanizedMonthNames;
        }

        internal static void RunSupportedValue(bool value)
        {
            UseRomanizedMonthNames = value;
        }

        internal static bool FillSupportedValue(object settings)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)settings).UseRomanizedEraNames;
        }

        internal static void PrintSupportedValue(bool value)
        {
            UseRomanizedEraNames = value;
        }

        internal static void SelectSupportedValue(object formats)
        {
            ((Dictionary<CalendarDescriptor, string[]>)formats).Clear();
        }

        internal static object LogoutSupportedValue(object formats)
        {
            return GetDateFormats(formats);
        }

        internal static object SetSupportedValue(object formats)
        {
            return GetDatePartFormats(formats);
        }

        internal static object StartSupportedValue(object regex, object input)
        {
            return ((Regex)regex).Matches((string)input);
        }

        internal static int ResolveSupportedValue(object matches)
        {
            return ((MatchCollection)matches).Count;
        }

        internal static object NewSupportedValue(object settings)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)settings).YMFormat;
        }

        internal static object ReadSupportedValue(CalendarDescriptor setup, RequestClosedStatus cont)
        {
            return NewConnection(setup, cont);
        }

        internal static object MapSupportedValue(object input, object pattern)
        {
            return Regex.Split((string)input, (string)pattern);
        }

        internal static void ManageSupportedValue(object value)
        {
            ReadConnection(value);
        }

        internal static bool RemoveSupportedValue(object first, object second)
        {
            return (string)first == (string)second;
        }

        internal static void VerifySupportedValue(object descriptors)
        {
            ((Dictionary<DateDescriptor, string>)descriptors).Clear();
        }

        internal static object LoginSupportedValue()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.ToOnly;
        }

        internal static object WriteSupportedValue()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.FromOnly;
        }

        internal static object CheckSupportedValue()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.DateDescriptorAbt;
        }

        internal static object RateSupportedValue()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.DateDescriptorAft;
        }

        internal static object InstantiateSupportedValue()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.DateDescriptorBef;
        }

        internal static object ForgotSupportedValue()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.DateDescriptorCal;
        }

        internal static object CalculateSupportedValue()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.DateDescriptorEst;
        }

        internal static object InvokeSupportedValue()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.DateDescriptorInt;
        }

        internal static void CountSupportedValue(object names)
        {
            ((Dictionary<CalendarDescriptor, string>)names).Clear();
        }

        internal static RuntimeTypeHandle RegisterSupportedValue(int token)
        {
            return DispatcherStubMap.LoginFailureUtils(token);
        }

        internal static Type RevertSupportedValue(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        internal static object AssetSupportedListener(Type type)
        {
            return Enum.GetValues(type);
        }

        internal static object PrepareSupportedListener(object values)
        {
            return ((Array)values).GetEnumerator();
        }

        internal static object ChangeSupportedListener(object enumerator)
        {
            return ((IEnumerator)enumerator).Current;
        }

        internal static object DefineSupportedListener(CalendarDescriptor v)
        {
            return GetCalendarAbbreviation(v);
        }

        internal static bool DeleteSupportedListener(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }

        internal static void PatchSupportedListener(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        internal static DateDescriptor StopSupportedListener(object settings)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)settings).DefaultDateDescriptor;
        }

        internal static void ConcatSupportedListener(DateDescriptor value)
        {
            DefaultDateDescriptor = value;
        }

        internal static CalendarDescriptor PostSupportedListener(object settings)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)settings).DefaultCalendarDescriptor;
        }

        internal static void CompareSupportedListener(CalendarDescriptor value)
        {
            DefaultCalendarDescriptor = value;
        }

        internal static bool CallSupportedListener(object settings)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)settings).UseNativeCalendar;
        }

        internal static void CreateSupportedListener(bool value)
        {
            UseNativeCalendar = value;
        }

        internal static CalendarDescriptor InterruptSupportedListener(object settings)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)settings).CurrentCalendarDescriptor;
        }

        internal static void PublishSupportedListener(CalendarDescriptor value)
        {
            CurrentCalendarDescriptor = value;
        }

        internal static object AddSupportedListener(object calendarInfo, object format, ListOrderDispatcher style)
        {
            return ((global::MyFamilyTree.Messages.CalendarConverterBase)calendarInfo).SearchGenericCode((string)format, style);
        }

        internal static object InsertSupportedListener(object calendarInfo, ListOrderDispatcher style)
        {
            return ((global::MyFamilyTree.Messages.CalendarConverterBase)calendarInfo).SortGenericCode(style);
        }

        internal static object CalcSupportedListener(object regex, object input, object replacement)
        {
            return ((Regex)regex).Replace((string)input, (string)replacement);
        }

        internal static object OrderSupportedListener(object input, object oldValue, object newValue)
        {
            return ((string)input).Replace((string)oldValue, (string)newValue);
        }

        internal static object CancelSupportedListener(object regex, object input)
        {
            return ((Regex)regex).Match((string)input);
        }

        internal static object CloneSupportedListener(object capture)
        {
            return ((Capture)capture).Value;
        }

        internal static object EnableSupportedListener(object calendarInfo)
        {
            return ((global::MyFamilyTree.Messages.CalendarConverterBase)calendarInfo).Abbreviation;
        }

        internal static object RestartSupportedListener(object format, object value)
        {
            return string.Format((string)format, value);
        }

        // the four date formats of a calendar
        internal enum RequestClosedStatus : int
        {
            Full = 0,
            MonthYear = 1,
            DayMonth = 2,
            Year = 3,
        }
    }
}

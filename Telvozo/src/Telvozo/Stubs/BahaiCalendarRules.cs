/*
 * Converts between day numbers and dates of a 20-month calendar whose year start is found with
 * CalendarMath.Min. The search begins one day before an estimate and tests whether the solar
 * longitude at sunset, at a fixed location, is at most 2.0. Months 1 to 18 and month 19 have 19
 * days each, and internal month 0, placed between 18 and 19, has 4 or 5 days. The static
 * constructor builds the calendar definition, two name tables, the two month-number maps and the
 * location before any converter method runs. Month numbers 1 to 20 coming in are mapped to
 * internal 0 to 19, and mapped back going out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using MyFamilyTree;
using MyFamilyTree.Messages;

namespace Telvozo.Stubs
{
    internal class BahaiCalendarRules : CalendarConverterBase 
    {
        /// <summary>
        /// Holds the CalendarDefinition built in the static constructor; it is typed object, so
        /// GetCalendarDefinition casts it back on each call.
        /// </summary>
        private static readonly object pagePublisher;
        /// <summary>
        /// First name table, returned by FillGenericPublisher.
        /// </summary>
        private static readonly object attrPublisher;
        /// <summary>
        /// Second name table, same layout as the first with different strings, returned by
        /// RemoveGenericPublisher.
        /// </summary>
        private static readonly object _CallbackPublisher;
        /// <summary>
        /// Maps month numbers 1 to 20, as received, onto internal months: 1 to 18 map to
        /// themselves, 19 maps to 0 and 20 maps to 19.
        /// </summary>
        private static readonly Dictionary<int, int> interpreterPublisher;
        /// <summary>
        /// Inverse of interpreterPublisher, mapping internal months 0 to 19 back to 1 to 20.
        /// </summary>
        private static readonly Dictionary<int, int> m_InfoPublisher;
        /// <summary>
        /// GeoLocation whose sunset drives both the lower bound and the predicate of the year-start
        /// search.
        /// </summary>
        private static readonly object m_IdentifierPublisher;

        internal override CalendarDefinition GetCalendarDefinition() { return (CalendarDefinition)pagePublisher; }

        internal override Authentication.CalendarNameTables FillGenericPublisher() { return (Authentication.CalendarNameTables)attrPublisher; }

        internal override Authentication.CalendarNameTables RemoveGenericPublisher() { return (Authentication.CalendarNameTables)_CallbackPublisher; }

        /// <summary>
        /// Takes the sunset moment that SunsetAt gives for the stored location on day first, then
        /// passes it through UniversalFromStandardTime with the same location.
        /// </summary>
        private static double InterruptParam(double first) { return PatchSupportedRepository(DeleteSupportedRepository(first, m_IdentifierPublisher), m_IdentifierPublisher); }

        /// <summary>
        /// The lower bound is floor(PriorSolarLongitudeEstimate(0.0, sunset moment of start)) minus
        /// one, and the predicate is RateAttr. GetDayNumber and GetDateOfDayNumber treat the result
        /// as a year's first day. The predicate delegate is built on first use and then reused from
        /// ClassStubService.proxyParameter.
        /// </summary>
        private static double CheckParam(double start) { return global::MyFamilyTree.Workers.CalendarMath.Min(PostSupportedRepository(ConcatSupportedRepository(0.0, StopSupportedRepository(start))) - 1.0, ClassStubService.proxyParameter ?? (ClassStubService.proxyParameter = new Func<double, bool>(ClassStubService.connectionParameter.RateAttr))); }
        
        /// <summary>
        /// A year is leap when the next year's first day falls exactly 366 days after its own;
        /// GetDaysInMonth then gives month 0 five days instead of four.
        /// </summary>
        internal override bool IsLeapYear(double config) { return ((CompareSupportedRepository(this, config + 1)) - (CompareSupportedRepository(this, config)) == 366); }

        internal override int GetMonthsInYear(int insert_TASKAt) { return PublishBroadcaster(); }

        /// <summary>
        /// Each branch finds a year's first day from an estimate of RestartBroadcaster() plus
        /// floor(365.242189 times a half-shifted year), then adds the offset of the month and day.
        /// For example, month 3 day 3 gives start + 2*19 + 3 - 1 = start + 40. Month 18 day 19 is
        /// start + 341, so month 0 day 1 is start + 342.
        /// </summary>
        internal override double GetDayNumber(Date info)
        {
            double j;
            // Month 19 is counted back from the next year's start, because the estimate uses Year
            // + 0.5 rather than Year - 0.5. Day 1 lands 19 days before that start and day 19 lands
            // on the day before it.
            if (info.Month == 19.0)
            { j = CallSupportedRepository(RestartBroadcaster() + PostSupportedRepository(365.242189 * (info.Year + 0.5))) - 20.0 + info.Day; }
            else if (info.Month == 0.0)
            { j = CallSupportedRepository(RestartBroadcaster() + PostSupportedRepository(365.242189 * (info.Year - 0.5))) + 341.0 + info.Day; }
            else
            { j = CallSupportedRepository(RestartBroadcaster() + PostSupportedRepository(365.242189 * (info.Year - 0.5))) + ((info.Month - 1.0) * 19.0) + info.Day - 1.0; }
            return j;
        }

        /// <summary>
        /// Reverses GetDayNumber: it finds the year's first day, derives the year and estimates the
        /// month from the offset. It then corrects the year-end months and computes the day
        /// relative to that month's day 1.
        /// </summary>
        internal override Date GetDateOfDayNumber(double info)
        {
            double j, k, m;
            // z is the first day of the year as found by CallSupportedRepository for this day.
            double z = CallSupportedRepository(info);
            // Rounds the years elapsed since RestartBroadcaster() (the same value GetDayNumber
            // adds) and adds one to get the year number.
            k = CreateSupportedRepository((z - RestartBroadcaster()) / 365.242189) + 1;
            // Estimates the month as if every month had 19 days; offset 40 gives floor(40/19) + 1
            // = 3.
            j = PostSupportedRepository((info - z) / 19.0) + 1.0;
            // The floor estimate gives 19 or 20 near year end, so it is overridden: days from
            // month 19's start are month 19, and earlier days from month 0's start are month 0.
            if (info >= InterruptSupportedRepository(this, new Date(k, 19.0, 1.0)))
            { j = 19.0; }
            else if (info >= InterruptSupportedRepository(this, new Date(k, 0.0, 1.0)))
            { j = 0.0; }
            // Day is the offset from the month's day 1 plus one: for offset 40, month 3 day 1 is z
            // + 38, so m = 40 + 1 - 38 = 3.
            m = (info + 1.0) - InterruptSupportedRepository(this, new Date(k, j, 1.0));
            return new Date(k, j, m);
        }

        internal override int GetDaysInMonth(int v, int versioncfg, bool comparetemplate)
        {
            // Month 0 gets 4 days in a common year and 5 in a leap year, and every other month
            // gets 19, matching the span between start + 342 and next start - 19 in GetDayNumber.
            if (versioncfg == 0) return PublishSupportedRepository(this, v) == false ? 4 : 5; else return 19;
        }

        internal override Date InterruptGenericPublisher(int year, int month)
        {
            // A month outside 1 to 20 is not a key, and the dictionary indexer throws
            // KeyNotFoundException.
            return (new Date(year, interpreterPublisher[month], 1.0));
        }

        internal override int CheckGenericPublisher(Date config)
        {
            // Casts Month to int, truncating any fraction, then maps the internal month back to 1
            // to 20.
            return (m_InfoPublisher[(int)config.Month]);
        }

        internal override Date IncludeGenericPublisher(double? i, double map, double? control, int cust2min, bool isconfig3, bool insertpol4)
        {
            Date j;
            // Returns null when the year or day is missing or the month is not positive.
            if ((i == null) || (map <= 0.0) || (control == null))
            { return (Date)null; }
            else
            {
                j = new Date((double)i, map, (double)control, cust2min, isconfig3, insertpol4);
                // When cust2min is 0 the year is mirrored to 1 - year, so 5 becomes -4;
                // UpdateGenericPublisher applies the reverse.
                if (cust2min == 0)
                {
                    j.Year *= -1;
                    j.Year += 1;
                }
                // Maps the received month to its internal number, so 20 becomes 19 and 19 becomes
                // 0.
                j.Month = interpreterPublisher[(int)j.Month];
                return j;
            }
        }

        internal override UIDate UpdateGenericPublisher(Date setup)
        {
            double k;
            k = setup.Year;
            // Years at or below zero are shown as 1 - year: -4 becomes 5 and 0 becomes 1, while
            // positive years pass through unchanged.
            if (k <= 0.0)
            {
                k--;
                k *= -1;
            }
            // The displayed month goes to the returned UIDate only; the passed-in Date keeps its
            // Month.
            double month = m_InfoPublisher[(int)setup.Month];
            return new UIDate(k, month, setup.Day, setup.Era, setup.IsLeapMonth, setup.IsLeapDay);
        }

        internal override double CallGenericPublisher(Date setup)
        {
            // Month 0 returns 18.5, which puts it between internal months 18 and 19 when these
            // values are compared.
            return (setup.Month == 0.0) ? 18.5 : setup.Month;
        }

        /// <summary>
        /// Each instance runs the same AddSupportedRepository call that the static constructor
        /// runs.
        /// </summary>
        public BahaiCalendarRules() { AddSupportedRepository(); }

        static BahaiCalendarRules()
        {
            AddSupportedRepository();

            // Defines 20 months in both common and leap years, all 20 named, with seven-day weeks
            // and epoch 673222.
            CalendarDefinition projectGE = new CalendarDefinition();
            projectGE.Abbreviation = (string)InsertSupportedRepository(23106);
            projectGE.SetEpoch(673222);
            projectGE.SetFirstMonthOfYear(1);
            projectGE.SetFirstDayOfWeek(6);
            projectGE.SetDaysInWeek(7);
            projectGE.SetMonthsInYear(20);
            (projectGE).SetMonthsInLeapYear(20);
            (projectGE).SetNamedMonthsInYear(20);
            pagePublisher = projectGE;

            Authentication.CalendarNameTables m = new Authentication.CalendarNameTables();
            // The abbreviated day names reuse the full day names, and the abbreviated month names
            // below likewise reuse the full ones.
            m.SetDayNames(new string[] { (string)InsertSupportedRepository(23114), (string)InsertSupportedRepository(23126), (string)InsertSupportedRepository(23138), (string)InsertSupportedRepository(23150), (string)InsertSupportedRepository(23162), (string)InsertSupportedRepository(23180), (string)InsertSupportedRepository(23198) });
            m.SetAbbreviatedDayNames(new string[] { (string)InsertSupportedRepository(23114), (string)InsertSupportedRepository(23126), (string)InsertSupportedRepository(23138), (string)InsertSupportedRepository(23150), (string)InsertSupportedRepository(23162), (string)InsertSupportedRepository(23180), (string)InsertSupportedRepository(23198) });
            // Month arrays have 21 entries with an empty entry at index 0, so month numbers 1 to
            // 20 index them directly.
            m.SetMonthNames(new string[] { string.Empty, (string)InsertSupportedRepository(23210), (string)InsertSupportedRepository(23198), (string)InsertSupportedRepository(23114), (string)InsertSupportedRepository(23222), (string)InsertSupportedRepository(23234), (string)InsertSupportedRepository(23244), (string)InsertSupportedRepository(23256), (string)InsertSupportedRepository(23126), (string)InsertSupportedRepository(23270), (string)InsertSupportedRepository(23286), (string)InsertSupportedRepository(23296), (string)InsertSupportedRepository(23308), (string)InsertSupportedRepository(23318), (string)InsertSupportedRepository(23330), (string)InsertSupportedRepository(23340), (string)InsertSupportedRepository(23354), (string)InsertSupportedRepository(23364), (string)InsertSupportedRepository(23378), (string)InsertSupportedRepository(23388), (string)InsertSupportedRepository(23412) });
            m.SetAbbreviatedMonthNames(new string[] { string.Empty, (string)InsertSupportedRepository(23210), (string)InsertSupportedRepository(23198), (string)InsertSupportedRepository(23114), (string)InsertSupportedRepository(23222), (string)InsertSupportedRepository(23234), (string)InsertSupportedRepository(23244), (string)InsertSupportedRepository(23256), (string)InsertSupportedRepository(23126), (string)InsertSupportedRepository(23270), (string)InsertSupportedRepository(23286), (string)InsertSupportedRepository(23296), (string)InsertSupportedRepository(23308), (string)InsertSupportedRepository(23318), (string)InsertSupportedRepository(23330), (string)InsertSupportedRepository(23340), (string)InsertSupportedRepository(23354), (string)InsertSupportedRepository(23364), (string)InsertSupportedRepository(23378), (string)InsertSupportedRepository(23388), (string)InsertSupportedRepository(23412) });
            m.SetEraNames(new string[] { (string)InsertSupportedRepository(23424), (string)InsertSupportedRepository(23436) });
            attrPublisher = m;

            m = new Authentication.CalendarNameTables();
            m.SetDayNames(new string[] { (string)InsertSupportedRepository(23444), (string)InsertSupportedRepository(23458), (string)InsertSupportedRepository(23472), (string)InsertSupportedRepository(23486), (string)InsertSupportedRepository(23500), (string)InsertSupportedRepository(23520), (string)InsertSupportedRepository(23540) });
            m.SetAbbreviatedDayNames(new string[] { (string)InsertSupportedRepository(23444), (string)InsertSupportedRepository(23458), (string)InsertSupportedRepository(23472), (string)InsertSupportedRepository(23486), (string)InsertSupportedRepository(23500), (string)InsertSupportedRepository(23520), (string)InsertSupportedRepository(23540) });
            m.SetMonthNames(new string[] { string.Empty, (string)InsertSupportedRepository(23554), (string)InsertSupportedRepository(23540), (string)InsertSupportedRepository(23444), (string)InsertSupportedRepository(23566), (string)InsertSupportedRepository(23584), (string)InsertSupportedRepository(23594), (string)InsertSupportedRepository(23610), (string)InsertSupportedRepository(23458), (string)InsertSupportedRepository(23628), (string)InsertSupportedRepository(23642), (string)InsertSupportedRepository(23658), (string)InsertSupportedRepository(23680), (string)InsertSupportedRepository(23692), (string)InsertSupportedRepository(23708), (string)InsertSupportedRepository(23720), (string)InsertSupportedRepository(23738), (string)InsertSupportedRepository(23754), (string)InsertSupportedRepository(23770), (string)InsertSupportedRepository(23782), (string)InsertSupportedRepository(23806) });
            m.SetAbbreviatedMonthNames(new string[] { string.Empty, (string)InsertSupportedRepository(23554), (string)InsertSupportedRepository(23540), (string)InsertSupportedRepository(23444), (string)InsertSupportedRepository(23566), (string)InsertSupportedRepository(23584), (string)InsertSupportedRepository(23594), (string)InsertSupportedRepository(23610), (string)InsertSupportedRepository(23458), (string)InsertSupportedRepository(23628), (string)InsertSupportedRepository(23642), (string)InsertSupportedRepository(23658), (string)InsertSupportedRepository(23680), (string)InsertSupportedRepository(23692), (string)InsertSupportedRepository(23708), (string)InsertSupportedRepository(23720), (string)InsertSupportedRepository(23738), (string)InsertSupportedRepository(23754), (string)InsertSupportedRepository(23770), (string)InsertSupportedRepository(23782), (string)InsertSupportedRepository(23806) });
            m.SetEraNames(new string[] { (string)InsertSupportedRepository(23424), (string)InsertSupportedRepository(23436) });
            _CallbackPublisher = m;

            // C# has no octal literals, so 019 is decimal nineteen; all keys and values are
            // distinct, which lets ToDictionary invert the map.
            interpreterPublisher = 
            new Dictionary<int, int>() 
            {
               {0x01, 0x1 },
               {0x02, 0x2 },
               {0x03, 0x3 },
               {0x04, 0x4 },
               {0x05, 0x5 },
               {0x06, 0x6 },
               {0x07, 0x7 },
               {0x08, 0x8 },
               {0x09, 0x9 },
               {10, 10 },
               {11, 11 },
               {0x0C, 0x0C } ,
               {13, 13 } ,
               {14, 14 },
               {15, 15 },
               {16, 16 },
               {17, 17 },
               {0x12, 0x12 },
               {019, 0x0 },
               {20, 19}
            };

            // Key selector MapAttr returns each Value and element selector ForgotAttr returns each
            // Key, swapping the pairs; this must run after interpreterPublisher is assigned.
            m_InfoPublisher = interpreterPublisher.ToDictionary(
                 new Func<KeyValuePair<int, int>, int>(ClassStubService.connectionParameter.MapAttr),
                 new Func<KeyValuePair<int, int>, int>(ClassStubService.connectionParameter.ForgotAttr));

            // Location passed to SunsetAt and UniversalFromStandardTime in InterruptParam; its
            // time zone value is stored as given.
            global::MyFamilyTree.Classes.GeoLocation aX = new global::MyFamilyTree.Classes.GeoLocation();
            aX.Latitude = 35.696111;
            aX.Longitude = 51.423056;
            aX.SetElevation(0.0);
            aX.SetTimeZone(0.14583333333333334);
            m_IdentifierPublisher = aX;
        }        
        #region supports
        /// <summary>
        /// Returns SunsetAt for moment res at location.
        /// </summary>
        internal static double DeleteSupportedRepository(double res, object location) { return Telvozo.Watchers.CalendarAstronomy.SunsetAt(res, location); }

        internal static double PatchSupportedRepository(double info, object location) { return Watchers.CalendarAstronomy.UniversalFromStandardTime(info, location); }

        internal static bool ChangeSupportedRepository()
        { return true; }

        internal static bool DefineSupportedRepository()
        { return false; }

        /// <summary>
        /// Wraps InterruptParam so the nested class and other callers can reach the sunset moment.
        /// </summary>
        internal static double StopSupportedRepository(double first) { return InterruptParam( first); }

        internal static double ConcatSupportedRepository(double param, double connection) { return Watchers.CalendarAstronomy.PriorSolarLongitudeEstimate(param, connection); }

        /// <summary>
        /// Math.Floor rounds toward negative infinity, so -1.5 becomes -2.
        /// </summary>
        internal static double PostSupportedRepository(double value) { return Math.Floor(value); }

        /// <summary>
        /// Dispatches through the base type, so a subclass's override of GetFirstDayOfYear would be
        /// used.
        /// </summary>
        internal static double CompareSupportedRepository(object target, double v) { return ((CalendarConverterBase)target).GetFirstDayOfYear(v); }

        internal static double CallSupportedRepository(double start) { return CheckParam(start); }

        /// <summary>
        /// Uses CalendarMath.Round rather than Math.Round.
        /// </summary>
        internal static double CreateSupportedRepository(double x) { return global::MyFamilyTree.Workers.CalendarMath.Round(x); }

        /// <summary>
        /// Virtual dispatch reaches this class's GetDayNumber override when target is a
        /// BahaiCalendarRules.
        /// </summary>
        internal static double InterruptSupportedRepository(object target, Date first) { return ((CalendarConverterBase)target).GetDayNumber(first); }

        internal static bool PublishSupportedRepository(object target, double asset) { return ((CalendarConverterBase)target).IsLeapYear(asset); ; }


        /// <summary>
        /// Runs ContextPublisherStub.VerifyFailureUtils; both constructors call it before doing
        /// anything else.
        /// </summary>
        internal static void AddSupportedRepository()
        { 
            ContextPublisherStub.VerifyFailureUtils();
        }
        #endregion // supports   

        /// <summary>
        /// Returns object; callers cast it to string, so any other result throws
        /// InvalidCastException at the cast.
        /// </summary>
        internal static object InsertSupportedRepository(int info_Y) { return (global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y)); }

        /// <summary>
        /// This and the setters below cast target to the expected type and set one value, so a
        /// target of the wrong type throws InvalidCastException. They do the same steps the static
        /// constructor performs directly.
        /// </summary>
        internal static void CalcSupportedRepository(object target, object value)
        {
            ((CalendarDefinition)target).Abbreviation = (string)value;
        }

        internal static void OrderSupportedRepository(object target, int max_ident)
        {
            ((CalendarDefinition)target).SetEpoch(max_ident);
        }
        internal static void CancelSupportedRepository(object target, int previousinfo)
        {
            ((CalendarDefinition)target).SetFirstMonthOfYear(previousinfo);
        }
        internal static void CloneSupportedRepository(object target, int itemID)
        {
            ((CalendarDefinition)target).SetFirstDayOfWeek(itemID);
        }
        internal static void EnableSupportedRepository(object target, int speclength)
        {
            ((CalendarDefinition)target).SetDaysInWeek(speclength);
        }
        internal static void RestartSupportedRepository(object target, int info_Ptr)
        {
            ((CalendarDefinition)target).SetMonthsInYear(info_Ptr); 
        }
        internal static void AwakeSupportedRepository(object target, int count)
        {
            ((CalendarDefinition)target).SetMonthsInLeapYear(count);
        }
        internal static void MoveSupportedRepository(object target, int previousinfo)
        {
            ((CalendarDefinition)target).SetNamedMonthsInYear(previousinfo);
        }



        /// <summary>
        /// Name-table setters; value must be a string array.
        /// </summary>
        internal static void ListSupportedRepository(object target, object value) { ((Authentication.CalendarNameTables)target).SetDayNames((string[])value); }
        internal static void DestroySupportedRepository(object target, object value) { ((Authentication.CalendarNameTables)target).SetAbbreviatedDayNames((string[])value); }
        internal static void PopSupportedRepository(object target, object value)
        {
            ((Authentication.CalendarNameTables)target).SetMonthNames((string[])value);
        }
        internal static void ExcludeSupportedRepository(object target, object value) { ((Authentication.CalendarNameTables)target).SetAbbreviatedMonthNames((string[])value); }
        internal static void CustomizeSupportedRepository(object target, object value) { ((Authentication.CalendarNameTables)target).SetEraNames((string[])value); }
        /// <summary>
        /// GeoLocation setters for latitude, longitude, elevation and time zone.
        /// </summary>
        internal static void ViewSupportedRepository(object target, double item) { ((global::MyFamilyTree.Classes.GeoLocation)target).Latitude = item; }
        internal static void InitSupportedRepository(object target, double i) { ((global::MyFamilyTree.Classes.GeoLocation)target).Longitude = i; }
        internal static void FindSupportedRepository(object target, double reference) { ((global::MyFamilyTree.Classes.GeoLocation)target).SetElevation(reference); }
        internal static void UpdateSupportedRepository(object target, double param) { ((global::MyFamilyTree.Classes.GeoLocation)target).SetTimeZone(param); }

        /// <summary>
        /// Holds one shared instance whose methods serve as delegates for the month-map inversion
        /// and the year-start predicate.
        /// </summary>
        [Serializable]
        private sealed class ClassStubService
        {
            /// <summary>
            /// Created once by the static constructor.
            /// </summary>
            public static readonly ClassStubService connectionParameter;
            /// <summary>
            /// Caches the RateAttr delegate; CheckParam fills it on first use.
            /// </summary>
            public static Func<double, bool> proxyParameter;

            #region mybridge
            /// <summary>
            /// Runs VerifyFailureUtils before creating the shared instance.
            /// </summary>
            static ClassStubService()
            {
                VisitFailureError();
                connectionParameter = new ClassStubService();
            }

            public ClassStubService()
            {
                VisitFailureError();
                GetFailureError(this);
            }

            internal static void GetFailureError(object instance)
            {
            }
            #endregion mybridge
            #region connectionParameters
            /// <summary>
            /// True when the solar longitude at the stored location's sunset on day spec is at most
            /// 2.0.
            /// </summary>
            internal bool RateAttr(double spec)
            {
                return SetupFailureError(SearchFailureError(spec)) <= 2.0;
            }

            /// <summary>
            /// Key selector for the inverse month map: each original value becomes a key.
            /// </summary>
            internal int MapAttr(KeyValuePair<int, int> info)
            {
                return info.Value;
            }
            
            /// <summary>
            /// Element selector for the inverse map: each original key becomes the value.
            /// </summary>
            internal int ForgotAttr(KeyValuePair<int, int> asset)
            {
                return asset.Key;
            }
            #endregion connectionParameters

            #region backend parameters
            internal static void VisitFailureError() { ContextPublisherStub.VerifyFailureUtils(); }

            internal static bool FlushFailureError() { return 2 > 1;  }

            internal static bool SortFailureError() { return false; }

            /// <summary>
            /// Sunset moment used by RateAttr.
            /// </summary>
            internal static double SearchFailureError(double first) { return BahaiCalendarRules.InterruptParam(first); }

            /// <summary>
            /// Solar longitude at moment i, compared against 2.0 in RateAttr.
            /// </summary>
            internal static double SetupFailureError(double i) { return Watchers.CalendarAstronomy.SolarLongitudeAt(i); }
            #endregion backend parameters
        }
    }
}

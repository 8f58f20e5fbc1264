/*
 * Converts between day numbers and dates of a twelve-month solar calendar, and supplies its
 * definition and its month, day and era name tables. Each year's first day is found by a search:
 * GetDayNumber floors a probe inside the year, AwakeSupportedList takes an estimate from
 * CloneSupportedList, and the search keeps the day whose midday value at fieldBridge passes
 * MoveIdentifier's test. GetDateOfDayNumber runs the same search for the day being converted,
 * rounds to a year count and splits the day of year into months. Month lengths and leap years are
 * gaps between first-of-month day numbers, so all conversions stay consistent with GetDayNumber.
 * The static constructor builds the shared definition, two name-table sets and the location, and
 * EnableGenericPublisher may swap the current tables for names read from a culture that offers
 * PersianCalendar.
 */
using MyFamilyTree.Workers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTree;
using Telvozo.Authentication;
using MyFamilyTree.Messages;
using MyFamilyTree.Classes;

namespace Telvozo.Shared
{
    /// <summary>
    /// All state is static, so every instance shares one definition, one set of tables and one
    /// location. A change of the current tables made by EnableGenericPublisher is seen by all
    /// instances.
    /// </summary>
    class AstronomicalSolarHijriCalendarRules : CalendarConverterBase
    {
        /// <summary>
        /// Holds the CalendarDefinition built in the static constructor; GetCalendarDefinition
        /// casts it back.
        /// </summary>
        static readonly object taskParam;

        internal override CalendarDefinition GetCalendarDefinition() { return (CalendarDefinition)taskParam; }

        /// <summary>
        /// Default name tables. EnableGenericPublisher always takes its era names from here, and
        /// takes all its arrays when the culture offers no PersianCalendar.
        /// </summary>
        static object _RepositoryParam;

        #region NEW CALENDAR

        /// <summary>
        /// Second table set, laid out like the defaults and given the same era names. It is
        /// returned by RemoveGenericPublisher and is assigned only in the static constructor.
        /// </summary>
        static readonly object m_ObjectParam;

        /// <summary>
        /// Current tables returned by FillGenericPublisher. EnableGenericPublisher replaces this
        /// with a new table object whenever it gets past its early returns.
        /// </summary>
        static object _ProcParam;

        /// <summary>
        /// Location used by UpdateBroadcaster for every midday computation, and so for every
        /// year-start search.
        /// </summary>
        static readonly object fieldBridge;

        /// <summary>
        /// Returns whichever tables EnableGenericPublisher last installed, or the defaults if it
        /// never got past its early returns.
        /// </summary>
        internal override CalendarNameTables FillGenericPublisher() { return (CalendarNameTables)_ProcParam; }
        internal override CalendarNameTables RemoveGenericPublisher() { return (CalendarNameTables)m_ObjectParam; }

        /// <summary>
        /// Turns day v into the universal time of midday at fieldBridge. MiddayAt gives the local
        /// midday and UniversalFromStandardTime converts it, so the location's settings decide
        /// which day passes MoveIdentifier's test.
        /// </summary>
        static double UpdateBroadcaster(double v)
        {
            return OrderSupportedList(CalcSupportedList(v, fieldBridge), fieldBridge);
        }

        /// <summary>
        /// GetDayNumber passes a floored probe inside the wanted year, and GetDateOfDayNumber
        /// passes the day being converted. Because both go through the same search, a date and its
        /// day number always agree on where the year starts.
        /// </summary>
        static double CallBroadcaster(double res)
        {
            // The floor of the starting day is taken, and CloneSupportedList with 0 and
            // UpdateBroadcaster(res) gives a day offset. From one before that, CalendarMath.Min
            // searches for the day meeting MoveIdentifier's test. The delegate is cached on first
            // use.
            return CalendarMath.Min(EnableSupportedList(CloneSupportedList(0, CancelSupportedList(res))) - 1, TokenParamWorker.utilsImporter ?? (TokenParamWorker.utilsImporter = TokenParamWorker._MethodImporter.MoveIdentifier));
        }

        /// <summary>
        /// A year is leap when the gap from its first day to the next year's first day is 366. For
        /// example, year 1402 is checked by measuring from 1402/1/1 to 1403/1/1.
        /// </summary>
        internal override bool IsLeapYear(double config)
        { return this.SetBroadcaster(new Date(config, 1, 1), new Date(config + 1, 1, 1)) == 366; }

        /// <summary>
        /// Every year gets its count from PublishBroadcaster, and the definition sets 12 months for
        /// both common and leap years.
        /// </summary>
        internal override int GetMonthsInYear(int no_info)
        { return this.PublishBroadcaster(); }

        internal override int GetDaysInMonth(int year, int month, bool istemp)
        {
            int
              next_year = year,
              next_month = month + 1;

            // For the last month, the gap runs to month 1 of the next year. With months 1–6 at 31
            // days and 7–11 at 30 days (336 days in all), month 12 receives the remaining 29 or 30
            // days of a 365- or 366-day year.
            if (!(month < RestartSupportedList(this, year)))
            {
                next_month = 1;
                next_year++;
            }

            // Month length is measured as the gap between two first-of-month day numbers, so it
            // always agrees with GetDayNumber.
            return (int)SetBroadcaster(new Date(year, month, 1), new Date(next_year, next_month, 1));
        }

        internal override double GetDayNumber(Date last)
        {
            double year_days, y = last.Year;

            // Year 1 gives y = 0 mean years, so year 1 starts at the epoch search; years at or
            // below zero are used unshifted, for example -1 gives y = -1.
            if (0 < last.Year)
            {
                y = last.Year - 1;
            }

            // Months 1 to 7 start after whole 31-day months. Later months start after six 31-day
            // months and then 30-day months. For example, month 7 begins at offset 186 and month 8
            // at 30*7+6 = 216, so month 7 holds 30 days.
            if (last.Month <= 7)
            {
                year_days = 31 * (last.Month - 1);
            }
            else
            {
                year_days = 30 * (last.Month - 1) + 6;
            }

            // The probe is floored and then handed to the year-start search. The 180-day offset
            // keeps it clear of the year boundary, so the search settles on one year's start. The
            // -1 plus last.Day makes month 1, day 1 land exactly on that first day.
            return AwakeSupportedList(EnableSupportedList(RestartBroadcaster() + 180 + 365.242189 * y)) - 1 + year_days + last.Day;
        }

        internal override Date GetDateOfDayNumber(double v)
        {
            // AwakeSupportedList(v) is the start of the year holding v. Dividing its distance from
            // RestartBroadcaster() by the 365.242189-day mean year and rounding with +0.5 gives
            // the count of whole years elapsed. Rounding absorbs the drift between real and mean
            // year starts, and the +1 turns the count into a year number.
            double final_year = EnableSupportedList((AwakeSupportedList(v) - RestartBroadcaster()) / 365.242189 + 0.5) + 1;
            double yy = final_year - 1;

            // This is the inverse of the year shift in GetDayNumber. Results at or
            // below zero drop one, so there is no year zero.
            if (0 < final_year)
            {
                yy = final_year;
            }

            // Gives the 1-based day of the year, so v equal to the year's first day gives 1.
            double cal_month_day = 1 + v - MoveSupportedList(this, new Date(yy, 1, 1));
            double month;

            // Day 186 is the last day of month 6 (6 × 31), the end of the 31-day months.
            if (cal_month_day <= 186)
            {
                // 0.032258064516129031 is 1/31, so day 32 gives ceil(1.03) = 2 and day 186 gives
                // ceil(6) = 6.
                month = ListSupportedList(0.032258064516129031 * cal_month_day);
            }
            else
            {
                // 0.033333333333333333 is 1/30, applied after removing the 6 extra days of the
                // 31-day months. Day 187 gives ceil(181/30) = 7, day 216 gives ceil(7) = 7 and day
                // 217 gives 8, matching the offsets in GetDayNumber.
                month = ListSupportedList(0.033333333333333333 * (cal_month_day - 6));
            }

            // The day of the month is found by subtracting the day number of the month's first
            // day. This relies on GetDayNumber being the exact inverse for day 1.
            double month_day = v - MoveSupportedList(this, new Date(yy, month, 1)) + 1;

            return new Date(yy, month, month_day);
        }

        internal override void EnableGenericPublisher(CultureInfo reference)
        {
            // A null culture leaves the current tables as they are.
            if (reference == null)
            {
                return;
            }

            CultureInfo current = CustomizeBroadcaster();
            // Nothing changes when the new culture has the same Name as the one
            // CustomizeBroadcaster reports. A null current culture compares as a null name, which
            // a CultureInfo's Name never equals.
            if (PopSupportedList(DestroySupportedList(reference), current == null ? null : DestroySupportedList(current)))
            {
                return;
            }

            VerifyBroadcaster(reference);

            // Culture-supplied names are used only when the culture lists a PersianCalendar among
            // its optional calendars. The test delegate is created once and cached in
            // TokenParamWorker.
            if (((IEnumerable<System.Globalization.Calendar>)ExcludeSupportedList(reference)).FirstOrDefault(TokenParamWorker.m_QueueImporter ?? (TokenParamWorker.m_QueueImporter = TokenParamWorker._MethodImporter.PrepareIdentifier)) != null)
            {
                // Month arrays get ManageBroadcaster()+1 slots so that month numbers index them
                // from 1. Day arrays get DefineBroadcaster() slots, though both are replaced
                // further down. Era names always come from the defaults.
                CalendarNameTables t = new CalendarNameTables();
                CustomizeSupportedList(t, new string[ManageBroadcaster() + 1]);
                ViewSupportedList(t, new string[ManageBroadcaster() + 1]);
                InitSupportedList(t, new string[DefineBroadcaster()]);
                FindSupportedList(t, new string[DefineBroadcaster()]);
                ValidateSupportedList(t, UpdateSupportedList(_RepositoryParam));
                // The copies below write into the arrays read back from _ProcParam, so the new
                // table must be installed first.
                _ProcParam = t;

                // The calendar is set on a new CultureInfo built from the name, leaving the passed
                // culture's format untouched. The DateTimeFormatInfo.Calendar setter throws for a
                // calendar the culture does not support; the check above guarantees
                // PersianCalendar is one it supports.
                CultureInfo culture = new CultureInfo((string)DestroySupportedList(reference));
                ResetSupportedList(ReflectSupportedList(culture), new System.Globalization.PersianCalendar());

                // Blank names are dropped first, which removes the empty 13th entry that .NET
                // month arrays carry. ManageBroadcaster() names are then copied into slots from 1
                // onward, and slot 0 is left as allocated. If fewer names remain, List.CopyTo
                // throws ArgumentException.
                ConnectSupportedList(((IEnumerable<string>)IncludeSupportedList(ReflectSupportedList(culture))).Where(TokenParamWorker.m_StateImporter ?? (TokenParamWorker.m_StateImporter = TokenParamWorker._MethodImporter.DefineIdentifier)).ToList(), 0, QuerySupportedList(_ProcParam), 1, ManageBroadcaster());
                ConnectSupportedList(((IEnumerable<string>)TestSupportedList(ReflectSupportedList(culture))).Where(TokenParamWorker._ParamsImporter ?? (TokenParamWorker._ParamsImporter = TokenParamWorker._MethodImporter.RegisterIdentifier)).ToList(), 0, DisableSupportedList(_ProcParam), 1, ManageBroadcaster());
                // Day-name arrays are replaced outright with the culture's non-blank entries, so
                // their length follows the culture rather than DefineBroadcaster().
                InitSupportedList(_ProcParam, ((IEnumerable<string>)CollectSupportedList(ReflectSupportedList(culture))).Where(TokenParamWorker.m_ConfigurationImporter ?? (TokenParamWorker.m_ConfigurationImporter = TokenParamWorker._MethodImporter.PublishIdentifier)).ToArray());
                FindSupportedList(_ProcParam, ((IEnumerable<string>)FlushSupportedList(ReflectSupportedList(culture))).Where(TokenParamWorker._VisitorImporter ?? (TokenParamWorker._VisitorImporter = TokenParamWorker._MethodImporter.ExcludeIdentifier)).ToArray());
            }
            else
            {
                // Without a PersianCalendar option, a new table object is made that takes every
                // array from the defaults.
                var t1 = new CalendarNameTables();
                CustomizeSupportedList(t1, QuerySupportedList(_RepositoryParam));
                ViewSupportedList(t1, DisableSupportedList(_RepositoryParam));
                InitSupportedList(t1, SortSupportedList(_RepositoryParam));
                FindSupportedList(t1, VisitSupportedList(_RepositoryParam));
                ValidateSupportedList(t1, UpdateSupportedList(_RepositoryParam));
                _ProcParam = t1;
            }
        }

        public AstronomicalSolarHijriCalendarRules()
        {
            GetSupportedList();
        }

        /// <summary>
        /// Runs once, before the class is first used, and builds all shared state. Strings come
        /// from SearchSupportedList keys, and within each table set the full and abbreviated forms
        /// of days and months reuse the same keys.
        /// </summary>
        static AstronomicalSolarHijriCalendarRules()
        {
            GetSupportedList();

            // SetEpoch receives 226896. The definition also sets month 1 as the first month of the
            // year, day index 6 as the first day of the 7-day week, and 12 months for common
            // years, leap years and named months.
            var e = new CalendarDefinition();
            SetupSupportedList(e, SearchSupportedList(48688));
            ComputeSupportedList(e, 226896);
            PushSupportedList(e, 1);
            RunSupportedList(e, 6);
            FillSupportedList(e, 7);
            PrintSupportedList(e, 12);
            SelectSupportedList(e, 12);
            LogoutSupportedList(e, 12);
            taskParam = e;

            var t = new CalendarNameTables();
            // Seven day names.
            FindSupportedList(t, new string[]
            {
                (string)SearchSupportedList(48696),
                (string)SearchSupportedList(48714),
                (string)SearchSupportedList(48730),
                (string)SearchSupportedList(48748),
                (string)SearchSupportedList(48768),
                (string)SearchSupportedList(48788),
                (string)SearchSupportedList(48800)
            });

            InitSupportedList(t, new string[]
            {
                (string)SearchSupportedList(48696),
                (string)SearchSupportedList(48714),
                (string)SearchSupportedList(48730),
                (string)SearchSupportedList(48748),
                (string)SearchSupportedList(48768),
                (string)SearchSupportedList(48788),
                (string)SearchSupportedList(48800)
            });

            // Thirteen month slots with an empty first entry, so index n holds month n.
            ViewSupportedList(t, new string[]
            {
                string.Empty,
                (string)SearchSupportedList(48812),
                (string)SearchSupportedList(48830),
                (string)SearchSupportedList(48850),
                (string)SearchSupportedList(48864),
                (string)SearchSupportedList(48874),
                (string)SearchSupportedList(48888),
                (string)SearchSupportedList(48904),
                (string)SearchSupportedList(48914),
                (string)SearchSupportedList(48926),
                (string)SearchSupportedList(48936),
                (string)SearchSupportedList(48944),
                (string)SearchSupportedList(48956)
            });

            CustomizeSupportedList(t, new string[]
            {
                string.Empty,
                (string)SearchSupportedList(48812),
                (string)SearchSupportedList(48830),
                (string)SearchSupportedList(48850),
                (string)SearchSupportedList(48864),
                (string)SearchSupportedList(48874),
                (string)SearchSupportedList(48888),
                (string)SearchSupportedList(48904),
                (string)SearchSupportedList(48914),
                (string)SearchSupportedList(48926),
                (string)SearchSupportedList(48936),
                (string)SearchSupportedList(48944),
                (string)SearchSupportedList(48956)
            });

            // Two era names; t2 receives the same two keys.
            ValidateSupportedList(t, new string[]
            {
                (string)SearchSupportedList(48970),
                (string)SearchSupportedList(48978)
            });

            _RepositoryParam = t;

            // Second table set with the same layout as the first but its own keys for days and
            // months.
            var t2 = new CalendarNameTables();
            FindSupportedList(t2, new string[]
            {
                (string)SearchSupportedList(48986),
                (string)SearchSupportedList(49012),
                (string)SearchSupportedList(49036),
                (string)SearchSupportedList(49060),
                (string)SearchSupportedList(49088),
                (string)SearchSupportedList(49116),
                (string)SearchSupportedList(49132)
            });

            InitSupportedList(t2, new string[]
            {
                (string)SearchSupportedList(48986),
                (string)SearchSupportedList(49012),
                (string)SearchSupportedList(49036),
                (string)SearchSupportedList(49060),
                (string)SearchSupportedList(49088),
                (string)SearchSupportedList(49116),
                (string)SearchSupportedList(49132)
            });

            ViewSupportedList(t2, new string[]
            {
                string.Empty,
                (string)SearchSupportedList(49150),
                (string)SearchSupportedList(49172),
                (string)SearchSupportedList(49198),
                (string)SearchSupportedList(49216),
                (string)SearchSupportedList(49226),
                (string)SearchSupportedList(49242),
                (string)SearchSupportedList(49264),
                (string)SearchSupportedList(49276),
                (string)SearchSupportedList(49288),
                (string)SearchSupportedList(49300),
                (string)SearchSupportedList(49310),
                (string)SearchSupportedList(49326)
            });

            CustomizeSupportedList(t2, new string[]
            {
                string.Empty,
                (string)SearchSupportedList(49150),
                (string)SearchSupportedList(49172),
                (string)SearchSupportedList(49198),
                (string)SearchSupportedList(49216),
                (string)SearchSupportedList(49226),
                (string)SearchSupportedList(49242),
                (string)SearchSupportedList(49264),
                (string)SearchSupportedList(49276),
                (string)SearchSupportedList(49288),
                (string)SearchSupportedList(49300),
                (string)SearchSupportedList(49310),
                (string)SearchSupportedList(49326)
            });

            ValidateSupportedList(t2, new string[]
            {
                (string)SearchSupportedList(48970),
                (string)SearchSupportedList(48978)
            });

            m_ObjectParam = t2;

            // FillGenericPublisher returns the defaults until EnableGenericPublisher installs
            // other tables.
            _ProcParam = _RepositoryParam;

            // Latitude 35.68, longitude 51.42, elevation 1100 and the value given to SetTimeZone.
            // Changing any of these moves the computed midday and can shift the day on which a
            // year starts.
            var location = new GeoLocation();
            SetSupportedList(location, 35.68);
            StartSupportedList(location, 51.42);
            ResolveSupportedList(location, 1100);
            NewSupportedList(location, 0.14583333333333334);
            fieldBridge = location;
        }

        #endregion

        internal static double CalcSupportedList(double task, object location)
        {
            return Telvozo.Watchers.CalendarAstronomy.MiddayAt(task, location);
        }

        internal static double OrderSupportedList(double info, object location)
        {
            return Telvozo.Watchers.CalendarAstronomy.UniversalFromStandardTime(info, location);
        }

        internal static double CancelSupportedList(double v)
        {
            return UpdateBroadcaster(v);
        }

        /// <summary>
        /// CallBroadcaster passes 0 as the first argument and a midday time as the second.
        /// </summary>
        internal static double CloneSupportedList(double param, double connection)
        {
            return Telvozo.Watchers.CalendarAstronomy.PriorSolarLongitudeEstimate(param, connection);
        }

        internal static double EnableSupportedList(double value)
        {
            return Math.Floor(value);
        }

        /// <summary>
        /// Calls the virtual GetMonthsInYear, so an override of it would take effect here.
        /// </summary>
        internal static int RestartSupportedList(object calendar, int key_length)
        {
            return ((CalendarConverterBase)calendar).GetMonthsInYear(key_length);
        }

        internal static double AwakeSupportedList(double res)
        {
            return CallBroadcaster(res);
        }

        /// <summary>
        /// GetDateOfDayNumber relies on this to anchor both the start of the year and the start of
        /// the month.
        /// </summary>
        internal static double MoveSupportedList(object calendar, Date first)
        {
            return ((CalendarConverterBase)calendar).GetDayNumber(first);
        }

        internal static double ListSupportedList(double value)
        {
            return Math.Ceiling(value);
        }

        internal static object DestroySupportedList(object culture)
        {
            return ((CultureInfo)culture).Name;
        }

        /// <summary>
        /// Compares as strings with ==, which is ordinal, and two nulls compare equal.
        /// </summary>
        internal static bool PopSupportedList(object first, object second)
        {
            return (string)first == (string)second;
        }

        internal static object ExcludeSupportedList(object culture)
        {
            return ((CultureInfo)culture).OptionalCalendars;
        }

        internal static void CustomizeSupportedList(object publisher, object names)
        {
            ((CalendarNameTables)publisher).SetAbbreviatedMonthNames((string[])names);
        }

        internal static void ViewSupportedList(object publisher, object names)
        {
            ((CalendarNameTables)publisher).SetMonthNames((string[])names);
        }

        internal static void InitSupportedList(object publisher, object names)
        {
            ((CalendarNameTables)publisher).SetAbbreviatedDayNames((string[])names);
        }

        internal static void FindSupportedList(object publisher, object names)
        {
            ((CalendarNameTables)publisher).SetDayNames((string[])names);
        }

        internal static object UpdateSupportedList(object publisher)
        {
            return ((CalendarNameTables)publisher).GetEraNames();
        }

        internal static void ValidateSupportedList(object publisher, object names)
        {
            ((CalendarNameTables)publisher).SetEraNames((string[])names);
        }

        internal static object ReflectSupportedList(object culture)
        {
            return ((CultureInfo)culture).DateTimeFormat;
        }

        internal static void ResetSupportedList(object format, object calendar)
        {
            ((DateTimeFormatInfo)format).Calendar = (System.Globalization.Calendar)calendar;
        }

        internal static object IncludeSupportedList(object format)
        {
            return ((DateTimeFormatInfo)format).AbbreviatedMonthNames;
        }

        internal static object QuerySupportedList(object publisher)
        {
            return ((CalendarNameTables)publisher).GetAbbreviatedMonthNames();
        }

        /// <summary>
        /// Copies count items, starting at list position index, into array from arrayIndex. It
        /// throws if the list holds too few items or the array is too small.
        /// </summary>
        internal static void ConnectSupportedList(object list, int index, object array, int arrayIndex, int count)
        {
            ((List<string>)list).CopyTo(index, (string[])array, arrayIndex, count);
        }

        internal static object TestSupportedList(object format)
        {
            return ((DateTimeFormatInfo)format).MonthNames;
        }

        internal static object DisableSupportedList(object publisher)
        {
            return ((CalendarNameTables)publisher).GetMonthNames();
        }

        internal static object CollectSupportedList(object format)
        {
            return ((DateTimeFormatInfo)format).AbbreviatedDayNames;
        }

        internal static object FlushSupportedList(object format)
        {
            return ((DateTimeFormatInfo)format).DayNames;
        }

        internal static object SortSupportedList(object publisher)
        {
            return ((CalendarNameTables)publisher).GetAbbreviatedDayNames();
        }

        internal static object VisitSupportedList(object publisher)
        {
            return ((CalendarNameTables)publisher).GetDayNames();
        }

        /// <summary>
        /// Called first in both the static and the instance constructor.
        /// </summary>
        internal static void GetSupportedList()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// Returns the object stored under the given key; every caller here casts the result to
        /// string.
        /// </summary>
        internal static object SearchSupportedList(int info_Y)
        {
            return CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        internal static void SetupSupportedList(object message, object abbreviation)
        {
            ((CalendarDefinition)message).Abbreviation = (string)abbreviation;
        }

        internal static void ComputeSupportedList(object message, int max_ident)
        {
            ((CalendarDefinition)message).SetEpoch(max_ident);
        }

        internal static void PushSupportedList(object message, int previousinfo)
        {
            ((CalendarDefinition)message).SetFirstMonthOfYear(previousinfo);
        }

        internal static void RunSupportedList(object message, int itemID)
        {
            ((CalendarDefinition)message).SetFirstDayOfWeek(itemID);
        }

        internal static void FillSupportedList(object message, int speclength)
        {
            ((CalendarDefinition)message).SetDaysInWeek(speclength);
        }

        internal static void PrintSupportedList(object message, int info_Ptr)
        {
            ((CalendarDefinition)message).SetMonthsInYear(info_Ptr);
        }

        internal static void SelectSupportedList(object message, int counter)
        {
            ((CalendarDefinition)message).SetMonthsInLeapYear(counter);
        }

        internal static void LogoutSupportedList(object message, int previousinfo)
        {
            ((CalendarDefinition)message).SetNamedMonthsInYear(previousinfo);
        }

        internal static void SetSupportedList(object location, double item)
        {
            ((GeoLocation)location).Latitude = item;
        }

        internal static void StartSupportedList(object location, double item)
        {
            ((GeoLocation)location).Longitude = item;
        }

        internal static void ResolveSupportedList(object location, double reference)
        {
            ((GeoLocation)location).SetElevation(reference);
        }

        internal static void NewSupportedList(object location, double param)
        {
            ((GeoLocation)location).SetTimeZone(param);
        }

        /// <summary>
        /// Holds one shared instance and the delegates to its predicate methods. Each use site
        /// assigns a delegate through ?? on first use and reuses it afterwards.
        /// </summary>
        [Serializable]
        private sealed class TokenParamWorker
        {
            static TokenParamWorker()
            {
                TokenParamWorker.LoginFailureBridge();
                // Created after LoginFailureBridge, so the cached delegates all bind to this
                // single instance.
                _MethodImporter = new AstronomicalSolarHijriCalendarRules.TokenParamWorker();
            }

            public TokenParamWorker()
            {
                TokenParamWorker.LoginFailureBridge();
            }

            /// <summary>
            /// Used by CallBroadcaster's search through the cached delegate utilsImporter.
            /// </summary>
            internal bool MoveIdentifier(double value)
            {
                // A day counts as a candidate year start when the value from UpdateBroadcaster,
                // passed through CalendarAstronomy.SolarLongitudeAt, is no more than 2.
                return TokenParamWorker.RateFailureBridge(TokenParamWorker.CheckFailureBridge(value)) <= 2;
            }

            public static readonly AstronomicalSolarHijriCalendarRules.TokenParamWorker _MethodImporter;
            public static Func<double, bool> utilsImporter;

            /// <summary>
            /// A type test, so a subclass of PersianCalendar also passes.
            /// </summary>
            internal bool PrepareIdentifier(System.Globalization.Calendar last)
            {
                return last is System.Globalization.PersianCalendar;
            }

            /// <summary>
            /// Keeps non-blank names; the four string predicates behave identically and each has
            /// its own cached delegate.
            /// </summary>
            internal bool DefineIdentifier(string key)
            {
                return !TokenParamWorker.InstantiateFailureBridge(key);
            }

            internal bool RegisterIdentifier(string instance)
            {
                return !TokenParamWorker.InstantiateFailureBridge(instance);
            }

            internal bool PublishIdentifier(string ident)
            {
                return !TokenParamWorker.InstantiateFailureBridge(ident);
            }

            internal bool ExcludeIdentifier(string task)
            {
                return !TokenParamWorker.InstantiateFailureBridge(task);
            }

            public static Func<System.Globalization.Calendar, bool> m_QueueImporter;
            public static Func<string, bool> m_StateImporter;
            public static Func<string, bool> _ParamsImporter;
            public static Func<string, bool> m_ConfigurationImporter;
            public static Func<string, bool> _VisitorImporter;

            internal static void LoginFailureBridge()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            internal static double CheckFailureBridge(double v)
            {
                return AstronomicalSolarHijriCalendarRules.UpdateBroadcaster(v);
            }

            internal static double RateFailureBridge(double i)
            {
                return Telvozo.Watchers.CalendarAstronomy.SolarLongitudeAt(i);
            }

            /// <summary>
            /// The argument is cast to string before the test, so null counts as blank and a
            /// non-string object throws InvalidCastException.
            /// </summary>
            internal static bool InstantiateFailureBridge(object text)
            {
                return string.IsNullOrWhiteSpace((string)text);
            }
        }
    }
}

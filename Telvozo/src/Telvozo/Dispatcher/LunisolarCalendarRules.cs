/*
 * Converts between a lunisolar calendar and day numbers by anchoring each lunar year on the
 * Gregorian date of its first day, and uses a shared Gregorian converter for the solar arithmetic.
 * Subclasses supply per-year values through LoginGenericPublisher. This class reads field 0 as the
 * leap-month number, fields 1 and 2 as the Gregorian month and day the year starts, and field 3 as
 * a month-length bit mask. Months appear both as displayed numbers with a leap flag and as ordinal
 * positions within the year: LogoutBridge and CheckGenericPublisher map to ordinals, while
 * GetDateOfDayNumber and InterruptGenericPublisher map back. Two threshold dictionaries give era
 * year offsets and era numbers, and two string arrays name positions of a 60-year cycle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using Telvozo.Watchers;

namespace Telvozo.Dispatcher
{
    /// <summary>
    /// The virtual getters return the private fields unchanged, so every lookup below sees whatever
    /// a subclass override returns.
    /// </summary>
    internal abstract class LunisolarCalendarRules : CalendarConverterBase
    {
        /// <summary>
        /// Static, so all instances share this one Gregorian converter behind DeleteBridge,
        /// FindBridge and CompareBridge.
        /// </summary>
        private static object dispatcherCode = new global::MyFamilyTree.Classes.GregorianCalendarConverter();

        /// <summary>
        /// Enumeration order matters here. StartGenericPublisher and ConcatGenericPublisher index
        /// by position, and the threshold lookups take the last key at or below a value, which is
        /// the greatest such key only when keys enumerate in ascending order.
        /// </summary>
        private Dictionary<double, int> _ProccesorCode;
        /// <summary>
        /// Looked up by a key taken from _ProccesorCode, so it must hold each such key or the
        /// indexer throws KeyNotFoundException.
        /// </summary>
        private Dictionary<double, int> _RecordCode;
        /// <summary>
        /// Indexed 0 to 9 by InsertBridge results in ListBridge.
        /// </summary>
        private string[] _TemplateCode;
        /// <summary>
        /// Indexed 0 to 11 by TestBridge results in ListBridge.
        /// </summary>
        private string[] _ObserverCode;

        internal abstract int StopGenericPublisher();

        internal abstract int ResetGenericPublisher();

        internal abstract string SelectGenericPublisher();

        internal abstract int LoginGenericPublisher(int paramPosition, int col_low);

        internal virtual Dictionary<double, int> CreateGenericPublisher()
        {
            return _ProccesorCode;
        }

        private void CreateBridge(Dictionary<double, int> value)
        {
            _ProccesorCode = value;
        }

        internal virtual Dictionary<double, int> DestroyGenericPublisher()
        {
            return _RecordCode;
        }

        private void DestroyBridge(Dictionary<double, int> value)
        {
            _RecordCode = value;
        }

        internal virtual string[] ViewGenericPublisher()
        {
            return _TemplateCode;
        }

        private void ViewBridge(string[] value)
        {
            _TemplateCode = value;
        }

        internal virtual string[] AssetGenericPublisher()
        {
            return _ObserverCode;
        }

        private void AssetBridge(string[] value)
        {
            _ObserverCode = value;
        }

        internal override bool PushGenericPublisher()
        {
            return true;
        }

        internal virtual int ChangeGenericPublisher(double res)
        {
            // Finds the last threshold at or below res in the first dictionary and returns the
            // second dictionary's value for that same key. With thresholds 100 and 500, res 300
            // picks 100. With no threshold at or below res, LastOrDefault yields key 0 and that
            // key is looked up.
            return DestroyGenericPublisher()[CreateGenericPublisher().LastOrDefault(i => res >= i.Key).Key];
        }


        internal virtual int StartGenericPublisher(double last)
        {
            // Truncates last to int and returns the value at that position in enumeration order; a
            // position outside the entries throws IndexOutOfRangeException.
            return CreateGenericPublisher().ToArray()[(int)last].Value;
        }


        internal virtual double QueryGenericPublisher(double first)
        {
            // Value of the last threshold at or below first, or 0 when there is none.
            return CreateGenericPublisher().Where(i => first >= i.Key).LastOrDefault().Value;
        }

        internal virtual double ConcatGenericPublisher(Date key)
        {
            // The era is used as a position, so era n reads the n-th entry: the year offset that
            // IncludeGenericPublisher subtracts and UpdateGenericPublisher adds back.
            return CreateGenericPublisher().ToArray()[key.Era].Value;
        }

        internal virtual int InvokeGenericPublisher(Date ident)
        {
            // Place of the year in a 60-year cycle; the int cast drops any fraction.
            return (int)CloneSupportedConfig(ident.Year, 60d);
        }

        internal int InsertBridge(int itemend)
        {
            return (int)CloneSupportedConfig(itemend, 10d);
        }

        internal int TestBridge(int def_start)
        {
            return (int)CloneSupportedConfig(def_start, 12d);
        }



        internal string ListBridge(double config, int ordcounter)
        {
            // The era number also picks the year offset, by position.
            int offset = EnableSupportedConfig(this, ordcounter);
            double customer = config;

            // Era 0 counts backward: year 1 becomes 0 and year 2 becomes -1, the same rule
            // IncludeGenericPublisher applies.
            if (ordcounter == 0)
            {
                customer *= -1;
                customer++;
            }
            customer -= offset;
            // cycle is the shifted year's place in the 60-cycle, and its remainders mod 10 and mod
            // 12 pick the two names. For example, cycle 23 gives entries 3 and 11.
            int cycle = (int)CloneSupportedConfig(customer + 2637d, 60d);
            var delt = InsertBridge(cycle); var repo = TestBridge(cycle);
            // The format string returned for 27000 receives the two names as its two arguments.
            return (string)ListSupportedConfig(RestartSupportedConfig(27000), ((object[])AwakeSupportedConfig(this))[delt], ((object[])MoveSupportedConfig(this))[repo]);
        }

        internal virtual string ValidateGenericPublisher(int no_i, int max_token)
        {
            // Formats the absolute value of no_i into the string returned for 25482; max_token is
            // not read.
            return (string)PopSupportedConfig(RestartSupportedConfig(25482), DestroySupportedConfig(no_i));
        }



        internal override int GetDaysInMonth(int instancelength, int indexOf_pol, bool isserv)
        {
            // indexOf_pol is the ordinal month including any leap month: month 1 tests 4096, month
            // 3 tests 1024 and month 13 tests 1. isserv is not read.
            short index = 4096;
            index >>= indexOf_pol - 1;
            if ((ExcludeSupportedConfig(this, instancelength, 3) & index) != 0)
            {
                return 30;
            }
            return 29;
        }

        internal override int GetMonthsInYear(int i_high)
        {
            // Any nonzero leap-month number means the year has an inserted month.
            return ExcludeSupportedConfig(this, i_high, 0) != 0 ? 13 : 12;
        }

        private static bool DeleteBridge(int init_end)
        {
            return CustomizeSupportedConfig(dispatcherCode, init_end);
        }

        private static Date FindBridge(double config)
        {
            return ViewSupportedConfig(dispatcherCode, config);
        }

        private static double CompareBridge(double config, double col, double control)
        {
            return InitSupportedConfig(dispatcherCode, new Date(config, col, control, null, null, null));
        }


        /// <summary>
        /// Days before each month in a common year (_IteratorCode) and in a leap year
        /// (_ExpressionCode): index m-1 gives the days before month m. Both are held as object and
        /// cast back to int[] at each use.
        /// </summary>
        private static readonly object _IteratorCode = new int[] { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };
        private static readonly object _ExpressionCode = new int[] { 0, 31, 60, 91, 121, 152, 182, 213, 244, 274, 305, 335 };

        internal override double GetDayNumber(Date task)
        {
            int year = (int)task.Year;
            // Ordinal month: in a year with a leap month, the leap month and every month after it
            // shift up by one before the preceding months are summed.
            int monthCount = LogoutBridge(year, task);
            // days ends as the zero-based offset of the date from the lunar new year.
            int days = (int)task.Day - 1;
            for (int month = 1; month < monthCount; month++)
            {
                days += FindSupportedConfig(this, year, month, false);
            }

            // The lunar new year falls on Gregorian startMonth/startDay of the Gregorian year with
            // the same number, and its day of year is the anchor.
            int startMonth = ExcludeSupportedConfig(this, year, 1);
            int startDay = ExcludeSupportedConfig(this, year, 2);
            bool leapYear = UpdateSupportedConfig(year);
            int[] cumulative = (int[])(leapYear ? _ExpressionCode : _IteratorCode);
            int yearLength = leapYear ? 366 : 365;

            // Example: a new year on Feb 10 of a common year with days 0 gives 10 + 31 = 41, which
            // maps back to Feb 10.
            int dayOfYear = startDay;
            if (startMonth > 1)
            {
                dayOfYear += cumulative[startMonth - 1];
            }
            dayOfYear += days;

            int resultYear;
            // Late lunar dates can pass the end of the Gregorian year, and the excess becomes a
            // day of the next year.
            if (dayOfYear > yearLength)
            {
                resultYear = year + 1;
                dayOfYear -= yearLength;
            }
            else
            {
                resultYear = year;
            }

            int resultMonth = 1;
            // Stops at the first month whose cumulative count reaches dayOfYear, capped at 12. Day
            // 40 of a common year stops at index 2 (59), giving month 2, day 40 - 31 = 9.
            while (resultMonth < 12 && cumulative[resultMonth] < dayOfYear)
            {
                resultMonth++;
            }

            return ValidateSupportedConfig(resultYear, resultMonth, dayOfYear - cumulative[resultMonth - 1]);
        }

        internal override Date GetDateOfDayNumber(double ident)
        {
            // Gregorian date of the day number; count below becomes its 1-based day of year.
            Date date = ReflectSupportedConfig(ident);
            int day = (int)date.Day;
            int month = (int)date.Month;
            int solarYear = (int)date.Year;
            bool leapYear = UpdateSupportedConfig(solarYear);
            int yearLength = leapYear ? 366 : 365;
            int count = (leapYear ? ((int[])_ExpressionCode)[month - 1] : ((int[])_IteratorCode)[month - 1]) + day;
            int year = solarYear;
            int startMonth;
            int startDay;

            // The year one past ResetGenericPublisher's value is treated as the tail of the
            // previous lunar year, without comparing against a new-year date.
            if (year == ResetSupportedConfig(this) + 1)
            {
                year--;
                count += yearLength;
                startMonth = ExcludeSupportedConfig(this, year, 1);
                startDay = ExcludeSupportedConfig(this, year, 2);
            }
            else
            {
                startMonth = ExcludeSupportedConfig(this, year, 1);
                startDay = ExcludeSupportedConfig(this, year, 2);
                // A date before this year's lunar new year belongs to the previous lunar year, so
                // the previous Gregorian year's length is added to keep count measured from that
                // year.
                if (month < startMonth || (month == startMonth && day < startDay))
                {
                    year--;
                    count += UpdateSupportedConfig(year) ? 366 : 365;
                    startMonth = ExcludeSupportedConfig(this, year, 1);
                    startDay = ExcludeSupportedConfig(this, year, 2);
                }
            }

            // Subtracting the start's day of year leaves count as a 1-based day within the lunar
            // year. New year Feb 10 and date Feb 12 of a common year give 43 - 31 - 9 = 3. The
            // common-year table is used here for any year.
            count -= ((int[])_IteratorCode)[startMonth - 1];
            count -= startDay - 1;

            // Bit 12 (4096) flags month 1 as 30 days and each lower bit the next month, with 29
            // days when the bit is clear; GetDaysInMonth reads the same layout.
            short institution = 4096;
            int carboxyl = ExcludeSupportedConfig(this, year, 3);
            int meter = (carboxyl & institution) != 0 ? 30 : 29;
            int lunarMonth = 1;
            // Consumes each month's length from the first month until count fits, leaving
            // lunarMonth as the ordinal month and count as the day.
            while (count > meter)
            {
                count -= meter;
                lunarMonth++;
                institution >>= 1;
                meter = (carboxyl & institution) != 0 ? 30 : 29;
            }

            // Turns the ordinal back into a displayed month: with leap month 4, ordinal 5 becomes
            // month 4 flagged leap and ordinal 6 becomes month 5.
            int math = ExcludeSupportedConfig(this, year, 0);
            bool leapmonth = math > 0 && lunarMonth == math + 1;
            if (math > 0 && lunarMonth > math)
            {
                lunarMonth--;
            }

            // The era comes from the day-number thresholds, not from the lunar year.
            int era = IncludeSupportedConfig(this, ident);
            return new Date(year, lunarMonth, count, era, leapmonth, null);
        }

        internal override Date IncludeGenericPublisher(double? last, double selection, double? control, int param2amount, bool issetup3, bool extractt4)
        {
            // A missing year or day, or a month of zero or less, yields default(Date) rather than
            // an exception.
            if (!last.HasValue || !control.HasValue || selection <= 0) return default(Date);
            // Era 0 counts backward, so year y becomes 1 - y before the era offset is subtracted.
            // With offset 0, year 5 of era 0 is stored as -4.
            if (param2amount == 0) { last *= -1; last++; }
            Date date = new Date((int)last.Value, selection, (int)control.Value, param2amount, issetup3, extractt4);
            var era = ConcatGenericPublisher(date);
            date.Year -= era;
            return date;
        }

        internal override UIDate UpdateGenericPublisher(Date key)
        {
            double left = key.Year;
            // Inverts IncludeGenericPublisher for era 0. A stored year 1 - y - offset becomes y -
            // offset here, and adding the offset below restores y: stored -4 with offset 0 gives
            // 5.
            if (key.Era == 0)
            {
                left += QuerySupportedConfig(this, key);
                left--;
                left *= -1;
                left -= QuerySupportedConfig(this, key);
            }
            var iterator = new UIDate(left, key.Month, key.Day, key.Era, key.IsLeapMonth, key.IsLeapDay);
            iterator.Year += (int)QuerySupportedConfig(this, key);
            return iterator;
        }



        internal override Date InterruptGenericPublisher(int insert_IDENTAt, int second)
        {
            // second is an ordinal month: months past the leap month step down by one, and the
            // month right after it becomes the leap month. With leap month 4, ordinal 5 gives
            // month 4 leap and ordinal 6 gives month 5, each on day 1.
            int higher = ExcludeSupportedConfig(this, insert_IDENTAt, 0);
            bool leapmonth = false;
            if (higher > 0 && second > higher)
            {
                second--;
                if (higher == second)
                {
                    leapmonth = true;
                }
            }
            return new Date(insert_IDENTAt, second, 1d, null, leapmonth, null);
        }

        internal override int CheckGenericPublisher(Date setup)
        {
            // Same rule as LogoutBridge: a leap month, or any month after the year's leap month,
            // moves up one ordinal.
            return setup.IsLeapMonth || (ExcludeSupportedConfig(this, (int)setup.Year, 0) > 0 && setup.Month > ExcludeSupportedConfig(this, (int)setup.Year, 0)) ? (int)setup.Month + 1 : (int)setup.Month;
        }

        internal override string ListGenericPublisher(Date first, string cust, CalendarDateFormatter.ListOrderDispatcher res)
        {
            // For leap months, the base text fills the first placeholder of the format string from
            // SelectGenericPublisher.
            string text = base.ListGenericPublisher(first, cust, res);
            if (first.IsLeapMonth)
            {
                return (string)PopSupportedConfig(ConnectSupportedConfig(this), text);
            }
            else
            {
                return text;
            }
        }

        internal override int WriteGenericPublisher()
        {
            // Same threshold lookup as ChangeGenericPublisher, using CalendarDateHelpers.Today()
            // in place of a day number.
            return DestroyGenericPublisher()[CreateGenericPublisher().LastOrDefault(i => CalendarDateHelpers.Today() >= i.Key).Key];

        }

        internal override double CompareGenericPublisher(double v, double caller)
        {
            // v is not read; the result is the CalendarConverterBase GetFirstDayOfYear of caller.
            return TestSupportedConfig(this, caller);
        }

        protected LunisolarCalendarRules()
        {
            // Runs before the body of any derived constructor.
            DisableSupportedConfig();
        }


        /// <summary>
        /// Ordinal position of cfg's month in year setup. With leap month 4, month 5 gives 6 and
        /// month 4 flagged leap gives 5.
        /// </summary>
        private int LogoutBridge(int setup, Date cfg)
        {
            int instance = ExcludeSupportedConfig(this, setup, 0);
            int customer = (int)cfg.Month;
            if (instance > 0 && (customer > instance || cfg.IsLeapMonth))
            {
                customer++;
            }
            return customer;
        }

        internal static bool OrderSupportedConfig()
        {
            return !false;
        }

        internal static bool CancelSupportedConfig()
        {
            return false;
        }

        /// <summary>
        /// Every cycle position above (60, 10 and 12) goes through this remainder helper.
        /// </summary>
        internal static double CloneSupportedConfig(double reference, double cfg)
        {
            return CalendarMath.Modulo_Ruby(reference, cfg);
        }

        /// <summary>
        /// These static helpers cast their object argument to the named class and forward the call;
        /// an argument of another type makes the cast throw InvalidCastException.
        /// </summary>
        internal static int EnableSupportedConfig(object a, double last)
        {
            return ((LunisolarCalendarRules)a).StartGenericPublisher(last);
        }

        internal static object RestartSupportedConfig(int info_Y)
        {
            // ListBridge and ValidateGenericPublisher cast whatever
            // CustomerCustomer.DeleteGenericInitializer returns to a format string.
            return CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        internal static object AwakeSupportedConfig(object a)
        {
            return ((LunisolarCalendarRules)a).ViewGenericPublisher();
        }

        internal static object MoveSupportedConfig(object a)
        {
            return ((LunisolarCalendarRules)a).AssetGenericPublisher();
        }

        internal static object ListSupportedConfig(object a, object b, object c)
        {
            // string.Format throws FormatException if the format names a placeholder beyond the
            // two arguments supplied.
            return string.Format((string)a, b, c);
        }

        internal static int DestroySupportedConfig(int a)
        {
            // Math.Abs throws OverflowException for int.MinValue.
            return System.Math.Abs(a);
        }

        internal static object PopSupportedConfig(object a, object b)
        {
            return string.Format((string)a, b);
        }

        internal static int ExcludeSupportedConfig(object a, int paramPosition, int col_low)
        {
            return ((LunisolarCalendarRules)a).LoginGenericPublisher(paramPosition, col_low);
        }

        internal static bool CustomizeSupportedConfig(object a, double asset)
        {
            return ((CalendarConverterBase)a).IsLeapYear(asset);
        }

        internal static Date ViewSupportedConfig(object a, double ident)
        {
            return ((CalendarConverterBase)a).GetDateOfDayNumber(ident);
        }

        internal static double InitSupportedConfig(object a, Date first)
        {
            return ((CalendarConverterBase)a).GetDayNumber(first);
        }

        internal static int FindSupportedConfig(object a, int ID_first, int mintoken, bool removestate)
        {
            return ((CalendarConverterBase)a).GetDaysInMonth(ID_first, mintoken, removestate);
        }

        /// <summary>
        /// Gregorian leap-year test through the shared converter; it picks between the two
        /// cumulative tables.
        /// </summary>
        internal static bool UpdateSupportedConfig(int init_end)
        {
            return DeleteBridge(init_end);
        }

        internal static double ValidateSupportedConfig(double config, double col, double control)
        {
            return CompareBridge(config, col, control);
        }

        internal static Date ReflectSupportedConfig(double config)
        {
            return FindBridge(config);
        }

        internal static int ResetSupportedConfig(object a)
        {
            return ((LunisolarCalendarRules)a).ResetGenericPublisher();
        }

        internal static int IncludeSupportedConfig(object a, double res)
        {
            return ((LunisolarCalendarRules)a).ChangeGenericPublisher(res);
        }

        internal static double QuerySupportedConfig(object a, Date key)
        {
            return ((LunisolarCalendarRules)a).ConcatGenericPublisher(key);
        }

        internal static object ConnectSupportedConfig(object a)
        {
            return ((LunisolarCalendarRules)a).SelectGenericPublisher();
        }

        internal static double TestSupportedConfig(object a, double v)
        {
            return ((CalendarConverterBase)a).GetFirstDayOfYear(v);
        }

        internal static void DisableSupportedConfig()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        internal static void CollectSupportedConfig(object a, System.RuntimeFieldHandle b)
        {
            // RuntimeHelpers.InitializeArray fills an existing array from the data behind the
            // field handle, so the array's element type and length must match that data.
            System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray((System.Array)a, b);
        }
    }
}

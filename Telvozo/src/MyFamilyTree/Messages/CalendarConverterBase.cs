/*
 * Maps Date values to continuous day numbers and back through GetDayNumber and GetDateOfDayNumber,
 * and builds the rest on those two conversions: months per year, days per month, date arithmetic,
 * validation, comparison, weekday stepping and name lookup. Calls go through the static forwarders
 * of the same class, so subclass overrides of the virtual members take effect. Each instance owns
 * one CalendarDefinition and two CalendarNameTables, all made in the constructor, and a
 * ListOrderDispatcher value chooses which table a lookup reads. Year output uses the UIDate form,
 * in which years at or below zero become positive.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.Stubs;
using MyFamilyTree.Workers;
using ListOrderDispatcher = Telvozo.Authentication.CalendarDateFormatter.ListOrderDispatcher;

namespace MyFamilyTree.Messages {
    internal abstract partial class CalendarConverterBase {
        /// <summary>
        /// Created once in the constructor and readonly, so GetCalendarDefinition returns the same
        /// definition for the converter's whole life.
        /// </summary>
        readonly CalendarDefinition _InstanceParam;
        virtual internal CalendarDefinition GetCalendarDefinition() { return this._InstanceParam; }
        /// <summary>
        /// Two name tables: m_ModelParam, reached through FillGenericPublisher, and m_GlobalParam,
        /// reached through RemoveGenericPublisher; the dispatcher value chooses between them.
        /// </summary>
        readonly CalendarNameTables m_ModelParam;
        virtual internal CalendarNameTables FillGenericPublisher() { return this.m_ModelParam; }
        readonly CalendarNameTables m_GlobalParam;
        virtual internal CalendarNameTables RemoveGenericPublisher() { return this.m_GlobalParam; }
        internal string Abbreviation { get { return (string)VisitSupportedSchema(SortSupportedSchema(this)); } }
        internal int RestartBroadcaster() { return GetSupportedSchema(SortSupportedSchema(this)); }
        internal int PrintBroadcaster() { return SearchSupportedSchema(SortSupportedSchema(this)); }
        internal int MoveBroadcaster() { return SetupSupportedSchema(SortSupportedSchema(this)); }
        internal int DefineBroadcaster() { return ComputeSupportedSchema(SortSupportedSchema(this)); }
        internal int PublishBroadcaster() { return PushSupportedSchema(SortSupportedSchema(this)); }
        internal int SearchBroadcaster() { return RunSupportedSchema(SortSupportedSchema(this)); }
        internal int ManageBroadcaster() { return FillSupportedSchema(SortSupportedSchema(this)); }
        virtual internal int WriteGenericPublisher() { return 1; }
        internal CultureInfo CustomizeBroadcaster() { return this.composerParam; }
        internal void VerifyBroadcaster(CultureInfo key) { this.composerParam = key; }
        CultureInfo composerParam;
        virtual internal bool PushGenericPublisher() { return false; }
        internal virtual bool InsertGenericPublisher() { return false; }
        
        /// <summary>
        /// Day number of day 1 of the definition's first month of year v; if that month is 7, year
        /// 10 gives the day number of month 7, day 1.
        /// </summary>
        virtual internal double GetFirstDayOfYear(double v) { return PrintSupportedSchema(this, new Date(v, PrintBroadcaster(), 1)); }
        virtual internal double GetFirstDayOfMonth(double i, double cust, bool isdir) { return PrintSupportedSchema(this, new Date(i, cust, 1, null, isdir, null)); }

        /// <summary>
        /// Starts at the first day of the year and steps 28 days at a time, adding one each time
        /// the month number or leap flag changes, until the year changes; this relies on no month
        /// being shorter than 28 days. Example with 30-day months: day 1 of month 1, then day 29 of
        /// month 1, day 27 of month 2 (count 2), day 25 of month 3 (count 3).
        /// </summary>
        internal virtual int GetMonthsInYear(int key_length) {
            int cnt = 1;
            Date current = LogoutSupportedSchema(this, 
                    SelectSupportedSchema(this, key_length));
            bool wasLeap = current.IsLeapMonth;
            int month = (int)current.Month;
            double idx;
            while (true) {
                idx = PrintSupportedSchema(this, current) + 28;
                current = LogoutSupportedSchema(this, idx);

                if (current.Year != key_length) { break; }

                // Have we ticked over to a new month?
                // Dippy, but check if the leap-ness has changed
                if (current.Month != month || current.IsLeapMonth != wasLeap) {
                    month = (int)current.Month;
                    wasLeap = current.IsLeapMonth;
                    // A leap month sharing its number with the month before is still counted,
                    // since only the leap flag differs.
                    cnt++;
                }
            }
            return cnt;
        }

        /// <summary>
        /// One day before the first of spec's month is the last day of the previous month, possibly
        /// in the previous year; that month's first day is then looked up, so month 3 gives month
        /// 2, day 1.
        /// </summary>
        internal virtual Date GetFirstDayOfPreviousMonth(Date spec) {
            double idx = SetSupportedSchema(this, 
                    spec.Year, spec.Month, spec.IsLeapMonth) - 1;
            Date first = LogoutSupportedSchema(this, idx);
            return LogoutSupportedSchema(this,
                SetSupportedSchema(this,
                    first.Year, first.Month, first.IsLeapMonth));
        }
        internal virtual int GetDaysInMonth(int ID_first, int mintoken, bool removestate) {
            double jdn;
            // The listener carries this converter, the month and the leap flag into the predicate
            // handed to CalendarMath.Max; the predicate compares month and leap flag only, not
            // year.
            InvocationSystemListener matcher = new InvocationSystemListener();
            matcher._AttrImporter = this;
            matcher._CallbackImporter = mintoken;
            matcher._InterpreterImporter = removestate;
            
            jdn = SetSupportedSchema(this, ID_first, matcher._CallbackImporter, matcher._InterpreterImporter);

            // Counts the days of a month as the last day number that still falls in it, found by
            // CalendarMath.Max from the first day, minus the first day's number, plus one. For
            // example, first day 100 and last day 129 give 30.
            return (int)CalendarMath.Max(jdn, new Func<double, bool>(matcher.EnableInfo)) - (int)(jdn) + 1;
        }

        /// <summary>
        /// Adds months first, carrying across years by each year's own month count, then adds
        /// years, clamps month and day to the target year, and adds days last as a day-number
        /// offset. Example with 12-month years: year 10, month 11, day 31 plus 3 months gives month
        /// 14, so month 2 of year 11, and day 31 is clamped to that month's length.
        /// </summary>
        internal virtual Date Add(int years, int months, int days, Date date) {
            // Switch all of these into local vars
            int yyyy = (int)date.Year;
            int dd = (int)date.Day;
            int mo = StartSupportedSchema(this, date) + months;

            if (mo > 0) {
                int nMonths = ResolveSupportedSchema(this, yyyy);

                // Years
                while (mo > nMonths) {
                    mo -= nMonths;
                    yyyy++;

                    nMonths = ResolveSupportedSchema(this, yyyy);
                }
            }
            else {
                // Years
                while (mo <= 0) {
                    // Borrow from the previous year: month 0 with a 12-month previous year becomes
                    // month 12 of that year; lower values keep borrowing.
                    mo += ResolveSupportedSchema(this, yyyy - 1);
                    yyyy--;
                }
            }

            // Years are added after carrying, so the month is then clamped against the new year's
            // count, such as a 13th month falling back to 12.
            yyyy += years;

            int maxMonth = ResolveSupportedSchema(this, yyyy);
            if (mo > maxMonth) { mo = maxMonth; }

            Date j = NewSupportedSchema(this, yyyy, mo);
            mo = (int)j.Month;
            bool leap = j.IsLeapMonth;

            int maxDay = ReadSupportedSchema(this, yyyy, mo, leap);
            if (dd > maxDay) { dd = maxDay; }

            // Days are added to the day number, so any count, negative or large, crosses months
            // and years without more carrying.
            double jdn = PrintSupportedSchema(this, new Date(yyyy, mo, dd, null, leap, null)) + days;
            return LogoutSupportedSchema(this, jdn);
        }

        internal virtual Date InterruptGenericPublisher(int ID_asset, int cust_size) { return new Date(ID_asset, cust_size, 1); }

        internal virtual int CheckGenericPublisher(Date info) { return (int)info.Month; }
        internal virtual int RegisterGenericCode(Date info) { return (int)info.Day; }

        internal virtual int AddGenericCode(double param, int ordPosition) { return DefineBroadcaster(); }
        internal virtual double PrintGenericCode(double param) { return MapSupportedSchema(param, DefineBroadcaster()); }

        /// <summary>
        /// Returns a default Date when param or dir is null or caller is not positive. When
        /// asset2start is 0 the year y becomes 1 − y, so 1 gives 0 and 2 gives −1, the reverse of
        /// UpdateGenericPublisher.
        /// </summary>
        internal virtual Date IncludeGenericPublisher(double? param, double caller, double? dir, int asset2start, bool isasset3, bool evaluatecfg4) { if (!param.HasValue || !dir.HasValue || caller <= 0) { return new Date(); } Date d = new Date(param.Value, caller, dir.Value, asset2start, isasset3, evaluatecfg4); if (asset2start == 0) { d.Year *= -1; d.Year++; } return d; }

        /// <summary>
        /// Years at or below zero become 1 − year: 0 gives 1 and −1 gives 2; positive years and the
        /// other fields pass through unchanged.
        /// </summary>
        internal virtual UIDate UpdateGenericPublisher(Date reference) {
            double year = reference.Year;
            if (reference.Year <= 0) {
                year--;
                year *= -1;
            }
            return new UIDate(year, reference.Month, reference.Day, reference.Era, reference.IsLeapMonth, reference.IsLeapDay);
        }

        internal double SetBroadcaster(Date res, Date ivk) {
            return PrintSupportedSchema(this, ivk) - PrintSupportedSchema(this, res);
        }

        /// <summary>
        /// Validates by round trip: a date that does not exist, such as day 31 of a 30-day month,
        /// comes back as a different date, so some field differs. A differing era passes only when
        /// key.Era is at least 1 and the returned era is not below it.
        /// </summary>
        internal virtual bool PublishGenericCode(Date key) {
            Date jdn; double d;
            d = PrintSupportedSchema(this, key);
            jdn = LogoutSupportedSchema(this, d);

            if (key.Day != jdn.Day) { return false; }
            if (key.Month != jdn.Month) { return false; }
            if (key.Year != jdn.Year) { return false; }
            if (key.Era != jdn.Era) {
                if (key.Era < 1 || jdn.Era < key.Era) { return false; }
            }
            if (key.IsLeapMonth != jdn.IsLeapMonth) { return false; }

            return key.IsLeapDay == jdn.IsLeapDay;
        }

        /// <summary>
        /// Day count of today's local date in the proleptic Gregorian calendar, with 1 January of
        /// year 1 as day 1. Example: 1 March of year 1 gives floor(739 / 12) = 61, then −2 and +1,
        /// so 60, after January's 31 and February's 28 days.
        /// </summary>
        internal double InitBroadcaster() {
            DateTime jdn = ManageSupportedSchema();
            int c;
            // The 367·month term assumes a 30-day February, so c corrects it: 0 for January and
            // February, −1 later in a leap year, −2 later in a common year.
            if (jdn.Month <= 2) {
                c = 0;
            }
            else if (MapSupportedSchema(jdn.Year, 4) == 0
                && (MapSupportedSchema(jdn.Year, 100) != 0 || MapSupportedSchema(jdn.Year, 400) == 0)) {
                c = -1;
            }
            else {
                c = -2;
            }
            return (365 * (jdn.Year - 1))
                + RemoveSupportedSchema((jdn.Year - 1) / 4.0)
                - RemoveSupportedSchema((jdn.Year - 1) / 100.0)
                + RemoveSupportedSchema((jdn.Year - 1) / 400.0)
                + RemoveSupportedSchema((367.0 * jdn.Month - 362) / 12.0) + c + jdn.Day;
        }

        /// <summary>
        /// Subtracts the remainder of (token − param) by the week length, so the result is a whole
        /// number of weeks from param. Example with 7-day weeks: param 2, token 10 gives 10 − (8
        /// mod 7) = 9, and 9 − 2 = 7.
        /// </summary>
        internal double AwakeBroadcaster(int param, double token) {
            double first = token - VerifySupportedSchema(this, token - param);
            return first;
        }

        /// <summary>
        /// With a 7-day week and a remainder in 0 to 6, the offsets pick weekday param on or after
        /// cust (+6), strictly after (+7), strictly before (−1) and nearest to it (+3).
        /// </summary>
        internal double RunBroadcaster(int task_Y, double cust) { return AwakeBroadcaster(task_Y, cust + 6); }
        internal double ReflectBroadcaster(int insertASSETAt, double pred) { return AwakeBroadcaster(insertASSETAt, pred + 7); }
        internal double PostBroadcaster(int item, double visitor) { return AwakeBroadcaster(item, visitor - 1); }
        internal double PopBroadcaster(int min_config, double ord) { return AwakeBroadcaster(min_config, ord + 3); }

        /// <summary>
        /// Era names are read at the UIDate era, and era 1 gives an empty string. Powers reads
        /// m_GlobalParam's era names, ShortNames m_ModelParam's abbreviated ones, LongNames
        /// m_GlobalParam's abbreviated ones, and any other value m_ModelParam's era names.
        /// </summary>
        internal virtual string PatchGenericPublisher(Date first, ListOrderDispatcher vis) {
            UIDate jdn = LoginSupportedSchema(this, first);
            if (jdn.Era == 1) { return string.Empty; }
            switch (vis) {
                case ListOrderDispatcher.Powers: return (string)((object[])CheckSupportedSchema(InstantiateSupportedSchema(this)))[jdn.Era];
                case ListOrderDispatcher.ShortNames: return (string)((object[])RateSupportedSchema(WriteSupportedSchema(this)))[jdn.Era];
                case ListOrderDispatcher.LongNames: return (string)((object[])RateSupportedSchema(InstantiateSupportedSchema(this)))[jdn.Era];
                default: return (string)((object[])CheckSupportedSchema(WriteSupportedSchema(this)))[jdn.Era];
            }
        }
        
        /// <summary>
        /// Formats the UIDate year with the format string matched to one of three tokens in res;
        /// with no match it returns an empty string.
        /// </summary>
        internal virtual string VisitGenericPublisher(Date asset, int connection, string res) {
            UIDate start = LoginSupportedSchema(this, asset);

            if (CalculateSupportedSchema(res, ForgotSupportedSchema(45660))) { return (string)InvokeSupportedSchema(ForgotSupportedSchema(25482), (int)start.Year); }
            if (CalculateSupportedSchema(res,
                ForgotSupportedSchema(45666))) { return (string)InvokeSupportedSchema(ForgotSupportedSchema(45688), (int)start.Year); }
            if (CalculateSupportedSchema(res,
                ForgotSupportedSchema(45676))) { return (string)InvokeSupportedSchema(ForgotSupportedSchema(45704), (int)start.Year); }
            return string.Empty;
        }

        #region Month to String
        /// <summary>
        /// Two tokens give the month number formatted, and otherwise a third token picks
        /// abbreviated names over full ones. Under Powers the month is checked against the
        /// m_GlobalParam array length, and out of range gives an empty string.
        /// </summary>
        internal virtual string ListGenericPublisher(Date setup, string cust, ListOrderDispatcher res) {
            RegisterSupportedSchema(this, CountSupportedSchema());
            UIDate start = LoginSupportedSchema(this, setup);

            if (CalculateSupportedSchema(cust, ForgotSupportedSchema(25446))) { return (string)InvokeSupportedSchema(ForgotSupportedSchema(25482), (int)start.Month); }
            if (CalculateSupportedSchema(cust, ForgotSupportedSchema(25452))) { return (string)InvokeSupportedSchema(ForgotSupportedSchema(45720), (int)start.Month); }

            if (res == ListOrderDispatcher.Powers) {
                if (CalculateSupportedSchema(cust, ForgotSupportedSchema(25460))) {
                    if (((System.Array)RevertSupportedSchema(InstantiateSupportedSchema(this))).Length > start.Month) { return (string)((object[])RevertSupportedSchema(InstantiateSupportedSchema(this)))[(int)start.Month]; }
                    return string.Empty;
                }
                if (((System.Array)AssetSupportedPrinter(InstantiateSupportedSchema(this))).Length > start.Month) { return (string)((object[])AssetSupportedPrinter(InstantiateSupportedSchema(this)))[(int)start.Month]; }
                return string.Empty;
            }

            if (CalculateSupportedSchema(cust, ForgotSupportedSchema(25460))) { return (string)((object[])RevertSupportedSchema(WriteSupportedSchema(this)))[(int)start.Month]; }
            return (string)((object[])AssetSupportedPrinter(WriteSupportedSchema(this)))[(int)start.Month];
        }
        #endregion

        /// <summary>
        /// Formats the stored Day, not the UIDate form, with the format matched to one of two
        /// tokens; otherwise it returns empty.
        /// </summary>
        internal virtual string TestGenericPublisher(Date asset, string result) {
            if (CalculateSupportedSchema(result, ForgotSupportedSchema(45736))) { return (string)InvokeSupportedSchema(ForgotSupportedSchema(25482), (int)asset.Day); }
            if (CalculateSupportedSchema(result, ForgotSupportedSchema(45742))) { return (string)InvokeSupportedSchema(ForgotSupportedSchema(45720), (int)asset.Day); }
            return string.Empty;
        }

        /// <summary>
        /// Weekday name at index ivk_Y: a matching role token picks abbreviated names, and Powers
        /// picks m_GlobalParam over m_ModelParam.
        /// </summary>
        internal virtual string ExcludeGenericCode(Date first, int ivk_Y,
                            string role, ListOrderDispatcher second2) {
            RegisterSupportedSchema(this, CountSupportedSchema());
            if (second2 == ListOrderDispatcher.Powers) {
                if (CalculateSupportedSchema(role, ForgotSupportedSchema(45750))) { return (string)((object[])PrepareSupportedPrinter(InstantiateSupportedSchema(this)))[ivk_Y]; }
                return (string)((object[])ChangeSupportedPrinter(InstantiateSupportedSchema(this)))[ivk_Y];
            }
            if (CalculateSupportedSchema(role, ForgotSupportedSchema(45750))) { return (string)((object[])PrepareSupportedPrinter(WriteSupportedSchema(this)))[ivk_Y]; }
            return (string)((object[])ChangeSupportedPrinter(WriteSupportedSchema(this)))[ivk_Y];
        }

        internal virtual string[] SearchGenericCode(string ident, ListOrderDispatcher attr) {
            RegisterSupportedSchema(this, CountSupportedSchema());
            bool initNames = CalculateSupportedSchema(ident, ForgotSupportedSchema(25446))
                || CalculateSupportedSchema(ident, ForgotSupportedSchema(25452))
                || CalculateSupportedSchema(ident, ForgotSupportedSchema(25460));
            if (attr == ListOrderDispatcher.Powers) {
                if (initNames) { return (string[])RevertSupportedSchema(InstantiateSupportedSchema(this)); }
                return (string[])AssetSupportedPrinter(InstantiateSupportedSchema(this));
            }
            if (initNames) { return (string[])RevertSupportedSchema(WriteSupportedSchema(this)); }
            return (string[])AssetSupportedPrinter(WriteSupportedSchema(this));
        }

        /// <summary>
        /// Same table choice as PatchGenericPublisher, returning the whole era-name array.
        /// </summary>
        internal virtual string[] SortGenericCode(ListOrderDispatcher value) {
            RegisterSupportedSchema(this, CountSupportedSchema());
            switch (value) {
                case ListOrderDispatcher.Powers: return (string[])CheckSupportedSchema(InstantiateSupportedSchema(this));
                case ListOrderDispatcher.ShortNames: return (string[])RateSupportedSchema(WriteSupportedSchema(this));
                case ListOrderDispatcher.LongNames: return (string[])RateSupportedSchema(InstantiateSupportedSchema(this));
                default: return (string[])CheckSupportedSchema(WriteSupportedSchema(this));
            }
        }
        /// <summary>
        /// Empty by default; each name lookup calls it with the current UI culture before reading
        /// any table.
        /// </summary>
        virtual internal void EnableGenericPublisher(CultureInfo key) { }

        #region Compare Date
        /// <summary>
        /// Compares by month key, month plus 0.5 for a leap month, so a leap month sorts after the
        /// regular month of its number. Returns 1 when token is later, so month 6 against leap
        /// month 6 gives 1.
        /// </summary>
        internal int CalcBroadcaster(Date v, Date token) {
            double res = DefineSupportedPrinter(this, v), insert = 0;

            insert = DefineSupportedPrinter(this, token);
            if (res == insert) { return 0; }
            if (insert > res) { return 1; }

            return -1;
        }

        /// <summary>
        /// Same ordering on day keys, with 0.5 added for a leap day.
        /// </summary>
        internal int ResolveBroadcaster(Date def, Date b) {
            double res = 0, insert = 0;
            res = DeleteSupportedPrinter(this, def);
            insert = DeleteSupportedPrinter(this, b);
            if (res == insert) { return 0; }
            if (insert > res) { return 1; }

            return -1;
        }
        #endregion

        internal virtual double CallGenericPublisher(Date def) { return def.Month + ((bool)def.IsLeapMonth ? 0.5 : 0); }
        internal virtual double FindGenericPublisher(Date v) { return v.Day + ((bool)v.IsLeapDay ? 0.5 : 0); }

        /// <summary>
        /// Moves day number i to the same month and day in year connection, clamping the day to
        /// that month's length there, so day 30 becomes 29 in a 29-day month.
        /// </summary>
        internal virtual double CompareGenericPublisher(double i, double connection) {
            Date ident; int Days = 0;
            ident = LogoutSupportedSchema(this, i);
            Days = ReadSupportedSchema(this, (int)connection, (int)ident.Month, (bool)ident.IsLeapMonth);

            // Keep the day within the length of the month
            double v;
            if (ident.Day > Days) { v = Days; } else { v = ident.Day; }

            return PrintSupportedSchema(this, new Date(connection,
                    ident.Month, 1, ident.Era, ident.IsLeapMonth, ident.IsLeapDay)) + v - 1;
        }

        /// <summary>
        /// Runs PatchSupportedPrinter first, then creates the definition and both name tables; the
        /// readonly fields are set only here, before any subclass constructor body runs.
        /// </summary>
        protected CalendarConverterBase() {
            PatchSupportedPrinter();
            _InstanceParam = new CalendarDefinition();
            m_ModelParam = new CalendarNameTables();
            m_GlobalParam = new CalendarNameTables();
            StopSupportedPrinter(this);
        }

        internal static void StopSupportedPrinter(object instance)
        {
        }

        private sealed partial class InvocationSystemListener {
            public CalendarConverterBase _AttrImporter;
            public int _CallbackImporter;
            public bool _InterpreterImporter;
            public InvocationSystemListener() {
                ExcludeFailureBridge();
                CustomizeFailureBridge(this);
            }

            internal static void CustomizeFailureBridge(object instance)
            {
            }
            /// <summary>
            /// True while day number ident falls in a month with the stored number and leap flag.
            /// </summary>
            internal bool EnableInfo(double ident) {
                Date first = ViewFailureBridge(_AttrImporter, ident);
                return _CallbackImporter == first.Month
                           && _InterpreterImporter == first.IsLeapMonth;
            }
            internal static void ExcludeFailureBridge() { ContextPublisherStub.VerifyFailureUtils(); }
            internal static bool DestroyFailureBridge() { return true; }
            internal static bool PopFailureBridge() { return false; }
            internal static Date ViewFailureBridge(object a, double ident) { return ((CalendarConverterBase)a).GetDateOfDayNumber(ident); }
        }

    }
}

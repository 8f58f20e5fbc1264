/*
 * Provides a lunar Hijri calendar to the family tree's calendar framework: it computes tabular day
 * numbers, leap years and month lengths, and supplies the day, month and era names to display. The
 * static constructor builds the one calendar definition and two name tables from resource ids. The
 * "current" table is first shared with the default table, and EnableGenericPublisher later swaps
 * it for a new one. If the requested culture offers a HijriCalendar, the new table uses that
 * culture's own names. Otherwise it copies the resource names. The arithmetic methods call each
 * other through the base class, so GetDayNumber is the single source for all date-to-number
 * conversions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;    // for DateTimeFormatInfo
using System.Windows;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Configurations
{
    class LunarHijriCalendarConverter : Messages.CalendarConverterBase
    {
        /// <summary>
        /// Calendar definition built once in the static constructor and returned unchanged by
        /// GetCalendarDefinition.
        /// </summary>
        static readonly object _ResolverParam;

        /// <summary>
        /// Default name table loaded from resource ids. It never changes after construction and is
        /// the source the else-branch of EnableGenericPublisher copies from.
        /// </summary>
        private static object m_DescriptorParam;

        /// <summary>
        /// Second name table, loaded from its own resource ids and always returned by
        /// RemoveGenericPublisher.
        /// </summary>
        static readonly object m_RoleParam;
        
        /// <summary>
        /// Name table currently in use and returned by FillGenericPublisher. It starts as the same
        /// object as m_DescriptorParam and is replaced, not edited, by EnableGenericPublisher.
        /// </summary>
        static private object _TestsParam;

        public LunarHijriCalendarConverter()
        {
            DeleteSupportedList();
        }

        static LunarHijriCalendarConverter()
        {
            DeleteSupportedList();

            // Definition: abbreviation from a resource string, SetEpoch(227015), first month 1,
            // first weekday 0, a 7-day week, and 12 months in both common and leap years, all
            // named.
            Messages.CalendarDefinition resolver = new Messages.CalendarDefinition();
            StopSupportedList(resolver, PatchSupportedList(47864));
            ConcatSupportedList(resolver, 227015);
            PostSupportedList(resolver, 1);
            CompareSupportedList(resolver, 0);
            CallSupportedList(resolver, 7);
            CreateSupportedList(resolver, 12);
            InterruptSupportedList(resolver, 12);
            PublishSupportedList(resolver, 12);
            _ResolverParam = resolver;

            int[] descriptorDays = { 47872, 47886, 47904, 47924, 47944, 47960, 47976 };
            int[] descriptorMonths = { 47990, 48014, 48028, 48058, 48086, 48116, 48148, 48162, 48178, 48196, 48212, 48236 };

            CalendarNameTables descriptor = new CalendarNameTables();
            // Full and abbreviated day names come from the same id array, so both arrays hold
            // identical strings.
            WriteSupportedField(descriptor, LoadStrings(descriptorDays));
            LoginSupportedField(descriptor, LoadStrings(descriptorDays));
            // Month arrays get an empty slot 0 from LoadMonthStrings, so index 1 holds the name of
            // month 1.
            VerifySupportedField(descriptor, LoadMonthStrings(descriptorMonths));
            RemoveSupportedField(descriptor, LoadMonthStrings(descriptorMonths));
            RateSupportedField(descriptor, LoadStrings(48260, 48272));
            m_DescriptorParam = descriptor;

            int[] roleDays = { 48280, 48298, 48322, 48352, 48376, 48398, 48420 };
            int[] roleMonths = { 48438, 48458, 48472, 48488, 48506, 48526, 48548, 48562, 48580, 48598, 48616, 48644 };

            CalendarNameTables role = new CalendarNameTables();
            WriteSupportedField(role, LoadStrings(roleDays));
            LoginSupportedField(role, LoadStrings(roleDays));
            VerifySupportedField(role, LoadMonthStrings(roleMonths));
            RemoveSupportedField(role, LoadMonthStrings(roleMonths));
            RateSupportedField(role, LoadStrings(48672, 48680));
            m_RoleParam = role;

            // Shares the default table object rather than copying it. FillGenericPublisher returns
            // these default names until EnableGenericPublisher runs.
            _TestsParam = m_DescriptorParam;
        }

        /// <summary>
        /// Resolves each id through PatchSupportedList in order, so result[i] is the string for
        /// ids[i]. An empty input gives an empty array.
        /// </summary>
        private static string[] LoadStrings(params int[] ids)
        {
            string[] result = new string[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                result[i] = (string)PatchSupportedList(ids[i]);
            }
            return result;
        }

        /// <summary>
        /// Returns one more slot than ids. Slot 0 is string.Empty so that month numbers starting at
        /// 1 index directly, e.g. 12 ids give 13 entries.
        /// </summary>
        private static string[] LoadMonthStrings(int[] ids)
        {
            string[] result = new string[ids.Length + 1];
            result[0] = string.Empty;
            for (int i = 0; i < ids.Length; i++)
            {
                result[i + 1] = (string)PatchSupportedList(ids[i]);
            }
            return result;
        }
        
        internal override MyFamilyTree.Messages.CalendarDefinition GetCalendarDefinition()
        {
            return (MyFamilyTree.Messages.CalendarDefinition)_ResolverParam;
        }

        internal override Telvozo.Authentication.CalendarNameTables FillGenericPublisher()
        {
            return (Telvozo.Authentication.CalendarNameTables)_TestsParam;
        }

        internal override Telvozo.Authentication.CalendarNameTables RemoveGenericPublisher()
        {
            return (Telvozo.Authentication.CalendarNameTables)m_RoleParam;
        }

        internal override bool IsLeapYear(double first)
        {
            // Tabular leap rule over a 30-year cycle. Year 1: (14+11) mod 30 = 25, not below 11,
            // so it is a common year. Year 2: 36 mod 30 = 6, so it is a leap year. This gives 11
            // leap years per cycle.
            return LunarHijriCalendarConverter.SetSupportedField(14.0 + 11.0 * first, 30.0) < 11.0;
        }

        internal override int GetMonthsInYear(int indexOfvar1)
        {
            // The year argument is ignored, so every year reports the same month count.
            return PublishBroadcaster();
        }

        internal override int GetDaysInMonth(int row_res, int min_second, bool containsdic)
        {
            int m_sYear;
            int m_sMonth;
            int m_fYear;
            int m_fMonth;

            m_sYear = row_res;
            m_sMonth = min_second;

            m_fYear = m_sYear;
            m_fMonth = m_sMonth + 1;

            // Past the last month the following month is month 1 of the next year. E.g. month 12
            // of year 5 pairs with month 1 of year 6.
            if (m_sMonth >= LunarHijriCalendarConverter.StartSupportedField(this, m_sYear))
            {
                m_fMonth = 1;
                m_fYear += 1;
            }

            // Both dates fall on day 1, so the value from SetBroadcaster spans exactly one month
            // from its first day to the next month's first day.
            return (int)SetBroadcaster(new Date(m_sYear, m_sMonth, 1d, null, null, null), new Date(m_fYear, m_fMonth, 1d, null, null, null));
        }

        internal override double GetDayNumber(Date instance)
        {
            // Counts days as the RestartBroadcaster() value minus 1, plus 354 days per full year,
            // plus leap days floor((3+11y)/30), plus 29 days per full month, plus floor(m/2) for
            // the 30-day months, plus the day. For 1/1/1 every middle term is 0, so the result
            // equals RestartBroadcaster().
            return RestartBroadcaster() - 1 +
                (double)(instance.Year - 1) * 354.0 +
                LunarHijriCalendarConverter.ResolveSupportedField((3.0 + 11.0 * instance.Year) / 30.0) +
                (double)((double)29.0 * (instance.Month - 1)) +
                LunarHijriCalendarConverter.ResolveSupportedField(instance.Month / 2.0) +
                (double)instance.Day;
        }

        internal override Date GetDateOfDayNumber(double key)
        {
            double year;
            double month;
            double day;

            // 10631 is the number of days in 30 tabular years (30×354+11). With key =
            // RestartBroadcaster(), floor(10646/10631) = 1, so year 1.
            year = LunarHijriCalendarConverter.ResolveSupportedField((30.0 * (key - RestartBroadcaster()) + 10646.0) / 10631.0);

            // Days elapsed since the first day of the year found above, measured with GetDayNumber
            // so both directions agree.
            month = (double)key - LunarHijriCalendarConverter.NewSupportedField(this, new Date(year, 1d, 1d, null, null, null));
            // Turns elapsed days into a month number. At 29 days, (319+330)/325 floors to 1. At 30
            // days, (330+330)/325 floors to 2, matching a 30-day first month.
            month = LunarHijriCalendarConverter.ResolveSupportedField((11.0 * month + 330.0) / 325.0);

            // Day is 1-based, so the first day of a month gives 1 + 0.
            day = 1.0 + (double)key - LunarHijriCalendarConverter.NewSupportedField(this, new Date(year, month, 1d, null, null, null));
            return new Date(year, month, day, null, null, null);

        }

        internal override void EnableGenericPublisher(CultureInfo param)
        {
            // A null culture leaves the current name table untouched.
            if (param == null)
            {
                return;
            }

            CultureInfo current = CustomizeBroadcaster();
            // Returns early when the culture name equals the current one, so repeated calls for
            // the same culture skip the rebuild.
            if (LunarHijriCalendarConverter.MapSupportedField(LunarHijriCalendarConverter.ReadSupportedField(param), current == null ? null : LunarHijriCalendarConverter.ReadSupportedField(current)))
            {
                return;
            }

            VerifyBroadcaster(param);

            if (((IEnumerable<System.Globalization.Calendar>)LunarHijriCalendarConverter.ManageSupportedField(param)).FirstOrDefault<System.Globalization.Calendar>(
                (item) => item is HijriCalendar) != null)
            {
                CalendarNameTables idType = new CalendarNameTables();
                // The month arrays have one extra slot, so index 0 stays empty as in
                // LoadMonthStrings. The day arrays are sized by DefineBroadcaster().
                LunarHijriCalendarConverter.RemoveSupportedField(idType, new string[ManageBroadcaster() + 1]);
                LunarHijriCalendarConverter.VerifySupportedField(idType, new string[ManageBroadcaster() + 1]);
                LunarHijriCalendarConverter.LoginSupportedField(idType, new string[DefineBroadcaster()]);
                LunarHijriCalendarConverter.WriteSupportedField(idType, new string[DefineBroadcaster()]);
                // Era names come from the default table in both branches, because
                // DateTimeFormatInfo names are not used for eras.
                LunarHijriCalendarConverter.RateSupportedField(idType, LunarHijriCalendarConverter.CheckSupportedField(m_DescriptorParam));
                _TestsParam = idType;

                // A culture is newly constructed from the name so that its DateTimeFormat can be
                // modified without touching the caller's object.
                CultureInfo culture = new CultureInfo((string)LunarHijriCalendarConverter.ReadSupportedField(param));
                object format = LunarHijriCalendarConverter.InstantiateSupportedField(culture);
                LunarHijriCalendarConverter.ForgotSupportedField(format, new HijriCalendar());

                // Blank entries (such as the thirteenth month slot) are dropped before copying.
                // Exactly ManageBroadcaster() names go to indexes starting at 1. If fewer
                // non-blank names remain, List.CopyTo throws ArgumentException.
                LunarHijriCalendarConverter.CountSupportedField(
                    ((IEnumerable<string>)LunarHijriCalendarConverter.CalculateSupportedField(format)).Where((name) => !string.IsNullOrWhiteSpace(name)).ToList(),
                    0, LunarHijriCalendarConverter.InvokeSupportedField(_TestsParam), 1, ManageBroadcaster());
                LunarHijriCalendarConverter.CountSupportedField(
                    ((IEnumerable<string>)LunarHijriCalendarConverter.RegisterSupportedField(format)).Where((name) => !string.IsNullOrWhiteSpace(name)).ToList(),
                    0, LunarHijriCalendarConverter.RevertSupportedField(_TestsParam), 1, ManageBroadcaster());
                // Day names are replaced outright with the filtered arrays, so their length is the
                // count of non-blank names, not DefineBroadcaster().
                LunarHijriCalendarConverter.LoginSupportedField(_TestsParam,
                    ((IEnumerable<string>)LunarHijriCalendarConverter.AssetSupportedList(format)).Where((name) => !string.IsNullOrWhiteSpace(name)).ToArray());
                LunarHijriCalendarConverter.WriteSupportedField(_TestsParam,
                    ((IEnumerable<string>)LunarHijriCalendarConverter.PrepareSupportedList(format)).Where((name) => !string.IsNullOrWhiteSpace(name)).ToArray());
            }
            else
            {
                // Without Hijri support, the current table reverts to a fresh table holding the
                // default resource names.
                CalendarNameTables idType = new CalendarNameTables();
                LunarHijriCalendarConverter.RemoveSupportedField(idType, LunarHijriCalendarConverter.InvokeSupportedField(m_DescriptorParam));
                LunarHijriCalendarConverter.VerifySupportedField(idType, LunarHijriCalendarConverter.RevertSupportedField(m_DescriptorParam));
                LunarHijriCalendarConverter.LoginSupportedField(idType, LunarHijriCalendarConverter.ChangeSupportedList(m_DescriptorParam));
                LunarHijriCalendarConverter.WriteSupportedField(idType, LunarHijriCalendarConverter.DefineSupportedList(m_DescriptorParam));
                LunarHijriCalendarConverter.RateSupportedField(idType, LunarHijriCalendarConverter.CheckSupportedField(m_DescriptorParam));
                _TestsParam = idType;
            }
        }

        internal static bool LogoutSupportedField()
        {
            return false;
        }

        internal static double SetSupportedField(double ident, double connection)
        {
            // Delegates to CalendarMath.Modulo. IsLeapYear uses it with divisor 30.
            return MyFamilyTree.Workers.CalendarMath.Modulo(ident, connection);
        }

        internal static bool SelectSupportedField()
        {
            return true;
        }

        /// <summary>
        /// Dispatches through the base type, so an overriding GetMonthsInYear is the one consulted.
        /// </summary>
        internal static int StartSupportedField(object a, int key_length)
        {
            return ((Messages.CalendarConverterBase) a).GetMonthsInYear(key_length);
        }

        internal static double ResolveSupportedField(double a)
        {
            // Floor supplies the integer divisions in the day-number formulas. For the positive
            // values they use, it truncates, e.g. 25/30 gives 0.
            return Math.Floor(a);
        }

        internal static double NewSupportedField(object a, Date first)
        {
            return ((Messages.CalendarConverterBase) a).GetDayNumber(first);
        }

        internal static object ReadSupportedField(object a)
        {
            return ((CultureInfo) a).Name;
        }

        internal static bool MapSupportedField(object a, object b)
        {
            // Uses string equality by value, and two nulls compare equal.
            return (string) a == (string) b;
        }

        internal static object ManageSupportedField(object a)
        {
            return ((CultureInfo) a).OptionalCalendars;
        }

        internal static void RemoveSupportedField(object a, object b)
        {
            ((CalendarNameTables) a).SetAbbreviatedMonthNames((string[]) b);
        }

        internal static void VerifySupportedField(object a, object b)
        {
            ((CalendarNameTables) a).SetMonthNames((string[]) b);
        }

        internal static void LoginSupportedField(object a, object b)
        {
            ((CalendarNameTables) a).SetAbbreviatedDayNames((string[]) b);
        }

        internal static void WriteSupportedField(object a, object b)
        {
            ((CalendarNameTables) a).SetDayNames((string[]) b);
        }

        internal static object CheckSupportedField(object a)
        {
            return ((CalendarNameTables) a).GetEraNames();
        }

        internal static void RateSupportedField(object a, object b)
        {
            ((CalendarNameTables) a).SetEraNames((string[]) b);
        }

        internal static object InstantiateSupportedField(object a)
        {
            return ((CultureInfo) a).DateTimeFormat;
        }

        internal static void ForgotSupportedField(object a, object b)
        {
            ((DateTimeFormatInfo) a).Calendar = (System.Globalization.Calendar) b;
        }

        internal static object CalculateSupportedField(object a)
        {
            return ((DateTimeFormatInfo) a).AbbreviatedMonthNames;
        }

        internal static object InvokeSupportedField(object a)
        {
            return ((CalendarNameTables) a).GetAbbreviatedMonthNames();
        }

        internal static void CountSupportedField(object a, int b, object c, int d, int e)
        {
            ((List<string>) a).CopyTo(b, (string[]) c, d, e);
        }

        internal static object RegisterSupportedField(object a)
        {
            return ((DateTimeFormatInfo) a).MonthNames;
        }

        internal static object RevertSupportedField(object a)
        {
            return ((CalendarNameTables) a).GetMonthNames();
        }

        internal static object AssetSupportedList(object a)
        {
            return ((DateTimeFormatInfo) a).AbbreviatedDayNames;
        }

        internal static object PrepareSupportedList(object a)
        {
            return ((DateTimeFormatInfo) a).DayNames;
        }

        internal static object ChangeSupportedList(object a)
        {
            return ((CalendarNameTables) a).GetAbbreviatedDayNames();
        }

        internal static object DefineSupportedList(object a)
        {
            return ((CalendarNameTables) a).GetDayNames();
        }

        internal static void DeleteSupportedList()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        internal static object PatchSupportedList(int info_Y)
        {
            // Turns a numeric id into the string used for names and the calendar abbreviation. The
            // callers cast the result to string.
            return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        internal static void StopSupportedList(object a, object b)
        {
            ((Messages.CalendarDefinition) a).Abbreviation = (string) b;
        }

        internal static void ConcatSupportedList(object a, int max_ident)
        {
            ((Messages.CalendarDefinition) a).SetEpoch(max_ident);
        }

        internal static void PostSupportedList(object a, int previousinfo)
        {
            ((Messages.CalendarDefinition) a).SetFirstMonthOfYear(previousinfo);
        }

        internal static void CompareSupportedList(object a, int itemID)
        {
            ((Messages.CalendarDefinition) a).SetFirstDayOfWeek(itemID);
        }

        internal static void CallSupportedList(object a, int speclength)
        {
            ((Messages.CalendarDefinition) a).SetDaysInWeek(speclength);
        }

        internal static void CreateSupportedList(object a, int info_Ptr)
        {
            ((Messages.CalendarDefinition) a).SetMonthsInYear(info_Ptr);
        }

        internal static void InterruptSupportedList(object a, int var1counter)
        {
            ((Messages.CalendarDefinition) a).SetMonthsInLeapYear(var1counter);
        }

        internal static void PublishSupportedList(object a, int previousinfo)
        {
            ((Messages.CalendarDefinition) a).SetNamedMonthsInYear(previousinfo);
        }
    }
}

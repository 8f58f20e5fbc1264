/*
 * Static forwarders, each kept from being inlined, that cast an object argument to
 * CalendarConverterBase, CalendarDefinition or CalendarNameTables and pass the call to one member
 * of it. Others wrap a single framework call such as DateTime.Now, Math.Floor, string comparison
 * or string.Format. CalendarConverterBase reaches its own virtual members, its definition and its
 * name tables through these, so an override in a subclass still applies when a call goes through a
 * forwarder. A cast to the wrong type throws InvalidCastException, and a null argument fails when
 * the member is called.
 */
using System.Runtime.CompilerServices;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.Stubs;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Messages {
    internal abstract partial class CalendarConverterBase {
        /// <summary>
        /// Hands out the converter's CalendarDefinition; VisitSupportedSchema and the integer
        /// forwarders below expect the object it returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SortSupportedSchema(object a) { return ((CalendarConverterBase)a).GetCalendarDefinition(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VisitSupportedSchema(object a) { return ((CalendarDefinition)a).Abbreviation; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CollectSupportedSchema() { return true; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FlushSupportedSchema() { return false; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSupportedSchema(object a) { return ((CalendarDefinition)a).GetEpoch(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SearchSupportedSchema(object a) { return ((CalendarDefinition)a).GetFirstMonthOfYear(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetupSupportedSchema(object a) { return ((CalendarDefinition)a).GetFirstDayOfWeek(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSupportedSchema(object a) { return ((CalendarDefinition)a).GetDaysInWeek(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PushSupportedSchema(object a) { return ((CalendarDefinition)a).GetMonthsInYear(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RunSupportedSchema(object a) { return ((CalendarDefinition)a).GetMonthsInLeapYear(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int FillSupportedSchema(object a) { return ((CalendarDefinition)a).GetNamedMonthsInYear(); }

        /// <summary>
        /// Date to day number. Subclasses supply GetDayNumber.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double PrintSupportedSchema(object a, Date first) { return ((CalendarConverterBase)a).GetDayNumber(first); }
        /// <summary>
        /// Day number of the first day of year v, by way of the virtual GetFirstDayOfYear.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double SelectSupportedSchema(object a, double v) { return ((CalendarConverterBase)a).GetFirstDayOfYear(v); }
        /// <summary>
        /// Inverse of PrintSupportedSchema: turns a day number back into a Date. The main class
        /// round-trips through the two to normalize and validate dates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Date LogoutSupportedSchema(object a, double ident) { return ((CalendarConverterBase)a).GetDateOfDayNumber(ident); }
        /// <summary>
        /// Day number of the first day of the month given by year, month number and leap-month
        /// flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double SetSupportedSchema(object a, double i, double cust, bool isdir) { return ((CalendarConverterBase)a).GetFirstDayOfMonth(i, cust, isdir); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int StartSupportedSchema(object a, Date info) { return ((CalendarConverterBase)a).CheckGenericPublisher(info); }
        /// <summary>
        /// Months in year key_length, through the instance method that counts them by walking the
        /// year.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ResolveSupportedSchema(object a, int key_length) { return ((CalendarConverterBase)a).GetMonthsInYear(key_length); }
        /// <summary>
        /// Maps a year and month index back to a Date; the default gives day 1 of that month.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Date NewSupportedSchema(object a, int ID_asset, int cust_size) { return ((CalendarConverterBase)a).InterruptGenericPublisher(ID_asset, cust_size); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ReadSupportedSchema(object a, int ID_first, int mintoken, bool removestate) { return ((CalendarConverterBase)a).GetDaysInMonth(ID_first, mintoken, removestate); }
        /// <summary>
        /// Remainder through CalendarMath. InitBroadcaster uses it for the leap-year test and
        /// AwakeBroadcaster for the weekday step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double MapSupportedSchema(double ident, double connection) { return CalendarMath.Modulo(ident, connection); }
        /// <summary>
        /// Local clock time, so InitBroadcaster counts the local calendar date rather than the UTC
        /// one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.DateTime ManageSupportedSchema() { return System.DateTime.Now; }
        /// <summary>
        /// Rounds toward negative infinity: -1.5 gives -2, where a cast to int would give -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double RemoveSupportedSchema(double a) { return System.Math.Floor(a); }
        /// <summary>
        /// Remainder of a day number by the week length, used by AwakeBroadcaster to find a
        /// weekday.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double VerifySupportedSchema(object a, double param) { return ((CalendarConverterBase)a).PrintGenericCode(param); }
        /// <summary>
        /// Converts to the display form, in which years at or below zero become positive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static UIDate LoginSupportedSchema(object a, Date reference) { return ((CalendarConverterBase)a).UpdateGenericPublisher(reference); }
        /// <summary>
        /// WriteSupportedSchema returns the m_ModelParam name tables and InstantiateSupportedSchema
        /// the m_GlobalParam ones; callers pick between them by the ListOrderDispatcher value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object WriteSupportedSchema(object a) { return ((CalendarConverterBase)a).FillGenericPublisher(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CheckSupportedSchema(object a) { return ((CalendarNameTables)a).GetEraNames(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RateSupportedSchema(object a) { return ((CalendarNameTables)a).GetAbbreviatedEraNames(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InstantiateSupportedSchema(object a) { return ((CalendarConverterBase)a).RemoveGenericPublisher(); }
        /// <summary>
        /// Fetches a value by integer key from Workers.CustomerCustomer; the main class compares
        /// and formats with the results as strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ForgotSupportedSchema(int info_Y) { return Workers.CustomerCustomer.DeleteGenericInitializer(info_Y); }
        /// <summary>
        /// Value comparison of the two strings, ordinal and case-sensitive; two nulls compare
        /// equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CalculateSupportedSchema(object a, object b) { return (string)a == (string)b; }
        /// <summary>
        /// Formats one argument into the format string given as a.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvokeSupportedSchema(object a, object b) { return string.Format((string)a, b); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountSupportedSchema() { return LocalizationManager.CurrentUICulture; }

        /// <summary>
        /// Hands a culture to EnableGenericPublisher; the name lookups call this with the current
        /// UI culture before reading any table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterSupportedSchema(object a, object b) { ((CalendarConverterBase)a).EnableGenericPublisher((System.Globalization.CultureInfo)b); }
        /// <summary>
        /// RevertSupportedSchema and the three Printer forwarders after it return the abbreviated
        /// month, month, abbreviated day and day name arrays of a CalendarNameTables.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RevertSupportedSchema(object a) { return ((CalendarNameTables)a).GetAbbreviatedMonthNames(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AssetSupportedPrinter(object a) { return ((CalendarNameTables)a).GetMonthNames(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrepareSupportedPrinter(object a) { return ((CalendarNameTables)a).GetAbbreviatedDayNames(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChangeSupportedPrinter(object a) { return ((CalendarNameTables)a).GetDayNames(); }
        /// <summary>
        /// Sort keys for CalcBroadcaster and ResolveBroadcaster: month or day, plus one half when
        /// the leap flag is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double DefineSupportedPrinter(object a, Date def) { return ((CalendarConverterBase)a).CallGenericPublisher(def); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double DeleteSupportedPrinter(object a, Date v) { return ((CalendarConverterBase)a).FindGenericPublisher(v); }
        /// <summary>
        /// Run first in the CalendarConverterBase constructor, before any field is created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PatchSupportedPrinter() { ContextPublisherStub.VerifyFailureUtils(); }
    }
}

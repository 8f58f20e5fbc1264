/*
 * Implements a calendar in which every year has 365 days and there are no leap years: the
 * thirteenth month has five days and every other month has thirty. Conversion between dates and
 * day numbers is plain arithmetic around the epoch that RestartBroadcaster supplies, so
 * GetDayNumber and GetDateOfDayNumber must stay exact inverses. The definition and the name tables
 * are static fields that are handed back after a cast. Years are formatted by splitting them into
 * eight digit places and looking each place up in a character table. Most static members are
 * one-line wrappers that cast object arguments and forward them to CalendarDefinition,
 * CalendarNameTables, string, Math and CalendarMath calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Telvozo.Authentication;
using Telvozo.Stubs;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Licensing
{
    internal class ArmenianCalendarConverter : MyFamilyTree.Messages.CalendarConverterBase
    {
        /// <summary>
        /// Returned by GetCalendarDefinition after a cast, so it must hold a CalendarDefinition or
        /// that call throws InvalidCastException.
        /// </summary>
        private static readonly object _ReaderParam;

        /// <summary>
        /// Returned by FillGenericPublisher, which casts it to CalendarNameTables.
        /// </summary>
        private static readonly object m_MerchantParam;

        /// <summary>
        /// Returned by RemoveGenericPublisher, which casts it to CalendarNameTables.
        /// </summary>
        private static readonly object m_SingletonParam;

        /// <summary>
        /// Radix argument passed to CalendarMath.ToMixedRadix when formatting a year;
        /// VisitGenericPublisher reads eight entries from the result, so the split must yield at
        /// least eight.
        /// </summary>
        private static readonly object m_RuleParam;

        /// <summary>
        /// Keyed by a digit times its place value (1, 10, 100 or 1000), so a zero digit in any
        /// place looks up key 0; a product with no entry throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<int, char> indexerParam;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override CalendarDefinition GetCalendarDefinition()
        {
            return (CalendarDefinition)ArmenianCalendarConverter._ReaderParam;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override CalendarNameTables FillGenericPublisher()
        {
            return (CalendarNameTables)ArmenianCalendarConverter.m_MerchantParam;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override CalendarNameTables RemoveGenericPublisher()
        {
            return (CalendarNameTables)ArmenianCalendarConverter.m_SingletonParam;
        }

        /// <summary>
        /// No year is a leap year, which is why GetDayNumber can count a fixed 365 days for each
        /// year.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool IsLeapYear(double duration)
        {
            return false;
        }

        /// <summary>
        /// The year argument is ignored, so every year reports the same month count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int GetMonthsInYear(int asset_ID)
        {
            return PublishBroadcaster();
        }

        /// <summary>
        /// The year and the flag are ignored; 12 × 30 + 5 = 365, which must agree with the
        /// constants in GetDayNumber and GetDateOfDayNumber.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int GetDaysInMonth(int versionvar1, int mean_second, bool verifyconsumer)
        {
            if (mean_second == 13)
            {
                return 5;
            }
            return 30;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override double GetDayNumber(Telvozo.MyFamilyTree.Date setup)
        {
            // Inverse of GetDateOfDayNumber: every year is exactly 365 days and every month
            // before the current one counts 30 days. The thirteenth month is never a preceding
            // month inside a year, so its five days only ever enter here through the day term.
            // Year 2, month 3, day 4 gives epoch + 365 + 60 + 3.
            return (double)RestartBroadcaster() + 365.0 * (setup.Year - 1.0) + 30.0 * (setup.Month - 1.0) + setup.Day - 1.0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Telvozo.MyFamilyTree.Date GetDateOfDayNumber(double config)
        {
            // Day counts are shifted by the epoch from RestartBroadcaster before splitting, so
            // this must mirror the offset that GetDayNumber adds.
            double days = config - (double)RestartBroadcaster();
            // Worked example with an offset of 428 days: year = floor(428 / 365) + 1 = 2, the
            // remainder is 63, month = floor(63 / 30) + 1 = 3, and day = 428 − 365 − 60 + 1 = 4,
            // which reverses the example in GetDayNumber.
            double year = System.Math.Floor(days / 365.0) + 1.0;
            // 0.0333… is 1/30, so the remainder within the year is split into thirty-day blocks;
            // remainders 360 to 364 give month 13 with days 1 to 5.
            double month = System.Math.Floor(0.03333333333333333 * ArmenianCalendarConverter.PatchSupportedSystem(days, 365.0)) + 1.0;
            double day = days - 365.0 * (year - 1.0) - 30.0 * (month - 1.0) + 1.0;
            return new Telvozo.MyFamilyTree.Date(year, month, day, null, null, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string VisitGenericPublisher(Telvozo.MyFamilyTree.Date param, int indexOfattr, string rule)
        {
            // The year is read from the base class's UpdateGenericPublisher result, not from param
            // directly.
            UIDate uIDate = ArmenianCalendarConverter.StopSupportedSystem(this, param);
            // Years above 10,000,000 skip the digit table and use the base class formatting.
            if (uIDate.Year > 10000000.0)
            {
                return base.VisitGenericPublisher(param, indexOfattr, rule);
            }

            // The year is scaled by 10^7 before the split. The code reads digits[0] through
            // digits[7] as two groups of thousands, hundreds, tens and units.
            double[] digits = (double[])ArmenianCalendarConverter.ConcatSupportedSystem(uIDate.Year / 10000000.0, ArmenianCalendarConverter.m_RuleParam, false);

            // Each digit in the upper group is mapped to its character and then has the text
            // fetched for id 43132 appended.
            string upperThousands = (string)ArmenianCalendarConverter.CompareSupportedSystem(ArmenianCalendarConverter.indexerParam[(int)digits[0] * 1000].ToString(), ArmenianCalendarConverter.PostSupportedSystem(43132));
            string upperHundreds = (string)ArmenianCalendarConverter.CompareSupportedSystem(ArmenianCalendarConverter.indexerParam[(int)digits[1] * 100].ToString(), ArmenianCalendarConverter.PostSupportedSystem(43132));
            string upperTens = (string)ArmenianCalendarConverter.CompareSupportedSystem(ArmenianCalendarConverter.indexerParam[(int)digits[2] * 10].ToString(), ArmenianCalendarConverter.PostSupportedSystem(43132));
            string upperUnits = (string)ArmenianCalendarConverter.CompareSupportedSystem(ArmenianCalendarConverter.indexerParam[(int)digits[3]].ToString(), ArmenianCalendarConverter.PostSupportedSystem(43132));
            // The lower group keeps bare characters and gets no appended text.
            char thousands = ArmenianCalendarConverter.indexerParam[(int)digits[4] * 1000];
            char hundreds = ArmenianCalendarConverter.indexerParam[(int)digits[5] * 100];
            char tens = ArmenianCalendarConverter.indexerParam[(int)digits[6] * 10];
            char units = ArmenianCalendarConverter.indexerParam[(int)digits[7]];

            // The eight parts are passed as format arguments to the template fetched for id 43138.
            // The texts fetched for ids 43190 and 43198 are then removed in that order by
            // replacing them with the empty string.
            return (string)ArmenianCalendarConverter.CreateSupportedSystem(ArmenianCalendarConverter.CreateSupportedSystem(ArmenianCalendarConverter.CallSupportedSystem(ArmenianCalendarConverter.PostSupportedSystem(43138), new object[]
            {
                upperThousands,
                upperHundreds,
                upperTens,
                upperUnits,
                thousands,
                hundreds,
                tens,
                units
            }), ArmenianCalendarConverter.PostSupportedSystem(43190), string.Empty), ArmenianCalendarConverter.PostSupportedSystem(43198), string.Empty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArmenianCalendarConverter()
        {
            // Runs before the constructor returns, so the call happens once for every new
            // instance.
            ArmenianCalendarConverter.InterruptSupportedSystem();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ChangeSupportedSystem()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DefineSupportedSystem()
        {
            return false;
        }

        /// <summary>
        /// Thin wrapper around Math.Floor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double DeleteSupportedSystem(double a)
        {
            return Math.Floor(a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double PatchSupportedSystem(double ident, double connection)
        {
            return CalendarMath.Modulo(ident, connection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static UIDate StopSupportedSystem(object a, Telvozo.MyFamilyTree.Date reference)
        {
            return ((MyFamilyTree.Messages.CalendarConverterBase)a).UpdateGenericPublisher(reference);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatSupportedSystem(double setup, object a, bool ispool)
        {
            // Forwards to CalendarMath.ToMixedRadix without changing any arguments.
            return CalendarMath.ToMixedRadix(setup, a, ispool);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PostSupportedSystem(int info_Y)
        {
            return CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CompareSupportedSystem(object a, object b)
        {
            // Plain string concatenation; a null operand adds nothing, because C# concatenation
            // treats null as empty.
            return (string)a + (string)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallSupportedSystem(object a, object b)
        {
            // string.Format throws FormatException if the template refers to an argument index
            // beyond the array length.
            return string.Format((string)a, (object[])b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateSupportedSystem(object a, object b, object c)
        {
            // string.Replace throws ArgumentException when the search text b is empty, and throws
            // on a null b.
            return ((string)a).Replace((string)b, (string)c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InterruptSupportedSystem()
        {
            // Forwarder used only by the constructor.
            ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// This and the following setters each cast their first argument to CalendarDefinition and
        /// pass one value on, so an argument of another type throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PublishSupportedSystem(object a, object b)
        {
            ((MyFamilyTree.Messages.CalendarDefinition)a).Abbreviation = (string)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSupportedSystem(object a, int max_ident)
        {
            ((MyFamilyTree.Messages.CalendarDefinition)a).SetEpoch(max_ident);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertSupportedSystem(object a, int previousinfo)
        {
            ((MyFamilyTree.Messages.CalendarDefinition)a).SetFirstMonthOfYear(previousinfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalcSupportedSystem(object a, int itemID)
        {
            ((MyFamilyTree.Messages.CalendarDefinition)a).SetFirstDayOfWeek(itemID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OrderSupportedSystem(object a, int speclength)
        {
            ((MyFamilyTree.Messages.CalendarDefinition)a).SetDaysInWeek(speclength);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelSupportedSystem(object a, int info_Ptr)
        {
            ((MyFamilyTree.Messages.CalendarDefinition)a).SetMonthsInYear(info_Ptr);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloneSupportedSystem(object a, int var1counter)
        {
            ((MyFamilyTree.Messages.CalendarDefinition)a).SetMonthsInLeapYear(var1counter);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnableSupportedSystem(object a, int previousinfo)
        {
            ((MyFamilyTree.Messages.CalendarDefinition)a).SetNamedMonthsInYear(previousinfo);
        }

        /// <summary>
        /// These setters cast their first argument to CalendarNameTables and their second to
        /// string[] before forwarding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RestartSupportedSystem(object a, object b)
        {
            ((CalendarNameTables)a).SetDayNames((string[])b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AwakeSupportedSystem(object a, object b)
        {
            ((CalendarNameTables)a).SetAbbreviatedDayNames((string[])b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveSupportedSystem(object a, object b)
        {
            ((CalendarNameTables)a).SetMonthNames((string[])b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListSupportedSystem(object a, object b)
        {
            ((CalendarNameTables)a).SetAbbreviatedMonthNames((string[])b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroySupportedSystem(object a, object b)
        {
            ((CalendarNameTables)a).SetEraNames((string[])b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopSupportedSystem(object a, RuntimeFieldHandle b)
        {
            // Copies the static data behind field handle b into array a; the array's element type
            // and length must match that data.
            RuntimeHelpers.InitializeArray((Array)a, b);
        }
    }
}

/*
 * Converts dates in a Hindu solar calendar to day numbers and back, and supplies the calendar's
 * fixed settings and two sets of day, month and era names. The settings and names are built once
 * in the static constructor and shared by every instance. GetDayNumber and GetDateOfDayNumber get
 * sunrise, zodiac sign, solar year and solar longitude from HinduAstronomicalCalculator. Each
 * hands CalendarMath.Min a start value and a callback from a nested helper object; the helper must
 * hold the target month before Min runs, so the field is set right after construction. IsLeapYear
 * compares the first days of consecutive years.
 */
using System;
using System.Linq;
using System.Windows;
using Telvozo.MyFamilyTree;
using Telvozo.Authentication;
using MyFamilyTree.Messages;
using MyFamilyTree.Properties;
using MyFamilyTree.Workers;
using System.Printing;
using System.IO.Packaging;
using System.Windows.Xps.Packaging;
using System.Windows.Controls;

namespace MyFamilyTree.Classes
{
    internal partial class HinduSolarCalendarConverter : CalendarConverterBase
    {
        /// <summary>
        /// First name table, assigned only in the static constructor and returned by
        /// FillGenericPublisher.
        /// </summary>
        private static readonly CalendarNameTables statePublisher;
        /// <summary>
        /// Second name table, built the same way from a different set of string ids and returned by
        /// RemoveGenericPublisher.
        /// </summary>
        private static readonly CalendarNameTables paramsPublisher;

        /// <summary>
        /// Calendar settings built once in the static constructor; GetCalendarDefinition returns
        /// this same instance to every caller.
        /// </summary>
        private static readonly CalendarDefinition queuePublisher;

        internal override CalendarDefinition GetCalendarDefinition()
        {
            return queuePublisher;
        }
        /// <summary>
        /// Every call returns the one shared table, so changing it through its setters affects all
        /// instances of this converter.
        /// </summary>
        internal override CalendarNameTables FillGenericPublisher()
        {
            return statePublisher;
        }
        internal override CalendarNameTables RemoveGenericPublisher()
        {
            return paramsPublisher;
        }
        /// <summary>
        /// A year is leap when the first day of the next year is exactly 366 days after its own
        /// first day; for example, first days 1000 and 1366 give true, while 1000 and 1365 give
        /// false.
        /// </summary>
        internal override bool IsLeapYear(double last)
        {
            return CheckSupportedImporter(this, last + 1) - CheckSupportedImporter(this, last) == 366;
        }

        private sealed partial class FieldServiceConfig
        {
            /// <summary>
            /// Month the callback must match; GetDayNumber sets it before the callback is handed
            /// out, and until then it holds the default Date.
            /// </summary>
            public Date _DispatcherParameter;
            /// <summary>
            /// Runs VerifyFailureUtils through ChangeFailureConfig on every construction, so each
            /// GetDayNumber call triggers it once.
            /// </summary>
            public FieldServiceConfig()
            {
                ChangeFailureConfig();
                DefineFailureConfig(this);
            }

            internal static void DefineFailureConfig(object instance)
            {
            }
            internal bool SetCallback(double asset)
            {
                // The day is shifted by one before conversion, so the check looks at the month of
                // the following day, which fits the zero-based counts used by
                // GetDayNumber.
                double v = DeleteFailureConfig(asset+1);
                // Exact equality between the zodiac value and the month, so the month must be a
                // whole number in the same numbering that GetZodiac returns.
                return PatchFailureConfig(v) == _DispatcherParameter.Month;
            }
            internal static void ChangeFailureConfig()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
            internal static bool AssetFailureConfig()
            {
                return true;
            }
            internal static bool PrepareFailureConfig()
            {
                return false;
            }
            internal static double DeleteFailureConfig(double config)
            {
                return HinduAstronomicalCalculator.GetSunrise(config);
            }
            internal static double PatchFailureConfig(double v)
            {
                return HinduAstronomicalCalculator.GetZodiac(v);
            }
        }

        /// <summary>
        /// Builds the day number in two parts: a search over whole days from an estimated start,
        /// plus the day of the month counted from zero.
        /// </summary>
        internal override double GetDayNumber(Date last)
        {
            // A fresh helper per call keeps the requested month private to this conversion, so
            // concurrent calls do not share it.
            FieldServiceConfig _PropertyImporter = new FieldServiceConfig();
            _PropertyImporter._DispatcherParameter = last;
            // Example: Year 0 and Month 1 give 3179 × 365.2587564814815 ≈ 1161157.59, which floors
            // to 1161157 before RestartBroadcaster() is added; Month 7 adds 6/12 of a year, about
            // 182.63 days more.
            double _CountImporter = (RateSupportedImporter((_PropertyImporter._DispatcherParameter.Year + 3179 + (_PropertyImporter._DispatcherParameter.Month - 1) / 12.0) * 365.2587564814815) + RestartBroadcaster());
            // The result is zero-based within the month, so Day 1 adds nothing; CalendarMath.Min
            // receives the candidate minus 3 together with SetCallback, which compares each tried
            // day's month with the requested month.
            return (_PropertyImporter._DispatcherParameter.Day - 1 + CalendarMath.Min(_CountImporter-3, _PropertyImporter.SetCallback));
        }

        private sealed partial class SystemServiceConfig
        {
            /// <summary>
            /// Month found from the day being converted; it must be set before InitCallback runs,
            /// or the comparison uses 0.
            /// </summary>
            public double m_IteratorParameter;
            public SystemServiceConfig()
            {
                PostFailureConfig();
                CompareFailureConfig(this);
            }

            internal static void CompareFailureConfig(object instance)
            {
            }
            /// <summary>
            /// Like SetCallback, it looks at the sunrise of the day after def and compares its
            /// zodiac value exactly with the stored month.
            /// </summary>
            internal bool InitCallback(double def)
            {
                double v = CallFailureConfig(def + 1);
                return CreateFailureConfig(v) == m_IteratorParameter;
            }
            internal static void PostFailureConfig()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }
            internal static bool StopFailureConfig()
            {
                return true;
            }
            internal static bool ConcatFailureConfig()
            {
                return false;
            }
            internal static double CallFailureConfig(double config)
            {
                return HinduAstronomicalCalculator.GetSunrise(config);
            }
            internal static double CreateFailureConfig(double v)
            {
                return HinduAstronomicalCalculator.GetZodiac(v);
            }
        }

        /// <summary>
        /// Turns a day number into year, month and day, all taken from the sunrise that follows the
        /// given day.
        /// </summary>
        internal override Date GetDateOfDayNumber(double config)
        {
            SystemServiceConfig _InsertParameter = new SystemServiceConfig();
            // The day after config is used here too, matching the one-day shift in the callbacks.
            double v = InstantiateSupportedImporter(config + 1);
            // Stored on the helper before CalendarMath.Min is called, because InitCallback reads
            // it.
            _InsertParameter.m_IteratorParameter = ForgotSupportedImporter(v);
            // Reverses the 3179-year shift applied in GetDayNumber so the two
            // conversions agree on year numbering.
            double year = CalculateSupportedImporter(v) - 3179;
            // Derives the first day of the month: the year-start estimate minus 3 is passed with
            // InitCallback to CalendarMath.Min, so the month recorded on m_IteratorParameter is
            // part of the test.
            double leftDays = CalendarMath.Min(config-3 - CountSupportedImporter(RateSupportedImporter(InvokeSupportedImporter(v)), 30), _InsertParameter.InitCallback);
            // Counts days from the first day found by Min, with that day as 1; for example, config
            // 1000 and leftDays 990 give day 11.
            double day = config - leftDays + 1;
            // Year, month and day all come from the same sunrise value v, so they describe one
            // moment.
            return new Date(year, _InsertParameter.m_IteratorParameter, day);
        }

        /// <summary>
        /// Calls RegisterSupportedImporter on every construction, after the static constructor has
        /// already called it once.
        /// </summary>
        public HinduSolarCalendarConverter()
        {
            RegisterSupportedImporter();
        }

        static HinduSolarCalendarConverter()
        {
            // Runs VerifyFailureUtils before any table is built.
            RegisterSupportedImporter();
            // Builds the shared calendar rules object once per process and hands it out unchanged
            // through GetCalendarDefinition.
            CalendarDefinition queueMessage = new CalendarDefinition();
            // Every name string comes from RevertSupportedImporter and is cast to string; a
            // non-string result throws InvalidCastException here, and the type then fails with
            // TypeInitializationException.
            queueMessage.Abbreviation = (string)RevertSupportedImporter(25012);
            // The arguments from here to SetNamedMonthsInYear are the fixed settings of this calendar; 7
            // and 12 match the seven weekday names and twelve month names set up below.
            queueMessage.SetEpoch(-1132959);
            queueMessage.SetFirstMonthOfYear(1);
            queueMessage.SetFirstDayOfWeek(0);
            queueMessage.SetDaysInWeek(7);
            queueMessage.SetMonthsInYear(12);
            queueMessage.SetMonthsInLeapYear(12);
            queueMessage.SetNamedMonthsInYear(12);
            // Published only after all settings are applied, so the field never refers to a
            // half-built definition.
            queuePublisher = queueMessage;

            CalendarNameTables variableTransformer = new CalendarNameTables();
            // The full and abbreviated day names use the same ids, so both arrays hold the same
            // seven strings.
            variableTransformer.SetDayNames(new string[] { (string)RevertSupportedImporter(24310), (string)RevertSupportedImporter(24326), (string)RevertSupportedImporter(24342), (string)RevertSupportedImporter(24360), (string)RevertSupportedImporter(24376), (string)RevertSupportedImporter(24394), (string)RevertSupportedImporter(24414) });
            variableTransformer.SetAbbreviatedDayNames(new string[] { (string)RevertSupportedImporter(24310), (string)RevertSupportedImporter(24326), (string)RevertSupportedImporter(24342), (string)RevertSupportedImporter(24360), (string)RevertSupportedImporter(24376), (string)RevertSupportedImporter(24394), (string)RevertSupportedImporter(24414) });
            // Index 0 is an empty placeholder, so month numbers 1 to 12 index the array directly.
            variableTransformer.SetMonthNames(new string[] { string.Empty, (string)RevertSupportedImporter(24444), (string)RevertSupportedImporter(24458), (string)RevertSupportedImporter(24476), (string)RevertSupportedImporter(24488), (string)RevertSupportedImporter(24504), (string)RevertSupportedImporter(24522), (string)RevertSupportedImporter(24540), (string)RevertSupportedImporter(24558), (string)RevertSupportedImporter(24582), (string)RevertSupportedImporter(24592), (string)RevertSupportedImporter(24602), (string)RevertSupportedImporter(24430) });
            variableTransformer.SetAbbreviatedMonthNames(new string[] { string.Empty, (string)RevertSupportedImporter(24444), (string)RevertSupportedImporter(24458), (string)RevertSupportedImporter(24476), (string)RevertSupportedImporter(24488), (string)RevertSupportedImporter(24504), (string)RevertSupportedImporter(24522), (string)RevertSupportedImporter(24540), (string)RevertSupportedImporter(24558), (string)RevertSupportedImporter(24582), (string)RevertSupportedImporter(24592), (string)RevertSupportedImporter(24602), (string)RevertSupportedImporter(24430) });
            // Both name tables use the same two era-name ids.
            variableTransformer.SetEraNames(new string[] { (string)RevertSupportedImporter(25020), (string)RevertSupportedImporter(25032) });
            statePublisher = variableTransformer;

            // Reusing the local is harmless because statePublisher already holds the first table.
            variableTransformer = new CalendarNameTables();
            variableTransformer.SetDayNames(new string[] { (string)RevertSupportedImporter(24640), (string)RevertSupportedImporter(24660), (string)RevertSupportedImporter(24678), (string)RevertSupportedImporter(24706), (string)RevertSupportedImporter(24728), (string)RevertSupportedImporter(24748), (string)RevertSupportedImporter(24770) });
            variableTransformer.SetAbbreviatedDayNames(new string[] { (string)RevertSupportedImporter(24640), (string)RevertSupportedImporter(24660), (string)RevertSupportedImporter(24678), (string)RevertSupportedImporter(24706), (string)RevertSupportedImporter(24728), (string)RevertSupportedImporter(24748), (string)RevertSupportedImporter(24770) });
            variableTransformer.SetMonthNames(new string[] { string.Empty, (string)RevertSupportedImporter(24808), (string)RevertSupportedImporter(24828), (string)RevertSupportedImporter(24846), (string)RevertSupportedImporter(24864), (string)RevertSupportedImporter(24882), (string)RevertSupportedImporter(24906), (string)RevertSupportedImporter(24922), (string)RevertSupportedImporter(24940), (string)RevertSupportedImporter(24964), (string)RevertSupportedImporter(24978), (string)RevertSupportedImporter(24992), (string)RevertSupportedImporter(24790) });
            variableTransformer.SetAbbreviatedMonthNames(new string[] { string.Empty, (string)RevertSupportedImporter(24808), (string)RevertSupportedImporter(24828), (string)RevertSupportedImporter(24846), (string)RevertSupportedImporter(24864), (string)RevertSupportedImporter(24882), (string)RevertSupportedImporter(24906), (string)RevertSupportedImporter(24922), (string)RevertSupportedImporter(24940), (string)RevertSupportedImporter(24964), (string)RevertSupportedImporter(24978), (string)RevertSupportedImporter(24992), (string)RevertSupportedImporter(24790) });
            variableTransformer.SetEraNames(new string[] { (string)RevertSupportedImporter(25020), (string)RevertSupportedImporter(25032) });
            paramsPublisher = variableTransformer;
        }

        /// <summary>
        /// Throws InvalidCastException if a is not a CalendarConverterBase.
        /// </summary>
        internal static double CheckSupportedImporter(object a, double v)
        {
            return ((CalendarConverterBase)a).GetFirstDayOfYear(v);
        }
        internal static bool LoginSupportedImporter()
        {
            return true;
        }
        internal static bool WriteSupportedImporter()
        {
            return false;
        }
        /// <summary>
        /// Rounds toward negative infinity, so −1.5 becomes −2 and not −1.
        /// </summary>
        internal static double RateSupportedImporter(double a)
        {
            return Math.Floor(a);
        }
        internal static double InstantiateSupportedImporter(double config)
        {
            return HinduAstronomicalCalculator.GetSunrise(config);
        }
        internal static double ForgotSupportedImporter(double v)
        {
            return HinduAstronomicalCalculator.GetZodiac(v);
        }
        internal static double CalculateSupportedImporter(double value)
        {
            return HinduAstronomicalCalculator.GetSolarYear(value);
        }
        internal static double InvokeSupportedImporter(double key)
        {
            return HinduAstronomicalCalculator.GetSolarLongitude(key);
        }
        internal static double CountSupportedImporter(double ident, double connection)
        {
            return CalendarMath.Modulo(ident, connection);
        }
        internal static void RegisterSupportedImporter()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
        /// <summary>
        /// Returns object; every caller in this class casts the result to string.
        /// </summary>
        internal static object RevertSupportedImporter(int info_Y)
        {
            return CustomerCustomer.DeleteGenericInitializer(info_Y);
        }
        /// <summary>
        /// Casts a to CalendarDefinition, so any other type throws InvalidCastException and null
        /// throws NullReferenceException on the property set; b must be a string or null.
        /// </summary>
        internal static void AssetSupportedAuthentication(object a, object b)
        {
            ((CalendarDefinition)a).Abbreviation = (string)b;
        }
        /// <summary>
        /// This and the following setters mirror the steps of the static constructor, taking the
        /// target as object and casting it.
        /// </summary>
        internal static void PrepareSupportedAuthentication(object a, int max_ident)
        {
            ((CalendarDefinition)a).SetEpoch(max_ident);
        }
        internal static void ChangeSupportedAuthentication(object a, int previousinfo)
        {
            ((CalendarDefinition)a).SetFirstMonthOfYear(previousinfo);
        }
        internal static void DefineSupportedAuthentication(object a, int itemID)
        {
            ((CalendarDefinition)a).SetFirstDayOfWeek(itemID);
        }
        internal static void DeleteSupportedAuthentication(object a, int speclength)
        {
            ((CalendarDefinition)a).SetDaysInWeek(speclength);
        }
        internal static void PatchSupportedAuthentication(object a, int info_Ptr)
        {
            ((CalendarDefinition)a).SetMonthsInYear(info_Ptr);
        }
        internal static void StopSupportedAuthentication(object a, int counter)
        {
            ((CalendarDefinition)a).SetMonthsInLeapYear(counter);
        }
        internal static void ConcatSupportedAuthentication(object a, int previousinfo)
        {
            ((CalendarDefinition)a).SetNamedMonthsInYear(previousinfo);
        }
        /// <summary>
        /// Casts b to string[], so any other type throws InvalidCastException before the table is
        /// touched.
        /// </summary>
        internal static void PostSupportedAuthentication(object a, object b)
        {
            ((CalendarNameTables)a).SetDayNames((string[])b);
        }
        internal static void CompareSupportedAuthentication(object a, object b)
        {
            ((CalendarNameTables)a).SetAbbreviatedDayNames((string[])b);
        }
        internal static void CallSupportedAuthentication(object a, object b)
        {
            ((CalendarNameTables)a).SetMonthNames((string[])b);
        }
        internal static void CreateSupportedAuthentication(object a, object b)
        {
            ((CalendarNameTables)a).SetAbbreviatedMonthNames((string[])b);
        }
        internal static void InterruptSupportedAuthentication(object a, object b)
        {
            ((CalendarNameTables)a).SetEraNames((string[])b);
        }
    }
}

/*
 * Converts between day numbers and dates in a thirteen-month calendar: twelve months of thirty
 * days, then a month 13 of five or six days, with ten-day weeks. Year starts come from the
 * astronomical search in RemoveBroadcaster, reached through InsertSupportedPrinter. Both
 * GetDayNumber and GetDateOfDayNumber anchor on the new year that search finds and count days from
 * it. The static constructor fills the definition, name tables, month-13 labels and location once,
 * and other members read those static fields. The one-line static helpers at the end forward to
 * math, astronomy and base-class calls.
 */
using System;
using System.Windows;
using System.Windows.Threading;

using Telvozo;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using Telvozo.Watchers;

using MyFamilyTree.Classes;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Configurations
{
    internal partial class FrenchRepublicanCalendarConverter : CalendarConverterBase
    {
        /// <summary>
        /// The calendar definition built by the static constructor and returned by
        /// GetCalendarDefinition.
        /// </summary>
        static readonly object _RequestParam;
        /// <summary>
        /// One name-table object, returned by both FillGenericPublisher and RemoveGenericPublisher.
        /// </summary>
        static readonly object _CandidateParam;
        /// <summary>
        /// Six strings that ExcludeGenericCode uses in place of the day names when a date falls in
        /// month 13.
        /// </summary>
        static readonly object _MethodParam;
        /// <summary>
        /// The location that FillBroadcaster uses for the midnight and universal-time conversions
        /// behind every new-year search.
        /// </summary>
        static readonly object utilsParam;

        internal override CalendarDefinition GetCalendarDefinition()
        {
            return (CalendarDefinition)_RequestParam;
        }

        internal override CalendarNameTables FillGenericPublisher()
        {
            return (CalendarNameTables)_CandidateParam;
        }

        internal override CalendarNameTables RemoveGenericPublisher()
        {
            return (CalendarNameTables)_CandidateParam;
        }

        /// <summary>
        /// The base class's PublishGenericCode decides leap status for day 6 of month 13 of that
        /// year, and that answer sets month 13 to six days rather than five.
        /// </summary>
        internal override Boolean IsLeapYear(Double year)
        {
            Date sixthExtraDay = new Date((Double)year, (Double)13, (Double)6, null, null, null);
            return AddSupportedPrinter(this, (Date)sixthExtraDay);
        }

        /// <summary>
        /// The year is ignored, and the count comes from PublishBroadcaster.
        /// </summary>
        internal override Int32 GetMonthsInYear(Int32 year)
        {
            return PublishBroadcaster();
        }

        /// <summary>
        /// Estimates the year start as RestartBroadcaster() plus 180 plus 365.242189 per elapsed
        /// year, floors it, and lets the new-year search fix the exact day. Each earlier month then
        /// adds 30 days. Example: month 2, day 5 gives newYear - 1 + 30 + 5, which is newYear + 34.
        /// Month 13, day 1 gives newYear + 360.
        /// </summary>
        internal override Double GetDayNumber(Date date)
        {
            return InsertSupportedPrinter((Double)PublishSupportedPrinter((Double)(RestartBroadcaster() + 180 + 365.242189 * (Double)(date.Year - 1)))) - 1 + 30 * (Double)(date.Month - 1) + date.Day;
        }

        /// <summary>
        /// Inverts GetDayNumber. The year is the distance from RestartBroadcaster() to the found
        /// new year, rounded to whole years, plus one. The month and day split the offset into
        /// 30-day blocks, since 0.0333… is 1/30. Example: an offset of 34 gives month
        /// floor(34/30)+1 = 2 and day 34 mod 30 + 1 = 5. An offset of 360 gives month 13, day 1.
        /// </summary>
        internal override Date GetDateOfDayNumber(Double dayNumber)
        {
            Double newYear = InsertSupportedPrinter((Double)dayNumber);
            Double year = PublishSupportedPrinter((Double)((newYear - RestartBroadcaster()) / (Double)365.242189 + 0.5)) + (Double)1;
            Double month = PublishSupportedPrinter((Double)(0.03333333333333333 * (dayNumber - newYear))) + 1;
            Double day = CalcSupportedPrinter((Double)(dayNumber - newYear), (Double)30) + (Double)1;
            return new Date((Double)year, (Double)month, (Double)day, null, null, null);
        }

        /// <summary>
        /// Month 13 gives six or five depending on IsLeapYear. Every other month gives 10, unlike
        /// GetDaysInMonth.
        /// </summary>
        internal override Int32 AddGenericCode(Double year, Int32 month)
        {
            switch (month)
            {
                case (Int32)13:
                    if (OrderSupportedPrinter(this, (Double)year))
                    {
                        return (Int32)6;
                    }
                    else
                    {
                        return (Int32)5;
                    }
                default:
                    return (Int32)10;
            }
        }

        /// <summary>
        /// Returns thirty for months 1 to 12 and for any other month value except 13. Month 13 has
        /// six days in a leap year and five otherwise, and the option flag is not read.
        /// </summary>
        internal override Int32 GetDaysInMonth(Int32 year, Int32 month, Boolean option)
        {
            switch (month)
            {
                case (Int32)13:
                    if (OrderSupportedPrinter(this, (Double)year))
                    {
                        return (Int32)6;
                    }
                    else
                    {
                        return (Int32)5;
                    }
                default:
                    return (Int32)30;
            }
        }

        /// <summary>
        /// The position within the week is the day of the month modulo 10, or modulo 6 in month 13.
        /// Example: day 15 gives 5, day 10 gives 0, and day 6 of month 13 gives 0.
        /// </summary>
        internal override Double PrintGenericCode(Double dayNumber)
        {
            Date date = CancelSupportedPrinter(this, (Double)dayNumber);
            if (date.Month == (Double)13)
            {
                return CalcSupportedPrinter((Double)date.Day, (Double)6);
            }
            else
            {
                return CalcSupportedPrinter((Double)date.Day, (Double)10);
            }
        }

        /// <summary>
        /// Month 13 dates take their label from _MethodParam, and other dates use the day-name
        /// table. The index is used directly, so it must fit the chosen array of six or ten entries
        /// or indexing throws. The format and style arguments are not read.
        /// </summary>
        internal override String ExcludeGenericCode(Date date, Int32 index, String format, CalendarDateFormatter.ListOrderDispatcher style)
        {
            if (((Double)13).Equals((Double)date.Month))
            {
                return (String)((Object[])_MethodParam)[index];
            }
            return (String)((Object[])EnableSupportedPrinter(CloneSupportedPrinter(this)))[index];
        }

        public FrenchRepublicanCalendarConverter()
        {
            RestartSupportedPrinter();
        }

        /// <summary>
        /// Runs once before the class is first used, so the shared fields below are set before any
        /// conversion or new-year search reads them.
        /// </summary>
        static FrenchRepublicanCalendarConverter()
        {
            RestartSupportedPrinter();

            // Sets the abbreviation and the epoch, a first month and first weekday of 1, and ten
            // days a week. It also sets thirteen months for common and leap years alike, with all
            // thirteen named.
            CalendarDefinition era = new CalendarDefinition();
            MoveSupportedPrinter((CalendarDefinition)era, (Object)AwakeSupportedPrinter((Int32)45772));
            ListSupportedPrinter((CalendarDefinition)era, (Int32)654415);
            DestroySupportedPrinter((CalendarDefinition)era, (Int32)1);
            PopSupportedPrinter((CalendarDefinition)era, (Int32)1);
            ExcludeSupportedPrinter((CalendarDefinition)era, (Int32)10);
            CustomizeSupportedPrinter((CalendarDefinition)era, (Int32)13);
            ViewSupportedPrinter((CalendarDefinition)era, (Int32)13);
            InitSupportedPrinter((CalendarDefinition)era, (Int32)13);
            _RequestParam = era;

            CalendarNameTables names = new CalendarNameTables();
            // Ten day names, matching the ten-day week and the modulo 10 in PrintGenericCode.
            FindSupportedPrinter((CalendarNameTables)names, (String[])new String[] { (String)AwakeSupportedPrinter((Int32)45780), (String)AwakeSupportedPrinter((Int32)45796), (String)AwakeSupportedPrinter((Int32)45814), (String)AwakeSupportedPrinter((Int32)45828), (String)AwakeSupportedPrinter((Int32)45842), (String)AwakeSupportedPrinter((Int32)45862), (String)AwakeSupportedPrinter((Int32)45882), (String)AwakeSupportedPrinter((Int32)45900), (String)AwakeSupportedPrinter((Int32)45918), (String)AwakeSupportedPrinter((Int32)45934) });
            // An empty entry at index 0 lets month numbers 1 to 13 index the thirteen names
            // directly, and the abbreviated table below uses the same layout.
            UpdateSupportedPrinter((CalendarNameTables)names, (String[])new String[] { String.Empty, (String)AwakeSupportedPrinter((Int32)45950), (String)AwakeSupportedPrinter((Int32)45976), (String)AwakeSupportedPrinter((Int32)45996), (String)AwakeSupportedPrinter((Int32)46016), (String)AwakeSupportedPrinter((Int32)46032), (String)AwakeSupportedPrinter((Int32)46052), (String)AwakeSupportedPrinter((Int32)46070), (String)AwakeSupportedPrinter((Int32)46090), (String)AwakeSupportedPrinter((Int32)46108), (String)AwakeSupportedPrinter((Int32)46128), (String)AwakeSupportedPrinter((Int32)46148), (String)AwakeSupportedPrinter((Int32)46170), (String)AwakeSupportedPrinter((Int32)46192) });
            ValidateSupportedPrinter((CalendarNameTables)names, (String[])new String[] { String.Empty, (String)AwakeSupportedPrinter((Int32)46238), (String)AwakeSupportedPrinter((Int32)46250), (String)AwakeSupportedPrinter((Int32)46262), (String)AwakeSupportedPrinter((Int32)46274), (String)AwakeSupportedPrinter((Int32)46286), (String)AwakeSupportedPrinter((Int32)46298), (String)AwakeSupportedPrinter((Int32)46310), (String)AwakeSupportedPrinter((Int32)46322), (String)AwakeSupportedPrinter((Int32)46334), (String)AwakeSupportedPrinter((Int32)46346), (String)AwakeSupportedPrinter((Int32)46358), (String)AwakeSupportedPrinter((Int32)46372), (String)AwakeSupportedPrinter((Int32)46384) });
            // Two era names.
            ReflectSupportedPrinter((CalendarNameTables)names, (String[])new String[] { (String)AwakeSupportedPrinter((Int32)46396), (String)AwakeSupportedPrinter((Int32)46412) });
            _CandidateParam = names;

            // Six labels, enough to cover the longest month 13.
            _MethodParam = new String[] { (String)AwakeSupportedPrinter((Int32)46420), (String)AwakeSupportedPrinter((Int32)46466), (String)AwakeSupportedPrinter((Int32)46502), (String)AwakeSupportedPrinter((Int32)46532), (String)AwakeSupportedPrinter((Int32)46566), (String)AwakeSupportedPrinter((Int32)46604) };

            // Builds the location for the astronomy from latitude and longitude given as degrees,
            // minutes and seconds. It adds an elevation of 27 and a time zone value of 1/24.
            GeoLocation location = new MyFamilyTree.Classes.GeoLocation();
            ResetSupportedPrinter((GeoLocation)location, (Double)CalendarAstronomy.AngleFromDegrees((Double)48, (Double)50, (Double)11));
            IncludeSupportedPrinter((GeoLocation)location, (Double)CalendarAstronomy.AngleFromDegrees((Double)2, (Double)20, (Double)15));
            QuerySupportedPrinter((GeoLocation)location, (Double)27);
            ConnectSupportedPrinter((GeoLocation)location, (Double)0.041666666666666664);
            utilsParam = location;
        }

        /// <summary>
        /// Each helper below casts its Object arguments to the expected type and calls one
        /// astronomy, math or base-class member, so an argument of the wrong type throws
        /// InvalidCastException.
        /// </summary>
        internal static Double CompareSupportedPrinter(Double value, Object location) { return CalendarAstronomy.MidnightAt(value, location); }
        internal static Double CallSupportedPrinter(Double value, Object location) { return CalendarAstronomy.UniversalFromStandardTime(value, location); }
        internal static Boolean ConcatSupportedPrinter() { return true; }
        internal static Boolean PostSupportedPrinter() { return false; }
        internal static Double CreateSupportedPrinter(Double value) { return FillBroadcaster(value); }
        internal static Double InterruptSupportedPrinter(Double left, Double right) { return CalendarAstronomy.PriorSolarLongitudeEstimate(left, right); }
        /// <summary>
        /// Floors toward negative infinity, so negative values round downward.
        /// </summary>
        internal static Double PublishSupportedPrinter(Double value) { return Math.Floor(value); }
        internal static Boolean AddSupportedPrinter(Object calendar, Date date) { return ((CalendarConverterBase)calendar).PublishGenericCode(date); }
        /// <summary>
        /// The entry point to the new-year search in RemoveBroadcaster, used by both conversion
        /// methods.
        /// </summary>
        internal static Double InsertSupportedPrinter(Double value) { return RemoveBroadcaster(value); }
        internal static Double CalcSupportedPrinter(Double value, Double divisor) { return CalendarMath.Modulo(value, divisor); }
        /// <summary>
        /// IsLeapYear is called virtually, so an override in a subclass would change the length of
        /// month 13.
        /// </summary>
        internal static Boolean OrderSupportedPrinter(Object calendar, Double year) { return ((CalendarConverterBase)calendar).IsLeapYear(year); }
        internal static Date CancelSupportedPrinter(Object calendar, Double dayNumber) { return ((CalendarConverterBase)calendar).GetDateOfDayNumber(dayNumber); }
        internal static Object CloneSupportedPrinter(Object calendar) { return ((CalendarConverterBase)calendar).FillGenericPublisher(); }
        internal static Object EnableSupportedPrinter(Object names) { return ((CalendarNameTables)names).GetDayNames(); }
        internal static void RestartSupportedPrinter() { ContextPublisherStub.VerifyFailureUtils(); }
        /// <summary>
        /// Fetches text by a numeric id from CustomerCustomer.DeleteGenericInitializer, and the
        /// static constructor supplies every id used.
        /// </summary>
        internal static Object AwakeSupportedPrinter(Int32 id) { return CustomerCustomer.DeleteGenericInitializer(id); }
        internal static void MoveSupportedPrinter(Object era, Object text) { ((CalendarDefinition)era).Abbreviation = (String)text; }
        internal static void ListSupportedPrinter(Object era, Int32 value) { ((CalendarDefinition)era).SetEpoch(value); }
        internal static void DestroySupportedPrinter(Object era, Int32 value) { ((CalendarDefinition)era).SetFirstMonthOfYear(value); }
        internal static void PopSupportedPrinter(Object era, Int32 value) { ((CalendarDefinition)era).SetFirstDayOfWeek(value); }
        internal static void ExcludeSupportedPrinter(Object era, Int32 value) { ((CalendarDefinition)era).SetDaysInWeek(value); }
        internal static void CustomizeSupportedPrinter(Object era, Int32 value) { ((CalendarDefinition)era).SetMonthsInYear(value); }
        internal static void ViewSupportedPrinter(Object era, Int32 value) { ((CalendarDefinition)era).SetMonthsInLeapYear(value); }
        internal static void InitSupportedPrinter(Object era, Int32 value) { ((CalendarDefinition)era).SetNamedMonthsInYear(value); }
        internal static void FindSupportedPrinter(Object names, Object values) { ((CalendarNameTables)names).SetDayNames((String[])values); }
        internal static void UpdateSupportedPrinter(Object names, Object values) { ((CalendarNameTables)names).SetMonthNames((String[])values); }
        internal static void ValidateSupportedPrinter(Object names, Object values) { ((CalendarNameTables)names).SetAbbreviatedMonthNames((String[])values); }
        internal static void ReflectSupportedPrinter(Object names, Object values) { ((CalendarNameTables)names).SetEraNames((String[])values); }
        internal static void ResetSupportedPrinter(Object location, Double value) { ((GeoLocation)location).Latitude = value; }
        internal static void IncludeSupportedPrinter(Object location, Double value) { ((GeoLocation)location).Longitude = value; }
        internal static void QuerySupportedPrinter(Object location, Double value) { ((GeoLocation)location).SetElevation(value); }
        internal static void ConnectSupportedPrinter(Object location, Double value) { ((GeoLocation)location).SetTimeZone(value); }
    }
}

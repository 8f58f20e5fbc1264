/*
 * Implements a thirteen-month calendar for the converter base class: twelve 30-day months, then a
 * thirteenth month of 5 days, or 6 in years where year mod 4 equals 3. A static constructor fills
 * one shared calendar definition and two name tables once, and the three overrides at the top hand
 * them back by cast. GetDayNumber turns a date into a running day count. GetDateOfDayNumber
 * inverts it by calling GetDayNumber on dates it builds, so the two must change together. The
 * static helpers below wrap each cast, floor, modulo and setter these members use.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;

namespace Telvozo.Listeners {
    internal class EthiopicCalendarRules : global::MyFamilyTree.Messages.CalendarConverterBase {

        /// <summary>
        /// Filled once by the static constructor and returned by GetCalendarDefinition; it is typed
        /// object, so the getter's cast fails if anything other than a CalendarDefinition is stored
        /// here.
        /// </summary>
        static readonly object _calendarInfo;

        internal override global::MyFamilyTree.Messages.CalendarDefinition GetCalendarDefinition() => (global::MyFamilyTree.Messages.CalendarDefinition)_calendarInfo;

        /// <summary>
        /// Built first in the static constructor; its day and month strings differ from those in
        /// _alternateNames, while both tables share the same two era strings.
        /// </summary>
        static readonly object _primaryNames;

        internal override CalendarNameTables FillGenericPublisher() => (CalendarNameTables)_primaryNames;

        static readonly object _alternateNames;

        internal override CalendarNameTables RemoveGenericPublisher() => (CalendarNameTables) _alternateNames;

        /// <summary>
        /// For example, 2011 mod 4 = 3, so year 2011 is leap, while 2012 mod 4 = 0, so year 2012 is
        /// not.
        /// </summary>
        internal override bool IsLeapYear(double year) => ResolveSupportedSystem(year, 4) == 3;

        internal override int GetMonthsInYear(int year) => PublishBroadcaster();

        /// <summary>
        /// Month numbers start at 1, and every month other than 13 has 30 days. A common year
        /// therefore totals 12 × 30 + 5 = 365 days, and a leap year 366. The leap test runs through
        /// NewSupportedSystem and so reaches the virtual IsLeapYear.
        /// </summary>
        internal override int GetDaysInMonth(int year, int month,bool flag) {
            if (month == 13) {
                if (NewSupportedSystem(this, year))
                    return 6;
                else
                    return 5;
            } else {
                return 30;
            }
        }

        /// <summary>
        /// Subtracting one means that day 1 of month 1 of year 1 maps exactly to the
        /// RestartBroadcaster value. Each earlier year adds 365, and floor(year / 4) adds the leap
        /// days: for year 4, floor(4 / 4) = 1 counts the sixth day of year 3, the first year whose
        /// year mod 4 equals 3. Each earlier month in the year adds 30.
        /// </summary>
        internal override double GetDayNumber(Date date) => RestartBroadcaster() - 1 + (365 * (date.Year - 1))
                    + (ReadSupportedSystem(date.Year/ 4.0)) + (30.0 * (date.Month - 1)) + date.Day;

        /// <summary>
        /// Inverts GetDayNumber in three steps. The year comes first, because month and
        /// day are both measured from dates built in that year.
        /// </summary>
        internal override Date GetDateOfDayNumber(double dayNumber) {

            double year, month, day;

            // The year is the floor of a linear function of the days elapsed since the
            // RestartBroadcaster value. The month and day below rely on this being the year that
            // contains dayNumber.
            year = ReadSupportedSystem(0.0006844626967830253 * (4 * (dayNumber - RestartBroadcaster()) + 1463));
            // The offset into the year, divided by 30 and floored, counts the complete 30-day
            // months before it. Example: with N as the day number of the year's first day and
            // dayNumber = N + 44, month = 1 + floor(44 / 30) = 2. Offsets 360 to 365 land in month
            // 13.
            month = 1 + ReadSupportedSystem(0.03333333333333333
                      * (dayNumber - MapSupportedSystem(this, new Date(year, 1, 1))));
            // Continuing the example, the first of month 2 has day number N + 30, so day = N + 44
            // + 1 - (N + 30) = 15. The added 1 makes the first of a month day 1 rather than day 0.
            day = dayNumber + 1 - MapSupportedSystem(this, new Date(year, month, 1));

            return new Date(year, month, day);
        }

        /// <summary>
        /// Each instance constructor repeats the ManageSupportedSystem call that the static
        /// constructor also makes.
        /// </summary>
        public EthiopicCalendarRules() {

            ManageSupportedSystem();

        }

        /// <summary>
        /// Runs once, before the type is first used, and sets the three shared fields. The
        /// overrides at the top return these fields by cast, so a type mismatch here shows up there
        /// as an invalid cast.
        /// </summary>
        static EthiopicCalendarRules() {

            ManageSupportedSystem();

            global::MyFamilyTree.Messages.CalendarDefinition info = new global::MyFamilyTree.Messages.CalendarDefinition();
            // The abbreviation, like every name string below, comes from RemoveSupportedSystem by
            // numeric id.
            VerifySupportedSystem(info, RemoveSupportedSystem(44296));
            LoginSupportedSystem(info, 2796);
            WriteSupportedSystem(info, 1);
            CheckSupportedSystem(info, 6);
            RateSupportedSystem(info, 7);
            // Months in a year, months in a leap year and named months are all 13, which matches
            // the month 13 branch in GetDaysInMonth.
            InstantiateSupportedSystem(info, 13);
            ForgotSupportedSystem(info, 13);
            CalculateSupportedSystem(info, 13);
            _calendarInfo = info;

            CalendarNameTables names = new CalendarNameTables();
            // Full and abbreviated day names receive the same seven strings.
            InvokeSupportedSystem(names, new string[] { (string)RemoveSupportedSystem(44304), (string)RemoveSupportedSystem(44314), (string)RemoveSupportedSystem(44322), (string)RemoveSupportedSystem(44334), (string)RemoveSupportedSystem(44344), (string)RemoveSupportedSystem(44354), (string)RemoveSupportedSystem(44364) });
            CountSupportedSystem(names, new string[] { (string)RemoveSupportedSystem(44304), (string)RemoveSupportedSystem(44314), (string)RemoveSupportedSystem(44322), (string)RemoveSupportedSystem(44334), (string)RemoveSupportedSystem(44344), (string)RemoveSupportedSystem(44354), (string)RemoveSupportedSystem(44364) });
            // Month arrays hold 14 entries with an empty string at index 0, so month numbers 1 to
            // 13 index their names directly. Full and abbreviated month names share the same
            // strings.
            RegisterSupportedSystem(names, new string[] { string.Empty, (string)RemoveSupportedSystem(44374), (string)RemoveSupportedSystem(44388), (string)RemoveSupportedSystem(44400), (string)RemoveSupportedSystem(44410), (string)RemoveSupportedSystem(44422), (string)RemoveSupportedSystem(44430), (string)RemoveSupportedSystem(44442), (string)RemoveSupportedSystem(44454), (string)RemoveSupportedSystem(44466), (string)RemoveSupportedSystem(44478), (string)RemoveSupportedSystem(44486), (string)RemoveSupportedSystem(44496), (string)RemoveSupportedSystem(44506) });
            RevertSupportedSystem(names, new string[] { string.Empty, (string)RemoveSupportedSystem(44374), (string)RemoveSupportedSystem(44388), (string)RemoveSupportedSystem(44400), (string)RemoveSupportedSystem(44410), (string)RemoveSupportedSystem(44422), (string)RemoveSupportedSystem(44430), (string)RemoveSupportedSystem(44442), (string)RemoveSupportedSystem(44454), (string)RemoveSupportedSystem(44466), (string)RemoveSupportedSystem(44478), (string)RemoveSupportedSystem(44486), (string)RemoveSupportedSystem(44496), (string)RemoveSupportedSystem(44506) });
            // Both tables take their era names from the same two ids, so only the day and month
            // strings differ between them.
            AssetSupportedRole(names, new string[] { (string)RemoveSupportedSystem(44516), (string)RemoveSupportedSystem(44528) });
            _primaryNames = names;

            // A fresh CalendarNameTables is needed here, because calling the setters on the first
            // object would overwrite the names already held by _primaryNames.
            names = new CalendarNameTables();
            InvokeSupportedSystem(names, new string[] { (string)RemoveSupportedSystem(44536), (string)RemoveSupportedSystem(44548), (string)RemoveSupportedSystem(44562), (string)RemoveSupportedSystem(44582), (string)RemoveSupportedSystem(44598), (string)RemoveSupportedSystem(44614), (string)RemoveSupportedSystem(44624) });
            CountSupportedSystem(names, new string[] { (string)RemoveSupportedSystem(44536), (string)RemoveSupportedSystem(44548), (string)RemoveSupportedSystem(44562), (string)RemoveSupportedSystem(44582), (string)RemoveSupportedSystem(44598), (string)RemoveSupportedSystem(44614), (string)RemoveSupportedSystem(44624) });
            RegisterSupportedSystem(names, new string[] { string.Empty, (string)RemoveSupportedSystem(44642), (string)RemoveSupportedSystem(44662), (string)RemoveSupportedSystem(44678), (string)RemoveSupportedSystem(44694), (string)RemoveSupportedSystem(44712), (string)RemoveSupportedSystem(44722), (string)RemoveSupportedSystem(44740), (string)RemoveSupportedSystem(44758), (string)RemoveSupportedSystem(44776), (string)RemoveSupportedSystem(44792), (string)RemoveSupportedSystem(44804), (string)RemoveSupportedSystem(44818), (string)RemoveSupportedSystem(44834) });
            RevertSupportedSystem(names, new string[] { string.Empty, (string)RemoveSupportedSystem(44642), (string)RemoveSupportedSystem(44662), (string)RemoveSupportedSystem(44678), (string)RemoveSupportedSystem(44694), (string)RemoveSupportedSystem(44712), (string)RemoveSupportedSystem(44722), (string)RemoveSupportedSystem(44740), (string)RemoveSupportedSystem(44758), (string)RemoveSupportedSystem(44776), (string)RemoveSupportedSystem(44792), (string)RemoveSupportedSystem(44804), (string)RemoveSupportedSystem(44818), (string)RemoveSupportedSystem(44834) });
            AssetSupportedRole(names, new string[] { (string)RemoveSupportedSystem(44516), (string)RemoveSupportedSystem(44528) });
            _alternateNames = names;

        }

        /// <summary>
        /// A thin wrapper over CalendarMath.Modulo; IsLeapYear compares its result with 3.
        /// </summary>
        internal static double ResolveSupportedSystem(double value, double divisor) => global::MyFamilyTree.Workers.CalendarMath.Modulo(value,divisor);

        internal static bool SetSupportedSystem() => true;

        internal static bool StartSupportedSystem() => false;

        /// <summary>
        /// The calendar is reached through the base type, so an override of IsLeapYear
        /// decides the month 13 length.
        /// </summary>
        internal static bool NewSupportedSystem(object calendar,double year) => ((global::MyFamilyTree.Messages.CalendarConverterBase)calendar).IsLeapYear(year);

        /// <summary>
        /// Math.Floor rounds toward negative infinity, so -0.25 gives -1, not 0. Both GetDayNumber
        /// and GetDateOfDayNumber take their whole-number steps through this call.
        /// </summary>
        internal static double ReadSupportedSystem(double value) => Math.Floor(value);

        /// <summary>
        /// This call is virtual in the same way. GetDateOfDayNumber builds on whatever
        /// GetDayNumber the instance has.
        /// </summary>
        internal static double MapSupportedSystem(object calendar,Date date) => ((global::MyFamilyTree.Messages.CalendarConverterBase)calendar).GetDayNumber(date);

        /// <summary>
        /// Called from both the static and the instance constructor.
        /// </summary>
        internal static void ManageSupportedSystem() => ContextPublisherStub.VerifyFailureUtils();

        /// <summary>
        /// Returns object, and callers cast the result to string, so an id that yields a non-string
        /// value throws InvalidCastException at that cast.
        /// </summary>
        internal static object RemoveSupportedSystem(int id) => global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);

        /// <summary>
        /// Each setter helper takes object and casts it, so passing the wrong type throws
        /// InvalidCastException at run time instead of failing to compile.
        /// </summary>
        internal static void VerifySupportedSystem(object info, object text) 
            => ((global::MyFamilyTree.Messages.CalendarDefinition)info).Abbreviation = (string)text;

        internal static void LoginSupportedSystem(object info, int value)
            => ((global::MyFamilyTree.Messages.CalendarDefinition)info).SetEpoch(value);

        internal static void WriteSupportedSystem(object info, int value)
            => ((global::MyFamilyTree.Messages.CalendarDefinition)info).SetFirstMonthOfYear(value);

        internal static void CheckSupportedSystem(object info, int value)
            => ((global::MyFamilyTree.Messages.CalendarDefinition)info).SetFirstDayOfWeek(value);

        internal static void RateSupportedSystem(object info, int value)
            => ((global::MyFamilyTree.Messages.CalendarDefinition)info).SetDaysInWeek(value);

        internal static void InstantiateSupportedSystem(object info, int value)
            => ((global::MyFamilyTree.Messages.CalendarDefinition)info).SetMonthsInYear(value);

        internal static void ForgotSupportedSystem(object info, int value)
            => ((global::MyFamilyTree.Messages.CalendarDefinition)info).SetMonthsInLeapYear(value);

        internal static void CalculateSupportedSystem(object info, int value)
            => ((global::MyFamilyTree.Messages.CalendarDefinition)info).SetNamedMonthsInYear(value);

        /// <summary>
        /// The name-table helpers follow the same pattern: values must be a string array, or the
        /// cast throws.
        /// </summary>
        internal static void InvokeSupportedSystem(object names, object values)
            => ((CalendarNameTables)names).SetDayNames((string[])values);

        internal static void CountSupportedSystem(object names, object values)
            => ((CalendarNameTables)names).SetAbbreviatedDayNames((string[])values);

        internal static void RegisterSupportedSystem(object names, object values)
            => ((CalendarNameTables)names).SetMonthNames((string[])values);

        internal static void RevertSupportedSystem(object names, object values)
            => ((CalendarNameTables)names).SetAbbreviatedMonthNames((string[])values);

        internal static void AssetSupportedRole(object names, object values)
            => ((CalendarNameTables)names).SetEraNames((string[])values);

    }

}

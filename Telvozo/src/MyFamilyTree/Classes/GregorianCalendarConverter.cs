/*
 * Converts between Gregorian dates and a continuous day number, and builds the month, day and era
 * name tables used to show those dates. GetDayNumber counts whole years, leap days and months from
 * year 1. GetYearOfDayNumber and GetDateOfDayNumber reverse that count by splitting off 400-, 100-
 * and 4-year cycles and then estimating the month. Leap tests, month counts and first days of
 * years go through static helpers that take the converter as an object and call back into its
 * overrides. EnableGenericPublisher replaces the static localizedNames table, which all instances
 * share, and VisitGenericPublisher shows dates before a year start other than day 1 as a split
 * year.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Telvozo.Stubs;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTree;
using Telvozo.Authentication;
using MyFamilyTree.Workers;
using MyFamilyTree.Messages;
using System.Globalization;
namespace MyFamilyTree.Classes
{
    class GregorianCalendarConverter : CalendarConverterBase
    {
        public GregorianCalendarConverter()
        {
            Initialize();
        }

        internal override CalendarDefinition GetCalendarDefinition()
        {
            return (CalendarDefinition)calendarAttributes;
        }

        internal override CalendarNameTables FillGenericPublisher()
        {
            // This and RemoveGenericPublisher both return whatever table localizedNames holds at
            // call time, so a culture change made through EnableGenericPublisher shows up in both.
            return (CalendarNameTables)localizedNames;
        }

        internal override CalendarNameTables RemoveGenericPublisher()
        {
            return (CalendarNameTables)localizedNames;
        }

        internal override bool IsLeapYear(double year)
        {
            // Divisible by 4, except centuries not divisible by 400: 2024 and 2000 are leap years,
            // 1900 is not.
            return Modulo(year, 4.0) == 0.0 && (Modulo(year, 100.0) != 0.0 || Modulo(year, 400.0) == 0.0);
        }

        internal override int GetMonthsInYear(int year)
        {
            // The count from PublishBroadcaster is the same for every year; the year argument is
            // not used.
            return PublishBroadcaster();
        }

        internal override int GetDaysInMonth(int year, int month, bool option)
        {
            int nextMonth = month + 1;
            int nextYear = year;
            // Months at or past the last month roll over to month 1 of the next year, so for month
            // 12 of 2023 the second date is 1 January 2024.
            if (month >= GetMonthCount(this, year))
            {
                nextMonth = 1;
                nextYear++;
            }
            // SetBroadcaster receives the first day of this month and the first day of the
            // following month; its double result is truncated to int.
            return (int)SetBroadcaster(new Date(year, month, 1.0, null, null, null), new Date(nextYear, nextMonth, 1.0, null, null, null));
        }

        internal override double GetDayNumber(Date value)
        {
            // Correction for the month term below, which assumes a 30-day February: 0 for January
            // and February, -1 after February in a leap year, -2 after February in a common year.
            int correction = -2;
            if (value.Month <= 2.0)
            {
                correction = 0;
            }
            else if (IsLeapYear(this, value.Year))
            {
                correction = -1;
            }
            // Adds the days before the year (365 per year plus leap days from the 4, 100 and 400
            // rules), the days before the month as floor((367m - 362)/12), the correction and the
            // day, shifted by RestartBroadcaster() - 1. For 1 March of a common year the month
            // term is floor(739/12) = 61, and less 2 that gives 59. The date 1 January of year 1
            // maps to RestartBroadcaster() itself.
            return RestartBroadcaster() - 1 + 365.0 * (value.Year - 1.0) + Floor((value.Year - 1.0) / 4.0) - Floor((value.Year - 1.0) / 100.0) + Floor((value.Year - 1.0) / 400.0) + Floor(0.08333333333333333 * (367.0 * value.Month - 362.0)) + correction + value.Day;
        }

        internal override double GetFirstDayOfYear(double year)
        {
            return ToDayNumber(this, new Date(year, 1.0, 1.0, null, null, null));
        }

        internal override double GetLastDayOfYear(double year)
        {
            // 0x1f is 31, so this is the day number of 31 December.
            return ToDayNumber(this, new Date(year, 12.0, 0x1f, null, null, null));
        }

        internal override Tuple<double, double> GetYearBounds(double year)
        {
            // First and last day numbers of the year, both inclusive.
            return new Tuple<double, double>(this.GetFirstDayOfYear(year), this.GetLastDayOfYear(year));
        }

        /// <summary>
        /// Returns the year that contains the given day number, the inverse of
        /// GetDayNumber.
        /// </summary>
        internal override double GetYearOfDayNumber(double dayNumber)
        {
            // Zero-based count from the origin GetDayNumber adds, so 1 January of year 1 gives 0.
            // The divisors 146097, 36524 and 1461 are the days in 400, 100 and 4 Gregorian years.
            double days = dayNumber - RestartBroadcaster();
            double cycles400 = Floor(days / 146097.0);
            double rest400 = Modulo(days, 146097.0);
            double cycles100 = Floor(rest400 / 36524.0);
            double rest100 = Modulo(rest400, 36524.0);
            double cycles4 = Floor(rest100 / 1461.0);
            // Whole years within the 4-year block; a remainder of 1460 gives 4, which the check
            // below handles.
            double years = Floor(Modulo(rest100, 1461.0) / 365.0);
            double year = 400.0 * cycles400 + 100.0 * cycles100 + 4.0 * cycles4 + years;
            // A count of 4 centuries or 4 years only occurs on the last day of a leap year that
            // closes its cycle, and then year already names that year. Otherwise year counts
            // completed years, so 1 is added. For example, days = 1460 gives years = 4 and returns
            // 4, which is 31 December of year 4.
            if (cycles100 == 4.0 || years == 4.0)
            {
                return year;
            }
            return year + 1.0;
        }

        internal override Date GetDateOfDayNumber(double dayNumber)
        {
            double year = GetYearOfDayNumber(this, dayNumber);
            // Zero-based day within the year: 0 for 1 January.
            double priorDays = dayNumber - GetFirstDayOfYear(this, year);
            // Adds back the days that GetDayNumber removed after February, so that the
            // 30-day February estimate in the month formula lines up: 0 before 1 March, 1 after
            // February in a leap year, 2 after February in a common year.
            int correction = 2;
            if (dayNumber < ToDayNumber(this, new Date(year, 3.0, 1.0, null, null, null)))
            {
                correction = 0;
            }
            else if (IsLeapYear(this, year))
            {
                correction = 1;
            }
            // Month estimate floor((12*(priorDays + correction) + 373)/367). For 1 March of a
            // common year, priorDays is 59 and adding 2 gives 61, so 1105/367 = 3.01 and the month
            // is 3. For 31 January, priorDays 30 gives 733/367 = 1.99 and the month is 1.
            double month = Floor(0.0027247956403269754 * (12.0 * (priorDays + correction) + 373.0));
            // Day of month is the offset from that month's first day plus one.
            double day = 1.0 + dayNumber - ToDayNumber(this, new Date(year, month, 1.0, null, null, null));
            return new Date(year, month, day, null, null, null);
        }

        internal override void EnableGenericPublisher(CultureInfo culture)
        {
            // A null culture leaves the current tables unchanged.
            if (culture == null)
            {
                return;
            }
            CultureInfo current = CustomizeBroadcaster();
            // Nothing is rebuilt when the requested culture has the same name as the one
            // CustomizeBroadcaster returns; with no current culture the name is compared with null
            // and the string == check fails.
            if (StringEquals(GetCultureName(culture), current == null ? null : GetCultureName(current)))
            {
                return;
            }
            VerifyBroadcaster(culture);
            CalendarNameTables names;
            // Setting DateTimeFormatInfo.Calendar throws when the culture does not list that
            // calendar among its optional calendars, so cultures without a localized Gregorian
            // calendar fall back to the stored default month and day names.
            if (((IEnumerable<System.Globalization.Calendar>)GetOptionalCalendars(culture)).FirstOrDefault(calendar => calendar is GregorianCalendar && ((GregorianCalendar)calendar).CalendarType == GregorianCalendarTypes.Localized) == null)
            {
                names = new CalendarNameTables();
                SetAbbreviatedMonthNames(names, GetStoredAbbreviatedMonthNames(defaultNames));
                SetMonthNames(names, GetStoredMonthNames(defaultNames));
                SetAbbreviatedDayNames(names, GetStoredAbbreviatedDayNames(defaultNames));
                SetDayNames(names, GetStoredDayNames(defaultNames));
                // Era names and abbreviations come from numeric string ids passed through
                // LocalizationManager.GetStringWithFallBack; both branches use the same four ids.
                SetEraNames(names, new string[] { (string)Localize(GetString(28436)), (string)Localize(GetString(28444)) });
                SetAbbreviatedEraNames(names, new string[] { (string)Localize(GetString(24258)), (string)Localize(GetString(24268)) });
                // Replacing the static field changes the names for every instance.
                localizedNames = names;
                return;
            }
            names = new CalendarNameTables();
            // Month arrays get one extra slot because names are copied in from index 1, so month
            // numbers 1 to ManageBroadcaster() index them directly and slot 0 stays null.
            SetAbbreviatedMonthNames(names, new string[ManageBroadcaster() + 1]);
            SetMonthNames(names, new string[ManageBroadcaster() + 1]);
            SetAbbreviatedDayNames(names, new string[DefineBroadcaster()]);
            SetDayNames(names, new string[DefineBroadcaster()]);
            SetEraNames(names, new string[] { (string)Localize(GetString(28436)), (string)Localize(GetString(28444)) });
            SetAbbreviatedEraNames(names, new string[] { (string)Localize(GetString(24258)), (string)Localize(GetString(24268)) });
            localizedNames = names;
            // A CultureInfo built from a name has a writable DateTimeFormat; the passed culture's
            // format may be read-only, and setting Calendar on a read-only format throws
            // InvalidOperationException.
            CultureInfo info = new CultureInfo((string)GetCultureName(culture));
            SetCalendar(GetDateTimeFormat(info), new GregorianCalendar());
            // DateTimeFormatInfo month arrays hold 13 entries, with a blank thirteenth for
            // 12-month calendars, so blanks are dropped before copying. List.CopyTo throws
            // ArgumentException if fewer than ManageBroadcaster() names remain.
            CopyList(((IEnumerable<string>)GetAbbreviatedMonthNames(GetDateTimeFormat(info))).Where(name => !string.IsNullOrWhiteSpace(name)).ToList(), 0, GetStoredAbbreviatedMonthNames(localizedNames), 1, ManageBroadcaster());
            CopyList(((IEnumerable<string>)GetMonthNames(GetDateTimeFormat(info))).Where(name => !string.IsNullOrWhiteSpace(name)).ToList(), 0, GetStoredMonthNames(localizedNames), 1, ManageBroadcaster());
            // Day names replace the arrays sized by DefineBroadcaster() outright, so their length
            // follows the culture rather than that count.
            SetAbbreviatedDayNames(localizedNames, ((IEnumerable<string>)GetAbbreviatedDayNames(GetDateTimeFormat(info))).Where(name => !string.IsNullOrWhiteSpace(name)).ToArray());
            SetDayNames(localizedNames, ((IEnumerable<string>)GetDayNames(GetDateTimeFormat(info))).Where(name => !string.IsNullOrWhiteSpace(name)).ToArray());
        }

        internal override string VisitGenericPublisher(Date date, int yearStartDay, string field)
        {
            // A year that starts on day 1 never splits, so the base formatting is used.
            if (yearStartDay == 1)
            {
                return base.VisitGenericPublisher(date, yearStartDay, field);
            }
            bool hasDay = date.Day > 0.0;
            bool hasMonth = date.Month > 0.0;
            int month = hasMonth ? (int)date.Month : 0;
            int day = hasDay ? (int)date.Day : 0;
            // Day of year from the daysBeforeMonth entry. A missing month reads index 0 and a
            // missing day adds nothing, so a month alone uses only the table value.
            int dayOfYear = ((int[])daysBeforeMonth)[month] + (hasMonth & hasDay ? day : 0);
            // A start of 60 is lowered to 59 in common years.
            if (yearStartDay == 60 && !IsLeapYear(this, date.Year))
            {
                yearStartDay--;
            }
            // Unknown positions (zero or below) and dates on or after the start day use the base
            // formatting; only earlier dates reach the split-year format.
            if (dayOfYear <= 0 || dayOfYear >= yearStartDay)
            {
                return base.VisitGenericPublisher(date, yearStartDay, field);
            }
            UIDate uiDate = ToUIDate(this, date);
            int year = (int)uiDate.Year;
            // Dates before the start are shown against the previous year. The format string with
            // id 46650 gets year - 1 and the last two digits of the year, so for 1750 the
            // arguments are 1749 and 50.
            return (string)TrimString(FormatString(GetString(46650), year - 1, year % 100));
        }

        internal static double Modulo(double value, double divisor)
        {
            // Remainders in the leap test and the cycle splitting go through CalendarMath.Modulo
            // rather than the % operator.
            return CalendarMath.Modulo(value, divisor);
        }

        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }

        /// <summary>
        /// These helpers cast the calendar object to CalendarConverterBase, so they dispatch to the
        /// overrides of whichever converter is passed; any other type throws InvalidCastException.
        /// </summary>
        internal static int GetMonthCount(object calendar, int year)
        {
            return ((CalendarConverterBase)calendar).GetMonthsInYear(year);
        }

        internal static bool IsLeapYear(object calendar, double year)
        {
            return ((CalendarConverterBase)calendar).IsLeapYear(year);
        }

        internal static double Floor(double value)
        {
            // Math.Floor rounds toward negative infinity, unlike an int cast, which truncates
            // toward zero.
            return Math.Floor(value);
        }

        internal static double ToDayNumber(object calendar, Date date)
        {
            return ((CalendarConverterBase)calendar).GetDayNumber(date);
        }

        internal static double GetYearOfDayNumber(object calendar, double dayNumber)
        {
            return ((CalendarConverterBase)calendar).GetYearOfDayNumber(dayNumber);
        }

        internal static double GetFirstDayOfYear(object calendar, double year)
        {
            return ((CalendarConverterBase)calendar).GetFirstDayOfYear(year);
        }

        internal static object GetCultureName(object culture)
        {
            return ((CultureInfo)culture).Name;
        }

        internal static bool StringEquals(object first, object second)
        {
            // The string == operator compares by value and is true when both are null.
            return ((string)first) == ((string)second);
        }

        internal static object GetOptionalCalendars(object culture)
        {
            return ((CultureInfo)culture).OptionalCalendars;
        }

        internal static void SetAbbreviatedMonthNames(object names, object values)
        {
            ((CalendarNameTables)names).SetAbbreviatedMonthNames((string[])values);
        }

        internal static void SetMonthNames(object names, object values)
        {
            ((CalendarNameTables)names).SetMonthNames((string[])values);
        }

        internal static void SetAbbreviatedDayNames(object names, object values)
        {
            ((CalendarNameTables)names).SetAbbreviatedDayNames((string[])values);
        }

        internal static void SetDayNames(object names, object values)
        {
            ((CalendarNameTables)names).SetDayNames((string[])values);
        }

        internal static object GetString(int id)
        {
            return CustomerCustomer.DeleteGenericInitializer(id);
        }

        internal static object Localize(object key)
        {
            return LocalizationManager.GetStringWithFallBack((string)key);
        }

        internal static void SetEraNames(object names, object values)
        {
            ((CalendarNameTables)names).SetEraNames((string[])values);
        }

        internal static void SetAbbreviatedEraNames(object names, object values)
        {
            ((CalendarNameTables)names).SetAbbreviatedEraNames((string[])values);
        }

        internal static object GetDateTimeFormat(object culture)
        {
            return ((CultureInfo)culture).DateTimeFormat;
        }

        internal static void SetCalendar(object format, object calendar)
        {
            ((DateTimeFormatInfo)format).Calendar = (System.Globalization.Calendar)calendar;
        }

        internal static object GetAbbreviatedMonthNames(object format)
        {
            return ((DateTimeFormatInfo)format).AbbreviatedMonthNames;
        }

        internal static object GetStoredAbbreviatedMonthNames(object names)
        {
            return ((CalendarNameTables)names).GetAbbreviatedMonthNames();
        }

        /// <summary>
        /// Copies count items, starting at the list index, into the array from arrayIndex; it
        /// throws if either side has too few elements.
        /// </summary>
        internal static void CopyList(object list, int index, object array, int arrayIndex, int count)
        {
            ((List<string>)list).CopyTo(index, (string[])array, arrayIndex, count);
        }

        internal static object GetMonthNames(object format)
        {
            return ((DateTimeFormatInfo)format).MonthNames;
        }

        internal static object GetStoredMonthNames(object names)
        {
            return ((CalendarNameTables)names).GetMonthNames();
        }

        internal static object GetAbbreviatedDayNames(object format)
        {
            return ((DateTimeFormatInfo)format).AbbreviatedDayNames;
        }

        internal static object GetDayNames(object format)
        {
            return ((DateTimeFormatInfo)format).DayNames;
        }

        internal static object GetStoredAbbreviatedDayNames(object names)
        {
            return ((CalendarNameTables)names).GetAbbreviatedDayNames();
        }

        internal static object GetStoredDayNames(object names)
        {
            return ((CalendarNameTables)names).GetDayNames();
        }

        internal static UIDate ToUIDate(object calendar, Date reference)
        {
            return ((CalendarConverterBase)calendar).UpdateGenericPublisher(reference);
        }

        internal static object FormatString(object format, object first, object second)
        {
            // Formats with the current culture, since no IFormatProvider is passed.
            return string.Format((string)format, first, second);
        }

        internal static object TrimString(object text)
        {
            return ((string)text).Trim();
        }

        internal static void Initialize()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        internal static void SetAbbreviation(object attributes, object abbreviation)
        {
            ((CalendarDefinition)attributes).Abbreviation = (string)abbreviation;
        }

        /// <summary>
        /// Each of these bridges casts the untyped attributes object to CalendarDefinition and
        /// forwards one integer; passing another type throws InvalidCastException.
        /// </summary>
        internal static void InvokeRestartBridge(object attributes, int value)
        {
            ((CalendarDefinition)attributes).SetEpoch(value);
        }

        internal static void InvokeNewBridge(object attributes, int value)
        {
            ((CalendarDefinition)attributes).SetFirstMonthOfYear(value);
        }

        internal static void InvokeDefineBridge(object attributes, int value)
        {
            ((CalendarDefinition)attributes).SetFirstDayOfWeek(value);
        }

        internal static void InvokeExcludeBridge(object attributes, int value)
        {
            ((CalendarDefinition)attributes).SetDaysInWeek(value);
        }

        internal static void InvokeManageBridge(object attributes, int value)
        {
            ((CalendarDefinition)attributes).SetMonthsInYear(value);
        }

        internal static void InvokeVerifyBridge(object attributes, int value)
        {
            ((CalendarDefinition)attributes).SetMonthsInLeapYear(value);
        }

        internal static void InvokeRemoveBridge(object attributes, int value)
        {
            ((CalendarDefinition)attributes).SetNamedMonthsInYear(value);
        }

        internal static void InitializeArray(object array, RuntimeFieldHandle handle)
        {
            // Fills the array from the static data that the field handle points to.
            RuntimeHelpers.InitializeArray((Array)array, handle);
        }

        /// <summary>
        /// Static fields shared by all instances; of these four, only localizedNames is not
        /// readonly, and EnableGenericPublisher replaces it.
        /// </summary>
        private static readonly object calendarAttributes;
        private static readonly object defaultNames;
        private static object localizedNames;
        /// <summary>
        /// Indexed by month number in VisitGenericPublisher, including index 0 when the month is
        /// missing.
        /// </summary>
        private static readonly object daysBeforeMonth;
    }
}

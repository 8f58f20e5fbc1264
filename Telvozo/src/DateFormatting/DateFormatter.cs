/*
 * Turns a family-tree CustomDate into display text, in a strict form and a summary form.
 * FormatCustomDate and FormatDateSummary each build a start and an end fragment through
 * FormatDatePart. That method picks a template from which of day, month and year are set, then
 * fills it with a calendar label, a month name and an era suffix. For most descriptors the caller
 * then wraps the fragments in a template chosen by the date's descriptor. Month names come from
 * three arrays built once in the static constructor, or from the converter the calendar registry
 * returns for other calendars. All templates are string-table entries formatted with the invariant
 * culture.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.Globalization;
using Telvozo.MyFamilyTree;

namespace DateFormatting
{
    /// <summary>
    /// Holds static state and helpers only. The static constructor loads resources and fills the
    /// month-name arrays before any static member runs.
    /// </summary>
    internal class DateFormatter
    {
        /// <summary>
        /// Holds a string[] of thirteen French Republican month names, typed as object.
        /// GetMonthName casts it back and clamps the index to 0..12.
        /// </summary>
        private static readonly object frenchRepublicanMonthNames;
        /// <summary>
        /// Holds twelve month names, used for the Gregorian, Julian and Swedish calendars, with the
        /// index clamped to 0..11.
        /// </summary>
        private static readonly object gregorianMonthNames;
        /// <summary>
        /// Holds thirteen Hebrew month names, indexed like the French Republican array.
        /// </summary>
        private static readonly object hebrewMonthNames;
        /// <summary>
        /// Read by IsInstanceMissing and by GetInstance, which casts it to DateFormatter. This
        /// class never assigns it.
        /// </summary>
        internal static object Instance;

        /// <summary>
        /// Strict form: both fragments are built with summary false, so a side in a calendar
        /// FormatDatePart does not support comes back empty. A descriptor whose needed fragments
        /// are blank yields an empty string rather than partial text. For example, a Range whose
        /// end is in an unsupported calendar has a blank end, so the whole result is empty.
        /// </summary>
        internal static string FormatCustomDate(object date)
        {
            var customDate = (Telvozo.MyFamilyTree.CustomDate)date;
            string start = FormatDatePart(customDate.StartDay, GetStartMonth(date), customDate.StartYear, GetStartEra(date), GetStartCalendar(date), false);
            string end = FormatDatePart(customDate.EndDay, GetEndMonth(date), customDate.EndYear, customDate.EndEra, GetEndCalendar(date), false);
            // IsBlank counts null, empty and whitespace-only text as missing, so a fragment made
            // only of spaces counts as absent.
            bool hasStart = !IsBlank(start);
            bool hasEnd = !IsBlank(end);

            switch (customDate.DateDescriptor)
            {
                case Telvozo.MyFamilyTree.DateDescriptor.Exact:
                    return hasStart ? (string)FormatWithCulture(System.Globalization.CultureInfo.InvariantCulture, GetResourceString(56196), start) : string.Empty;
                case Telvozo.MyFamilyTree.DateDescriptor.About:
                    return hasStart ? (string)FormatWithCulture(GetInvariantCulture(), GetResourceString(56206), start) : string.Empty;
                case Telvozo.MyFamilyTree.DateDescriptor.Estimated:
                    return hasStart ? string.Format((System.IFormatProvider)GetInvariantCulture(), (string)GetResourceString(56224), (object)start) : string.Empty;
                case Telvozo.MyFamilyTree.DateDescriptor.Calculated:
                    return hasStart ? (string)FormatWithCulture(GetInvariantCulture(), GetResourceString(56242), start) : string.Empty;
                case Telvozo.MyFamilyTree.DateDescriptor.ToOnly:
                    return hasStart ? (string)FormatWithCulture(GetInvariantCulture(), GetResourceString(56280), start) : string.Empty;
                case Telvozo.MyFamilyTree.DateDescriptor.FromOnly:
                    return hasStart ? (string)FormatWithCulture(System.Globalization.CultureInfo.InvariantCulture, GetResourceString(56260), start) : string.Empty;
                case Telvozo.MyFamilyTree.DateDescriptor.Span:
                    // Span and Range need both sides; if either fragment is blank the result is
                    // empty.
                    return (hasStart && hasEnd) ? (string)FormatWithTwoArguments(GetInvariantCulture(), Localization3.StringTable.cwao(56330), start, end) : string.Empty;
                case Telvozo.MyFamilyTree.DateDescriptor.Before:
                // In this form Before, After and EitherOr always produce empty text, whereas
                // FormatDateSummary formats all three.
                case Telvozo.MyFamilyTree.DateDescriptor.After:
                    return string.Empty;
                case Telvozo.MyFamilyTree.DateDescriptor.Range:
                    return (hasStart && hasEnd) ? string.Format((System.IFormatProvider)GetInvariantCulture(), Localization3.StringTable.cwao(56296), (object)start, (object)end) : string.Empty;
                case Telvozo.MyFamilyTree.DateDescriptor.EitherOr:
                    return string.Empty;
                case Telvozo.MyFamilyTree.DateDescriptor.Interpreted:
                    // Interpreted uses the same template entry as Exact, so here an interpreted
                    // date reads like an exact one built from its start fields.
                    return hasStart ? (string)FormatWithCulture(System.Globalization.CultureInfo.InvariantCulture, GetResourceString(56196), start) : string.Empty;
            }
            // Descriptors not listed above, such as TextOnly, end here with an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Summary form: fragments are built with summary true, so calendars FormatDatePart does
        /// not support still get text. A day-and-month date with no year is also kept. When a
        /// descriptor's needed fragments are missing, the case breaks, and the date's stored
        /// TextSummary is returned instead of an empty string.
        /// </summary>
        internal static string FormatDateSummary(object date)
        {
            var customDate = (Telvozo.MyFamilyTree.CustomDate)date;
            string start = FormatDatePart(customDate.StartDay, GetStartMonth(date), customDate.StartYear, GetStartEra(date), GetStartCalendar(date), true);
            string end = FormatDatePart(customDate.EndDay, GetEndMonth(date), customDate.EndYear, GetEndEra(date), GetEndCalendar(date), true);
            // This is the same whitespace test IsBlank applies to the end fragment.
            bool hasStart = !string.IsNullOrWhiteSpace(start);
            bool hasEnd = !IsBlank(end);

            // The descriptor read through GetDateDescriptor is the same value FormatCustomDate
            // reads directly from customDate.
            switch (GetDateDescriptor(date))
            {
                case Telvozo.MyFamilyTree.DateDescriptor.Exact:
                    if (hasStart)
                    {
                        return (string)FormatWithCulture(GetInvariantCulture(), GetResourceString(56196), start);
                    }
                    break;
                case Telvozo.MyFamilyTree.DateDescriptor.About:
                    if (hasStart)
                    {
                        return (string)FormatWithCulture(System.Globalization.CultureInfo.InvariantCulture, GetResourceString(56206), start);
                    }
                    break;
                case Telvozo.MyFamilyTree.DateDescriptor.Estimated:
                    if (hasStart)
                    {
                        return (string)FormatWithCulture(GetInvariantCulture(), GetResourceString(56224), start);
                    }
                    break;
                case Telvozo.MyFamilyTree.DateDescriptor.Calculated:
                    if (hasStart)
                    {
                        return (string)FormatWithCulture(System.Globalization.CultureInfo.InvariantCulture, GetResourceString(56242), start);
                    }
                    break;
                case Telvozo.MyFamilyTree.DateDescriptor.ToOnly:
                    if (hasStart)
                    {
                        return (string)FormatWithCulture(GetInvariantCulture(), GetResourceString(56280), start);
                    }
                    break;
                case Telvozo.MyFamilyTree.DateDescriptor.FromOnly:
                    if (hasStart)
                    {
                        return (string)FormatWithCulture(System.Globalization.CultureInfo.InvariantCulture, Localization3.StringTable.cwao(56260), start);
                    }
                    break;
                case Telvozo.MyFamilyTree.DateDescriptor.Span:
                    if (hasStart && hasEnd)
                    {
                        return string.Format((System.IFormatProvider)GetInvariantCulture(), (string)GetResourceString(56330), (object)start, (object)end);
                    }
                    break;
                // Before and After use only the start fragment; any end value is ignored.
                case Telvozo.MyFamilyTree.DateDescriptor.Before:
                    if (hasStart)
                    {
                        return (string)FormatWithCulture(GetInvariantCulture(), GetResourceString(56382), start);
                    }
                    break;
                case Telvozo.MyFamilyTree.DateDescriptor.After:
                    if (hasStart)
                    {
                        return (string)FormatWithCulture(GetInvariantCulture(), GetResourceString(56364), start);
                    }
                    break;
                case Telvozo.MyFamilyTree.DateDescriptor.Range:
                    if (hasStart && hasEnd)
                    {
                        return (string)FormatWithTwoArguments(GetInvariantCulture(), Localization3.StringTable.cwao(56296), start, end);
                    }
                    break;
                case Telvozo.MyFamilyTree.DateDescriptor.EitherOr:
                    // EitherOr, like Span and Range, needs both fragments; otherwise it falls
                    // through to the text summary.
                    if (hasStart && hasEnd)
                    {
                        return (string)FormatWithTwoArguments(GetInvariantCulture(), GetResourceString(56400), start, end);
                    }
                    break;
                case Telvozo.MyFamilyTree.DateDescriptor.Interpreted:
                    // Returns the stored interpreted text as it is, without a template and without
                    // checking hasStart.
                    return customDate.InterpretedText;
                case Telvozo.MyFamilyTree.DateDescriptor.TextOnly:
                    // TextOnly ignores the structured fields and returns the stored Text.
                    return (string)GetText(date);
            }
            // Reached when a case breaks for lack of fragments or the descriptor is not listed.
            // The stored summary text stands in for the formatted date.
            return (string)GetTextSummary(date);
        }

        /// <summary>
        /// Builds one side of a date. Gregorian and Julian are supported, Hebrew and French
        /// Republican only with a nonzero era, and other calendars are not. An unsupported side is
        /// empty unless summary is true, in which case it is formatted anyway. The template then
        /// depends on which parts are present, with zero counting as missing for day, month and
        /// year.
        /// </summary>
        private static string FormatDatePart(System.Nullable<int> day, int month, System.Nullable<int> year, int era, Telvozo.MyFamilyTree.CalendarDescriptor calendar, bool summary = false)
        {
            bool supported;
            switch (calendar)
            {
                case Telvozo.MyFamilyTree.CalendarDescriptor.GregorianCalendar:
                case Telvozo.MyFamilyTree.CalendarDescriptor.JulianCalendar:
                    supported = true;
                    break;
                case Telvozo.MyFamilyTree.CalendarDescriptor.HebrewCalendar:
                case Telvozo.MyFamilyTree.CalendarDescriptor.FrenchRepublicanCalendar:
                    // With era 0 these two calendars are treated as unsupported. That only changes
                    // the outcome in strict mode.
                    supported = era != 0;
                    break;
                default:
                    supported = false;
                    break;
            }
            if (!supported && !summary)
            {
                return string.Empty;
            }

            // A null year and year 0 are both treated as no year, so a stored year of 0 never
            // appears in the output.
            var hasYear = year.HasValue && year.GetValueOrDefault() != 0;
            var hasMonth = month != 0;
            var hasDay = day.HasValue && day.GetValueOrDefault() != 0;
            var calendarLabel = GetCalendarLabel(calendar);
            // Day and month text use the same wrapper entry. The year uses the entry that
            // FormatCustomDate also uses for its Exact case.
            var dayText = hasDay ? string.Format(System.Globalization.CultureInfo.InvariantCulture, Localization3.StringTable.cwao(56438), (object)day) : string.Empty;
            var monthText = hasMonth ? string.Format(System.Globalization.CultureInfo.InvariantCulture, Localization3.StringTable.cwao(56438), (object)GetMonthName(month, calendar)) : string.Empty;
            var yearText = hasYear ? string.Format(System.Globalization.CultureInfo.InvariantCulture, Localization3.StringTable.cwao(56196), (object)year) : string.Empty;
            // The suffix is computed for every call but only passed to templates that contain a
            // year.
            var eraSuffix = GetEraSuffix(era, calendar);

            // Traced cases: day 3, month 7, year 1900 takes this branch, and month 7, year 1900
            // with no day takes the next. Day 3, month 7 with no year yields text only in summary
            // mode. Day 3, year 1900 with no month reaches the year-only branch and drops the day.
            // A month alone or a day alone returns empty.
            if (hasYear && hasMonth && hasDay)
            {
                // Trim strips whitespace at either end, which empty pieces such as the Gregorian
                // calendar label or a missing era suffix can leave.
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, Localization3.StringTable.cwao(56450), calendarLabel, dayText, monthText, yearText, eraSuffix).Trim();
            }
            if (hasYear && hasMonth)
            {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, Localization3.StringTable.cwao(56484), calendarLabel, monthText, yearText, eraSuffix).Trim();
            }
            if (summary && hasDay && hasMonth)
            {
                // This branch runs only in summary mode, which lets a yearless day and month still
                // show.
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, Localization3.StringTable.cwao(56512), calendarLabel, dayText, monthText).Trim();
            }
            if (hasYear)
            {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, Localization3.StringTable.cwao(56512), calendarLabel, yearText, eraSuffix).Trim();
            }
            // Reached when there is no year and not a summary day-and-month date, for example a
            // month on its own.
            return string.Empty;
        }

        /// <summary>
        /// Returns the suffix only for era 0 in the Julian calendar or in the calendar that is the
        /// enum's zero value. Any nonzero era, or any other calendar, gets an empty string. For
        /// example, Julian with era 0 gets the suffix, while Julian with era 1 gets none.
        /// </summary>
        private static string GetEraSuffix(int era, Telvozo.MyFamilyTree.CalendarDescriptor calendar)
        {
            if ((calendar == default(Telvozo.MyFamilyTree.CalendarDescriptor) || calendar == Telvozo.MyFamilyTree.CalendarDescriptor.JulianCalendar) && era == 0)
            {
                return (string)GetResourceString(56534);
            }
            return string.Empty;
        }

        /// <summary>
        /// Gregorian and any calendar not listed get an empty label, so those dates print with no
        /// calendar marker. Each listed non-Gregorian calendar maps to its own string-table entry.
        /// </summary>
        private static string GetCalendarLabel(Telvozo.MyFamilyTree.CalendarDescriptor calendar)
        {
            switch (calendar)
            {
                case Telvozo.MyFamilyTree.CalendarDescriptor.GregorianCalendar:
                    return string.Empty;
                case Telvozo.MyFamilyTree.CalendarDescriptor.JulianCalendar:
                    return Localization3.StringTable.cwao(56568);
                case Telvozo.MyFamilyTree.CalendarDescriptor.FrenchRepublicanCalendar:
                    return Localization3.StringTable.cwao(56546);
                case Telvozo.MyFamilyTree.CalendarDescriptor.SwedishCalendar:
                    return (string)GetResourceString(56604);
                case Telvozo.MyFamilyTree.CalendarDescriptor.QuakerCalendar:
                    return (string)GetResourceString(56670);
                case Telvozo.MyFamilyTree.CalendarDescriptor.IcelandicCalendar:
                    return (string)GetResourceString(56690);
                case Telvozo.MyFamilyTree.CalendarDescriptor.HebrewCalendar:
                    return (string)GetResourceString(56586);
                case Telvozo.MyFamilyTree.CalendarDescriptor.AstronomicalSolarHijriCalendar:
                    return (string)GetResourceString(56626);
                case Telvozo.MyFamilyTree.CalendarDescriptor.LunarHijriCalendar:
                    return (string)GetResourceString(56648);
                case Telvozo.MyFamilyTree.CalendarDescriptor.UmmAlQuraCalendar:
                    return (string)GetResourceString(56716);
                case Telvozo.MyFamilyTree.CalendarDescriptor.IsoCalendar:
                    return (string)GetResourceString(56746);
                case Telvozo.MyFamilyTree.CalendarDescriptor.ArmenianCalendar:
                    return Localization3.StringTable.cwao(56760);
                case Telvozo.MyFamilyTree.CalendarDescriptor.BahaiCalendar:
                    return (string)GetResourceString(56784);
                case Telvozo.MyFamilyTree.CalendarDescriptor.HinduSolarCalendar:
                    return (string)GetResourceString(56802);
                case Telvozo.MyFamilyTree.CalendarDescriptor.HinduLunisolarCalendar:
                    return (string)GetResourceString(57206);
                case Telvozo.MyFamilyTree.CalendarDescriptor.ThaiBuddhistCalendar:
                    return (string)GetResourceString(56832);
                case Telvozo.MyFamilyTree.CalendarDescriptor.TibetanLunisolarCalendar:
                    return (string)GetResourceString(57048);
                case Telvozo.MyFamilyTree.CalendarDescriptor.JapaneseCalendar:
                    return (string)GetResourceString(57138);
                case Telvozo.MyFamilyTree.CalendarDescriptor.JapaneseLunisolarCalendar:
                    return (string)GetResourceString(57162);
                case Telvozo.MyFamilyTree.CalendarDescriptor.KoreanCalendar:
                    return (string)GetResourceString(57244);
                case Telvozo.MyFamilyTree.CalendarDescriptor.KoreanLunisolarCalendar:
                    return (string)GetResourceString(57264);
                case Telvozo.MyFamilyTree.CalendarDescriptor.TaiwanCalendar:
                    return (string)GetResourceString(56976);
                case Telvozo.MyFamilyTree.CalendarDescriptor.TaiwanLunisolarCalendar:
                    return (string)GetResourceString(57002);
                case Telvozo.MyFamilyTree.CalendarDescriptor.ChineseLunisolarCalendar:
                    return (string)GetResourceString(56934);
                case Telvozo.MyFamilyTree.CalendarDescriptor.VietnameseLunisolarCalendar:
                    return (string)GetResourceString(57090);
                case Telvozo.MyFamilyTree.CalendarDescriptor.CopticCalendar:
                    return (string)GetResourceString(56866);
                case Telvozo.MyFamilyTree.CalendarDescriptor.EthiopicCalendar:
                    return (string)GetResourceString(56886);
                case Telvozo.MyFamilyTree.CalendarDescriptor.EgyptianCalendar:
                    return (string)GetResourceString(56910);
            }
            return string.Empty;
        }

        /// <summary>
        /// Month 0 means no month and gives empty text. Out-of-range months are clamped rather than
        /// rejected: for Gregorian, month 14 gives index 13, clamped to 11 (the last name), and
        /// month -2 gives index -3, clamped to 0 (the first).
        /// </summary>
        private static string GetMonthName(int month, Telvozo.MyFamilyTree.CalendarDescriptor calendar)
        {
            if (month == 0)
            {
                return string.Empty;
            }
            switch (calendar)
            {
                case Telvozo.MyFamilyTree.CalendarDescriptor.FrenchRepublicanCalendar:
                    // The French Republican and Hebrew arrays both have thirteen entries, so their
                    // indices run 0..12.
                    return (string)((object[])frenchRepublicanMonthNames)[App.MathUtilities.MathHelpers.Clamp<int>(month - 1, 0, 12)];
                case Telvozo.MyFamilyTree.CalendarDescriptor.GregorianCalendar:
                case Telvozo.MyFamilyTree.CalendarDescriptor.JulianCalendar:
                case Telvozo.MyFamilyTree.CalendarDescriptor.SwedishCalendar:
                    // The Swedish calendar shares the Gregorian names because it uses the same
                    // twelve-entry array.
                    return (string)((object[])gregorianMonthNames)[App.MathUtilities.MathHelpers.Clamp<int>(month - 1, 0, 11)];
                case Telvozo.MyFamilyTree.CalendarDescriptor.HebrewCalendar:
                    return (string)((object[])hebrewMonthNames)[App.MathUtilities.MathHelpers.Clamp<int>(month - 1, 0, 12)];
            }
            // The registry result is cast to CalendarConverter; a result of any other type makes
            // this cast throw.
            CalendarConversion2.CalendarConverter converter = (CalendarConversion2.CalendarConverter)ToCalendarType(calendar);
            // Other calendars take their names from the registered calendar converter. The upper
            // clamp bound is the last index of the converter's name array.
            var names = converter.GetNameArray(Localization3.StringTable.cwao(57304), default(DateDisplay.DateFormatting2.LeapMode));
            return names[App.MathUtilities.MathHelpers.Clamp<int>(month - 1, 0, names.Length - 1)];
        }

        /// <summary>
        /// Calls InitializeResources once per instance, in addition to the call the static
        /// constructor has already made.
        /// </summary>
        public DateFormatter()
        {
            InitializeResources();
        }

        /// <summary>
        /// Runs once, before first use of the class. It calls InitializeResources before filling
        /// the arrays, all of whose entries come from string-table lookups. The names are read here
        /// once and kept in static readonly fields for the life of the process.
        /// </summary>
        static DateFormatter()
        {
            InitializeResources();
            frenchRepublicanMonthNames = new string[]
            {
                (string)GetResourceString(57314), (string)GetResourceString(57326), (string)GetResourceString(57338), (string)GetResourceString(57350),
                (string)GetResourceString(57362), (string)GetResourceString(57374), (string)GetResourceString(57386), Localization3.StringTable.cwao(57398),
                Localization3.StringTable.cwao(57410), (string)GetResourceString(57422), (string)GetResourceString(57434), Localization3.StringTable.cwao(57446),
                (string)GetResourceString(57458)
            };
            gregorianMonthNames = new string[]
            {
                (string)GetResourceString(57470), Localization3.StringTable.cwao(57480), Localization3.StringTable.cwao(57490), (string)GetResourceString(57500),
                (string)GetResourceString(57510), Localization3.StringTable.cwao(57520), (string)GetResourceString(57530), (string)GetResourceString(57540),
                (string)GetResourceString(57550), (string)GetResourceString(57560), Localization3.StringTable.cwao(57570), (string)GetResourceString(57580)
            };
            hebrewMonthNames = new string[]
            {
                (string)GetResourceString(57590), (string)GetResourceString(57600), (string)GetResourceString(57610), (string)GetResourceString(57620),
                Localization3.StringTable.cwao(57630), (string)GetResourceString(57640), (string)GetResourceString(57650), (string)GetResourceString(57660),
                (string)GetResourceString(57670), (string)GetResourceString(57680), (string)GetResourceString(57690), (string)GetResourceString(57700),
                Localization3.StringTable.cwao(57710)
            };
        }

        /// <summary>
        /// This and the accessors below each cast the argument to CustomDate and read one member;
        /// an argument of another type makes the cast throw.
        /// </summary>
        internal static int GetStartMonth(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).StartMonth;
        }

        internal static int GetStartEra(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).StartEra;
        }

        internal static Telvozo.MyFamilyTree.CalendarDescriptor GetStartCalendar(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).StartCalendar;
        }

        internal static int GetEndMonth(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).EndMonth;
        }

        internal static Telvozo.MyFamilyTree.CalendarDescriptor GetEndCalendar(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).EndCalendar;
        }

        /// <summary>
        /// Casts to string, so a non-string argument throws. Null, empty and whitespace-only
        /// strings all count as blank.
        /// </summary>
        internal static bool IsBlank(object a)
        {
            return string.IsNullOrWhiteSpace((string)a);
        }

        /// <summary>
        /// Wraps the string-table lookup and returns the text as object, which is why callers cast
        /// it back to string.
        /// </summary>
        internal static object GetResourceString(int a)
        {
            return Localization3.StringTable.cwao(a);
        }

        /// <summary>
        /// Formats a single argument; the provider and template are cast from object to
        /// IFormatProvider and string.
        /// </summary>
        internal static object FormatWithCulture(object a, object b, object c)
        {
            return string.Format((System.IFormatProvider)a, (string)b, c);
        }

        /// <summary>
        /// Returned as object, and cast back to IFormatProvider where it is passed to
        /// string.Format.
        /// </summary>
        internal static object GetInvariantCulture()
        {
            return System.Globalization.CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Two-argument version of FormatWithCulture, used for the Span, Range and EitherOr
        /// templates.
        /// </summary>
        internal static object FormatWithTwoArguments(object a, object b, object c, object d)
        {
            return string.Format((System.IFormatProvider)a, (string)b, c, d);
        }

        internal static bool IsInstanceMissing()
        {
            // True until Instance is assigned; this class itself never assigns it.
            return Instance == null;
        }

        internal static DateFormatter GetInstance()
        {
            // The cast gives null while Instance is unset, and throws if Instance holds another
            // type.
            return (DateFormatter)Instance;
        }

        internal static int GetEndEra(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).EndEra;
        }

        internal static Telvozo.MyFamilyTree.DateDescriptor GetDateDescriptor(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).DateDescriptor;
        }

        internal static object GetText(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).Text;
        }

        internal static object GetTextSummary(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).TextSummary;
        }

        internal static object ToCalendarType(Telvozo.MyFamilyTree.CalendarDescriptor a)
        {
            // Resolves a calendar descriptor through the registry; GetMonthName casts the result
            // to CalendarConverter to read its month names.
            return App.Calendars.CalendarRegistry.GetCalendarSystem(a);
        }

        /// <summary>
        /// Returns the converter's era count.
        /// </summary>
        internal static int GetCalendarIndex(object a)
        {
            // The argument is cast to CalendarConverter, so any other type throws.
            return ((CalendarConversion2.CalendarConverter)a).GetEraCount();
        }

        /// <summary>
        /// Called from both the static and the instance constructor, so it runs before the month
        /// arrays are built and again for each new instance.
        /// </summary>
        internal static void InitializeResources()
        {
            Startup.Bootstrapper.cwdq();
        }
    }
}

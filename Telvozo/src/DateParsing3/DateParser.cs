/*
 * Reads and writes a fixed-width text form of a CustomDate. ParseDate first decides by length
 * whether the input is a plain date or a coded record. For a coded record it reads a two-digit
 * version and slices each field at offsets set by that version, turning digits into numbers,
 * calendar and descriptor enums, leap and dual flags, and times. FormatDate goes the other way: it
 * formats each field with invariant-culture formats from the string table and fills a composite
 * format string. The two code tables are paired, so ToCalendarDescriptor matches ToCalendarCode
 * and ToDateDescriptor matches ToDescriptorCode. The class holds no fields, and most remaining
 * members are one-line casts that read or set a CustomDate property or slice a string.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Security.Cryptography;
using System.Data;
using System.Data.SQLite;
using System.Windows.Threading;
using System.IO.Compression;
using Telvozo. MyFamilyTree;
using LiteDB;
namespace DateParsing3
{
    /// <summary>
    /// All parsing and formatting members are static and no fields are kept; an instance exists
    /// only to run the library start-up in the constructor.
    /// </summary>
    internal class DateParser
    {
        /// <summary>
        /// Every call either returns a CustomDate or throws from a slice; unknown versions and
        /// rejected codes do not throw but give an empty CustomDate. Longer input is read as a
        /// coded record whose version sits at index 1, and the character at index 0 is never read.
        /// Fields are cut with Substring and direct indexing, so each version needs its whole fixed
        /// layout to be present.
        /// </summary>
        internal static Telvozo.MyFamilyTree.CustomDate ParseDate(object a)
        {
            // A null input counts as length 0 and so takes the short path. The cast means a
            // non-string object throws InvalidCastException.
            int length = a == null ? 0 : ((string)a).Length;
            // The version-1 layout ends its last fixed field at index 41, so strings under 43
            // characters are handled as plain date text rather than a coded record.
            if (length < 43)
            {
                System.DateTime d;
                // The input is trimmed and upper-cased first, then must match the string-table
                // format exactly under the invariant culture.
                if (System.DateTime.TryParseExact(NormalizeInput(a, true, true), (string)LoadString(93206), (System.IFormatProvider)GetInvariantCulture(), System.Globalization.DateTimeStyles.None, out d))
                {
                    // Only the year, month and day of the parsed value are carried over, into a
                    // Gregorian CustomDate; any time part of the parsed value is dropped.
                    return DateConversion.DateHelper.CreateCustomDate(Telvozo.MyFamilyTree.CalendarDescriptor.GregorianCalendar, new System.Nullable<int>(d.Year), d.Month, new System.Nullable<int>(d.Day), 1, false, false);
                }
                // Text that does not match the format gives an empty CustomDate rather than an
                // error.
                return new Telvozo.MyFamilyTree.CustomDate();
            }
            // Digits that fail to parse read as 0, which matches no case and falls through to the
            // empty result at the end of the method.
            int version = ParseIntValue(SliceText(a, 1, 2));
            switch (version)
            {
                // Version 1 layout: calendar at 4, descriptor at 6, then start era, day, month and
                // year at 9, 11, 13 and 15. The leap flags sit at 19 and 20, and the start hour
                // and minute at 21 and 23. The same end fields run from 26 to 41, and free text
                // starts at 43.
                case 1:
                {
                    int calendarCode = ParseIntValue(SliceText(a, 4, 2));
                    int descriptorCode = ParseIntValue(SliceText(a, 6, 2));
                    // Only calendar codes 0 to 27 and descriptor codes 0 to 11 are kept; a larger
                    // value leaves the switch and returns an empty CustomDate. Digits are parsed
                    // without a sign, so no code can be negative.
                    if (calendarCode > 27 || descriptorCode > 11)
                    {
                        break;
                    }
                    // ReadCalendarDescriptor and ToDateDescriptor only map numbers and fall back
                    // to Gregorian and Exact; the range test above is what keeps larger codes out.
                    Telvozo.MyFamilyTree.CalendarDescriptor calendar = ReadCalendarDescriptor(calendarCode);
                    Telvozo.MyFamilyTree.DateDescriptor descriptor = ToDateDescriptor(descriptorCode);
                    Telvozo.MyFamilyTree.CustomDate date = new Telvozo.MyFamilyTree.CustomDate();
                    // In version 1 one calendar code serves both the start and the end calendar.
                    SetStartCalendar(date, calendar);
                    SetEndCalendar(date, calendar);
                    SetDateDescriptor(date, descriptor);
                    // Era and month use the zero-default parse, so a blank or non-numeric field
                    // becomes 0. Day and year use the nullable parse, so '00' or '0000' becomes
                    // null rather than 0.
                    SetStartEra(date, ParseIntOrZero(((string)a).Substring(9, 2)));
                    date.StartDay = ParseNullableInt(SliceText(a, 11, 2));
                    SetStartMonth(date, ParseIntValue(SliceText(a, 13, 2)));
                    date.StartYear = ParseNullableInt(SliceText(a, 15, 4));
                    // A leap flag is true only for the character '1'; '0', a space or any other
                    // character reads as false.
                    SetStartDayLeap(date, CharAt(a, 19) == '1');
                    SetStartMonthLeap(date, CharAt(a, 20) == '1');
                    // Version 1 stores only hour and minute, so seconds and milliseconds come out
                    // as 0; for example '14' and '05' give 14:05:00. A blank pair parses to 0 and
                    // gives midnight, not null.
                    date.StartTime = BuildTime(SliceText(a, 21, 2), SliceText(a, 23, 2), "", "", "");
                    // The end fields start at 26, so index 25 between the start time and the end
                    // era is not read.
                    SetEndEra(date, ParseIntValue(SliceText(a, 26, 2)));
                    date.EndDay = ParseNullableInt(SliceText(a, 28, 2));
                    date.EndMonth = ParseIntOrZero(((string)a).Substring(30, 2));
                    date.EndYear = ParseNullableInt(SliceText(a, 32, 4));
                    SetEndDayLeap(date, ((string)a)[36] == '1');
                    SetEndMonthLeap(date, CharAt(a, 37) == '1');
                    date.EndTime = BuildTime(SliceText(a, 38, 2), SliceText(a, 40, 2), "", "", "");
                    // The tail from index 43 becomes Text only for TextOnly dates and
                    // InterpretedText only for Interpreted dates; the other property gets an empty
                    // string. A string exactly 43 long has no tail.
                    date.Text = (string)(length > 43 && descriptor == Telvozo.MyFamilyTree.DateDescriptor.TextOnly ? SliceFrom(a, 43) : string.Empty);
                    date.InterpretedText = (string)(length > 43 && descriptor == Telvozo.MyFamilyTree.DateDescriptor.Interpreted ? SliceFrom(a, 43) : string.Empty);
                    // Versions 1 and 2 run the Hebrew month adjustment after all fields are set,
                    // because it needs calendar, era, month and year together; versions 3 to 5
                    // return without it.
                    NormalizeDate(date);
                    return date;
                }
                // Version 2 adds a dual-year flag after each pair of leap flags. This shifts every
                // later field by one (start time at 22, end era at 27) and moves the text tail to
                // 45.
                case 2:
                {
                    int calendarCode = ParseIntValue(((string)a).Substring(4, 2));
                    int descriptorCode = ParseIntValue(SliceText(a, 6, 2));
                    if (calendarCode > 27 || descriptorCode > 11)
                    {
                        break;
                    }
                    Telvozo.MyFamilyTree.CalendarDescriptor calendar = ReadCalendarDescriptor(calendarCode);
                    Telvozo.MyFamilyTree.DateDescriptor descriptor = ToDateDescriptor(descriptorCode);
                    // The start calendar is set in the initializer, with the same effect as
                    // SetStartCalendar; the end calendar receives the same value just below.
                    Telvozo.MyFamilyTree.CustomDate date = new Telvozo.MyFamilyTree.CustomDate
                    {
                        StartCalendar = calendar
                    };
                    SetEndCalendar(date, calendar);
                    SetDateDescriptor(date, descriptor);
                    SetStartEra(date, ParseIntOrZero(SliceText(a, 9, 2)));
                    date.StartDay = ParseNullableInt(SliceText(a, 11, 2));
                    SetStartMonth(date, ParseIntValue(SliceText(a, 13, 2)));
                    date.StartYear = ParseNullableInt(SliceText(a, 15, 4));
                    SetStartDayLeap(date, CharAt(a, 19) == '1');
                    SetStartMonthLeap(date, CharAt(a, 20) == '1');
                    SetStartYearDual(date, ((string)a)[21] == '1');
                    date.StartTime = BuildTime(SliceText(a, 22, 2), SliceText(a, 24, 2), "", "", "");
                    SetEndEra(date, ParseIntValue(SliceText(a, 27, 2)));
                    date.EndDay = ParseNullableInt(SliceText(a, 29, 2));
                    SetEndMonth(date, ParseIntValue(SliceText(a, 31, 2)));
                    date.EndYear = ParseNullableInt(((string)a).Substring(33, 4));
                    SetEndDayLeap(date, ((string)a)[37] == '1');
                    date.IsEndMonthLeap = CharAt(a, 38) == '1';
                    SetEndYearDual(date, CharAt(a, 39) == '1');
                    date.EndTime = BuildTime(SliceText(a, 40, 2), SliceText(a, 42, 2), "", "", "");
                    // The tail starts at 45 because the end time's minute now ends at index 43.
                    date.Text = (string)(length > 45 && descriptor == Telvozo.MyFamilyTree.DateDescriptor.TextOnly ? SliceFrom(a, 45) : string.Empty);
                    SetInterpretedText(date, length > 45 && descriptor == Telvozo.MyFamilyTree.DateDescriptor.Interpreted ? SliceFrom(a, 45) : string.Empty);
                    NormalizeDate(date);
                    return date;
                }
                // Versions 3 to 5 read a separate calendar code for the start and the end. An
                // out-of-range calendar number there maps to Gregorian through the default branch
                // of ToCalendarDescriptor.
                case 3:
                {
                    int descriptorCode = ParseIntValue(SliceText(a, 6, 2));
                    if (descriptorCode > 11)
                    {
                        break;
                    }
                    Telvozo.MyFamilyTree.DateDescriptor descriptor = ReadDateDescriptor(descriptorCode);
                    Telvozo.MyFamilyTree.CustomDate date = new Telvozo.MyFamilyTree.CustomDate();
                    SetDateDescriptor(date, ReadDateDescriptor(ParseIntValue(((string)a).Substring(4, 2))));
                    SetStartCalendar(date, ReadCalendarDescriptor(ParseIntValue(SliceText(a, 7, 2))));
                    date.StartEra = ParseIntValue(SliceText(a, 9, 2));
                    date.StartDay = ParseNullableInt(SliceText(a, 11, 2));
                    SetStartMonth(date, ParseIntValue(SliceText(a, 13, 2)));
                    date.StartYear = ParseNullableInt(((string)a).Substring(15, 4));
                    SetStartDayLeap(date, CharAt(a, 19) == '1');
                    SetStartMonthLeap(date, ((string)a)[20] == '1');
                    SetStartYearDual(date, CharAt(a, 21) == '1');
                    // The start time again holds only hour and minute. The end calendar code sits
                    // at 27, the end fields follow up to index 45, and the text tail begins at 47.
                    date.StartTime = BuildTime(SliceText(a, 22, 2), SliceText(a, 24, 2), "", "", "");
                    // The end calendar is read from its own digits, so start and end may use
                    // different calendars in this version.
                    date.EndCalendar = ReadCalendarDescriptor(ParseIntValue(((string)a).Substring(27, 2)));
                    SetEndEra(date, ParseIntValue(SliceText(a, 29, 2)));
                    date.EndDay = ParseNullableInt(((string)a).Substring(31, 2));
                    SetEndMonth(date, ParseIntValue(SliceText(a, 33, 2)));
                    date.EndYear = ParseNullableInt(SliceText(a, 35, 4));
                    date.IsEndDayLeap = CharAt(a, 39) == '1';
                    SetEndMonthLeap(date, CharAt(a, 40) == '1');
                    SetEndYearDual(date, ((string)a)[41] == '1');
                    date.EndTime = BuildTime(SliceText(a, 42, 2), SliceText(a, 44, 2), "", "", "");
                    SetText(date, length > 47 && descriptor == Telvozo.MyFamilyTree.DateDescriptor.TextOnly ? SliceFrom(a, 47) : string.Empty);
                    SetInterpretedText(date, length > 47 && descriptor == Telvozo.MyFamilyTree.DateDescriptor.Interpreted ? ((string)a).Substring(47) : string.Empty);
                    return date;
                }
                // Version 4 adds a one-character zone marker after each time, read at 27 and 48,
                // which BuildTime turns into a DateTimeKind. The start hour and minute sit at 23
                // and 25.
                case 4:
                {
                    int descriptorCode = ParseIntValue(((string)a).Substring(6, 2));
                    if (descriptorCode > 11)
                    {
                        break;
                    }
                    Telvozo.MyFamilyTree.DateDescriptor descriptor = ReadDateDescriptor(descriptorCode);
                    Telvozo.MyFamilyTree.CustomDate date = new Telvozo.MyFamilyTree.CustomDate
                    {
                        DateDescriptor = ToDateDescriptor(ParseIntValue(SliceText(a, 4, 2)))
                    };
                    SetStartCalendar(date, ReadCalendarDescriptor(ParseIntValue(((string)a).Substring(7, 2))));
                    date.StartEra = ParseIntValue(((string)a).Substring(9, 2));
                    date.StartDay = ParseNullableInt(SliceText(a, 11, 2));
                    date.StartMonth = ParseIntValue(SliceText(a, 13, 2));
                    date.StartYear = ParseNullableInt(((string)a).Substring(15, 4));
                    SetStartDayLeap(date, CharAt(a, 19) == '1');
                    SetStartMonthLeap(date, CharAt(a, 20) == '1');
                    SetStartYearDual(date, CharAt(a, 21) == '1');
                    date.StartTime = BuildTime(((string)a).Substring(23, 2), SliceText(a, 25, 2), "", "", SliceText(a, 27, 1));
                    // The end calendar code is at 28 and the end fields run to 42. The end hour
                    // and minute sit at 44 and 46, then the end zone marker at 48.
                    SetEndCalendar(date, ReadCalendarDescriptor(ParseIntValue(SliceText(a, 28, 2))));
                    SetEndEra(date, ParseIntValue(((string)a).Substring(30, 2)));
                    date.EndDay = ParseNullableInt(SliceText(a, 32, 2));
                    SetEndMonth(date, ParseIntValue(SliceText(a, 34, 2)));
                    date.EndYear = ParseNullableInt(((string)a).Substring(36, 4));
                    SetEndDayLeap(date, CharAt(a, 40) == '1');
                    SetEndMonthLeap(date, ((string)a)[41] == '1');
                    SetEndYearDual(date, CharAt(a, 42) == '1');
                    date.EndTime = BuildTime(SliceText(a, 44, 2), SliceText(a, 46, 2), "", "", SliceText(a, 48, 1));
                    SetText(date, length > 48 && descriptor == Telvozo.MyFamilyTree.DateDescriptor.TextOnly ? SliceFrom(a, 49) : string.Empty);
                    date.InterpretedText = (string)(length > 48 && descriptor == Telvozo.MyFamilyTree.DateDescriptor.Interpreted ? SliceFrom(a, 49) : string.Empty);
                    return date;
                }
                // Version 5 stores full times: hour, minute, second, three-digit milliseconds and
                // a zone marker. These sit at 22 to 31 for the start and 47 to 56 for the end, and
                // the text tail starts at 58.
                case 5:
                {
                    int descriptorCode = ParseIntOrZero(((string)a).Substring(6, 2));
                    if (descriptorCode > 11)
                    {
                        break;
                    }
                    Telvozo.MyFamilyTree.DateDescriptor descriptor = ReadDateDescriptor(descriptorCode);
                    Telvozo.MyFamilyTree.CustomDate date = new Telvozo.MyFamilyTree.CustomDate();
                    SetDateDescriptor(date, ToDateDescriptor(ParseIntValue(SliceText(a, 4, 2))));
                    SetStartCalendar(date, ReadCalendarDescriptor(ParseIntValue(((string)a).Substring(7, 2))));
                    SetStartEra(date, ParseIntValue(SliceText(a, 9, 2)));
                    date.StartDay = ParseNullableInt(SliceText(a, 11, 2));
                    SetStartMonth(date, ParseIntValue(SliceText(a, 13, 2)));
                    date.StartYear = ParseNullableInt(SliceText(a, 15, 4));
                    SetStartDayLeap(date, CharAt(a, 19) == '1');
                    SetStartMonthLeap(date, CharAt(a, 20) == '1');
                    date.IsStartYearDual = ((string)a)[21] == '1';
                    // For example '09', '30', '15', '250' and the UTC marker give 09:30:15.250
                    // with Kind Utc. A millisecond value above 999 makes the whole time null.
                    date.StartTime = BuildTime(SliceText(a, 22, 2), SliceText(a, 24, 2), ((string)a).Substring(26, 2), SliceText(a, 28, 3), ((string)a).Substring(31, 1));
                    SetEndCalendar(date, ReadCalendarDescriptor(ParseIntOrZero(SliceText(a, 32, 2))));
                    SetEndEra(date, ParseIntValue(((string)a).Substring(34, 2)));
                    date.EndDay = ParseNullableInt(SliceText(a, 36, 2));
                    date.EndMonth = ParseIntValue(SliceText(a, 38, 2));
                    date.EndYear = ParseNullableInt(SliceText(a, 40, 4));
                    SetEndDayLeap(date, CharAt(a, 44) == '1');
                    SetEndMonthLeap(date, CharAt(a, 45) == '1');
                    SetEndYearDual(date, CharAt(a, 46) == '1');
                    date.EndTime = BuildTime(((string)a).Substring(47, 2), SliceText(a, 49, 2), ((string)a).Substring(51, 2), SliceText(a, 53, 3), SliceText(a, 56, 1));
                    SetText(date, length > 58 && descriptor == Telvozo.MyFamilyTree.DateDescriptor.TextOnly ? ((string)a).Substring(58) : string.Empty);
                    SetInterpretedText(date, length > 58 && descriptor == Telvozo.MyFamilyTree.DateDescriptor.Interpreted ? SliceFrom(a, 58) : string.Empty);
                    return date;
                }
            }
            // Reached by an unknown version or by a rejected code in any case; the result is a
            // default CustomDate with no fields filled.
            return new Telvozo.MyFamilyTree.CustomDate();
        }
        /// <summary>
        /// For a Hebrew date with a positive year, a positive era and month 6, the month becomes 7
        /// when the calendar reports that the year is not a leap year; in a leap year month 6
        /// stays. Start and end are handled alike and independently. A null year fails the lifted
        /// &gt; 0 test, so that side is skipped.
        /// </summary>
        private static void AdjustHebrewLeapMonth(object a)
        {
            Telvozo.MyFamilyTree.CustomDate date = (Telvozo.MyFamilyTree.CustomDate)a;
            if (date.StartCalendar == Telvozo.MyFamilyTree.CalendarDescriptor.HebrewCalendar && date.StartYear > 0 && GetStartEra(a) > 0 && date.StartMonth == 6)
            {
                // The converter is looked up from the shared calendar registry each time the check
                // applies.
                object calendar = GetCalendarHandle(Telvozo.MyFamilyTree.CalendarDescriptor.HebrewCalendar);
                // HasYear returns the converter's IsLeapYear answer, so this branch runs only for
                // non-leap years.
                if (!HasYear(calendar, date.StartYear.Value))
                {
                    SetStartMonth(a, 7);
                }
            }
            if (GetEndCalendar(a) == Telvozo.MyFamilyTree.CalendarDescriptor.HebrewCalendar && date.EndYear > 0 && GetEndEra(a) > 0 && GetEndMonth(a) == 6)
            {
                object calendar = GetCalendarHandle(Telvozo.MyFamilyTree.CalendarDescriptor.HebrewCalendar);
                if (!((CalendarConversion2.CalendarConverter)calendar).IsLeapYear(date.EndYear.Value))
                {
                    SetEndMonth(a, 7);
                }
            }
        }
        /// <summary>
        /// Maps stored calendar numbers 0 to 27 to calendars, and any other number to Gregorian.
        /// The numbers must stay in step with ToCalendarCode so that a written date reads back to
        /// the same calendar.
        /// </summary>
        private static Telvozo.MyFamilyTree.CalendarDescriptor ToCalendarDescriptor(int a)
        {
            switch (a)
            {
                case 0:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.GregorianCalendar;
                case 1:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.JulianCalendar;
                case 2:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.FrenchRepublicanCalendar;
                case 3:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.SwedishCalendar;
                case 4:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.IcelandicCalendar;
                case 5:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.HebrewCalendar;
                case 6:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.AstronomicalSolarHijriCalendar;
                case 7:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.LunarHijriCalendar;
                case 8:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.UmmAlQuraCalendar;
                case 9:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.IsoCalendar;
                case 10:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.ArmenianCalendar;
                case 11:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.BahaiCalendar;
                case 12:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.HinduSolarCalendar;
                case 13:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.HinduLunisolarCalendar;
                case 14:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.ThaiBuddhistCalendar;
                case 15:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.TibetanLunisolarCalendar;
                case 16:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.JapaneseCalendar;
                case 17:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.JapaneseLunisolarCalendar;
                case 18:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.KoreanCalendar;
                case 19:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.KoreanLunisolarCalendar;
                case 20:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.TaiwanCalendar;
                case 21:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.TaiwanLunisolarCalendar;
                case 22:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.ChineseLunisolarCalendar;
                case 23:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.VietnameseLunisolarCalendar;
                case 24:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.CopticCalendar;
                case 25:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.EthiopicCalendar;
                case 26:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.EgyptianCalendar;
                case 27:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.QuakerCalendar;
                default:
                    return Telvozo.MyFamilyTree.CalendarDescriptor.GregorianCalendar;
            }
        }
        /// <summary>
        /// Maps stored descriptor numbers 0 to 12 to descriptors, with Exact for any other number.
        /// The numbers mirror ToDescriptorCode.
        /// </summary>
        private static Telvozo.MyFamilyTree.DateDescriptor ToDateDescriptor(int a)
        {
            switch (a)
            {
                case 0:
                    return Telvozo.MyFamilyTree.DateDescriptor.Exact;
                case 1:
                    return Telvozo.MyFamilyTree.DateDescriptor.About;
                case 2:
                    return Telvozo.MyFamilyTree.DateDescriptor.Before;
                case 3:
                    return Telvozo.MyFamilyTree.DateDescriptor.After;
                case 4:
                    return Telvozo.MyFamilyTree.DateDescriptor.Estimated;
                case 5:
                    return Telvozo.MyFamilyTree.DateDescriptor.Calculated;
                case 6:
                    return Telvozo.MyFamilyTree.DateDescriptor.Interpreted;
                case 7:
                    return Telvozo.MyFamilyTree.DateDescriptor.ToOnly;
                case 8:
                    return Telvozo.MyFamilyTree.DateDescriptor.FromOnly;
                case 9:
                    return Telvozo.MyFamilyTree.DateDescriptor.Span;
                case 10:
                    return Telvozo.MyFamilyTree.DateDescriptor.Range;
                case 11:
                    return Telvozo.MyFamilyTree.DateDescriptor.TextOnly;
                case 12:
                    return Telvozo.MyFamilyTree.DateDescriptor.EitherOr;
                default:
                    return Telvozo.MyFamilyTree.DateDescriptor.Exact;
            }
        }
        /// <summary>
        /// Writes a CustomDate as one string by formatting each field and filling 24 slots of a
        /// composite format. The slots run in order: header, descriptor, the eleven start fields,
        /// the ten end fields, then Text and InterpretedText. A date with no parts returns an empty
        /// string.
        /// </summary>
        internal static string FormatDate(object a)
        {
            Telvozo.MyFamilyTree.CustomDate date = (Telvozo.MyFamilyTree.CustomDate)a;
            // A start year, month or day above zero is enough on its own. End fields and either
            // time count only when IsDoubleDate is set, so a single date holding only a time
            // returns empty. Null nullable parts compare as false.
            bool hasContent = date.StartYear > 0
                || GetStartMonth(a) > 0
                || date.StartDay > 0
                || (date.IsDoubleDate
                    && (date.EndYear > 0
                        || GetEndMonth(a) > 0
                        || date.EndDay > 0
                        || date.StartTime.HasValue
                        || date.EndTime.HasValue));
            if (!hasContent)
            {
                return string.Empty;
            }
            string header = (string)LoadString(85506);
            // Descriptor and calendar are written as numeric codes; a value missing from the
            // mapping tables becomes -1 before formatting.
            string descriptor = GetDescriptorCode(GetDateDescriptor(a)).ToString((string)LoadString(93230), (System.IFormatProvider)GetInvariantCulture());
            string startCalendar = GetCalendarCode(GetStartCalendar(a)).ToString((string)LoadString(93230), (System.IFormatProvider)GetInvariantCulture());
            string startEra = date.StartEra.ToString((string)LoadString(93230), (System.IFormatProvider)GetInvariantCulture());
            // A null day or year writes a placeholder from the string table in place of digits,
            // while a null era or month cannot occur because they are plain ints.
            string startDay = date.StartDay.HasValue
                ? date.StartDay.GetValueOrDefault().ToString((string)LoadString(93230), (System.IFormatProvider)GetInvariantCulture())
                : (string)LoadString(93238);
            string startMonth = GetStartMonth(a).ToString(Localization3.StringTable.GetString(93230), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
            string startYear = date.StartYear.HasValue
                ? date.StartYear.GetValueOrDefault().ToString(Localization3.StringTable.GetString(93246), (System.IFormatProvider)GetInvariantCulture())
                : Localization3.StringTable.GetString(93254);
            // Each flag writes one of two table strings, one for true and one for false; every
            // leap and dual flag uses the same pair.
            string startDayLeap = (string)(GetStartDayLeap(a) ? LoadString(43604) : LoadString(19392));
            string startMonthLeap = (string)(date.IsStartMonthLeap ? LoadString(43604) : LoadString(19392));
            string startYearDual = GetStartYearDual(a) ? (string)LoadString(43604) : Localization3.StringTable.GetString(19392);
            // Times are formatted with a table format and upper-cased invariantly; a missing time
            // writes its own placeholder.
            string startTime = date.StartTime.HasValue
                ? date.StartTime.GetValueOrDefault().ToString((string)LoadString(93266), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture).ToUpperInvariant()
                : (string)LoadString(93288);
            // The zone slot gets the UTC marker only for a time whose Kind is Utc. Local,
            // Unspecified and a missing time all write the other marker, which BuildTime reads
            // back as Local.
            string startZone = (string)(date.StartTime.HasValue && date.StartTime.GetValueOrDefault().Kind == System.DateTimeKind.Utc ? LoadString(54906) : LoadString(85588));
            string endCalendar = GetCalendarCode(GetEndCalendar(a)).ToString((string)LoadString(93230), (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
            string endEra = date.EndEra.ToString(Localization3.StringTable.GetString(93230), (System.IFormatProvider)GetInvariantCulture());
            string endDay = date.EndDay.HasValue
                ? date.EndDay.GetValueOrDefault().ToString((string)LoadString(93230), (System.IFormatProvider)GetInvariantCulture())
                : Localization3.StringTable.GetString(93238);
            string endMonth = GetEndMonth(a).ToString((string)LoadString(93230), (System.IFormatProvider)GetInvariantCulture());
            string endYear = date.EndYear.HasValue
                ? date.EndYear.GetValueOrDefault().ToString((string)LoadString(93246), (System.IFormatProvider)GetInvariantCulture())
                : (string)LoadString(93254);
            string endDayLeap = GetEndDayLeap(a) ? (string)LoadString(43604) : Localization3.StringTable.GetString(19392);
            string endMonthLeap = (string)(GetEndMonthLeap(a) ? LoadString(43604) : LoadString(19392));
            string endYearDual = date.IsEndYearDual ? Localization3.StringTable.GetString(43604) : (string)LoadString(19392);
            string endTime = date.EndTime.HasValue
                ? (string)UpperCaseText(date.EndTime.GetValueOrDefault().ToString((string)LoadString(93266), (System.IFormatProvider)GetInvariantCulture()))
                : (string)LoadString(93288);
            string endZone = (string)(date.EndTime.HasValue && date.EndTime.GetValueOrDefault().Kind == System.DateTimeKind.Utc ? LoadString(54906) : LoadString(85588));
            // Text and InterpretedText are passed as they stand, after the coded fields.
            return (string)FormatWith(GetInvariantCulture(), LoadString(93310), new object[]{header, descriptor, startCalendar, startEra, startDay, startMonth, startYear, startDayLeap, startMonthLeap, startYearDual, startTime, startZone, endCalendar, endEra, endDay, endMonth, endYear, endDayLeap, endMonthLeap, endYearDual, endTime, endZone, GetText(a), GetInterpretedText(a)});
        }
        /// <summary>
        /// Inverse of ToCalendarDescriptor: the case order differs, with Quaker listed early, but
        /// each calendar gets the same number. A calendar not listed returns -1.
        /// </summary>
        private static int ToCalendarCode(Telvozo.MyFamilyTree.CalendarDescriptor a)
        {
            switch (a)
            {
                case Telvozo.MyFamilyTree.CalendarDescriptor.GregorianCalendar:
                    return 0;
                case Telvozo.MyFamilyTree.CalendarDescriptor.JulianCalendar:
                    return 1;
                case Telvozo.MyFamilyTree.CalendarDescriptor.FrenchRepublicanCalendar:
                    return 2;
                case Telvozo.MyFamilyTree.CalendarDescriptor.SwedishCalendar:
                    return 3;
                case Telvozo.MyFamilyTree.CalendarDescriptor.QuakerCalendar:
                    return 27;
                case Telvozo.MyFamilyTree.CalendarDescriptor.IcelandicCalendar:
                    return 4;
                case Telvozo.MyFamilyTree.CalendarDescriptor.HebrewCalendar:
                    return 5;
                case Telvozo.MyFamilyTree.CalendarDescriptor.AstronomicalSolarHijriCalendar:
                    return 6;
                case Telvozo.MyFamilyTree.CalendarDescriptor.LunarHijriCalendar:
                    return 7;
                case Telvozo.MyFamilyTree.CalendarDescriptor.UmmAlQuraCalendar:
                    return 8;
                case Telvozo.MyFamilyTree.CalendarDescriptor.IsoCalendar:
                    return 9;
                case Telvozo.MyFamilyTree.CalendarDescriptor.ArmenianCalendar:
                    return 10;
                case Telvozo.MyFamilyTree.CalendarDescriptor.BahaiCalendar:
                    return 11;
                case Telvozo.MyFamilyTree.CalendarDescriptor.HinduSolarCalendar:
                    return 12;
                case Telvozo.MyFamilyTree.CalendarDescriptor.HinduLunisolarCalendar:
                    return 13;
                case Telvozo.MyFamilyTree.CalendarDescriptor.ThaiBuddhistCalendar:
                    return 14;
                case Telvozo.MyFamilyTree.CalendarDescriptor.TibetanLunisolarCalendar:
                    return 15;
                case Telvozo.MyFamilyTree.CalendarDescriptor.JapaneseCalendar:
                    return 16;
                case Telvozo.MyFamilyTree.CalendarDescriptor.JapaneseLunisolarCalendar:
                    return 17;
                case Telvozo.MyFamilyTree.CalendarDescriptor.KoreanCalendar:
                    return 18;
                case Telvozo.MyFamilyTree.CalendarDescriptor.KoreanLunisolarCalendar:
                    return 19;
                case Telvozo.MyFamilyTree.CalendarDescriptor.TaiwanCalendar:
                    return 20;
                case Telvozo.MyFamilyTree.CalendarDescriptor.TaiwanLunisolarCalendar:
                    return 21;
                case Telvozo.MyFamilyTree.CalendarDescriptor.ChineseLunisolarCalendar:
                    return 22;
                case Telvozo.MyFamilyTree.CalendarDescriptor.VietnameseLunisolarCalendar:
                    return 23;
                case Telvozo.MyFamilyTree.CalendarDescriptor.CopticCalendar:
                    return 24;
                case Telvozo.MyFamilyTree.CalendarDescriptor.EthiopicCalendar:
                    return 25;
                case Telvozo.MyFamilyTree.CalendarDescriptor.EgyptianCalendar:
                    return 26;
                default:
                    return -1;
            }
        }
        /// <summary>
        /// Inverse of ToDateDescriptor with the same numbers; any value not listed returns -1.
        /// </summary>
        private static int ToDescriptorCode(Telvozo.MyFamilyTree.DateDescriptor a)
        {
            switch (a)
            {
                case Telvozo.MyFamilyTree.DateDescriptor.Exact:
                    return 0;
                case Telvozo.MyFamilyTree.DateDescriptor.About:
                    return 1;
                case Telvozo.MyFamilyTree.DateDescriptor.Estimated:
                    return 4;
                case Telvozo.MyFamilyTree.DateDescriptor.Calculated:
                    return 5;
                case Telvozo.MyFamilyTree.DateDescriptor.ToOnly:
                    return 7;
                case Telvozo.MyFamilyTree.DateDescriptor.FromOnly:
                    return 8;
                case Telvozo.MyFamilyTree.DateDescriptor.Span:
                    return 9;
                case Telvozo.MyFamilyTree.DateDescriptor.Before:
                    return 2;
                case Telvozo.MyFamilyTree.DateDescriptor.After:
                    return 3;
                case Telvozo.MyFamilyTree.DateDescriptor.Range:
                    return 10;
                case Telvozo.MyFamilyTree.DateDescriptor.EitherOr:
                    return 12;
                case Telvozo.MyFamilyTree.DateDescriptor.Interpreted:
                    return 6;
                case Telvozo.MyFamilyTree.DateDescriptor.TextOnly:
                    return 11;
                default:
                    return -1;
            }
        }
        /// <summary>
        /// With b set, null becomes an empty string and other input is trimmed. With c set, the
        /// text is upper-cased invariantly and null becomes empty. ParseDate passes both as true;
        /// with both false, a null input returns null.
        /// </summary>
        private static string NormalizeInput(object a, bool b = true, bool c = true)
        {
            if (b)
            {
                a = a == null ? string.Empty : ((string)a).Trim();
            }
            if (c)
            {
                object upper = a == null ? null : UpperCaseInvariant(a);
                a = upper ?? string.Empty;
            }
            return (string)a;
        }
        /// <summary>
        /// Creating an instance runs the library bootstrapper each time; the static members do not
        /// need an instance.
        /// </summary>
        public DateParser()
        {
            InitializeLibrary();
        }
        /// <summary>
        /// Builds a time-of-day value from hour, minute, second and millisecond text plus a zone
        /// marker. Blank or non-numeric parts count as 0, and any part outside 0-23, 0-59, 0-59 or
        /// 0-999 gives null. The marker selects Utc or Local by exact match with two table strings,
        /// and anything else gives Unspecified.
        /// </summary>
        internal static System.Nullable<System.DateTime> BuildTime(object a, object b, object c, object d, object e)
        {
            int f = ParseIntOrZero(a);
            int g = ParseIntOrZero(b);
            int i = ParseIntOrZero(c);
            int j = ParseIntOrZero(d);
            System.DateTimeKind k;
            if
            (
                (string)e == Localization3.StringTable.GetString(54906)
            )
            {
                k = System.DateTimeKind.Utc;
            }
            else
            {
                if
                (
                    (string)e == Localization3.StringTable.GetString(85588)
                )
                {
                    k = System.DateTimeKind.Local;
                }
                else
                {
                    k = System.DateTimeKind.Unspecified;
                }
            }
            if (f >= 0 && f <= 23 && g >= 0 && g <= 59 && i >= 0 && i <= 59 && j >= 0 && j <= 999)
            {
                // The TimeSpan's ticks are used as absolute ticks, so the date part is always 1
                // January of year 1. For 14:05 that is 50,700 seconds, or 507,000,000,000 ticks.
                return new System.Nullable<System.DateTime>(new System.DateTime(new System.TimeSpan(0, f, g, i, j).Ticks, k));
            }
            return null;
        }
        /// <summary>
        /// Returns 0 for null, empty, whitespace or text that is not plain digits.
        /// NumberStyles.None rejects signs, spaces and separators, so ' 5' or '-1' give 0 while
        /// '07' gives 7. Digit strings beyond the int range also fail and give 0.
        /// </summary>
        internal static int ParseIntOrZero(object a)
        {
            if (IsBlank(a))
            {
                return 0;
            }
            int c;
            if (int.TryParse((string)a, System.Globalization.NumberStyles.None, (System.IFormatProvider)GetInvariantCulture(), out c))
            {
                return c;
            }
            return 0;
        }
        /// <summary>
        /// A parsed 0 becomes null, so '00', blank text and invalid text all end up alike as no
        /// value.
        /// </summary>
        internal static System.Nullable<int> ParseNullableInt(object a)
        {
            int b = ParseIntOrZero(a);
            if (b != 0)
            {
                return new System.Nullable<int>(b);
            }
            return null;
        }
        /// <summary>
        /// Every format string, marker and placeholder in this class comes from this table by
        /// numeric id, so their text is set outside this code.
        /// </summary>
        internal static object LoadString(int a)
        {
            return Localization3.StringTable.GetString(a);
        }
        internal static object GetInvariantCulture()
        {
            return System.Globalization.CultureInfo.InvariantCulture;
        }
        /// <summary>
        /// Substring throws ArgumentOutOfRangeException when the slice runs past the end of the
        /// string, which is why the coded path first needs enough characters.
        /// </summary>
        internal static object SliceText(object a, int b, int c)
        {
            return ((string)a).Substring(b, c);
        }
        /// <summary>
        /// Same result as ParseIntOrZero: non-numeric or blank slices become 0.
        /// </summary>
        internal static int ParseIntValue(object a)
        {
            return ParseIntOrZero(a);
        }
        internal static Telvozo.MyFamilyTree.DateDescriptor ReadDateDescriptor(int a)
        {
            return ToDateDescriptor(a);
        }
        internal static void SetDateDescriptor(object a, Telvozo.MyFamilyTree.DateDescriptor value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).DateDescriptor = value;
        }
        internal static Telvozo.MyFamilyTree.CalendarDescriptor ReadCalendarDescriptor(int a)
        {
            return ToCalendarDescriptor(a);
        }
        internal static void SetStartCalendar(object a, Telvozo.MyFamilyTree.CalendarDescriptor value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).StartCalendar = value;
        }
        internal static void SetStartEra(object a, int value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).StartEra = value;
        }
        internal static void SetStartMonth(object a, int value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).StartMonth = value;
        }
        /// <summary>
        /// Indexes the string directly, so a position past the end throws IndexOutOfRangeException.
        /// </summary>
        internal static char CharAt(object a, int b)
        {
            return ((string)a)[b];
        }
        internal static void SetStartDayLeap(object a, bool value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).IsStartDayLeap = value;
        }
        internal static void SetStartMonthLeap(object a, bool value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).IsStartMonthLeap = value;
        }
        internal static void SetEndCalendar(object a, Telvozo.MyFamilyTree.CalendarDescriptor value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).EndCalendar = value;
        }
        internal static void SetEndEra(object a, int value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).EndEra = value;
        }
        internal static void SetEndDayLeap(object a, bool value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).IsEndDayLeap = value;
        }
        internal static void SetEndMonthLeap(object a, bool value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).IsEndMonthLeap = value;
        }
        internal static void SetEndYearDual(object a, bool value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).IsEndYearDual = value;
        }
        internal static void SetText(object a, object b)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).Text = (string)b;
        }
        /// <summary>
        /// Returns the rest of the string from position b; at exactly the string's length it
        /// returns an empty string.
        /// </summary>
        internal static object SliceFrom(object a, int b)
        {
            return ((string)a).Substring(b);
        }
        internal static void SetInterpretedText(object a, object b)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).InterpretedText = (string)b;
        }
        internal static void SetStartYearDual(object a, bool value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).IsStartYearDual = value;
        }
        internal static void SetEndMonth(object a, int value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).EndMonth = value;
        }
        /// <summary>
        /// The only step applied here is the Hebrew month adjustment, and ParseDate calls this only
        /// for versions 1 and 2.
        /// </summary>
        internal static void NormalizeDate(object a)
        {
            AdjustHebrewLeapMonth(a);
        }
        internal static int GetStartEra(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).StartEra;
        }
        /// <summary>
        /// Looks up the calendar system from the application's shared registry; callers cast the
        /// result to CalendarConverter.
        /// </summary>
        internal static object GetCalendarHandle(Telvozo.MyFamilyTree.CalendarDescriptor a)
        {
            return global::App.Calendars.CalendarRegistry.GetCalendarSystem(a);
        }
        /// <summary>
        /// Returns the converter's IsLeapYear answer for year b. AdjustHebrewLeapMonth changes
        /// month 6 to 7 when this is false.
        /// </summary>
        internal static bool HasYear(object a, int b)
        {
            return ((CalendarConversion2.CalendarConverter)a).IsLeapYear(b);
        }
        internal static Telvozo.MyFamilyTree.CalendarDescriptor GetEndCalendar(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).EndCalendar;
        }
        internal static int GetEndEra(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).EndEra;
        }
        internal static int GetEndMonth(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).EndMonth;
        }
        internal static int GetStartMonth(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).StartMonth;
        }
        internal static Telvozo.MyFamilyTree.DateDescriptor GetDateDescriptor(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).DateDescriptor;
        }
        internal static int GetDescriptorCode(Telvozo.MyFamilyTree.DateDescriptor a)
        {
            return ToDescriptorCode(a);
        }
        internal static Telvozo.MyFamilyTree.CalendarDescriptor GetStartCalendar(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).StartCalendar;
        }
        internal static int GetCalendarCode(Telvozo.MyFamilyTree.CalendarDescriptor a)
        {
            return ToCalendarCode(a);
        }
        internal static bool GetStartDayLeap(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).IsStartDayLeap;
        }
        internal static bool GetStartYearDual(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).IsStartYearDual;
        }
        internal static bool GetEndDayLeap(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).IsEndDayLeap;
        }
        internal static bool GetEndMonthLeap(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).IsEndMonthLeap;
        }
        /// <summary>
        /// Used for end times; start times call ToUpperInvariant inline, with the same effect.
        /// </summary>
        internal static object UpperCaseText(object a)
        {
            return ((string)a).ToUpperInvariant();
        }
        internal static object GetText(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).Text;
        }
        internal static object GetInterpretedText(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).InterpretedText;
        }
        /// <summary>
        /// Composite formatting with the given provider. The format string's placeholders are
        /// filled from the 24 values FormatDate passes, and an index beyond the array throws
        /// FormatException.
        /// </summary>
        internal static object FormatWith(object a, object b, object c)
        {
            return string.Format((System.IFormatProvider)a, (string)b, (object[])c);
        }
        internal static object UpperCaseInvariant(object a)
        {
            return ((string)a).ToUpperInvariant();
        }
        /// <summary>
        /// Runs the start-up routine; only the instance constructor calls it.
        /// </summary>
        internal static void InitializeLibrary()
        {
            Startup.Bootstrapper.Initialize();
        }
        /// <summary>
        /// True for null, empty or whitespace-only text; the cast throws for a non-string argument.
        /// </summary>
        internal static bool IsBlank(object a)
        {
            return string.IsNullOrWhiteSpace((string)a);
        }
    }
}

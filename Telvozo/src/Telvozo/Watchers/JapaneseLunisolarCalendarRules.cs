/*
 * Supplies a lunisolar calendar's fixed data to a shared rules base class: the static constructor
 * builds, once, a calendar definition, a set of name tables, three label arrays, two dictionaries
 * keyed by era start day and a year table decoded from an embedded byte resource. The instance
 * overrides either return these shared objects or index into them. The formatting overrides first
 * turn a Date into a UIDate through the base converter, then pick a string by era, month or day.
 * Small static helpers wrap each cast and call so that the constructor and the overrides can pass
 * values around as plain objects. Apart from the two year bounds, all state is static and is only
 * read after the constructor finishes, so every instance shares it.
 */
using System;
using System.Collections.Generic;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;

namespace Telvozo.Watchers {
    /// <summary>
    /// The helpers below cast `this` both to LunisolarCalendarRules and to CalendarConverterBase,
    /// so this type must stay convertible to both or those calls throw InvalidCastException.
    /// </summary>
    class JapaneseLunisolarCalendarRules : Telvozo.Dispatcher.LunisolarCalendarRules {
        /// <summary>
        /// Stored as object and cast back to CalendarDefinition on each call to
        /// GetCalendarDefinition.
        /// </summary>
        private static readonly object _CalendarInfo;
        /// <summary>
        /// One CalendarNameTables instance, returned by both FillGenericPublisher and
        /// RemoveGenericPublisher, so a change made through either is seen through the other.
        /// </summary>
        private static readonly object _NameTable;
        /// <summary>
        /// Eleven entries with an empty string at index 0, so usable indexes run from 1 to 10.
        /// </summary>
        private static readonly object _Labels;
        /// <summary>
        /// Thirteen entries with an empty string at index 0, so usable indexes run from 1 to 12.
        /// </summary>
        private static readonly object _ExtendedLabels;
        /// <summary>
        /// Thirty-one entries indexed directly by day number: index 0 is empty and days 1 to 30
        /// each have a string.
        /// </summary>
        private static readonly object _DayNames;
        private static readonly Dictionary<double, int> _YearOffsets;
        /// <summary>
        /// Same keys as _YearOffsets; the values 0 to 5 match the six strings passed to
        /// SetEraNames, so a value can index that array.
        /// </summary>
        private static readonly Dictionary<double, int> _EraIndexes;
        /// <summary>
        /// Holds a short[] built by IncludeBridge, read as rows of four shorts per year by
        /// LoginGenericPublisher.
        /// </summary>
        private static readonly object _YearTable;
        /// <summary>
        /// Both bounds are inclusive: 1501 to 2400 covers 900 years, and LoginGenericPublisher
        /// counts row offsets from _FirstYear.
        /// </summary>
        private readonly int _FirstYear = 1501;
        private readonly int _LastYear = 2400;
        /// <summary>
        /// Reads the embedded resource as raw bytes and reinterprets each pair as one short, in the
        /// machine's native byte order. For example, a 16-byte resource gives 8 shorts, which is
        /// two four-value year rows.
        /// </summary>
        private static short[] IncludeBridge() {
            byte[] _BufferCode = (byte[])SetSupportedAuthentication();
            short[] _CurrentCode = new short[_BufferCode.Length / 2];
            // The count is in bytes, so the whole buffer is copied. The resource must have an even
            // length: with an odd length the short array holds one byte fewer than the count and
            // BlockCopy throws ArgumentException.
            System.Buffer.BlockCopy(_BufferCode, 0, _CurrentCode, 0, _BufferCode.Length);
            return _CurrentCode;
        }
        /// <summary>
        /// This override and the six below hand back the shared static objects, with no copy, so
        /// callers see the same instances.
        /// </summary>
        internal override CalendarDefinition GetCalendarDefinition() { return (CalendarDefinition)_CalendarInfo; }
        internal override CalendarNameTables FillGenericPublisher() { return (CalendarNameTables)_NameTable; }
        internal override CalendarNameTables RemoveGenericPublisher() { return (CalendarNameTables)_NameTable; }
        internal override Dictionary<double, int> CreateGenericPublisher() { return _YearOffsets; }
        internal override Dictionary<double, int> DestroyGenericPublisher() { return _EraIndexes; }
        internal override string[] ViewGenericPublisher() { return (string[])_Labels; }
        internal override string[] AssetGenericPublisher() { return (string[])_ExtendedLabels; }
        /// <summary>
        /// Resolves the string by id on every call rather than caching it in a field.
        /// </summary>
        internal override string SelectGenericPublisher() {
            return (string)ResolveSupportedAuthentication(25434);
        }
        internal override int StopGenericPublisher() { return _FirstYear; }
        internal override int ResetGenericPublisher() { return _LastYear; }
        /// <summary>
        /// Returns one of four shorts stored for a year. For example, task_low 1503 and countersize
        /// 2 give offset 2 and read index 2 * 4 + 2 = 10. Offsets from 0 to 900 are kept; any other
        /// offset becomes 0, so year 1500 reads the row for 1501.
        /// </summary>
        internal override int LoginGenericPublisher(int task_low, int countersize) {
            // The bounds come through the virtual StopGenericPublisher and ResetGenericPublisher,
            // so a subclass override of either moves this range.
            int offset = task_low - NewSupportedAuthentication(this);
            if (offset < 0 || offset > ReadSupportedAuthentication(this) - NewSupportedAuthentication(this) + 1) {
                offset = 0;
            }
            // countersize is not checked: a value outside 0 to 3 reads from a neighbouring year's
            // row or throws IndexOutOfRangeException.
            return ((short[])_YearTable)[offset * 4 + countersize];
        }
        /// <summary>
        /// Formats the era name for a date.
        /// </summary>
        internal override string PatchGenericPublisher(
                Telvozo.MyFamilyTree.Date reference,
                CalendarDateFormatter.ListOrderDispatcher connection) {
            // The Date is converted first, because the era comes from the converted UIDate and not
            // from the input.
            UIDate act_ref = MapSupportedAuthentication(this ,reference);
            // Through ManageSupportedAuthentication this reaches the FillGenericPublisher override
            // above, so the names come from _NameTable; an Era outside the array's range throws
            // IndexOutOfRangeException.
            return (string)((string[])RemoveSupportedAuthentication(ManageSupportedAuthentication(this )))[act_ref   .Era];
        }
        /// <summary>
        /// Indexes _DayNames with the raw Day of the input Date, without conversion. Day 0 returns
        /// the empty string, and a day above 30 throws IndexOutOfRangeException.
        /// </summary>
        internal override string TestGenericPublisher(
                Telvozo.MyFamilyTree.Date i,
                string visitor) {
            return (string)((string[])_DayNames)[(int)i.Day];
        }
        /// <summary>
        /// Chooses one of four month-name arrays from _NameTable by matching counter against four
        /// resolved strings in order, then indexes it by the converted month. The first match wins,
        /// and no match gives the empty string.
        /// </summary>
        internal override string ListGenericPublisher(
                Telvozo.MyFamilyTree.Date info,
                string counter,
                CalendarDateFormatter.ListOrderDispatcher proc) {
            UIDate date = MapSupportedAuthentication(this ,info);
            // The match is ordinal and case-sensitive; a null counter matches none of the four.
            if (VerifySupportedAuthentication(counter, ResolveSupportedAuthentication(25446)))
            {
                // The thirteen-entry month arrays set in the constructor start with an empty
                // string, so month 0 yields an empty string if this getter returns one of them.
                return (string)((string[])LoginSupportedAuthentication(ManageSupportedAuthentication(this )))[(int)date.Month];
            }
            if (VerifySupportedAuthentication(counter, ResolveSupportedAuthentication(25452)))
            {
                return (string)((string[])WriteSupportedAuthentication(ManageSupportedAuthentication(this )))[(int)date.Month];
            }
            if (VerifySupportedAuthentication(counter, ResolveSupportedAuthentication(25460)))
            {
                return (string)((string[])CheckSupportedAuthentication(ManageSupportedAuthentication(this )))[(int)date.Month];
            }
            if (VerifySupportedAuthentication(counter, ResolveSupportedAuthentication(25470)))
            {
                return (string)((string[])RateSupportedAuthentication(ManageSupportedAuthentication(this )))[(int)date.Month];
            }
            return string.Empty;
        }
        /// <summary>
        /// Returns the empty string for any input.
        /// </summary>
        internal override string VisitGenericPublisher(
                Telvozo.MyFamilyTree.Date item,
                int version_visitor,
                string field) {
            return string.Empty;
        }
        /// <summary>
        /// Only the pair (1, positive) is handled here. For example, (1, 5) formats the resolved
        /// string 25482 with 25492 as its single argument, while (1, 0) and (2, 5) go to the base
        /// class.
        /// </summary>
        internal override string ValidateGenericPublisher(
                int task_counter,
                int selectionZ) {
            if (task_counter == 1 && selectionZ > 0) {
                return (string)InstantiateSupportedAuthentication(ResolveSupportedAuthentication(25482), ResolveSupportedAuthentication(25492));
            } else {
                return (string)base.ValidateGenericPublisher(task_counter, selectionZ);
            }
        }
        /// <summary>
        /// Runs once, before the first use of the type. If any step throws, the runtime raises
        /// TypeInitializationException and every later use of the type fails. Each field is
        /// assigned only after its object is fully set up.
        /// </summary>
        static JapaneseLunisolarCalendarRules() {
            // Called before any table is built.
            ForgotSupportedAuthentication();
            var calendarInfo = new CalendarDefinition();
            // Month and day numbering starts at 1, with 7 days a week and 12 months a year. Leap
            // years are set to 13 months, while only 12 months are named.
            CalculateSupportedAuthentication(calendarInfo, ResolveSupportedAuthentication(25498));
            InvokeSupportedAuthentication(calendarInfo, 1);
            CountSupportedAuthentication(calendarInfo, 1);
            RegisterSupportedAuthentication(calendarInfo, 7);
            RevertSupportedAuthentication(calendarInfo, 12);
            AssetSupportedError(calendarInfo, 13);
            PrepareSupportedError(calendarInfo, 12);
            JapaneseLunisolarCalendarRules._CalendarInfo = calendarInfo;
            var nameTable = new CalendarNameTables();
            // Day-of-week names have seven entries with no empty slot, so unlike the month arrays
            // they are indexed from 0.
            ChangeSupportedError(nameTable,
                new string[]{(string)ResolveSupportedAuthentication(25508),
                              (string)ResolveSupportedAuthentication(25518),
                              (string)ResolveSupportedAuthentication(25528),
                              (string)ResolveSupportedAuthentication(25538),
                              (string)ResolveSupportedAuthentication(25548),
                              (string)ResolveSupportedAuthentication(25558),
                              (string)ResolveSupportedAuthentication(25568)});
            DefineSupportedError(nameTable,
                new string[]{(string)ResolveSupportedAuthentication(25578),
                              (string)ResolveSupportedAuthentication(25584),
                              (string)ResolveSupportedAuthentication(25590),
                              (string)ResolveSupportedAuthentication(25596),
                              (string)ResolveSupportedAuthentication(25602),
                              (string)ResolveSupportedAuthentication(25608),
                              (string)ResolveSupportedAuthentication(25614)});
            // Thirteen entries with an empty slot at 0, so month numbers 1 to 12 index directly.
            DeleteSupportedError(nameTable,
                new string[]{string.Empty,
                              (string)ResolveSupportedAuthentication(25620),
                              (string)ResolveSupportedAuthentication(25628),
                              (string)ResolveSupportedAuthentication(25636),
                              (string)ResolveSupportedAuthentication(25644),
                              (string)ResolveSupportedAuthentication(25652),
                              (string)ResolveSupportedAuthentication(25660),
                              (string)ResolveSupportedAuthentication(25668),
                              (string)ResolveSupportedAuthentication(25676),
                              (string)ResolveSupportedAuthentication(25684),
                              (string)ResolveSupportedAuthentication(25692),
                              (string)ResolveSupportedAuthentication(25700),
                              (string)ResolveSupportedAuthentication(25710)});
            // Uses the same ids as the list above, so this table holds the same strings.
            PatchSupportedError(nameTable,
                new string[]{string.Empty,
                              (string)ResolveSupportedAuthentication(25620),
                              (string)ResolveSupportedAuthentication(25628),
                              (string)ResolveSupportedAuthentication(25636),
                              (string)ResolveSupportedAuthentication(25644),
                              (string)ResolveSupportedAuthentication(25652),
                              (string)ResolveSupportedAuthentication(25660),
                              (string)ResolveSupportedAuthentication(25668),
                              (string)ResolveSupportedAuthentication(25676),
                              (string)ResolveSupportedAuthentication(25684),
                              (string)ResolveSupportedAuthentication(25692),
                              (string)ResolveSupportedAuthentication(25700),
                              (string)ResolveSupportedAuthentication(25710)});
            // Again the same ids as the two lists above.
            StopSupportedError(nameTable,
                new string[]{string.Empty,
                              (string)ResolveSupportedAuthentication(25620),
                              (string)ResolveSupportedAuthentication(25628),
                              (string)ResolveSupportedAuthentication(25636),
                              (string)ResolveSupportedAuthentication(25644),
                              (string)ResolveSupportedAuthentication(25652),
                              (string)ResolveSupportedAuthentication(25660),
                              (string)ResolveSupportedAuthentication(25668),
                              (string)ResolveSupportedAuthentication(25676),
                              (string)ResolveSupportedAuthentication(25684),
                              (string)ResolveSupportedAuthentication(25692),
                              (string)ResolveSupportedAuthentication(25700),
                              (string)ResolveSupportedAuthentication(25710)});
            // A separate set of ids. Its last two, 25780 and 25788, are reused for days 11 and 12
            // in _DayNames.
            ConcatSupportedError(nameTable,
                new string[]{string.Empty,
                              (string)ResolveSupportedAuthentication(25720),
                              (string)ResolveSupportedAuthentication(25726),
                              (string)ResolveSupportedAuthentication(25732),
                              (string)ResolveSupportedAuthentication(25738),
                              (string)ResolveSupportedAuthentication(25744),
                              (string)ResolveSupportedAuthentication(25750),
                              (string)ResolveSupportedAuthentication(25756),
                              (string)ResolveSupportedAuthentication(25762),
                              (string)ResolveSupportedAuthentication(25768),
                              (string)ResolveSupportedAuthentication(25774),
                              (string)ResolveSupportedAuthentication(25780),
                              (string)ResolveSupportedAuthentication(25788)});
            // Six entries, one for each _EraIndexes value 0 to 5.
            PostSupportedError(nameTable,
                new string[]{(string)ResolveSupportedAuthentication(25796),
                              (string)ResolveSupportedAuthentication(25808),
                              (string)ResolveSupportedAuthentication(25816),
                              (string)ResolveSupportedAuthentication(25824),
                              (string)ResolveSupportedAuthentication(25832),
                              (string)ResolveSupportedAuthentication(25840)});
            JapaneseLunisolarCalendarRules._NameTable = nameTable;
            // Ids step by 6 here, one per entry from index 1 to 10.
            JapaneseLunisolarCalendarRules._Labels = new string[]{string.Empty, (string)ResolveSupportedAuthentication(25848), (string)ResolveSupportedAuthentication(25854),
                                    (string)ResolveSupportedAuthentication(25860), (string)ResolveSupportedAuthentication(25866),
                                    (string)ResolveSupportedAuthentication(25872), (string)ResolveSupportedAuthentication(25878),
                                    (string)ResolveSupportedAuthentication(25884), (string)ResolveSupportedAuthentication(25890),
                                    (string)ResolveSupportedAuthentication(25896), (string)ResolveSupportedAuthentication(25902)};
            JapaneseLunisolarCalendarRules._ExtendedLabels = new string[]{string.Empty, (string)ResolveSupportedAuthentication(25908), (string)ResolveSupportedAuthentication(25914),
                                    (string)ResolveSupportedAuthentication(25920), (string)ResolveSupportedAuthentication(25926),
                                    (string)ResolveSupportedAuthentication(25932), (string)ResolveSupportedAuthentication(25938),
                                    (string)ResolveSupportedAuthentication(25944), (string)ResolveSupportedAuthentication(25950),
                                    (string)ResolveSupportedAuthentication(25956), (string)ResolveSupportedAuthentication(25962),
                                    (string)ResolveSupportedAuthentication(25968), (string)ResolveSupportedAuthentication(25974)};
            _DayNames = new string[]{string.Empty, (string)ResolveSupportedAuthentication(25980), (string)ResolveSupportedAuthentication(25988),
                                            (string)ResolveSupportedAuthentication(25996), (string)ResolveSupportedAuthentication(26004),
                                            (string)ResolveSupportedAuthentication(26012), (string)ResolveSupportedAuthentication(26020),
                                            (string)ResolveSupportedAuthentication(26028), (string)ResolveSupportedAuthentication(26036),
                                            (string)ResolveSupportedAuthentication(26044), (string)ResolveSupportedAuthentication(26052),
                                            (string)ResolveSupportedAuthentication(25780), (string)ResolveSupportedAuthentication(25788),
                                            (string)ResolveSupportedAuthentication(26060), (string)ResolveSupportedAuthentication(26068),
                                            (string)ResolveSupportedAuthentication(26076), (string)ResolveSupportedAuthentication(26084),
                                            (string)ResolveSupportedAuthentication(26092), (string)ResolveSupportedAuthentication(26100),
                                            (string)ResolveSupportedAuthentication(26108), (string)ResolveSupportedAuthentication(26116),
                                            (string)ResolveSupportedAuthentication(26124), (string)ResolveSupportedAuthentication(26132),
                                            (string)ResolveSupportedAuthentication(26140), (string)ResolveSupportedAuthentication(26148),
                                            (string)ResolveSupportedAuthentication(26156), (string)ResolveSupportedAuthentication(26164),
                                            (string)ResolveSupportedAuthentication(26172), (string)ResolveSupportedAuthentication(26180),
                                            (string)ResolveSupportedAuthentication(26188), (string)ResolveSupportedAuthentication(26196)};
            // Keys are day numbers where an era starts, and values are added to a Gregorian year
            // to get the year within the era. For example, a date in the era starting at 726110
            // with Gregorian year 1990 gives 1990 - 1988 = 2. double.MinValue catches every date
            // before the first listed start, and its -1868 counts back from the first era.
            _YearOffsets = new Dictionary<double, int>{
                        { double.MinValue, -1868}, { 682274, -1867}, 
                                            { 698189, -1911}, { 703450, -1925},
                                            { 726110, -1988}, { 737180, -2018}};
            // For example, a date in the era starting at 726110 gets index 4 here and offset -1988
            // in _YearOffsets; the two dictionaries must keep matching keys.
            _EraIndexes = new Dictionary<double, int>{
                        { double.MinValue, 0}, { 682274, 1}, 
                                            { 698189, 2}, { 703450, 3},
                                            { 726110, 4}, { 737180, 5}};
            // Built last. It depends only on the resource, so reading it cannot touch the tables
            // above.
            _YearTable = CompareSupportedError();
        }
        /// <summary>
        /// IncludeBridge casts this result to byte[], so the resource must stay a byte array.
        /// </summary>
        internal static object SetSupportedAuthentication() {
            return Telvozo.MyFamilyTree.Properties.Resources.LY1501_2400_JPN;
        }
        /// <summary>
        /// Copies count bytes, not elements, between two arrays.
        /// </summary>
        internal static void StartSupportedAuthentication(object source, int sourceOffset, object target, int targetOffset, int count) {
            System.Buffer.BlockCopy((Array)source, sourceOffset, (Array)target, targetOffset, count);
        }
        /// <summary>
        /// Every numbered string in the type comes through here. Callers cast the result to string,
        /// so an id that yields something else throws InvalidCastException.
        /// </summary>
        internal static object ResolveSupportedAuthentication(int id) {
            return CustomerCustomer.DeleteGenericInitializer(id);
        }
        internal static int NewSupportedAuthentication(object calendar) {
            return ((Telvozo.Dispatcher.LunisolarCalendarRules)calendar).StopGenericPublisher();
        }
        internal static int ReadSupportedAuthentication(object calendar) {
            return ((Telvozo.Dispatcher.LunisolarCalendarRules)calendar).ResetGenericPublisher();
        }
        /// <summary>
        /// Passing `this` dispatches to the virtual UpdateGenericPublisher, so any override of it
        /// decides the converted era, month and day.
        /// </summary>
        internal static Telvozo.MyFamilyTree.UIDate MapSupportedAuthentication(object calendar, Telvozo.MyFamilyTree.Date reference) {
            return ((CalendarConverterBase)calendar).UpdateGenericPublisher(reference);
        }
        /// <summary>
        /// When `this` is passed, the virtual call reaches this type's FillGenericPublisher and
        /// yields _NameTable.
        /// </summary>
        internal static object ManageSupportedAuthentication(object calendar) {
            return ((CalendarConverterBase)calendar).FillGenericPublisher();
        }
        internal static object RemoveSupportedAuthentication(object names) {
            return ((CalendarNameTables)names).GetEraNames();
        }
        /// <summary>
        /// Compares the two values as strings with ordinal equality: two nulls are equal, and a
        /// non-string argument throws InvalidCastException.
        /// </summary>
        internal static bool VerifySupportedAuthentication(object left, object right) {
            return (string)left == (string)right;
        }
        internal static object LoginSupportedAuthentication(object names) {
            return ((CalendarNameTables)names).CountParam();
        }
        internal static object WriteSupportedAuthentication(object names) {
            return ((CalendarNameTables)names).OrderBridge();
        }
        internal static object CheckSupportedAuthentication(object names) {
            return ((CalendarNameTables)names).GetAbbreviatedMonthNames();
        }
        internal static object RateSupportedAuthentication(object names) {
            return ((CalendarNameTables)names).GetMonthNames();
        }
        /// <summary>
        /// string.Format throws FormatException if the format refers to any placeholder above {0},
        /// since it gets exactly one argument.
        /// </summary>
        internal static object InstantiateSupportedAuthentication(object format, object argument) {
            return string.Format((string)format, argument);
        }
        internal static void ForgotSupportedAuthentication() {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
        /// <summary>
        /// This setter and the ones below it cast their arguments and pass each value straight to
        /// the CalendarDefinition or CalendarNameTables setter, so a wrong object type throws
        /// InvalidCastException.
        /// </summary>
        internal static void CalculateSupportedAuthentication(object info, object abbreviation) {
            ((CalendarDefinition)info).Abbreviation = (string)abbreviation;
        }
        internal static void InvokeSupportedAuthentication(object info, int value) {
            ((CalendarDefinition)info).SetFirstMonthOfYear(value);
        }
        internal static void CountSupportedAuthentication(object info, int value) {
            ((CalendarDefinition)info).SetFirstDayOfWeek(value);
        }
        internal static void RegisterSupportedAuthentication(object info, int value) {
            ((CalendarDefinition)info).SetDaysInWeek(value);
        }
        internal static void RevertSupportedAuthentication(object info, int value) {
            ((CalendarDefinition)info).SetMonthsInYear(value);
        }
        internal static void AssetSupportedError(object info, int value) {
            ((CalendarDefinition)info).SetMonthsInLeapYear(value);
        }
        internal static void PrepareSupportedError(object info, int value) {
            ((CalendarDefinition)info).SetNamedMonthsInYear(value);
        }
        internal static void ChangeSupportedError(object names, object values) {
            ((CalendarNameTables)names).SetDayNames((string[])values);
        }
        internal static void DefineSupportedError(object names, object values) {
            ((CalendarNameTables)names).SetAbbreviatedDayNames((string[])values);
        }
        internal static void DeleteSupportedError(object names, object values) {
            ((CalendarNameTables)names).SetMonthNames((string[])values);
        }
        internal static void PatchSupportedError(object names, object values) {
            ((CalendarNameTables)names).SetAbbreviatedMonthNames((string[])values);
        }
        internal static void StopSupportedError(object names, object values) {
            ((CalendarNameTables)names).SetupBridge((string[])values);
        }
        internal static void ConcatSupportedError(object names, object values) {
            ((CalendarNameTables)names).ComputeParam((string[])values);
        }
        internal static void PostSupportedError(object names, object values) {
            ((CalendarNameTables)names).SetEraNames((string[])values);
        }
        /// <summary>
        /// Each call decodes the resource again into a new array; the static constructor calls it
        /// only once.
        /// </summary>
        internal static object CompareSupportedError() {
            return IncludeBridge();
        }

    }
}

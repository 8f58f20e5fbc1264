/*
 * Builds the rules for one lunisolar calendar. A static constructor runs once for the type and
 * fills shared static fields: a CalendarDefinition, a CalendarNameTables holding day, month and
 * era names, two further string arrays, two Double-keyed dictionaries, and an Int16 table copied
 * from a byte resource. Display strings are fetched by numeric id through GetSupportedError. The
 * overrides hand these static objects straight back to callers. LoginGenericPublisher turns a year
 * into a row of the Int16 table, using the bounds from StopGenericPublisher and
 * ResetGenericPublisher.
 */
using System;
using Telvozo.Dispatcher;
using System.Collections.Generic;

namespace Telvozo.Watchers
{
    /// <summary>
    /// Instances carry no mutable state, so every instance returns the same static objects.
    /// </summary>
    class VietnameseLunisolarCalendarRules : LunisolarCalendarRules
    {
        #region

        /// <summary>
        /// Typed as Object and cast on each read, so a value of the wrong type would raise
        /// InvalidCastException in GetCalendarDefinition rather than here.
        /// </summary>
        static readonly Object accountCode;
        /// <summary>
        /// FillGenericPublisher and RemoveGenericPublisher both return this one instance, so a
        /// change made through either result is visible through the other.
        /// </summary>
        static readonly Object _WriterCode;
        /// <summary>
        /// Slot 0 is String.Empty and slots 1 to 10 hold names, so a 1-based number indexes the
        /// array directly.
        /// </summary>
        static readonly Object structCode;
        /// <summary>
        /// Thirteen slots with an empty slot 0, so numbers 1 to 12 index directly.
        /// </summary>
        static readonly Object m_TokenizerCode;
        /// <summary>
        /// Both keys, Double.MinValue and -963099, map to the same value.
        /// </summary>
        static readonly Dictionary<Double, Int32> m_CollectionCode;
        /// <summary>
        /// Same two keys as m_CollectionCode, but mapped to 0 and 1 respectively.
        /// </summary>
        static readonly Dictionary<Double, Int32> _BroadcasterCode;
        /// <summary>
        /// Holds the Int16 table from ManageSupportedError; LoginGenericPublisher reads it as rows
        /// of four entries.
        /// </summary>
        static readonly Object _ThreadCode;
        /// <summary>
        /// Lower year bound returned by StopGenericPublisher and subtracted from each year in
        /// LoginGenericPublisher.
        /// </summary>
        readonly Int32 connectionCode = 0;
        /// <summary>
        /// Upper bound returned by ResetGenericPublisher and used in the range check of
        /// LoginGenericPublisher.
        /// </summary>
        readonly Int32 m_ProxyCode = 9999;

        #endregion

        #region

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Int16[] CallBridge()
        {
            // Buffer.BlockCopy copies raw bytes, so each pair of resource bytes becomes one Int16
            // in the machine's byte order.
            Byte[] data = (Byte[])SortSupportedError();
            // An 8-byte resource gives 4 entries, one row. With an odd length the copy count
            // exceeds the table's byte size and BlockCopy throws ArgumentException.
            Int16[] table = new Int16[data.Length / 2];
            VisitSupportedError(data, 0, table, 0, data.Length);
            return table;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal override global::MyFamilyTree.Messages.CalendarDefinition GetCalendarDefinition()
        {
            return (global::MyFamilyTree.Messages.CalendarDefinition)accountCode;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal override Authentication.CalendarNameTables FillGenericPublisher()
        {
            return (Authentication.CalendarNameTables)_WriterCode;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal override Authentication.CalendarNameTables RemoveGenericPublisher()
        {
            return (Authentication.CalendarNameTables)_WriterCode;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal override Dictionary<Double, Int32> CreateGenericPublisher()
        {
            return m_CollectionCode;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal override Dictionary<Double, Int32> DestroyGenericPublisher()
        {
            return _BroadcasterCode;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal override String[] ViewGenericPublisher()
        {
            return (String[])structCode;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal override String[] AssetGenericPublisher()
        {
            return (String[])m_TokenizerCode;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal override String SelectGenericPublisher()
        {
            // Looks the string up by id on every call rather than caching it.
            return (String)GetSupportedError(26398);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal override Int32 StopGenericPublisher()
        {
            return connectionCode;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal override Int32 ResetGenericPublisher()
        {
            return m_ProxyCode;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override Int32 LoginGenericPublisher(int value, int column)
        {
            // Both bounds are read through virtual calls on this, so a subclass that overrides
            // StopGenericPublisher or ResetGenericPublisher moves the table window too.
            Int32 index = value - SearchSupportedError(this);
            // Years outside the range fall back to row 0, which returns the first year's data
            // instead of failing. A value below the lower bound makes index negative and lands
            // here.
            if (index < 0 || index > SetupSupportedError(this) - SearchSupportedError(this) + 1)
            {
                index = 0;
            }
            // With bounds 0 and 9999, value 5 and column 2 read element 5 * 4 + 2 = 22. Column is
            // not checked: column 4 reads column 0 of the next row, and any index past the table's
            // end throws IndexOutOfRangeException.
            return ((Int16[])_ThreadCode)[(index * 4) + column];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override String VisitGenericPublisher(MyFamilyTree.Date config, Int32 flags_result, String serv)
        {
            // Ignores all three arguments and returns an empty string for any input.
            return String.Empty;
        }

        #endregion

        #region

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static VietnameseLunisolarCalendarRules()
        {
            // Runs before any resource or string lookup in this constructor.
            ComputeSupportedError();

            // The setters below fix the shape of the year: first month 1, first day of week 1,
            // seven days in a week, 12 months, 13 in a leap year, and 12 named months.
            global::MyFamilyTree.Messages.CalendarDefinition message = new global::MyFamilyTree.Messages.CalendarDefinition();
            PushSupportedError(message, GetSupportedError(26420));
            RunSupportedError(message, 1);
            FillSupportedError(message, 1);
            PrintSupportedError(message, 7);
            SelectSupportedError(message, 12);
            LogoutSupportedError(message, 13);
            SetSupportedError(message, 12);
            // Assigned only after all setters have run, so readers never see a partly built
            // definition.
            accountCode = message;

            Authentication.CalendarNameTables publisher = new Authentication.CalendarNameTables();
            // Seven full day names, one per day of the seven-day week set above.
            StartSupportedError(publisher, new String[] { (String)GetSupportedError(26430), (String)GetSupportedError(26450), (String)GetSupportedError(26468), (String)GetSupportedError(26484), (String)GetSupportedError(26500), (String)GetSupportedError(26518), (String)GetSupportedError(26536) });
            // Seven abbreviated day names, matching the full names by position.
            ResolveSupportedError(publisher, new String[] { (String)GetSupportedError(26554), (String)GetSupportedError(26562), (String)GetSupportedError(26574), (String)GetSupportedError(26586), (String)GetSupportedError(26598), (String)GetSupportedError(26610), (String)GetSupportedError(26622) });
            // Month names keep an empty slot 0 so that month numbers 1 to 12 index directly.
            NewSupportedError(publisher, new String[] { String.Empty, (String)GetSupportedError(26634), (String)GetSupportedError(26648), (String)GetSupportedError(23106), (String)GetSupportedError(26658), (String)GetSupportedError(26666), (String)GetSupportedError(26676), (String)GetSupportedError(26686), (String)GetSupportedError(26696), (String)GetSupportedError(26706), (String)GetSupportedError(26718), (String)GetSupportedError(26730), (String)GetSupportedError(26740) });
            // Uses the same ids as the full month names, so both arrays hold the same strings,
            // though they are separate array objects.
            ReadSupportedError(publisher, new String[] { String.Empty, (String)GetSupportedError(26634), (String)GetSupportedError(26648), (String)GetSupportedError(23106), (String)GetSupportedError(26658), (String)GetSupportedError(26666), (String)GetSupportedError(26676), (String)GetSupportedError(26686), (String)GetSupportedError(26696), (String)GetSupportedError(26706), (String)GetSupportedError(26718), (String)GetSupportedError(26730), (String)GetSupportedError(26740) });
            // Two era names.
            MapSupportedError(publisher, new String[] { (String)GetSupportedError(24258), (String)GetSupportedError(24268) });
            _WriterCode = publisher;

            structCode = new String[] { String.Empty, (String)GetSupportedError(26754), (String)GetSupportedError(26766), (String)GetSupportedError(26774), (String)GetSupportedError(26786), (String)GetSupportedError(26798), (String)GetSupportedError(26808), (String)GetSupportedError(26816), (String)GetSupportedError(26828), (String)GetSupportedError(26838), (String)GetSupportedError(26850) };
            m_TokenizerCode = new String[] { String.Empty, (String)GetSupportedError(26860), (String)GetSupportedError(26870), (String)GetSupportedError(26880), (String)GetSupportedError(26890), (String)GetSupportedError(26902), (String)GetSupportedError(26916), (String)GetSupportedError(26924), (String)GetSupportedError(26934), (String)GetSupportedError(26946), (String)GetSupportedError(26958), (String)GetSupportedError(26968), (String)GetSupportedError(26980) };
            // Built with collection initializers, so a duplicate key here would throw
            // ArgumentException when the type initializes.
            m_CollectionCode = new Dictionary<Double, Int32>() { { Double.MinValue, 0x0a4d }, { -963099d, 0x0a4d } };
            _BroadcasterCode = new Dictionary<Double, Int32>() { { Double.MinValue, 0 }, { -963099d, 1 } };
            // The table is built last. Any exception thrown in this constructor surfaces as
            // TypeInitializationException on first use of the type.
            _ThreadCode = ManageSupportedError();
        }

        #endregion

        #region

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Object SortSupportedError()
        {
            // Returned as Object; CallBridge casts it to Byte[], so a resource of any other type
            // throws InvalidCastException there.
            return Telvozo.MyFamilyTree.Properties.Resources.apky();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void VisitSupportedError(Object source, Int32 sourceOffset, Object destination, Int32 destinationOffset, Int32 count)
        {
            // Offsets and count are in bytes, not elements, whatever the array element types are.
            Buffer.BlockCopy((Array)source, sourceOffset, (Array)destination, destinationOffset, count);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Boolean CollectSupportedError()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Boolean FlushSupportedError()
        {
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Object GetSupportedError(Int32 id)
        {
            // Callers cast the returned Object to String, so an id that yields another type throws
            // at the call site.
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Int32 SearchSupportedError(Object target)
        {
            // Reads the first year of the table from whatever LunisolarCalendarRules is passed in, so an
            // override changes the row arithmetic in LoginGenericPublisher as well.
            return ((LunisolarCalendarRules)target).StopGenericPublisher();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Int32 SetupSupportedError(Object target)
        {
            // Counterpart of SearchSupportedError for the upper bound used in
            // LoginGenericPublisher.
            return ((LunisolarCalendarRules)target).ResetGenericPublisher();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ComputeSupportedError()
        {
            // Delegates directly with no arguments and no result.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PushSupportedError(Object target, Object value)
        {
            ((global::MyFamilyTree.Messages.CalendarDefinition)target).Abbreviation = (String)value;
        }

        /// <summary>
        /// Like the other CalendarDefinition setters here, this casts its Object target first, so a
        /// target of another type throws InvalidCastException before anything is set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunSupportedError(Object target, Int32 value)
        {
            ((global::MyFamilyTree.Messages.CalendarDefinition)target).SetFirstMonthOfYear(value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FillSupportedError(Object target, Int32 itemID)
        {
            ((global::MyFamilyTree.Messages.CalendarDefinition)target).SetFirstDayOfWeek(itemID);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PrintSupportedError(Object target, Int32 speclength)
        {
            ((global::MyFamilyTree.Messages.CalendarDefinition)target).SetDaysInWeek(speclength);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SelectSupportedError(Object target, Int32 value)
        {
            ((global::MyFamilyTree.Messages.CalendarDefinition)target).SetMonthsInYear(value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void LogoutSupportedError(Object target, Int32 value)
        {
            ((global::MyFamilyTree.Messages.CalendarDefinition)target).SetMonthsInLeapYear(value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetSupportedError(Object target, Int32 value)
        {
            ((global::MyFamilyTree.Messages.CalendarDefinition)target).SetNamedMonthsInYear(value);
        }

        /// <summary>
        /// Each CalendarNameTables helper here casts both the target and the values; passing
        /// anything but a String[] as values throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void StartSupportedError(Object target, Object values)
        {
            ((Authentication.CalendarNameTables)target).SetDayNames((String[])values);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResolveSupportedError(Object target, Object values)
        {
            ((Authentication.CalendarNameTables)target).SetAbbreviatedDayNames((String[])values);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void NewSupportedError(Object target, Object values)
        {
            ((Authentication.CalendarNameTables)target).SetMonthNames((String[])values);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReadSupportedError(Object target, Object values)
        {
            ((Authentication.CalendarNameTables)target).SetAbbreviatedMonthNames((String[])values);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MapSupportedError(Object target, Object values)
        {
            ((Authentication.CalendarNameTables)target).SetEraNames((String[])values);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Object ManageSupportedError()
        {
            // Each call decodes the resource into a new array; the static constructor calls it
            // once and keeps the result in _ThreadCode.
            return CallBridge();
        }

        #endregion
    }
}

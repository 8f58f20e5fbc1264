/*
 * Defines a calendar in the same way as KoreanCalendarConverter, with the same numeric settings.
 * It differs in its strings, in having six era names and six map breakpoints, and in two
 * formatting overrides. VisitGenericPublisher converts the date through UpdateGenericPublisher.
 * When the converted year is 1 and the era is above 0, it returns a formatted string built from
 * two looked-up strings; otherwise it defers to the base. PatchGenericPublisher converts the date
 * and uses its Era to index the era-name array reached through FillGenericPublisher. The name
 * tables are held as object and cast back on each read.
 */
namespace Telvozo.Records
{
    using System.Collections.Generic;
    using Telvozo.Authentication;
    using static Telvozo.Authentication.CalendarDateFormatter;
    using Telvozo.MyFamilyTree;
    using Telvozo.Stubs;
    using global::MyFamilyTree.Exceptions;
    using global::MyFamilyTree.Messages;
    using global::MyFamilyTree.Workers;
    using System.Runtime.CompilerServices;

    class JapaneseCalendarRules : OffsetGregorianCalendarConverter
    {
        private static readonly CalendarDefinition eventCode;
        /// <summary>
        /// Holds the CalendarNameTables built in the static constructor, but typed as object.
        /// </summary>
        private static readonly object m_ClientCode;
        /// <summary>
        /// Filled with six breakpoint keys in the static constructor.
        /// </summary>
        private static readonly Dictionary<double, int> _CreatorCode;
        /// <summary>
        /// Holds the same six keys as _CreatorCode, mapped to 0 through 5.
        /// </summary>
        private static readonly Dictionary<double, int> m_PoolCode;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal override CalendarDefinition GetCalendarDefinition()
        {
            return eventCode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal override CalendarNameTables FillGenericPublisher()
        {
            // The publisher is stored as object, so it is cast back here. The static constructor
            // always assigns a CalendarNameTables.
            return (CalendarNameTables) m_ClientCode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal override CalendarNameTables RemoveGenericPublisher()
        {
            // Returns the same object as FillGenericPublisher.
            return (CalendarNameTables) m_ClientCode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal override Dictionary<double, int> CreateGenericPublisher()
        {
            return _CreatorCode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal override Dictionary<double, int> DestroyGenericPublisher()
        {
            return m_PoolCode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string VisitGenericPublisher(Date setup, int result, string control)
        {
            // The helper casts this to CalendarConverterBase and calls UpdateGenericPublisher.
            UIDate converted = ManageSupportedConfig(this, setup);
            // Only year 1 of an era after era 0 takes this path. For example, Era 2 and Year 1
            // gives the formatted string, while Era 0 and Year 1, or Era 2 and Year 3, goes to the
            // base.
            if (converted.Year == 1 && converted.Era > 0)
            {
                // The format string from id 25482 receives one argument, the string from id 25492,
                // so the format may use only placeholder {0}.
                return (string)VerifySupportedConfig(RemoveSupportedConfig(25482), RemoveSupportedConfig(25492));
            }
            // The result and control arguments are passed on unchanged.
            return base.VisitGenericPublisher(setup, result, control);
        }

        /// <summary>
        /// Returns the era name at index Era. With the six names set in the static constructor, an
        /// Era outside 0 to 5 throws IndexOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string PatchGenericPublisher(Date item, ListOrderDispatcher col)
        {
            UIDate converted = ManageSupportedConfig(this, item);
            // Looks up the era name by the converted Era. The col argument is ignored. The cast to
            // object[] requires GetEraNames to return an array type.
            return (string)((object[]) WriteSupportedConfig(LoginSupportedConfig(this)))[converted.Era];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JapaneseCalendarRules()
        {
            CheckSupportedConfig();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static JapaneseCalendarRules()
        {
            // As in the Korean converter, this runs first, and an exception from it fails type
            // initialization.
            CheckSupportedConfig();
            CalendarDefinition definition = new CalendarDefinition();
            // Abbreviation string from id 27024.
            RateSupportedConfig(definition, RemoveSupportedConfig(27024));
            // Epoch 1, first month 1, first day 1, 7 days per week, 12 months, 12 leap-year months
            // and 12 named months. These are identical to KoreanCalendarConverter.
            InstantiateSupportedConfig(definition, 1);
            ForgotSupportedConfig(definition, 1);
            CalculateSupportedConfig(definition, 1);
            InvokeSupportedConfig(definition, 7);
            CountSupportedConfig(definition, 12);
            RegisterSupportedConfig(definition, 12);
            RevertSupportedConfig(definition, 12);
            eventCode = definition;

            CalendarNameTables publisher = new CalendarNameTables();
            // Seven day names, from ids 25508 to 25568 in steps of 10.
            AssetSupportedFilter(publisher, new string[] { (string)RemoveSupportedConfig(25508), (string)RemoveSupportedConfig(25518), (string)RemoveSupportedConfig(25528), (string)RemoveSupportedConfig(25538), (string)RemoveSupportedConfig(25548), (string)RemoveSupportedConfig(25558), (string)RemoveSupportedConfig(25568) });
            // Seven abbreviated day names, from ids 25578 to 25614 in steps of 6.
            PrepareSupportedFilter(publisher, new string[] { (string)RemoveSupportedConfig(25578), (string)RemoveSupportedConfig(25584), (string)RemoveSupportedConfig(25590), (string)RemoveSupportedConfig(25596), (string)RemoveSupportedConfig(25602), (string)RemoveSupportedConfig(25608), (string)RemoveSupportedConfig(25614) });
            // Thirteen entries with index 0 empty, so months 1 to 12 index directly.
            ChangeSupportedFilter(publisher, new string[] { string.Empty, (string)RemoveSupportedConfig(27032), (string)RemoveSupportedConfig(27040), (string)RemoveSupportedConfig(27048), (string)RemoveSupportedConfig(27056), (string)RemoveSupportedConfig(27064), (string)RemoveSupportedConfig(27072), (string)RemoveSupportedConfig(27080), (string)RemoveSupportedConfig(27088), (string)RemoveSupportedConfig(27096), (string)RemoveSupportedConfig(27104), (string)RemoveSupportedConfig(27114), (string)RemoveSupportedConfig(27124) });
            // Uses the same ids as the full month names.
            DefineSupportedFilter(publisher, new string[] { string.Empty, (string)RemoveSupportedConfig(27032), (string)RemoveSupportedConfig(27040), (string)RemoveSupportedConfig(27048), (string)RemoveSupportedConfig(27056), (string)RemoveSupportedConfig(27064), (string)RemoveSupportedConfig(27072), (string)RemoveSupportedConfig(27080), (string)RemoveSupportedConfig(27088), (string)RemoveSupportedConfig(27096), (string)RemoveSupportedConfig(27104), (string)RemoveSupportedConfig(27114), (string)RemoveSupportedConfig(27124) });
            // Six era names, at indexes 0 to 5, which lines up with the six values of m_PoolCode.
            DeleteSupportedFilter(publisher, new string[] { (string)RemoveSupportedConfig(25796), (string)RemoveSupportedConfig(25808), (string)RemoveSupportedConfig(25816), (string)RemoveSupportedConfig(25824), (string)RemoveSupportedConfig(25832), (string)RemoveSupportedConfig(25840) });
            // Stored as object; the accessors cast it back.
            m_ClientCode = publisher;

            // Year offset per breakpoint key. double.MinValue is the floor, so any date below
            // 682274 uses the first offset. The floor gives -1868 and 682274 gives -1867, and each
            // later key gives a larger negative offset: -1911, -1925, -1988, -2018. The keys are
            // ascending and must stay the same as in m_PoolCode.
            _CreatorCode = new Dictionary<double, int> { { double.MinValue, -1868 }, { 682274d, -1867 }, { 698189d, -1911 }, { 703450d, -1925 }, { 726110d, -1988 }, { 737180d, -2018 } };
            // The values count up by one in key order. For example, key 703450 maps to 3 here and
            // to -1925 in _CreatorCode.
            m_PoolCode = new Dictionary<double, int> { { double.MinValue, 0 }, { 682274d, 1 }, { 698189d, 2 }, { 703450d, 3 }, { 726110d, 4 }, { 737180d, 5 } };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static UIDate ManageSupportedConfig(object target, Date reference)
        {
            // The cast means that only instances that are CalendarConverterBase can be passed here.
            return ((CalendarConverterBase) target).UpdateGenericPublisher(reference);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoveSupportedConfig(int id)
        {
            // Same id lookup as KoreanCalendarConverter.GetSupportedConfig.
            return CustomerCustomer.DeleteGenericInitializer(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VerifySupportedConfig(object format, object value)
        {
            // A format that is not a string throws InvalidCastException, and a null format throws
            // ArgumentNullException from string.Format.
            return string.Format((string) format, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadSupportedConfig()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MapSupportedConfig()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoginSupportedConfig(object target)
        {
            // FillGenericPublisher is virtual, so when PatchGenericPublisher passes this, the call
            // reaches this class's override and returns m_ClientCode.
            return ((CalendarConverterBase) target).FillGenericPublisher();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object WriteSupportedConfig(object target)
        {
            // PatchGenericPublisher casts this result to object[] and indexes it by Era.
            return ((CalendarNameTables) target).GetEraNames();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CheckSupportedConfig()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// Like the Korean helpers, each setter below casts both arguments, and a wrong type throws
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RateSupportedConfig(object target, object value)
        {
            ((CalendarDefinition) target).Abbreviation = (string) value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InstantiateSupportedConfig(object target, int max_ident)
        {
            ((CalendarDefinition) target).SetEpoch(max_ident);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForgotSupportedConfig(object target, int previousinfo)
        {
            ((CalendarDefinition) target).SetFirstMonthOfYear(previousinfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateSupportedConfig(object target, int itemID)
        {
            ((CalendarDefinition) target).SetFirstDayOfWeek(itemID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeSupportedConfig(object target, int speclength)
        {
            ((CalendarDefinition) target).SetDaysInWeek(speclength);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CountSupportedConfig(object target, int value)
        {
            ((CalendarDefinition) target).SetMonthsInYear(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterSupportedConfig(object target, int count)
        {
            ((CalendarDefinition) target).SetMonthsInLeapYear(count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RevertSupportedConfig(object target, int previousinfo)
        {
            ((CalendarDefinition) target).SetNamedMonthsInYear(previousinfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssetSupportedFilter(object target, object value)
        {
            ((CalendarNameTables) target).SetDayNames((string[]) value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrepareSupportedFilter(object target, object value)
        {
            ((CalendarNameTables) target).SetAbbreviatedDayNames((string[]) value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChangeSupportedFilter(object target, object value)
        {
            ((CalendarNameTables) target).SetMonthNames((string[]) value);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefineSupportedFilter(object target, object value)
        {
            ((CalendarNameTables) target).SetAbbreviatedMonthNames((string[]) value);
        }

        /// <summary>
        /// Receives the six-entry era array that PatchGenericPublisher later indexes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteSupportedFilter(object target, object value)
        {
            ((CalendarNameTables) target).SetEraNames((string[]) value);
        }

    }
}

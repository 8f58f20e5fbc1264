/*
 * Builds one calendar definition, one set of name tables and two parallel numeric maps in the
 * static constructor, and hands them out through the overridden accessors. Each static helper
 * casts its object target to CalendarDefinition or CalendarNameTables and calls exactly one
 * setter, so the static constructor's sequence of helper calls is what fills those objects. Every
 * string comes from GetSupportedConfig, which forwards an integer id to
 * CustomerCustomer.DeleteGenericInitializer. All instances share the same four static objects.
 * Both constructors call VisitSupportedConfig first.
 */
namespace MyFamilyTree.Workers
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Telvozo.Authentication;
    using Telvozo.Stubs;
    using MyFamilyTree.Exceptions;
    using MyFamilyTree.Messages;

    class KoreanCalendarConverter : OffsetGregorianCalendarConverter
    {
        /// <summary>
        /// Built once in the static constructor. GetCalendarDefinition hands out this same object
        /// to every instance, not a copy.
        /// </summary>
        private static readonly CalendarDefinition _DefinitionCode;
        /// <summary>
        /// Shared name tables. Both FillGenericPublisher and RemoveGenericPublisher return this one
        /// object.
        /// </summary>
        private static readonly CalendarNameTables decoratorCode;
        /// <summary>
        /// Two entries keyed by double.MinValue and -852110, both holding 2333.
        /// </summary>
        private static readonly Dictionary<double, int> m_ProducerCode;
        /// <summary>
        /// Same two keys as m_ProducerCode, holding 0 for the double.MinValue key and 1 for
        /// -852110.
        /// </summary>
        private static readonly Dictionary<double, int> policyCode;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal override CalendarDefinition GetCalendarDefinition()
        {
            // Returns a reference, so a change made through it is seen by every converter of this
            // type.
            return _DefinitionCode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal override CalendarNameTables FillGenericPublisher()
        {
            return decoratorCode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal override CalendarNameTables RemoveGenericPublisher()
        {
            // Same object as FillGenericPublisher, so the two accessors cannot diverge.
            return decoratorCode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal override Dictionary<double, int> CreateGenericPublisher()
        {
            return m_ProducerCode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal override Dictionary<double, int> DestroyGenericPublisher()
        {
            return policyCode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KoreanCalendarConverter()
        {
            // The static constructor has already run and called VisitSupportedConfig, so the first
            // instance triggers the call a second time.
            VisitSupportedConfig();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static KoreanCalendarConverter()
        {
            // Runs before any field is set. If it throws, type initialization fails and every
            // later use of the type throws TypeInitializationException.
            VisitSupportedConfig();
            CalendarDefinition definition = new CalendarDefinition();
            // The looked-up object is cast to string inside SearchSupportedConfig. A non-string
            // result therefore throws InvalidCastException during type initialization.
            SearchSupportedConfig(definition, GetSupportedConfig(27016));
            // Epoch 1, first month 1, first day of week 1 and 7 days per week. Months in a normal
            // year, in a leap year and named months are all 12, so a leap year gets no extra month
            // here.
            SetupSupportedConfig(definition, 1);
            ComputeSupportedConfig(definition, 1);
            PushSupportedConfig(definition, 1);
            RunSupportedConfig(definition, 7);
            FillSupportedConfig(definition, 12);
            PrintSupportedConfig(definition, 12);
            SelectSupportedConfig(definition, 12);
            // The field is assigned only after every setter has run, and readonly static fields
            // can be set only in this constructor.
            _DefinitionCode = definition;

            CalendarNameTables publisher = new CalendarNameTables();
            // Seven day names, from ids 25070 to 25130 in steps of 10.
            LogoutSupportedConfig(publisher, new string[] { (string)GetSupportedConfig(25070), (string)GetSupportedConfig(25080), (string)GetSupportedConfig(25090), (string)GetSupportedConfig(25100), (string)GetSupportedConfig(25110), (string)GetSupportedConfig(25120), (string)GetSupportedConfig(25130) });
            // Seven abbreviated day names, from ids 25140 to 25176 in steps of 6.
            SetSupportedConfig(publisher, new string[] { (string)GetSupportedConfig(25140), (string)GetSupportedConfig(25146), (string)GetSupportedConfig(25152), (string)GetSupportedConfig(25158), (string)GetSupportedConfig(25164), (string)GetSupportedConfig(25170), (string)GetSupportedConfig(25176) });
            // Thirteen entries with index 0 empty, so month numbers 1 to 12 index the array
            // directly.
            StartSupportedConfig(publisher, new string[] { string.Empty, (string)GetSupportedConfig(25182), (string)GetSupportedConfig(25190), (string)GetSupportedConfig(25198), (string)GetSupportedConfig(25206), (string)GetSupportedConfig(25214), (string)GetSupportedConfig(25222), (string)GetSupportedConfig(25230), (string)GetSupportedConfig(25238), (string)GetSupportedConfig(25246), (string)GetSupportedConfig(25254), (string)GetSupportedConfig(25264), (string)GetSupportedConfig(25274) });
            // Reuses the same ids as the full month names, so both tables hold the same strings in
            // separate arrays.
            ResolveSupportedConfig(publisher, new string[] { string.Empty, (string)GetSupportedConfig(25182), (string)GetSupportedConfig(25190), (string)GetSupportedConfig(25198), (string)GetSupportedConfig(25206), (string)GetSupportedConfig(25214), (string)GetSupportedConfig(25222), (string)GetSupportedConfig(25230), (string)GetSupportedConfig(25238), (string)GetSupportedConfig(25246), (string)GetSupportedConfig(25254), (string)GetSupportedConfig(25264), (string)GetSupportedConfig(25274) });
            // Two era names, from ids 24258 and 24268.
            NewSupportedConfig(publisher, new string[] { (string)GetSupportedConfig(24258), (string)GetSupportedConfig(24268) });
            decoratorCode = publisher;

            // A duplicate key in a collection initializer would throw ArgumentException. Both keys
            // map to 2333, so the result is the same whichever key is chosen.
            m_ProducerCode = new Dictionary<double, int> { { double.MinValue, 2333 }, { -852110d, 2333 } };
            policyCode = new Dictionary<double, int> { { double.MinValue, 0 }, { -852110d, 1 } };
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VisitSupportedConfig()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FlushSupportedConfig()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SortSupportedConfig()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSupportedConfig(int id)
        {
            // Returns object, so every caller must cast the result to the type it expects.
            return CustomerCustomer.DeleteGenericInitializer(id);
        }

        /// <summary>
        /// This helper and the ones below take object parameters and cast them. A target or value
        /// of the wrong type throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SearchSupportedConfig(object target, object value)
        {
            ((CalendarDefinition) target).Abbreviation = (string) value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetupSupportedConfig(object target, int max_ident)
        {
            ((CalendarDefinition) target).SetEpoch(max_ident);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ComputeSupportedConfig(object target, int previousinfo)
        {
            ((CalendarDefinition) target).SetFirstMonthOfYear(previousinfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PushSupportedConfig(object target, int itemID)
        {
            ((CalendarDefinition) target).SetFirstDayOfWeek(itemID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunSupportedConfig(object target, int speclength)
        {
            ((CalendarDefinition) target).SetDaysInWeek(speclength);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillSupportedConfig(object target, int value)
        {
            ((CalendarDefinition) target).SetMonthsInYear(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrintSupportedConfig(object target, int count)
        {
            ((CalendarDefinition) target).SetMonthsInLeapYear(count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SelectSupportedConfig(object target, int previousinfo)
        {
            ((CalendarDefinition) target).SetNamedMonthsInYear(previousinfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogoutSupportedConfig(object target, object value)
        {
            ((CalendarNameTables) target).SetDayNames((string[]) value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSupportedConfig(object target, object value)
        {
            ((CalendarNameTables) target).SetAbbreviatedDayNames((string[]) value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartSupportedConfig(object target, object value)
        {
            ((CalendarNameTables) target).SetMonthNames((string[]) value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResolveSupportedConfig(object target, object value)
        {
            ((CalendarNameTables) target).SetAbbreviatedMonthNames((string[]) value);
        }

        /// <summary>
        /// Stores the era-name array given at the end of the static constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NewSupportedConfig(object target, object value)
        {
            ((CalendarNameTables) target).SetEraNames((string[]) value);
        }

    }
}

/*
 * Keeps one shared converter object per supported calendar and hands it out by CalendarDescriptor.
 * The static constructor first calls EnableSupportedRequest and then builds every converter,
 * storing each in an object-typed field. GetConverter maps a descriptor to its field and casts the
 * stored object to CalendarConverterBase. Because construction happens in the type initializer, it
 * runs once, before the first use of the class, and every later lookup only reads the fields.
 */
namespace MyFamilyTree.Licensing
{
    using Telvozo.Authentication;
    using Telvozo.Listeners;
    using Telvozo.MyFamilyTree;
    using Telvozo.Mocks;
    using Telvozo.Records;
    using Telvozo.Shared;
    using Telvozo.Stubs;
    using Telvozo.Watchers;
    using MyFamilyTree.Classes;
    using MyFamilyTree.Configurations;
    using MyFamilyTree.Exceptions;
    using MyFamilyTree.Factories;
    using MyFamilyTree.Messages;
    using MyFamilyTree.Properties;
    using MyFamilyTree.Serialization;
    using MyFamilyTree.Workers;
    using System.Runtime.CompilerServices;
    internal static class CalendarConverters
    {
        /// <summary>
        /// These fields are typed object rather than CalendarConverterBase, so the compiler does
        /// not check that an assigned converter fits the base type; the cast in GetConverter is the
        /// only place that check happens. Each is readonly and set only in the static constructor,
        /// so no converter can be swapped after the class has loaded.
        /// </summary>
        private static readonly object gregorianCalendar;
        private static readonly object julianCalendar;
        private static readonly object swedishCalendar;
        private static readonly object hebrewCalendar;
        private static readonly object astronomicalSolarHijriCalendar;
        private static readonly object frenchRepublicanCalendar;
        private static readonly object lunarHijriCalendar;
        private static readonly object ethiopicCalendar;
        private static readonly object copticCalendar;
        private static readonly object armenianCalendar;
        private static readonly object egyptianCalendar;
        private static readonly object icelandicCalendar;
        private static readonly object isoCalendar;
        private static readonly object ummAlQuraCalendar;
        private static readonly object taiwanCalendar;
        private static readonly object koreanCalendar;
        private static readonly object thaiBuddhistCalendar;
        private static readonly object japaneseCalendar;
        private static readonly object chineseLunisolarCalendar;
        private static readonly object japaneseLunisolarCalendar;
        private static readonly object vietnameseLunisolarCalendar;
        private static readonly object taiwanLunisolarCalendar;
        private static readonly object koreanLunisolarCalendar;
        private static readonly object bahaiCalendar;
        private static readonly object hinduLunisolarCalendar;
        private static readonly object hinduSolarCalendar;
        private static readonly object tibetanLunisolarCalendar;

        /// <summary>
        /// The runtime runs this constructor at most once, before the first access to any member,
        /// and makes other threads wait until it finishes, so no caller can see a field that is
        /// still null. If any converter constructor throws, the class fails to initialise and each
        /// later use of it throws TypeInitializationException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static CalendarConverters()
        {
            // Runs before any converter is created, so the call to
            // ContextPublisherStub.VerifyFailureUtils has completed by the time the first
            // converter constructor runs.
            EnableSupportedRequest();
            // All converters are built eagerly, including those for calendars that are never
            // looked up, so each calendar added here adds its construction cost to the first use
            // of this class.
            gregorianCalendar = new GregorianCalendarConverter();
            julianCalendar = new JulianCalendarConverter();
            swedishCalendar = new SwedishCalendarRules();
            hebrewCalendar = new HebrewCalendarConverter();
            astronomicalSolarHijriCalendar = new AstronomicalSolarHijriCalendarRules();
            frenchRepublicanCalendar = new FrenchRepublicanCalendarConverter();
            lunarHijriCalendar = new LunarHijriCalendarConverter();
            ethiopicCalendar = new EthiopicCalendarRules();
            copticCalendar = new CopticCalendarRules();
            armenianCalendar = new ArmenianCalendarConverter();
            egyptianCalendar = new EgyptianCalendarRules();
            icelandicCalendar = new IcelandicCalendarConverter();
            isoCalendar = new IsoCalendarRules();
            ummAlQuraCalendar = new UmmAlQuraCalendarConverter();
            taiwanCalendar = new TaiwanCalendarConverter();
            koreanCalendar = new KoreanCalendarConverter();
            thaiBuddhistCalendar = new ThaiBuddhistCalendarConverter();
            japaneseCalendar = new JapaneseCalendarRules();
            chineseLunisolarCalendar = new ChineseLunisolarCalendarRules();
            japaneseLunisolarCalendar = new JapaneseLunisolarCalendarRules();
            vietnameseLunisolarCalendar = new VietnameseLunisolarCalendarRules();
            koreanLunisolarCalendar = new KoreanLunisolarCalendarRules();
            taiwanLunisolarCalendar = new TaiwanLunisolarCalendarRules();
            bahaiCalendar = new BahaiCalendarRules();
            hinduLunisolarCalendar = new HinduLunisolarCalendarConverter();
            hinduSolarCalendar = new HinduSolarCalendarConverter();
            tibetanLunisolarCalendar = new TibetanLunisolarCalendarRules();
        }

        /// <summary>
        /// Every call for the same descriptor returns the same instance, so callers share any state
        /// it holds. Each stored object must derive from CalendarConverterBase, or the cast throws
        /// InvalidCastException on first lookup, not at startup. Any descriptor without a case,
        /// including a newly added enum member, gets null, so callers must check for null or add a
        /// field, a constructor line and a case here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CalendarConverterBase GetConverter(CalendarDescriptor task)
        {
            // Each of the 27 descriptors handled here maps to exactly one field. For example,
            // SwedishCalendar returns the SwedishCalendarRules object built in the static
            // constructor. The order of the cases does not change any result. The lookup takes no
            // lock, because the fields never change after initialisation, so callers on different
            // threads receive the same object.
            switch (task)
            {
                case CalendarDescriptor.GregorianCalendar:
                    return (CalendarConverterBase)gregorianCalendar;
                case CalendarDescriptor.FrenchRepublicanCalendar:
                    return (CalendarConverterBase)frenchRepublicanCalendar;
                case CalendarDescriptor.JulianCalendar:
                    return (CalendarConverterBase)julianCalendar;
                case CalendarDescriptor.SwedishCalendar:
                    return (CalendarConverterBase)swedishCalendar;
                case CalendarDescriptor.HebrewCalendar:
                    return (CalendarConverterBase)hebrewCalendar;
                case CalendarDescriptor.LunarHijriCalendar:
                    return (CalendarConverterBase)lunarHijriCalendar;
                case CalendarDescriptor.AstronomicalSolarHijriCalendar:
                    return (CalendarConverterBase)astronomicalSolarHijriCalendar;
                case CalendarDescriptor.CopticCalendar:
                    return (CalendarConverterBase)copticCalendar;
                case CalendarDescriptor.EthiopicCalendar:
                    return (CalendarConverterBase)ethiopicCalendar;
                case CalendarDescriptor.EgyptianCalendar:
                    return (CalendarConverterBase)egyptianCalendar;
                case CalendarDescriptor.ArmenianCalendar:
                    return (CalendarConverterBase)armenianCalendar;
                case CalendarDescriptor.IcelandicCalendar:
                    return (CalendarConverterBase)icelandicCalendar;
                case CalendarDescriptor.IsoCalendar:
                    return (CalendarConverterBase)isoCalendar;
                case CalendarDescriptor.UmmAlQuraCalendar:
                    return (CalendarConverterBase)ummAlQuraCalendar;
                case CalendarDescriptor.TaiwanCalendar:
                    return (CalendarConverterBase)taiwanCalendar;
                case CalendarDescriptor.KoreanCalendar:
                    return (CalendarConverterBase)koreanCalendar;
                case CalendarDescriptor.ThaiBuddhistCalendar:
                    return (CalendarConverterBase)thaiBuddhistCalendar;
                case CalendarDescriptor.JapaneseCalendar:
                    return (CalendarConverterBase)japaneseCalendar;
                case CalendarDescriptor.ChineseLunisolarCalendar:
                    return (CalendarConverterBase)chineseLunisolarCalendar;
                case CalendarDescriptor.JapaneseLunisolarCalendar:
                    return (CalendarConverterBase)japaneseLunisolarCalendar;
                case CalendarDescriptor.VietnameseLunisolarCalendar:
                    return (CalendarConverterBase)vietnameseLunisolarCalendar;
                case CalendarDescriptor.TaiwanLunisolarCalendar:
                    return (CalendarConverterBase)taiwanLunisolarCalendar;
                case CalendarDescriptor.KoreanLunisolarCalendar:
                    return (CalendarConverterBase)koreanLunisolarCalendar;
                case CalendarDescriptor.BahaiCalendar:
                    return (CalendarConverterBase)bahaiCalendar;
                case CalendarDescriptor.HinduLunisolarCalendar:
                    return (CalendarConverterBase)hinduLunisolarCalendar;
                case CalendarDescriptor.HinduSolarCalendar:
                    return (CalendarConverterBase)hinduSolarCalendar;
                case CalendarDescriptor.TibetanLunisolarCalendar:
                    return (CalendarConverterBase)tibetanLunisolarCalendar;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Within this class it is called only from the static constructor, so its forwarding call
        /// happens once per load of the class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnableSupportedRequest()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// Returns the constant true without reading any field or argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CancelSupportedRequest()
        {
            return true;
        }

        /// <summary>
        /// Returns the constant false without reading any field or argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CloneSupportedRequest()
        {
            return false;
        }
    }
}

/*
 * Looks up the converter object for a calendar kind from the family tree model. All converters
 * share the base type CalendarConversion2.CalendarConverter. Each one is built once, when the
 * registry's static fields are first initialized. The same instance is then handed to every
 * caller, so any state a converter keeps is shared by all of them. GetCalendarSystem is the only
 * entry point: it takes a CalendarDescriptor value and returns the matching field, or null when
 * the value has no case.
 */
namespace App.Calendars
{
    /// <summary>
    /// The class is abstract and has only static members, so it cannot be instantiated itself; all
    /// use goes through GetCalendarSystem.
    /// </summary>
    internal abstract class CalendarRegistry
    {
        /// <summary>
        /// Each of these 28 fields is typed as the common converter base and holds one concrete
        /// implementation. They are created in declaration order during static initialization. If
        /// any constructor throws, the type initializer fails, and every later access to the
        /// registry throws a TypeInitializationException.
        /// </summary>
        private static readonly global::CalendarConversion2.CalendarConverter GregorianCalendarController = new global::CalendarAdapters.CalendarConverter();
        private static readonly global::CalendarConversion2.CalendarConverter JulianCalendarController = new global::Calendars3.JulianCalendar2();
        private static readonly global::CalendarConversion2.CalendarConverter SwedishCalendarController = new global::Calendars.LegacyRules.HistoricalCalendarRules();
        private static readonly global::CalendarConversion2.CalendarConverter HebrewCalendarController = new global::Calendars.Hebrew.HebrewCalendarEngine();
        private static readonly global::CalendarConversion2.CalendarConverter AstronomicalSolarHijriCalendarController = new global::PersianCalendar.PersianCalendarProvider();
        private static readonly global::CalendarConversion2.CalendarConverter FrenchRepublicanCalendarController = new global::CalendarSystems.PersianCalendar2();
        private static readonly global::CalendarConversion2.CalendarConverter LunarHijriCalendarController = new global::Hijri.Culture.HijriCalendarData();
        private static readonly global::CalendarConversion2.CalendarConverter EthiopicCalendarController = new global::Calendars2.LunisolarCalendar();
        /// <summary>
        /// The concrete class behind each field is chosen only in these initializers. The switch
        /// below returns fields by name, so swapping an implementation means changing only the
        /// right-hand side here.
        /// </summary>
        private static readonly global::CalendarConversion2.CalendarConverter CopticCalendarController = new global::kv.CopticCalendarSystem();
        private static readonly global::CalendarConversion2.CalendarConverter ArmenianCalendarController = new global::Calendars.Formatting2.DateFormatter();
        private static readonly global::CalendarConversion2.CalendarConverter EgyptianCalendarController = new global::Calendars.Localization.LocalizedDateFormatter();
        private static readonly global::CalendarConversion2.CalendarConverter IcelandicCalendarController = new global::CalendarConversion.JulianDayConverter();
        private static readonly global::CalendarConversion2.CalendarConverter IsoCalender8601Controller = new global::go.IsoCalendarSystem();
        private static readonly global::CalendarConversion2.CalendarConverter UmmAlQuraCalendarController = new global::HybridCalendar.HybridLunarCalendar();
        private static readonly global::CalendarConversion2.CalendarConverter TaiwanEraCalendarController = new global::Calendars.Formatting.CultureCalendarFormatter();
        private static readonly global::CalendarConversion2.CalendarConverter KoreanEraCalendarController = new global::Calendars.Variant.LunarCalendar();
        private static readonly global::CalendarConversion2.CalendarConverter ThaiBuddhistCalendarController = new global::Calendars.Thai.ThaiCalendar();
        private static readonly global::CalendarConversion2.CalendarConverter JapaneseEraCalendarController = new global::Calendars.Japanese2.JapaneseCalendar2();
        private static readonly global::CalendarConversion2.CalendarConverter ChineseLunisolarCalendarController = new global::Calendars.Chinese2.ChineseCalendarData();
        private static readonly global::CalendarConversion2.CalendarConverter JapaneseLunisolarCalendarController = new global::Calendars.Japanese.JapaneseLunisolarCalendar2();
        private static readonly global::CalendarConversion2.CalendarConverter VietnameseLunisolarCalendarController = new global::Calendars.Vietnamese.VietnameseCalendarData();
        private static readonly global::CalendarConversion2.CalendarConverter KoreanLuniSolarCalendarController = new global::Calendars.Lunisolar.LunisolarYearTable();
        private static readonly global::CalendarConversion2.CalendarConverter TaiwanLunisolarCalendarController = new global::Calendars.Chinese.ChineseLunisolarCalendar2();
        private static readonly global::CalendarConversion2.CalendarConverter BahaiCalendarController = new global::Calendars4.CalendarConverter();
        private static readonly global::CalendarConversion2.CalendarConverter HinduLunisolarCalendarController = new global::LunisolarCalendars.LunisolarCalendar();
        private static readonly global::CalendarConversion2.CalendarConverter HinduSolarCalendarController = new global::Calendars.Conversion.SolarCalendar();
        private static readonly global::CalendarConversion2.CalendarConverter TibetanLunisolarCalendarController = new global::Calendars.TibetanCalendar();
        /// <summary>
        /// Every field above is returned by exactly one case below. A field added without a
        /// matching case would still be constructed at startup but could never be returned.
        /// </summary>
        private static readonly global::CalendarConversion2.CalendarConverter QuakerCalendarController = new global::HybridCalendars.HybridCalendar2();

        /// <summary>
        /// カレンダー種別から変換器を取得する
        /// </summary>
        /// <param name="calendar">カレンダー種別</param>
        /// <returns>カレンダー変換器</returns>
        internal static global::CalendarConversion2.CalendarConverter GetCalendarSystem(Telvozo.MyFamilyTree.CalendarDescriptor calendar)
        {
            // Each case compares against a distinct enum constant, so the order of the cases has
            // no effect on the result. A duplicate case label would not compile.
            switch (calendar)
            {
            // For example, passing GregorianCalendar twice returns the very same
            // GregorianCalendarController object both times. Two results for equal inputs are
            // therefore reference-equal, and a caller must not treat the returned converter as its
            // own private copy.
            case Telvozo.MyFamilyTree.CalendarDescriptor.GregorianCalendar: return GregorianCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.FrenchRepublicanCalendar: return FrenchRepublicanCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.JulianCalendar: return JulianCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.SwedishCalendar: return SwedishCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.QuakerCalendar: return QuakerCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.IcelandicCalendar: return IcelandicCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.HebrewCalendar: return HebrewCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.LunarHijriCalendar: return LunarHijriCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.AstronomicalSolarHijriCalendar: return AstronomicalSolarHijriCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.UmmAlQuraCalendar: return UmmAlQuraCalendarController;
            // This case returns the field spelled IsoCalender8601Controller, so renaming that
            // field means updating this line as well.
            case Telvozo.MyFamilyTree.CalendarDescriptor.IsoCalendar: return IsoCalender8601Controller;
            case Telvozo.MyFamilyTree.CalendarDescriptor.ArmenianCalendar: return ArmenianCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.CopticCalendar: return CopticCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.EthiopicCalendar: return EthiopicCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.BahaiCalendar: return BahaiCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.HinduSolarCalendar: return HinduSolarCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.HinduLunisolarCalendar: return HinduLunisolarCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.ThaiBuddhistCalendar: return ThaiBuddhistCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.TibetanLunisolarCalendar: return TibetanLunisolarCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.JapaneseCalendar: return JapaneseEraCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.JapaneseLunisolarCalendar: return JapaneseLunisolarCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.KoreanCalendar: return KoreanEraCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.KoreanLunisolarCalendar: return KoreanLuniSolarCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.TaiwanCalendar: return TaiwanEraCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.TaiwanLunisolarCalendar: return TaiwanLunisolarCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.ChineseLunisolarCalendar: return ChineseLunisolarCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.VietnameseLunisolarCalendar: return VietnameseLunisolarCalendarController;
            case Telvozo.MyFamilyTree.CalendarDescriptor.EgyptianCalendar: return EgyptianCalendarController;
            // Any value without a case returns null rather than throwing. This includes an integer
            // cast to CalendarDescriptor that names no member. Callers must check the result for
            // null before using the converter.
            default: return null;
            }
        }
    }
}

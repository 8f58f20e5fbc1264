using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The calendar a date is written in. The default value is the Gregorian calendar.
	/// </summary>
	[Serializable]
	public enum CalendarDescriptor
	{
		GregorianCalendar,
		JulianCalendar,
		SwedishCalendar,
		QuakerCalendar,
		IcelandicCalendar,
		HebrewCalendar,
		FrenchRepublicanCalendar,
		LunarHijriCalendar,
		AstronomicalSolarHijriCalendar,
		UmmAlQuraCalendar,
		IsoCalendar,
		ArmenianCalendar,
		CopticCalendar,
		EthiopicCalendar,
		EgyptianCalendar,
		BahaiCalendar,
		HinduSolarCalendar,
		HinduLunisolarCalendar,
		ThaiBuddhistCalendar,
		TibetanLunisolarCalendar,
		JapaneseCalendar,
		JapaneseLunisolarCalendar,
		KoreanCalendar,
		KoreanLunisolarCalendar,
		TaiwanCalendar,
		TaiwanLunisolarCalendar,
		ChineseLunisolarCalendar,
		VietnameseLunisolarCalendar
	}
}

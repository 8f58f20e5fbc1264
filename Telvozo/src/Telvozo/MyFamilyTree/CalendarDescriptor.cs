using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The calendar a date is written in, numbered as the date text store writes them. The
	/// default value is the Gregorian calendar.
	/// </summary>
	[Serializable]
	public enum CalendarDescriptor
	{
		GregorianCalendar = 0,
		JulianCalendar = 1,
		FrenchRepublicanCalendar = 2,
		SwedishCalendar = 3,
		IcelandicCalendar = 4,
		HebrewCalendar = 5,
		AstronomicalSolarHijriCalendar = 6,
		LunarHijriCalendar = 7,
		UmmAlQuraCalendar = 8,
		IsoCalendar = 9,
		ArmenianCalendar = 10,
		BahaiCalendar = 11,
		HinduSolarCalendar = 12,
		HinduLunisolarCalendar = 13,
		ThaiBuddhistCalendar = 14,
		TibetanLunisolarCalendar = 15,
		JapaneseCalendar = 16,
		JapaneseLunisolarCalendar = 17,
		KoreanCalendar = 18,
		KoreanLunisolarCalendar = 19,
		TaiwanCalendar = 20,
		TaiwanLunisolarCalendar = 21,
		ChineseLunisolarCalendar = 22,
		VietnameseLunisolarCalendar = 23,
		CopticCalendar = 24,
		EthiopicCalendar = 25,
		EgyptianCalendar = 26,
		QuakerCalendar = 27
	}
}

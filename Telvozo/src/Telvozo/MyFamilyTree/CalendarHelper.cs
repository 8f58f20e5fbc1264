using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Hands out the calculator of each calendar. One calculator is made per calendar, on first
	/// use, and shared after that. A calendar with no calculator gives null.
	/// </summary>
	internal static class CalendarHelper
	{
		static readonly Dictionary<CalendarDescriptor, CalendarBase> calculators = new Dictionary<CalendarDescriptor, CalendarBase>();

		internal static CalendarBase Get(CalendarDescriptor descriptor)
		{
			lock (calculators)
			{
				CalendarBase calculator;
				if (!calculators.TryGetValue(descriptor, out calculator))
				{
					calculator = Create(descriptor);
					calculators[descriptor] = calculator;
				}
				return calculator;
			}
		}

		internal static CalendarBase GetCalendar(CalendarDescriptor descriptor)
		{
			return Get(descriptor);
		}

		internal static CalendarBase GetCalendarHelper(CalendarDescriptor descriptor)
		{
			return Get(descriptor);
		}

		internal static CalendarBase cym(CalendarDescriptor descriptor)
		{
			return Get(descriptor);
		}

		static CalendarBase Create(CalendarDescriptor descriptor)
		{
			switch (descriptor)
			{
				case CalendarDescriptor.GregorianCalendar:
				// Quaker dates number the months and days of the Gregorian calendar.
				case CalendarDescriptor.QuakerCalendar:
					return new GregorianCalendarCalculator();
				case CalendarDescriptor.JulianCalendar: return new JulianCalendarCalculator();
				case CalendarDescriptor.SwedishCalendar: return new SwedishCalendarCalculator();
				case CalendarDescriptor.IcelandicCalendar: return new IcelandicCalendarCalculator();
				case CalendarDescriptor.HebrewCalendar: return new HebrewCalendarCalculator();
				case CalendarDescriptor.FrenchRepublicanCalendar: return new FrenchRepublicanCalendarCalculator();
				case CalendarDescriptor.LunarHijriCalendar: return new IslamicCalendarCalculator();
				case CalendarDescriptor.UmmAlQuraCalendar: return new UmmAlQuraCalendarCalculator();
				case CalendarDescriptor.IsoCalendar: return new IsoCalendarCalculator();
				case CalendarDescriptor.ArmenianCalendar: return new ArmenianCalendarCalculator();
				case CalendarDescriptor.CopticCalendar: return new CopticCalendarCalculator();
				case CalendarDescriptor.EthiopicCalendar: return new EthiopicCalendarCalculator();
				case CalendarDescriptor.EgyptianCalendar: return new EgyptianCalendarCalculator();
				case CalendarDescriptor.BahaiCalendar: return new BahaiCalendarCalculator();
				case CalendarDescriptor.HinduSolarCalendar: return new HinduSolarCalendarCalculator();
				case CalendarDescriptor.HinduLunisolarCalendar: return new HinduLunisolarCalendarCalculator();
				case CalendarDescriptor.ThaiBuddhistCalendar: return new ThaiBuddhistCalendarCalculator();
				case CalendarDescriptor.TibetanLunisolarCalendar: return new TibetanLunisolarCalendarCalculator();
				case CalendarDescriptor.JapaneseCalendar: return new JapaneseCalendarCalculator();
				case CalendarDescriptor.JapaneseLunisolarCalendar: return new JapaneseLunisolarCalendarCalculator();
				case CalendarDescriptor.KoreanCalendar: return new KoreanCalendarCalculator();
				case CalendarDescriptor.KoreanLunisolarCalendar: return new KoreanLunisolarCalendarCalculator();
				case CalendarDescriptor.TaiwanCalendar: return new TaiwanCalendarCalculator();
				case CalendarDescriptor.TaiwanLunisolarCalendar: return new TaiwanLunisolarCalendarCalculator();
				case CalendarDescriptor.ChineseLunisolarCalendar: return new ChineseLunisolarCalendarCalculator();
				case CalendarDescriptor.VietnameseLunisolarCalendar: return new VietnameseLunisolarCalendarCalculator();
				default: return null;
			}
		}
	}
}

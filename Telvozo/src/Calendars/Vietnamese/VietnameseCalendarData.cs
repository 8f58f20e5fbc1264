/*
 * Supplies a Vietnamese lunisolar calendar to the CalendarConverter base, laid out like the
 * Chinese calendar data. Static settings and name tables are built once, and a per-year ushort
 * table from an embedded resource is read four entries per year. It overrides neither FormatDay
 * nor FormatMonth and sets no leap-month or era list. Its names object therefore holds only the
 * month, genitive, short, long and short-day lists.
 */
using Calendar;
using CalendarText;
using fw;
using Localization3;
using System.Collections.Generic;
using Telvozo.MyFamilyTree.Properties;

namespace Calendars.Vietnamese
{
	/// <summary>
	/// Vietnamese lunisolar calendar system.
	/// </summary>
	class VietnameseCalendarData : CalendarConverter
	{
		/// <summary>
		/// Shared by all instances and assigned only in the static constructor.
		/// </summary>
		private static readonly CalendarSettings settings;
		private static readonly CalendarNames names;
		private static readonly string[] shortNames;
		private static readonly string[] alternateNames;
		internal override CalendarSettings __n1fdec0a3db0b5b441e990566() => settings;
		internal override CalendarNames GetMonthNames() => names;
		/// <summary>
		/// Month and era lookups return the same names object.
		/// </summary>
		internal override CalendarNames GetEraNames() => names;
		/// <summary>
		/// Same keys and values as the Chinese maps: both keys start at 2637, and indexMap gives 0
		/// for double.MinValue and 1 for -963099.
		/// </summary>
		private static readonly Dictionary<double, int> startMap = new Dictionary<double, int> { { double.MinValue, 2637 },
			{ -963099, 2637 }, };
		internal override Dictionary<double, int> GetStartMap() => startMap;
		private static readonly Dictionary<double, int> indexMap = new Dictionary<double, int> { { double.MinValue, 0 }, { -963099, 1 }, };
		internal override Dictionary<double, int> GetIndexMap() => indexMap;
		internal override string[] GetShortNames() => shortNames;
		internal override string[] __n47ea183a3282dffef35e924d() => alternateNames;
		/// <summary>
		/// Read once at type initialization and cast to ushort[] in GetYearDatum, where each year
		/// takes four consecutive entries.
		/// </summary>
		private static readonly object yearData = ConvertBytesToUshorts(Resources.VietnameseLunisolarYearInfo);
		internal override string GetCalendarName() => StringTable.cwao(82858);
		private readonly int minYear;
		internal override int GetMinYear() => minYear;
		private readonly int maxYear;
		internal override int __n010abaa052ccf2f8029ab651() => maxYear;
		/// <summary>
		/// The position is (year - minYear) * 4 + index; for example year 1 gives offset 10000 and
		/// position 40000 plus index. Offsets below 0 or above 19999 under the constructor's bounds
		/// fall back to the first record, and index should stay within 0..3.
		/// </summary>
		internal override int GetYearDatum(int year, int index)
		{
			int offset, position;
			offset = year - GetMinYear();
			if (offset < 0 || offset > __n010abaa052ccf2f8029ab651() - GetMinYear() + 1) { offset = 0; }
			position = offset * 4;
			return ((ushort[])yearData)[position + index];
		}

		/// <summary>
		/// Fixes the year range at -9999..9999, which decides the offsets GetYearDatum accepts.
		/// </summary>
		public VietnameseCalendarData()
		{
			#region source
			minYear = -9999;
			maxYear = 9999;
			#endregion
		}

		static VietnameseCalendarData()
		{
			// The integer arguments match those of the Chinese calendar's settings.
			settings = new CalendarSettings { Abbreviation = StringTable.cwao(82880), };
			settings.afly(1); settings.afma(1); settings.afmc(7); settings.afme(12); settings.afmg(13); settings.afmi(12);
			names = new CalendarNames();
			names.SetMonthNames(new string[] { StringTable.cwao(82890), StringTable.cwao(82910), StringTable.cwao(82928),
				StringTable.cwao(82944), StringTable.cwao(82960), StringTable.cwao(82978), StringTable.cwao(82996) });
			names.SetMonthNamesGenitive(new string[] { StringTable.cwao(83014), StringTable.cwao(83022), StringTable.cwao(83034),
				StringTable.cwao(83046), StringTable.cwao(83058), StringTable.cwao(83070), StringTable.cwao(83082) });
			// Short and long month lists receive the same 13 entries, with an empty slot 0 so
			// months 1..12 index directly.
			names.SetShortMonthNamesList(new string[] { string.Empty, StringTable.cwao(83094), StringTable.cwao(83108),
				StringTable.cwao(79310), StringTable.cwao(83118), StringTable.cwao(83126), StringTable.cwao(83136),
				StringTable.cwao(83146), StringTable.cwao(83156), StringTable.cwao(83166), StringTable.cwao(83178),
				StringTable.cwao(83190), StringTable.cwao(83200) });
			names.SetLongMonthNamesList(new string[] { string.Empty, StringTable.cwao(83094), StringTable.cwao(83108),
				StringTable.cwao(79310), StringTable.cwao(83118), StringTable.cwao(83126), StringTable.cwao(83136),
				StringTable.cwao(83146), StringTable.cwao(83156), StringTable.cwao(83166), StringTable.cwao(83178),
				StringTable.cwao(83190), StringTable.cwao(83200) });
			names.SetDayNamesShort(new string[] { StringTable.cwao(80044), StringTable.cwao(80054) });
			// 11 and 13 entries respectively, each beginning with an empty slot.
			shortNames = new string[] { string.Empty, StringTable.cwao(83214), StringTable.cwao(83228), StringTable.cwao(83238),
				StringTable.cwao(83252), StringTable.cwao(83266), StringTable.cwao(83278), StringTable.cwao(83288),
				StringTable.cwao(83302), StringTable.cwao(83314), StringTable.cwao(83328) };
			alternateNames = new string[] { string.Empty, StringTable.cwao(83340), StringTable.cwao(83348), StringTable.cwao(83358),
				StringTable.cwao(83368), StringTable.cwao(83378), StringTable.cwao(83390), StringTable.cwao(83398),
				StringTable.cwao(83408), StringTable.cwao(83418), StringTable.cwao(83430), StringTable.cwao(83440),
				StringTable.cwao(83452) };
		}
	}
}

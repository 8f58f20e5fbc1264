/*
 * Supplies a Chinese lunisolar calendar to the CalendarConverter base. The static constructor
 * builds the settings and name tables once, and a per-year ushort table is loaded from an embedded
 * resource. GetYearDatum finds a year's four-entry record in that table using the minYear and
 * maxYear the instance constructor fixes at -9999 and 9999. FormatDay and FormatMonth build
 * display text from dayNames and the names object. Each getter returns the shared static field
 * itself, so changing a returned array changes it for every instance.
 */
using Calendar;
using CalendarText;
using DateDisplay;
using fw;
using Localization3;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTree.Properties;

namespace Calendars.Chinese2
{
	/// <summary>
	/// Chinese lunisolar calendar system.
	/// </summary>
	class ChineseCalendarData : CalendarConverter
	{
		/// <summary>
		/// Settings, names and the string arrays below are assigned only in the static constructor,
		/// so all instances share them and they are set before any instance exists.
		/// </summary>
		private static readonly CalendarSettings settings;
		private static readonly CalendarNames names;
		private static readonly string[] shortNames;
		private static readonly string[] alternateNames;
		private static readonly string[] dayNames;
		internal override CalendarSettings __n1fdec0a3db0b5b441e990566() => settings;
		/// <summary>
		/// Month and era lookups both return the same names object; FormatMonth picks the era,
		/// leap, long or short list out of it.
		/// </summary>
		internal override CalendarNames GetMonthNames() => names;
		internal override CalendarNames GetEraNames() => names;
		/// <summary>
		/// Both keys map to the same start value 2637; only indexMap tells them apart, giving 0 for
		/// double.MinValue and 1 for -963099.
		/// </summary>
		private static readonly Dictionary<double, int> startMap = new Dictionary<double, int> { { double.MinValue, 2637 },
			{ -963099, 2637 }, };
		internal override Dictionary<double, int> GetStartMap() => startMap;
		private static readonly Dictionary<double, int> indexMap = new Dictionary<double, int> { { double.MinValue, 0 }, { -963099, 1 }, };
		internal override Dictionary<double, int> GetIndexMap() => indexMap;
		internal override string[] GetShortNames() => shortNames;
		internal override string[] __n47ea183a3282dffef35e924d() => alternateNames;
		/// <summary>
		/// Loaded once when the type initializes; it is declared as object but must hold a ushort[]
		/// because GetYearDatum casts it, and each year takes four consecutive entries.
		/// </summary>
		private static readonly object yearData = ConvertBytesToUshorts(Resources.ChineseLunisolarYearInfo);
		internal override string GetCalendarName() => StringTable.cwao(82664);
		private readonly int minYear;
		internal override int GetMinYear() => minYear;
		private readonly int maxYear;
		internal override int __n010abaa052ccf2f8029ab651() => maxYear;
		/// <summary>
		/// Reads entry index of the year's four-entry record at (year - minYear) * 4; for example
		/// year 2000 gives offset 11999 and position 47996. Offsets below 0 or above maxYear -
		/// minYear + 1 (19999 with the constructor's bounds) fall back to offset 0, the record for
		/// minYear. Callers keep index within 0..3 to stay inside one record.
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
		/// dayNames has 31 entries with an empty slot 0, so Day 1..30 returns a name, while Day 0
		/// and any Day of 31 or more return an empty string.
		/// </summary>
		internal override string FormatDay(CalendarDate calendarDate, string primaryLanguage)
		{
			if (calendarDate.Day < dayNames.Length) { return dayNames[calendarDate.Day]; }
			return string.Empty;
		}
		internal override string FormatMonth(CalendarDate calendarDate, string primaryLanguage,
			DateFormatting2.LeapMode leapMode)
		{
			UIDate date;
			// The UIDate month indexes 13-entry lists whose slot 0 is empty, so month 1 reads the
			// first real name.
			date = ToUIDate(calendarDate);
			if (!IsMonthInRange(date.Month)) { return string.Empty; }
			// primaryLanguage picks the list by matching one of four string-table entries; any
			// other value falls through to an empty string.
			if (primaryLanguage == StringTable.cwao(37218)) { return GetMonthNames().GetEraNames()[date.Month]; }
			if (primaryLanguage == StringTable.cwao(80024)) { return GetMonthNames().GetLeapMonthNames()[date.Month]; }
			if (primaryLanguage == StringTable.cwao(57304)) { return GetMonthNames().GetLongMonthNames()[date.Month]; }
			if (primaryLanguage == StringTable.cwao(80032)) { return GetMonthNames().GetShortMonthNames()[date.Month]; }
			return string.Empty;
		}
		/// <summary>
		/// The year bounds belong to each instance, though the year table is static; GetYearDatum
		/// computes its offsets from them.
		/// </summary>
		public ChineseCalendarData()
		{
			#region source
			minYear = -9999;
			maxYear = 9999;
			#endregion
		}
		static ChineseCalendarData()
		{
			// The integer arguments given to settings are the same ones the Vietnamese calendar
			// uses.
			settings = new CalendarSettings { Abbreviation = StringTable.cwao(83462), };
			settings.afly(1); settings.afma(1); settings.afmc(7);
			settings.afme(12); settings.afmg(13); settings.afmi(12);
			names = new CalendarNames();
			// Month names and their genitive forms take seven entries each, with no leading empty
			// slot, unlike the 13-entry lists that follow.
			names.SetMonthNames(new string[] { StringTable.cwao(82686), StringTable.cwao(82696), StringTable.cwao(82706),
				StringTable.cwao(82716), StringTable.cwao(82726), StringTable.cwao(82736), StringTable.cwao(82746) });
			names.SetMonthNamesGenitive(new string[] { StringTable.cwao(82756), StringTable.cwao(82764), StringTable.cwao(82772),
				StringTable.cwao(82780), StringTable.cwao(82788), StringTable.cwao(82796), StringTable.cwao(82804) });
			names.SetShortMonthNamesList(new string[] { string.Empty, StringTable.cwao(82040), StringTable.cwao(82048),
				StringTable.cwao(82056), StringTable.cwao(82064), StringTable.cwao(82072), StringTable.cwao(82080),
				StringTable.cwao(82088), StringTable.cwao(82096), StringTable.cwao(82104), StringTable.cwao(82112),
				StringTable.cwao(82812), StringTable.cwao(82820) });
			names.SetLongMonthNamesList(new string[] { string.Empty, StringTable.cwao(82040), StringTable.cwao(82048),
				StringTable.cwao(82056), StringTable.cwao(82064), StringTable.cwao(82072), StringTable.cwao(82080),
				StringTable.cwao(82088), StringTable.cwao(82096), StringTable.cwao(82104), StringTable.cwao(82112),
				StringTable.cwao(82812), StringTable.cwao(82820) });
			// The leap-month list and the era list get identical entries, as do the short and long
			// month lists above.
			names.SetLeapMonthNamesList(new string[] { string.Empty, StringTable.cwao(82140), StringTable.cwao(82146),
				StringTable.cwao(82152), StringTable.cwao(82158), StringTable.cwao(82164), StringTable.cwao(82170),
				StringTable.cwao(82176), StringTable.cwao(82182), StringTable.cwao(82188), StringTable.cwao(82194),
				StringTable.cwao(82828), StringTable.cwao(82834) });
			names.SetEraNamesList(new string[] { string.Empty, StringTable.cwao(82140), StringTable.cwao(82146),
				StringTable.cwao(82152), StringTable.cwao(82158), StringTable.cwao(82164), StringTable.cwao(82170),
				StringTable.cwao(82176), StringTable.cwao(82182), StringTable.cwao(82188), StringTable.cwao(82194),
				StringTable.cwao(82828), StringTable.cwao(82834) });
			names.SetDayNamesShort(new string[] { StringTable.cwao(80044), StringTable.cwao(80054) });
			// shortNames has 11 entries and alternateNames 13, each with an empty slot 0, so the
			// first real name sits at index 1.
			shortNames = new string[] { string.Empty, StringTable.cwao(82308), StringTable.cwao(82314), StringTable.cwao(82320),
				StringTable.cwao(82326), StringTable.cwao(82332), StringTable.cwao(82338), StringTable.cwao(82344),
				StringTable.cwao(82350), StringTable.cwao(82356), StringTable.cwao(82362) };
			alternateNames = new string[] { string.Empty, StringTable.cwao(82368), StringTable.cwao(82374), StringTable.cwao(82380),
				StringTable.cwao(82386), StringTable.cwao(82392), StringTable.cwao(82398), StringTable.cwao(82404),
				StringTable.cwao(82410), StringTable.cwao(82416), StringTable.cwao(82422), StringTable.cwao(82428),
				StringTable.cwao(82434) };
			// 31 entries: an empty slot 0, then the 30 day names FormatDay returns.
			dayNames = new string[] { string.Empty, StringTable.cwao(82440), StringTable.cwao(82448), StringTable.cwao(82456),
				StringTable.cwao(82464), StringTable.cwao(82472), StringTable.cwao(82480), StringTable.cwao(82488),
				StringTable.cwao(82496), StringTable.cwao(82504), StringTable.cwao(82512), StringTable.cwao(82200),
				StringTable.cwao(82208), StringTable.cwao(82520), StringTable.cwao(82528), StringTable.cwao(82536),
				StringTable.cwao(82544), StringTable.cwao(82552), StringTable.cwao(82560), StringTable.cwao(82568),
				StringTable.cwao(82576), StringTable.cwao(82584), StringTable.cwao(82592), StringTable.cwao(82600),
				StringTable.cwao(82608), StringTable.cwao(82616), StringTable.cwao(82624), StringTable.cwao(82632),
				StringTable.cwao(82640), StringTable.cwao(82648), StringTable.cwao(82656) };
		}
	}
}

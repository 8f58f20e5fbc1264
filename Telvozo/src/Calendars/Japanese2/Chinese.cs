/*
 * Defines three calendars, JapaneseCalendar2, LunarCalendar and ThaiCalendar, each derived from
 * EraCalendarBase. Each static constructor builds one CalendarSettings, one CalendarNames table of
 * localized strings, and two int-to-int offset dictionaries, then stores them in static readonly
 * fields. Overridden getters return those fields, so every instance of a class shares one set. In
 * each class the static constructor calls Bootstrapper.EnsureInitialized before any StringTable
 * lookup. Only JapaneseCalendar2 overrides month, year and era formatting; the other two rely on
 * the base class for all formatting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Telvozo.MyFamilyTree;
using Calendars.Eras;
using CalendarText;
using fw;
using DateDisplay;
using Localization3;
using Startup;

namespace Calendars.Japanese2
{
	/// <summary>
	/// Its offset dictionaries hold six keys each, and its era name list holds six entries at
	/// indices 0 to 5, which is the same range as the SecondaryOffsets values.
	/// </summary>
	internal class JapaneseCalendar2:EraCalendarBase
	{
		private static readonly CalendarSettings Settings;
		private static readonly CalendarNames Names;
		/// <summary>
		/// PrimaryOffsets and SecondaryOffsets use the same set of keys, paired one to one, so a
		/// key added to one belongs in the other as well.
		/// </summary>
		private static readonly Dictionary<int,int> PrimaryOffsets;
		private static readonly Dictionary<int,int> SecondaryOffsets;
		/// <summary>
		/// These getters hand out the shared static objects, so a change made through any instance
		/// shows up in all of them. GetMonthNames and GetEraNames return the same CalendarNames.
		/// </summary>
		internal override CalendarSettings GetSettings()=>Settings;
		internal override CalendarNames GetMonthNames()=>Names;
		internal override CalendarNames GetEraNames()=>Names;
		internal override Dictionary<int,int> GetPrimaryOffsets()=>PrimaryOffsets;
		internal override Dictionary<int,int> GetSecondaryOffsets()=>SecondaryOffsets;
		/// <summary>
		/// Converts the date to its display form, checks the month, and then picks a name list by
		/// comparing the format against four table strings.
		/// </summary>
		internal override String FormatMonth(CalendarDate date,String format,DateFormatting2.LeapMode provider)
		{
			var ui=ToUIDate(date);
			// An out-of-range month returns an empty string, so the array below is never indexed
			// with it.
			if(!IsMonthInRange(ui.Month))return String.Empty;
			// All three of these formats read the long list. Index 0 of that list is blank, so
			// month 1 maps to the first real name.
			if(format==StringTable.GetString(37218)||format==StringTable.GetString(80024)||format==StringTable.GetString(57304))
				return GetMonthNames().GetLongMonthNames()[ui.Month];
			if(format==StringTable.GetString(80032))
				return GetMonthNames().GetShortMonthNames()[ui.Month];
			// Any other format gives an empty string rather than falling back to a default name.
			return String.Empty;
		}
		/// <summary>
		/// Year 1 of any era above 0 gets special text, formatted with the current culture. Era 0
		/// year 1, and every other year, goes to the base formatter. For example, era 2 year 1
		/// takes the special path, while era 2 year 3 takes the base path.
		/// </summary>
		internal override string FormatYear(CalendarDate date,string format,DateFormatting2.LeapMode serviceProvider)
		{
			var ui=ToUIDate(date);
			if(ui.Year==1&&ui.Era>0)
				return String.Format(CultureInfo.CurrentCulture,StringTable.GetString(56196),StringTable.GetString(81912));
			return base.FormatYear(date,format,serviceProvider);
		}
		internal override string FormatEra(CalendarDate date,DateFormatting2.LeapMode provider)
		{
			// The range check runs on the converted era before that era is used as an index.
			var ui=ToUIDate(date);
			if(!IsEraInRange(ui.Era))return String.Empty;
			// The era name comes from the short day-name list. Era 3 gives the fourth entry.
			return GetMonthNames().GetDayNamesShort()[ui.Era];
		}
		public JapaneseCalendar2()
		{
			Bootstrapper.EnsureInitialized();
		}
		/// <summary>
		/// This runs once, before the first use of the class, and fills every static field. It
		/// calls EnsureInitialized first so that the StringTable lookups run after that call.
		/// </summary>
		static JapaneseCalendar2()
		{
			Bootstrapper.EnsureInitialized();
			var settings=new CalendarSettings();
			settings.Abbreviation=StringTable.GetString(83502);
			settings.SetMaximum(1);
			settings.SetMinimum(1);
			settings.SetResolution(1);
			settings.SetOther(7);
			settings.SetMaximumEra(12);
			settings.SetMinimumEra(12);
			settings.SetMaximumExtent(12);
			// Only this class sets YearsPerEra; the other two calendars leave it at the
			// CalendarSettings default.
			settings.SetYearsPerEra(6);
			Settings=settings;
			var names=new CalendarNames();
			names.SetMonthNames(new String[]{
				StringTable.GetString(81928),StringTable.GetString(81938),StringTable.GetString(81948),StringTable.GetString(81958),
				StringTable.GetString(81968),StringTable.GetString(81978),StringTable.GetString(81988)});
			names.SetMonthNamesGenitive(new String[]{
				StringTable.GetString(81998),StringTable.GetString(82004),StringTable.GetString(82010),StringTable.GetString(82016),
				StringTable.GetString(82022),StringTable.GetString(82028),StringTable.GetString(82034)});
			// The leading String.Empty makes the list 1-based, with 13 entries for months 1 to 12.
			names.SetShortMonthNamesList(new String[]{String.Empty,
				StringTable.GetString(83510),StringTable.GetString(83518),StringTable.GetString(83526),StringTable.GetString(83534),
				StringTable.GetString(83542),StringTable.GetString(83550),StringTable.GetString(83558),StringTable.GetString(83566),
				StringTable.GetString(83574),StringTable.GetString(83582),StringTable.GetString(83592),StringTable.GetString(83602)});
			// This list uses the same string IDs as the short list, so the short and long month
			// formats produce the same text here.
			names.SetLongMonthNamesList(new String[]{String.Empty,
				StringTable.GetString(83510),StringTable.GetString(83518),StringTable.GetString(83526),StringTable.GetString(83534),
				StringTable.GetString(83542),StringTable.GetString(83550),StringTable.GetString(83558),StringTable.GetString(83566),
				StringTable.GetString(83574),StringTable.GetString(83582),StringTable.GetString(83592),StringTable.GetString(83602)});
			// FormatEra reads these six entries as era names, indexed by era number.
			names.SetDayNamesShort(new String[]{
				StringTable.GetString(82216),StringTable.GetString(82228),StringTable.GetString(82236),
				StringTable.GetString(82244),StringTable.GetString(82252),StringTable.GetString(82260)});
			names.SetDayNames(new String[]{
				StringTable.GetString(82268),StringTable.GetString(82278),StringTable.GetString(82284),
				StringTable.GetString(82290),StringTable.GetString(82296),StringTable.GetString(82302)});
			Names=names;
			// The Int32.MinValue key is below every other int, so its entry sits under the five
			// real keys.
			PrimaryOffsets=new Dictionary<int,int>
			{
				{Int32.MinValue,-1868},
				{682204,-1867},{698189,-1911},
				{703450,-1925},{726110,-1988},{737180,-2018}
			};
			// The values rise from 0 to 5, following the key order of PrimaryOffsets.
			SecondaryOffsets=new Dictionary<int,int>
			{
				{Int32.MinValue,0},
				{682204,1},{698189,2},
				{703450,3},{726110,4},{737180,5}
			};
		}
	}
}
namespace Calendars.Variant
{
	/// <summary>
	/// Uses the same layout as JapaneseCalendar2 but has no formatting overrides, and its name and
	/// offset tables have two entries each.
	/// </summary>
	internal class LunarCalendar:EraCalendarBase
	{
		private static readonly CalendarSettings Settings;
		private static readonly CalendarNames Names;
		private static readonly Dictionary<int,int> PrimaryOffsets;
		private static readonly Dictionary<int,int> SecondaryOffsets;
		internal override CalendarSettings GetSettings()=>Settings;
		internal override CalendarNames GetMonthNames()=>Names;
		internal override CalendarNames GetEraNames()=>Names;
		internal override Dictionary<int,int> GetPrimaryOffsets()=>PrimaryOffsets;
		internal override Dictionary<int,int> GetSecondaryOffsets()=>SecondaryOffsets;
		public LunarCalendar()
		{
			Bootstrapper.EnsureInitialized();
		}
		static LunarCalendar()
		{
			Bootstrapper.EnsureInitialized();
			// The object initializer sets Abbreviation right after construction, which is the same
			// as assigning it separately.
			var settings=new CalendarSettings{Abbreviation=StringTable.GetString(83494)};
			settings.SetMaximum(1);
			settings.SetMinimum(1);
			settings.SetResolution(1);
			settings.SetOther(7);
			settings.SetMaximumEra(12);
			settings.SetMinimumEra(12);
			settings.SetMaximumExtent(12);
			Settings=settings;
			var names=new CalendarNames();
			names.SetMonthNames(new String[]{
				StringTable.GetString(81536),StringTable.GetString(81546),StringTable.GetString(81556),StringTable.GetString(81566),
				StringTable.GetString(81576),StringTable.GetString(81586),StringTable.GetString(81596)});
			names.SetMonthNamesGenitive(new String[]{
				StringTable.GetString(81606),StringTable.GetString(81612),StringTable.GetString(81618),StringTable.GetString(81624),
				StringTable.GetString(81630),StringTable.GetString(81636),StringTable.GetString(81642)});
			names.SetShortMonthNamesList(new String[]{String.Empty,
				StringTable.GetString(81648),StringTable.GetString(81656),StringTable.GetString(81664),StringTable.GetString(81672),
				StringTable.GetString(81680),StringTable.GetString(81688),StringTable.GetString(81696),StringTable.GetString(81704),
				StringTable.GetString(81712),StringTable.GetString(81720),StringTable.GetString(81730),StringTable.GetString(81740)});
			// This list uses the same string IDs as the short list, so short and long month text
			// match.
			names.SetLongMonthNamesList(new String[]{String.Empty,
				StringTable.GetString(81648),StringTable.GetString(81656),StringTable.GetString(81664),StringTable.GetString(81672),
				StringTable.GetString(81680),StringTable.GetString(81688),StringTable.GetString(81696),StringTable.GetString(81704),
				StringTable.GetString(81712),StringTable.GetString(81720),StringTable.GetString(81730),StringTable.GetString(81740)});
			// These two entries line up with the SecondaryOffsets values 0 and 1.
			names.SetDayNamesShort(new String[]{StringTable.GetString(80044),StringTable.GetString(80054)});
			Names=names;
			// Both keys map to 2333, so the primary value is the same on either side of -852110;
			// only the secondary value changes there.
			PrimaryOffsets=new Dictionary<int,int>
			{
				{Int32.MinValue,2333},
				{-852110,2333}
			};
			SecondaryOffsets=new Dictionary<int,int>
			{
				{Int32.MinValue,0},
				{-852110,1}
			};
		}
	}
}
namespace Calendars.Thai
{
	/// <summary>
	/// Has the same structure as LunarCalendar, except that its short and long month lists use
	/// different strings.
	/// </summary>
	internal class ThaiCalendar:EraCalendarBase
	{
		private static readonly CalendarSettings Settings;
		private static readonly CalendarNames Names;
		private static readonly Dictionary<int,int> PrimaryOffsets;
		private static readonly Dictionary<int,int> SecondaryOffsets;
		internal override CalendarSettings GetSettings()=>Settings;
		internal override CalendarNames GetMonthNames()=>Names;
		internal override CalendarNames GetEraNames()=>Names;
		internal override Dictionary<int,int> GetPrimaryOffsets()=>PrimaryOffsets;
		internal override Dictionary<int,int> GetSecondaryOffsets()=>SecondaryOffsets;
		public ThaiCalendar()
		{
			Bootstrapper.EnsureInitialized();
		}
		static ThaiCalendar()
		{
			Bootstrapper.EnsureInitialized();
			var settings=new CalendarSettings();
			settings.Abbreviation=StringTable.GetString(83612);
			settings.SetMaximum(1);
			settings.SetMinimum(1);
			settings.SetResolution(1);
			settings.SetOther(7);
			settings.SetMaximumEra(12);
			settings.SetMinimumEra(12);
			settings.SetMaximumExtent(12);
			Settings=settings;
			var names=new CalendarNames();
			names.SetMonthNames(new String[]{
				StringTable.GetString(83622),StringTable.GetString(83640),StringTable.GetString(83656),StringTable.GetString(83672),
				StringTable.GetString(83682),StringTable.GetString(83702),StringTable.GetString(83716)});
			names.SetMonthNamesGenitive(new String[]{
				StringTable.GetString(83730),StringTable.GetString(83740),StringTable.GetString(83748),StringTable.GetString(83756),
				StringTable.GetString(83764),StringTable.GetString(83774),StringTable.GetString(83782)});
			// These string IDs differ from the long list below, so short and long month text can
			// differ.
			names.SetShortMonthNamesList(new String[]{String.Empty,
				StringTable.GetString(83790),StringTable.GetString(83806),StringTable.GetString(83830),StringTable.GetString(83846),
				StringTable.GetString(83862),StringTable.GetString(83880),StringTable.GetString(83900),StringTable.GetString(83918),
				StringTable.GetString(83936),StringTable.GetString(83954),StringTable.GetString(83970),StringTable.GetString(83992)});
			names.SetLongMonthNamesList(new String[]{String.Empty,
				StringTable.GetString(84010),StringTable.GetString(84022),StringTable.GetString(84034),StringTable.GetString(84048),
				StringTable.GetString(84062),StringTable.GetString(84074),StringTable.GetString(84088),StringTable.GetString(84100),
				StringTable.GetString(84112),StringTable.GetString(84124),StringTable.GetString(84136),StringTable.GetString(84148)});
			// These two entries match the SecondaryOffsets values 0 and 1.
			names.SetDayNamesShort(new String[]{StringTable.GetString(79628),StringTable.GetString(79640)});
			Names=names;
			// Both keys map to 543, so only SecondaryOffsets tells the two ranges apart.
			PrimaryOffsets=new Dictionary<int,int>
			{
				{Int32.MinValue,543},
				{-198326,543}
			};
			SecondaryOffsets=new Dictionary<int,int>
			{
				{Int32.MinValue,0},
				{-198326,1}
			};
		}
	}
}

/*
 * Configures the Taiwan calendar on the offset Gregorian base: both eras share a year offset of
 * -1911, and the era changes from 0 to 1 at threshold 697978. Built-in Chinese names are used
 * until LoadLocalization receives a culture that offers TaiwanCalendar, whose formatting data then
 * supplies the month and day names.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	class TaiwanCalendarCalculator : OffsetGregorianCalendarCalculator
	{
		static readonly CalendarData _taiwanCalendarData = new CalendarData
		{
			Abbreviation = "[民國]",
			Epoch = 1,
			FirstMonthOfYear = 1,
			FirstDayOfWeek = 1,
			DaysInCalendarWeek = 7,
			MonthsInCalendarYear = 12,
			MonthsInCalendarLeapYear = 12,
			NamedMonthsInYear = 12,
		};
		static readonly CalendarLocalizationData _defaultLocalizationData = new CalendarLocalizationData
		{
			EraNames = new[] { "民國", "民國前" },
			ShortDayOfWeekNames = new[] { "日", "一", "二", "三", "四", "五", "六" },
			DayOfWeekNames = new[] { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" },
			MMMMonthNames = new[] { String.Empty, "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二" },
			MMMMMonthNames = new[] { String.Empty, "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二" },
		};
		/// <summary>
		/// Static, so a LoadLocalization call on any instance changes the names that every instance
		/// returns.
		/// </summary>
		static CalendarLocalizationData _localizationData = _defaultLocalizationData;
		static readonly Dictionary<double, int> _eraYearOffsetData = new Dictionary<double, int>
		{
			{ double.MinValue, -1911 },
			{ 697978, -1911 },
		};
		static readonly Dictionary<double, int> _eraStartData = new Dictionary<double, int>
		{
			{ double.MinValue, 0 },
			{ 697978, 1 },
		};
		internal override Dictionary<double, int> _eraYearOffsets { get { return _eraYearOffsetData; } }
		internal override Dictionary<double, int> _eraStarts { get { return _eraStartData; } }
		internal override CalendarData Data { get { return _taiwanCalendarData; } }
		internal override CalendarLocalizationData LocalizationData { get { return _localizationData; } }
		internal override CalendarLocalizationData AlternateLocalizationData { get { return _localizationData; } }
		internal override void LoadLocalization(CultureInfo culture)
		{
			// Returns early for a null culture or for one whose name matches the current culture,
			// so repeated calls keep the existing names.
			if (culture == null) return;
			var currentCulture = CurrentCulture;
			if (culture.Name == (currentCulture == null ? null : currentCulture.Name)) return;
			CurrentCulture = culture;
			// Cultures without TaiwanCalendar fall back to the default name arrays, which a new
			// object shares by reference.
			if (culture.OptionalCalendars.FirstOrDefault(c => c is System.Globalization.TaiwanCalendar) == null)
			{
				_localizationData = new CalendarLocalizationData
				{
					MMMMonthNames = _defaultLocalizationData.MMMMonthNames,
					MMMMMonthNames = _defaultLocalizationData.MMMMMonthNames,
					ShortDayOfWeekNames = _defaultLocalizationData.ShortDayOfWeekNames,
					DayOfWeekNames = _defaultLocalizationData.DayOfWeekNames,
					EraNames = _defaultLocalizationData.EraNames,
				};
				return;
			}
			_localizationData = new CalendarLocalizationData
			{
				MMMMonthNames = new string[NamedMonthsInYear + 1],
				MMMMMonthNames = new string[NamedMonthsInYear + 1],
				ShortDayOfWeekNames = new string[DaysInCalendarWeek],
				DayOfWeekNames = new string[DaysInCalendarWeek],
				EraNames = _defaultLocalizationData.EraNames,
			};
			// A CultureInfo built from the name gives a writable DateTimeFormatInfo, which setting
			// Calendar needs. The calendar is set before the names are read so that they come from
			// TaiwanCalendar.
			var dtfi = new CultureInfo(culture.Name).DateTimeFormat;
			dtfi.Calendar = new System.Globalization.TaiwanCalendar();
			// Blank entries, such as the trailing thirteenth month name, are dropped, and
			// NamedMonthsInYear names fill the slots from 1 onward. CopyTo throws if fewer than
			// that remain.
			dtfi.AbbreviatedMonthNames.Where(m => !String.IsNullOrWhiteSpace(m)).ToList().CopyTo(0, _localizationData.MMMMonthNames, 1, NamedMonthsInYear);
			dtfi.MonthNames.Where(m => !String.IsNullOrWhiteSpace(m)).ToList().CopyTo(0, _localizationData.MMMMMonthNames, 1, NamedMonthsInYear);
			// The day arrays allocated above are replaced by filtered arrays whose length follows
			// the culture's non-blank day names.
			_localizationData.ShortDayOfWeekNames = dtfi.AbbreviatedDayNames.Where(d => !String.IsNullOrWhiteSpace(d)).ToArray();
			_localizationData.DayOfWeekNames = dtfi.DayNames.Where(d => !String.IsNullOrWhiteSpace(d)).ToArray();
		}
		public TaiwanCalendarCalculator()
			: base()
		{
		}
	}
}

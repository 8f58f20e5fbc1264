using CalendarText;
using fw;
using Telvozo.MyFamilyTree;

namespace kv
{
	/// <summary>
	/// The Coptic calendar: twelve 30-day months and a thirteenth of five days, six in the year
	/// before a year divisible by four. It reckons like the Ethiopic calendar beside it, from the
	/// Coptic epoch (day 103605, 29 August 284 Julian).
	/// </summary>
	internal class CopticCalendarSystem : Calendars2.LunisolarCalendar
	{
		private static readonly CalendarSettings Settings;

		private static readonly CalendarNames Names;

		private static readonly CalendarNames AlternateNames;

		static CopticCalendarSystem()
		{
			CalendarSettings settings = new CalendarSettings();
			settings.Abbreviation = Text(38040);
			settings.SetYearOffset(103605);
			settings.SetWeekStart(1);
			settings.SetMaxMonths(6);
			settings.SetMinDays(7);
			settings.SetMonthCount(13);
			settings.SetLeapMonth(13);
			settings.SetIntercalaryMonth(13);
			Settings = settings;

			Names = NewNames(new[] { 38048, 38066, 38082, 38098, 38116, 38128, 38142 },
				new[] { 38162, 38176, 38190, 38204, 38218, 38230, 38242, 38264, 38284, 38300, 38314, 38326, 38342 });
			AlternateNames = NewNames(new[] { 38372, 38392, 38408, 38428, 38446, 38460, 38474 },
				new[] { 38496, 38512, 38526, 38542, 38556, 38568, 38584, 38606, 38626, 38644, 38658, 38670, 38686 });
		}

		/// <summary>
		/// Weekday names, month names by month number (slot 0 empty) and the two era names, from
		/// the same hidden strings the Coptic calculator reads, through the same lookup.
		/// </summary>
		private static CalendarNames NewNames(int[] weekdays, int[] months)
		{
			CalendarNames names = new CalendarNames();
			string[] weekdayNames = new string[weekdays.Length];
			for (int i = 0; i < weekdays.Length; i++)
				weekdayNames[i] = Text(weekdays[i]);
			string[] monthNames = new string[months.Length + 1];
			monthNames[0] = string.Empty;
			for (int i = 0; i < months.Length; i++)
				monthNames[i + 1] = Text(months[i]);
			names.SetMonthNames(weekdayNames);
			names.SetMonthNamesGenitive((string[])weekdayNames.Clone());
			names.SetShortMonthNamesList(monthNames);
			names.SetLongMonthNamesList((string[])monthNames.Clone());
			names.SetDayNamesShort(new[] { Text(17494), Text(17504) });
			return names;
		}

		private static string Text(int id)
		{
			return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
		}

		internal override CalendarSettings GetSettings()
		{
			return Settings;
		}

		internal override CalendarNames GetMonthNames()
		{
			return Names;
		}

		internal override CalendarNames GetEraNames()
		{
			return AlternateNames;
		}
	}
}

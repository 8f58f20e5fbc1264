/*
 * Holds a calendar's localized names: weekday names, era names and four month-name forms. Each
 * property exposes a string array whose setter is internal, so only this assembly can replace it.
 * Getters hand back the stored array itself, so callers can change its elements in place. Nothing
 * checks lengths or nulls, and an unset property returns null.
 */
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
	internal class CalendarLocalizationData
	{

		private string[] DaysOfWeekNames;
		private string[] AbbreviatedDaysOfWeekNames;
		private string[] EraNamesArray;
		private string[] EraNamesAltArray;
		private string[] MMonthNamesArray;
		private string[] MMMonthNamesArray;
		private string[] MMMMonthNamesArray;
		private string[] MMMMMonthNamesArray;
		/// <summary>
		/// Only the setters carry NoInlining; the getters are left for the JIT to inline.
		/// </summary>
		public string[] DayOfWeekNames { get => DaysOfWeekNames; [MethodImpl(MethodImplOptions.NoInlining)] internal set => DaysOfWeekNames = value; }
		public string[] ShortDayOfWeekNames { get => AbbreviatedDaysOfWeekNames; [MethodImpl(MethodImplOptions.NoInlining)] internal set => AbbreviatedDaysOfWeekNames = value; }
		public string[] EraNames { get => EraNamesArray; [MethodImpl(MethodImplOptions.NoInlining)] internal set => EraNamesArray = value; }
		public string[] EraNamesAlt { get => EraNamesAltArray; [MethodImpl(MethodImplOptions.NoInlining)] internal set => EraNamesAltArray = value; }
		/// <summary>
		/// The four month-name sets differ only in their count of M letters, and no length or order
		/// among them is enforced here.
		/// </summary>
		public string[] MMonthNames { get => MMonthNamesArray; [MethodImpl(MethodImplOptions.NoInlining)] internal set => MMonthNamesArray = value; }
		public string[] MMMonthNames { get => MMMonthNamesArray; [MethodImpl(MethodImplOptions.NoInlining)] internal set => MMMonthNamesArray = value; }
		public string[] MMMMonthNames { get => MMMMonthNamesArray; [MethodImpl(MethodImplOptions.NoInlining)] internal set => MMMMonthNamesArray = value; }
		public string[] MMMMMonthNames { get => MMMMMonthNamesArray; [MethodImpl(MethodImplOptions.NoInlining)] internal set => MMMMMonthNamesArray = value; }
	}
}

/*
 * Holds one calendar's settings as plain mutable values. Each public property reads and writes one
 * private field with no checks, so any int is accepted, and an unset instance reports null for
 * Abbreviation and 0 for every count.
 */
using System.Runtime.CompilerServices;
namespace Telvozo.MyFamilyTree
{
	internal class CalendarData
	{
		string Abbreviations;
		int EpochEe;
		int FirstDayOfTheYear;
		int WeekAlignment;
		int DaysInWeeklyCalendar;
		int MonthsInSolarCalendar;
		int MonthsInLunarCalendar;
		int NamedMonthsInYearCount;
		/// <summary>
		/// Every accessor is marked NoInlining, so the JIT keeps each get and set as a separate
		/// call instead of folding it into the caller.
		/// </summary>
		public string Abbreviation { [MethodImpl(MethodImplOptions.NoInlining)] get => Abbreviations; [MethodImpl(MethodImplOptions.NoInlining)] set => Abbreviations = value; }
		public int Epoch { [MethodImpl(MethodImplOptions.NoInlining)] get => EpochEe; [MethodImpl(MethodImplOptions.NoInlining)] set => EpochEe = value; }
		/// <summary>
		/// FirstMonthOfYear is stored in the field FirstDayOfTheYear, so code that reads that field
		/// directly gets this property's value.
		/// </summary>
		public int FirstMonthOfYear { [MethodImpl(MethodImplOptions.NoInlining)] get => FirstDayOfTheYear; [MethodImpl(MethodImplOptions.NoInlining)] set => FirstDayOfTheYear = value; }
		public int FirstDayOfWeek { [MethodImpl(MethodImplOptions.NoInlining)] get => WeekAlignment; [MethodImpl(MethodImplOptions.NoInlining)] set => WeekAlignment = value; }
		public int DaysInCalendarWeek { [MethodImpl(MethodImplOptions.NoInlining)] get => DaysInWeeklyCalendar; [MethodImpl(MethodImplOptions.NoInlining)] set => DaysInWeeklyCalendar = value; }
		/// <summary>
		/// MonthsInCalendarYear is backed by MonthsInSolarCalendar, and MonthsInCalendarLeapYear
		/// below by MonthsInLunarCalendar.
		/// </summary>
		public int MonthsInCalendarYear { [MethodImpl(MethodImplOptions.NoInlining)] get => MonthsInSolarCalendar; [MethodImpl(MethodImplOptions.NoInlining)] set => MonthsInSolarCalendar = value; }
		public int MonthsInCalendarLeapYear { [MethodImpl(MethodImplOptions.NoInlining)] get => MonthsInLunarCalendar; [MethodImpl(MethodImplOptions.NoInlining)] set => MonthsInLunarCalendar = value; }
		public int NamedMonthsInYear { [MethodImpl(MethodImplOptions.NoInlining)] get => NamedMonthsInYearCount; [MethodImpl(MethodImplOptions.NoInlining)] set => NamedMonthsInYearCount = value; }
	}
}

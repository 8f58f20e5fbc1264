using System.Runtime.CompilerServices;
using MyFamilyTree.Classes;
using MyFamilyTree.Messages;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Properties
{
	/// <summary>
	/// The Julian calendar: the Gregorian calendar's months, a leap day in every fourth year with
	/// no century exception, and its own epoch (day -1, 1 January 1 Julian). The Swedish
	/// calendar builds on it.
	/// </summary>
	internal class JulianCalendarConverter : GregorianCalendarConverter
	{
		private static readonly object julianAttributes;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override CalendarDefinition GetCalendarDefinition()
		{
			return (CalendarDefinition)julianAttributes;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool IsLeapYear(double year)
		{
			return Modulo(year, 4.0) == 0.0;
		}

		/// <summary>
		/// Day number of a Julian date; the month term treats February as 30 days, so from March
		/// on 2 days come off, 1 in a leap year.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override double GetDayNumber(Date value)
		{
			int correction = -2;
			if (value.Month <= 2.0)
			{
				correction = 0;
			}
			else if (IsLeapYear(value.Year))
			{
				correction = -1;
			}
			return RestartBroadcaster() - 1.0 + 365.0 * (value.Year - 1.0) + Floor((value.Year - 1.0) / 4.0) + Floor(0.08333333333333333 * (367.0 * value.Month - 362.0)) + correction + value.Day;
		}

		/// <summary>
		/// The year of a day number: 1461 days to four years.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override double GetYearOfDayNumber(double dayNumber)
		{
			return Floor(0.0006844626967830253 * (4.0 * (dayNumber - RestartBroadcaster()) + 1464.0));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override Date GetDateOfDayNumber(double dayNumber)
		{
			double year = GetYearOfDayNumber(dayNumber);
			double priorDays = dayNumber - GetDayNumber(new Date(year, 1.0, 1.0, null, null, null));
			int correction = 2;
			if (dayNumber < GetDayNumber(new Date(year, 3.0, 1.0, null, null, null)))
			{
				correction = 0;
			}
			else if (IsLeapYear(year))
			{
				correction = 1;
			}
			double month = Floor(0.0027247956403269754 * (12.0 * (priorDays + correction) + 373.0));
			double day = 1.0 + dayNumber - GetDayNumber(new Date(year, month, 1.0, null, null, null));
			return new Date(year, month, day, null, null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public JulianCalendarConverter()
		{
			Initialize();
		}

		/// <summary>
		/// The settings of the Swedish calendar beside it, which reckons from the same epoch.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static JulianCalendarConverter()
		{
			Initialize();
			CalendarDefinition attributes = new CalendarDefinition();
			SetAbbreviation(attributes, GetString(25040));
			attributes.SetEpoch(-1);
			attributes.SetFirstMonthOfYear(1);
			attributes.SetFirstDayOfWeek(1);
			attributes.SetDaysInWeek(7);
			attributes.SetMonthsInYear(12);
			attributes.SetMonthsInLeapYear(12);
			attributes.SetNamedMonthsInYear(12);
			julianAttributes = attributes;
		}
	}
}

/*
 * Converts between dates and running day numbers for a calendar that follows Julian arithmetic,
 * with fixed adjustments between 1700 and 1712, including a 30 February 1712 date. GetDayNumber
 * turns a date into a number, and GetDateOfDayNumber works the other way. Both special-case the
 * same two boundary numbers, and GetDateOfDayNumber calls back into GetDayNumber through the
 * static wrappers to find year and month starts. A static constructor builds one shared
 * CalendarDefinition, which GetCalendarDefinition returns. The other static members are thin
 * wrappers over CalendarMath, Math.Floor and CalendarDefinition setters.
 */
using System;
using System.Runtime.CompilerServices;
using MyFamilyTree.Properties;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;

namespace Telvozo.Mocks
{

	internal class SwedishCalendarRules : JulianCalendarConverter
	{
		/// <summary>
		/// Holds the CalendarDefinition built in the static constructor; it is typed object, so
		/// GetCalendarDefinition casts it back.
		/// </summary>
		private static readonly object m_ConfigurationPublisher;


		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		internal override CalendarDefinition GetCalendarDefinition()
		{
			return (CalendarDefinition)m_ConfigurationPublisher;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool IsLeapYear(double value)
		{
			// A year is leap when divisible by 4, except 1700: 1704 gives a modulo of 0 and is
			// leap, while 1700 also gives 0 but is rejected. The date arithmetic below calls
			// base.IsLeapYear, so this exclusion does not change it.
			return InsertSupportedAuthentication(value, 4.0) == 0.0 && !(value == 1700.0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override double GetDayNumber(Date param)
		{
			// The two boundary dates map to fixed numbers before any arithmetic, so they skip both
			// the month correction and the range shift below.
			if (param.Day == 30.0 && param.Month == 2.0 && param.Year == 1712.0)
			{
				return 625000.0;
			}
			if (param.Day == 1.0 && param.Month == 3.0 && param.Year == 1700.0)
			{
				return 620617.0;
			}
			// This uses base.IsLeapYear, not the override above. The month term
			// assumes 30-day Februaries, so March and later are pulled back 2 days, or 1 day in a
			// base leap year.
			int monthCorrection = -2;
			if (param.Month <= 2.0)
			{
				monthCorrection = 0;
			}
			else if (base.IsLeapYear(param.Year))
			{
				monthCorrection = -1;
			}
			double year = param.Year;
			// RestartBroadcaster() supplies the base offset. For 1 March in a non-leap year,
			// floor((367*3-362)/12) = floor(61.58) = 61, minus 2 gives 59, plus day 1 gives the
			// 60th day after the year start. For 1 February, floor(31) + 1 gives 32.
			double dayNumber = RestartBroadcaster() - 1.0 + 365.0 * (year - 1.0) + CalcSupportedAuthentication((year - 1.0) / 4.0) + CalcSupportedAuthentication((367.0 * param.Month - 362.0) / 12.0) + monthCorrection + param.Day;
			// Numbers computed inside the inclusive span 620617..625000 move down one day. The two
			// boundary dates never reach this test because they returned above.
			if (620617.0 <= dayNumber && dayNumber <= 625000.0)
			{
				dayNumber -= 1.0;
			}
			return dayNumber;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override double GetYearOfDayNumber(double setup)
		{
			// The whole date is computed through the virtual GetDateOfDayNumber, so its special
			// cases apply, and only the year is kept.
			return OrderSupportedAuthentication(this, setup).Year;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override Date GetDateOfDayNumber(double res)
		{
			// These mirror the fixed numbers returned by GetDayNumber, so both decode straight to
			// the boundary dates instead of going through the formula.
			if (res == 625000.0)
			{
				return new Date(1712.0, 2.0, 30.0);
			}
			if (res == 620617.0)
			{
				return new Date(1700.0, 3.0, 1.0);
			}
			// The year is estimated by floored scaling of the distance from the base offset. Year
			// and month starts are then found through this converter's GetDayNumber, including its
			// range shift.
			double year = CalcSupportedAuthentication(0.0006844626967830253 * (4.0 * (res - RestartBroadcaster()) + 1464.0));
			double dayOfYear = res - CancelSupportedAuthentication(this, new Date(year, 1.0, 1.0));
			int correction;
			// Before 1 March no February correction applies. Afterwards, 1 day is added in a base
			// leap year and 2 days otherwise, matching the month term in GetDayNumber.
			if (res < CancelSupportedAuthentication(this, new Date(year, 3.0, 1.0)))
			{
				correction = 0;
			}
			else if (base.IsLeapYear(year))
			{
				correction = 1;
			}
			else
			{
				correction = 2;
			}
			// The month comes from the corrected day of year. The correction undoes the February
			// pull-back that GetDayNumber applied to the month term.
			double month = CalcSupportedAuthentication(0.0027247956403269754 * (12.0 * (dayOfYear + correction) + 373.0));
			// The day is the distance from the first of that month, counted from 1.
			double day = res - CancelSupportedAuthentication(this, new Date(year, month, 1.0)) + 1.0;
			return new Date(year, month, day);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SwedishCalendarRules()
		{
			// The instance and static constructors both call this helper before doing anything
			// else.
			CloneSupportedAuthentication();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static SwedishCalendarRules()
		{
			CloneSupportedAuthentication();
			CalendarDefinition calendarDefinition;
			calendarDefinition = new CalendarDefinition();
			// The abbreviation string comes from a keyed lookup. The remaining calls set epoch -1,
			// first month 1, first weekday 1, a 7-day week and 12 months in both ordinary and leap
			// years.
			RestartSupportedAuthentication(calendarDefinition, EnableSupportedAuthentication(25040));
			AwakeSupportedAuthentication(calendarDefinition, -1);
			MoveSupportedAuthentication(calendarDefinition, 1);
			ListSupportedAuthentication(calendarDefinition, 1);
			DestroySupportedAuthentication(calendarDefinition, 7);
			PopSupportedAuthentication(calendarDefinition, 12);
			ExcludeSupportedAuthentication(calendarDefinition, 12);
			CustomizeSupportedAuthentication(calendarDefinition, 12);
			// Assigned once here. GetCalendarDefinition hands this same instance to every caller,
			// so any change made to it is seen by all of them.
			m_ConfigurationPublisher = calendarDefinition;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double InsertSupportedAuthentication(double ident, double connection)
		{
			// IsLeapYear uses this for its divisibility-by-4 test.
			return CalendarMath.Modulo(ident, connection);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool PublishSupportedAuthentication()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AddSupportedAuthentication()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double CalcSupportedAuthentication(double value)
		{
			// Floors rather than truncates, so negative intermediate values round down: -0.5 gives
			// -1.
			return Math.Floor(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Date OrderSupportedAuthentication(object calendar, double ident)
		{
			// The cast makes this a virtual call, so passing this reaches the overrides in this
			// class.
			return ((CalendarConverterBase)calendar).GetDateOfDayNumber(ident);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double CancelSupportedAuthentication(object calendar, Date first)
		{
			return ((CalendarConverterBase)calendar).GetDayNumber(first);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CloneSupportedAuthentication()
		{
			ContextPublisherStub.VerifyFailureUtils();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object EnableSupportedAuthentication(int key)
		{
			return CustomerCustomer.DeleteGenericInitializer(key);
		}

		/// <summary>
		/// Each setter wrapper casts its argument to CalendarDefinition, so passing any other
		/// object type throws InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RestartSupportedAuthentication(object message, object abbreviation)
		{
			((CalendarDefinition)message).Abbreviation = (string)abbreviation;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AwakeSupportedAuthentication(object message, int value)
		{
			((CalendarDefinition)message).SetEpoch(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void MoveSupportedAuthentication(object message, int value)
		{
			((CalendarDefinition)message).SetFirstMonthOfYear(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ListSupportedAuthentication(object message, int value)
		{
			((CalendarDefinition)message).SetFirstDayOfWeek(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DestroySupportedAuthentication(object message, int value)
		{
			((CalendarDefinition)message).SetDaysInWeek(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PopSupportedAuthentication(object message, int value)
		{
			((CalendarDefinition)message).SetMonthsInYear(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ExcludeSupportedAuthentication(object message, int value)
		{
			((CalendarDefinition)message).SetMonthsInLeapYear(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CustomizeSupportedAuthentication(object message, int value)
		{
			((CalendarDefinition)message).SetNamedMonthsInYear(value);
		}
	}
}

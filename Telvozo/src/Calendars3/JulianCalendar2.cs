/*
 * Converts between Julian-calendar dates and a continuous day count whose origin comes from
 * GetMinimumYear. ToJulianDay adds up whole years, four-year leap days, a month offset and the
 * day. FromJulianDay reverses this by estimating the year, then the month, then the day, using
 * ToJulianDay for each anchor date. The static constructor builds one shared settings object, and
 * Settings returns it for every instance.
 */
using Telvozo.MyFamilyTree;

namespace Calendars3
{
	internal class JulianCalendar2 : CalendarAdapters.CalendarConverter
	{
		internal override fw.CalendarSettings Settings
		{
			get
			{
				return (fw.CalendarSettings)JulianCalendar2.settings;
			}
		}

		public JulianCalendar2()
		{
			Startup.Bootstrapper.cwdq();
		}

		internal override bool IsLeapYear(int year)
		{
			// Every fourth year is a leap year, with no century exception, so 1900 counts as leap.
			return JulianCalendar2.Remainder((double)year, 4.0) == 0.0;
		}

		internal override double ToJulianDay(CalendarDate date)
		{
			// Corrects the 367-day month formula for February: no change in January and February,
			// minus one after February in leap years, minus two otherwise.
			int num;
			if (date.Month <= 2)
			{
				num = 0;
			}
			else if (JulianCalendar2.TestLeapYear(this, date.Year))
			{
				num = -1;
			}
			else
			{
				num = -2;
			}
			int year = date.Year;
			// 0.0833… is 1/12. For 1 March of a common year, the month term is floor(739/12) = 61,
			// minus 2, plus 1, giving day 60 of the year. 1 January of year 1 yields exactly the
			// origin.
			return this.GetMinimumYear() - 1.0 + 365.0 * ((double)year - 1.0) + JulianCalendar2.Floor2(((double)year - 1.0) / 4.0) + global::Numerics.MathHelper.FloorValue(0.08333333333333333 * (367.0 * (double)date.Month - 362.0)) + (double)num + (double)date.Day;
		}

		internal override int GetYearOfDay(double date)
		{
			// 0.000684… is 1/1461, the number of days in four Julian years; the origin itself
			// gives floor(1464/1461) = 1.
			double num = JulianCalendar2.Floor2(0.0006844626967830253 * (4.0 * (date - this.GetMinimumYear()) + 1464.0));
			return (int)num;
		}

		internal override CalendarDate FromJulianDay(double date)
		{
			int num = (int)global::Numerics.MathHelper.FloorValue(0.0006844626967830253 * (4.0 * (date - this.GetMinimumYear()) + 1464.0));
			double num2 = date - JulianCalendar2.JulianDayOf(this, new CalendarDate(num, 1, 1, null, null, null));
			int num3;
			// Pads days after February so that February counts as 30 days, which the month formula
			// expects.
			if (date < JulianCalendar2.JulianDayOf(this, new CalendarDate(num, 3, 1, null, null, null)))
			{
				num3 = 0;
			}
			else if (JulianCalendar2.TestLeapYear(this, num))
			{
				num3 = 1;
			}
			else
			{
				num3 = 2;
			}
			// 0.00272… is 1/367. For 1 March of a common year, 59 + 2 days gives floor((732 +
			// 373)/367) = 3.
			int num4 = (int)global::Numerics.MathHelper.FloorValue(0.0027247956403269754 * (12.0 * (num2 + (double)num3) + 373.0));
			int day = (int)(date - JulianCalendar2.JulianDayOf(this, new CalendarDate(num, num4, 1, null, null, null)) + 1.0);
			return new CalendarDate(num, num4, day, null, null, null);
		}

		static JulianCalendar2()
		{
			// Runs before the string-table lookup below.
			JulianCalendar2.InitializeLibrary();
			fw.CalendarSettings calendarSettings = new fw.CalendarSettings();
			calendarSettings.Abbreviation = (string)JulianCalendar2.LookupAbbreviation(180888);
			calendarSettings.aflw(-1);
			calendarSettings.afly(1);
			calendarSettings.afma(1);
			calendarSettings.afmc(7);
			calendarSettings.afme(12);
			calendarSettings.afmg(12);
			calendarSettings.afmi(12);
			JulianCalendar2.settings = calendarSettings;
		}

		internal static double Remainder(double a, double b)
		{
			return global::Numerics.MathHelper.Modulo(a, b);
		}

		internal static bool TestLeapYear(object A_0, int A_1)
		{
			return ((global::CalendarConversion2.CalendarConverter)A_0).IsLeapYear(A_1);
		}

		internal static double Floor2(double a)
		{
			return global::Numerics.MathHelper.FloorValue(a);
		}

		internal static double JulianDayOf(object A_0, CalendarDate A_1)
		{
			return ((global::CalendarConversion2.CalendarConverter)A_0).ToJulianDay(A_1);
		}

		internal static void InitializeLibrary()
		{
			Startup.Bootstrapper.cwdq();
		}

		internal static object LookupAbbreviation(int A_0)
		{
			return Localization3.StringTable.cwao(A_0);
		}

		internal static void SetAbbreviation2(object A_0, object A_1)
		{
			((fw.CalendarSettings)A_0).Abbreviation = (string)A_1;
		}

		/// <summary>
		/// Each helper casts its first argument to CalendarSettings and forwards the value to one
		/// setter.
		/// </summary>
		internal static void SetYearOffset(object A_0, int A_1)
		{
			((fw.CalendarSettings)A_0).aflw(A_1);
		}

		internal static void SetMinimum(object A_0, int A_1)
		{
			((fw.CalendarSettings)A_0).afma(A_1);
		}

		internal static void SetMaximum(object A_0, int A_1)
		{
			((fw.CalendarSettings)A_0).afmc(A_1);
		}

		internal static void SetDigits(object A_0, int A_1)
		{
			((fw.CalendarSettings)A_0).afme(A_1);
		}

		internal static void SetPrecision(object A_0, int A_1)
		{
			((fw.CalendarSettings)A_0).afmi(A_1);
		}

		private static readonly object settings;
	}
}

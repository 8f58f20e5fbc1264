/*
 * Converts between day numbers and ISO week dates, treating each ISO week as a month, so a year
 * has 52 or 53 weeks of seven days each. The Gregorian calculator held in a static field supplies
 * the day numbers for the 28 December anchors and the year ends. GetJulianDayNumberFrom and
 * GetDateFromJulianDayNumber are the two directions of the conversion, and Add and
 * GetJulianDayNumberInYear are built by combining them. Week, day and era names come from static
 * localization data filled from string ids, and LoadLocalization swaps in a culture's day names
 * when the UI culture changes.
 */
using System;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree
{
	class IsoCalendarCalculator : CalendarBase
	{
		internal override CalendarData GetData()
		{
			return IsoCalendarCalculator.calendarData;
		}

		internal override CalendarLocalizationData GetLocalizationData()
		{
			return IsoCalendarCalculator.localization;
		}

		/// <summary>
		/// The alternate set is the same object as the primary set, so both return whatever
		/// LoadLocalization last stored.
		/// </summary>
		internal override CalendarLocalizationData GetAlternateLocalizationData()
		{
			return IsoCalendarCalculator.localization;
		}

		/// <summary>
		/// Counts a weeks from a weekday anchor near c. A positive a adds 7a days to the weekday b
		/// that DayOfWeekBefore finds from c's Gregorian day number, and a negative a counts back
		/// from DayOfWeekAfter. A zero count has no such weekday, so the result is NaN.
		/// </summary>
		private double NthWeekday(double a, int b, Date c)
		{
			bool flag = a > 0.0;
			double result;
			if (flag)
			{
				result = 7.0 * a + this.DayOfWeekBefore(b, IsoCalendarCalculator.gregorian.GetJulianDayNumberFrom(c));
			}
			else
			{
				bool flag2 = a < 0.0;
				if (flag2)
				{
					result = 7.0 * a + this.DayOfWeekAfter(b, IsoCalendarCalculator.gregorian.GetJulianDayNumberFrom(c));
				}
				else
				{
					result = double.NaN;
				}
			}
			return result;
		}

		/// <summary>
		/// A year has 53 weeks when the weekday value of its Gregorian start or of its last day is
		/// 4, and 52 weeks otherwise. GetMonthsInYear uses this to choose between
		/// MonthsInCalendarYear and MonthsInCalendarLeapYear.
		/// </summary>
		internal override bool IsLeapYear(double a)
		{
			double b = this.ModuloDaysInWeek(IsoCalendarCalculator.gregorian.GetJulianDayNumberFrom(a));
			double num = this.ModuloDaysInWeek(IsoCalendarCalculator.gregorian.GetLastDayOfYear(a));
			return b == 4.0 || num == 4.0;
		}

		/// <summary>
		/// Week a.Month is counted from the weekday-0 anchor relative to 28 December of the
		/// previous year, and a.Day is added as the offset within that week. Week 0 reaches the NaN
		/// branch of NthWeekday, so the result is NaN.
		/// </summary>
		internal override double GetJulianDayNumberFrom(Date a)
		{
			return this.NthWeekday((double)a.Month, 0, new Date((double)a.Year - 1.0, 12.0, 28.0, null, null, null)) + (double)a.Day;
		}

		internal override Date GetDateFromJulianDayNumber(double a)
		{
			// Estimates the ISO year from the mean Gregorian year length. Near a year boundary the
			// estimate can be one year low, and the next check corrects it by comparing a with the
			// start of week 1 of the following year.
			double num = Math.Floor((a - 4.0) / 365.2425) + 1.0;
			double num4 = num;
			if (a >= this.GetJulianDayNumberFrom(new Date(num + 1.0, 1.0, 1.0, null, null, null)))
			{
				num4 = num + 1.0;
			}
			// The week is the number of whole weeks since day 1 of week 1 of the chosen year, plus
			// one. For example, 10 days after that start gives floor(10/7)+1 = 2.
			double num5 = Math.Floor(0.14285714285714285 * (a - this.GetJulianDayNumberFrom(new Date(num4, 1.0, 1.0, null, null, null)))) + 1.0;
			double day = MathExtensions.Modulo_Ruby(a, 7.0);
			return new Date(num4, num5, day, null, null, null);
		}

		internal override int GetMonthsInYear(int a)
		{
			return (this.IsLeapYear((double)a) ? this.MonthsInCalendarLeapYear : this.MonthsInCalendarYear);
		}

		/// <summary>
		/// Every week has DaysInCalendarWeek days, so the year, week and flag arguments do not
		/// change the result.
		/// </summary>
		internal override int GetDaysInMonth(int a, int b, bool c)
		{
			return this.GetData().DaysInCalendarWeek;
		}

		internal override Date Add(int years, int months, int days, Date date)
		{
			// Months are ISO weeks here, so they are turned into days at DaysInCalendarWeek days each. Years
			// are applied to the year field first; the result is then renormalised through the day
			// number, so a week 53 in a 52-week target year carries into the next year.
			int value = months * this.DaysInCalendarWeek + days;
			// Example: adding one month and zero days to week 52, day 3 adds 7 to the day number.
			// GetDateFromJulianDayNumber reads that back as week 1 of the next year when the start
			// year has 52 weeks.
			double a = this.GetJulianDayNumberFrom(new Date((double)(date.Year + years), (double)date.Month, (double)date.Day, null, null, null)) + (double)value;
			return this.GetDateFromJulianDayNumber(a);
		}

		/// <summary>
		/// A null culture, or one with the same name as CurrentCulture, leaves the shared
		/// localization untouched. This keeps the repeated calls from GetMonthOfYearString cheap.
		/// </summary>
		internal override void LoadLocalization(CultureInfo ci)
		{
			if (ci == null)
			{
				return;
			}
			CultureInfo lastCulture = this.CurrentCulture;
			if (ci.Name == (lastCulture == null ? null : lastCulture.Name))
			{
				return;
			}
			this.CurrentCulture = ci;
			// A culture without a localized Gregorian calendar keeps every default name. A new
			// object is still stored, but it holds the default arrays.
			if (ci.OptionalCalendars.FirstOrDefault((System.Globalization.Calendar c) => c is GregorianCalendar && ((GregorianCalendar)c).CalendarType == GregorianCalendarTypes.Localized) == null)
			{
				IsoCalendarCalculator.localization = new CalendarLocalizationData
				{
					MMonthNames = IsoCalendarCalculator.defaultLocalization.MMonthNames,
					MMMonthNames = IsoCalendarCalculator.defaultLocalization.MMMonthNames,
					MMMMonthNames = IsoCalendarCalculator.defaultLocalization.MMMMonthNames,
					MMMMMonthNames = IsoCalendarCalculator.defaultLocalization.MMMMMonthNames,
					ShortDayOfWeekNames = IsoCalendarCalculator.defaultLocalization.ShortDayOfWeekNames,
					DayOfWeekNames = IsoCalendarCalculator.defaultLocalization.DayOfWeekNames,
					EraNames = IsoCalendarCalculator.defaultLocalization.EraNames
				};
				return;
			}
			IsoCalendarCalculator.localization = new CalendarLocalizationData
			{
				MMonthNames = IsoCalendarCalculator.defaultLocalization.MMonthNames,
				MMMonthNames = IsoCalendarCalculator.defaultLocalization.MMMonthNames,
				MMMMonthNames = IsoCalendarCalculator.defaultLocalization.MMMMonthNames,
				MMMMMonthNames = IsoCalendarCalculator.defaultLocalization.MMMMMonthNames,
				ShortDayOfWeekNames = new string[this.DaysInCalendarWeek],
				DayOfWeekNames = new string[this.DaysInCalendarWeek],
				EraNames = IsoCalendarCalculator.defaultLocalization.EraNames
			};
			// A new CultureInfo is built from the name so that its DateTimeFormat can be given a
			// Gregorian calendar without changing ci, whose format data may be read-only.
			CultureInfo cultureInfo = new CultureInfo(ci.Name);
			cultureInfo.DateTimeFormat.Calendar = new GregorianCalendar();
			// Blank entries are dropped from the culture's day-name arrays. The result can
			// therefore be shorter than DaysInCalendarWeek for cultures with empty slots.
			IsoCalendarCalculator.localization.ShortDayOfWeekNames = cultureInfo.DateTimeFormat.AbbreviatedDayNames.Where((string d) => !string.IsNullOrWhiteSpace(d)).ToArray<string>();
			IsoCalendarCalculator.localization.DayOfWeekNames = cultureInfo.DateTimeFormat.DayNames.Where((string d) => !string.IsNullOrWhiteSpace(d)).ToArray<string>();
		}

		internal override string GetMonthOfYearString(Date d, string format, DateFormatter.TextOption todo)
		{
			// Localization is refreshed first because the UI culture can change between calls.
			this.LoadLocalization(LocalizationManager.CurrentUICulture);
			UIDate uidate = this.GetUIDateFromDate(d);
			// Week names are indexed directly by week number, which is why CreateWeekNames leaves
			// index 0 empty. A format that matches none of the four strings yields an empty
			// string.
			if (format == IsoCalendarCalculator.GetString(18682))
			{
				return this.GetLocalizationData().MMonthNames[(int)uidate.Month];
			}
			if (format == IsoCalendarCalculator.GetString(18688))
			{
				return this.GetLocalizationData().MMMonthNames[(int)uidate.Month];
			}
			if (format == IsoCalendarCalculator.GetString(18696))
			{
				return this.GetLocalizationData().MMMMonthNames[(int)uidate.Month];
			}
			if (format == IsoCalendarCalculator.GetString(18706))
			{
				return this.GetLocalizationData().MMMMMonthNames[(int)uidate.Month];
			}
			return string.Empty;
		}

		/// <summary>
		/// Example: a date in week 53 of a 53-week year, moved into a 52-week year b, lands in week
		/// 52 of b on the same day. A date in week 52 of a 52-week year, moved into a 53-week year,
		/// lands in week 53.
		/// </summary>
		internal override double GetJulianDayNumberInYear(double a, double b)
		{
			Date date = this.GetDateFromJulianDayNumber(a);
			int day = this.GetMonthsInYear((int)b);
			// A date in the last week of its year goes to the last week of the target year.
			// Otherwise the decision is handed to the base class.
			if (date.Month != this.GetMonthsInYear((int)date.Year))
			{
				return base.GetJulianDayNumberInYear(a, b);
			}
			return this.GetJulianDayNumberFrom(new Date(b, (double)day, (double)date.Day, null, null, null));
		}

		/// <summary>
		/// Both constructors call InitializeRuntime, so it runs once for the type and again for
		/// each instance.
		/// </summary>
		public IsoCalendarCalculator()
		{
			IsoCalendarCalculator.InitializeRuntime();
		}

		/// <summary>
		/// Fills the static data once. Weeks act as months here, 52 per year or 53 in a long year,
		/// each with seven days and seven day names. localization starts as the same object as
		/// defaultLocalization, and gregorian must be set here because every day-number conversion
		/// depends on it.
		/// </summary>
		static IsoCalendarCalculator()
		{
			IsoCalendarCalculator.InitializeRuntime();
			IsoCalendarCalculator.calendarData = new CalendarData
			{
				Abbreviation = IsoCalendarCalculator.GetString(20934),
				Epoch = 1,
				FirstMonthOfYear = 1,
				FirstDayOfWeek = 1,
				DaysInCalendarWeek = 7,
				MonthsInCalendarYear = 52,
				MonthsInCalendarLeapYear = 53,
				NamedMonthsInYear = 53
			};
			CalendarLocalizationData calendarLocalizationData = new CalendarLocalizationData();
			calendarLocalizationData.DayOfWeekNames = new string[]
			{
				IsoCalendarCalculator.GetString(20944),
				IsoCalendarCalculator.GetString(20960),
				IsoCalendarCalculator.GetString(20976),
				IsoCalendarCalculator.GetString(20994),
				IsoCalendarCalculator.GetString(21016),
				IsoCalendarCalculator.GetString(21036),
				IsoCalendarCalculator.GetString(21052)
			};
			calendarLocalizationData.ShortDayOfWeekNames = new string[]
			{
				IsoCalendarCalculator.GetString(21072),
				IsoCalendarCalculator.GetString(21082),
				IsoCalendarCalculator.GetString(21092),
				IsoCalendarCalculator.GetString(21102),
				IsoCalendarCalculator.GetString(21112),
				IsoCalendarCalculator.GetString(21122),
				IsoCalendarCalculator.GetString(21132)
			};
			// Each format gets its own array from a separate call, so replacing one later leaves
			// the others unchanged.
			calendarLocalizationData.MMMMMonthNames = IsoCalendarCalculator.CreateWeekNames();
			calendarLocalizationData.MMMMonthNames = IsoCalendarCalculator.CreateWeekNames();
			calendarLocalizationData.MMMonthNames = IsoCalendarCalculator.CreateWeekNames();
			calendarLocalizationData.MMonthNames = IsoCalendarCalculator.CreateWeekNames();
			calendarLocalizationData.EraNames = new string[]
			{
				IsoCalendarCalculator.GetString(17494),
				IsoCalendarCalculator.GetString(17504)
			};
			IsoCalendarCalculator.defaultLocalization = calendarLocalizationData;
			IsoCalendarCalculator.localization = IsoCalendarCalculator.defaultLocalization;
			IsoCalendarCalculator.gregorian = new GregorianCalendarCalculator();
		}

		/// <summary>
		/// Builds 54 slots so that weeks 1 to 53 can be used directly as indexes. The string ids
		/// for successive weeks are 10 apart, starting at 21142 for week 1.
		/// </summary>
		private static string[] CreateWeekNames()
		{
			string[] names = new string[54];
			names[0] = string.Empty;
			for (int i = 1; i < names.Length; i++)
			{
				names[i] = IsoCalendarCalculator.GetString(21142 + (i - 1) * 10);
			}
			return names;
		}

		private static string GetString(int id)
		{
			return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
		}

		private static void InitializeRuntime()
		{
			cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
		}

		static readonly CalendarData calendarData;

		static readonly CalendarLocalizationData defaultLocalization;

		/// <summary>
		/// This field is mutable and static, so every instance sees the set last stored by any
		/// instance's LoadLocalization.
		/// </summary>
		static CalendarLocalizationData localization;

		/// <summary>
		/// Supplies the Gregorian day numbers for the anchors and year ends used in the ISO
		/// conversions.
		/// </summary>
		static CalendarBase gregorian;
	}
}

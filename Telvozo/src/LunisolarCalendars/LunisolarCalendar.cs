using System.Linq;
using CalendarText;
using fw;
using Numerics;
using Telvozo.MyFamilyTree;

namespace LunisolarCalendars
{
	/// <summary>
	/// The Hindu lunisolar calendar (amanta: months from new moon to new moon), reckoned with
	/// the Surya Siddhanta rules of <see cref="HinduAstronomicalCalculator"/>. A month with no
	/// change of zodiac sign between its new moons is a leap month, named like the month after
	/// it; a day whose sunrise repeats the lunar day of the day before is a leap day. Years count
	/// in the Vikrama era. It reckons like the Hindu lunisolar calculator beside it.
	/// </summary>
	internal class LunisolarCalendar : CalendarConversion2.CalendarConverter
	{
		/// <summary>Day of the Kali Yuga epoch (18 February 3102 BC, Julian).</summary>
		private const double Epoch = -1132959d;

		/// <summary>Sidereal year of the Surya Siddhanta, in days.</summary>
		private const double SiderealYear = 365.2587564814815;

		/// <summary>Years from the Kali Yuga to the Vikrama era.</summary>
		private const int EraOffset = 3044;

		private static readonly CalendarSettings Settings;

		private static readonly Calendars.Conversion.SolarCalendar Solar = new Calendars.Conversion.SolarCalendar();

		static LunisolarCalendar()
		{
			CalendarSettings settings = new CalendarSettings { Abbreviation = Solar.Abbreviation };
			settings.aflw((int)Epoch);
			settings.afly(1);
			settings.afma(1);
			settings.afmc(7);
			settings.afme(12);
			settings.afmg(13);
			settings.afmi(12);
			Settings = settings;
		}

		internal override CalendarSettings GetSettings()
		{
			return Settings;
		}

		/// <summary>
		/// The months carry the names of the Hindu solar calendar's months.
		/// </summary>
		internal override CalendarNames GetMonthNames()
		{
			return Solar.GetMonthNames();
		}

		internal override CalendarNames GetEraNames()
		{
			return Solar.GetEraNames();
		}

		internal override bool SupportsLeapMonths()
		{
			return true;
		}

		internal override bool SupportsLeapDays()
		{
			return true;
		}

		/// <summary>A year with a leap month has 13 months.</summary>
		internal override bool IsLeapYear(int year)
		{
			return CountMonthsInYear(year) == 13;
		}

		internal override double ToJulianDay(CalendarDate date)
		{
			// Mean day of the month, then pulled back by the part of a year by which the solar
			// longitude differs from the month's share, wrapped to half a year either way.
			double mean = Epoch + SiderealYear * (date.Year + EraOffset + (date.Month - 1d) / 12d);
			double start = MathHelper.FloorValue(mean - SiderealYear * MathHelper.WrapToRange(HinduAstronomicalCalculator.GetSolarLongitude(mean) / 360d - (date.Month - 1d) / 12d, -0.5, 0.5));
			CalendarDate previous = FromJulianDay(start - 15d);
			double lunarDay = HinduAstronomicalCalculator.GetLunarDay(start + 0.25);
			double estimate = start + date.Day;
			// Near lunar day 0 or 30 the value is wrapped so the estimate lands in the month meant.
			if (lunarDay > 3d && lunarDay < 27d)
				estimate -= lunarDay;
			else if (previous.Month != date.Month || (previous.IsLeapMonth && !date.IsLeapMonth))
				estimate -= MathHelper.WrapToRange(lunarDay, -15d, 15d);
			else
				estimate -= MathHelper.WrapToRange(lunarDay, 15d, 45d);
			// The first day from just before the estimate whose sunrise falls in the lunar day, or
			// in the next one when that day is skipped.
			double[] days = { date.Day, MathHelper.ReverseModulo(date.Day + 1, 30d) };
			double result = MathHelper.Min(estimate - MathHelper.WrapToRange(HinduAstronomicalCalculator.GetLunarDay(estimate + 0.25) - date.Day, -15d, 15d) - 1d,
				day => days.Contains(HinduAstronomicalCalculator.GetLunarDay(HinduAstronomicalCalculator.GetSunrise(day))));
			// A leap day repeats the lunar day of the day before it.
			return date.IsLeapDay ? result + 1d : result;
		}

		internal override CalendarDate FromJulianDay(double julianDay)
		{
			double sunrise = HinduAstronomicalCalculator.GetSunrise(julianDay);
			double day = HinduAstronomicalCalculator.GetLunarDay(sunrise);
			bool isLeapDay = day == HinduAstronomicalCalculator.GetLunarDay(HinduAstronomicalCalculator.GetSunrise(julianDay - 1d));
			double lastNewMoon = HinduAstronomicalCalculator.GetNewMoonBefore(sunrise);
			double nextNewMoon = HinduAstronomicalCalculator.GetNewMoonBefore(MathHelper.FloorValue(lastNewMoon) + 35d);
			double solarMonth = HinduAstronomicalCalculator.GetZodiac(lastNewMoon);
			bool isLeapMonth = solarMonth == HinduAstronomicalCalculator.GetZodiac(nextNewMoon);
			int month = (int)MathHelper.ReverseModulo(solarMonth + 1d, 12d);
			// Months 1 and 2 count in the year they begin, found half a year later.
			int year = (int)HinduAstronomicalCalculator.GetSolarYear(month <= 2 ? julianDay + 180d : julianDay) - EraOffset;
			return new CalendarDate(year, month, (int)day, null, isLeapMonth, isLeapDay);
		}

		/// <summary>
		/// The year begins with month 1, or with the leap month before it when it has one.
		/// </summary>
		internal override double GetYearStartDay(int year)
		{
			bool firstMonthIsLeap = FromJulianDay(ToJulianDay(new CalendarDate(year, 1, 2, null, true, false))).Month == 1;
			return ToJulianDay(new CalendarDate(year, 1, 1, null, firstMonthIsLeap, false));
		}

		/// <summary>
		/// The first day of the month at a place in the year, leap months counted: a walk from
		/// the new year in 28-day steps, one month for each change of month or leap flag.
		/// </summary>
		internal override CalendarDate CreateDate(int year, int month)
		{
			int count = 0;
			double day = GetYearStartDay(year);
			CalendarDate date = FromJulianDay(day);
			bool isLeapMonth = false;
			int current = 0;
			while (count < month)
			{
				date = FromJulianDay(day);
				day += 28d;
				if (date.Month != current || date.IsLeapMonth != isLeapMonth)
				{
					current = date.Month;
					isLeapMonth = date.IsLeapMonth;
					count++;
				}
			}
			return new CalendarDate(date.Year, date.Month, 1, null, date.IsLeapMonth, false);
		}

		/// <summary>Place of the date's month in its year, leap months counted.</summary>
		internal override int GetMonthOrdinal(CalendarDate date)
		{
			int count = 0;
			double day = GetYearStartDay(date.Year);
			double target = ToJulianDay(date);
			bool isLeapMonth = false;
			int current = 0;
			while (day <= target)
			{
				CalendarDate step = FromJulianDay(day);
				day += 28d;
				if (step.Month != current || step.IsLeapMonth != isLeapMonth)
				{
					current = step.Month;
					isLeapMonth = step.IsLeapMonth;
					count++;
				}
			}
			CalendarDate last = FromJulianDay(target);
			if (last.Month != current || last.IsLeapMonth != isLeapMonth)
				count++;
			return count;
		}

		/// <summary>A leap month comes half a month before the regular month of its name.</summary>
		internal override double GetMonthWithLeapHalf(CalendarDate date)
		{
			return date.IsLeapMonth ? date.Month - 0.5 : date.Month;
		}
	}
}

using System;

namespace Telvozo.MyFamilyTree {
	/// <summary>
	/// Computes the traditional sidereal positions of sun and moon and the sunrise, sunset and
	/// temporal time derived from them. All dates are day counts as doubles; longitudes are degrees
	/// in [0, 360).
	/// </summary>
	internal class HinduAstronomicalCalculator
	{
		// Ujjain (23°9' N, 75°46'6" E), the meridian of the Surya Siddhanta, as the place the
		// days are reckoned for and as the centre of the reckoning.
		readonly static Location _ist = new Location { Latitude = AstronomicalCalendarCalculator.Angle(23, 9, 0), Longitude = AstronomicalCalendarCalculator.Angle(75, 46, 6) };
		readonly static Location _ist_center = new Location { Latitude = AstronomicalCalendarCalculator.Angle(23, 9, 0), Longitude = AstronomicalCalendarCalculator.Angle(75, 46, 6) };
		// Times the six signs take to rise, as fractions of the mean time (Surya Siddhanta).
		readonly static double[] _rising_signs = { 1670d / 1800d, 1795d / 1800d, 1935d / 1800d, 1935d / 1800d, 1795d / 1800d, 1670d / 1800d };

		/// <summary> Sine taken from the tabulated values, by table index </summary>
		private static double TabularSine(double index)
		{
			// The table radius is 3438 arc minutes; the correction nudges entries by 0.215 away
			// from zero on the side of 1716, before rounding to whole minutes.
			var arcMinutes = 3438 * MathExtensions.Sin(index * AstronomicalCalendarCalculator.Angle(0, 225, 0));
			var correction = 0.215 * Math.Sign(arcMinutes) * Math.Sign(Math.Abs(arcMinutes) - 1716);
			// Converts whole arc minutes back into a unit sine by dividing by the radius of 3438.
			return 0.00029086678301337986 * MathExtensions.Round(arcMinutes + correction);
		}

		/// <summary> Sine interpolated from the table </summary>
		private static double Sine(double angle)
		{
			var index = angle / AstronomicalCalendarCalculator.Angle(0, 225, 0);
			// The fractional part of the index weights the two neighbouring table entries; an
			// integral index uses the floor entry alone.
			var alpha = MathExtensions.Modulo(index, 1);
			return (alpha * TabularSine(Math.Ceiling(index)) + (1 - alpha) * TabularSine(Math.Floor(index)));
		}

		/// <summary> Inverse of <see cref="Sine"/> </summary>
		private static double ArcSine(double value)
		{
			// Searches upward from zero for the first table index whose sine reaches the value, so
			// it only finds angles in the rising quarter.
			var index = MathExtensions.Min(0.0, k => value <= TabularSine(k));
			var previous = TabularSine(index - 1);
			// Negative values are mirrored, since the search above starts at zero.
			if (value < 0)
				return -ArcSine(-value);
			return AstronomicalCalendarCalculator.Angle(0, 225, 0) * (index - 1 + (value - previous) / (TabularSine(index) - previous));
		}

		private static double MeanPosition(double date, double period)
		{
			// Fraction of the period elapsed since the fixed epoch, scaled to degrees; the modulus
			// keeps it in [0, 360).
			return 360 * MathExtensions.Modulo((date - -7.14403429586E+11) / period, 1);
		}

		private static double TruePosition(double date, double period, double size, double anomalistic, double change)
		{
			var lambda = MeanPosition(date, period);
			var offset = Sine(MeanPosition(date, anomalistic));
			// The epicycle shrinks as the anomaly sine grows, scaled by the change factor.
			var contraction = Math.Abs(offset) * change * size;
			var equation = ArcSine(offset * (size - contraction));
			// The equation of centre is subtracted from the mean longitude, then wrapped back into
			// [0, 360).
			return MathExtensions.Modulo(lambda - equation, 360);
		}

		/// <summary> Sidereal longitude of the sun </summary>
		internal static double GetSolarLongitude(double date)
		{
			return TruePosition(date, 365.2587564814815, 0.03888888888888889, 365.25878920258134, 0.023809523809523808);
		}

		/// <summary> Solar month - Rasi </summary>
		internal static double GetZodiac(double date)
		{
			// Each sign spans 30 degrees, so the result runs from 1 to 12.
			return Math.Floor(GetSolarLongitude(date) / 30) + 1;
		}

		/// <summary> Sidereal longitude of the moon </summary>
		private static double GetLunarLongitude(double date)
		{
			return TruePosition(date, 27.321674162683866, 0.08888888888888889, 27.554597974680476, 0.010416666666666666);
		}

		/// <summary> Angle of the moon from the sun in degrees </summary>
		private static double GetLunarPhase(double date)
		{
			return MathExtensions.Modulo(GetLunarLongitude(date) - GetSolarLongitude(date), 360);
		}

		/// <summary> Lunar day - Tithi </summary>
		internal static double GetLunarDay(double date)
		{
			// Each lunar day spans 12 degrees of phase, so the result runs from 1 to 30.
			return Math.Floor(GetLunarPhase(date) / 12) + 1;
		}

		/// <summary> Moment of the last new moon before the given moment </summary>
		internal static double GetNewMoonBefore(double date)
		{
			var epsilon = Math.Pow(2, -1000);
			// Estimates the new moon by stepping back the phase fraction of a mean synodic month;
			// for a phase of 90 degrees that is about 7.38 days.
			var tau = date - 0.002777777777777778 * GetLunarPhase(date) * 29.53058794607172;
			// Searches a two-day window around the estimate, capped at the given date, for the
			// moment the phase crosses from above to below 180. The search stops once both bounds
			// fall in one zodiac sign or the gap is below 2^-1000.
			return MathExtensions.Min(tau - 1, Math.Min(date, tau + 1), x => GetLunarPhase(x) < 180, (lower, upper) => GetZodiac(lower) == GetZodiac(upper) || upper - lower < epsilon);
		}

		/// <summary> Count of solar years </summary>
		internal static double GetSolarYear(double date)
		{
			// Elapsed mean years since the epoch, minus the fraction of the current revolution
			// already covered, rounded to a whole count.
			return MathExtensions.Round((date - -1132959) / 365.2587564814815 - GetSolarLongitude(date) / 360);
		}

		/// <summary> Ascensional difference at the given location </summary>
		private static double GetAscensionalDifference(double date, Location location)
		{
			var sinDeclination = 0.4063408958696917 * Sine(GetTropicalLongitude(date));
			var latitude = location.Latitude;
			// Sine of 90 plus an angle gives its cosine, so this is the cosine of the declination.
			var diurnalRadius = Sine(90 + ArcSine(sinDeclination));
			var tanLatitude = Sine(latitude) / Sine(90 + latitude);
			return ArcSine(-(sinDeclination * tanLatitude / diurnalRadius));
		}

		/// <summary> Tropical longitude of the sun </summary>
		private static double GetTropicalLongitude(double date)
		{
			var days = date - -1132959;
			// Precession swings between -27 and +27 degrees along a triangle wave built from the
			// clamped elapsed time.
			var precession = 27 - Math.Abs(108 * MathExtensions.ExtraModulo(3.80247937727211E-07 * days - 0.25, -0.5, 0.5));
			return MathExtensions.Modulo(GetSolarLongitude(date) - precession, 360);
		}

		private static double GetSolarSiderealDifference(double date)
		{
			return GetDailyMotion(date) * GetRisingSign(date);
		}

		/// <summary> Daily motion of the sun </summary>
		private static double GetDailyMotion(double date)
		{
			var meanMotion = 0.9856026545889308;
			var anomaly = MeanPosition(date, 365.25878920258134);
			var epicycle = 0.03888888888888889 - 0.000925925925925926 * Math.Abs(Sine(anomaly));
			var entry = Math.Floor(anomaly / AstronomicalCalendarCalculator.Angle(0, 225, 0));
			var sineTableStep = TabularSine(entry + 1) - TabularSine(entry);
			var factor = -15.28 * sineTableStep * epicycle;
			return meanMotion * (factor + 1);
		}

		private static double GetRisingSign(double date)
		{
			var sign = Math.Floor(GetTropicalLongitude(date) / 30);
			// The table holds six entries and the signs repeat mirrored, so the sign index is
			// wrapped modulo 6.
			return _rising_signs[(int)MathExtensions.Modulo(sign, 6)];
		}

		/// <summary> Equation of time </summary>
		private static double GetEquationOfTime(double date)
		{
			var offset = Sine(MeanPosition(date, 365.25878920258134));
			var equationSun = offset * AstronomicalCalendarCalculator.Angle(57, 18, 0) * (0.03888888888888889 - Math.Abs(offset) / 1080);
			return GetDailyMotion(date) / 360 * (equationSun / 360) * 365.2587564814815;
		}

		/// <summary> Sunrise </summary>
		internal static double GetSunrise(double date)
		{
			// Starts at 6 a.m., shifted by the longitude gap between the two locations and the
			// equation of time, then by the ascensional and sidereal terms converted from degrees
			// to days.
			return date + 0.25 + (_ist.Longitude - _ist_center.Longitude) / 360 - GetEquationOfTime(date) + 0.002770193582919304 * (GetAscensionalDifference(date, _ist_center) + 0.25 * GetSolarSiderealDifference(date));
		}

		/// <summary> Sunset </summary>
		internal static double GetSunset(double date)
		{
			// Mirrors the sunrise formula around 6 p.m., with the ascensional difference in the
			// opposite sign.
			return date + 0.75 + (_ist.Longitude - _ist_center.Longitude) / 360 - GetEquationOfTime(date) + 0.002770193582919304 * (-GetAscensionalDifference(date, _ist_center) + 0.75 * GetSolarSiderealDifference(date));
		}

		/// <summary> Converts clock time into time measured between sunrise and sunset </summary>
		internal static double GetTemporalTime(double date)
		{
			var day = Ephemeris.Astronomy.TruncateValue(date);
			var dayFraction = Ephemeris.Astronomy.FractionalPart(date);
			// Quarters 0 and 3 fall at night, so they map to the span between sunset and sunrise;
			// quarters 1 and 2 map to daylight.
			var quarter = Math.Floor(dayFraction * 4);
			double start, end, offset;
			if (quarter == 0)
			{
				start = GetSunset(day - 1);
				end = GetSunrise(day);
				offset = -0.25;
			}
			else if (quarter == 3)
			{
				start = GetSunset(day);
				end = GetSunrise(day + 1);
				offset = 0.75;
			}
			else
			{
				start = GetSunrise(day);
				end = GetSunset(day);
				offset = 0.25;
			}
			// Each half of the clock day is stretched onto its span; for example a clock time of
			// 0.5 lands halfway between sunrise and sunset.
			return start + 2 * (end - start) * (dayFraction - offset);
		}

		/// <summary> Sunrise rounded to the minute </summary>
		internal static double GetAlternateSunrise(double date)
		{
			var rise = Ephemeris.Astronomy.SunriseTime(date, _ist_center, AstronomicalCalendarCalculator.Angle(0, 47, 0));
			// Rounds to whole minutes; 0.00069444 is one minute as a fraction of a day.
			return 0.0006944444444444445 * MathExtensions.Round(rise * 24 * 60);
		}

	}
}

/*
 * Computes the Sun's position and converts moments, which are day counts with a fractional time of
 * day, between local, universal, standard, apparent and dynamical time. Most astronomical paths
 * run through JulianCenturies, which first adds EphemerisCorrection (DynamicalFromUniversal) and
 * then measures centuries from a fixed epoch. SolarLongitude and EquationOfTime both start from
 * that century value. The root-finding helpers SolarLongitudeAfter and EstimatePriorSolarLongitude
 * call SolarLongitude repeatedly. The only shared state is read-only: a Gregorian calculator used
 * to turn moments into years, and the periodic-term table.
 */
using System;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    // Some essential functions for an astronomical calendar calculator.
    internal static class AstronomicalCalendarCalculator
    {
        /// <summary>
        /// Used only by EphemerisCorrection, to get the Gregorian year of a moment and to count
        /// days between dates.
        /// </summary>
        private static readonly CalendarBase GregorianCalendar = new GregorianCalendarCalculator();
        // The 49 periodic terms of the Sun's longitude (Bretagnon and Simon): coefficient, addend
        // in degrees, multiplier in degrees per Julian century.
        private static readonly double[][] SolarLongitudeTerms =
        {
            new double[] { 403406, 270.54861, 0.9287892 },
            new double[] { 195207, 340.19128, 35999.1376958 },
            new double[] { 119433, 63.91854, 35999.4089666 },
            new double[] { 112392, 331.26220, 35998.7287385 },
            new double[] { 3891, 317.843, 71998.20261 },
            new double[] { 2819, 86.631, 71998.4403 },
            new double[] { 1721, 240.052, 36000.35726 },
            new double[] { 660, 310.26, 71997.4812 },
            new double[] { 350, 247.23, 32964.4678 },
            new double[] { 334, 260.87, -19.4410 },
            new double[] { 314, 297.82, 445267.1117 },
            new double[] { 268, 343.14, 45036.8840 },
            new double[] { 242, 166.79, 3.1008 },
            new double[] { 234, 81.53, 22518.4434 },
            new double[] { 158, 3.50, -19.9739 },
            new double[] { 132, 132.75, 65928.9345 },
            new double[] { 129, 182.95, 9038.0293 },
            new double[] { 114, 162.03, 3034.7684 },
            new double[] { 99, 29.8, 33718.148 },
            new double[] { 93, 266.4, 3034.448 },
            new double[] { 86, 249.2, -2280.773 },
            new double[] { 78, 157.6, 29929.992 },
            new double[] { 72, 257.8, 31556.493 },
            new double[] { 68, 185.1, 149.588 },
            new double[] { 64, 69.9, 9037.750 },
            new double[] { 46, 8.0, 107997.405 },
            new double[] { 38, 197.1, -4444.176 },
            new double[] { 37, 250.4, 151.771 },
            new double[] { 32, 65.3, 67555.316 },
            new double[] { 29, 162.7, 31556.080 },
            new double[] { 28, 341.5, -4561.540 },
            new double[] { 27, 291.6, 107996.706 },
            new double[] { 27, 98.5, 1221.655 },
            new double[] { 25, 146.7, 62894.167 },
            new double[] { 24, 110.0, 31437.369 },
            new double[] { 21, 5.2, 14578.298 },
            new double[] { 21, 342.6, -31931.757 },
            new double[] { 20, 230.9, 34777.243 },
            new double[] { 18, 256.1, 1221.999 },
            new double[] { 17, 45.3, 62894.511 },
            new double[] { 14, 242.9, -4442.039 },
            new double[] { 13, 115.2, 107997.909 },
            new double[] { 13, 151.8, 119.066 },
            new double[] { 13, 285.3, 16859.071 },
            new double[] { 12, 53.3, -4.578 },
            new double[] { 10, 126.6, 26895.292 },
            new double[] { 10, 205.7, -39.127 },
            new double[] { 10, 85.9, 12297.536 },
            new double[] { 10, 146.1, 90073.778 }
        };
        // Minutes to the degree and seconds to the minute.
        private static readonly int[] AngleRadices = { 60, 60 };

        /// <summary>
        /// Passes degrees, minutes and seconds to MathExtensions.Equation with the radices 60 and
        /// 60, so Obliquity can write its coefficients in arc-seconds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Angle(double degrees, double minutes, double seconds)
        {
            return MathExtensions.Equation(new double[3] { degrees, minutes, seconds }, AngleRadices);
        }
        /// <summary>
        /// Drops the time of day, so 730120.75 becomes day 730120. Because this is Math.Floor,
        /// negative moments round toward minus infinity: -0.25 gives -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double FixedFromMoment(double moment)
        {
            return Floor(moment);
        }
        /// <summary>
        /// Turns a longitude in degrees into a fraction of a day, so 90 degrees east is 0.25 day
        /// and 90 degrees west is -0.25 day.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double ZoneFromLongitude(double longitude)
        {
            return longitude / 360.0;
        }
        /// <summary>
        /// The location object must be a Location, or the cast throws InvalidCastException. A place
        /// 90 degrees east has local time 0.25 day ahead of universal time, so that amount is
        /// subtracted here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double UniversalFromLocal(double localTime, object location)
        {
            return localTime - ZoneFromLongitude(((Location)location).Longitude);
        }
        /// <summary>
        /// Adds the location's bzo() offset. UniversalFromStandard subtracts the same value, so the
        /// two calls undo each other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double StandardFromUniversal(double universalTime, object location)
        {
            return universalTime + ((Location)location).bzo();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double UniversalFromStandard(double standardTime, object location)
        {
            return standardTime - ((Location)location).bzo();
        }
        /// <summary>
        /// Returns a correction in days, chosen by which range the Gregorian year of the moment
        /// falls in. Most branches compute a value in seconds and multiply by
        /// 1.1574074074074073E-05 (1/86400) to get days. Years of -500 or earlier, and years after
        /// 2150, fall to the final parabola. For example, year 2010 uses the 2006–2050 branch with
        /// x = 10: 62.92 + 3.2217 + 0.5589 = 66.7 seconds, about 0.000772 day.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double EphemerisCorrection(double moment)
        {
            double year = GregorianCalendar.Year(Floor(moment));
            if (2051.0 <= year && year <= 2150.0)
            {
                return 1.1574074074074073E-05 * (-20.0 + 32.0 * Power((year - 1820.0) / 100.0, 2.0) + 0.5628 * (2150.0 - year));
            }
            if (2006.0 <= year && year <= 2050.0)
            {
                double yearsSince2000 = year - 2000.0;
                return 1.1574074074074073E-05 * MathExtensions.Polynomial(yearsSince2000, 62.92, 0.32217, 0.005589);
            }
            if (1987.0 <= year && year <= 2005.0)
            {
                double yearsSince2000 = year - 2000.0;
                return 1.1574074074074073E-05 * MathExtensions.Polynomial(yearsSince2000, 62.92, 0.3345, -0.060374, 0.0017275, 0.000651814, 2.373599E-05);
            }
            if (1900.0 <= year && year <= 1986.0)
            {
                // These two ranges take their input as days from 1900-01-01 to July 1 of the year,
                // scaled by 1/36525 into Julian centuries, rather than as a year count.
                return MathExtensions.Polynomial(2.7378507871321012E-05 * GregorianCalendar.GetDaysBetween(new Date(1900.0, 1.0, 1.0), new Date(year, 7.0, 1.0)), -2E-05, 0.000297, 0.025184, -0.181133, 0.55304, -0.861938, 0.677066, -0.212591);
            }
            if (1800.0 <= year && year <= 1899.0)
            {
                return MathExtensions.Polynomial(2.7378507871321012E-05 * GregorianCalendar.GetDaysBetween(new Date(1900.0, 1.0, 1.0), new Date(year, 7.0, 1.0)), -9E-06, 0.003844, 0.083563, 0.865736, 4.867575, 15.845535, 31.332267, 38.291999, 28.316289, 11.636204, 2.043794);
            }
            if (1700.0 <= year && year <= 1799.0)
            {
                double yearsSince1700 = year - 1700.0;
                return 1.1574074074074073E-05 * MathExtensions.Polynomial(yearsSince1700, 8.118780842, -0.005092142, 0.003336121, -2.66484E-05);
            }
            if (1600.0 <= year && year <= 1699.0)
            {
                double yearsSince1600 = year - 1600.0;
                return 1.1574074074074073E-05 * MathExtensions.Polynomial(yearsSince1600, 120.0, -0.9808, -0.01532, 0.000140272128);
            }
            // The -500 to 500 branch below uses strict bounds, so year 500 is handled here and
            // year -500 goes to the final fallback.
            if (500.0 <= year && year <= 1599.0)
            {
                double centuriesSince1000 = (year - 1000.0) / 100.0;
                return 1.1574074074074073E-05 * MathExtensions.Polynomial(centuriesSince1000, 1574.2, -556.01, 71.23472, 0.319781, -0.8503463, -0.005050998, 0.0083572073);
            }
            if (-500.0 < year && year < 500.0)
            {
                double centuries = year / 100.0;
                return 1.1574074074074073E-05 * MathExtensions.Polynomial(centuries, 10583.6, -1014.41, 33.78311, -5.952053, -0.1798452, 0.022174192, 0.0090316521);
            }
            // Fallback for years outside every range above: centuries measured from 1820.
            double centuriesSince1820 = (year - 1820.0) / 100.0;
            return 1.1574074074074073E-05 * MathExtensions.Polynomial(centuriesSince1820, -20.0, 0.0, 32.0);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double DynamicalFromUniversal(double moment)
        {
            return moment + EphemerisCorrection(moment);
        }
        /// <summary>
        /// Converts dynamical time into Julian centuries from moment 730120.5, using 1/36525. A
        /// dynamical moment of 730120.5 + 36525 gives exactly 1.0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double JulianCenturies(double moment)
        {
            return 2.7378507871321012E-05 * (DynamicalFromUniversal(moment) - 730120.5);
        }
        /// <summary>
        /// Returns, as a fraction of a day, how far apparent solar time is from mean time. The mean
        /// longitude and mean anomaly are converted from degrees to radians, combined into the
        /// series, and then multiplied by 0.15915494309189535 (1/2π), which turns radians into a
        /// fraction of a day.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double EquationOfTime(double moment)
        {
            double centuries = JulianCenturies(moment);
            double longitude = MathExtensions.Polynomial(centuries, 280.46645, 36000.76983, 0.0003032) * 0.017453292519943295;
            double anomaly = MathExtensions.Polynomial(centuries, 357.5291, 35999.0503, -0.0001559, -4.8E-07) * 0.017453292519943295;
            double eccentricity = MathExtensions.Polynomial(centuries, 0.016708617, -4.2037E-05, -1.236E-07);
            double tanHalfObliquity = Tan(0.5 * Obliquity(centuries) * 0.017453292519943295);
            double y = tanHalfObliquity * tanHalfObliquity;
            double sinAnomaly = Sin(anomaly);
            double equation = 0.15915494309189535 * (y * Sin(2.0 * longitude) - 2.0 * eccentricity * sinAnomaly + 4.0 * eccentricity * y * sinAnomaly * Cos(2.0 * longitude) - 0.5 * y * y * Sin(4.0 * longitude) - 1.25 * eccentricity * eccentricity * Sin(2.0 * anomaly));
            // Keeps the sign but caps the size at half a day, so the result always stays within
            // [-0.5, 0.5].
            int sign = Sign(equation);
            double magnitude = Min(Abs(equation), 0.5);
            return sign * magnitude;
        }
        /// <summary>
        /// Evaluates the equation of time at the universal moment that matches this local moment,
        /// then removes it to go from sundial time to mean local time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double LocalFromApparent(double moment, object location)
        {
            return moment - EquationOfTime(UniversalFromLocal(moment, location));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double UniversalFromApparent(double moment, object location)
        {
            return UniversalFromLocal(LocalFromApparent(moment, location), location);
        }
        /// <summary>
        /// Treats the date as a day number, so its start is apparent midnight, and returns the
        /// universal moment of that midnight at the location.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Midnight(double date, object location)
        {
            return UniversalFromApparent(date, location);
        }
        /// <summary>
        /// Adding 0.5 day to the date gives apparent noon, which is then converted to universal
        /// time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Midday(double date, object location)
        {
            return UniversalFromApparent(date + 0.5, location);
        }
        /// <summary>
        /// Mean obliquity as a cubic in centuries. The arc-second coefficients pass through Angle;
        /// the constant term is 23°26′21.448″.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double Obliquity(double centuries)
        {
            double coefficient0 = Angle(23.0, 26.0, 21.448);
            double coefficient1 = Angle(0.0, 0.0, -46.815);
            double coefficient2 = Angle(0.0, 0.0, -0.00059);
            double coefficient3 = Angle(0.0, 0.0, 0.001813);
            return MathExtensions.Polynomial(centuries, coefficient0, coefficient1, coefficient2, coefficient3);
        }
        /// <summary>
        /// Sums the 49 sine terms from SolarLongitudeTerms, each evaluated in radians. The sum is
        /// scaled by 5.729577951308232E-06 and added to the mean motion, aberration and nutation.
        /// The result is reduced modulo 360 into degrees.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double SolarLongitude(double moment)
        {
            double centuries = JulianCenturies(moment);
            double sum = 0.0;
            // The loop bound is hard-coded to the 49 rows of SolarLongitudeTerms, so adding or
            // removing a row needs this count changed too.
            for (int i = 0; i < 49; i++)
            {
                double[] term = SolarLongitudeTerms[i];
                sum += term[0] * Sin((term[1] + term[2] * centuries) * 0.017453292519943295);
            }
            return MathExtensions.Modulo(282.7771834 + 36000.76953744 * centuries + 5.729577951308232E-06 * sum + Aberration(centuries) + Nutation(centuries), 360.0);
        }
        /// <summary>
        /// Both nutation arguments are built in degrees and then converted to radians; the result
        /// is a small correction in degrees.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double Nutation(double centuries)
        {
            double num = MathExtensions.Polynomial(centuries, 124.9, -1934.134, 0.002063) * 0.017453292519943295;
            double num2 = MathExtensions.Polynomial(centuries, 201.11, 72001.5377, 0.00057) * 0.017453292519943295;
            return -0.004778 * Sin(num) - 0.0003667 * Sin(num2);
        }
        /// <summary>
        /// A small correction in degrees, centred on -0.005575, that SolarLongitude adds to its
        /// result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double Aberration(double centuries)
        {
            return 9.74E-05 * Cos((177.63 + 35999.01848 * centuries) * 0.017453292519943295) - 0.005575;
        }
        /// <summary>
        /// Estimates when the Sun next reaches the given longitude: the remaining angle times
        /// 1.014601 days per degree. For example, with a target of 90° and a current longitude of
        /// 80°, the estimate is about 10.15 days after the moment. The window runs 5 days either
        /// side of the estimate but never starts before the moment. That window, SolarLongitude and
        /// the target are handed to MathExtensions.MinimumX_Of, whose result is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double SolarLongitudeAfter(double longitude, double moment)
        {
            double num = moment + 1.0146009999999999 * MathExtensions.Modulo(longitude - SolarLongitude(moment), 360.0);
            Func<double, double> function = SolarLongitude;
            double num2 = Max(moment, num - 5.0);
            double num3 = num + 5.0;
            return MathExtensions.MinimumX_Of(num2, num3, function, longitude);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double EstimatePriorSolarLongitude(double longitude, double moment)
        {
            // First steps back by the angle already passed since the target, at 1.014601 days per
            // degree.
            double num = moment - 1.0146009999999999 * MathExtensions.Modulo(SolarLongitude(moment) - longitude, 360.0);
            // Measures how far the estimate is off, as a signed angle in [-180, 180) (given a
            // non-negative Modulo), so a small overshoot is not mistaken for almost a full circle.
            double num2 = MathExtensions.Modulo(SolarLongitude(num) - longitude + 180.0, 360.0) - 180.0;
            // Applies that correction, and the Min ensures the answer is never later than the
            // moment passed in.
            return Min(moment, num - 1.0146009999999999 * num2);
        }
        /// <summary>
        /// Floor and the members that follow are thin wrappers that return the System.Math result
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Floor(double value)
        {
            return Math.Floor(value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Power(double value, double exponent)
        {
            return Math.Pow(value, exponent);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Tan(double value)
        {
            return Math.Tan(value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Sin(double value)
        {
            return Math.Sin(value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int Sign(double value)
        {
            return Math.Sign(value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Abs(double value)
        {
            return Math.Abs(value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Min(double first, double second)
        {
            return Math.Min(first, second);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Cos(double value)
        {
            return Math.Cos(value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Max(double first, double second)
        {
            return Math.Max(first, second);
        }
    }
}

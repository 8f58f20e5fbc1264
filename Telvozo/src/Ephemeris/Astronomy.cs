/*
 * Computes the Sun's and Moon's positions and uses them to find the moments of solar longitudes,
 * new moons, lunar phases, sunrise, sunset and moonset, plus day and night hours split into
 * twelfths. Moments are day counts whose fraction is the time of day. They pass between apparent,
 * local mean, universal, standard and dynamical time through chained helpers that use the
 * location's longitude and time zone and a year-based ΔT. Position routines work in Julian
 * centuries of dynamical time. Search routines start from a linear estimate and refine it by a
 * bracketed search or by repeating an approximation until it settles.
 */
using CalendarConversion2;
using Telvozo.MyFamilyTree;
using Numerics;

namespace Ephemeris
{
    /// <summary>
    /// Holds only static members, so it is used as a library of functions; angles are in degrees
    /// and moments are day counts throughout.
    /// </summary>
    internal abstract class Astronomy
    {
        /// <summary>
        /// Equals 1/86400, turning a count of seconds into a fraction of a day.
        /// </summary>
        private const double SecondToDayFraction = 1.1574074074074073E-05;

        /// <summary>
        /// Used only by GetDeltaT, to find a moment's year and the number of days between two
        /// dates.
        /// </summary>
        private static readonly CalendarConverter GregorianCalendar = new CalendarAdapters.CalendarConverter();
        // The 49 periodic terms of the Sun's longitude (Bretagnon and Simon), as coefficient,
        // addend in degrees and multiplier in degrees per Julian century.
        private static readonly double[] SolarCoefficients =
        {
            403406, 195207, 119433, 112392, 3891, 2819, 1721, 660, 350, 334, 314, 268, 242, 234,
            158, 132, 129, 114, 99, 93, 86, 78, 72, 68, 64, 46, 38, 37, 32, 29, 28, 27, 27, 25, 24,
            21, 21, 20, 18, 17, 14, 13, 13, 13, 12, 10, 10, 10, 10
        };
        /// <summary>
        /// SunTrueLongitude reads SolarCoefficients, SolarAddends and SolarMultipliers by the same
        /// index and sums exactly 49 terms, so all three arrays must keep 49 entries in matching
        /// order.
        /// </summary>
        private static readonly double[] SolarAddends =
        {
            270.54861, 340.19128, 63.91854, 331.26220, 317.843, 86.631, 240.052, 310.26, 247.23,
            260.87, 297.82, 343.14, 166.79, 81.53, 3.50, 132.75, 182.95, 162.03, 29.8, 266.4,
            249.2, 157.6, 257.8, 185.1, 69.9, 8.0, 197.1, 250.4, 65.3, 162.7, 341.5, 291.6, 98.5,
            146.7, 110.0, 5.2, 342.6, 230.9, 256.1, 45.3, 242.9, 115.2, 151.8, 285.3, 53.3, 126.6,
            205.7, 85.9, 146.1
        };
        private static readonly double[] SolarMultipliers =
        {
            0.9287892, 35999.1376958, 35999.4089666, 35998.7287385, 71998.20261, 71998.4403,
            36000.35726, 71997.4812, 32964.4678, -19.4410, 445267.1117, 45036.8840, 3.1008,
            22518.4434, -19.9739, 65928.9345, 9038.0293, 3034.7684, 33718.148, 3034.448,
            -2280.773, 29929.992, 31556.493, 149.588, 9037.750, 107997.405, -4444.176, 151.771,
            67555.316, 31556.080, -4561.540, 107996.706, 1221.655, 62894.167, 31437.369,
            14578.298, -31931.757, 34777.243, 1221.999, 62894.511, -4442.039, 107997.909,
            119.066, 16859.071, -4.578, 26895.292, -39.127, 12297.536, 90073.778
        };
        private static readonly double[] NewMoonSineCoefficients;
        private static readonly double[] NewMoonEccentricityPowers;
        private static readonly double[] NewMoonSolarFactors;
        private static readonly double[] NewMoonLunarFactors;
        private static readonly double[] NewMoonMoonFactors;
        private static readonly double[] NewMoonAddConstants;
        private static readonly double[] NewMoonAddMultipliers;
        private static readonly double[] NewMoonAddCoefficients;
        private static readonly double[] LongitudeSineCoefficients;
        private static readonly double[] LongitudeElongationFactors;
        private static readonly double[] LongitudeSolarFactors;
        private static readonly double[] LongitudeLunarFactors;
        private static readonly double[] LongitudeMoonFactors;
        private static readonly double[] LatitudeSineCoefficients;
        private static readonly double[] LatitudeElongationFactors;
        private static readonly double[] LatitudeSolarFactors;
        private static readonly double[] LatitudeLunarFactors;
        private static readonly double[] LatitudeMoonFactors;
        private static readonly double[] DistanceCosineCoefficients;
        private static readonly double[] DistanceElongationFactors;
        private static readonly double[] DistanceSolarFactors;
        private static readonly double[] DistanceLunarFactors;
        private static readonly double[] DistanceMoonFactors;
        private static readonly int[] PolynomialTable = { 60, 60 };
        // Obliquity of the ecliptic: 23°26'21.448" - 46.8150" c - 0.00059" c² + 0.001813" c³.
        private static readonly double ObliquityConstant = 23d + 26d / 60d + 21.448 / 3600d;
        /// <summary>
        /// Dividing each arcsecond figure by 3600 gives degrees, so Obliquity can add the terms
        /// straight onto the degree constant.
        /// </summary>
        private static readonly double ObliquityLinear = -46.8150 / 3600d;
        private static readonly double ObliquityQuadratic = -0.00059 / 3600d;
        private static readonly double ObliquityCubic = 0.001813 / 3600d;
        // The Sun's apparent radius (16'), the refraction at the horizon (34') and the growth of
        // the depression with the square root of the height in metres (19").
        private static readonly double SolarRadius = 16d / 60d;
        private static readonly double HorizonRefraction = 34d / 60d;
        /// <summary>
        /// Refraction multiplies this by the square root of the elevation; at 100 m the term is 10
        /// × 19" = 190", about 0.0528°.
        /// </summary>
        private static readonly double ElevationDipFactor = 19d / 3600d;

        /// <summary>
        /// Combines up to three parts through MathHelper.SumOfRatios with the table {60, 60}; parts
        /// left out default to 0.
        /// </summary>
        internal static double EvaluatePolynomial3(double a, double b = 0d, double c = 0d)
        {
            return MathHelper.SumOfRatios(new double[] { a, b, c }, PolynomialTable);
        }

        internal static double TruncateValue(double value)
        {
            return MathHelper.FloorValue(value);
        }

        internal static double FractionalPart(double value)
        {
            return MathHelper.Modulo(value, 1d);
        }

        /// <summary>
        /// A full 360° turn of longitude is one day, so 15° maps to 1/24 day and 90° to 0.25 day.
        /// </summary>
        private static double LongitudeToDayFraction(double degrees)
        {
            return degrees / 360d;
        }

        private static double UniversalFromLocal(double moment, Location location)
        {
            // Longitude is subtracted, so a place at +90° gets a universal moment 0.25 day earlier
            // than its local mean moment.
            return moment - LongitudeToDayFraction(location.Longitude);
        }

        internal static double AddLocationOffset(double moment, object location)
        {
            // The time zone value is added straight onto a day count, so it must be expressed in
            // days; a location that is not a Location throws an InvalidCastException.
            return moment + ((Location)location).GetTimeZone();
        }

        internal static double SubtractLocationOffset(double moment, object location)
        {
            return moment - ((Location)location).GetTimeZone();
        }

        private static double LocalToStandard(double moment, Location location)
        {
            // Converts local mean time to universal time by longitude, and then to standard time
            // by the zone offset.
            return AddLocationOffset(UniversalFromLocal(moment, location), location);
        }

        private static double GetDeltaT(double moment)
        {
            // The year comes from the whole day of the moment, so every moment within one day gets
            // the same ΔT.
            int year = GregorianCalendar.GetYearOfDay(MathHelper.FloorValue(moment));
            double correction;
            // Each branch covers a span of years with its own polynomial; in the seconds-based
            // branches the result is converted to days. Example: for 2020 the 2006–2050 branch
            // gives 62.92 + 0.32217·20 + 0.005589·400 ≈ 71.60 s, about 0.000829 day.
            if (year >= 2051 && year <= 2150)
            {
                correction = SecondToDayFraction * (-20d + 32d * MathHelper.PowerValue((year - 1820) / 100d, 2d) + 0.5628 * (2150 - year));
            }
            else if (year >= 2006 && year < 2051)
            {
                correction = SecondToDayFraction * MathHelper.Quadratic(year - 2000, 62.92, 0.32217, 0.005589);
            }
            else if (year >= 1987 && year < 2006)
            {
                correction = SecondToDayFraction * MathHelper.Quintic(year - 2000, 62.92, 0.3345, -0.060374, 0.0017275, 0.000651814, 2.373599E-05);
            }
            else if (year >= 1900 && year < 1987)
            {
                // For 1800–1986 the argument is in Julian centuries from 1 January 1900 to 1 July
                // of the year, and the polynomial's value is used as the correction without
                // seconds scaling.
                double days = GregorianCalendar.GetDayDifference(new CalendarDate(1900, 1, 1, null, null, null), new CalendarDate(year, 7, 1, null, null, null));
                correction = MathHelper.Septic(days / 36525d, -2E-05, 0.000297, 0.025184, -0.181133, 0.55304, -0.861938, 0.677066, -0.212591);
            }
            else if (year >= 1800 && year < 1900)
            {
                double days = GregorianCalendar.GetDayDifference(new CalendarDate(1900, 1, 1, null, null, null), new CalendarDate(year, 7, 1, null, null, null));
                correction = MathHelper.Decic(days / 36525d, -9E-06, 0.003844, 0.083563, 0.865736, 4.867575, 15.845535, 31.332267, 38.291999, 28.316289, 11.636204, 2.043794);
            }
            else if (year >= 1700 && year < 1800)
            {
                correction = SecondToDayFraction * MathHelper.Cubic(year - 1700, 8.118780842, -0.005092142, 0.003336121, -2.66484E-05);
            }
            else if (year >= 1600 && year < 1700)
            {
                correction = SecondToDayFraction * MathHelper.Cubic(year - 1600, 120d, -0.9808, -0.01532, 0.000140272128);
            }
            else if (year >= 500 && year < 1600)
            {
                correction = SecondToDayFraction * MathHelper.Sextic((year - 1000) / 100d, 1574.2, -556.01, 71.23472, 0.319781, -0.8503463, -0.005050998, 0.0083572073);
            }
            else if (year > -500 && year < 500)
            {
                correction = SecondToDayFraction * MathHelper.Sextic(year / 100d, 10583.6, -1014.41, 33.78311, -5.952053, -0.1798452, 0.022174192, 0.0090316521);
            }
            else
            {
                // Covers years up to −500 and from 2151 on, as −20 + 32u² seconds with u in
                // centuries from 1820; for example, 1620 gives −20 + 32 = 12 s.
                correction = SecondToDayFraction * MathHelper.Quadratic((year - 1820) / 100d, -20d, 0d, 32d);
            }
            return correction;
        }

        private static double ToDynamicalTime(double moment)
        {
            return moment + GetDeltaT(moment);
        }

        private static double FromDynamicalTime(double moment)
        {
            return moment - GetDeltaT(moment);
        }

        private static double JulianCenturies(double moment)
        {
            // Counts Julian centuries of 36525 days from the moment 730120.5, measured in
            // dynamical time, which is what every series here takes.
            return (ToDynamicalTime(moment) - 730120.5) / 36525d;
        }

        private static double EquationOfTime(double moment)
        {
            double centuries = JulianCenturies(moment);
            double longitude = MathHelper.Quadratic(centuries, 280.46645, 36000.76983, 0.0003032);
            double anomaly = MathHelper.Cubic(centuries, 357.5291, 35999.0503, -0.0001559, -4.8E-07);
            double eccentricity = MathHelper.Quadratic(centuries, 0.016708617, -4.2037E-05, -1.236E-07);
            double obliquity = Obliquity(centuries);
            // y is tan²(ε/2), where ε is the obliquity for the same century.
            double y = MathHelper.PowerValue(MathHelper.TanDegrees(0.5 * obliquity), 2d);
            // The bracketed sum is an angle in radians, and multiplying it by 1/(2π) turns it into
            // a fraction of a full turn, that is, of a day.
            double equation = 0.15915494309189535 * (y * MathHelper.SinDegrees(2d * longitude)
                - 2d * eccentricity * MathHelper.SinDegrees(anomaly)
                + 4d * eccentricity * y * MathHelper.SinDegrees(anomaly) * MathHelper.CosDegrees(2d * longitude)
                - 0.5 * y * y * MathHelper.SinDegrees(4d * longitude)
                - 1.25 * eccentricity * eccentricity * MathHelper.SinDegrees(2d * anomaly));
            // Limits the magnitude to half a day while keeping the sign, so a result beyond ±0.5
            // becomes exactly ±0.5.
            return MathHelper.SignOf(equation) * MathHelper.Min(MathHelper.Abs(equation), 0.5);
        }

        private static double LocalFromApparent(double moment, Location location)
        {
            // The equation of time is evaluated at the universal moment derived from the argument
            // and then subtracted, which turns apparent solar time into local mean time.
            return moment - EquationOfTime(UniversalFromLocal(moment, location));
        }

        private static double UniversalFromApparent(double moment, Location location)
        {
            // Apparent solar time goes to local mean time and then to universal time, so apparent
            // noon at a place maps to its universal moment.
            return UniversalFromLocal(LocalFromApparent(moment, location), location);
        }

        internal static double LocalTimeAt(double moment, object location)
        {
            return UniversalFromApparent(moment, (Location)location);
        }

        internal static double LocalMiddayTime(double date, object location)
        {
            // date + 0.5 is apparent noon on that date, so the result is the universal moment of
            // local solar noon.
            return UniversalFromApparent(date + 0.5, (Location)location);
        }

        private static double SiderealTime(double moment)
        {
            // Unlike JulianCenturies, it uses the moment as given without ΔT, and it wraps the
            // angle into [0, 360).
            return MathHelper.Modulo(MathHelper.Cubic((moment - 730120.5) / 36525d, 280.46061837, 13185000.770053742, 0.000387933, -2.5833118057349522E-08), 360d);
        }

        private static double Obliquity(double centuries)
        {
            return MathHelper.Cubic(centuries, ObliquityConstant, ObliquityLinear, ObliquityQuadratic, ObliquityCubic);
        }

        private static double Declination(double moment, double latitude, double longitude)
        {
            double obliquity = Obliquity(JulianCenturies(moment));
            // Standard conversion from ecliptic latitude and longitude to equatorial declination,
            // using the obliquity for the moment.
            return MathHelper.AsinDegrees(MathHelper.SinDegrees(latitude) * MathHelper.CosDegrees(obliquity) + MathHelper.CosDegrees(latitude) * MathHelper.SinDegrees(obliquity) * MathHelper.SinDegrees(longitude));
        }

        private static double RightAscension(double moment, double latitude, double longitude)
        {
            double obliquity = Obliquity(JulianCenturies(moment));
            // Atan2 takes the quadrant from the signs of both parts, so the right ascension covers
            // the whole circle.
            return MathHelper.Atan2Degrees(MathHelper.SinDegrees(longitude) * MathHelper.CosDegrees(obliquity) - MathHelper.TanDegrees(latitude) * MathHelper.SinDegrees(obliquity), MathHelper.CosDegrees(longitude));
        }

        internal static double SunTrueLongitude(double moment)
        {
            double centuries = JulianCenturies(moment);
            // Sums the 49 periodic terms, each a coefficient times the sine of its addend plus its
            // multiplier times the centuries.
            double periodicTerms = MathHelper.SumRange(49, i => SolarCoefficients[i] * MathHelper.SinDegrees(SolarAddends[i] + SolarMultipliers[i] * centuries));
            // 5.729577951308232E-06 is 1E-07 × 180/π and scales the term sum into degrees;
            // aberration and nutation are added before wrapping the result into [0, 360).
            return MathHelper.Modulo(282.7771834 + 36000.76953744 * centuries + 5.729577951308232E-06 * periodicTerms + Aberration(centuries) + Nutation(centuries), 360d);
        }

        private static double Nutation(double centuries)
        {
            double first = MathHelper.Quadratic(centuries, 124.9, -1934.134, 0.002063);
            double second = MathHelper.Quadratic(centuries, 201.11, 72001.5377, 0.00057);
            // Nutation in longitude from two sine terms in degrees; LunarLongitude reuses it for
            // the Moon.
            return -0.004778 * MathHelper.SinDegrees(first) + -0.0003667 * MathHelper.SinDegrees(second);
        }

        private static double Aberration(double centuries)
        {
            // A constant −0.005575° plus a small term that varies with the centuries.
            return 9.74E-05 * MathHelper.CosDegrees(177.63 + 35999.01848 * centuries) - 0.005575;
        }

        internal static double FindSunLongitudeTime(double longitude, double moment)
        {
            // 1.014601 is the days per degree of solar motion, and the modulo makes the degrees
            // still to go fall between 0 and 360, so the estimate never lies before moment.
            // Example: with the Sun at 10° and a target of 30°, the estimate is moment + 20.29
            // days.
            double estimate = moment + 1.0146009999999999 * MathHelper.Modulo(longitude - SunTrueLongitude(moment), 360d);
            // The search bracket is ±5 days around the estimate but never starts before moment.
            double lower = MathHelper.Max(moment, estimate - 5d);
            double upper = estimate + 5d;
            // Searches the bracket for the moment at which SunTrueLongitude equals the requested
            // longitude.
            return MathHelper.Inverse(lower, upper, SunTrueLongitude, longitude);
        }

        internal static double NearestSolarTermTime(double longitude, double moment)
        {
            // Steps backward by the degrees the Sun has passed beyond the target, giving a first
            // estimate on or before moment.
            double estimate = moment - 1.0146009999999999 * MathHelper.Modulo(SunTrueLongitude(moment) - longitude, 360d);
            // Wraps the remaining error into [−180, 180), so a slight overshoot gives a small
            // negative delta instead of nearly 360.
            double delta = MathHelper.Modulo(SunTrueLongitude(estimate) - longitude + 180d, 360d) - 180d;
            // Corrects the estimate once by the remaining error; taking the minimum keeps the
            // result no later than moment.
            return MathHelper.Min(moment, estimate - 1.0146009999999999 * delta);
        }

        private static double NthNewMoon(double n)
        {
            // Shifts n so that k = 0 lines up with the series origin, and dividing by 1236.85
            // lunations per century gives c in Julian centuries.
            double k = n - 24724d;
            double c = k / 1236.85;
            double approximate = 730120.5 + MathHelper.Quartic(c, 5.09766, 36524.908832727844, 0.00015437, -1.5E-07, 7.3E-10);
            double eccentricity = MathHelper.Quadratic(c, 1d, -0.002516, -7.4E-06);
            double solarAnomaly = MathHelper.Cubic(c, 2.5534, 35998.960434395, -1.4E-06, -1.1E-07);
            double lunarAnomaly = MathHelper.Quartic(c, 201.5643, 477197.67640106793, 0.0107582, 1.238E-05, -5.8E-08);
            double moonArgument = MathHelper.Quartic(c, 160.7108, 483200.81143765396, -0.0016118, -2.27E-06, 1.1E-08);
            double omega = MathHelper.Cubic(c, 124.7746, -1934.1314601779998, 0.0020672, 2.15E-06);
            // Adds 24 periodic terms, each a coefficient times the eccentricity raised to its
            // tabled power times the sine of a combination of the solar anomaly, the lunar anomaly
            // and the Moon's argument, plus a term in omega.
            double correction = -0.00017 * MathHelper.SinDegrees(omega) + MathHelper.SumRange(24, i => NewMoonSineCoefficients[i] * MathHelper.PowerValue(eccentricity, NewMoonEccentricityPowers[i]) * MathHelper.SinDegrees(NewMoonSolarFactors[i] * solarAnomaly + NewMoonLunarFactors[i] * lunarAnomaly + NewMoonMoonFactors[i] * moonArgument));
            double extra = 0.000325 * MathHelper.SinDegrees(MathHelper.Quadratic(c, 299.77, 132.8475848, -0.009173));
            // Thirteen further terms, each depending on the lunation index k itself instead of on
            // c.
            double additional = MathHelper.SumRange(13, i => NewMoonAddCoefficients[i] * MathHelper.SinDegrees(NewMoonAddConstants[i] + NewMoonAddMultipliers[i] * k));
            // The series yields dynamical time, so ΔT is removed to return a universal moment.
            return FromDynamicalTime(approximate + correction + extra + additional);
        }

        internal static double LastNewMoonBefore(double moment)
        {
            double firstNewMoon = NthNewMoon(0d);
            double phase = SynodicPhaseAngle(moment);
            // Estimates the index from elapsed mean lunations of 29.530588861 days, minus the part
            // of the current lunation already completed by phase; for example, 10.5 lunations at
            // phase 180° gives 10. The index is then lowered by one to start below the answer.
            double start = MathHelper.Round((moment - firstNewMoon) / 29.530588861 - phase / 360d) - 1d;
            // Picks, from start on, the last index whose new moon is still before moment, and
            // returns that new moon.
            return NthNewMoon(MathHelper.Max(start, x => NthNewMoon(x) < moment));
        }

        internal static double NearestNewMoon(double moment)
        {
            double firstNewMoon = NthNewMoon(0d);
            double phase = SynodicPhaseAngle(moment);
            double start = MathHelper.Round((moment - firstNewMoon) / 29.530588861 - phase / 360d);
            // Picks, from the unadjusted estimate on, the first index whose new moon is at or
            // after moment, so the result is never before moment.
            return NthNewMoon(MathHelper.Min(start, x => NthNewMoon(x) >= moment));
        }

        private static double LunarLongitude(double moment)
        {
            double centuries = JulianCenturies(moment);
            double meanLongitude = MeanLunarLongitude(centuries);
            double elongation = LunarElongation(centuries);
            double solarAnomaly = SolarAnomaly(centuries);
            double lunarAnomaly = LunarAnomaly(centuries);
            double moonNode = MoonNode(centuries);
            double eccentricity = MathHelper.Quadratic(centuries, 1d, -0.002516, -7.4E-06);
            // Sums 59 periodic terms in millionths of a degree; each is weighted by the
            // eccentricity raised to the absolute value of its solar-anomaly multiplier, so terms
            // with multiplier ±2 get the square.
            double correction = 1E-06 * MathHelper.SumRange(59, i => LongitudeSineCoefficients[i] * MathHelper.PowerValue(eccentricity, MathHelper.Abs(LongitudeSolarFactors[i])) * MathHelper.SinDegrees(LongitudeElongationFactors[i] * elongation + LongitudeSolarFactors[i] * solarAnomaly + LongitudeLunarFactors[i] * lunarAnomaly + LongitudeMoonFactors[i] * moonNode));
            double venus = 0.003958 * MathHelper.SinDegrees(MathHelper.Linear(centuries, 119.75, 131.849));
            double jupiter = 0.000318 * MathHelper.SinDegrees(MathHelper.Linear(centuries, 53.09, 479264.29));
            double flatEarth = 0.001962 * MathHelper.SinDegrees(meanLongitude - moonNode);
            // Adds Venus, Jupiter and flattening terms plus nutation to the mean longitude, and
            // wraps the total into [0, 360).
            return MathHelper.Modulo(meanLongitude + correction + venus + jupiter + flatEarth + Nutation(centuries), 360d);
        }

        private static double MeanLunarLongitude(double centuries)
        {
            return MathHelper.Modulo(MathHelper.Quartic(centuries, 218.3164477, 481267.88123421, -0.0015786, 1.855835023689734E-06, -1.5338834862103876E-08), 360d);
        }

        private static double LunarElongation(double centuries)
        {
            return MathHelper.Modulo(MathHelper.Quartic(centuries, 297.8501921, 445267.1114034, -0.0018819, 1.8319447192361523E-06, -8.844469995135542E-09), 360d);
        }

        private static double SolarAnomaly(double centuries)
        {
            return MathHelper.Modulo(MathHelper.Cubic(centuries, 357.5291092, 35999.0502909, -0.0001536, 4.083299305839118E-08), 360d);
        }

        private static double LunarAnomaly(double centuries)
        {
            return MathHelper.Modulo(MathHelper.Quartic(centuries, 134.9633964, 477198.8675055, 0.0087414, 1.4347408140719379E-05, -6.797172376291463E-08), 360d);
        }

        private static double MoonNode(double centuries)
        {
            return MathHelper.Modulo(MathHelper.Quartic(centuries, 93.272095, 483202.0175233, -0.0036539, -2.8360748723766307E-07, 1.1583324645839848E-09), 360d);
        }

        internal static double SynodicPhaseAngle(double moment)
        {
            // Lunar minus solar longitude gives the phase: 0 at new moon, 180 at full moon.
            double phase = MathHelper.Modulo(LunarLongitude(moment) - SunTrueLongitude(moment), 360d);
            double firstNewMoon = NthNewMoon(0d);
            double n = MathHelper.Round((moment - firstNewMoon) / 29.530588861);
            // A second phase estimate from the time since the nearest computed new moon, taken as
            // a share of a mean lunation.
            double alternative = 360d * MathHelper.Modulo((moment - NthNewMoon(n)) / 29.530588861, 1d);
            // When the two estimates lie more than half a circle apart, usually because one has
            // wrapped past 360, the mean-lunation estimate is returned instead.
            if (MathHelper.Abs(phase - alternative) > 180d)
            {
                return alternative;
            }
            return phase;
        }

        internal static double FindMoonPhaseTime(double phase, double moment)
        {
            // 0.0820294135 days per degree is one mean lunation divided by 360, and the estimate
            // steps back by the degrees the phase has advanced past the target.
            double estimate = moment - 0.08202941350277777 * MathHelper.Modulo(SynodicPhaseAngle(moment) - phase, 360d);
            double lower = estimate - 5d;
            // The top of the bracket is capped at moment, so the search finds a time on or before
            // moment.
            double upper = MathHelper.Min(moment, estimate + 5d);
            return MathHelper.Inverse(lower, upper, SynodicPhaseAngle, phase);
        }

        private static double LunarLatitude(double moment)
        {
            double centuries = JulianCenturies(moment);
            double meanLongitude = MeanLunarLongitude(centuries);
            double elongation = LunarElongation(centuries);
            double solarAnomaly = SolarAnomaly(centuries);
            double lunarAnomaly = LunarAnomaly(centuries);
            double moonNode = MoonNode(centuries);
            double eccentricity = MathHelper.Quadratic(centuries, 1d, -0.002516, -7.4E-06);
            // Same scheme as LunarLongitude but with 60 terms, and the latitude is not wrapped, as
            // it stays near zero.
            double latitude = 1E-06 * MathHelper.SumRange(60, i => LatitudeSineCoefficients[i] * MathHelper.PowerValue(eccentricity, MathHelper.Abs(LatitudeSolarFactors[i])) * MathHelper.SinDegrees(LatitudeElongationFactors[i] * elongation + LatitudeSolarFactors[i] * solarAnomaly + LatitudeLunarFactors[i] * lunarAnomaly + LatitudeMoonFactors[i] * moonNode));
            double venus = 0.000175 * (MathHelper.SinDegrees(MathHelper.Linear(centuries, 119.75 + moonNode, 131.849)) + MathHelper.SinDegrees(MathHelper.Linear(centuries, 119.75 - moonNode, 131.849)));
            double flatEarth = -0.002235 * MathHelper.SinDegrees(meanLongitude) + 0.000127 * MathHelper.SinDegrees(meanLongitude - lunarAnomaly) + -0.000115 * MathHelper.SinDegrees(meanLongitude + lunarAnomaly);
            double extra = 0.000382 * MathHelper.SinDegrees(MathHelper.Linear(centuries, 313.45, 481266.484));
            return latitude + venus + flatEarth + extra;
        }

        private static double LunarAltitude(double moment, Location location)
        {
            double longitude = LunarLongitude(moment);
            double latitude = LunarLatitude(moment);
            double rightAscension = RightAscension(moment, latitude, longitude);
            double declination = Declination(moment, latitude, longitude);
            // Hour angle is sidereal time plus the place's longitude minus the Moon's right
            // ascension, wrapped into [0, 360).
            double hourAngle = MathHelper.Modulo(SiderealTime(moment) + location.Longitude - rightAscension, 360d);
            // Standard altitude formula from latitude, declination and hour angle; the wrap only
            // keeps the angle within [−180, 180).
            return MathHelper.WrapToRange(MathHelper.AsinDegrees(MathHelper.SinDegrees(location.Latitude) * MathHelper.SinDegrees(declination) + MathHelper.CosDegrees(location.Latitude) * MathHelper.CosDegrees(declination) * MathHelper.CosDegrees(hourAngle)), -180d, 180d);
        }

        private static double LunarDistance(double moment)
        {
            double centuries = JulianCenturies(moment);
            double elongation = LunarElongation(centuries);
            double solarAnomaly = SolarAnomaly(centuries);
            double lunarAnomaly = LunarAnomaly(centuries);
            double moonNode = MoonNode(centuries);
            double eccentricity = MathHelper.Quadratic(centuries, 1d, -0.002516, -7.4E-06);
            // Sums 60 cosine terms with the same eccentricity weighting as the longitude and
            // latitude series.
            double correction = MathHelper.SumRange(60, i => DistanceCosineCoefficients[i] * MathHelper.PowerValue(eccentricity, MathHelper.Abs(DistanceSolarFactors[i])) * MathHelper.CosDegrees(DistanceElongationFactors[i] * elongation + DistanceSolarFactors[i] * solarAnomaly + DistanceLunarFactors[i] * lunarAnomaly + DistanceMoonFactors[i] * moonNode));
            // Adds the correction to a fixed mean distance; LunarParallax divides 6378140 by this
            // value, so the two must use the same unit.
            return 385000560d + correction;
        }

        private static double LunarParallax(double moment, Location location)
        {
            double altitude = LunarAltitude(moment, location);
            double distance = LunarDistance(moment);
            // Horizontal parallax shrinks with the cosine of altitude: it is largest at the
            // horizon and zero with the Moon overhead.
            return MathHelper.AsinDegrees(6378140d / distance * MathHelper.CosDegrees(altitude));
        }

        private static double TopocentricLunarAltitude(double moment, Location location)
        {
            // Removing parallax turns the geocentric altitude into the altitude seen from the
            // Earth's surface.
            return LunarAltitude(moment, location) - LunarParallax(moment, location);
        }

        /// <summary>
        /// Gives one estimate of when the Sun stands alpha degrees below the horizon, in the
        /// morning if early is set and in the evening otherwise, or NaN if the Sun never reaches
        /// that depression on the day.
        /// </summary>
        private static double ApproximateDepressionMoment(double moment, Location location, double alpha, bool early)
        {
            double attempt = SineOffset(moment, location, alpha);
            double date = TruncateValue(moment);
            double alternate;
            // If the first try gives a sine beyond ±1, it tries again at another time of day: at
            // the day's start for morning or the next day's start for evening when alpha is not
            // negative, and at noon when alpha is negative.
            if (alpha >= 0d)
            {
                alternate = early ? date : date + 1d;
            }
            else
            {
                alternate = date + 0.5;
            }
            double value = MathHelper.Abs(attempt) > 1d ? SineOffset(alternate, location, alpha) : attempt;
            // Turns the angle into a day fraction wrapped into [−0.5, 0.5].
            double offset = MathHelper.WrapToRange(MathHelper.AsinDegrees(value) / 360d, -0.5, 0.5);
            // The negated test also returns NaN when value is NaN, not just when it is beyond ±1.
            if (!(MathHelper.Abs(value) <= 1d))
            {
                return double.NaN;
            }
            if (early)
            {
                // Morning time is 6 a.m. apparent minus the offset, and evening time is 6 p.m.
                // plus it; both are then converted to local mean time.
                return LocalFromApparent(date + 0.25 - offset, location);
            }
            return LocalFromApparent(date + 0.75 + offset, location);
        }

        private static double SineOffset(double moment, Location location, double alpha)
        {
            double latitude = location.Latitude;
            double universal = UniversalFromLocal(moment, location);
            double declination = Declination(universal, 0d, SunTrueLongitude(universal));
            // Sine of the hour-angle shift from 6 o'clock. At the equator with declination 0 and
            // alpha 0 it is 0, which gives sunrise at exactly 6 a.m. apparent time.
            return MathHelper.TanDegrees(latitude) * MathHelper.TanDegrees(declination) + MathHelper.SinDegrees(alpha) / (MathHelper.CosDegrees(declination) * MathHelper.CosDegrees(latitude));
        }

        private static double DepressionMoment(double moment, Location location, double alpha, bool early)
        {
            // Feeds each estimate back in as the next starting moment until two successive
            // estimates are within 0.000347 day (30 seconds).
            while (true)
            {
                double approximation = ApproximateDepressionMoment(moment, location, alpha, early);
                if (MathHelper.IsNaNValue(approximation))
                {
                    return double.NaN;
                }
                if (MathHelper.Abs(moment - approximation) < 0.0003472222222222222)
                {
                    return approximation;
                }
                moment = approximation;
            }
        }

        internal static double SunriseTime(double date, object location, double alpha)
        {
            Location place = (Location)location;
            // Starts from 6 a.m. local time on date and converts the local mean result to standard
            // time; NaN passes through unchanged.
            double result = DepressionMoment(date + 0.25, place, alpha, true);
            if (MathHelper.IsNaNValue(result))
            {
                return double.NaN;
            }
            return LocalToStandard(result, place);
        }

        internal static double SunsetTime(double date, object location, double alpha)
        {
            Location place = (Location)location;
            // Starts from 6 p.m. local time on date, with the same NaN handling as SunriseTime.
            double result = DepressionMoment(date + 0.75, place, alpha, false);
            if (MathHelper.IsNaNValue(result))
            {
                return double.NaN;
            }
            return LocalToStandard(result, place);
        }

        private static double Refraction(double moment, Location location)
        {
            // Negative elevations count as 0, so points below sea level get no dip.
            double height = MathHelper.Max(0d, location.GetElevation());
            // Dip of the horizon, taken as acos of radius over radius plus height, with a radius
            // of 6372000 in the elevation's unit.
            double dip = MathHelper.AcosDegrees(6372000d / (6372000d + height));
            // At sea level the total is just 34', and adding the 16' solar radius in
            // EstimateSunrise gives alpha = 50', about 0.833°.
            return HorizonRefraction + dip + ElevationDipFactor * MathHelper.SquareRoot(height);
        }

        internal static double EstimateSunrise(double date, object location)
        {
            double alpha = Refraction(date + 0.25, (Location)location) + SolarRadius;
            return SunriseTime(date, location, alpha);
        }

        internal static double EstimateSunset(double date, object location)
        {
            double alpha = Refraction(date + 0.75, (Location)location) + SolarRadius;
            return SunsetTime(date, location, alpha);
        }

        private static double ObservedLunarAltitude(double moment, Location location)
        {
            // Adds refraction and the same 16' radius, so 0 means the Moon's upper edge appears on
            // the horizon.
            return TopocentricLunarAltitude(moment, location) + Refraction(moment, location) + SolarRadius;
        }

        internal static double Moonset(double moment, object place)
        {
            Location location = (Location)place;
            // Removes the zone offset from the standard moment before any astronomy is done.
            double time = SubtractLocationOffset(moment, location);
            // The Moon is waxing while the phase is under 180°.
            bool waxing = SynodicPhaseAngle(time) < 180d;
            double altitude = ObservedLunarAltitude(time, location);
            double latitude = location.Latitude;
            // Rough time for the altitude to fall to zero. Example: 10° of altitude at latitude
            // 30° gives 10 / 240 ≈ 0.042 day, about one hour.
            double offset = altitude / (4d * (90d - MathHelper.Abs(latitude)));
            double approximation;
            // Waxing and above the horizon: it sets after the estimated delay. Waxing but already
            // below: it looks on the next day. Waning: it centres the search half a day later.
            if (waxing && offset > 0d)
            {
                approximation = time + offset;
            }
            else if (waxing)
            {
                approximation = time + 1d + offset;
            }
            else
            {
                approximation = time - offset + 0.5;
            }
            // Bisects a half-day window around the estimate for the first time the observed lunar
            // altitude falls below 0, stopping when the window is narrower than one minute
            // (0.000694 days).
            double moonset = MathHelper.Min(approximation - 0.25, approximation + 0.25, x => ObservedLunarAltitude(x, location) < 0d, (lower, upper) => upper - lower < 0.0006944444444444445);
            // Only a moonset within a day of the given moment counts; otherwise NaN means there is
            // none in that span.
            if (moonset < time + 1d)
            {
                // Puts the result back into standard time and raises it to moment if it falls
                // earlier.
                return MathHelper.Max(AddLocationOffset(moonset, location), moment);
            }
            return double.NaN;
        }

        private static double NighttimeTemporalHour(double date, object location)
        {
            // The night runs from sunset on date to sunrise on the next day.
            double sunrise = EstimateSunrise(date + 1d, location);
            double sunset = EstimateSunset(date, location);
            if (MathHelper.IsNaNValue(sunrise) || MathHelper.IsNaNValue(sunset))
            {
                return double.NaN;
            }
            // One twelfth of the night, in days; NaN when either event does not occur.
            return 0.08333333333333333 * (sunrise - sunset);
        }

        private static double DaytimeTemporalHour(double date, object location)
        {
            // One twelfth of the span from sunrise to sunset on date.
            double sunrise = EstimateSunrise(date, location);
            double sunset = EstimateSunset(date, location);
            if (MathHelper.IsNaNValue(sunrise) || MathHelper.IsNaNValue(sunset))
            {
                return double.NaN;
            }
            return 0.08333333333333333 * (sunset - sunrise);
        }

        internal static double InterpolatedLunarCorrection(double moment, object location)
        {
            double date = TruncateValue(moment);
            // Clock hour of the moment, from 0 up to 24.
            double hour = 24d * FractionalPart(moment);
            double temporalHour;
            // Hours 6 to 18 inclusive use the day's temporal hour; earlier hours use the night
            // that began the previous evening; later hours use the night beginning that evening.
            if (hour >= 6d && hour <= 18d)
            {
                temporalHour = DaytimeTemporalHour(date, location);
            }
            else if (hour < 6d)
            {
                temporalHour = NighttimeTemporalHour(date - 1d, location);
            }
            else
            {
                temporalHour = NighttimeTemporalHour(date, location);
            }
            if (MathHelper.IsNaNValue(temporalHour))
            {
                return double.NaN;
            }
            if (hour >= 6d && hour <= 18d)
            {
                // Maps the clock hour onto the day. Example: clock hour 12 is six temporal hours
                // after sunrise, the midpoint between sunrise and sunset.
                return EstimateSunrise(date, location) + (hour - 6d) * temporalHour;
            }
            if (hour < 6d)
            {
                // Before 6 a.m. the count runs from the previous sunset, so midnight lands six
                // night hours after it, the middle of the night.
                return EstimateSunset(date - 1d, location) + (hour + 6d) * temporalHour;
            }
            // After 6 p.m. the count starts at that day's sunset; for example, 21:00 lands three
            // night hours after it.
            return EstimateSunset(date, location) + (hour - 18d) * temporalHour;
        }
    }
}

using System.Runtime.CompilerServices;
using MyFamilyTree.Classes;
using Telvozo.MyFamilyTree;

namespace Telvozo.Watchers
{
    /// <summary>
    /// The astronomy the observational calendars ask for (Islamic at Mecca, French Republican at
    /// Paris, Persian at Tehran), handed on to AstronomicalCalendarCalculator and
    /// Ephemeris.Astronomy. A place may come as a Location or as its twin GeoLocation.
    /// </summary>
    internal static class CalendarAstronomy
    {
        /// <summary>An angle from degrees, minutes and seconds.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double AngleFromDegrees(double degrees, double minutes, double seconds) => AstronomicalCalendarCalculator.Angle(degrees, minutes, seconds);

        /// <summary>Universal moment of true (apparent) midnight of the date at the place.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double MidnightAt(double date, object location) => AstronomicalCalendarCalculator.Midnight(date, ToLocation(location));

        /// <summary>Universal moment of true noon of the date at the place.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double MiddayAt(double date, object location) => AstronomicalCalendarCalculator.Midday(date, ToLocation(location));

        /// <summary>Universal time from the place's standard time.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double UniversalFromStandardTime(double standardTime, object location) => AstronomicalCalendarCalculator.UniversalFromStandard(standardTime, ToLocation(location));

        /// <summary>Estimate of the moment before the given one when the sun stood at the longitude.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double PriorSolarLongitudeEstimate(double longitude, double moment) => AstronomicalCalendarCalculator.EstimatePriorSolarLongitude(longitude, moment);

        /// <summary>The sun's longitude at the moment, in degrees.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double SolarLongitudeAt(double moment) => AstronomicalCalendarCalculator.SolarLongitude(moment);

        /// <summary>The day a moment falls on.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double DayOfMoment(double moment) => Ephemeris.Astronomy.TruncateValue(moment);

        /// <summary>The moment before the given one when the moon reached the phase (0 new moon).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double MoonPhaseBefore(double phase, double moment) => Ephemeris.Astronomy.FindMoonPhaseTime(phase, moment);

        /// <summary>The moon's phase angle at the moment, in degrees.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double MoonPhaseAngleAt(double moment) => Ephemeris.Astronomy.SynodicPhaseAngle(moment);

        /// <summary>Sunset of the date at the place (NaN when the sun does not set).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double SunsetAt(double date, object location) => Ephemeris.Astronomy.EstimateSunset(date, ToLocation(location));

        /// <summary>The second time of the crescent-lag test, as its twin UmmAlQuraCalendarCalculator takes it.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double MoonsetAt(double date, object location) => Ephemeris.Astronomy.Moonset(date, ToLocation(location));

        private static Location ToLocation(object location)
        {
            GeoLocation place = location as GeoLocation;
            if (place == null)
            {
                return (Location)location;
            }
            return new Location { Latitude = place.Latitude, Longitude = place.Longitude, Elevation = place.GetElevation(), Timezone = place.GetTimeZone() };
        }
    }
}

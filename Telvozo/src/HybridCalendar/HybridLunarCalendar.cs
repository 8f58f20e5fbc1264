/*
 * Converts lunar calendar dates to and from Julian day numbers in three regimes chosen by
 * thresholds. The most recent dates are computed astronomically from new moons and crescent
 * sightings at the observer's location. A middle range goes through a .NET Calendar held in
 * lunarCalendar, bridged by DateTime to a reference calendar and converter. Anything earlier falls
 * back to the base class. The object-typed static fields are cast where they are used.
 */
using System;
using System.Globalization;
using Telvozo.MyFamilyTree;
using CalendarConversion2;
using Ephemeris;
using Numerics;

namespace HybridCalendar
{
    internal class HybridLunarCalendar : Hijri.Culture.HijriCalendarData
    {
        private static readonly object settings;
        private static readonly object lunarCalendar;
        private static readonly object referenceCalendar;
        private static readonly object referenceConverter;
        private static readonly object observerLocation;

        internal override fw.CalendarSettings GetSettings() => (fw.CalendarSettings)settings;

        internal override double ToJulianDay(CalendarDate date)
        {
            if (date.Year >= 1423d)
            {
                // Counts whole months from the epoch and adds half a month, so the estimate lands
                // mid-month. Year 1423, month 1 gives 17064.5 × 29.530588861 ≈ 503924.7, floored
                // to 503924. That estimate is then snapped back to the month's first day.
                double estimate = GetMinimumYear() + MathHelper.FloorValue(((date.Year - 1) * 12 + date.Month - 0.5) * 29.530588861);
                return FindMonthStart(estimate) + date.Day - 1d;
            }
            if (date.Year >= 1318d)
            {
                System.Globalization.Calendar calendar = (System.Globalization.Calendar)lunarCalendar;
                int monthsInYear = calendar.GetMonthsInYear(date.Year);
                if (date.Month >= 1 && date.Month <= monthsInYear)
                {
                    int daysInMonth = calendar.GetDaysInMonth(date.Year, date.Month);
                    if (date.Day >= 1 && date.Day <= daysInMonth)
                    {
                        // Builds the instant from year, month and day in lunarCalendar's
                        // reckoning, then reads it back as reference-calendar fields before
                        // converting.
                        DateTime dateTime = new DateTime(date.Year, date.Month, date.Day, calendar);
                        System.Globalization.Calendar reference = (System.Globalization.Calendar)referenceCalendar;
                        int day = reference.GetDayOfMonth(dateTime);
                        int month = reference.GetMonth(dateTime);
                        int year = reference.GetYear(dateTime);
                        return ((CalendarConverter)referenceConverter).ToJulianDay(new CalendarDate(year, month, day, default(int?), default(bool?), default(bool?)));
                    }
                }
            }
            return base.ToJulianDay(date);
        }

        internal override CalendarDate FromJulianDay(double julianDay)
        {
            if (julianDay >= 730924d)
            {
                double monthStart = FindMonthStart(julianDay);
                // Rounds the elapsed lunations to absorb drift between the mean month and the true
                // start. For example, lunation 17064 gives year 1423 (17064 / 12 = 1422, plus 1)
                // and month 1 (remainder 0, plus 1).
                double lunation = MathHelper.Round((monthStart - GetMinimumYear()) / 29.530588861);
                int year = (int)(MathHelper.FloorValue(lunation * (1d / 12d)) + 1d);
                int month = (int)(MathHelper.Modulo(lunation, 12d) + 1d);
                // Day is one-based, so the month start itself is day 1.
                int day = (int)(julianDay - monthStart + 1d);
                return new CalendarDate(year, month, day, default(int?), default(bool?), default(bool?));
            }
            if (julianDay >= 693715d)
            {
                CalendarDate reference = ((CalendarConverter)referenceConverter).FromJulianDay(julianDay);
                // This DateTime constructor has no calendar argument, so the fields are read as
                // Gregorian.
                DateTime dateTime = new DateTime(reference.Year, reference.Month, reference.Day);
                System.Globalization.Calendar calendar = (System.Globalization.Calendar)lunarCalendar;
                int day = calendar.GetDayOfMonth(dateTime);
                int month = calendar.GetMonth(dateTime);
                return new CalendarDate(calendar.GetYear(dateTime), month, day, default(int?), default(bool?), default(bool?));
            }
            return base.FromJulianDay(julianDay);
        }

        private double FindMonthStart(double date)
        {
            double newMoon = Astronomy.TruncateValue(Astronomy.FindMoonPhaseTime(0d, date));
            double start = newMoon;
            // Within three days of the new moon with no crescent yet, the date still belongs to
            // the previous month, so the search restarts 30 days earlier.
            if (date - newMoon <= 3d && !IsCrescentVisible(date))
            {
                start = newMoon - 30d;
            }
            // Passes the candidate start and the visibility test to MathHelper.Min, whose result
            // becomes the month start.
            return MathHelper.Min(start, new Func<double, bool>(IsCrescentVisible));
        }

        private bool IsCrescentVisible(double date)
        {
            // Checks the evening before date, after the location offset is applied to its sunset.
            double phaseAngle = Astronomy.SynodicPhaseAngle(Astronomy.SubtractLocationOffset(Astronomy.EstimateSunset(date - 1d, observerLocation), observerLocation));
            // Requires a phase angle strictly between 0 and 90; a NaN angle also fails here
            // because both comparisons are false.
            if (!(phaseAngle > 0d) || !(phaseAngle < 90d))
            {
                return false;
            }
            // A NaN lag, meaning no sunset, compares false and counts as not visible.
            return GetLagAfterSunset(date - 1d, observerLocation) > 0d;
        }

        private static double GetLagAfterSunset(double date, object location)
        {
            double sunset = Astronomy.EstimateSunset(date, location);
            double moonset = Astronomy.Moonset(date, location);
            if (MathHelper.IsNaNValue(sunset))
            {
                return double.NaN;
            }
            if (MathHelper.IsNaNValue(moonset))
            {
                // A missing moonset counts as a positive lag, so the crescent check passes.
                return 1d;
            }
            // Positive only when the moon sets after the sun.
            return moonset - sunset;
        }

        /// <summary>
        /// Returns 30 for every year.
        /// </summary>
        internal override int GetLeapMonthOffset(int year) => 30;
    }
}

/*
 * Extension methods on DateTime that snap a date to the first or last day of its month or week,
 * and round its year down to a decade or century. The nullable overloads return 0 for a null date
 * instead of throwing. The month methods build a new date with no time of day, while the week
 * methods shift by whole days and keep the time. Weeks run Sunday to Saturday, because DayOfWeek
 * numbers Sunday as 0.
 */
using System;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    public static class DateTimeExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ToFirstDayOfMonth(this DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ToLastDayOfMonth(this DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, DaysInMonth(dt.Year, dt.Month));
        }

        /// <summary>
        /// Subtracts the day-of-week number: a Wednesday (3) moves back 3 days to Sunday, and a
        /// Sunday stays as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ToFirstDayOfWeek(this DateTime dt)
        {
            return dt.AddDays(-(int)dt.DayOfWeek);
        }

        /// <summary>
        /// Moves forward to Saturday: a Wednesday (3) moves ahead 6 − 3 = 3 days.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ToLastDayOfWeek(this DateTime dt)
        {
            return dt.AddDays(6 - (int)dt.DayOfWeek);
        }

        /// <summary>
        /// Year 1987 gives 1980. DateTime years are 1 to 9999, so truncation here behaves the same
        /// as floor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Decade(this DateTime? date)
        {
            return date is null ? 0 : (int)(Math.Truncate(date.Value.Year / 10.0) * 10.0);
        }

        /// <summary>
        /// Year 1987 gives 1900, not the ordinal nineteenth or twentieth century.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Century(this DateTime? date)
        {
            return date is null ? 0 : (int)(Math.Truncate(date.Value.Year / 100.0) * 100.0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Decade(this DateTime date)
        {
            return (int)(Truncate(date.Year / 10.0) * 10.0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Century(this DateTime date)
        {
            return (int)(Truncate(date.Year / 100.0) * 100.0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DaysInMonth(int year, int month)
        {
            return DateTime.DaysInMonth(year, month);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Truncate(double value)
        {
            return Math.Truncate(value);
        }
    }
}

/*
 * Converts time-of-day text into DateTime values on CustomDate and CustomTime objects. Single
 * times go through ParseGaTime, which takes hours, minutes and optional fractional seconds. Ranges
 * and min/max bounds are split on '|' or '/', and each part is read by ParseShortTime, which takes
 * only hours and minutes. Both parsers return a zero TimeSpan for malformed or out-of-range text,
 * so bad input becomes midnight instead of an error, while empty input leaves the target
 * unchanged.
 */
using System;
using System.Globalization;

namespace Telvozo.MyFamilyTree
{
    class GedcomTimeHelper
    {
        internal static void ParseTime(CustomDate cua, string parseme)
        {
            if (string.IsNullOrEmpty(parseme))
            {
                return;
            }

            TimeSpan time = ParseGaTime(parseme);

            // The TimeSpan's ticks become a DateTime on 1 January of year 1, so only its
            // time-of-day part carries meaning.
            cua.StartTime = new DateTime(time.Ticks);
        }
        internal static void ParseTimeRange(CustomDate cua, string parseme)
        {
            if (string.IsNullOrEmpty(parseme)) return;

            // Either '|' or '/' separates start from end, and any parts past the second are
            // ignored: "9:00/17:30" gives 09:00 and 17:30.
            string[] segments = parseme.Split(("|/").ToCharArray());
            
            TimeSpan time1 = ParseShortTime(segments[0]);

            cua.StartTime = new DateTime(time1.Ticks);

            // With only one part, EndTime keeps whatever value it already had.
            if (segments.Length > 1)
            {
                TimeSpan time2 = ParseShortTime(segments[1]);
                cua.EndTime = new DateTime(time2.Ticks);
            }
        }

        /// <summary>
        /// The earliest time of a range written as ParseTimeRange reads it: its first part.
        /// </summary>
        internal static void FromGedcomMinTime(CustomTime minTime, object value)
        {
            if (string.IsNullOrEmpty((string)value)) return;
            string[] segments = ((string)value).Split(("|/").ToCharArray());
            minTime.Time = new DateTime(ParseShortTime(segments[0]).Ticks);
        }

        /// <summary>
        /// The latest time of such a range: its second part, or its only part.
        /// </summary>
        internal static void FromGedcomMaxTime(CustomTime maxTime, object value)
        {
            if (string.IsNullOrEmpty((string)value)) return;
            string[] segments = ((string)value).Split(("|/").ToCharArray());
            maxTime.Time = new DateTime(ParseShortTime(segments[segments.Length > 1 ? 1 : 0]).Ticks);
        }

        static int ParseInt(object obj)
        {
            if (string.IsNullOrWhiteSpace((string)obj)) return 0;
            int result = 0;
            // NumberStyles.None accepts digits only, so a sign, spaces or letters make this return
            // 0, just as blank text does.
            if (!int.TryParse((string)obj, NumberStyles.None, CultureInfo.InvariantCulture, out result)) return 0;
            return result;
        }
        static double ParseDouble(object obj)
        {
            if (string.IsNullOrWhiteSpace((string)obj)) return 0;
            double result = 0;
            // AllowDecimalPoint accepts "30.5" but not a sign or an exponent; any failure yields
            // 0.
            if (!double.TryParse((string)obj, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out result)) return 0;
            return result;
        }

        static TimeSpan ParseGaTime(string adversus)
        {
            string[] segments = adversus.Split(':');
            // "14:05" and "14:05:30.5" pass, while "14" alone or four parts give zero.
            if (segments.Length < 2 || segments.Length > 3) return new TimeSpan();
            
            int hour = 0;
            int minute = 0;
            double dseconds = 0;
            hour = ParseInt(segments[0]);
            minute = ParseInt(segments[1]);

            if (segments.Length == 3)
            {
                dseconds = ParseDouble(segments[2]);
            }

            if (hour < 0 || hour > 23) return new TimeSpan();
            if (minute < 0 || minute > 59) return new TimeSpan();
            if (dseconds < 0 || dseconds > 59.99) return new TimeSpan();

            int seconds = (int)Math.Truncate(dseconds);
            // "30.5" gives 30 seconds and 500 milliseconds; any finer fraction is truncated to
            // whole milliseconds.
            int milliseconds = (int)((dseconds - seconds) * 1000);

            return new TimeSpan(0, hour, minute, seconds, milliseconds);
        }

        static TimeSpan ParseShortTime(string text)
        {
            if (text == null) return new TimeSpan();

            string[] segments = text.Split(':');
            // Only "H:M" is accepted, so "9:30" gives 09:30 but "9:30:15" gives zero.
            if (segments.Length != 2) return new TimeSpan();

            int hour = ParseInt(segments[0]);
            int minute = ParseInt(segments[1]);

            if (hour < 0 || hour > 23) return new TimeSpan();
            if (minute < 0 || minute > 59) return new TimeSpan();

            return new TimeSpan(hour, minute, 0);
        }
    }
}

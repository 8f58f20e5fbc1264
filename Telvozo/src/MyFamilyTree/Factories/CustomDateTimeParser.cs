using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;

namespace MyFamilyTree.Factories
{
    internal partial class CustomDateTimeParser
    {
        /// <summary>
        /// Leaves the target unchanged when the string is null or empty; otherwise it stores the
        /// parsed time of day as a DateTime built from the TimeSpan's ticks, so it falls on the
        /// first day of year 1, for example "14:30:15.5" becomes 14:30:15.500.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyStartTime(object target, object value)
        {
            if (string.IsNullOrEmpty((string)value))
            {
                return;
            }
            TimeSpan time = ParseTimeWithSeconds((string)value);
            ((CustomDate)target).StartTime = new DateTime?(new DateTime(time.Ticks));
        }

        /// <summary>
        /// Sets StartTime from the first part and, when there is a second part, EndTime from it;
        /// any parts after the second are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyTimeRange(object target, object value)
        {
            if (string.IsNullOrEmpty((string)value))
            {
                return;
            }
            CustomDate date = (CustomDate)target;
            // Either separator is accepted, so "09:00/17:30" and "09:00|17:30" both give 09:00 to
            // 17:30, while "09:00" alone sets only StartTime and leaves EndTime as it was.
            string[] parts = ((string)value).Split(new char[] { '|', '/' });
            TimeSpan start = ParseHourMinute(parts[0]);
            date.StartTime = new DateTime?(new DateTime(start.Ticks));
            if (parts.Length <= 1)
            {
                return;
            }
            TimeSpan end = ParseHourMinute(parts[1]);
            date.EndTime = new DateTime?(new DateTime(end.Ticks));
        }

        /// <summary>
        /// Because NumberStyles.None allows digits only, a sign, surrounding spaces or an
        /// out-of-range value all fail and give 0, just like null or blank text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int ParseInt(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return 0;
            }
            int value;
            if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value))
            {
                return 0;
            }
            return value;
        }

        /// <summary>
        /// Only digits and a decimal point are allowed, and the invariant culture makes '.' the
        /// separator, so "15,5" fails and gives 0.0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double ParseDouble(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return 0.0;
            }
            double value;
            if (!double.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value))
            {
                return 0.0;
            }
            return value;
        }

        /// <summary>
        /// Accepts "H:M" or "H:M:S" with fractional seconds; any malformed or out-of-range part
        /// gives a zero TimeSpan, which cannot be told apart from a real midnight.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static TimeSpan ParseTimeWithSeconds(string text)
        {
            string[] parts = text.Split(new char[] { ':' });
            int count = parts.Length;
            if (count < 2 || count > 3)
            {
                return new TimeSpan(0, 0, 0);
            }
            int hours = ParseInt(parts[0]);
            int minutes = ParseInt(parts[1]);
            double seconds = 0.0;
            if (count == 3)
            {
                seconds = ParseDouble(parts[2]);
            }
            if (hours < 0 || hours > 23)
            {
                return new TimeSpan(0, 0, 0);
            }
            if (minutes < 0 || minutes > 59)
            {
                return new TimeSpan(0, 0, 0);
            }
            // Seconds must lie between 0 and 59.99, so "59.995" is rejected and returns zero.
            if (!(seconds >= 0.0) || !(seconds <= 59.99))
            {
                return new TimeSpan(0, 0, 0);
            }
            int wholeSeconds = (int)Math.Truncate(seconds);
            // The fraction is truncated, not rounded, to whole milliseconds, so 15.5 seconds gives
            // 15 seconds and 500 milliseconds.
            int milliseconds = (int)((seconds - wholeSeconds) * 1000.0);
            return new TimeSpan(0, hours, minutes, wholeSeconds, milliseconds);
        }

        /// <summary>
        /// Requires exactly two parts, so "10:15:30" returns zero instead of 10:15, and seconds are
        /// always zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static TimeSpan ParseHourMinute(string text)
        {
            if (text == null)
            {
                return new TimeSpan(0, 0, 0);
            }
            string[] parts = text.Split(new char[] { ':' });
            if (parts.Length != 2)
            {
                return new TimeSpan(0, 0, 0);
            }
            int hours = ParseInt(parts[0]);
            int minutes = ParseInt(parts[1]);
            if (hours < 0 || hours > 23)
            {
                return new TimeSpan(0, 0, 0);
            }
            if (minutes < 0 || minutes > 59)
            {
                return new TimeSpan(0, 0, 0);
            }
            return new TimeSpan(hours, minutes, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomDateTimeParser()
        {
            ContextPublisherStub.VerifyFailureUtils();
            QuerySupportedExporter(this);
        }

        internal static void QuerySupportedExporter(object instance)
        {
        }
    }
}

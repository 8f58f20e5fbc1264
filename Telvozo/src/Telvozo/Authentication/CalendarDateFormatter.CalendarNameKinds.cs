namespace Telvozo.Authentication
{
    internal static partial class CalendarDateFormatter
    {
        /// <summary>
        /// Which names a calendar gives: romanized or native, each plain or alternative. The
        /// era text's short, powers and long names are the native, the romanized alternative
        /// and the native alternative ones.
        /// </summary>
        internal enum ListOrderDispatcher
        {
            Romanized = 0,
            Native = 1,
            AltRomanized = 2,
            AltNative = 3,
            ShortNames = Native,
            Powers = AltRomanized,
            LongNames = AltNative
        }
    }
}

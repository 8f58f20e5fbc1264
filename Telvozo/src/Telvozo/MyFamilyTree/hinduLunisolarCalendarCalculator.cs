/*
 * Converts between day numbers and dates of a lunisolar calendar, using the sun's longitude, lunar
 * days and new moons from HinduAstronomicalCalculator. GetDateFromJulianDayNumber reads a date
 * directly from sunrise and new-moon positions. GetJulianDayNumberFrom estimates a day from the
 * year and month, then corrects it until the sunrise lunar day matches. Year starts, month
 * ordinals and expunged months are found by converting dates back and forth through these two
 * methods, in some cases stepping 28 days at a time. Static calendar and localization tables are
 * returned through overriding properties.
 */
using System;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    class HinduLunisolarCalendarCalculator : CalendarBase
    {
        /// <summary>
        /// Shared parameters: 12 named months, 13 months in a leap year, and a 7-day week starting
        /// at index 0. Epoch is the base of the mean-date estimate in GetJulianDayNumberFrom.
        /// </summary>
        static readonly CalendarData calendarData = new CalendarData()
        {
            Abbreviation = "Hin",
            Epoch = -1132959,
            FirstMonthOfYear = 1,
            FirstDayOfWeek = 0,
            DaysInCalendarWeek = 7,
            MonthsInCalendarYear = 12,
            MonthsInCalendarLeapYear = 13,
            NamedMonthsInYear = 12
        };

        static readonly CalendarLocalizationData localizationData = CreateLocalizationData();

        static readonly CalendarLocalizationData traditionalLocalizationData = CreateTraditionalLocalizationData();

        static CalendarLocalizationData CreateLocalizationData()
        {
            var data = new CalendarLocalizationData();
            data.EraNames = new[] {Res.CE_Title, Res.BCE_Title};
            data.ShortDayOfWeekNames = new[] { Res.SaturdayName, Res.SundayName, Res.MondayName, Res.TuesdayName, Res.WednesdayName, Res.ThursdayName, Res.FridayName };
            data.DayOfWeekNames = new[] { Res.SaturdayName, Res.SundayName, Res.MondayName, Res.TuesdayName, Res.WednesdayName, Res.ThursdayName, Res.FridayName };
            // Index 0 is empty so that month numbers 1 to 12 index the array directly, from
            // Kartika to Ashwin.
            data.MMMMonthNames = new[] { "", Res.KartikaHinduMonthName, Res.AgrahayanaHinduMonthName, Res.PaushaHinduMonthName, Res.MaghaHinduMonthName, Res.PhalgunaHinduMonthName, Res.ChaitraHinduMonthName, Res.VaishakhaHinduMonthName, Res.JyshtaHinduMonthName, Res.AshadhaHinduMonthName, Res.SravanaHinduMonthName, Res.BhadraHinduMonthName, Res.AshwinHinduMonthName };
            data.MMMMMonthNames = new[] { "", Res.KartikaHinduMonthName, Res.AgrahayanaHinduMonthName, Res.PaushaHinduMonthName, Res.MaghaHinduMonthName, Res.PhalgunaHinduMonthName, Res.ChaitraHinduMonthName, Res.VaishakhaHinduMonthName, Res.JyshtaHinduMonthName, Res.AshadhaHinduMonthName, Res.SravanaHinduMonthName, Res.BhadraHinduMonthName, Res.AshwinHinduMonthName };
            return data;
        }

        static CalendarLocalizationData CreateTraditionalLocalizationData()
        {
            var data = new CalendarLocalizationData();
            data.EraNames = new[] {Res.CE_Title, Res.BCE_Title};
            // Same layout as the default tables, with traditional weekday names.
            data.ShortDayOfWeekNames = new[] { Res.AdityavarName, Res.SomavarName, Res.MangalvarName, Res.BudhavarName, Res.GuruvarName, Res.ShukravarName, Res.ShanivarName };
            data.DayOfWeekNames = new[] { Res.AdityavarName, Res.SomavarName, Res.MangalvarName, Res.BudhavarName, Res.GuruvarName, Res.ShukravarName, Res.ShanivarName };
            data.MMMMonthNames = new[] { "", Res.KartikaHinduMonthName, Res.AgrahayanaHinduMonthName, Res.PaushaHinduMonthName, Res.MaghaHinduMonthName, Res.PhalgunaHinduMonthName, Res.ChaitraHinduMonthName, Res.VaishakhaHinduMonthName, Res.JyshtaHinduMonthName, Res.AshadhMonthName, Res.SravanaHinduMonthName, Res.BhadraHinduMonthName, Res.AshwinHinduMonthName };
            data.MMMMMonthNames = new[] { "", Res.KartikaHinduMonthName, Res.AgrahayanaHinduMonthName, Res.PaushaHinduMonthName, Res.MaghaHinduMonthName, Res.PhalgunaHinduMonthName, Res.ChaitraHinduMonthName, Res.VaishakhaHinduMonthName, Res.JyshtaHinduMonthName, Res.AshadhMonthName, Res.SravanaHinduMonthName, Res.BhadraHinduMonthName, Res.AshwinHinduMonthName };
            return data;
        }

        internal override CalendarData Data { get { return calendarData; } }

        internal override CalendarLocalizationData LocalizationData { get { return localizationData; } }

        /// <summary>
        /// Gives callers the traditional table as an alternative to LocalizationData.
        /// </summary>
        internal override CalendarLocalizationData AlternateLocalizationData { get { return traditionalLocalizationData; } }

        /// <summary>
        /// The parameterless constructor
        /// </summary>
        public HinduLunisolarCalendarCalculator()
        {
        }

        /// <summary>
        /// Returns <c>true</c>
        /// </summary>
        internal override bool UsesLunisolarCalendar() { return true; }

        internal override bool SupportsLeapMonths() { return true; }

        /// <summary>
        /// Formats the day of <paramref name="date"/> in <paramref name="language"/>, marking a leap day.
        /// </summary>
        /// <param name="date"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        internal override string GetDayOfMonthString(Date date,
            string language)
        {
            // A leap day is a lunar day that repeats at two consecutive sunrises, as
            // GetDateFromJulianDayNumber sets it.
            string baseString = base.GetDayOfMonthString(date, language);
            if (date.IsLeapDay)
                return string.Format("{0} (leap)",
                    baseString);
            else
                return baseString;
        }

        internal override string GetMonthOfYearString(Date date, string language,
            DateFormatter.TextOption monthFormat)
        {
            string baseString = base.GetMonthOfYearString(date, language, monthFormat);
            if (date.IsLeapMonth)
                return string.Format("{0} (leap)",
                    baseString);
            else
                return baseString;
        }

        /// <summary>
        /// The year is truncated to int, and it counts as leap only when the base month count is
        /// 13.
        /// </summary>
        internal override bool IsLeapYear(double year)
        {
            return GetMonthsInYear((int)year) == 13;
        }

        /// <summary>
        /// Returns the ephemeris day of <paramref name="date"/>.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        internal override double GetJulianDayNumberFrom(Date date)
        {
            // Mean estimate: Epoch plus the year-length constant times the year offset by 3044,
            // plus (month - 1) / 12 of a year. For example, month 4 adds a quarter year.
            double meanDate = Epoch + 365.2587564814815 * (date.Year + 3044d + (date.Month - 1d) / 12d);
            // Shifts the mean date by the gap between the sun's actual longitude fraction and the
            // month's target fraction, with ExtraModulo bounded by -0.5 and 0.5, then floors the
            // result to a whole day.
            double start = Math.Floor(meanDate - 365.2587564814815 * MathExtensions.ExtraModulo(
                HinduAstronomicalCalculator.GetSolarLongitude(meanDate) / 360d - (date.Month - 1d) / 12d, -0.5, 0.5));
            // The date 15 days earlier shows whether start already lies in a different or leap
            // month, which decides how lunar days near a new moon are treated.
            Date previous = GetDateFromJulianDayNumber(start - 15);
            double lunarDay = HinduAstronomicalCalculator.GetLunarDay(start + 0.25);
            double estimate = start + date.Day;
            // When the lunar day at start is between 3 and 27, start + Day - lunarDay lands near
            // the intended day. Otherwise the new moon is close, and the bounds -15..15 or 15..45
            // choose whether it counts as this month's new moon or the previous one's.
            if (lunarDay > 3 && lunarDay < 27)
                estimate -= lunarDay;
            else if (previous.Month != date.Month || (previous.IsLeapMonth && !date.IsLeapMonth))
                estimate -= MathExtensions.ExtraModulo(lunarDay, -15d, 15d);
            else
                estimate -= MathExtensions.ExtraModulo(lunarDay, 15d, 45d);

            // Steps back by the remaining lunar-day error and one more day, then uses the
            // predicate to find a day whose sunrise lunar day is Day or the next one. For Day 30
            // that next one is Modulo_Ruby(31, 30) = 1. Accepting the next day copes with a lunar
            // day that no sunrise falls in.
            double result = MathExtensions.Min(
                estimate - MathExtensions.ExtraModulo(HinduAstronomicalCalculator.GetLunarDay(estimate + 0.25) - date.Day, -15d, 15d) - 1,
                day => new[] { date.Day, MathExtensions.Modulo_Ruby(date.Day + 1, 30) }
                    .Contains(HinduAstronomicalCalculator.GetLunarDay(HinduAstronomicalCalculator.GetSunrise(day))));
            // A leap day is the second sunrise with the same lunar day, so it comes one day after
            // the day found.
            if (date.IsLeapDay)
                return result + 1;
            return result;
        }

        /// <summary>
        /// Returns the date of the ephemeris day <paramref name="ephemeris"/>.
        /// </summary>
        /// <param name="ephemeris"></param>
        /// <returns></returns>
        internal override Date GetDateFromJulianDayNumber(double ephemeris)
        {
            // The day of the month is the lunar day in effect at sunrise, and it is a leap day
            // when yesterday's sunrise had the same lunar day.
            double sunrise = HinduAstronomicalCalculator.GetSunrise(ephemeris);
            double day = HinduAstronomicalCalculator.GetLunarDay(sunrise);
            bool isLeapDay = day == HinduAstronomicalCalculator.GetLunarDay(HinduAstronomicalCalculator.GetSunrise(ephemeris - 1));
            double lastNewMoon = HinduAstronomicalCalculator.GetNewMoonBefore(sunrise);
            // A lunation is shorter than 35 days, so the new moon before lastNewMoon + 35 is the
            // next one after the current month began.
            double nextNewMoon = HinduAstronomicalCalculator.GetNewMoonBefore(Math.Floor(lastNewMoon) + 35);
            double solarMonth = HinduAstronomicalCalculator.GetZodiac(lastNewMoon);
            // If the sun's sign is the same at both new moons, no sign change fell inside this
            // lunation, and the month is a leap month.
            bool isLeapMonth = solarMonth == HinduAstronomicalCalculator.GetZodiac(nextNewMoon);
            double month = MathExtensions.Modulo_Ruby(solarMonth + 1, 12);
            // For month numbers up to 2, the solar year is taken 180 days later, so those months
            // count in the following year. The year is then offset by 3044.
            return new Date(HinduAstronomicalCalculator.GetSolarYear((month <= 2) ? (ephemeris + 180) : ephemeris) - 3044, month, day,
                null, isLeapMonth, isLeapDay);
        }

        /// <summary>
        /// Converts day 15 of the month to a day number and back. If the month number changes, no
        /// lunation carries that month, and it counts as expunged.
        /// </summary>
        bool IsMonthExpunged(double year, double month)
        {
            return month != GetDateFromJulianDayNumber(GetJulianDayNumberFrom(
                new Date(year, month, 15, null, null, null))).Month;
        }

        /// <summary>
        /// Returns the ephemeris day of <paramref name="date"/> given with months that end at full moon.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        double EphemerisFromFullMoonDate(Date date)
        {
            // With months ending at full moon, days after 15 of a regular month lie in the
            // previous new-moon month. That month is one back, or two back when the one just
            // before is expunged. Leap months and days 1 to 15 keep their number.
            double month;
            if (date.IsLeapMonth || date.Day <= 15)
                month = date.Month;
            else if (IsMonthExpunged(date.Year, MathExtensions.Modulo_Ruby(date.Month - 1, 12)))
                month = MathExtensions.Modulo_Ruby(date.Month - 2, 12);
            else
                month = MathExtensions.Modulo_Ruby(date.Month - 1, 12);
            return GetJulianDayNumberFrom(new Date(date.Year, month, date.Day, date.Era, date.IsLeapMonth, date.IsLeapDay));
        }

        /// <summary>
        /// Returns the date of <paramref name="ephemeris"/> with months that end at full moon.
        /// </summary>
        /// <param name="ephemeris"></param>
        /// <returns></returns>
        Date FullMoonDateFromEphemeris(double ephemeris)
        {
            Date date = GetDateFromJulianDayNumber(ephemeris);
            // This is the inverse shift: from day 16 on, the month is the one found 20 days later,
            // which lies past the next new moon.
            double month = date.Day >= 16 ? GetDateFromJulianDayNumber(ephemeris + 20).Month : date.Month;
            return new Date(date.Year, month, date.Day, date.Era, date.IsLeapMonth, date.IsLeapDay);
        }

        /// <summary>
        /// Returns the ephemeris day of the first day of year <paramref name="year"/>.
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        internal override double GetJulianDayNumberFrom(double year)
        {
            // Checks day 2 of a leap month 1. If it converts back to month 1, the year opens with
            // that leap month, so its day 1 is the year start. Otherwise regular month 1 starts
            // the year.
            bool firstMonthIsLeap = 1 == GetDateFromJulianDayNumber(GetJulianDayNumberFrom(new Date(year, 1, 2, null, true, false))).Month;
            return GetJulianDayNumberFrom(
                new Date(year, 1, 1, null, firstMonthIsLeap, null));
        }

        /// <summary>
        /// Returns a date in the <paramref name="monthOrdinal"/>th month, leap months included,
        /// of year <paramref name="year"/>.
        /// </summary>
        /// <param name="year"></param>
        /// <param name="monthOrdinal"></param>
        /// <returns></returns>
        internal override Date NewDate(int year, int monthOrdinal)
        {
            // Steps from the year start in 28-day jumps, shorter than any lunation, so no month is
            // skipped. Each change of month number or leap flag counts one month, and the sample
            // that reaches monthOrdinal is returned. With monthOrdinal 1, the first sample counts
            // because month starts at 0.
            int count = 0;
            double d = GetJulianDayNumberFrom(year);
            Date m = GetDateFromJulianDayNumber(d);
            bool isLeapMonth = false;
            int month = 0;
            while (count < monthOrdinal)
            {
                m = GetDateFromJulianDayNumber(d);
                d += 28;
                if (m.Month != month || m.IsLeapMonth != isLeapMonth)
                {
                    month = (int)m.Month;
                    isLeapMonth = m.IsLeapMonth;
                    count++;
                }
            }
            return m;
        }

        /// <summary>
        /// Determines the 1-based number of the month of <paramref name="m"/> within its year, leap months included.
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        internal override int GetMonthFromDate(Date m)
        {
            // Counts months the same way until the step passes the target, so num includes every
            // month change seen at or before the target.
            int num = 0;
            double d = GetJulianDayNumberFrom(m.Year);
            double target = GetJulianDayNumberFrom(m);
            bool isLeapMonth = false;
            int month = 0;
            while (d <= target)
            {
                Date current = GetDateFromJulianDayNumber(d);
                d += 28;
                if (current.Month != month || current.IsLeapMonth != isLeapMonth)
                {
                    month = (int)current.Month;
                    isLeapMonth = current.IsLeapMonth;
                    num++;
                }
            }
            Date last = GetDateFromJulianDayNumber(target);
            // The last 28-day sample may fall before a month change that the target lies after.
            // For example, the target is 10 days into a month that no sample reached, so that
            // month is added here.
            if (last.Month != month || last.IsLeapMonth != isLeapMonth)
                num++;
            return num;
        }

        /// <summary>
        /// Returns the month of <paramref name="day"/> as a sortable number; a leap month comes
        /// half a month before the regular month of the same name.
        /// </summary>
        /// <param name="day"></param>
        /// <returns></returns>
        internal override double MonthToDouble(Date day)
        {
            // Example: leap month 5 gives 4.5, which sorts between months 4 and 5, matching a leap
            // month that comes before the regular month of the same name.
            if (!day.IsLeapMonth)
                return day.Month;
            else
                return day.Month - 0.5;
        }

        /// <summary>
        /// Returns the ephemeris day of the first day of year <paramref name="year"/>.
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        internal override double GetFirstDayOfYear(double reference, double year)
        {
            // reference is not used, and the result depends only on year.
            return GetJulianDayNumberFrom(year);
        }
    }
}

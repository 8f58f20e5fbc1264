/*
 * Converts between Tibetan lunisolar dates (year, month and day, with leap-month and leap-day
 * flags) and Julian day numbers, and supplies the calendar's settings and names. The forward
 * conversion turns a date into a running count of months and days, then adds two periodic
 * corrections read from the symmetric tables behind LongMonth and LongDay. The reverse conversion
 * has no closed form: it searches for the year, month and day by calling the forward conversion
 * repeatedly, then wraps overflowing days and months. NewDate and GetMonthFromDate step forward
 * from the start of a year and count the distinct months they land in.
 */
using System;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    /// <summary>Class to calculate the Tibetan lunisolar calendar dates.</summary>
    class TibetanLunisolarCalendarCalculator : CalendarBase
    {
        #region Save calendar settings

        /// <summary>
        /// Built once by the static constructor and shared by every instance through GetData.
        /// </summary>
        private static readonly CalendarData Data;

        /// <summary>
        /// Returned by both localization getters, so the alternate localization is the same object
        /// as the standard one.
        /// </summary>
        private static readonly CalendarLocalizationData StandardLocalization;

        /// <summary>
        /// LongMonth only indexes this at integer cycles 0 to 3; every other cycle is derived by
        /// mirroring, negation or interpolation.
        /// </summary>
        private readonly double[] LongMonthEntries;

        /// <summary>
        /// LongDay only indexes this at integer cycles 0 to 7.
        /// </summary>
        private readonly double[] LongDayEntries;

        #endregion Save calendar settings

        internal override CalendarData GetData()
        {
            return Data;
        }

        internal override CalendarLocalizationData GetLocalizationData() { return StandardLocalization; }
        internal override CalendarLocalizationData GetAlternateLocalizationData() { return StandardLocalization; }

        internal override bool UsesLocalization() { return true; }

        internal override bool UsesSexagesimalNames() { return true; }

        internal override string GetDayOfMonthString(Date instant, string standardLabel)
        {
            string label = base.GetDayOfMonthString(instant, standardLabel);
            // A leap day keeps the base label and gets a fixed prefix in front of it.
            return instant.IsLeapDay ? string.Format("पूरक दिन {0}", label) :
                label;
        }
        internal override string GetMonthOfYearString(Date instant, string standardLabel, DateFormatter.TextOption form)
        {
            string label = base.GetMonthOfYearString(instant, standardLabel, form);
            // A leap month keeps the base label and gets a fixed prefix in front of it.
            return instant.IsLeapMonth ? string.Format("लौंद {0}", label) :
                label;
        }

        /// <summary>
        /// The month is truncated to an int first, so 14.7 gives 14, whose zero-based value 13
        /// returns true, while 13 gives 12 and returns false.
        /// </summary>
        internal bool IsPriorYear(double month) { return ImLimbuZeroBasedMonthNumber((int)month) == 13; }

        /// <summary>The month counted from zero.</summary>
        private static int ImLimbuZeroBasedMonthNumber(int month) { return month - 1; }

        #region Algorithms

        // Algorithms from Dershowitz & Reingold

        private double LongMonth(double cycle)
        {
            // The table covers a quarter of a wave with period 12. Above 6 the value is negated (8
            // gives -LongMonth(2)); from 3 to 6 it is mirrored (4 gives LongMonth(2)).
            if (cycle > 6) return -LongMonth(cycle - 6);
            if (cycle > 3) return LongMonth(6 - cycle);
            if (MathExtensions.IsInteger(cycle)) return LongMonthEntries[(int)cycle];
            // For a fractional cycle such as 1.25, the result blends LongMonth(2) and
            // LongMonth(1), each weighted by the Modulo of cycle or of -cycle.
            return MathExtensions.Modulo(cycle, 1) * LongMonth(Math.Ceiling(cycle)) +
                   MathExtensions.Modulo(-cycle, 1) * LongMonth(Math.Floor(cycle)); // perform interpolation
        }

        private double LongDay(double cycle)
        {
            // Same scheme as LongMonth with period 28: 20 gives -LongDay(6), and 10 gives
            // LongDay(4).
            if (cycle > 14) return -LongDay(cycle - 14);
            if (cycle > 7) return LongDay(14 - cycle);
            if (MathExtensions.IsInteger(cycle)) return LongDayEntries[(int)cycle];
            return MathExtensions.Modulo(cycle, 1) * LongDay(Math.Ceiling(cycle)) +
                   MathExtensions.Modulo(-cycle, 1) * LongDay(Math.Floor(cycle)); // perform interpolation
        }

        internal override double GetJulianDayNumberFrom(Date instant)
        {
            // A leap month subtracts one inside the floor, so it lands exactly one month count
            // before the regular month with the same number.
            double months = Math.Floor(12.36923076923077 * (instant.Year - 1) + 1.0307692307692307 * instant.Month +
                                       (instant.IsLeapMonth ? -1 : 0) + 0.9846153846153847);

            // key counts each month as 30 units plus the day. A leap day drops the -1 offset, so
            // it falls exactly one day after the plain day with the same number.
            double key = 30 * months + instant.Day,
                days = key * 0.9843528995756718 - 30 + (instant.IsLeapDay ? 0 : -1) + 0.6627475247524752,
                monthAnomaly = MathExtensions.Modulo(key * 0.00269485903814262 + 0.4388474295190713, 1),
                dayAnomaly = MathExtensions.Modulo(key * 0.035723733938019656 + 0.18763227513227512, 1);

            // Each anomaly is scaled by its table's full period, 12 or 28, before the lookup.
            double monthEquation = -LongMonth(12 * monthAnomaly),
                dayEquation = LongDay(28 * dayAnomaly);

            // The sum is fractional until this floor turns it into a whole day number.
            return Math.Floor(Epoch + days + monthEquation + dayEquation);
        }

        internal override Date GetDateFromJulianDayNumber(double absolute)
        {
            double date = absolute, year0 = 0, month0 = 0;

            // These closures capture year0 and month0 as variables, not as values. That is why
            // before2 and before3 only work after the assignments below, and the three searches
            // must run in this order.
            Func<double, bool> before1 = y => date >= GetJulianDayNumberFrom(new Date(y, 1, 1, null, null, null)),
                               before2 = m => date >= GetJulianDayNumberFrom(new Date(year0, m, 1, null, null, null)),
                               before3 = d => date >= GetJulianDayNumberFrom(new Date(year0, month0, d, null, null, null));

            double divisor = 365.27064519638776; // mean year

            // The search starts from the number of mean years elapsed since Epoch, and before1
            // checks that a candidate year begins on or before the target.
            year0 = MathExtensions.Max(Math.Ceiling((date - Epoch) / divisor), before1);
            month0 = MathExtensions.Max(1, before2);
            // The day search starts from the offset into the found month, less 2.
            double day0 = MathExtensions.Max(date - GetJulianDayNumberFrom(new Date(year0, month0, 1, null, null, null)) - 2, before3);

            // If the day search runs past 30, the wrapped date is given the leap flag.
            bool leap1 = day0 > 30;
            // A result above day0 can only mean day0 was not positive and wrapped. In that case
            // the month steps back by one, and the year does too when month0 is 1.
            double day = MathExtensions.Modulo_Ruby(day0, 30);

            // Stepping forward from month 12 gives 13, which wraps to 1, and the year then
            // advances.
            double month = MathExtensions.Modulo_Ruby(day > day0 ? month0 - 1
                                                         : leap1 ? month0 + 1
                                                         : month0, 12);

            double year = day > day0 && month0 == 1 ? year0 - 1
                        : leap1 && month0 == 12 ? year0 + 1
                        : year0;

            // A date is a leap day only when converting it again with the leap-day flag set lands
            // exactly on the target.
            bool leapDay = date == GetJulianDayNumberFrom(new Date(year, month, day, null, leap1, true));

            return new Date(year, month, day, null, leap1, leapDay);
        }

        internal override double GetJulianDayNumberFrom(double cycle)
        {
            // Day 2 of month 1 is converted with the flag set and back again; the month that comes
            // out decides which flag the first day of the year uses.
            bool leap1 = 1 == GetDateFromJulianDayNumber(GetJulianDayNumberFrom(new Date(cycle, 1, 2, null, true, false))).Month;
            return GetJulianDayNumberFrom(new Date(cycle, 1, 1, null, leap1, null));
        }

        /// <summary>
        /// Returns whichever sampled date first brings the count to the requested month, not
        /// necessarily its first day. A month of 0 or less returns the start of the year.
        /// </summary>
        internal override Date NewDate(int year, int month)
        {
            int months = 0;
            double current = GetJulianDayNumberFrom(year); // start of year

            Date instant = GetDateFromJulianDayNumber(current);
            bool leap = false;
            int lastMonth = 0;

            while (months < month)
            {
                instant = GetDateFromJulianDayNumber(current);
                // The steps are 28 days long, so two samples can fall in the same month; the check
                // below counts such a month only once.
                current += 28;

                if (instant.Month != lastMonth || instant.IsLeapMonth != leap) // repeated months are counted only once
                {
                    lastMonth = (int)instant.Month;
                    leap = instant.IsLeapMonth;
                    months++;
                }
            }

            return instant;
        }

        /// <summary>
        /// Counts the distinct months from the start of the instant's year up to and including its
        /// own, so the first month gives 1.
        /// </summary>
        internal override int GetMonthFromDate(Date instant)
        {
            int months = 0;
            double current = GetJulianDayNumberFrom(instant.Year); // start of year
            double end = GetJulianDayNumberFrom(instant);

            bool leap = false;
            int lastMonth = 0;

            while (current <= end)
            {
                Date test = GetDateFromJulianDayNumber(current);
                current += 28;

                if (test.Month != lastMonth || test.IsLeapMonth != leap) // repeated months are counted only once
                {
                    lastMonth = (int)test.Month;
                    leap = test.IsLeapMonth;
                    months++;
                }
            }
            // The last sample can fall before the end date's month begins, so that month is added
            // if it has not yet been counted.
            Date last = GetDateFromJulianDayNumber(end);
            if (last.Month != lastMonth || last.IsLeapMonth != leap)
                months++;
            return months;
        }

        internal override double MonthToDouble(Date instant)
        {
            // A leap month sorts half a step before the regular month, so leap month 5 gives 4.5.
            return instant.IsLeapMonth ? instant.Month - 0.5 : instant.Month;
        }

        internal override double DayToDouble(Date instant)
        {
            // A leap day sorts half a step before the plain day, so leap day 10 gives 9.5.
            return instant.IsLeapDay ? instant.Day - 0.5 : instant.Day;
        }

        internal override double GetJulianDayNumberInYear(double sexagesimal, double absolute)
        {
            // The sexagesimal argument is ignored; absolute is treated as a year and converted to
            // the day that year starts.
            return GetJulianDayNumberFrom(absolute);
        }

        #endregion Algorithms

        static TibetanLunisolarCalendarCalculator()
        {
            // Both month counts are 12 because a leap month is marked by a flag rather than given
            // its own number.
            Data = new CalendarData {
                Abbreviation = "TL",
                Epoch = -46410,
                FirstMonthOfYear = 1,
                FirstDayOfWeek = 0,
                DaysInCalendarWeek = 7,
                MonthsInCalendarYear = 12,
                MonthsInCalendarLeapYear = 12,
                NamedMonthsInYear = 12,
            };

            var localization = new CalendarLocalizationData();

            StandardLocalization = localization;

            AssignLocalizations();

            // default localizations -
            // https://en.wikipedia.org/wiki/Tibetan_calendar
            // http://www.omniglot.com/conscripts/tibetancalendar.htm
            void AssignLocalizations()
            {
                // Seven names, starting at index 0 to match FirstDayOfWeek 0. The short names
                // below are the same strings.
                localization.DayOfWeekNames = new String[] { "adard ba, nyi ma",
                                                             "zla ba, da wa",
                                                             "mig dmar, me",
                                                             "lhag pa, phur bu",
                                                             "phur pa, lha ba",
                                                             "pa sangs, spen pa",
                                                             "spen pa, sa" };

                localization.ShortDayOfWeekNames = new String[] { "adard ba, nyi ma",
                                                                  "zla ba, da wa",
                                                                  "mig dmar, me",
                                                                  "lhag pa, phur bu",
                                                                  "phur pa, lha ba",
                                                                  "pa sangs, spen pa",
                                                                  "spen pa, sa" };

                // Index 0 is empty, so month numbers 1 to 12 index the array directly.
                localization.MMMMMonthNames = new String[] { String.Empty,
                                                             "dang po",
                                                             "gnyis pa",
                                                             "gsum pa",
                                                             "bzhi pa",
                                                             "lnga pa",
                                                             "drug pa",
                                                             "bdun pa",
                                                             "brgyad pa",
                                                             "dgu pa",
                                                             "bcu pa",
                                                             "bcu gcig pa",
                                                             "bcu gnyis pa" };

                localization.MMMMonthNames = new String[] { String.Empty,
                                                            "dang po",
                                                            "gnyis pa",
                                                            "gsum pa",
                                                            "bzhi pa",
                                                            "lnga pa",
                                                            "drug pa",
                                                            "bdun pa",
                                                            "brgyad pa",
                                                            "dgu pa",
                                                            "bcu pa",
                                                            "bcu gcig pa",
                                                            "bcu gnyis pa" };

                // Two era names.
                localization.EraNames = new String[] { "drag po",
                                                       "drag mo" };
            }
        }
    }
}

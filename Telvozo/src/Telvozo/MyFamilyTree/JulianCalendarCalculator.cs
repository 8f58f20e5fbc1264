/*
 * Converts Julian-calendar dates to and from day numbers counted from the inherited Epoch. It
 * overrides the Gregorian calculator's leap rule and conversions and shares one static
 * CalendarData. The reverse conversion estimates the year, then calls GetJulianDayNumberFrom for
 * January 1, March 1 and the first of the found month, so both directions must keep matching month
 * corrections.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    internal class JulianCalendarCalculator : GregorianCalendarCalculator
    {
        /// <summary>
        /// Built once by the static constructor; GetData hands this same instance to every caller.
        /// </summary>
        static readonly CalendarData                calendarData;

        internal override CalendarData GetData()
        {
            return calendarData;
        }

        internal override bool IsLeapYear(double year)
        {
            // Every fourth year is leap, with no century exception.
            return MathExtensions.Modulo(year, 4.0) == 0.0;
        }

        internal override double GetJulianDayNumberFrom(Date date)
        {
            int     correction = -2;
            double  year = date.Year;

            // The month term assumes a 30-day February, so later months subtract two days, or one
            // in a leap year; January and February need none.
            if (date.Month <= 2.0)
            {
                correction = 0;
            }
            else if (IsLeapYear(date.Year))
            {
                correction = -1;
            }

            // Example: year 1, March 1 gives Epoch - 1 + 0 + 0 + 61 - 2 + 1 = Epoch + 59, which is
            // 31 plus 28 days after January 1 of year 1, itself mapped to Epoch.
            return Epoch - 1 + 365.0 * (year - 1.0) + Math.Floor((year - 1.0) / 4.0) + Math.Floor(0.083333333333333329 * (367.0 * date.Month - 362.0)) + correction + date.Day;
        }

        internal override double GetYearFromJulianDayNumber(double julianDay)
        {
            return Math.Floor(0.00068446269678302532 * (4.0 * (julianDay - Epoch) + 1464.0));
        }

        internal override Date GetDateFromJulianDayNumber(double julianDay)
        {
            double  year,
                    dayOfYear;
            int     correction;
            double  month,
                    day;

            year = Math.Floor(0.00068446269678302532 * (4.0 * (julianDay - Epoch) + 1464.0));
            // Zero when julianDay is January 1 of the estimated year.
            dayOfYear = julianDay - GetJulianDayNumberFrom(new Date(year, 1.0, 1.0));

            // Mirrors the forward corrections with the sign reversed, so the month formula again
            // sees a 30-day February.
            correction = 2;
            if (julianDay < GetJulianDayNumberFrom(new Date(year, 3.0, 1.0)))
            {
                correction = 0;
            }
            else if (IsLeapYear(year))
            {
                correction = 1;
            }

            month = Math.Floor(0.002724795640326975 * (12.0 * (dayOfYear + correction) + 373.0));
            // Offset from the first of the found month, plus one, so that first day yields 1.
            day = julianDay - GetJulianDayNumberFrom(new Date(year, month, 1.0)) + 1.0;

            return new Date(year, month, day);
        }

        public JulianCalendarCalculator()
        :base()
        {
        }

        static JulianCalendarCalculator()
        {
            calendarData = new CalendarData()
            {
                Abbreviation                        = (string) btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(44016),
                Epoch                               = -1,
                FirstMonthOfYear                    = 1,
                FirstDayOfWeek                      = 1,
                DaysInCalendarWeek                  = 7,

                MonthsInCalendarYear                = 12,
                MonthsInCalendarLeapYear            = 12,
                NamedMonthsInYear                   = 12,

            };
        }
    }
}

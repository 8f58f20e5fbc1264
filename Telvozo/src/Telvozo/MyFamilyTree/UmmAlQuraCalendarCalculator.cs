/*
 * Converts between Umm al-Qura dates and fixed day numbers, picking a method by the range of the
 * input. Early dates use the inherited Islamic arithmetic. A middle span goes through the .NET
 * UmAlQuraCalendar by way of Gregorian dates. Later dates are worked out from new moons and
 * crescent visibility at sunset in Mecca. All instances share the calendar objects, calendar data
 * and observer location, which are set once in the static constructor. GetMonthStart serves both
 * directions and relies on IsCrescentVisible, which uses GetLag.
 */
using System;
using System.Globalization;

namespace Telvozo.MyFamilyTree {
	internal class UmmAlQuraCalendarCalculator : IslamicCalendarCalculator {
        /// <summary>
        /// Shared by every instance and returned unchanged by GetData; built once in the static
        /// constructor with twelve months in both ordinary and leap years.
        /// </summary>
        private static readonly CalendarData calendarData;
        /// <summary>
        /// These three are assigned only in the static constructor and serve the table-based range
        /// of both conversions; the Umm al-Qura calendar object reads and builds DateTime values in
        /// that calendar.
        /// </summary>
        private static System.Globalization.Calendar umAlQuraCalendar;
        private static System.Globalization.Calendar gregorianCalendar;
        private static CalendarBase gregorianCalculator;
        /// <summary>
        /// Observer position for the crescent test, at latitude 21°25'24" and longitude 39°49'24",
        /// passed to every sunset and moonset estimate.
        /// </summary>
        private static readonly Location mecca;

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 [System.Runtime.CompilerServices.SpecialNameAttribute]
 internal override CalendarData GetData() {
            return calendarData;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal override double GetJulianDayNumberFrom(Date date) {
            // Year 1423 and later are not read from the platform tables; the month start is found
            // astronomically. The estimate counts whole mean synodic months (29.530588861 days)
            // from Epoch to the middle of the requested month, so for year 1423, month 1 it is
            // Epoch + Floor(16998.5 * 29.530588861).
            if (date.Year >= 1423d) {
                double estimate = Epoch + Floor(((date.Year - 1d) * 12d + date.Month - .5d) * 29.530588861d);
                return GetMonthStart(estimate) + date.Day - 1d;
            }

            // Years 1318 through 1422 use the platform table only when month and day are in range
            // for that year; day 30 in a 29-day month, for example, skips the table and falls
            // through to the inherited arithmetic.
            if (1318d <= date.Year) {
                int monthsInYear = GetMonthsInYear(umAlQuraCalendar, (int)date.Year);
                if (1d <= date.Month && date.Month <= monthsInYear) {
                    int daysInMonth = GetDaysInMonth(umAlQuraCalendar, (int)date.Year, (int)date.Month);
                    if (1d <= date.Day && date.Day <= daysInMonth) {
                        // The day is built in the Umm al-Qura calendar, read back as a Gregorian
                        // year, month and day, and handed to the Gregorian calculator for its
                        // fixed day number.
                        DateTime converted = new DateTime((int)date.Year, (int)date.Month, (int)date.Day, umAlQuraCalendar);
                        int day = GetDayOfMonth(gregorianCalendar, converted);
                        int month = GetMonth(gregorianCalendar, converted);
                        int year = GetYear(gregorianCalendar, converted);
                        return gregorianCalculator.GetJulianDayNumberFrom(new Date(year, month, day, default(int?), default(bool?), default(bool?)));
                    }
                }
            }

            // Years before 1318, and invalid months or days in the table range, use the inherited
            // Islamic rules.
            return base.GetJulianDayNumberFrom(date);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal override Date GetDateFromJulianDayNumber(double fixedDate) {
            // Fixed days from 730924 on are decoded astronomically, matching the year-1423 cutoff
            // of the other direction.
            if (fixedDate >= 730924d) {
                double monthStart = GetMonthStart(fixedDate);
                // Rounding absorbs the gap between the true crescent day and the mean month
                // length. The result is the number of whole months since Epoch, and elapsedMonths
                // / 12 (0.0833…) gives the zero-based year.
                double elapsedMonths = MathExtensions.Round((monthStart - Epoch) / 29.530588861d);
                // Example: 17064 elapsed months gives year Floor(1422) + 1 = 1423 and month 17064
                // mod 12 + 1 = 1, and the day is the offset from the month start plus one, so the
                // month start itself is day 1.
                double year = Floor(.08333333333333333d * elapsedMonths) + 1d;
                double month = MathExtensions.Modulo(elapsedMonths, 12d) + 1d;
                double day = fixedDate - monthStart + 1d;
                return new Date(year, month, day, default(int?), default(bool?), default(bool?));
            }

            // Fixed days 693715 to 730923 go through a Gregorian date. The DateTime is built
            // without a calendar argument, so it is read as Gregorian before the Umm al-Qura
            // calendar extracts year, month and day.
            if (693715d <= fixedDate) {
                Date gregorian = gregorianCalculator.GetDateFromJulianDayNumber(fixedDate);
                DateTime converted = new DateTime((int)gregorian.Year, (int)gregorian.Month, (int)gregorian.Day);
                int day = GetDayOfMonth(umAlQuraCalendar, converted);
                int month = GetMonth(umAlQuraCalendar, converted);
                return new Date(GetYear(umAlQuraCalendar, converted), month, day, default(int?), default(bool?), default(bool?));
            }

            // Anything earlier uses the inherited Islamic conversion.
            return base.GetDateFromJulianDayNumber(fixedDate);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 private double GetMonthStart(double fixedDate) {
            // Starts from the new moon (phase angle 0) that FindMoonPhaseTime returns for
            // fixedDate, truncated to a whole day.
            double estimate = Ephemeris.Astronomy.TruncateValue(Ephemeris.Astronomy.FindMoonPhaseTime(0d, fixedDate));
            double start;
            // If that new moon lies at most three days before fixedDate and the crescent is not
            // yet visible on fixedDate, fixedDate is taken to be still in the previous month, so
            // the starting point moves back 30 days.
            if (fixedDate - estimate <= 3d && !IsCrescentVisible(fixedDate)) {
                start = estimate - 30d;
            } else {
                start = estimate;
            }

            // MathExtensions.Min receives the starting day and the crescent test; its result is
            // the month start that both conversions count from.
            return MathExtensions.Min(start, new Func<double, bool>(CrescentVisible));
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 private bool IsCrescentVisible(double fixedDate) {
            // The test looks at the evening before fixedDate: sunset at mecca on fixedDate - 1 is
            // estimated and shifted by the location offset, and the moon's synodic phase angle is
            // taken at that moment.
            double angle = Ephemeris.Astronomy.SynodicPhaseAngle(Ephemeris.Astronomy.SubtractLocationOffset(Ephemeris.Astronomy.EstimateSunset(fixedDate - 1d, mecca), mecca));
            // Visible only when the angle lies strictly between 0 and 90 degrees and the moon sets
            // after the sun; a NaN lag compares false, so a day without sunset counts as not
            // visible.
            return 0d < angle && angle < 90d && GetLag(fixedDate - 1d, mecca) > 0d;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 private double GetLag(double fixedDate, Location location) {
            double start = Ephemeris.Astronomy.EstimateSunset(fixedDate, location);
            double end = Ephemeris.Astronomy.Moonset(fixedDate, location);
            // No sunset yields NaN, which makes the caller's positive-lag check fail.
            if (IsNaN(start)) {
                return double.NaN;
            }

            // With a sunset but no moonset, a lag of 1 is returned, so the positive-lag check
            // passes.
            if (IsNaN(end)) {
                return 1d;
            }

            return end - start;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UmmAlQuraCalendarCalculator()
            : base() {
            InitializeRuntime();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
static UmmAlQuraCalendarCalculator() {
            InitializeRuntime();
            // The calendar is described with seven-day weeks whose first day is 0, the year
            // starting at month 1, and twelve named months in every year, leap years included.
            calendarData = new CalendarData() {
                                                  Abbreviation = (string)GetString(20926), 
                                                  Epoch = 227015, 
                                                  FirstMonthOfYear = 1, 
                                                  FirstDayOfWeek = 0, 
                                                  DaysInCalendarWeek = 7, 
                                                  MonthsInCalendarYear = 12, 
                                                  MonthsInCalendarLeapYear = 12, 
                                                  NamedMonthsInYear = 12
                                              };
            umAlQuraCalendar = new UmAlQuraCalendar();
            gregorianCalendar = new GregorianCalendar();
            gregorianCalculator = new GregorianCalendarCalculator();
            // The position is built from degree, minute and second parts and then given two more
            // settings before it is stored in the shared field.
            Location location = new Location() {
                                                   Latitude = AstronomicalCalendarCalculator.Angle(21d, 25d, 24d), 
                                                   Longitude = AstronomicalCalendarCalculator.Angle(39d, 49d, 24d)
                                               };
            location.cpf(298d);
            location.cph(.125d);
            mecca = location;
        }

        /// <summary>
        /// Wraps IsCrescentVisible so that it can be passed as the Func predicate to
        /// MathExtensions.Min.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 private bool CrescentVisible(double fixedDate) {
            return IsCrescentVisible(fixedDate);
        }
        /// <summary>
        /// The static helpers below only forward to Math, double or the given Calendar. Calendar
        /// methods throw on years or months outside their supported range, which is why the table
        /// path checks the year span, month and day before building a DateTime.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static double Floor(double value) {
            return Math.Floor(value);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static int GetMonthsInYear(System.Globalization.Calendar calendar, int year) {
            return calendar.GetMonthsInYear(year);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static int GetDaysInMonth(System.Globalization.Calendar calendar, int year, int month) {
            return calendar.GetDaysInMonth(year, month);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static int GetDayOfMonth(System.Globalization.Calendar calendar, DateTime time) {
            return calendar.GetDayOfMonth(time);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static int GetMonth(System.Globalization.Calendar calendar, DateTime time) {
            return calendar.GetMonth(time);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static int GetYear(System.Globalization.Calendar calendar, DateTime time) {
            return calendar.GetYear(time);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static bool IsNaN(double value) {
            return double.IsNaN(value);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static void InitializeRuntime() {
            cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
        }
        /// <summary>
        /// Returns an object that the static constructor casts to string for the calendar
        /// abbreviation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
 internal static object GetString(int id) {
            return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
        }
    }
}

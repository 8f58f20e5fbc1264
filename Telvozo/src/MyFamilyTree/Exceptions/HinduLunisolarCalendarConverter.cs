/*
 * Converts between day numbers and dates of a lunisolar calendar that has leap months and leap
 * days, using HinduAstronomicalCalculator for sunrise, lunar day, new moon, zodiac and solar year.
 * GetDateOfDayNumber reads a date at a day's sunrise. GetDayNumber reverses it: it estimates a day
 * from the year and month, corrects it by the lunar day, and then searches forward with a
 * FactoryParameter predicate. GetFirstDayOfYear, the month ordinal methods and the Bridge helpers
 * are built on that round trip, converting or sampling dates to see which month a day lands in.
 * The static constructor fills the calendar definition and two name tables once, and the overrides
 * hand out those shared instances.
 */
using System;
using System.Linq;

using MyFamilyTree.Properties;
using MyFamilyTree.Workers;
using MyFamilyTree.Messages;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Exceptions
{
    partial class HinduLunisolarCalendarConverter : CalendarConverterBase
    {
        /// <summary>
        /// Calendar settings built once by the static constructor and returned by
        /// GetCalendarDefinition.
        /// </summary>
        private static readonly CalendarDefinition _CandidatePublisher;
        /// <summary>
        /// First set of day, month and era names, returned by FillGenericPublisher.
        /// </summary>
        private static readonly CalendarNameTables _MethodPublisher;
        /// <summary>
        /// Second set of names, returned by RemoveGenericPublisher; it shares the era texts of the
        /// first set.
        /// </summary>
        private static readonly CalendarNameTables _UtilsPublisher;

        internal override MyFamilyTree.Messages.CalendarDefinition GetCalendarDefinition()
        {
            return _CandidatePublisher;
        }

        internal override Telvozo.Authentication.CalendarNameTables FillGenericPublisher()
        {
            return _MethodPublisher;
        }

        internal override Telvozo.Authentication.CalendarNameTables RemoveGenericPublisher()
        {
            return _UtilsPublisher;
        }

        internal override bool PushGenericPublisher()
        {
            return true;
        }

        internal override bool InsertGenericPublisher()
        {
            return true;
        }

        /// <summary>
        /// The base text becomes argument {0} of the format text with id 24276, but only for leap
        /// days.
        /// </summary>
        internal override string TestGenericPublisher(Date last, string caller)
        {
            string str = base.TestGenericPublisher(last, caller);
            if (last.IsLeapDay)
            {
                str = string.Format(GetText(24276), str);
            }
            return str;
        }

        /// <summary>
        /// Wraps the base text like TestGenericPublisher does, with the same format text, but on a
        /// leap month instead of a leap day.
        /// </summary>
        internal override string ListGenericPublisher(Date v, string ivk, CalendarDateFormatter.ListOrderDispatcher pool)
        {
            string str = base.ListGenericPublisher(v, ivk, pool);
            if (v.IsLeapMonth)
            {
                str = string.Format(GetText(24276), str);
            }
            return str;
        }

        /// <summary>
        /// The double is truncated to int first, so 2023.9 checks year 2023; 13 is the leap count
        /// set in the static constructor.
        /// </summary>
        internal override bool IsLeapYear(double item)
        {
            return GetMonthsInYear((int)item) == 13;
        }

        internal override double GetDayNumber(Date config)
        {
            // The parameter is built before the estimate because the search predicate reads config
            // from it.
            FactoryParameter parameter = new FactoryParameter();
            parameter.m_AlgoParameter = config;
            // Rough point for the month: RestartBroadcaster's value plus whole years and a twelfth
            // of a year for each month after the first.
            double jal = RestartBroadcaster() + 365.2587564814815 * (config.Year + 3044 + (config.Month - 1) / 12);
            // Steps back by the gap between the solar longitude at jal and the month's twelfth,
            // taken through ExtraModulo with bounds -0.5 and 0.5, then floors to a whole day.
            double start = Math.Floor(jal - 365.2587564814815 * CalendarMath.ExtraModulo(HinduAstronomicalCalculator.GetSolarLongitude(jal) / 360 - (config.Month - 1) / 12, -0.5, 0.5));
            // The date 15 days earlier shows whether the month before start matches config, which
            // picks the correction window below.
            Date previous = GetDateOfDayNumber(start - 15);
            double tithi = HinduAstronomicalCalculator.GetLunarDay(start + 0.25);
            double tmp = start + config.Day;
            double restore;
            // With the lunar day well inside 3..27, subtracting it lands on day Day: start 1000,
            // Day 5 and tithi 10 give tmp 995. Near the edges the lunar day may belong to the next
            // or previous month, so it is shifted through ExtraModulo instead.
            if (tithi > 3 && tithi < 27)
            {
                tmp -= tithi;
            }
            else if (previous.Month != config.Month || (previous.IsLeapMonth && !config.IsLeapMonth))
            {
                // Window -15..15 applies when the earlier date is in another month, or is a leap
                // month while config is not.
                tmp -= CalendarMath.ExtraModulo(tithi, -15, 15);
            }
            else
            {
                // Window 15..45 applies when the earlier date shares config's month.
                tmp -= CalendarMath.ExtraModulo(tithi, 15, 45);
            }
            // Correct once more using the day read at tmp, then search upward from there for the
            // first number whose day equals config.Day or, with Modulo_Ruby over 30, the next
            // day.
            restore = CalendarMath.Min(tmp - CalendarMath.ExtraModulo(HinduAstronomicalCalculator.GetLunarDay(tmp + 0.25) - config.Day, -15, 15) - 1, new Func<double, bool>(parameter.SetupCallback));
            // A leap day repeats the lunar day of the day before, so its number is one past the
            // day that the search found.
            if (config.IsLeapDay)
            {
                return restore + 1;
            }
            return restore;
        }

        internal override Date GetDateOfDayNumber(double value)
        {
            // Everything is read at the day's sunrise. A lunar day equal to yesterday's sunrise
            // value marks a leap day.
            double position = HinduAstronomicalCalculator.GetSunrise(value);
            double day = HinduAstronomicalCalculator.GetLunarDay(position);
            bool leapday = day == HinduAstronomicalCalculator.GetLunarDay(HinduAstronomicalCalculator.GetSunrise(value - 1));
            double jstar = HinduAstronomicalCalculator.GetNewMoonBefore(position);
            // A point 35 days after jstar lies past exactly one more new moon, so jdn is the new
            // moon that ends this month.
            double jdn = HinduAstronomicalCalculator.GetNewMoonBefore(Math.Floor(jstar) + 35);
            double jmonthBegin = HinduAstronomicalCalculator.GetZodiac(jstar);
            // Both new moons in one zodiac sign make a leap month, and it gets the same number as
            // the month after it.
            bool leapmonth = jmonthBegin == HinduAstronomicalCalculator.GetZodiac(jdn);
            double month = CalendarMath.Modulo_Ruby(jmonthBegin + 1, 12);
            // For months 1 and 2 the solar year is read 180 days after the day instead of at it.
            double year = (month <= 2) ? value + 180 : value;
            // 3044 is the offset that GetDayNumber adds back. The era is left null.
            return new Date(HinduAstronomicalCalculator.GetSolarYear(year) - 3044, month, day, null, leapmonth, leapday);
        }

        private bool ReadBridge(double spec, double b)
        {
            // True when the 15th of month b in year spec does not come back as month b after going
            // through GetDayNumber and GetDateOfDayNumber.
            return GetDateOfDayNumber(GetDayNumber(new Date(spec, b, 15, null, null, null))).Month != b;
        }

        /// <summary>
        /// Handles dates whose days after the 15th are numbered under the next month. Such days are
        /// looked up one month earlier, or two if ReadBridge says that earlier month does not
        /// round-trip. Example: month 5 day 20 becomes month 4 day 20 when month 4 round-trips.
        /// Leap months and days up to 15 keep their month.
        /// </summary>
        private double InstantiateBridge(Date def)
        {
            double variable;
            if (def.IsLeapMonth || def.Day <= 15)
            {
                variable = def.Month;
            }
            else if (ReadBridge(def.Year, CalendarMath.Modulo_Ruby(def.Month - 1, 12)))
            {
                variable = CalendarMath.Modulo_Ruby(def.Month - 2, 12);
            }
            else
            {
                variable = CalendarMath.Modulo_Ruby(def.Month - 1, 12);
            }
            return GetDayNumber(new Date(def.Year, variable, def.Day, def.Era, def.IsLeapMonth, def.IsLeapDay));
        }

        /// <summary>
        /// Reverse of InstantiateBridge: from day 16 on, the month is read 20 days later, so the
        /// second half of a month carries the next month's number.
        /// </summary>
        private Date InterruptBridge(double i)
        {
            double val;
            Date start = GetDateOfDayNumber(i);
            if (start.Day >= 16)
            {
                val = GetDateOfDayNumber(i + 20).Month;
            }
            else
            {
                val = start.Month;
            }
            Date date = new Date(start.Year, val, start.Day, start.Era, start.IsLeapMonth, start.IsLeapDay);
            return date;
        }

        internal override double GetFirstDayOfYear(double def)
        {
            // Converts the 2nd of a leap month 1 there and back. If it still reads as month 1, the
            // year opens with that leap month; otherwise it opens with the regular month 1.
            bool s = 1 == GetDateOfDayNumber(GetDayNumber(new Date(def, 1, 2, null, true, false))).Month;
            return GetDayNumber(new Date(def, 1, 1, null, s, null));
        }

        /// <summary>
        /// Returns a date inside the ordHigh-th month of year config_X, with leap months counted
        /// separately. Each month spans at least 29 days, so the 28-day step never jumps over a
        /// month; it may hit one month twice, but only a change of month or leap flag counts.
        /// </summary>
        internal override Date InterruptGenericPublisher(int config_X, int ordHigh)
        {
            int iteration = 0;
            double step = GetFirstDayOfYear(config_X);
            Date date = GetDateOfDayNumber(step);
            bool leapFix = false;
            // Month 0 makes the first sample count as month 1. ordHigh 1 returns the year's first
            // day, and ordHigh 0 or less skips the loop and returns it too.
            int month = 0;
            while (iteration < ordHigh)
            {
                date = GetDateOfDayNumber(step);
                step += 28;
                if ((date.Month != month) || (date.IsLeapMonth != leapFix))
                {
                    month = (int)date.Month;
                    leapFix = date.IsLeapMonth;
                    iteration++;
                }
            }
            return date;
        }

        /// <summary>
        /// Gives the position of ident's month within its year, counting leap months separately, by
        /// the same 28-day sampling as InterruptGenericPublisher.
        /// </summary>
        internal override int CheckGenericPublisher(Date ident)
        {
            int iteration = 0;
            double step = GetFirstDayOfYear(ident.Year);
            double target = GetDayNumber(ident);
            bool leapFix = false;
            int month = 0;
            while (step <= target)
            {
                Date date = GetDateOfDayNumber(step);
                step += 28;
                if ((date.Month != month) || (date.IsLeapMonth != leapFix))
                {
                    month = (int)date.Month;
                    leapFix = date.IsLeapMonth;
                    iteration++;
                }
            }
            // The last sample can fall before the month the target is in, so the target itself
            // adds one when its month or leap flag differs. A target before the year's first day
            // yields 1.
            Date last = GetDateOfDayNumber(target);
            if ((last.Month != month) || (last.IsLeapMonth != leapFix))
                iteration++;
            return iteration;
        }

        internal override double CallGenericPublisher(Date value)
        {
            // Sort key for months: a leap month sits half a step before its regular namesake, so
            // leap month 5 gives 4.5 and month 5 gives 5.
            return value.IsLeapMonth ? value.Month - 0.5 : value.Month;
        }

        internal override double CompareGenericPublisher(double instance, double reg)
        {
            // instance is ignored; only the year reg matters.
            return GetFirstDayOfYear(reg);
        }

        public HinduLunisolarCalendarConverter()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// Runs once, before first use, and sets all three static fields.
        /// </summary>
        static HinduLunisolarCalendarConverter()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            CalendarDefinition vFailureObj_ = new MyFamilyTree.Messages.CalendarDefinition()
            {
                Abbreviation = GetText(24300)
            };
            vFailureObj_.SetEpoch(-1132959);
            vFailureObj_.SetFirstMonthOfYear(1);
            vFailureObj_.SetFirstDayOfWeek(0);
            vFailureObj_.SetDaysInWeek(7);
            vFailureObj_.SetMonthsInYear(12);
            vFailureObj_.SetMonthsInLeapYear(13);
            vFailureObj_.SetNamedMonthsInYear(12);
            _CandidatePublisher = vFailureObj_;

            CalendarNameTables methodPublisher = new CalendarNameTables();
            methodPublisher.SetDayNames(new string[] {
                GetText(24310), GetText(24326), GetText(24342),
                GetText(24360), GetText(24376), GetText(24394),
                GetText(24414) });
            methodPublisher.SetAbbreviatedDayNames(new string[] {
                GetText(24310), GetText(24326), GetText(24342),
                GetText(24360), GetText(24376), GetText(24394),
                GetText(24414) });
            // Index 0 is empty so that months 1 to 12 index the array directly. The abbreviated
            // names reuse the full-name texts.
            methodPublisher.SetMonthNames(new string[] {
                string.Empty, GetText(24430), GetText(24444),
                GetText(24458), GetText(24476), GetText(24488),
                GetText(24504), GetText(24522), GetText(24540),
                GetText(24558), GetText(24582), GetText(24592),
                GetText(24602) });
            methodPublisher.SetAbbreviatedMonthNames(new string[] {
                string.Empty, GetText(24430), GetText(24444),
                GetText(24458), GetText(24476), GetText(24488),
                GetText(24504), GetText(24522), GetText(24540),
                GetText(24558), GetText(24582), GetText(24592),
                GetText(24602) });
            methodPublisher.SetEraNames(new string[] { GetText(24620), GetText(24632) });
            _MethodPublisher = methodPublisher;

            CalendarNameTables utilsPublisher = new CalendarNameTables();
            utilsPublisher.SetDayNames(new string[] {
                GetText(24640), GetText(24660), GetText(24678),
                GetText(24706), GetText(24728), GetText(24748),
                GetText(24770) });
            utilsPublisher.SetAbbreviatedDayNames(new string[] {
                GetText(24640), GetText(24660), GetText(24678),
                GetText(24706), GetText(24728), GetText(24748),
                GetText(24770) });
            utilsPublisher.SetMonthNames(new string[] {
                string.Empty, GetText(24790), GetText(24808),
                GetText(24828), GetText(24846), GetText(24864),
                GetText(24882), GetText(24906), GetText(24922),
                GetText(24940), GetText(24964), GetText(24978),
                GetText(24992) });
            utilsPublisher.SetAbbreviatedMonthNames(new string[] {
                string.Empty, GetText(24790), GetText(24808),
                GetText(24828), GetText(24846), GetText(24864),
                GetText(24882), GetText(24906), GetText(24922),
                GetText(24940), GetText(24964), GetText(24978),
                GetText(24992) });
            utilsPublisher.SetEraNames(new string[] { GetText(24620), GetText(24632) });
            _UtilsPublisher = utilsPublisher;
        }

        private static string GetText(int id)
        {
            // Every name and format text in this class is fetched by id here and cast to string.
            return (string)CustomerCustomer.DeleteGenericInitializer(id);
        }

        private sealed partial class FactoryParameter
        {
            /// <summary>
            /// Must be set before SetupCallback runs, because the predicate matches against its
            /// Day.
            /// </summary>
            public Date m_AlgoParameter;

            public FactoryParameter()
            {
                CalculateFailureError();
                InvokeFailureError(this);
            }

            internal static void InvokeFailureError(object instance)
            {
            }

            /// <summary>
            /// Predicate for the CalendarMath.Min search. It takes the lunar day at reference's
            /// sunrise and accepts the target day or the next day through Modulo_Ruby over 30, so
            /// target day 7 accepts 7 or 8. The search therefore also stops where the target lunar
            /// day never appears at a sunrise.
            /// </summary>
            internal bool SetupCallback(double reference)
            {
                return new double[] { m_AlgoParameter.Day, CountFailureError(m_AlgoParameter.Day + 1, 30) }.
                    Contains(RevertFailureError(RegisterFailureError(reference)));
            }

            internal static void CalculateFailureError()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            internal static bool InstantiateFailureError()
            {
                return true;
            }

            internal static bool ForgotFailureError()
            {
                return false;
            }

            internal static double CountFailureError(double reference, double cfg)
            {
                return MyFamilyTree.Workers.CalendarMath.Modulo_Ruby(reference, cfg);
            }

            internal static double RegisterFailureError(double config)
            {
                return HinduAstronomicalCalculator.GetSunrise(config);
            }

            internal static double RevertFailureError(double reference)
            {
                return HinduAstronomicalCalculator.GetLunarDay(reference);
            }
        }

    }
}

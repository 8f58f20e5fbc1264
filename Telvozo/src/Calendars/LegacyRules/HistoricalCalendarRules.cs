/*
 * Converts between day numbers and dates in a Julian-style calendar where each year divisible by 4
 * is leap except 1700, and month 2 gets 30 days from GetLeapMonthOffset. The general arithmetic is
 * joined with two pinned dates, 1700-03-01 at 620617 and 1712-02-30 at 625000, and every computed
 * number from 620617 through 625000 is moved back one day. FromJulianDay checks those two numbers
 * first, then estimates the year and month arithmetically, using ToJulianDay to find the starts of
 * years and months. Settings are built once in the static constructor and shared.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calendars.LegacyRules
{
    internal class HistoricalCalendarRules : Calendars3.JulianCalendar2
    {
        private static readonly object settings;

        internal override fw.CalendarSettings __n1fdec0a3db0b5b441e990566()
        {
            return (fw.CalendarSettings)settings;
        }

        internal override bool IsLeapYear(int a)
        {
            // For example, 1704 and 1800 are leap years because both divide by 4, while 1700 is
            // excluded and 1701 does not divide by 4.
            return a != 1700 && HistoricalCalendarRules.Modulo2(a, 4d) == 0d;
        }

        internal override double ToJulianDay(Telvozo.MyFamilyTree.CalendarDate a)
        {
            // The two pinned dates skip the formula and take the two end values of the shifted
            // range below.
            if (a.Year == 1712 && a.Month == 2 && a.Day == 30)
            {
                return 625000d;
            }
            if (a.Year == 1700 && a.Month == 3 && a.Day == 1)
            {
                return 620617d;
            }
            // January and February get 0. Later months get −1 when base.IsLeapYear holds and −2
            // otherwise; this uses the base class rule, not the 1700 exception in this override.
            int num = (a.Month <= 2) ? 0 : (base.IsLeapYear(a.Year) ? -1 : -2);
            int num2 = a.Year - 1;
            // floor((367 × Month − 362) / 12) gives 0 for January, 31 for February and 61 for
            // March before the correction. For example, March 1 in a common year adds 61 − 2 + 1 =
            // 60 to the days before the year.
            double value = GetMinimumYear() - 1 + 365 * num2 + HistoricalCalendarRules.Floor3(num2 / 4d) + Numerics.MathHelper.FloorValue(0.08333333333333333 * (367 * a.Month - 362)) + num + a.Day;
            // Every result in 620617..625000, both ends included, loses one day, so a date that
            // computes to 620618 comes out as 620617.
            if (value >= 620617d && value <= 625000d)
            {
                value -= 1.0;
            }
            return value;
        }

        internal override int GetYearOfDay(double a)
        {
            // Runs the full conversion and keeps only the year.
            Telvozo.MyFamilyTree.CalendarDate calendarDate = this.FromJulianDay(a);
            return calendarDate.Year;
        }

        internal override Telvozo.MyFamilyTree.CalendarDate FromJulianDay(double a)
        {
            // The (int) cast truncates, so any fractional day number inside these two days maps to
            // the pinned date.
            if ((int)a == 625000)
            {
                return new Telvozo.MyFamilyTree.CalendarDate(1712, 2, 30, default(int?), default(bool?), default(bool?));
            }
            if ((int)a == 620617)
            {
                return new Telvozo.MyFamilyTree.CalendarDate(1700, 3, 1, default(int?), default(bool?), default(bool?));
            }
            // Multiplying by 0.0006844626967830253 divides by 1461, so num = floor((4 × (a −
            // GetMinimumYear()) + 1464) / 1461).
            int num = (int)HistoricalCalendarRules.Floor3(0.0006844626967830253 * (4d * (a - this.GetMinimumYear()) + 1464d));
            double value = a - HistoricalCalendarRules.JulianDayOf2(this, new Telvozo.MyFamilyTree.CalendarDate(num, 1, 1, default(int?), default(bool?), default(bool?)));
            int num2;
            // The correction mirrors ToJulianDay: 0 before March 1, 1 in leap years, 2 otherwise.
            // Either way, March starts at a count of 61 (59 + 2 or 60 + 1).
            if (a < this.ToJulianDay(new Telvozo.MyFamilyTree.CalendarDate(num, 3, 1, default(int?), default(bool?), default(bool?))))
            {
                num2 = 0;
            }
            else if (this.IsLeapYear(num))
            {
                num2 = 1;
            }
            else
            {
                num2 = 2;
            }
            // Multiplying by 0.0027247956403269754 divides by 367. A count of 0 gives 373/367, so
            // month 1. A count of 31 gives 745/367, so month 2. A common-year March 1, 59 + 2,
            // gives 1105/367, so month 3.
            int month = (int)Numerics.MathHelper.FloorValue(0.0027247956403269754 * (12d * (value + num2) + 373d));
            // The day of the month counts from 1 at that month's ToJulianDay start.
            int num3 = (int)(a - HistoricalCalendarRules.JulianDayOf2(this, new Telvozo.MyFamilyTree.CalendarDate(num, month, 1, default(int?), default(bool?), default(bool?))) + 1d);
            return new Telvozo.MyFamilyTree.CalendarDate(num, month, num3, default(int?), default(bool?), default(bool?));
        }

        /// <summary>
        /// Month 2 is given 30 days, the same as April, June, September and November. Any number
        /// outside 1..12 yields 0.
        /// </summary>
        internal override int GetLeapMonthOffset(int a)
        {
            int result;
            switch (a)
            {
            case 1:
            case 3:
            case 5:
            case 7:
            case 8:
            case 10:
            case 12:
                result = 31;
                break;
            case 4:
            case 6:
            case 9:
            case 11:
                result = 30;
                break;
            case 2:
                result = 30;
                break;
            default:
                result = 0;
                break;
            }
            return result;
        }

        public HistoricalCalendarRules()
        {
            HistoricalCalendarRules.EnsureInitialized();
        }

        static HistoricalCalendarRules()
        {
            HistoricalCalendarRules.EnsureInitialized();
            fw.CalendarSettings awx = new fw.CalendarSettings();
            awx.Abbreviation = Localization3.StringTable.cwao(81506);
            awx.aflw(-1);
            HistoricalCalendarRules.SetCycle(awx, 1);
            HistoricalCalendarRules.SetLeapCycle(awx, 1);
            HistoricalCalendarRules.SetDayCount(awx, 7);
            HistoricalCalendarRules.SetMonthLength(awx, 12);
            HistoricalCalendarRules.SetYearMonths(awx, 12);
            HistoricalCalendarRules.SetEraCount2(awx, 12);
            HistoricalCalendarRules.settings = awx;
        }

        internal static double Modulo2(double a, double b)
        {
            return Numerics.MathHelper.Modulo(a, b);
        }

        internal static double Floor3(double a)
        {
            return Numerics.MathHelper.FloorValue(a);
        }

        internal static double JulianDayOf2(object a, Telvozo.MyFamilyTree.CalendarDate b)
        {
            return ((CalendarConversion2.CalendarConverter)a).ToJulianDay(b);
        }

        internal static void EnsureInitialized()
        {
            Startup.Bootstrapper.cwdq();
        }

        internal static void SetCycle(object a, int b)
        {
            ((fw.CalendarSettings)a).afly(b);
        }

        internal static void SetLeapCycle(object a, int b)
        {
            ((fw.CalendarSettings)a).afma(b);
        }

        internal static void SetDayCount(object a, int b)
        {
            ((fw.CalendarSettings)a).afmc(b);
        }

        internal static void SetMonthLength(object a, int b)
        {
            ((fw.CalendarSettings)a).afme(b);
        }

        internal static void SetYearMonths(object a, int b)
        {
            ((fw.CalendarSettings)a).afmg(b);
        }

        internal static void SetEraCount2(object a, int b)
        {
            ((fw.CalendarSettings)a).afmi(b);
        }
    }
}

/*
 * Converts between day numbers and dates in a calendar of twelve 30-day months plus a 13th month
 * of five or six days. Each year begins on the day the sun's true longitude reaches 180 degrees at
 * one fixed location. ComputeYearStart finds that day, and ToJulianDay and FromJulianDay build on
 * it, so month and day follow by plain arithmetic from the year start. A year is leap when day 6
 * of month 13 is a valid date. The static constructor fills the settings, name lists and location
 * before any member reads them.
 */
using System;
using Telvozo.MyFamilyTree;
using CalendarConversion2;
using CalendarText;
using DateDisplay;
using Ephemeris;
using fw;
using Localization3;
using Numerics;

namespace CalendarSystems
{
    internal class PersianCalendar2 : CalendarConverter
    {
        /// <summary>
        /// Held as object and cast back by the getters; all four are set only in the static
        /// constructor.
        /// </summary>
        static readonly object Settings;
        static readonly object Names;
        static readonly object Month13Names;
        static readonly object EquinoxLocation;

        internal override CalendarSettings GetSettings()
        {
            return (CalendarSettings)Settings;
        }

        internal override CalendarNames GetMonthNames()
        {
            return (CalendarNames)Names;
        }

        internal override CalendarNames GetEraNames()
        {
            return (CalendarNames)Names;
        }

        /// <summary>
        /// Moves the day number forward by one day, converts it to local time at EquinoxLocation,
        /// then removes that location's offset again.
        /// </summary>
        static double LocalTime(double a)
        {
            return Astronomy.SubtractLocationOffset(Astronomy.LocalTimeAt(a + 1d, EquinoxLocation), EquinoxLocation);
        }

        /// <summary>
        /// Starts one day before the floored time of the nearest 180-degree solar term to
        /// LocalTime(a), and passes MathHelper.Min a test that holds once the sun's true longitude
        /// at a day's local time is at least 180 degrees.
        /// </summary>
        static double ComputeYearStart(double a)
        {
            double start = MathHelper.FloorValue(Astronomy.NearestSolarTermTime(180d, LocalTime(a))) - 1d;
            return MathHelper.Min(start, day => Astronomy.SunTrueLongitude(LocalTime(day)) >= 180d);
        }

        /// <summary>
        /// Day 6 of month 13 exists only in years whose month 13 has six days, so IsValidDate on
        /// that date decides the leap year.
        /// </summary>
        internal override Boolean IsLeapYear(Int32 CalendarId)
        {
            return IsValidDate(new CalendarDate(CalendarId, 13, 6, null, null, null));
        }

        internal override Int32 CountMonthsInYear(Int32 EraId)
        {
            return GetEraCount();
        }

        /// <summary>
        /// Picks a day inside the wanted year by stepping 365.242189 days per year from
        /// GetMinimumYear() + 180, finds that year's start, then adds whole 30-day months and the
        /// day; month 1 day 1 gives the year start itself, month 13 day 1 gives start + 360.
        /// </summary>
        internal override Double ToJulianDay(CalendarDate a)
        {
            return ComputeYearStart(MathHelper.FloorValue(GetMinimumYear() + 180 + 365.242189 * (a.Year - 1))) - 1d + 30 * (a.Month - 1) + a.Day;
        }

        /// <summary>
        /// The year is the rounded count of mean years between the year start and GetMinimumYear(),
        /// plus one; the offset from the year start divided by 30 gives the month and its remainder
        /// the day, so an offset of 65 gives month 3, day 6.
        /// </summary>
        internal override CalendarDate FromJulianDay(Double days)
        {
            Double yearStart = ComputeYearStart(days);
            return new CalendarDate((Int32)(MathHelper.FloorValue((yearStart - GetMinimumYear()) / 365.242189 + 0.5) + 1d), (Int32)(MathHelper.FloorValue(0.03333333333333333 * (days - yearStart)) + 1d), (Int32)(MathHelper.Modulo(days - yearStart, 30d) + 1d), null, null, null);
        }

        /// <summary>
        /// Returns 10 for months 1 to 12, and for month 13 returns that month's length in the given
        /// year.
        /// </summary>
        internal override Int32 GetYearLength(Int32 CalendarId, Int32 Month)
        {
            if (Month != 13)
            {
                return 10;
            }
            Int32 RetVal;
            {
                if (IsLeapYear(CalendarId)) { RetVal = 6; }
                else { RetVal = 5; }
            }
            return RetVal;
        }

        /// <summary>
        /// Month 13 has 6 days in leap years and 5 otherwise; every other month has 30.
        /// </summary>
        internal override Int32 GetDaysInMonth2(Int32 CalendarId, Int32 Month, bool Leap)
        {
            Int32 RetVal;
            {
                if (Month == 13)
                {
                    if (IsLeapYear(CalendarId)) { RetVal = 6; }
                    else { RetVal = 5; }
                }
                else { RetVal = 30; }
            }
            return RetVal;
        }

        /// <summary>
        /// Like GetDaysInMonth2 but with no year, so month 13 reports its largest length, 6.
        /// </summary>
        internal override Int32 GetLeapMonthOffset(Int32 Month)
        {
            Int32 RetVal;
            {
                if (Month == 13) { RetVal = 6; }
                else { RetVal = 30; }
            }
            return RetVal;
        }

        /// <summary>
        /// Counts in tens within regular months and in sixes within month 13, so day 25 gives 5 and
        /// day 6 of month 13 gives 0.
        /// </summary>
        internal override Int32 GetRemainderDay(Double days)
        {
            CalendarDate date = FromJulianDay(days);
            if (date.Month != 13)
            {
                return (Int32)MathHelper.Modulo(date.Day, 10d);
            }
            return (Int32)MathHelper.Modulo(date.Day, 6d);
        }

        /// <summary>
        /// For month 13, Case indexes Month13Names, which has six entries; for any other month it
        /// indexes the ten main month names.
        /// </summary>
        internal override string FormatWeekdayName(CalendarDate Date, int Case, string Format, DateFormatting2.LeapMode FormatInfo)
        {
            string RetVal = null;
            if (Date.Month == 13)
            { RetVal = (string)((object[])Month13Names)[Case]; }
            else
            { RetVal = (string)((object[])GetMonthNames().GetMonthNames())[Case]; }
            return RetVal;
        }

        static PersianCalendar2()
        {
            CalendarSettings settings = new CalendarSettings();
            settings.Abbreviation = StringTable.GetString(175754);
            settings.SetEpoch(654415);
            settings.SetStartMonth(1);
            settings.SetStartDay(1);
            settings.SetLeapInterval(10);
            settings.SetMonthLength(13);
            settings.SetWeekLength(13);
            settings.SetCycleLength(13);
            Settings = settings;

            CalendarNames names = new CalendarNames();
            names.SetMonthNames(new String[] { StringTable.GetString(175762), StringTable.GetString(175778), StringTable.GetString(175796), StringTable.GetString(175810), StringTable.GetString(175824), StringTable.GetString(175844), StringTable.GetString(175864), StringTable.GetString(175882), StringTable.GetString(175900), StringTable.GetString(175916) });
            // Index 0 is empty so months 1 to 13 index these lists directly.
            names.SetShortMonthNamesList(new String[] { string.Empty, StringTable.GetString(175932), StringTable.GetString(175958), StringTable.GetString(175978), StringTable.GetString(175998), StringTable.GetString(176014), StringTable.GetString(176034), StringTable.GetString(176052), StringTable.GetString(176072), StringTable.GetString(176090), StringTable.GetString(176110), StringTable.GetString(176130), StringTable.GetString(176152), StringTable.GetString(176174) });
            names.SetLongMonthNamesList(new String[] { string.Empty, StringTable.GetString(176220), StringTable.GetString(176232), StringTable.GetString(176244), StringTable.GetString(176256), StringTable.GetString(176268), StringTable.GetString(176280), StringTable.GetString(176292), StringTable.GetString(176304), StringTable.GetString(176316), StringTable.GetString(176328), StringTable.GetString(176340), StringTable.GetString(176354), StringTable.GetString(176366) });
            names.SetDayNamesShort(new String[] { StringTable.GetString(176378), StringTable.GetString(97102) });
            Names = names;

            Month13Names = new string[] { StringTable.GetString(176394), StringTable.GetString(176440), StringTable.GetString(176476), StringTable.GetString(176506), StringTable.GetString(176540), StringTable.GetString(176578) };

            // This location drives LocalTime; its time-zone offset of 1/24 of a day is one hour.
            Location location = new Location();
            location.Latitude = Astronomy.EvaluatePolynomial3(48d, 50d, 11d);
            location.Longitude = Astronomy.EvaluatePolynomial3(2d, 20d, 15d);
            location.SetElevation(27d);
            location.SetTimeZoneOffset(1 / 24.0);
            EquinoxLocation = location;
        }
    }
}

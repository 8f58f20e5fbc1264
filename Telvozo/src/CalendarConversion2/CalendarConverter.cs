/*
 * Maps calendar dates to and from a continuous day number and builds month arithmetic, validation,
 * UI conversion and text formatting on top of the two abstract conversions. Most derived values,
 * such as month counts, month lengths, the previous month and date addition, come from probing:
 * turning a date into a day number, stepping through days and converting back. A subclass
 * therefore needs ToJulianDay and FromJulianDay to agree with each other. Calendar constants come
 * from the settings object reached through GetSettings, and text comes from the month and era name
 * objects; formatting methods match the format string against string-table entries to choose the
 * output. Years are stored with a year 0 before year 1 and are turned into positive era-style
 * years only at the UI boundary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DateDisplay;
using Localization3;

namespace CalendarConversion2
{
    internal abstract partial class CalendarConverter
    {
        /// <summary>
        /// Created in the constructor and returned only by GetCalendarSettings, so every
        /// settings-based accessor below reads it unless a converter overrides one of the methods
        /// in the settings chain.
        /// </summary>
        private readonly fw.CalendarSettings settings;
        /// <summary>
        /// Used for every LeapMode other than Default in FormatMonth, FormatWeekdayName and
        /// GetNameArray, and for the AlternateNarrow and fallback cases of the era formatting.
        /// </summary>
        private readonly CalendarText.CalendarNames monthNames;
        /// <summary>
        /// Chosen when the mode is LeapMode.Default, and for the Default and DefaultNarrow cases of
        /// the era formatting.
        /// </summary>
        private readonly CalendarText.CalendarNames eraNames;
        /// <summary>
        /// Null until SetCulture is called; within this class only GetCulture reads it, and the
        /// formatting methods use CultureInfo.CurrentCulture instead.
        /// </summary>
        private System.Globalization.CultureInfo culture;
        /// <summary>
        /// GetSettings is the method every constant accessor and range check calls, so it must
        /// return a non-null settings object.
        /// </summary>
        internal virtual fw.CalendarSettings GetSettings()
        {
            return __n1fdec0a3db0b5b441e990566();
        }

        // The converters override the settings, the day-number conversions, the leap-year test,
        // the month position and the date from UI values under several names; each name below
        // hands on to the next, so whichever one a converter overrides is the one used. Where a
        // converter and its base override different names, the name nearer the start of the
        // chain is the derived one's.
        internal virtual fw.CalendarSettings __n1fdec0a3db0b5b441e990566()
        {
            return Settings;
        }

        internal virtual fw.CalendarSettings Settings
        {
            get { return GetCalendarSettings(); }
        }

        internal virtual fw.CalendarSettings GetCalendarSettings()
        {
            return settings;
        }

        /// <summary>
        /// Every probe in this class depends on this method and FromJulianDay undoing each other
        /// for valid dates, and IsValidDate treats any mismatch in that round trip as an invalid
        /// date.
        /// </summary>
        internal abstract double ToJulianDay(Telvozo.MyFamilyTree.CalendarDate date);

        internal abstract Telvozo.MyFamilyTree.CalendarDate FromJulianDay(double julianDay);

        /// <summary>
        /// True when the year is a leap year.
        /// </summary>
        internal virtual bool IsLeapYear(int year)
        {
            // The base class treats no year as leap, so converters with leap years must override
            // this.
            return false;
        }

        /// <summary>
        /// Does a full date conversion just to read the year, so it costs as much as FromJulianDay.
        /// </summary>
        internal virtual int GetYearOfDay(double julianDay)
        {
            return FromJulianDay(julianDay).Year;
        }

        internal virtual CalendarText.CalendarNames GetMonthNames()
        {
            return monthNames;
        }

        internal virtual CalendarText.CalendarNames GetEraNames()
        {
            return eraNames;
        }

        internal string Abbreviation
        {
            get
            {
                return GetSettings().Abbreviation;
            }
        }

        /// <summary>
        /// Each of these accessors reads GetSettings again on every call, so an override anywhere
        /// in the settings chain takes effect at once.
        /// </summary>
        internal int GetMinimumYear()
        {
            return GetSettings().GetMinimumYear();
        }

        internal int GetYearsInCycle()
        {
            return GetSettings().GetYearsInCycle();
        }

        internal int GetMonthsPerYear()
        {
            return GetSettings().GetMonthsPerYear();
        }

        internal int GetMonthLength()
        {
            return GetSettings().GetMonthLength();
        }

        internal int GetEraCount()
        {
            return GetSettings().GetEraCount();
        }

        internal int GetDaysPerWeek()
        {
            return GetSettings().GetDaysPerWeek();
        }

        internal int GetLeapMonthIndex()
        {
            return GetSettings().GetLeapMonthIndex();
        }

        internal virtual int GetMinimumEra()
        {
            return 1;
        }

        internal System.Globalization.CultureInfo GetCulture()
        {
            return culture;
        }

        internal void SetCulture(System.Globalization.CultureInfo value)
        {
            culture = value;
        }

        internal virtual bool SupportsLeapMonths()
        {
            return false;
        }

        internal virtual bool SupportsLeapDays()
        {
            return false;
        }

        internal virtual bool IsSolar()
        {
            return false;
        }

        /// <summary>
        /// Builds day 1 of the month numbered by the settings' GetYearsInCycle value in that year,
        /// with no leap flag or era, and converts it to a day number.
        /// </summary>
        internal virtual double GetYearStartDay(int year)
        {
            return ToJulianDay(new Telvozo.MyFamilyTree.CalendarDate(year, GetYearsInCycle(), 1, null, null, null));
        }

        internal virtual double GetYearEndDay(int year)
        {
            // A year ends the day before the next one starts. For example, if year 5 starts on day
            // 100 and year 6 on day 465, year 5 ends on day 464.
            return GetYearStartDay(year + 1) - 1d;
        }

        internal virtual System.Tuple<double, double> GetYearRange(int year)
        {
            return new System.Tuple<double, double>(GetYearStartDay(year), GetYearEndDay(year));
        }

        internal virtual double GetMonthStartDay(int year, int month, bool isLeapMonth)
        {
            // Day 1 of the month, with era left unset, so the converter's default era applies.
            return ToJulianDay(new Telvozo.MyFamilyTree.CalendarDate(year, month, 1, null, isLeapMonth, null));
        }

        internal virtual double GetMonthEndDay(int year, int month, bool isLeapMonth)
        {
            // The end is the start plus the length minus one. For example, a 30-day month starting
            // on day 1000 ends on day 1029.
            int daysInMonth = GetDaysInMonth2(year, month, isLeapMonth);
            return GetMonthStartDay(year, month, isLeapMonth) + daysInMonth - 1d;
        }

        /// <summary>
        /// Counts the months in a year by stepping 28 days at a time from the year's first day. It
        /// adds one each time the converted month number or leap flag differs from the last one
        /// seen, and it stops once the year changes. It starts at 1 to count the first month. A
        /// month shorter than 28 days could be stepped over, so the count relies on every month
        /// having at least 28 days.
        /// </summary>
        internal virtual int CountMonthsInYear(int year)
        {
            int count = 1;
            Telvozo.MyFamilyTree.CalendarDate date = FromJulianDay(GetYearStartDay(year));
            bool isLeapMonth = date.IsLeapMonth;
            int month = date.Month;
            do
            {
                double day = ToJulianDay(date);
                day += 28d;
                date = FromJulianDay(day);
                // Steps that land in the same month, or in the next year, do not add to the count.
                if (date.Year == year && (date.Month != month || date.IsLeapMonth != isLeapMonth))
                {
                    month = date.Month;
                    isLeapMonth = date.IsLeapMonth;
                    count++;
                }
            }
            while (date.Year == year);
            return count;
        }

        /// <summary>
        /// The day before this month's first day falls in the previous month, so the converter
        /// decides which month and year that is, even across a year boundary. That month's first
        /// day is then looked up and converted.
        /// </summary>
        internal virtual Telvozo.MyFamilyTree.CalendarDate GetPreviousMonthStart(Telvozo.MyFamilyTree.CalendarDate date)
        {
            double lastDayOfPreviousMonth = GetMonthStartDay(date.Year, date.Month, date.IsLeapMonth) - 1d;
            Telvozo.MyFamilyTree.CalendarDate previousMonth = FromJulianDay(lastDayOfPreviousMonth);
            double previousMonthStart = GetMonthStartDay(previousMonth.Year, previousMonth.Month, previousMonth.IsLeapMonth);
            return FromJulianDay(previousMonthStart);
        }

        /// <summary>
        /// Finds the month's last day as the value Numerics.MathHelper.Max returns for a predicate
        /// that accepts only days converting to the same month number and leap flag. The length is
        /// that day minus the start plus one, so a returned day of start+29 gives 30.
        /// </summary>
        internal virtual int GetDaysInMonth2(int year, int month, bool isLeapMonth)
        {
            double monthStart = GetMonthStartDay(year, month, isLeapMonth);
            return (int)(Numerics.MathHelper.Max((int)monthStart, day =>
            {
                Telvozo.MyFamilyTree.CalendarDate date = FromJulianDay(day);
                if (month != date.Month)
                {
                    return false;
                }
                return isLeapMonth == date.IsLeapMonth;
            }) - monthStart + 1d);
        }

        internal virtual int GetLeapMonthOffset(int year)
        {
            return 0;
        }

        /// <summary>
        /// Adds months first. Because years may hold different numbers of months, a month past the
        /// year's count is reduced one year at a time by that year's own count; for example, month
        /// 14 of a 12-month year becomes month 2 of the next year, and month -1 adds the previous
        /// year's count. Years are added next, the month is clamped to the target year's count, and
        /// the day is clamped to the month's length. Days are added last through the day number, so
        /// overflowing days are carried by the converter.
        /// </summary>
        internal virtual Telvozo.MyFamilyTree.CalendarDate Add(int years, int months, int days, Telvozo.MyFamilyTree.CalendarDate date)
        {
            int day = date.Day;
            int year = date.Year;
            // GetMonth gives the month's position in the year, so a converter with leap months can
            // count a leap month as its own step.
            int month = GetMonth(date) + months;
            if (month > 0)
            {
                int monthsInYear = CountMonthsInYear(year);
                while (month - monthsInYear > 0)
                {
                    month -= monthsInYear;
                    year++;
                    monthsInYear = CountMonthsInYear(year);
                }
            }
            else
            {
                while (month <= 0)
                {
                    month += CountMonthsInYear(year - 1);
                    year--;
                }
            }
            year += years;
            int monthsInTargetYear = CountMonthsInYear(year);
            if (month > monthsInTargetYear)
            {
                month = monthsInTargetYear;
            }
            // CreateDate turns the position back into a month number and leap flag, which is why
            // both are read back from it rather than reused.
            Telvozo.MyFamilyTree.CalendarDate monthDate = CreateDate(year, month);
            month = monthDate.Month;
            bool isLeapMonth = monthDate.IsLeapMonth;
            // Clamps the day. For example, day 30 moved into a 29-day month becomes 29 before the
            // days are added.
            int daysInMonth = GetDaysInMonth2(year, month, isLeapMonth);
            if (day > daysInMonth)
            {
                day = daysInMonth;
            }
            double julianDay = ToJulianDay(new Telvozo.MyFamilyTree.CalendarDate(year, month, day, null, isLeapMonth, null)) + days;
            return FromJulianDay(julianDay);
        }

        internal virtual Telvozo.MyFamilyTree.CalendarDate CreateDate(int year, int month)
        {
            // The base class treats the position as the month number itself, with no leap flag.
            return new Telvozo.MyFamilyTree.CalendarDate(year, month, 1, null, null, null);
        }

        internal virtual int GetMonth(Telvozo.MyFamilyTree.CalendarDate date)
        {
            return GetMonthOrdinal(date);
        }

        internal virtual int GetMonthOrdinal(Telvozo.MyFamilyTree.CalendarDate date)
        {
            return __n104fe48ab9c29f409fadabff(date);
        }

        internal virtual int __n104fe48ab9c29f409fadabff(Telvozo.MyFamilyTree.CalendarDate date)
        {
            return date.Month;
        }

        /// <summary>
        /// ToUIDate reads the displayed month through this method; the base class shows the stored
        /// month unchanged.
        /// </summary>
        internal virtual int GetUIMonth(Telvozo.MyFamilyTree.CalendarDate date)
        {
            return date.Month;
        }

        internal virtual Telvozo.MyFamilyTree.CalendarDate FromUIDate(int? year, int month, int? day, int era, bool isLeapMonth, bool isLeapDay)
        {
            return __n130dec46f4e5b33100952153(year, month, day, era, isLeapMonth, isLeapDay);
        }

        internal virtual Telvozo.MyFamilyTree.CalendarDate __n130dec46f4e5b33100952153(int? year, int month, int? day, int era, bool isLeapMonth, bool isLeapDay)
        {
            return CreateDate(year, month, day, era, isLeapMonth, isLeapDay);
        }

        internal virtual Telvozo.MyFamilyTree.CalendarDate CreateDate(int? year, int month, int? day, int era, bool isLeapMonth, bool isLeapDay)
        {
            return FromUIValues(year, month, day, era, isLeapMonth, isLeapDay);
        }

        internal virtual int GetDay(Telvozo.MyFamilyTree.CalendarDate date)
        {
            return date.Day;
        }

        /// <summary>
        /// The base class ignores both arguments and returns the settings' month length.
        /// </summary>
        internal virtual int GetYearLength(int year, int month)
        {
            return GetMonthLength();
        }

        /// <summary>
        /// The weekday helpers below rely on this, so their cycle length is the settings' month
        /// length. For example, with a length of 7, day 100 gives 2.
        /// </summary>
        internal virtual int GetRemainderDay(double day)
        {
            return (int)Numerics.MathHelper.Modulo(day, GetMonthLength());
        }

        internal virtual Telvozo.MyFamilyTree.CalendarDate FromUIValues(int? year, int month, int? day, int era, bool isLeapMonth, bool isLeapDay)
        {
            // A missing year or day becomes 0.
            Telvozo.MyFamilyTree.CalendarDate date = new Telvozo.MyFamilyTree.CalendarDate(year.GetValueOrDefault(), month, day.GetValueOrDefault(), era, isLeapMonth, isLeapDay);
            // Era 0 turns the positive UI year y into 1 - y. For example, UI year 1 becomes 0 and
            // year 44 becomes -43; other eras keep the year as entered.
            if (era == 0)
            {
                date.Year *= -1;
                date.Year++;
            }
            return date;
        }

        internal virtual Telvozo.MyFamilyTree.UIDate ToUIDate(Telvozo.MyFamilyTree.CalendarDate date)
        {
            int year = date.Year;
            // This undoes FromUIValues: a year at or below 0 becomes 1 - year, so 0 shows as 1 and
            // -43 shows as 44. The era is copied from the date, not worked out from the sign of
            // the year.
            if (date.Year <= 0)
            {
                year--;
                year *= -1;
            }
            return new Telvozo.MyFamilyTree.UIDate(year, GetUIMonth(date), date.Day, date.Era, date.IsLeapMonth, date.IsLeapDay);
        }

        internal double GetDayDifference(Telvozo.MyFamilyTree.CalendarDate from, Telvozo.MyFamilyTree.CalendarDate to)
        {
            // The result is positive when to has the larger day number.
            return ToJulianDay(to) - ToJulianDay(from);
        }

        /// <summary>
        /// A date is valid only if its round trip through the day number gives back the same day,
        /// month, year and both leap flags. A different era is accepted only when the given era is
        /// at least 1 and the converted era is not lower. For example, era 2 coming back as 3
        /// passes, but era 0 coming back as 1 fails.
        /// </summary>
        internal virtual bool IsValidDate(Telvozo.MyFamilyTree.CalendarDate date)
        {
            double julianDay = ToJulianDay(date);
            Telvozo.MyFamilyTree.CalendarDate roundTrip = FromJulianDay(julianDay);
            if (date.Day != roundTrip.Day || date.Month != roundTrip.Month || date.Year != roundTrip.Year)
            {
                return false;
            }
            if (date.Era != roundTrip.Era && (date.Era < 1 || roundTrip.Era < date.Era))
            {
                return false;
            }
            if (date.IsLeapMonth != roundTrip.IsLeapMonth)
            {
                return false;
            }
            return date.IsLeapDay == roundTrip.IsLeapDay;
        }

        /// <summary>
        /// Counts days from the local clock's date so that January 1 of year 1 is day 1. It adds
        /// 365 days for each earlier year plus one for each earlier leap year (every fourth year,
        /// except centuries not divisible by 400). floor((367m - 362)/12) approximates the days in
        /// the months before month m. The correction trims that by 2 after February in common
        /// years, by 1 in leap years, and by 0 in January and February. For example, March 1 of
        /// year 1 gives 0 + 61 - 2 + 1 = 60.
        /// </summary>
        internal static double GetCurrentJulianDay()
        {
            System.DateTime now = System.DateTime.Now;
            int correction;
            if (now.Month <= 2)
            {
                correction = 0;
            }
            else if (Numerics.MathHelper.Modulo(now.Year, 4d) == 0d && (Numerics.MathHelper.Modulo(now.Year, 100d) != 0d || Numerics.MathHelper.Modulo(now.Year, 400d) == 0d))
            {
                correction = -1;
            }
            else
            {
                correction = -2;
            }
            return 365d * (now.Year - 1)
                + Numerics.MathHelper.FloorValue((now.Year - 1) / 4d)
                - Numerics.MathHelper.FloorValue((now.Year - 1) / 100d)
                + Numerics.MathHelper.FloorValue((now.Year - 1) / 400d)
                + Numerics.MathHelper.FloorValue(0.08333333333333333 * (367 * now.Month - 362))
                + correction
                + now.Day;
        }

        internal double GetWeekdayOnOrBefore(int weekday, double day)
        {
            // Returns the latest day, no later than the given day, whose remainder matches the
            // weekday. For example, with a cycle of 7, weekday 0 and day 10, it returns 10 - 3 =
            // 7.
            return day - GetRemainderDay(day - weekday);
        }

        internal double GetSaturdayNear(int weekday, double day)
        {
            // Shifting the day by 6 before searching gives the matching day on or after the given
            // day.
            return GetWeekdayOnOrBefore(weekday, day + 6d);
        }

        internal double GetSundayNear(int weekday, double day)
        {
            // Shifting by 7 gives the matching day strictly after the given day.
            return GetWeekdayOnOrBefore(weekday, day + 7d);
        }

        internal double GetPreviousDayOf(int weekday, double day)
        {
            // Shifting by -1 gives the matching day strictly before the given day.
            return GetWeekdayOnOrBefore(weekday, day - 1d);
        }

        internal double GetWednesdayNear(int weekday, double day)
        {
            // Shifting by 3 gives the matching day within three days either side of the given day.
            return GetWeekdayOnOrBefore(weekday, day + 3d);
        }

        /// <summary>
        /// Returns empty for an era outside the settings' limit or for era 1. Otherwise the mode
        /// picks the array: Default and DefaultNarrow use the era names, AlternateNarrow and any
        /// other mode use the month names, and the chosen array is indexed by the UI era.
        /// </summary>
        internal virtual string FormatEra(Telvozo.MyFamilyTree.CalendarDate date, DateFormatting2.LeapMode mode)
        {
            Telvozo.MyFamilyTree.UIDate uiDate = ToUIDate(date);
            if (!IsEraInRange(uiDate.Era))
            {
                return string.Empty;
            }
            if (uiDate.Era == 1)
            {
                return string.Empty;
            }
            switch (mode)
            {
                case DateFormatting2.LeapMode.Default:
                    return GetEraNames().GetDayNamesShort()[uiDate.Era];
                case DateFormatting2.LeapMode.DefaultNarrow:
                    return GetEraNames().GetDayNamesNarrow()[uiDate.Era];
                case DateFormatting2.LeapMode.AlternateNarrow:
                    return GetMonthNames().GetDayNamesNarrow()[uiDate.Era];
                default:
                    return GetMonthNames().GetDayNamesShort()[uiDate.Era];
            }
        }

        internal bool IsEraInRange(int era)
        {
            if (era < 0)
            {
                return false;
            }
            // The lower bound 0 is inclusive and the settings' era limit is exclusive.
            return era < GetSettings().GetEraLimit();
        }

        internal virtual string FormatYear(Telvozo.MyFamilyTree.CalendarDate date, string format, DateFormatting2.LeapMode mode)
        {
            Telvozo.MyFamilyTree.UIDate uiDate = ToUIDate(date);
            string result;
            // Each recognised string-table format has its own composite format applied to the UI
            // year with the current culture; any other format gives an empty string.
            if (format == StringTable.GetString(83488))
            {
                result = string.Format(System.Globalization.CultureInfo.CurrentCulture, StringTable.GetString(56196), uiDate.Year);
            }
            else if (format == StringTable.GetString(88042))
            {
                result = string.Format(System.Globalization.CultureInfo.CurrentCulture, StringTable.GetString(175684), uiDate.Year);
            }
            else if (format == StringTable.GetString(88052))
            {
                result = string.Format(System.Globalization.CultureInfo.CurrentCulture, StringTable.GetString(175700), uiDate.Year);
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }

        internal virtual string FormatCycleYear(Telvozo.MyFamilyTree.CalendarDate date, string format, DateFormatting2.LeapMode mode, int cycle, int yearInCycle)
        {
            // The base class has no cycle years, so it returns empty for any input.
            return string.Empty;
        }

        internal virtual string FormatMonth(Telvozo.MyFamilyTree.CalendarDate date, string format, DateFormatting2.LeapMode mode)
        {
            // Called first so a converter can refresh its name tables for the current culture
            // before any name is read.
            OnCultureChanged(System.Globalization.CultureInfo.CurrentCulture);
            Telvozo.MyFamilyTree.UIDate uiDate = ToUIDate(date);
            // A month outside the range gives an empty string rather than reading past the name
            // array.
            if (!IsMonthInRange(uiDate.Month))
            {
                return string.Empty;
            }
            CalendarText.CalendarNames names = mode == DateFormatting2.LeapMode.Default ? GetEraNames() : GetMonthNames();
            if (format == StringTable.GetString(37218))
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, StringTable.GetString(56196), uiDate.Month);
            }
            if (format == StringTable.GetString(80024))
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, StringTable.GetString(175716), uiDate.Month);
            }
            if (format == StringTable.GetString(57304))
            {
                // The long-name format reads the long array, and every format that is neither
                // numeric nor long reads the short array, both indexed by the UI month.
                return names.GetLongMonthNames()[uiDate.Month];
            }
            return names.GetShortMonthNames()[uiDate.Month];
        }

        internal bool IsMonthInRange(int month)
        {
            // Both ends are inclusive and the upper bound is the settings' leap month index. For
            // example, with an index of 13, months 0 to 13 pass.
            if (month >= 0)
            {
                return month <= GetSettings().GetLeapMonthIndex();
            }
            return false;
        }

        /// <summary>
        /// Uses the stored day directly, with no UI conversion; one of two numeric formats is
        /// chosen, and any other format gives an empty string.
        /// </summary>
        internal virtual string FormatDay(Telvozo.MyFamilyTree.CalendarDate date, string format)
        {
            string result;
            if (format == StringTable.GetString(79014))
            {
                result = string.Format(System.Globalization.CultureInfo.CurrentCulture, StringTable.GetString(56196), date.Day);
            }
            else if (format == StringTable.GetString(29006))
            {
                result = string.Format(System.Globalization.CultureInfo.CurrentCulture, StringTable.GetString(175716), date.Day);
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// The matching string-table format selects the genitive array and any other selects the
        /// plain array. No range check is made, so weekday must be a valid index of that array.
        /// </summary>
        internal virtual string FormatWeekdayName(Telvozo.MyFamilyTree.CalendarDate date, int weekday, string format, DateFormatting2.LeapMode mode)
        {
            OnCultureChanged(System.Globalization.CultureInfo.CurrentCulture);
            CalendarText.CalendarNames names = mode == DateFormatting2.LeapMode.Default ? GetEraNames() : GetMonthNames();
            if (format == StringTable.GetString(175732))
            {
                return names.GetMonthNamesGenitive()[weekday];
            }
            return names.GetMonthNames()[weekday];
        }

        internal virtual string[] GetNameArray(string format, DateFormatting2.LeapMode mode)
        {
            OnCultureChanged(System.Globalization.CultureInfo.CurrentCulture);
            CalendarText.CalendarNames names = mode == DateFormatting2.LeapMode.Default ? GetEraNames() : GetMonthNames();
            // The same three formats that FormatMonth handles as numeric or long receive the long
            // array; every other format receives the short array.
            if (format == StringTable.GetString(37218) || format == StringTable.GetString(80024) || format == StringTable.GetString(57304))
            {
                return names.GetLongMonthNames();
            }
            return names.GetShortMonthNames();
        }

        internal virtual string[] GetEraNameArray(DateFormatting2.LeapMode mode)
        {
            // Uses the same mode-to-array mapping as FormatEra, but returns the whole array.
            OnCultureChanged(System.Globalization.CultureInfo.CurrentCulture);
            switch (mode)
            {
                case DateFormatting2.LeapMode.Default:
                    return GetEraNames().GetDayNamesShort();
                case DateFormatting2.LeapMode.DefaultNarrow:
                    return GetEraNames().GetDayNamesNarrow();
                case DateFormatting2.LeapMode.AlternateNarrow:
                    return GetMonthNames().GetDayNamesNarrow();
                default:
                    return GetMonthNames().GetDayNamesShort();
            }
        }

        /// <summary>
        /// Does nothing here; the formatting methods call it with the current culture before each
        /// name lookup, so a converter can override it to reload names.
        /// </summary>
        internal virtual void OnCultureChanged(System.Globalization.CultureInfo value)
        {
        }

        /// <summary>
        /// Returns 1 when second comes later and -1 when it comes earlier. A leap month counts as
        /// half a step after its base month, so leap month 3 (3.5) sorts between months 3 and 4.
        /// </summary>
        internal int CompareMonths(Telvozo.MyFamilyTree.CalendarDate first, Telvozo.MyFamilyTree.CalendarDate second)
        {
            double firstMonth = GetMonthWithLeapHalf(first);
            double secondMonth = GetMonthWithLeapHalf(second);
            if (firstMonth == secondMonth)
            {
                return 0;
            }
            if (secondMonth > firstMonth)
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// Uses the same sign convention as CompareMonths, with a leap day placed half a step after
        /// its base day.
        /// </summary>
        internal int CompareDays(Telvozo.MyFamilyTree.CalendarDate first, Telvozo.MyFamilyTree.CalendarDate second)
        {
            double firstDay = GetDayWithLeapHalf(first);
            double secondDay = GetDayWithLeapHalf(second);
            if (firstDay == secondDay)
            {
                return 0;
            }
            if (secondDay > firstDay)
            {
                return 1;
            }
            return -1;
        }

        internal virtual double GetMonthWithLeapHalf(Telvozo.MyFamilyTree.CalendarDate date)
        {
            if (date.IsLeapMonth)
            {
                return date.Month + 0.5;
            }
            return date.Month;
        }

        internal virtual double GetDayWithLeapHalf(Telvozo.MyFamilyTree.CalendarDate date)
        {
            if (date.IsLeapDay)
            {
                return date.Day + 0.5;
            }
            return date.Day;
        }

        /// <summary>
        /// Moves a day number into the given year while keeping its month, leap flags and era. The
        /// day is clamped to that month's length in the target year, so day 30 in a month that has
        /// 29 days there becomes the 29th; the result is that month's first day plus the clamped
        /// day minus one.
        /// </summary>
        internal virtual double ToJulianDayInMonth(double julianDay, int year)
        {
            Telvozo.MyFamilyTree.CalendarDate date = FromJulianDay(julianDay);
            int daysInMonth = GetDaysInMonth2(year, date.Month, date.IsLeapMonth);
            int day = date.Day <= daysInMonth ? date.Day : daysInMonth;
            return ToJulianDay(new Telvozo.MyFamilyTree.CalendarDate(year, date.Month, 1, date.Era, date.IsLeapMonth, date.IsLeapDay)) + day - 1d;
        }

        /// <summary>
        /// Starts with empty settings and name objects, and culture stays null until SetCulture is
        /// called.
        /// </summary>
        protected CalendarConverter()
        {
            settings = new fw.CalendarSettings();
            monthNames = new CalendarText.CalendarNames();
            eraNames = new CalendarText.CalendarNames();
        }
    }
}

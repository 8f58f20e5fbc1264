/*
 * Provides the shared date arithmetic and formatting for calendars. A Date is converted to a day
 * number with GetJulianDayNumberFrom and back with GetDateFromJulianDayNumber, and year lengths,
 * month lengths, date addition, validity checks and same-day-in-another-year lookups are built on
 * round trips through that numbering. Calendar constants are read through the Data property.
 * Month, day and era names come from the primary or the alternate localization data, chosen by
 * TextOption, and most name lookups call LoadLocalization first. Years are held internally with a
 * year zero and negative years, and GetUIDateFromDate turns them back into display years.
 */
using Telvozo.MyFamilyTreeLocalization;
using System;
using System.Globalization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// base class for calendar which all other calendars derive from
    /// </summary>
    internal abstract partial class CalendarBase
    {
        /// <summary>
        /// Created once in the constructor and never reassigned. The public properties read through
        /// the virtual Data, LocalizationData and AlternateLocalizationData accessors rather than
        /// these fields directly.
        /// </summary>
        readonly CalendarData _Dta;
        readonly CalendarLocalizationData _LocDta, _AltLocDta;
        CultureInfo _Culture;

        #region base properties

        /// <summary>
        /// Every calendar constant below reads through this virtual property, so an override
        /// changes all of them at once.
        /// </summary>
        internal virtual CalendarData Data { get { return GetData(); } }
        internal virtual CalendarLocalizationData LocalizationData { get { return GetLocalizationData(); } }
        internal virtual CalendarLocalizationData AlternateLocalizationData { get { return GetAlternateLocalizationData(); } }

        internal string Abbreviation { get { return Data.Abbreviation; } }
        internal int Epoch { get { return Data.Epoch; } }
        internal int FirstMonthOfYear { get { return Data.FirstMonthOfYear; } }
        internal int FirstDayOfWeek { get { return Data.FirstDayOfWeek; } }
        internal int DaysInCalendarWeek { get { return Data.DaysInCalendarWeek; } }
        internal int MonthsInCalendarYear { get { return Data.MonthsInCalendarYear; } }
        internal int MonthsInCalendarLeapYear { get { return Data.MonthsInCalendarLeapYear; } }
        internal int NamedMonthsInYear { get { return Data.NamedMonthsInYear; } }
        internal virtual int FirstYearValue { get { return 1; } }

        /// <summary>
        /// Only stored here; none of the shown formatting methods read it, and they pass
        /// LocalizationManager.CurrentUICulture to LoadLocalization instead.
        /// </summary>
        internal CultureInfo CurrentCulture { get { return this._Culture; } set { _Culture = value; } }

        #endregion

        /// <summary>
        /// base ctor.
        /// </summary>
        protected CalendarBase()
        {
            _Dta = new CalendarData();
            _LocDta = new CalendarLocalizationData();
            _AltLocDta = new CalendarLocalizationData();
            // Runs after the three data objects exist, so the instance passed in already has its
            // data fields set.
            OnInit(this);
        }

        internal static void OnInit(object instance)
        {
        }

        /// <summary>
        /// The base calendar has no leap months; leap flags are still carried through every
        /// conversion so overrides can use them.
        /// </summary>
        internal virtual bool SupportsLeapMonths()
        {
            return false;
        }

        internal virtual bool SupportsLeapDays()
        {
            return false;
        }

        #region calendar calculations

        /// <summary>
        /// jd number of first day of given year
        /// </summary>
        internal virtual double GetJulianDayNumberFrom(double year)
        {
            // The year starts at FirstMonthOfYear rather than month 1, so a calendar whose year
            // begins mid-sequence gets the right first day.
            return this.GetJulianDayNumberFrom(new Date(year, this.FirstMonthOfYear, 1, null, null, null));
        }

        /// <summary>
        /// jd number of first day of given month
        /// </summary>
        internal virtual double GetJulianDayNumberFrom(double year, double month, bool leapMonth)
        {
            return this.GetJulianDayNumberFrom(new Date(year, month, 1, null, leapMonth, null));
        }

        /// <summary>
        /// number of months in given year
        /// </summary>
        internal virtual int GetMonthsInYear(int year)
        {
            // The first month of the year is counted before the loop starts, so a year with a
            // single month gives 1.
            int count = 1;
            var date = this.GetDateFromJulianDayNumber(this.GetJulianDayNumberFrom(year));
            int month = (int)date.Month;
            bool isLeapMonth = date.IsLeapMonth;
            do
            {
                // Steps 28 days from the current date, not from the first of the month. With
                // months of at least 28 days, each step lands in the same month or the next one,
                // so no month is skipped. For a 12-month year the count rises at each new month
                // until the year changes, ending at 12.
                date = this.GetDateFromJulianDayNumber(this.GetJulianDayNumberFrom(date) + 28);
                // A leap month with the same number as the month before it still counts as a new
                // month, because the leap flag differs.
                if (date.Year == year && (date.Month != month || date.IsLeapMonth != isLeapMonth))
                {
                    month = (int)date.Month;
                    isLeapMonth = date.IsLeapMonth;
                    count++;
                }
            }
            while (date.Year == year);
            return count;
        }

        /// <summary>
        /// first day of the month before the month of given date
        /// </summary>
        internal virtual Date GetFirstDayOfPreviousMonth(Date date)
        {
            // One day before the first of the given month is the last day of the previous month.
            // That works even across a year boundary or a leap month.
            var lastDayOfPreviousMonth = this.GetDateFromJulianDayNumber(this.GetJulianDayNumberFrom(date.Year, date.Month, date.IsLeapMonth) - 1);
            var jdn = this.GetJulianDayNumberFrom(lastDayOfPreviousMonth.Year, lastDayOfPreviousMonth.Month, lastDayOfPreviousMonth.IsLeapMonth);
            return this.GetDateFromJulianDayNumber(jdn);
        }

        /// <summary>
        /// get number of days in month
        /// </summary>
        /// <param name="year">year of month</param>
        /// <param name="month"></param>
        /// <param name="leap">if month is leap month</param>
        /// <returns></returns>
        internal virtual int GetDaysInMonth(int year, int month, bool leap)
        {
            var firstDay = this.GetJulianDayNumberFrom(year, month, leap);
            // MathExtensions.Max receives the first day and a test that a day number still lies in
            // the same month with the same leap flag. The subtraction treats its result as the
            // month's last day, so a last day of N+29 gives 30 days.
            return (int)MathExtensions.Max(firstDay, new Func<double, bool>(x => {
                var date = this.GetDateFromJulianDayNumber(x);
                return month == date.Month && leap == date.IsLeapMonth;
            })) - (int)firstDay + 1;
        }

        #endregion

        #region convert date

        internal virtual Date Add(int years, int months, int days, Date date)
        {
            int day = (int)date.Day;
            int year = (int)date.Year;
            // GetMonthFromDate is the month position used for the arithmetic and is virtual, so a
            // calendar can count leap months as ordinary positions in the year.
            int month = this.GetMonthFromDate(date) + months;
            // Normalizes the month into the year. With 12-month years, month 11 plus 3 gives 14,
            // which becomes month 2 of the next year.
            if (month > 0)
            {
                int monthsInYear = this.GetMonthsInYear(year);
                while (month - monthsInYear > 0)
                {
                    month -= monthsInYear;
                    year++;
                    monthsInYear = this.GetMonthsInYear(year);
                }
            }
            else
            {
                // Borrows whole years backwards, using each earlier year's own month count. For
                // example, month 1 minus 1 gives 0, which becomes month 12 of the previous year in
                // a 12-month calendar.
                while (month <= 0)
                {
                    month += this.GetMonthsInYear(year - 1);
                    year--;
                }
            }
            // Years are added only after the months are normalized. The month is then clamped,
            // because the target year may have fewer months.
            year += years;
            int monthsInTargetYear = this.GetMonthsInYear(year);
            if (month > monthsInTargetYear)
            {
                month = monthsInTargetYear;
            }
            // NewDate maps the month position back to a real month number and leap flag, which can
            // differ from the position in a calendar with leap months.
            var firstOfMonth = this.NewDate(year, month);
            month = (int)firstOfMonth.Month;
            bool isLeapMonth = firstOfMonth.IsLeapMonth;
            int daysInMonth = this.GetDaysInMonth(year, month, isLeapMonth);
            // Clamps the day to the month's length, so the 31st plus one month in a 12-month
            // calendar lands on the last day of the next month. Only after that is the day offset
            // added.
            if (day > daysInMonth)
            {
                day = daysInMonth;
            }
            // Adding the days through the day number lets any day count cross month and year
            // boundaries.
            double jd = this.GetJulianDayNumberFrom(new Date(year, month, day, null, isLeapMonth, null)) + days;
            return this.GetDateFromJulianDayNumber(jd);
        }

        internal virtual Date NewDate(int year, int month)
        {
            return new Date(year, month, 1, null, null, null);
        }

        internal virtual int GetMonthFromDate(Date date)
        {
            return (int)date.Month;
        }

        internal virtual int GetDayFromDate(Date date)
        {
            return (int)date.Day;
        }

        internal virtual int NumberOfDaysOfWeek(double jdn, int month)
        {
            return this.DaysInCalendarWeek;
        }

        internal virtual double ModuloDaysInWeek(double jdn)
        {
            return MathExtensions.Modulo(jdn, this.DaysInCalendarWeek);
        }

        internal virtual Date GetDateFromDateTimeParams(double? year, double month, double? day, int era, bool leapMonth, bool leapDay)
        {
            // A missing year or day, or a month of 0 or less, yields default(Date) rather than an
            // exception.
            if ((year == null) || (day == null) || (month <= 0))
            {
                return default(Date);
            }
            Date result = new Date(year.Value, month, day.Value, era, leapMonth, leapDay);
            // Era 0 is stored as 1 minus the year, so era-0 year 1 becomes 0 and year 44 becomes
            // -43. GetUIDateFromDate reverses this.
            if (era == 0)
            {
                result.Year *= -1;
                result.Year++;
            }
            return result;
        }

        #endregion

        #region get components from date

        internal virtual UIDate GetUIDateFromDate(Date date)
        {
            var year = date.Year;
            // Turns year 0 back into 1 and year -43 into 44. Positive years pass through
            // unchanged.
            if (date.Year <= 0)
            {
                year--;
                year *= -1;
            }
            return new UIDate(year, date.Month, date.Day, date.Era, date.IsLeapMonth, date.IsLeapDay);
        }
        #endregion

        internal double GetDaysBetween(Date date1, Date date2)
        {
            // Positive when date2 is later than date1.
            return this.GetJulianDayNumberFrom(date2) - this.GetJulianDayNumberFrom(date1);
        }

        #region comparison

        /// <summary>
        /// checks whether the date survives a conversion to jd number and back
        /// </summary>
        internal virtual bool IsValid(Date date)
        {
            // Round-trips the date through the day number; an impossible date such as day 31 of a
            // shorter month comes back as a different day.
            var converted = this.GetDateFromJulianDayNumber(this.GetJulianDayNumberFrom(date));
            if (date.Day != converted.Day || date.Month != converted.Month || date.Year != converted.Year)
            {
                return false;
            }
            // A different era is accepted only when the given era is at least 1 and the converted
            // era is not lower. So era 1 that comes back as 2 passes, while era 0 that comes back
            // as 1 fails.
            if (date.Era != converted.Era && (date.Era < 1 || converted.Era < date.Era))
            {
                return false;
            }
            return date.IsLeapMonth == converted.IsLeapMonth && date.IsLeapDay == converted.IsLeapDay;
        }

        internal double GetJulianDayNumberFromLocal()
        {
            // Counts days from the current local date in the proleptic Gregorian calendar, so that
            // 1 January of year 1 gives 1. The leading terms count the days in all earlier years,
            // leap years included.
            var today = DateTime.Now;
            int correction;
            // The month term assumes February has 30 days, so later months are corrected by -1 in
            // leap years and -2 otherwise. In a common year, 1 March gives floor(739/12) = 61,
            // minus 2, plus 1, which is day 60 of the year.
            if (today.Month <= 2)
            {
                correction = 0;
            }
            else if (MathExtensions.Modulo(today.Year, 4d) == 0d && (MathExtensions.Modulo(today.Year, 100d) != 0d || MathExtensions.Modulo(today.Year, 400d) == 0d))
            {
                correction = -1;
            }
            else
            {
                correction = -2;
            }
            return 365d * (today.Year - 1) + Math.Floor((today.Year - 1) / 4d) - Math.Floor((today.Year - 1) / 100d) + Math.Floor((today.Year - 1) / 400d) + Math.Floor(0.08333333333333333 * (367 * today.Month - 362)) + correction + today.Day;
        }

        #endregion

        #region day of week calculations

        internal double DayOfWeekOnOrBefore(int dayOfWeek, double jdn)
        {
            // Goes back to the nearest day with the given weekday value. With a 7-day week and
            // dayOfWeek 3, day 12 gives 12 - (9 mod 7) = 10, and day 10 stays 10.
            return jdn - this.ModuloDaysInWeek(jdn - dayOfWeek);
        }

        internal double DayOfWeekOnOrAfter(int dayOfWeek, double jdn)
        {
            // The fixed offsets 6, 7, -1 and 3 in these helpers match a seven-day week. Adding 6
            // and then searching backwards finds the first matching day on or after jdn.
            return DayOfWeekOnOrBefore(dayOfWeek, jdn + 6);
        }

        internal double DayOfWeekAfter(int dayOfWeek, double jdn)
        {
            return DayOfWeekOnOrBefore(dayOfWeek, jdn + 7);
        }

        internal double DayOfWeekBefore(int dayOfWeek, double jdn)
        {
            return DayOfWeekOnOrBefore(dayOfWeek, jdn - 1);
        }

        internal double DayOfWeekNearest(int dayOfWeek, double jdn)
        {
            // Searching back from jdn+3 picks the matching day within three days on either side.
            return DayOfWeekOnOrBefore(dayOfWeek, jdn + 3);
        }

        #endregion

        #region utilities

        internal virtual string GetEraNameFromDate(Date date, DateFormatter.TextOption textOption)
        {
            var uiDate = this.GetUIDateFromDate(date);
            // Era 1 gets no name. For the other eras, Complete and Long use the alternate-form
            // arrays, and Short and the default use the plain arrays. Unlike the other name
            // lookups, this method does not call LoadLocalization first.
            if (uiDate.Era == 1)
            {
                return string.Empty;
            }
            switch (textOption)
            {
                case DateFormatter.TextOption.Complete:
                    return LocalizationData.EraNamesAlt[uiDate.Era];

                case DateFormatter.TextOption.Short:
                    return AlternateLocalizationData.EraNames[uiDate.Era];

                case DateFormatter.TextOption.Long:
                    return AlternateLocalizationData.EraNamesAlt[uiDate.Era];
            }
            return LocalizationData.EraNames[uiDate.Era];
        }

        internal virtual string GetYearString(Date date, int value, string formatString)
        {
            var uiDate = this.GetUIDateFromDate(date);
            // The format strings pad the year but never truncate it, so "y" turns 5 into "05" and
            // leaves 12345 as "12345". Any format other than "y", "yyyy" and "yyyyy" returns an
            // empty string.
            if (formatString == "y")
            {
                return string.Format("{0:00}", (int)uiDate.Year);
            }
            if (formatString == "yyyy")
            {
                return string.Format("{0:0000}", (int)uiDate.Year);
            }
            if (formatString == "yyyyy")
            {
                return string.Format("{0:00000}", (int)uiDate.Year);
            }
            return string.Empty;
        }

        internal virtual string GetMonthOfYearString(Date date, string formatString, DateFormatter.TextOption textOption)
        {
            this.LoadLocalization(LocalizationManager.CurrentUICulture);
            var uiDate = this.GetUIDateFromDate(date);
            // Only the Short branch checks the array bounds and returns an empty string when the
            // month number is past the end of the names array. The arrays are indexed directly by
            // month number.
            if (textOption == DateFormatter.TextOption.Short)
            {
                // "M" and "MM" produce the same two-digit number.
                if (formatString == "M")
                {
                    return string.Format("{0:00}", (int)uiDate.Month);
                }
                if (formatString == "MM")
                {
                    return string.Format("{0:00}", (int)uiDate.Month);
                }
                if (formatString == "MMM")
                {
                    if (AlternateLocalizationData.MMMMonthNames.Length <= uiDate.Month)
                    {
                        return string.Empty;
                    }
                    return AlternateLocalizationData.MMMMonthNames[(int)uiDate.Month];
                }
                if (AlternateLocalizationData.MMMMMonthNames.Length <= uiDate.Month)
                {
                    return string.Empty;
                }
                return AlternateLocalizationData.MMMMMonthNames[(int)uiDate.Month];
            }
            if (formatString == "M")
            {
                return string.Format("{0:00}", (int)uiDate.Month);
            }
            if (formatString == "MM")
            {
                return string.Format("{0:00}", (int)uiDate.Month);
            }
            if (formatString == "MMM")
            {
                return LocalizationData.MMMMonthNames[(int)uiDate.Month];
            }
            return LocalizationData.MMMMMonthNames[(int)uiDate.Month];
        }

        internal virtual string GetDayOfMonthString(Date date, string formatString)
        {
            // "d" and "dd" both pad to two digits; other format strings return an empty string.
            if (formatString == "d")
            {
                return string.Format("{0:00}", (int)date.Day);
            }
            if (formatString == "dd")
            {
                return string.Format("{0:00}", (int)date.Day);
            }
            return string.Empty;
        }

        internal virtual string GetDayOfWeek(Date date, int dow, string dayFormatString, DateFormatter.TextOption textOption)
        {
            this.LoadLocalization(LocalizationManager.CurrentUICulture);
            // dow indexes the day-name arrays directly; "ddd" selects short names and anything
            // else selects full names.
            if (textOption == DateFormatter.TextOption.Short)
            {
                if (dayFormatString == "ddd")
                {
                    return AlternateLocalizationData.ShortDayOfWeekNames[dow];
                }
                return AlternateLocalizationData.DayOfWeekNames[dow];
            }
            if (dayFormatString == "ddd")
            {
                return LocalizationData.ShortDayOfWeekNames[dow];
            }
            return LocalizationData.DayOfWeekNames[dow];
        }

        internal virtual string[] GetMonthNames(string formatString, DateFormatter.TextOption textOption)
        {
            this.LoadLocalization(LocalizationManager.CurrentUICulture);
            var data = textOption == DateFormatter.TextOption.Short ? AlternateLocalizationData : LocalizationData;
            // The numeric formats also return the shorter MMM names; only other format strings get
            // the MMMMM names.
            if (formatString == "M" || formatString == "MM" || formatString == "MMM")
            {
                return data.MMMMonthNames;
            }
            return data.MMMMMonthNames;
        }

        internal virtual string[] GetEraNames(DateFormatter.TextOption textOption)
        {
            this.LoadLocalization(LocalizationManager.CurrentUICulture);
            // Uses the same text option mapping as GetEraNameFromDate, so an era name from that
            // method matches the entry in the array returned here.
            switch (textOption)
            {
                case DateFormatter.TextOption.Short:
                    return this.AlternateLocalizationData.EraNames;

                case DateFormatter.TextOption.Long:
                    return this.AlternateLocalizationData.EraNamesAlt;

                case DateFormatter.TextOption.Complete:
                    return this.LocalizationData.EraNamesAlt;
            }
            return this.LocalizationData.EraNames;
        }

        /// <summary>
        /// Does nothing in the base class. Name lookups call it first so an override can load the
        /// data for the current UI culture.
        /// </summary>
        internal virtual void LoadLocalization(CultureInfo culture)
        {
        }
        #endregion

        /// <summary>
        /// Returns 1 when date2's month is later and -1 when it is earlier, which is positive when
        /// the second argument is greater.
        /// </summary>
        internal int CompareMonths(Date date1, Date date2)
        {
            double month1 = this.MonthToDouble(date1);
            double month2 = this.MonthToDouble(date2);
            if (month1 == month2)
            {
                return 0;
            }
            if (month2 > month1)
            {
                return 1;
            }
            return -1;
        }

        internal int CompareDays(Date date1, Date date2)
        {
            double day1 = this.DayToDouble(date1);
            double day2 = this.DayToDouble(date2);
            if (day1 == day2)
            {
                return 0;
            }
            if (day2 > day1)
            {
                return 1;
            }
            return -1;
        }

        internal virtual double MonthToDouble(Date a)
        {
            if (a.IsLeapMonth)
            {
                // A leap month sorts half a step after the ordinary month with the same number:
                // leap month 5 becomes 5.5, between 5 and 6.
                return a.Month + 0.5;
            }
            return a.Month;
        }

        internal virtual double DayToDouble(Date a)
        {
            if (a.IsLeapDay)
            {
                // A leap day sorts likewise, just after the ordinary day with the same number.
                return a.Day + 0.5;
            }
            return a.Day;
        }

        /// <summary>
        /// jd number of the same month and day in another year
        /// </summary>
        internal virtual double GetJulianDayNumberInYear(double jdn, double year)
        {
            // Keeps the month, era and leap flags of jdn and moves only the year.
            var date = this.GetDateFromJulianDayNumber(jdn);
            var daysInMonth = this.GetDaysInMonth((int)year, (int)date.Month, date.IsLeapMonth);
            // Clamps the day when the month is shorter in the target year, so day 30 of a month
            // that has 29 days there becomes day 29.
            double day = (date.Day > daysInMonth) ? daysInMonth : date.Day;
            var firstDayOfMonth = this.GetJulianDayNumberFrom(new Date(year, date.Month, 1, date.Era, date.IsLeapMonth, date.IsLeapDay));
            return firstDayOfMonth + day - 1;
        }
    }
}

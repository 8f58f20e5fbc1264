/*
 * Static helpers for converting and classifying dates in several calendars. Each conversion asks
 * CalendarHelper.Get(descriptor) for a CalendarBase and moves between four forms: a fixed date (a
 * day count held in a double), a calendar Date, a display UIDate, and a CustomDate that carries
 * start and end fields plus a DateDescriptor. ToCustomDate fills partial CustomDate fields with
 * concrete months and days, usually after ParseDateInfo has read GEDCOM text. The predicates then
 * read DateDescriptor, FirstDate and SecondDate to decide whether a date is a single day, a valid
 * range, or one year, month, decade or century. Name matching and week lookups also go through the
 * same per-calendar objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree {
    /// <summary>
    /// Has no fields, so there is no shared state. Calendar objects come from CalendarHelper.Get on
    /// each call and are not cached here.
    /// </summary>
    static class DateHelpers {
        #region Dates

        /// <summary>
        /// Gets the fixed date for today.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal double Today() {
            // Today's fixed date always comes from the Gregorian calendar object, whatever
            // calendar the caller works in.
            CalendarBase calendar = CalendarHelper.Get(CalendarDescriptor.GregorianCalendar);
            return calendar.Today();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal double? GetFixedDate(CalendarDescriptor descriptor, int? year, int month, int? day, int era, bool isLeapMonth, bool isLeapDay) {
            // A partial date gets no fixed date: a missing year, a missing day, or a month of zero
            // or less returns null. For example, year 1900 with day null gives null before any
            // calendar is consulted.
            if (!year.HasValue || !day.HasValue || month <= 0)
                return null;
            // The components go through ToDate first, so the calendar builds its own Date from the
            // year, era and leap flags before the legality check below.
            var date = ToDate(descriptor, year, month, day, era, isLeapMonth, isLeapDay);
            return GetFixedDate(descriptor, date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal double? GetFixedDate(CalendarDescriptor descriptor, Date date) {
            CalendarBase calendar = CalendarHelper.Get(descriptor);
            // A date the calendar rejects as illegal gives null rather than a conversion, so
            // callers must handle null even when all components are present.
            if (calendar.IsLegalDate(date))
                return calendar.ToFixedDate(date);
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal double? HinduDate(CalendarDescriptor descriptor, double fixedDate, double dayNumber) {
            // The second argument is passed straight on as GetJulianDayNumberInYear's second
            // parameter; ToFirstDateOfYear makes the same call and names it a year.
            return CalendarHelper.Get(descriptor).GetJulianDayNumberInYear(fixedDate, dayNumber);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal Date ToDate(CalendarDescriptor descriptor, int? year, int month, int? day, int era, bool isLeapMonth, bool isLeapDay) {
            CalendarBase calendar = CalendarHelper.Get(descriptor);
            return calendar.ToDate(year, month, day, era, isLeapMonth, isLeapDay);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal Date GetDate(CalendarDescriptor descriptor, double fixedDate) {
            CalendarBase calendar = CalendarHelper.Get(descriptor);
            return calendar.GetDate(fixedDate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal UIDate GetUIDate(CalendarDescriptor descriptor, double fixedDate) {
            Date date = GetDate(descriptor, fixedDate);
            return GetUIDate(descriptor, date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal UIDate GetUIDate(CalendarDescriptor descriptor, Date date) {
            CalendarBase calendar = CalendarHelper.Get(descriptor);
            return calendar.GetUIDate(date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal CustomDate GetCustomDate(CalendarDescriptor descriptor, Date date) {
            // Builds only the start half of a CustomDate; the end fields keep their defaults. A
            // NaN year becomes a null StartYear, and month and day are truncated to int.
            var ui = CalendarHelper.Get(descriptor).GetUIDate(date);
            return new CustomDate() {
                StartYear = !double.IsNaN(ui.Year) ? (int?)(int)ui.Year : null,
                StartMonth = (int)ui.Month,
                StartDay = (int)ui.Day,
                CalendarType = descriptor,
                StartEra = ui.Era,
                IsStartMonthLeap = ui.IsLeapMonth,
                IsStartDayLeap = ui.IsLeapDay
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal CustomDate GetCustomDate(CalendarDescriptor descriptor, double fixedDate) {
            var date = GetDate(descriptor, fixedDate);
            return GetCustomDate(descriptor, date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal CustomDate ToCustomDate(object date) {
            // The cast throws if date is not a CustomDate. Every field is copied into a new
            // instance, so the normalising writes below change only customDate.
            var source = (CustomDate)date;
            var customDate = new CustomDate();
            int year, startMonth, endYear, endMonth;
            int? startDay, endDay;

            customDate.StartDay = source.StartDay;
            customDate.StartMonth = source.StartMonth;
            customDate.StartYear = source.StartYear;
            customDate.StartEra = source.StartEra;
            customDate.IsStartMonthLeap = source.IsStartMonthLeap;
            customDate.IsStartDayLeap = source.IsStartDayLeap;
            customDate.EndDay = source.EndDay;
            customDate.EndMonth = source.EndMonth;
            customDate.EndYear = source.EndYear;
            customDate.EndEra = source.EndEra;
            customDate.IsEndMonthLeap = source.IsEndMonthLeap;
            customDate.IsEndDayLeap = source.IsEndDayLeap;
            customDate.NewYear = source.NewYear;
            customDate.DateDescriptor = source.DateDescriptor;
            customDate.CalendarType = source.CalendarType;
            customDate.Text = source.Text;

            // Without a double date only the start fields hold a value. A copy with no start year
            // is returned unchanged, because no month or day can be filled in without one.
            if (!customDate.IsDoubleDate) {
                if (!customDate.StartYear.HasValue)
                    return customDate;
                year = customDate.StartYear.Value;
                startMonth = customDate.StartMonth;
                startDay = customDate.StartDay;
                // A day of 0 counts as missing, the same as null.
                bool hasDay = startDay.HasValue && startDay.Value != 0;
                switch (customDate.DateDescriptor) {
                    case DateDescriptor.Before:
                    case DateDescriptor.ToOnly:
                        // Before and ToOnly keep the last day of the stated period. A missing
                        // month becomes the last month of the year, and a missing day becomes that
                        // month's length. The day test reads the original startMonth, so a day
                        // given without a month is dropped. For a year with 12 months whose last
                        // has 31 days, "before 1900" becomes month 12, day 31.
                        customDate.StartMonth = startMonth <= 0 ? LastMonthOfYear(customDate.CalendarType, year, customDate.StartEra) : startMonth;
                        customDate.StartDay = hasDay && startMonth != 0 ? startDay : MaxDayCount(customDate.CalendarType, year, customDate.StartMonth, customDate.StartEra, customDate.IsStartMonthLeap);
                        break;
                    case DateDescriptor.After:
                    case DateDescriptor.FromOnly:
                        // After and FromOnly keep the first day of the stated period: month 1 and
                        // day 1 when those parts are missing.
                        customDate.StartMonth = startMonth <= 0 ? 1 : startMonth;
                        customDate.StartDay = hasDay && startMonth != 0 ? startDay : 1;
                        break;
                    default:
                        // Any other descriptor turns the start into the first day of the stated
                        // period and writes a matching end. The end uses the same year and era,
                        // with the last month and its length filled in where parts are missing.
                        // The length uses the copied IsEndMonthLeap flag, not the start's.
                        customDate.StartMonth = startMonth <= 0 ? 1 : startMonth;
                        customDate.StartDay = hasDay && startMonth != 0 ? startDay : 1;
                        customDate.EndYear = year;
                        customDate.EndEra = customDate.StartEra;
                        customDate.EndMonth = startMonth <= 0 ? LastMonthOfYear(customDate.CalendarType, year, customDate.EndEra) : startMonth;
                        customDate.EndDay = hasDay && startMonth != 0 ? startDay : MaxDayCount(customDate.CalendarType, year, customDate.EndMonth, customDate.EndEra, customDate.IsEndMonthLeap);
                        // Only a date given with both day and month keeps its descriptor; anything
                        // coarser becomes Range. For example, "1900" becomes a Range from the
                        // first to the last day of 1900.
                        customDate.DateDescriptor = hasDay && startMonth > 0 ? customDate.DateDescriptor : DateDescriptor.Range;
                        break;
                }
            }
            // This is a separate check, not an else. IsDoubleDate is read again after the block
            // above may have rewritten DateDescriptor and the end fields.
            if (customDate.IsDoubleDate) {
                if (customDate.StartYear.HasValue) {
                    startMonth = customDate.StartMonth;
                    startDay = customDate.StartDay;
                    customDate.StartMonth = startMonth <= 0 ? 1 : startMonth;
                    // The start of a double date is filled from the beginning of the period: a
                    // missing or zero month or day becomes 1.
                    customDate.StartDay = startDay.HasValue && startDay.Value != 0 && startMonth != 0 ? startDay : 1;
                }
                if (!customDate.EndYear.HasValue)
                    return customDate;
                endYear = customDate.EndYear.Value;
                endMonth = customDate.EndMonth;
                endDay = customDate.EndDay;
                // An end year of 0 is returned as it stands, with the end month and day left
                // unfilled.
                if (endYear == 0)
                    return customDate;
                // The end is filled from the end of its period: the last month of the end year,
                // then that month's length via MaxDayCount.
                customDate.EndMonth = endMonth <= 0 ? LastMonthOfYear(customDate.CalendarType, endYear, customDate.EndEra) : endMonth;
                customDate.EndDay = endDay.HasValue && endDay.Value != 0 && endMonth != 0 ? endDay : MaxDayCount(customDate.CalendarType, endYear, customDate.EndMonth, customDate.EndEra, customDate.IsEndMonthLeap);
            }
            return customDate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal CustomDate ParseDateInfo(object dateInfo) {
            // The cast requires a string. GEDCOM text is parsed with the flags and number shown,
            // then normalised by ToCustomDate so partial dates gain concrete start and end days.
            return ToCustomDate(GedcomDateHelper.GedcomToDate((string)dateInfo, false, false, false, false, 2));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal Date Add(CalendarDescriptor descriptor, double fixedDate, int y, int m, int d) {
            // The fixed date is first turned into a Date in the given calendar. The calendar then
            // adds years, months and days in its own terms, so month lengths follow that calendar.
            var date = GetDate(descriptor, fixedDate);
            var calendar = CalendarHelper.Get(descriptor);
            return calendar.Add(y, m, d, date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal bool IsValid(CalendarDescriptor descriptor, Date date) {
            return CalendarHelper.Get(descriptor).IsValid(date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal double LengthOfMonth(CalendarDescriptor descriptor, Date date) {
            return CalendarHelper.Get(descriptor).LengthOfMonth(date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal double DaysSinceBeginningOfMonth(CalendarDescriptor descriptor, Date date) {
            return CalendarHelper.Get(descriptor).DaysSinceBeginningOfMonth(date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal double DaysUntilEndOfMonth(CalendarDescriptor descriptor, Date date) {
            return CalendarHelper.Get(descriptor).DaysUntilEndOfMonth(date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal Date FirstDayOfMonth(CalendarDescriptor descriptor, Date date) {
            return CalendarHelper.Get(descriptor).FirstDayOfMonth(date);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal int MonthCount(CalendarDescriptor descriptor) {
            return CalendarHelper.Get(descriptor).GetMonthCount();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal int DaysInMonth(CalendarDescriptor descriptor, int year, int month) {
            // The calendar's two-argument DaysInMonth takes month before year, unlike the
            // three-argument overload used below.
            return CalendarHelper.Get(descriptor).DaysInMonth(month, year);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal int Year(CalendarDescriptor descriptor, double fixedDate) {
            // The calendar's year is truncated to int.
            return (int)CalendarHelper.Get(descriptor).Year(fixedDate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal int MaxDayCount(CalendarDescriptor descriptor, int year, int month, int era, bool isLeapMonth) {
            // Builds day 1 of the month, then reads Year, Month and IsLeapMonth back from the Date
            // the calendar produced. The length therefore uses the calendar's own year and month
            // values rather than the caller's year and era pair.
            var date = ToDate(descriptor, year, month, 1, era, isLeapMonth, false);
            return DaysInMonth(descriptor, (int)date.Year, (int)date.Month, date.IsLeapMonth);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal int DaysInMonth(CalendarDescriptor descriptor, int year, int month, bool isLeapMonth) {
            return CalendarHelper.Get(descriptor).DaysInMonth(year, month, isLeapMonth);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal int LastMonthOfYear(CalendarDescriptor descriptor, int year, int era) {
            // The year and era are turned into the calendar's own year through day 1 of month 1.
            // The month count then doubles as the number of the last month.
            Date date = ToDate(descriptor, year, 1, 1, era, false, false);
            return MonthsInYear(descriptor, (int)date.Year);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal int MonthsInYear(CalendarDescriptor descriptor, int year) {
            return CalendarHelper.Get(descriptor).MonthsInYear(year);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal double YearAD(double fixedDate) {
            // Uses the Gregorian calendar.
            return YearAD(CalendarDescriptor.GregorianCalendar, fixedDate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal double YearAD(CalendarDescriptor descriptor, double fixedDate) {
            // The year comes back unrounded as the calendar's double.
            return GetDate(descriptor, fixedDate).Year;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal int? Month(CalendarDescriptor descriptor, object date) {
            // Returns null unless the date lies within one month and has a first day. The month is
            // read from FirstDate in the given calendar.
            if (HasNoSingleMonth(descriptor, date) || !((CustomDate)date).FirstDate.HasValue)
                return null;
            return (int)GetDate(descriptor, ((CustomDate)date).FirstDate.Value).Month;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal Tuple<int, int?, int> Decade(CalendarDescriptor descriptor, object date) {
            if (HasNoSingleDecade(descriptor, date) || !((CustomDate)date).FirstDate.HasValue)
                return null;
            // The era and year come from the display form of FirstDate.
            UIDate ui = GetUIDate(descriptor, ((CustomDate)date).FirstDate.Value);
            // The tuple holds the era, the decade value, and a signed value that is negated for
            // era 0. For example, era 0 with year 45 gives (0, 50, -50); era 1 with year 1995
            // gives (1, 1990, 1990).
            int value = Decade(ui.Era, (int?)(int)ui.Year);
            return new Tuple<int, int?, int>(ui.Era, value, ui.Era == 0 ? -value : value);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal Tuple<int, int?, int> Century(CalendarDescriptor calendarDescriptor, object date) {
            if (HasNoSingleCentury(calendarDescriptor, date) || !((CustomDate)date).FirstDate.HasValue)
                return null;
            UIDate ui = GetUIDate(calendarDescriptor, ((CustomDate)date).FirstDate.Value);
            // Same tuple shape as Decade: era, century value, and the value negated for era 0. For
            // example, era 1 with year 1850 gives (1, 1800, 1800).
            int value = Century(ui.Era, (int?)(int)ui.Year);
            return new Tuple<int, int?, int>(ui.Era, value, ui.Era == 0 ? -value : value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal int? Year(CalendarDescriptor descriptor, object date) {
            if (HasNoSingleYear(descriptor, date) || !((CustomDate)date).FirstDate.HasValue)
                return null;
            return (int)GetDate(descriptor, ((CustomDate)date).FirstDate.Value).Year;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal bool HasNoSingleYear(CalendarDescriptor descriptor, object date) {
            // True when there is no first day or the date is neither exact nor a valid range. An
            // exact-kind date passes the first test but is not a range, so it returns false: a
            // single point lies in one year. A range lies in one year only if both ends share the
            // same year and era.
            var customDate = (CustomDate)date;
            if (!customDate.FirstDate.HasValue || !IsExactOrValidRange(date))
                return true;
            if (!IsValidRange(date))
                return false;
            var date1 = GetDate(descriptor, customDate.FirstDate.Value);
            var date2 = GetDate(descriptor, customDate.SecondDate.Value);
            if (date2.Year != date1.Year)
                return true;
            return date2.Era != date1.Era;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal bool HasNoSingleMonth(CalendarDescriptor descriptor, object date) {
            var customDate = (CustomDate)date;
            // A StartMonth of zero or less means no month was given, so the date cannot name a
            // single month.
            if (customDate.StartMonth <= 0 || !IsExactOrValidRange(date))
                return true;
            if (!IsValidRange(date))
                return false;
            if (HasNoSingleYear(descriptor, date))
                return true;
            // Both range ends must agree on year, month and era.
            var date1 = GetDate(descriptor, customDate.FirstDate.Value);
            var date2 = GetDate(descriptor, customDate.SecondDate.Value);
            if (date2.Year != date1.Year) return true;
            if (date2.Month != date1.Month) return true;
            return date2.Era != date1.Era;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal bool HasNoSingleDay(object date) {
            return !IsSingleDay(date);
        }

        /// <summary>
        /// Checks whether or not a date spans more than a single decade
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal bool HasNoSingleDecade(CalendarDescriptor descriptor, object date) {
            var customDate = (CustomDate)date;
            // Same gating as HasNoSingleYear: a missing or unusable date returns true, and an
            // exact-kind date returns false because it is a single point.
            if (!customDate.FirstDate.HasValue || !IsExactOrValidRange(date))
                return true;
            if (!IsValidRange(date))
                return false;

            var date1B = GetDate(descriptor, customDate.FirstDate.Value);
            var date2B = GetDate(descriptor, customDate.SecondDate.Value);

            // Both ends are mapped with the era rule in the private Decade. Differing decade
            // numbers, or equal numbers in different eras, mean more than one decade.
            var decade = Decade(date1B.Era, (int?)(int)date1B.Year);
            if (Decade(date2B.Era, (int?)(int)date2B.Year) != decade)
                return true;
            return date2B.Era != date1B.Era;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal bool HasNoSingleCentury(CalendarDescriptor descriptor, object date) {
            var customDate = (CustomDate)date;
            // Same gating as HasNoSingleYear, then both range ends are compared by century and
            // era.
            if (!customDate.FirstDate.HasValue || !IsExactOrValidRange(date))
                return true;
            if (!IsValidRange(date))
                return false;

            var date1B = GetDate(descriptor, customDate.FirstDate.Value);
            var date2B = GetDate(descriptor, customDate.SecondDate.Value);

            var century = Century(date1B.Era, (int?)(int)date1B.Year);
            if (Century(date2B.Era, (int?)(int)date2B.Year) != century)
                return true;
            return date2B.Era != date1B.Era;
        }

        /// <summary>
        /// A valid range that starts on the first day of a year and ends on the last day of a year.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal bool IsWholeYear(CalendarDescriptor descriptor, object date) {
            // Only valid ranges qualify. The day before the first day must fall in another year,
            // and so must the day after the last day. Because only the two edges are checked, a
            // range from the first day of 1900 to the last day of 1901 also counts.
            var customDate = (CustomDate)date;
            if (!IsValidRange(date))
                return false;
            return Year(descriptor, customDate.FirstDate.Value - 1) != Year(descriptor, customDate.FirstDate.Value)
                && Year(descriptor, customDate.SecondDate.Value) != Year(descriptor, customDate.SecondDate.Value + 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal bool IsSingleDay(object a) {
            double? date1, date2;
            if (a == null)
                return false;
            var customDate = (CustomDate)a;
            switch (customDate.DateDescriptor) {
                case DateDescriptor.Exact:
                case DateDescriptor.About:
                case DateDescriptor.Estimated:
                case DateDescriptor.Calculated:
                case DateDescriptor.Interpreted:
                    return customDate.FirstDate.HasValue;
                case DateDescriptor.Span:
                case DateDescriptor.Range:
                    date1 = customDate.FirstDate;
                    if (date1.HasValue) {
                        date2 = customDate.SecondDate;
                        if (date2.HasValue)
                            return date1.Value == date2.Value;
                    }
                    break;
                default:
                    return false;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal bool IsValidRange(object a) {
            double? date1, date2;
            if (a == null)
                return false;
            var customDate = (CustomDate)a;
            switch (customDate.DateDescriptor) {
                case DateDescriptor.Span:
                case DateDescriptor.Range:
                    date1 = customDate.FirstDate;
                    if (date1.HasValue) {
                        date2 = customDate.SecondDate;
                        if (date2.HasValue) {
                            return date2.Value >= date1.Value;
                        }
                    }
                    break;
                default:
                    return false;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal bool IsExactOrValidRange(object a) {
            double? date1, date2;
            if (a == null)
                return false;
            var customDate = (CustomDate)a;
            switch (customDate.DateDescriptor) { 
                case DateDescriptor.Exact:
                case DateDescriptor.About:
                case DateDescriptor.Estimated:
                case DateDescriptor.Calculated:
                case DateDescriptor.Interpreted:
                    return customDate.FirstDate.HasValue;
                case DateDescriptor.Range:
                case DateDescriptor.Span:
                    date1 = customDate.FirstDate;
                    if (date1.HasValue) {
                        date2 = customDate.SecondDate;
                        if (date2.HasValue)
                            return date2.Value >= date1.Value;
                    }
                    break;
                default:
                    return false;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal double? GetFirstFixedDate(object a) {
            // Returns FirstDate only for a single day or a valid range. Open-ended, reversed and
            // text-only dates give null.
            if (a == null)
                return null;
            if (IsSingleDay(a))
                return ((CustomDate)a).FirstDate;
            else if (IsValidRange(a)) {
                var value = ((CustomDate)a).FirstDate;
                // Value cannot throw here, because IsValidRange has already required FirstDate to
                // have a value.
                return value.Value;
            }
            else
                return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal double? GetMinFixedDate(object a) {
            if (a == null)
                return null;
            switch(((CustomDate)a).DateDescriptor) {
                case DateDescriptor.Exact:
                case DateDescriptor.About:
                case DateDescriptor.After:
                case DateDescriptor.Estimated:
                case DateDescriptor.Calculated:
                case DateDescriptor.Interpreted:
                case DateDescriptor.FromOnly:
                case DateDescriptor.Span:
                case DateDescriptor.Range:
                    return ((CustomDate)a).FirstDate;
                case DateDescriptor.Before:
                case DateDescriptor.ToOnly:
                case DateDescriptor.TextOnly:
                    return null;
                default:
                    return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal double? GetMaxFixedDate(object a) {
            if (a == null)
                return null;
            switch (((CustomDate)a).DateDescriptor) {
                case DateDescriptor.Exact:
                case DateDescriptor.About:
                case DateDescriptor.Estimated:
                case DateDescriptor.Calculated:
                case DateDescriptor.Interpreted:
                    return ((CustomDate)a).FirstDate;
                case DateDescriptor.Before:
                case DateDescriptor.ToOnly:
                case DateDescriptor.Span:
                case DateDescriptor.Range:
                    return ((CustomDate)a).SecondDate;
                case DateDescriptor.After:
                case DateDescriptor.FromOnly:
                case DateDescriptor.TextOnly:
                    return null;
                default:
                    return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static private int Decade(int era, int? year) {
            if (year == null)
                return 0;
            if (era == 0) {
                return (int)((Math.Truncate((double)year / 10) + 1) * 10);
            }
            else {
                if (year < 10)
                    return (int)((Math.Truncate((double)year / 10) + 1) * 10);
                else
                    return (int)(Math.Truncate((double)year / 10) * 10);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static private int Century(int era, int? year) {
            if (year == null)
                return 0;
            if (era == 0) {
                return (int)((Math.Truncate((double)year / 100) + 1) * 100);
            } else {
                if (year < 100)
                    return (int)((Math.Truncate((double)year / 100) + 1) * 100);
                else
                    return (int)(Math.Truncate((double)year / 100) * 100);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal IEnumerable<Date> FirstDaysOfMonths(CalendarDescriptor descriptor, int year) {
            var calendar = CalendarHelper.Get(descriptor);
            int lastMonth;
            bool lastIsLeapMonth;
            double fixedDate;
            Date date;

            fixedDate = calendar.FixedDateOfNewYear(year);
            calendar.GetDate(fixedDate);
            var result = new List<Date>();
            lastIsLeapMonth = false;
            // lastMonth starts at 0, so the first day in the year is always recorded.
            lastMonth = 0;
                
            do {
                date = calendar.GetDate(fixedDate);
                if (date.Year == year) {
                    if (date.Month != lastMonth || date.IsLeapMonth != lastIsLeapMonth) {
                        lastMonth = (int)date.Month;
                        lastIsLeapMonth = date.IsLeapMonth;
                        result.Add(date);
                    }
                }
                // The walk stops at the first day outside the year. If the new-year day itself
                // falls outside it, the list is empty.
                if (date.Year != year)
                    break;
                ++fixedDate;
            } while (true);
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal IEnumerable<Date> DaysToEndOfMonth(CalendarDescriptor descriptor, Date oldDate) {
            var calendar = CalendarHelper.Get(descriptor);
            var result = new List<Date>();
            Date date;
            double fixedDate;

            // Counts forward from oldDate and keeps each day until the month number or leap flag
            // differs. The result runs from oldDate through the month's last day, both included.
            fixedDate = calendar.ToFixedDate(oldDate);
            do {
                date = calendar.GetDate(fixedDate);
                if (oldDate.Month != date.Month || oldDate.IsLeapMonth != date.IsLeapMonth) {
                    break;
                }
                result.Add(date);
                ++fixedDate;
            } while(true);
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal IEnumerable<Tuple<int, int?, int>> GetCenturies(CalendarDescriptor descriptor, Tuple<int, int?, int> first, Tuple<int, int?, int> last) {
            Date fixedDate;
            Tuple<int, int?, int> date;
            double? fd99, fd1, fd2;
            List < Tuple<int, int?, int> > result;

            // first.Item1 is used as the era and first.Item2 as the year, matching the tuples
            // Century builds.
            fixedDate = ToDate(descriptor, first.Item2, 1, 1, first.Item1, false, false);
            fd99 = GetFixedDate(descriptor, fixedDate);
            // The start is moved 36500 days earlier, and the end below 36500 days later, so
            // neighbouring centuries on both sides are sampled.
            fd1 = fd99 - 36500;

            fixedDate = ToDate(descriptor, last.Item2, 1, 1, last.Item1, false, false);
            fd99 = GetFixedDate(descriptor, fixedDate);
            fd2 = fd99 + 36500;

            // step by 50 years and collect the century of each step
            result = new List<Tuple<int, int?, int>>();
            do {
                // The century of the current day is recorded, then the day moves forward 50 years.
                // Each century is sampled at least once, and the duplicates are removed by
                // Distinct, which compares Tuple values item by item.
                date = Century(descriptor, GetCustomDate(descriptor, (double)fd1));
                result.Add(date);
                fixedDate = Add(descriptor, (double)fd1, 50, 0, 0);
                // If the calendar rejects the stepped date, fd1 becomes null, the comparison below
                // is false, and the loop ends.
                fd1 = GetFixedDate(descriptor, fixedDate);
            } while (fd1 < fd2);
            return result.Distinct();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal IEnumerable<Tuple<int, int?, int>> GetDecades(CalendarDescriptor descriptor, Tuple<int, int?, int> first, Tuple<int, int?, int> last) {
            Date fixedDate;
            Tuple<int, int?, int> date;
            double? fd99, fd1, fd2;
            List<Tuple<int, int?, int>> result;

            fixedDate = ToDate(descriptor, first.Item2, 1, 1, first.Item1, false, false);
            fd99 = GetFixedDate(descriptor, fixedDate);
            // The start is moved 3650 days earlier, and the end below 3650 days later, so
            // neighbouring decades are included.
            fd1 = fd99 - 3650;

            fixedDate = ToDate(descriptor, last.Item2, 1, 1, last.Item1, false, false);
            fd99 = GetFixedDate(descriptor, fixedDate);
            fd2 = fd99 + 3650;

            // step by 5 years and collect the decade of each step
            result = new List<Tuple<int, int?, int>>();
            do {
                // Samples every 5 years so no decade is skipped; Distinct removes the repeats.
                date = Decade(descriptor, GetCustomDate(descriptor, (double)fd1));
                result.Add(date);
                fixedDate = Add(descriptor, (double)fd1, 5, 0, 0);
                fd1 = GetFixedDate(descriptor, fixedDate);
            } while (fd1 < fd2);
            return result.Distinct();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal int MatchMonthFromInput(object value, CalendarDescriptor dateDescriptor) {
            var text = (string)value;
            var months = DateFormatter.GetMonthNames(dateDescriptor).ToList();
            int result = 0;
            int numberValue;
            // NumberStyles.None accepts only plain digits, with no sign or spaces. The value must
            // lie from 1 to one less than the number of names, so index 0 of the name list is
            // never picked this way.
            if (int.TryParse(text, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out numberValue) && numberValue > 0 && numberValue < months.Count) {
                result = numberValue;
            }
            else if (text.Trim().Length >= 3) {
                // Get Months that start with the input because we want to find it but not necessarily require typing it exactly
                var matchingMonths = months.Where(m => m != null && m.StartsWith(text, StringComparison.InvariantCultureIgnoreCase)).OrderByDescending(m => StringExtensions.LevenshteinDistance(m, text)).ToList();
                // The name is chosen by its index in the full list. If nothing matches, the result
                // stays 0.
                if (matchingMonths.Any())
                {
                    result = months.FindIndex(i => i != null && i.Equals(matchingMonths.First(), StringComparison.OrdinalIgnoreCase));
                }
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal int MatchEraFromInput(object value, CalendarDescriptor dateDescriptor) {
            var text = (string)value;
            var eras = DateFormatter.GetEraNames(dateDescriptor).ToList();
            int result = 1;
            int numberValue;
            // The same rules as month matching, but the default result is 1, so unmatched input
            // still yields an era.
            if (int.TryParse(text, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out numberValue) && numberValue > 0 && numberValue < eras.Count) {
                result = numberValue;
            }
            else if (text.Trim().Length >= 3) {
                var matchingEras = eras.Where(e => e != null && e.StartsWith(text, StringComparison.InvariantCultureIgnoreCase)).OrderByDescending(m => StringExtensions.LevenshteinDistance(m, text)).ToList();
                if (matchingEras.Any())
                {
                    result = eras.FindIndex(i => i != null && i.Equals(matchingEras.First(), StringComparison.OrdinalIgnoreCase));
                }
            }
            return result;
        }

        /// <summary>
        /// A date counts for the privacy rules when it gives a first day: a single day or a valid
        /// range. A missing, open-ended, reversed or text-only date does not count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal bool IsWithinPrivacyPeriod(object date) {
            return GetFirstFixedDate(date).HasValue;
        }

        #region Age calculation

        // The names the age calculation uses, on the calendar of the given descriptor.

        static internal double NowAsDouble() => Today();

        /// <summary>
        /// Gives null for the same dates GetFirstFixedDate rejects.
        /// </summary>
        static internal double? ToFirstDate(object date) => GetFirstFixedDate(date);

        /// <summary>A date that gives a first day, so ages can be counted from it.</summary>
        static internal bool IsInSurvivabilityRange(object date) => GetFirstFixedDate(date).HasValue;

        static internal Date FromFirstDate(CalendarDescriptor descriptor, double fixedDate) => GetDate(descriptor, fixedDate);

        static internal CustomDate FromDate(CalendarDescriptor descriptor, Date date) => GetCustomDate(descriptor, date);

        static internal double? DateToDouble(CalendarDescriptor descriptor, Date date) => GetFixedDate(descriptor, date);

        /// <summary>Month key: a leap or intercalary month sorts between its neighbours.</summary>
        static internal double DateToMonth(CalendarDescriptor descriptor, Date date) => CalendarHelper.Get(descriptor).MonthToDouble(date);

        /// <summary>Day key: a leap day sorts after its namesake.</summary>
        static internal double DateToDay(CalendarDescriptor descriptor, Date date) => CalendarHelper.Get(descriptor).DayToDouble(date);

        /// <summary>Place of the date's month in its year, leap months counted.</summary>
        static internal double MonthIndex(CalendarDescriptor descriptor, Date date) => CalendarHelper.Get(descriptor).GetMonthFromDate(date);

        static internal double DayIndex(CalendarDescriptor descriptor, Date date) => CalendarHelper.Get(descriptor).GetDayFromDate(date);

        static internal Date PreviousMonth(CalendarDescriptor descriptor, Date date) => CalendarHelper.Get(descriptor).GetFirstDayOfPreviousMonth(date);

        /// <summary>The day with the same month and day as fixedDate in the given year.</summary>
        static internal double? ToFirstDateOfYear(CalendarDescriptor descriptor, double fixedDate, double year) => CalendarHelper.Get(descriptor).GetJulianDayNumberInYear(fixedDate, year);

        /// <summary>The day of fixedDate in the Gregorian calendar, as a DateTime.</summary>
        static internal DateTime ToDateTime(double fixedDate) {
            Date date = GetDate(CalendarDescriptor.GregorianCalendar, fixedDate);
            // The year, month and day are truncated to int. A Gregorian year outside 1 to 9999
            // makes the DateTime constructor throw ArgumentOutOfRangeException.
            return new DateTime((int)date.Year, (int)date.Month, (int)date.Day);
        }

        #endregion Age calculation

        #region Weeks

        static internal int GetFirstDayOfWeek(CalendarDescriptor descriptor) => CalendarHelper.Get(descriptor).FirstDayOfWeek;

        /// <summary>The length of a week in the given month; some calendars shorten the weeks of a month.</summary>
        static internal int GetDaysInWeek(CalendarDescriptor descriptor, int month, int year) => CalendarHelper.Get(descriptor).NumberOfDaysOfWeek(year, month);

        /// <summary>Every day of the month of date, from its first day.</summary>
        static internal IEnumerable<Date> GetDaysInMonth(CalendarDescriptor descriptor, Date date) => DaysToEndOfMonth(descriptor, FirstDayOfMonth(descriptor, date));

        /// <summary>
        /// The calendar's weekday number is truncated to int.
        /// </summary>
        static internal int GetDayOfWeek(CalendarDescriptor descriptor, double fixedDate) => (int)CalendarHelper.Get(descriptor).ModuloDaysInWeek(fixedDate);

        /// <summary>The full name of the weekday, outside any month with days of its own.</summary>
        static internal string GetDayOfWeekName(CalendarDescriptor descriptor, int dayOfWeek) => CalendarHelper.Get(descriptor).GetDayOfWeek(new Date(), dayOfWeek, "dddd", DateFormatter.TextOption.Localized);

        #endregion Weeks
        #endregion Dates
    }
}

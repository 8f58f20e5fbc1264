/*
 * Translates between fixed day numbers, calendar-specific Date and UIDate values, and CustomDate
 * records, which can describe a single point, an open bound or a range. Each calendar call looks
 * up a converter for the given CalendarDescriptor at the time of the call, because the class has
 * no fields to cache one. ToCustomDate copies a CustomDate and fills in a missing month or day, so
 * that partial and open dates get concrete start and end bounds. The IsSingleDay, IsValidRange and
 * HasNoSingle… predicates classify a date by its DateDescriptor and its FirstDate and SecondDate
 * day numbers. Month, Year, Decade and Century check those predicates before they read a value,
 * and GetCenturies and GetDecades step through fixed dates to list every bucket between two
 * bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyFamilyTree.Messages;
using Telvozo.MyFamilyTree;
using Telvozo.Records;
using Telvozo.Authentication;
using System.Runtime.CompilerServices;
using System.Globalization;

namespace Telvozo.Watchers
{
    /// <summary>
    /// Bridges callers to the per-calendar objects that GetConverter returns. Calendar work goes
    /// through CalendarConverterBase casts, and CustomDate fields go through small accessor methods.
    /// </summary>
    internal static class CalendarDateHelpers
    {
        /// <summary>
        /// Takes no calendar argument: it always uses the Gregorian converter and returns whatever
        /// its InitBroadcaster gives.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static double Today()
            => PatchSupportedDefinition(DeleteSupportedDefinition(CalendarDescriptor.GregorianCalendar)); 
        /// <summary>
        /// Judging by how ToDate is called elsewhere, the integers here are year, month, day and
        /// era, followed by a leap-month flag and one more flag. The method returns null without
        /// looking up a converter when the year or day is missing or the month is not positive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static double? GetFixedDate(CalendarDescriptor item, int? cust, int offsetutil, int? t2, int indexOfv3, bool uset4, bool containsv5)
        {
            // For example, year 1900 with month 0 returns null at once, even if a day is given.
            if (!(cust is int) || !(t2 is int) || offsetutil <= 0)
                return new double?();

            // The Date is built from exactly the same arguments, so this overload is ToDate
            // followed by the Date overload of GetFixedDate.
            Date v_xpr = ToDate(item, cust, offsetutil, t2, indexOfv3, uset4, containsv5);
            // This can still return null: the overload below asks the converter whether the Date
            // is acceptable first.
            return GetFixedDate(item, v_xpr);  
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double? GetFixedDate(CalendarDescriptor spec, Date connection)
        {
            var index = global::MyFamilyTree.Licensing.CalendarConverters.GetConverter(spec);
            // PublishGenericCode gates the conversion. When it returns false, GetDayNumber is
            // never called and the caller gets null instead of a day number.
            if (!index.PublishGenericCode(connection))
                return new double?();

            return index.GetDayNumber(connection);
        }
        /// <summary>
        /// Hands both numbers to the converter's CompareGenericPublisher and wraps the result as a
        /// nullable, so this method itself never returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static double? HinduDate(CalendarDescriptor calendar, double first, double consumer)
        {
            var index = global::MyFamilyTree.Licensing.CalendarConverters.GetConverter(calendar);

            double result = index.CompareGenericPublisher(first, consumer);
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static Date ToDate(CalendarDescriptor key, int? token, int sum_res, int? def2, int idxinfo3, bool istask4, bool t5reguired)
        {
            var index = global::MyFamilyTree.Licensing.CalendarConverters.GetConverter(key);

            // Year and day are widened from int? to double? with null kept as null, because
            // IncludeGenericPublisher takes nullable doubles for those two positions. Month, era
            // and both flags pass through unchanged.
            Date result = index.IncludeGenericPublisher(token.HasValue ? (double?) token : null, sum_res, def2.HasValue ? (double?) def2 : null, idxinfo3, istask4, t5reguired);
            return result;
        }
        /// <summary>
        /// Turns a fixed day number into the calendar's Date through GetDateOfDayNumber.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static Date GetDate(CalendarDescriptor config, double second)
            => StopSupportedDefinition(DeleteSupportedDefinition(config), second);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static UIDate GetUIDate(CalendarDescriptor value, double selection)
        {
            // ConcatSupportedDefinition is GetDate, and PostSupportedDefinition is the Date
            // overload below, so this overload looks up the converter twice.
            Date v_xpr = ConcatSupportedDefinition(value, selection);
            return PostSupportedDefinition(value, v_xpr);
        }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static UIDate GetUIDate(CalendarDescriptor init, Date caller)
            => CompareSupportedDefinition(DeleteSupportedDefinition(init), caller);
        /// <summary>
        /// Produces a point-only CustomDate. Only the start fields and CalendarType are set, so the
        /// end fields and DateDescriptor keep whatever defaults CustomDate has.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static CustomDate GetCustomDate(CalendarDescriptor calendar, Date connection)
        {
            UIDate v_resd = CompareSupportedDefinition(DeleteSupportedDefinition(calendar), connection);
            // A NaN year from the UIDate becomes a null StartYear. Month is cast straight to int
            // without a NaN test, while Day becomes a nullable int.
            CustomDate v_res = new CustomDate
            {
                StartYear = CallSupportedDefinition(v_resd.Year) ? (int?) null : (int?) v_resd.Year,
                StartMonth = (int) v_resd.Month,
                StartDay = (int?) v_resd.Day,
                CalendarType = calendar,
                StartEra = v_resd.Era,
                IsStartMonthLeap = v_resd.IsLeapMonth,
                IsStartDayLeap = v_resd.IsLeapDay
            };

            return v_res;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static CustomDate GetCustomDate(CalendarDescriptor init, double counter)
        {
            Date v_xpr = ConcatSupportedDefinition(init, counter);
            // CalcSupportedDefinition returns object, which is why the result has to be cast back
            // to CustomDate.
            return (Telvozo.MyFamilyTree.CustomDate) CalcSupportedDefinition(init, v_xpr);
        }
        /// <summary>
        /// The source must be a CustomDate, because every read casts it. Only the new object is
        /// written to; the source is left unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static CustomDate ToCustomDate(object source)
        {
            // Start and end parts, eras, leap flags, NewYear, DateDescriptor, CalendarType and
            // Text are copied first, so the filling below works only on the copy.
            var v_res = new CustomDate();

            v_res.StartDay = ((CustomDate) source).StartDay;
            CreateSupportedDefinition(v_res, OrderSupportedDefinition(source));
            v_res.StartYear = ((CustomDate) source).StartYear;
            PublishSupportedDefinition(v_res, CancelSupportedDefinition(source));
            AddSupportedDefinition(v_res, CloneSupportedDefinition(source));
            InsertSupportedDefinition(v_res, EnableSupportedDefinition(source));
            v_res.EndDay = ((CustomDate) source).EndDay;
            AwakeSupportedDefinition(v_res, RestartSupportedDefinition(source));
            v_res.EndYear = ((CustomDate) source).EndYear;
            ListSupportedDefinition(v_res, MoveSupportedDefinition(source));
            PopSupportedDefinition(v_res, DestroySupportedDefinition(source));
            CustomizeSupportedDefinition(v_res, ExcludeSupportedDefinition(source));
            InitSupportedDefinition(v_res, ViewSupportedDefinition(source));
            UpdateSupportedDefinition(v_res, FindSupportedDefinition(source));
            // CalendarType has to be in place before the filling step, because
            // QuerySupportedDefinition and ConnectSupportedDefinition read the calendar from
            // v_res, not from the source.
            InterruptSupportedDefinition(v_res, ValidateSupportedDefinition(source));
            ResetSupportedDefinition(v_res, ReflectSupportedDefinition(source));

            // When the date is not a double date, only the start side is filled in, and the kind
            // of date decides whether the gap becomes the earliest or the latest matching day.
            if (!IncludeSupportedDefinition(v_res))
            {
                // A date with no start year is returned as copied, with nothing filled in.
                if (!v_res.StartYear.HasValue)
                    return v_res;

                // The original month and day are captured here because the assignments below
                // overwrite the fields, yet each test after that must still see the values as they
                // were entered.
                int v_year = v_res.StartYear.Value;
                int v_month = OrderSupportedDefinition(v_res);
                int? v_day = v_res.StartDay;

                switch (FindSupportedDefinition(v_res))
                {
                    // For an open start, the start moves to the earliest day. For example, year
                    // 1850 with month 0 and day 12 becomes month 1, day 1: the day is kept only
                    // when both the original day and the original month are nonzero.
                    case DateDescriptor.After:
                    case DateDescriptor.FromOnly:
                        CreateSupportedDefinition(v_res, v_month <= 0 ? 1 : v_month);
                        v_res.StartDay = v_day.HasValue && v_day != 0 && v_month != 0 ? v_day : 1;
                        break;
                    // For an open end, the start moves to the latest day. A month of 0 or below
                    // becomes LastMonthOfYear for the year and StartEra.
                    case DateDescriptor.Before:
                    case DateDescriptor.ToOnly:
                        CreateSupportedDefinition(v_res, v_month <= 0 ? QuerySupportedDefinition(ValidateSupportedDefinition(v_res), v_year, CancelSupportedDefinition(v_res)) : v_month);
                        // The month must be written before the day is computed, because
                        // ConnectSupportedDefinition reads the StartMonth that was just set,
                        // together with IsStartMonthLeap, to find the month's length.
                        v_res.StartDay = v_day.HasValue && v_day != 0 && v_month != 0 ? v_day : ConnectSupportedDefinition(ValidateSupportedDefinition(v_res), v_year, OrderSupportedDefinition(v_res), CancelSupportedDefinition(v_res), CloneSupportedDefinition(v_res));
                        break;
                    // Any other kind of date is widened into a start-to-end pair. The start gets
                    // the earliest matching day and the end gets the latest, both in the start
                    // year.
                    default:
                        CreateSupportedDefinition(v_res, v_month <= 0 ? 1 : v_month);
                        v_res.StartDay = v_day.HasValue && v_day != 0 && v_month != 0 ? v_day : 1;
                        // The end year is always replaced by the start year, whatever the source's
                        // EndYear was.
                        v_res.EndYear = v_year;
                        // EndEra has to be copied from StartEra before the next line, which reads
                        // it back through MoveSupportedDefinition to find the year's last month.
                        ListSupportedDefinition(v_res, CancelSupportedDefinition(v_res));
                        AwakeSupportedDefinition(v_res, v_month <= 0 ? QuerySupportedDefinition(ValidateSupportedDefinition(v_res), v_year, MoveSupportedDefinition(v_res)) : v_month);
                        // For example, year 1900 with month 3 and no day gives StartDay 1 and an
                        // EndDay equal to MaxDayCount of month 3. The length uses IsEndMonthLeap,
                        // which was copied from the source and not from the start.
                        v_res.EndDay = v_day.HasValue && v_day != 0 && v_month != 0 ? v_day : ConnectSupportedDefinition(ValidateSupportedDefinition(v_res), v_year, RestartSupportedDefinition(v_res), MoveSupportedDefinition(v_res), DestroySupportedDefinition(v_res));
                        //A date without day or month becomes a range over the whole period.
                        UpdateSupportedDefinition(v_res, v_day.HasValue && v_day != 0 && v_month > 0 ? FindSupportedDefinition(v_res) : DateDescriptor.Range);
                        break;
                }

                // Unless IsDoubleDate now reports true, the single-sided result is returned here
                // and the double-date filling below is skipped.
                if (!IncludeSupportedDefinition(v_res))
                    return v_res;
            }

            // On the double-date path the start is always pulled to its earliest day, using the
            // same rule as the After case.
            if (v_res.StartYear.HasValue)
            {
                int v_startMonth = OrderSupportedDefinition(v_res);
                int? v_startDay = v_res.StartDay;

                CreateSupportedDefinition(v_res, v_startMonth <= 0 ? 1 : v_startMonth);
                v_res.StartDay = v_startDay.HasValue && v_startDay != 0 && v_startMonth != 0 ? v_startDay : 1;
            }

            if (!v_res.EndYear.HasValue)
                return v_res;

            int v_endYear = v_res.EndYear.Value;
            // The end month and day are read before they are overwritten, so the tests below see
            // the original values.
            int v_endMonth = RestartSupportedDefinition(v_res);
            int? v_endDay = v_res.EndDay;

            // An end year of 0 ends the method with the end fields left exactly as copied.
            if (v_endYear == 0)
                return v_res;

            // The end moves to its latest day. A month of 0 or below becomes the year's last month
            // in EndEra, and a missing or zero day becomes that month's length.
            AwakeSupportedDefinition(v_res, v_endMonth <= 0 ? QuerySupportedDefinition(ValidateSupportedDefinition(v_res), v_endYear, MoveSupportedDefinition(v_res)) : v_endMonth);
            v_res.EndDay = v_endDay.HasValue && v_endDay != 0 && v_endMonth != 0 ? v_endDay : ConnectSupportedDefinition(ValidateSupportedDefinition(v_res), v_endYear, RestartSupportedDefinition(v_res), MoveSupportedDefinition(v_res), DestroySupportedDefinition(v_res));

            return v_res;
        }
        /// <summary>
        /// Maps the object through GedcomToDate first, then fills it as ToCustomDate does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static CustomDate ParseDateInfo(object info)
            => (CustomDate) TestSupportedDefinition(GedcomDateParser.GedcomToDate(info, false, false, false, false, 2));

        /// <summary>
        /// The fixed date is first turned into a Date, and then the converter's Add shifts it by
        /// years, months and days. The result is a Date, not a day number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static Date Add(CalendarDescriptor descriptor, double fixedDate, int y, int m, int d)
        {
            var date = ConcatSupportedDefinition(descriptor, fixedDate);
            return DisableSupportedDefinition(DeleteSupportedDefinition(descriptor), y, m, d, date);
        }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static double ReadThread(CalendarDescriptor instance, Date pol)
            => CollectSupportedDefinition(DeleteSupportedDefinition(instance), pol);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static double InstantiateThread(CalendarDescriptor task, Date selection)
            => FlushSupportedDefinition(DeleteSupportedDefinition(task), selection);
        /// <summary>
        /// RegisterGenericCode returns an int, and this method widens it to double. CheckThread
        /// does the same with CheckGenericPublisher.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static double InterruptThread(CalendarDescriptor first, Date second)
            => SortSupportedDefinition(DeleteSupportedDefinition(first), second);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static double CheckThread(CalendarDescriptor param, Date ord) 
            => VisitSupportedDefinition(DeleteSupportedDefinition(param), ord);     
        /// <summary>
        /// Forwards to the converter's GetFirstDayOfPreviousMonth with the Date unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static Date FirstDayOfMonth(CalendarDescriptor first, Date col)
            => GetSupportedDefinition(DeleteSupportedDefinition(first), col);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int MonthCount(CalendarDescriptor reference)
            => SearchSupportedDefinition(DeleteSupportedDefinition(reference));
        /// <summary>
        /// The arguments reach AddGenericCode in swapped order: length_control is passed first as a
        /// double, and connection is passed second.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int DaysInMonth(CalendarDescriptor config, int connection, int length_control)
            => SetupSupportedDefinition(DeleteSupportedDefinition(config), length_control, connection);
        /// <summary>
        /// The double from PrintGenericCode is cast to int, which truncates toward zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int YearOfFixedDate(CalendarDescriptor param, double caller) 
            => (int) ComputeSupportedDefinition(DeleteSupportedDefinition(param), caller);     
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int MaxDayCount(CalendarDescriptor info, int attrcount, int field, int index_task2, bool ismap3) 
        {
            // Builds day 1 of the given year, month and era, then asks GetDaysInMonth using the
            // converter's own Year, Month and IsLeapMonth. This way the era-relative year is
            // turned into the calendar's internal year before the lookup.
            var date = ToDate(info, attrcount, field, 1, index_task2, ismap3, false);
            return PushSupportedDefinition(info, (int) date.Year, (int) date.Month, date.IsLeapMonth);
        }
        /// <summary>
        /// Unlike MaxDayCount, this overload passes the year straight to GetDaysInMonth with no era
        /// conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int DaysInMonth(CalendarDescriptor res, int caller_min, int util_start, bool acceptreg2)
            => RunSupportedDefinition(DeleteSupportedDefinition(res), caller_min, util_start, acceptreg2);
        /// <summary>
        /// Builds the first day of a year in the given era, then passes the calendar's year number
        /// to GetMonthsInYear.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int LastMonthOfYear(CalendarDescriptor last, int cont_length, int statehigh)
        {
            // Month and day are fixed at 1 and both flags are false; only the resulting Year is
            // used. ToCustomDate uses the returned count directly as the number of the last month.
            var v = ToDate(last, cont_length, 1, 1, statehigh, false, false);
            return FillSupportedDefinition(last, (int) v.Year);
        }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int MonthsInYear(CalendarDescriptor info, int resultHigh)
            => PrintSupportedDefinition(DeleteSupportedDefinition(info), resultHigh);
        /// <summary>
        /// Always reads the year from the Gregorian calendar, going through
        /// SelectSupportedDefinition and then the two-argument YearAD.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static double YearAD(double task)
            => SelectSupportedDefinition(CalendarDescriptor.GregorianCalendar, task);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static double YearAD(CalendarDescriptor setup, double map)
            => ConcatSupportedDefinition(setup, map).Year;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int? Month(CalendarDescriptor descriptor, object date) 
        {
            // Returns null unless the date lies within a single month. The month is then read from
            // FirstDate alone.
            if (HasNoSingleMonth(descriptor, date) || !((CustomDate) date).FirstDate.HasValue)
                return new int?();

            return (int) GetDate(descriptor, ((CustomDate) date).FirstDate.Value).Month;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Tuple<int, int?, int> Decade(CalendarDescriptor descriptor, object date) 
        {
            if (HasNoSingleDecade(descriptor, date) || !((CustomDate) date).FirstDate.HasValue)
                return null;

            // The tuple holds the era, the decade number, and a signed decade that is negated for
            // era 0. For example, era 1 with year 1987 gives (1, 1980, 1980), and era 0 with year
            // 45 gives (0, 50, -50).
            UIDate v_date = GetUIDate(descriptor, ((CustomDate) date).FirstDate.Value);
            int v_yearAD = DecadeNumber(v_date.Era, (int) v_date.Year);
            return new Tuple<int, int?, int>(v_date.Era, v_yearAD, v_date.Era == 0 ? v_yearAD * -1 : v_yearAD);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Tuple<int, int?, int> Century(CalendarDescriptor calendar, object token) 
        {
            if (HasNoSingleCentury(calendar, token) || !((CustomDate) token).FirstDate.HasValue)
                return null;

            // Works like Decade but with CenturyNumber. For example, era 1 with year 1987 gives
            // (1, 1900, 1900), and era 0 with year 150 gives (0, 200, -200).
            UIDate v_date = GetUIDate(calendar, ((CustomDate) token).FirstDate.Value);
            int v_yearAD = CenturyNumber(v_date.Era, (int) v_date.Year);
            return new Tuple<int, int?, int>(v_date.Era, v_yearAD, v_date.Era == 0 ? v_yearAD * -1 : v_yearAD);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int? Year(CalendarDescriptor descriptor, object date) 
        {
            // Returns null unless the date lies within a single year, and then converts only
            // FirstDate.
            if (HasNoSingleYear(descriptor, date) || !((CustomDate) date).FirstDate.HasValue)
                return new int?();

            return (int) GetDate(descriptor, ((CustomDate) date).FirstDate.Value).Year;
        }
        /// <summary>
        /// A date counts as one year when it is a point-like date with a FirstDate, or when it is a
        /// valid range whose two ends share the same year and era. Anything else, open-ended dates
        /// included, returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasNoSingleYear(CalendarDescriptor ident, object visitor)
        {
            double? v = ((CustomDate) visitor).FirstDate;
            if (!v.HasValue || !LogoutSupportedDefinition(visitor))
                return true;

            // Point-like dates return false here: a single day always sits within one year.
            if (!SetSupportedDefinition(visitor))
                return false;

            Date v_date = ConcatSupportedDefinition(ident, v.Value);
            // SecondDate has a value at this point, because IsValidRange returns true only when
            // both day numbers are present.
            v = ((CustomDate) visitor).SecondDate;
            var v_xpr = ConcatSupportedDefinition(ident, v.Value);

            if (v_xpr.Year != v_date.Year || v_xpr.Era != v_date.Era)
                return true;

            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasNoSingleMonth(CalendarDescriptor instance, object selection)
        {
            // A start month of 0 or below means no month was given, so even an exact date counts
            // as having no single month.
            if (OrderSupportedDefinition(selection) <= 0 || !LogoutSupportedDefinition(selection))
                return true;

            if (!SetSupportedDefinition(selection))
                return false;

            // A range that crosses years is rejected before its months are compared.
            if (StartSupportedDefinition(instance, selection))
                return true;

            var anTo = ConcatSupportedDefinition(instance, ((CustomDate) selection).FirstDate.Value);
            var anFrom = ConcatSupportedDefinition(instance, ((CustomDate) selection).SecondDate.Value);

            // Month numbers match only when year and era also match. For example, March of two
            // different years is not a single month.
            if (anFrom.Year != anTo.Year || anFrom.Month != anTo.Month || anFrom.Era != anTo.Era)
                return true;

            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasNoSingleDay(object instance)
            => !ResolveSupportedDefinition(instance); 
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasNoSingleDecade(CalendarDescriptor calendar, object token)
        {
            // Follows the same pattern as HasNoSingleYear, but compares decade numbers. For
            // example, 1981 to 1989 in era 1 maps to 1980 at both ends, which gives false, while
            // 1979 to 1981 maps to 1970 and 1980, which gives true.
            if (!((CustomDate) token).FirstDate.HasValue || !LogoutSupportedDefinition(token))
            {
                return true;
            } else if (SetSupportedDefinition(token))
            {
                var v_usercal = ((CustomDate) token).FirstDate;
                var v_starAD = ConcatSupportedDefinition(calendar, v_usercal.Value);
                int v_yearAD = DecadeNumber(v_starAD.Era, (int) v_starAD.Year);
                v_usercal = ((CustomDate) token).FirstDate;
                var v_date = ConcatSupportedDefinition(calendar, v_usercal.Value);
                v_usercal = ((CustomDate) token).SecondDate; 
                var v_xpr = ConcatSupportedDefinition(calendar, v_usercal.Value);

                // The era test matters because DecadeNumber rounds differently in era 0, so equal
                // decade numbers in different eras do not mean the same decade.
                if (DecadeNumber(v_xpr.Era, (int) v_xpr.Year) != v_yearAD || v_xpr.Era != v_date.Era)
                    return true;
            }

            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasNoSingleCentury(CalendarDescriptor spec, object selection)
        {
            // Works like HasNoSingleDecade but with centuries. For example, 1901 to 1999 in era 1
            // maps to 1900 at both ends, so it counts as a single century.
            if (!((CustomDate) selection).FirstDate.HasValue || !LogoutSupportedDefinition(selection))
            {
                return true;
            } else if (SetSupportedDefinition(selection))
            {
                var v_usercal = ((CustomDate) selection).FirstDate;
                var v_starAD = ConcatSupportedDefinition(spec, v_usercal.Value);
                int v_yearAD = CenturyNumber(v_starAD.Era, (int) v_starAD.Year);
                v_usercal = ((CustomDate) selection).FirstDate;
                var v_date = ConcatSupportedDefinition(spec, v_usercal.Value);
                v_usercal = ((CustomDate) selection).SecondDate; 
                var v_xpr = ConcatSupportedDefinition(spec, v_usercal.Value);

                if (CenturyNumber(v_xpr.Era, (int) v_xpr.Year) != v_yearAD || v_xpr.Era != v_date.Era)
                    return true;
            }

            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsSingleDay(object asset)
        {
            // Exact, About, Estimated, Calculated and Interpreted dates count as one day when
            // FirstDate is present. Span and Range count only when both ends are the same day
            // number. Every other kind returns false.
            if (asset == null)
                return false;

            switch (FindSupportedDefinition(asset))
            {
                case DateDescriptor.Exact:
                case DateDescriptor.About:
                case DateDescriptor.Estimated:
                case DateDescriptor.Calculated:
                case DateDescriptor.Interpreted:
                    return ((CustomDate) asset).FirstDate.HasValue;
                case DateDescriptor.Span:
                case DateDescriptor.Range:
                    if (!((CustomDate) asset).FirstDate.HasValue || !((CustomDate) asset).SecondDate.HasValue) 
                        return false; 

                    // Both values are known to exist here, so the nullable equality compares the
                    // two day numbers.
                    return ((CustomDate) asset).FirstDate == ((CustomDate) asset).SecondDate;
                default: return false;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsValidRange(object config)
        {
            // Only Span and Range can be valid. Both ends must be present and the end must not
            // come before the start; for example, 100 to 100 is valid, while 101 to 100 is not.
            if (config == null)
                return false;

            switch (FindSupportedDefinition(config))
            {
                case DateDescriptor.Span:
                case DateDescriptor.Range:
                    if (!((CustomDate) config).FirstDate.HasValue || !((CustomDate) config).SecondDate.HasValue)
                        return false;

                    double? one = ((CustomDate) config).SecondDate;
                    double? two = ((CustomDate) config).FirstDate;
                    return one >= two;
                default:
                    return false;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsExactOrValidRange(object res)
        {
            // This is the union of the point-like test from IsSingleDay and the range test from
            // IsValidRange. Open-ended kinds are listed only so that they return false.
            if (res == null)
                return false;

            switch (FindSupportedDefinition(res))
            {
                case DateDescriptor.Exact:
                case DateDescriptor.About:
                case DateDescriptor.Estimated:
                case DateDescriptor.Calculated:
                case DateDescriptor.Interpreted:
                    return ((CustomDate) res).FirstDate.HasValue;
                case DateDescriptor.After:
                case DateDescriptor.FromOnly:
                case DateDescriptor.Before:
                case DateDescriptor.ToOnly:
                    return false; 
                case DateDescriptor.Span:
                case DateDescriptor.Range:
                    double? two, one;
                    if (!((CustomDate) res).FirstDate.HasValue || !((CustomDate) res).SecondDate.HasValue) 
                    {
                        return false; 
                    } else
                    {
                        two = ((CustomDate) res).FirstDate;
                        one = ((CustomDate) res).SecondDate;
                    }      

                    return one >= two;
                default: return false;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double? GetFirstFixedDate(object init)
        {
            if (init == null) 
                return new double?();

            // A Span or Range whose two ends are equal already passes IsSingleDay, so only true
            // multi-day ranges reach the IsValidRange branch.
            if (IsSingleDay(init))
                return ((CustomDate) init).FirstDate;
            else if (IsValidRange(init))
                return ((CustomDate) init).FirstDate.Value + 0; 

            return new double?();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double? GetMinFixedDate(object spec)
        {
            if (spec == null) {
                return new double?();
            }

            // Returns the lower bound without validating it. Dates with no lower bound (Before and
            // ToOnly) and TextOnly give null, while After and FromOnly return FirstDate as stored,
            // which may itself be null.
            switch(((CustomDate) spec).DateDescriptor) {
            case DateDescriptor.Exact:
            case DateDescriptor.About:
            case DateDescriptor.After:
            case DateDescriptor.Estimated:
            case DateDescriptor.Calculated:
            case DateDescriptor.Interpreted:
            case DateDescriptor.FromOnly:
            case DateDescriptor.Span:
            case DateDescriptor.Range:
                return ((CustomDate) spec).FirstDate;
            case DateDescriptor.Before:
            case DateDescriptor.ToOnly:
            case DateDescriptor.TextOnly:
                return new double?();
            default:
                return new double?();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double? GetMaxFixedDate(object def)
        {
            if (def == null) {
                return new double?();
            }
            // For the upper bound, point-like kinds use FirstDate, while Before, ToOnly and ranges
            // use SecondDate. Kinds that are open above, and TextOnly, give null.
            switch(((CustomDate) def).DateDescriptor) {
            case DateDescriptor.Exact:
            case DateDescriptor.About:
            case DateDescriptor.Estimated:
            case DateDescriptor.Calculated:
            case DateDescriptor.Interpreted:
                return ((CustomDate) def).FirstDate;
            case DateDescriptor.Before:
            case DateDescriptor.ToOnly:
            case DateDescriptor.Span:
            case DateDescriptor.Range:
                return ((CustomDate) def).SecondDate;
            case DateDescriptor.After:
            case DateDescriptor.FromOnly:
            case DateDescriptor.TextOnly:
                return new double?();
            default:
                return new double?();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int DecadeNumber(int previoussetup, int? cust)
        {
            if (!(cust is int))
                return 0;

            // In era 0, or for years below 10, the year is rounded up to the next multiple of ten;
            // otherwise it is truncated down. For example, era 1 with 1987 gives 1980, era 1 with
            // 7 gives 10, and era 0 with 23 gives 30. A null year gives 0.
            if (previoussetup == 0 || cust < 10)
            {
                return (int) ((Math.Truncate(cust.Value / 10.0) + 1) * 10);
            }
            else
            {
                return (int) (Math.Truncate(cust.Value / 10.0) * 10); 
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int CenturyNumber(int reference_length, int? caller)
        {
            if (!(caller is int))
                return 0;

            // Works like DecadeNumber with steps of 100. For example, era 1 with 1987 gives 1900,
            // era 1 with 57 gives 100, and era 0 with 250 gives 300.
            if (reference_length == 0 || caller < 100)
            {
                return (int) ((Math.Truncate(caller.Value / 100.0) + 1) * 100);
            }
            else
            {
                return (int) (Math.Truncate(caller.Value / 100.0) * 100);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerable<Date> FirstDaysOfMonths(CalendarDescriptor param, int selection_min)
        {
            var index = global::MyFamilyTree.Licensing.CalendarConverters.GetConverter(param);
                
            var number = index.GetFirstDayOfYear(selection_min);
            index.GetDateOfDayNumber(number);

            // Walks forward one day at a time from the year's first day, recording each day whose
            // month or leap-month flag differs from the last one recorded. Because month starts at
            // 0 and isLeap at false, the first day is added whenever the converter reports a
            // nonzero month or a leap month for it.
            var months = new List<Date>();
            bool isLeap = false;

            int month = 0;

            while (true)
            {
                // This calls GetDateOfDayNumber once for every day of the year, so the cost grows
                // with the length of the year.
                Date result = index.GetDateOfDayNumber(number);
                if (result.Year == selection_min)
                {
                    if (result.Month != month || result.IsLeapMonth != isLeap)
                    {
                        month = (int) result.Month;
                        isLeap = (bool) result.IsLeapMonth;
                        months.Add(result);
                    }
                }

                // The loop stops at the first day outside the requested year. If the year's first
                // day number already falls outside that year, the list comes back empty.
                if (result.Year != selection_min)
                    break;

                number++;

            }

            return months;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerable<Date> DaysToEndOfMonth(CalendarDescriptor value, Date col)
        {
            var index = global::MyFamilyTree.Licensing.CalendarConverters.GetConverter(value);
            var month = new List<Date>();
            // Starts at col's own day, so col is included. It stops at the first day whose month
            // number or leap-month flag changes; the year is not compared. For example, the 28th
            // of a 30-day month gives three Dates.
            var number = index.GetDayNumber(col);

            while (true)
            {
                Date result = index.GetDateOfDayNumber(number);
                if (col.Month != result.Month || col.IsLeapMonth != result.IsLeapMonth)
                {
                    break;
                }

                month.Add(result);

                number++;

            }

            return month;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerable<Tuple<int, int?, int>> GetCenturies(CalendarDescriptor calendar, Tuple<int, int?, int> vis, Tuple<int, int?, int> serv)
        {
            // Each tuple is read as in Century's output: Item1 is the era and Item2 is the year.
            // The scan starts 36500 days before the first day of the start year and ends 36500
            // days after the first day of the end year.
            Date v_xpr = ToDate(calendar, vis.Item2, 1, 1, vis.Item1, false, false);
            double? l_date = GetFixedDate(calendar, v_xpr) - 36500;
                
            v_xpr = ToDate(calendar, serv.Item2, 1, 1, serv.Item1, false, false);
            double? l_date1 = GetFixedDate(calendar, v_xpr) + 36500;
            var v_res = new List<Tuple<int, int?, int>>();
                
            // The do-while takes at least one sample. Each step adds 50 years through the
            // converter, which is less than a century, so no century in the window is skipped;
            // most centuries are sampled twice.
            do
            {
                v_res.Add(Century(calendar, GetCustomDate(calendar, (double) l_date.Value)));
                v_xpr = Add(calendar, (double) l_date.Value, 50, 0, 0);
                l_date = GetFixedDate(calendar, v_xpr);
            } while (l_date < l_date1);

            // Distinct relies on Tuple's value equality, so repeated samples of the same century
            // collapse into one entry.
            return v_res.Distinct();
        }        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerable<Tuple<int, int?, int>> GetDecades(CalendarDescriptor param, Tuple<int, int?, int> result, Tuple<int, int?, int> end)
        {
            // Works like GetCenturies with a margin of 3650 days and a step of 5 years, half a
            // decade.
            Date v_xpr = ToDate(param, result.Item2, 1, 1, result.Item1, false, false);
            double? l_date = GetFixedDate(param, v_xpr) - 3650;
                
            v_xpr = ToDate(param, end.Item2, 1, 1, end.Item1, false, false);
            double? l_date1 = GetFixedDate(param, v_xpr) + 3650;
            var v_res = new List<Tuple<int, int?, int>>();
                
            do
            {
                v_res.Add(Decade(param, GetCustomDate(param, (double) l_date.Value)));
                v_xpr = Add(param, (double) l_date.Value, 5, 0, 0);
                l_date = GetFixedDate(param, v_xpr);
            } while (l_date < l_date1);

            return v_res.Distinct();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int MatchMonthFromInput(object reference, CalendarDescriptor cont)
        {
            // The first argument must be a string. Plain digits are parsed with NumberStyles.None,
            // so signs and surrounding spaces are rejected, and a number from 1 to one less than
            // the list's count is returned as it is.
            string parameter = (string) reference;
            List<string> events = ((IEnumerable<string>) NewSupportedDefinition(cont)).ToList();

            int v_len; 

            if (int.TryParse(parameter, NumberStyles.None, (IFormatProvider) ReadSupportedDefinition(), out v_len) && v_len > 0)
            {
                if (v_len < MapSupportedDefinition(events))
                    return v_len;
            }

            // The length test uses the trimmed text, but the prefix test compares the string as
            // passed. At least three characters are needed before names are matched.
            if (RemoveSupportedDefinition(ManageSupportedDefinition(parameter)) >= 3)
            {
                // Names that start with the input are ordered by TextExtensions.QueryList, highest
                // first. The index returned is the first list position whose name equals the best
                // match, so duplicate names resolve to the earliest one.
                var defines = events.Where(name => name != null && name.StartsWith(parameter, StringComparison.InvariantCultureIgnoreCase))
                    .OrderByDescending(name => TextExtensions.QueryList(name, parameter)).ToList();

                if (defines.Any())
                    return events.FindIndex(name => name != null && name.Equals(defines.First(), StringComparison.OrdinalIgnoreCase));
            }
            
            // Input that matches nothing yields 0 for a month; the era version falls back to 1
            // instead.
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int MatchEraFromInput(object last, CalendarDescriptor visitor)
        {
            string parameter = (string) last;
            // Follows the same steps as MatchMonthFromInput, but looks in the calendar's era
            // names.
            List<string> tasks = ((IEnumerable<string>) VerifySupportedDefinition(visitor)).ToList();

            int v_len; 

            if (int.TryParse(parameter, NumberStyles.None, (IFormatProvider) ReadSupportedDefinition(), out v_len) && v_len > 0)
            {
                if (v_len < MapSupportedDefinition(tasks))
                    return v_len;
            }

            if (RemoveSupportedDefinition(ManageSupportedDefinition(parameter)) >= 3)
            {
                var defines = tasks.Where(name => name != null && name.StartsWith(parameter, StringComparison.InvariantCultureIgnoreCase))
                    .OrderByDescending(name => TextExtensions.QueryList(name, parameter)).ToList();

                if (defines.Any())
                    return tasks.FindIndex(name => name != null && name.Equals(defines.First(), StringComparison.OrdinalIgnoreCase));
            }

            return 1;
        }
        /// <summary>
        /// Returns the converter typed as object. Every caller casts it to CalendarConverterBase,
        /// which throws InvalidCastException for any other type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object DeleteSupportedDefinition(CalendarDescriptor calendar)
            => global::MyFamilyTree.Licensing.CalendarConverters.GetConverter(calendar);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static double PatchSupportedDefinition(object calendar)
            => ((CalendarConverterBase) calendar).InitBroadcaster();
        [MethodImpl(MethodImplOptions.NoInlining)] internal static Date StopSupportedDefinition(object calendar, double fixedDate)
            => ((CalendarConverterBase) calendar).GetDateOfDayNumber(fixedDate);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static Date ConcatSupportedDefinition(CalendarDescriptor descriptor, double fixedDate)
            => GetDate(descriptor, fixedDate);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static UIDate PostSupportedDefinition(CalendarDescriptor descriptor, Date date)
            => GetUIDate(descriptor, date);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static UIDate CompareSupportedDefinition(object calendar, Date date)
            => ((CalendarConverterBase) calendar).UpdateGenericPublisher(date);
        /// <summary>
        /// Used by GetCustomDate to turn a NaN year into a null StartYear.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool CallSupportedDefinition(double value)
            => double.IsNaN(value);
        /// <summary>
        /// Each accessor from here on reads or writes a single CustomDate field through an object
        /// parameter, so passing anything else throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void CreateSupportedDefinition(object date, int month)
            => ((CustomDate) date).StartMonth = month;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void InterruptSupportedDefinition(object date, CalendarDescriptor calendar)
            => ((CustomDate) date).CalendarType = calendar;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void PublishSupportedDefinition(object date, int era)
            => ((CustomDate) date).StartEra = era;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void AddSupportedDefinition(object date, bool isLeap)
            => ((CustomDate) date).IsStartMonthLeap = isLeap;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void InsertSupportedDefinition(object date, bool isLeap)
            => ((CustomDate) date).IsStartDayLeap = isLeap;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object CalcSupportedDefinition(CalendarDescriptor calendar, Date date)
            => GetCustomDate(calendar, date);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int OrderSupportedDefinition(object date)
            => ((CustomDate) date).StartMonth;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int CancelSupportedDefinition(object date)
            => ((CustomDate) date).StartEra;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool CloneSupportedDefinition(object date)
            => ((CustomDate) date).IsStartMonthLeap;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool EnableSupportedDefinition(object date)
            => ((CustomDate) date).IsStartDayLeap;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int RestartSupportedDefinition(object date)
            => ((CustomDate) date).EndMonth;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void AwakeSupportedDefinition(object date, int month)
            => ((CustomDate) date).EndMonth = month;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int MoveSupportedDefinition(object date)
            => ((CustomDate) date).EndEra;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void ListSupportedDefinition(object date, int era)
            => ((CustomDate) date).EndEra = era;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool DestroySupportedDefinition(object date)
            => ((CustomDate) date).IsEndMonthLeap;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void PopSupportedDefinition(object date, bool isLeap)
            => ((CustomDate) date).IsEndMonthLeap = isLeap;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool ExcludeSupportedDefinition(object date)
            => ((CustomDate) date).IsEndDayLeap;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void CustomizeSupportedDefinition(object date, bool isLeap)
            => ((CustomDate) date).IsEndDayLeap = isLeap;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int ViewSupportedDefinition(object date)
            => ((CustomDate) date).NewYear;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void InitSupportedDefinition(object date, int newYear)
            => ((CustomDate) date).NewYear = newYear;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static DateDescriptor FindSupportedDefinition(object date)
            => ((CustomDate) date).DateDescriptor;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void UpdateSupportedDefinition(object date, DateDescriptor descriptor)
            => ((CustomDate) date).DateDescriptor = descriptor;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static CalendarDescriptor ValidateSupportedDefinition(object date)
            => ((CustomDate) date).CalendarType;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object ReflectSupportedDefinition(object date)
            => ((CustomDate) date).Text;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void ResetSupportedDefinition(object date, object text)
            => ((CustomDate) date).Text = (string) text;
        /// <summary>
        /// IsDoubleDate decides which path ToCustomDate takes when filling a date.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool IncludeSupportedDefinition(object date)
            => ((CustomDate) date).IsDoubleDate;
        /// <summary>
        /// Returns a count of months, which ToCustomDate then uses as the number of the final
        /// month.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int QuerySupportedDefinition(CalendarDescriptor calendar, int year, int era)
            => LastMonthOfYear(calendar, year, era);
        /// <summary>
        /// Argument order is year, month, era, then leap month, which matches MaxDayCount.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int ConnectSupportedDefinition(CalendarDescriptor calendar, int year, int month, int era, bool isLeapMonth)
            => MaxDayCount(calendar, year, month, era, isLeapMonth);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object TestSupportedDefinition(object date)
            => ToCustomDate(date);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static Date DisableSupportedDefinition(object calendar, int years, int months, int days, Date date)
            => ((CalendarConverterBase) calendar).Add(years, months, days, date);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static double CollectSupportedDefinition(object calendar, Date date)
            => ((CalendarConverterBase) calendar).FindGenericPublisher(date);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static double FlushSupportedDefinition(object calendar, Date date)
            => ((CalendarConverterBase) calendar).CallGenericPublisher(date);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int SortSupportedDefinition(object calendar, Date date)
            => ((CalendarConverterBase) calendar).RegisterGenericCode(date);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int VisitSupportedDefinition(object calendar, Date date)
            => ((CalendarConverterBase) calendar).CheckGenericPublisher(date);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static Date GetSupportedDefinition(object calendar, Date date)
            => ((CalendarConverterBase) calendar).GetFirstDayOfPreviousMonth(date);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int SearchSupportedDefinition(object calendar)
            => ((CalendarConverterBase) calendar).MoveBroadcaster();
        /// <summary>
        /// Takes the value as a double before the position, the reverse of the order DaysInMonth
        /// receives them in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int SetupSupportedDefinition(object calendar, double value, int position)
            => ((CalendarConverterBase) calendar).AddGenericCode(value, position);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static double ComputeSupportedDefinition(object calendar, double value)
            => ((CalendarConverterBase) calendar).PrintGenericCode(value);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int PushSupportedDefinition(CalendarDescriptor calendar, int year, int month, bool isLeapMonth)
            => DaysInMonth(calendar, year, month, isLeapMonth);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int RunSupportedDefinition(object calendar, int year, int month, bool isLeapMonth)
            => ((CalendarConverterBase) calendar).GetDaysInMonth(year, month, isLeapMonth);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int FillSupportedDefinition(CalendarDescriptor calendar, int year)
            => MonthsInYear(calendar, year);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int PrintSupportedDefinition(object calendar, int year)
            => ((CalendarConverterBase) calendar).GetMonthsInYear(year);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static double SelectSupportedDefinition(CalendarDescriptor calendar, double fixedDate)
            => YearAD(calendar, fixedDate);
        /// <summary>
        /// An alias for IsExactOrValidRange, so the HasNoSingle… checks go through it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool LogoutSupportedDefinition(object date)
            => IsExactOrValidRange(date);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool SetSupportedDefinition(object date)
            => IsValidRange(date);
        /// <summary>
        /// An alias for HasNoSingleYear, which HasNoSingleMonth uses to rule out ranges that cross
        /// years.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool StartSupportedDefinition(CalendarDescriptor calendar, object date)
            => HasNoSingleYear(calendar, date);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool ResolveSupportedDefinition(object date)
            => IsSingleDay(date);
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object NewSupportedDefinition(CalendarDescriptor calendar)
            => CalendarDateFormatter.GetMonthNames(calendar);
        /// <summary>
        /// The invariant culture keeps number parsing in the Match… methods independent of the
        /// user's culture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object ReadSupportedDefinition()
            => CultureInfo.InvariantCulture;
        /// <summary>
        /// Needs a List&lt;string&gt;, which the Match… methods provide by calling ToList on the
        /// names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int MapSupportedDefinition(object list)
            => ((List<string>) list).Count;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object ManageSupportedDefinition(object text)
            => ((string) text).Trim();
        /// <summary>
        /// Length is taken on the trimmed text, so the three-character minimum ignores surrounding
        /// whitespace.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] internal static int RemoveSupportedDefinition(object text)
            => ((string) text).Length;
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object VerifySupportedDefinition(CalendarDescriptor calendar)
            => CalendarDateFormatter.GetEraNames(calendar);
    }   
}

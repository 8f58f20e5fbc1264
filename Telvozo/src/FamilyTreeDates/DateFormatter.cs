/*
 * Turns a CustomDate into one display string by formatting its start and end parts and placing
 * them in a template from StringTable chosen by the date descriptor. FormatCustomDate makes up to
 * three passes. First it tries compact forms from FormatCompactDate, then fuller forms from
 * FormatFullDate. If neither pass produces a string, it returns an empty string and uses
 * prefixDescriptor to report whether any start or end field was set. Both part formatters share
 * the same calendar gate, the dual-year tests IsDualYearPeriod and FallsBeforeYearStart, the month
 * lookup and the era suffix. All formatting uses the invariant culture, so the output does not
 * depend on the thread's culture.
 */
using System.Globalization;
using App.MathUtilities;
using Telvozo.MyFamilyTree;
using Localization3;

namespace FamilyTreeDates
{
    internal class DateFormatter
    {
        /// <summary>
        /// GetMonthName reads indexes 0 to 11 from the Gregorian table and 0 to 12 from the Hebrew
        /// and French Republican tables, so these arrays need at least 12 and 13 entries.
        /// </summary>
        private static readonly string[] FrenchRepublicanMonthNames;
        private static readonly string[] GregorianMonthNames;
        private static readonly string[] HebrewMonthNames;

        /// <summary>
        /// Convenience overload that throws away the prefixDescriptor flag. The argument must be a
        /// CustomDate, because FormatCustomDate casts it directly and any other type throws
        /// InvalidCastException.
        /// </summary>
        internal static string FormatDate(object item)
        {
            bool prefixDescriptor;
            return FormatCustomDate(item, out prefixDescriptor);
        }

        /// <summary>
        /// Returns the formatted text, or an empty string when no pass matches. prefixDescriptor is
        /// false whenever text is returned from the first pass.
        /// </summary>
        internal static string FormatCustomDate(object value, out bool prefixDescriptor)
        {
            CustomDate item = (CustomDate)value;

            // The compact pass comes first. FormatCompactDate returns empty for a day and month
            // with no year, and for a month with a zero era, so such dates are left to the second
            // pass.
            string strStart = FormatCompactDate(item.StartDay, item.StartMonth, item.StartYear, item.StartEra, item.IsStartYearDual, item.StartCalendar);
            string strEnd = FormatCompactDate(item.EndDay, item.EndMonth, item.EndYear, item.EndEra, item.IsEndYearDual, item.EndCalendar);

            // A null or whitespace-only result counts as a missing part, which makes the guarded
            // cases below fall through.
            bool hasStart = !string.IsNullOrWhiteSpace(strStart);
            bool hasEnd = !string.IsNullOrWhiteSpace(strEnd);
            bool hasText = !string.IsNullOrWhiteSpace(item.Text);

            prefixDescriptor = false;
            // Each when clause requires the parts its template uses. Span, Range and EitherOr need
            // both ends, and Interpreted and TextOnly look at Text. A descriptor whose parts are
            // missing leaves the switch and is retried with full forms.
            switch (item.DateDescriptor)
            {
                case DateDescriptor.Exact when hasStart:
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56196), strStart);
                case DateDescriptor.About when hasStart:
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56206), strStart);
                case DateDescriptor.Estimated when hasStart:
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56224), strStart);
                case DateDescriptor.Calculated when hasStart:
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56242), strStart);
                case DateDescriptor.ToOnly when hasStart:
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56280), strStart);
                case DateDescriptor.FromOnly when hasStart:
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56260), strStart);
                case DateDescriptor.Span when hasStart && hasEnd:
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56330), strStart, strEnd);
                case DateDescriptor.Before when hasStart:
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56382), strStart);
                case DateDescriptor.After when hasStart:
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56364), strStart);
                case DateDescriptor.Range when hasStart && hasEnd:
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56296), strStart, strEnd);
                case DateDescriptor.EitherOr when hasStart && hasEnd:
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(195070), strStart, strEnd);
                // The first matching clause wins, so start-with-text must stay ahead of the
                // start-only and text-only clauses. For example, a start of 1900 plus non-blank
                // Text picks the template that takes both.
                case DateDescriptor.Interpreted when hasStart && hasText:
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(195000), strStart, item.Text);
                case DateDescriptor.Interpreted when hasStart:
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(195030), strStart);
                case DateDescriptor.Interpreted when hasText:
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(195048), item.Text);
                case DateDescriptor.TextOnly when hasText:
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(14754), item.Text);
            }

            // Second pass with FormatFullDate. It also formats a day and month without a year, and
            // months in a zero-era Gregorian or Julian date.
            bool startIncomplete;
            bool endIncomplete;
            strStart = FormatFullDate(item.StartDay, item.StartMonth, item.StartYear, item.StartEra, item.IsStartYearDual, item.StartCalendar, out startIncomplete);
            strEnd = FormatFullDate(item.EndDay, item.EndMonth, item.EndYear, item.EndEra, item.IsEndYearDual, item.EndCalendar, out endIncomplete);

            hasStart = !string.IsNullOrWhiteSpace(strStart);
            hasEnd = !string.IsNullOrWhiteSpace(strEnd);

            // Exact and EitherOr reuse their first-pass templates, while the other descriptors
            // switch to different ones. Interpreted and TextOnly have no case here, so if the
            // first pass missed them they go straight to the final pass.
            switch (item.DateDescriptor)
            {
                case DateDescriptor.Exact when hasStart:
                    prefixDescriptor = startIncomplete;
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56196), strStart);
                case DateDescriptor.About when hasStart:
                    prefixDescriptor = startIncomplete;
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(195112), strStart);
                case DateDescriptor.Estimated when hasStart:
                    prefixDescriptor = startIncomplete;
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(195134), strStart);
                case DateDescriptor.Calculated when hasStart:
                    prefixDescriptor = startIncomplete;
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(195156), strStart);
                case DateDescriptor.ToOnly when hasStart:
                    prefixDescriptor = startIncomplete;
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(195202), strStart);
                case DateDescriptor.FromOnly when hasStart:
                    prefixDescriptor = startIncomplete;
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(195178), strStart);
                case DateDescriptor.Span when hasStart && hasEnd:
                    prefixDescriptor = startIncomplete | endIncomplete;
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(195304), strStart, strEnd);
                case DateDescriptor.Before when hasStart:
                    prefixDescriptor = startIncomplete;
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(195244), strStart);
                case DateDescriptor.After when hasStart:
                    prefixDescriptor = startIncomplete;
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(195222), strStart);
                case DateDescriptor.Range when hasStart && hasEnd:
                    prefixDescriptor = startIncomplete | endIncomplete;
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(195266), strStart, strEnd);
                case DateDescriptor.EitherOr when hasStart && hasEnd:
                    prefixDescriptor = startIncomplete | endIncomplete;
                    return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(195070), strStart, strEnd);
            }

            // Emptiness is judged from the raw fields, not from the formatted strings. A null day
            // or year counts as 0, and a negative year also counts as empty here even though the
            // formatters print any non-zero year. Example: a Hebrew date with era 0 and year 5700
            // formats to empty in both passes, yet startEmpty is false, so About yields
            // prefixDescriptor true with an empty result.
            bool startEmpty = item.StartDay.GetValueOrDefault() < 1 && item.StartMonth == 0 && item.StartYear.GetValueOrDefault() < 1;
            bool endEmpty = item.EndDay.GetValueOrDefault() < 1 && item.EndMonth == 0 && item.EndYear.GetValueOrDefault() < 1;

            // Interpreted and TextOnly are not listed here, so they keep prefixDescriptor false.
            // Exact reaches this pass only when both its compact and full forms were blank.
            switch (item.DateDescriptor)
            {
                case DateDescriptor.Span:
                case DateDescriptor.Range:
                case DateDescriptor.EitherOr:
                    // For two-part descriptors the flag is set when either end has any field set.
                    prefixDescriptor = !(startEmpty && endEmpty);
                    break;
                case DateDescriptor.Exact:
                case DateDescriptor.About:
                case DateDescriptor.Estimated:
                case DateDescriptor.Calculated:
                case DateDescriptor.ToOnly:
                case DateDescriptor.FromOnly:
                case DateDescriptor.Before:
                case DateDescriptor.After:
                    prefixDescriptor = !startEmpty;
                    break;
            }
            // The final pass never produces text. Callers only learn from prefixDescriptor whether
            // data existed that could not be rendered.
            return string.Empty;
        }

        /// <summary>
        /// Only Gregorian and Julian dates, or Hebrew and French Republican dates with a non-zero
        /// era, get past the gate. Any other calendar returns empty. Three shapes are produced:
        /// year alone with the era suffix, month and year, and day, month and year. The last two
        /// require a non-zero era.
        /// </summary>
        private static string FormatCompactDate(int? day, int month, int? year, int era, bool isYearDual, CalendarDescriptor calendar)
        {
            switch (calendar)
            {
                case CalendarDescriptor.HebrewCalendar:
                case CalendarDescriptor.FrenchRepublicanCalendar:
                    if (era == 0)
                        return string.Empty;
                    break;
                case CalendarDescriptor.GregorianCalendar:
                case CalendarDescriptor.JulianCalendar:
                    break;
                default:
                    return string.Empty;
            }

            // A value of zero and a null both mean the field is not set.
            bool hasYear = year.GetValueOrDefault() != 0;
            bool hasMonth = month != 0;
            bool hasDay = day.GetValueOrDefault() != 0;
            bool isEraZero = era == 0;
            bool showDualYear = IsDualYearPeriod(year, isYearDual, isEraZero, hasYear, calendar);

            string strDay = hasDay ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56438), day) : string.Empty;
            string strMonth = hasMonth ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56438), GetMonthName(month, calendar)) : string.Empty;
            string strYear = hasYear ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(175700), year) : string.Empty;
            // The dual form is given the previous year and the last two digits of the year. For
            // 1750 that is 1749 and 50, and for 1700 it is 1699 and 0.
            string strDualYear = hasYear ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(176624), year - 1, year % 100) : string.Empty;
            string strEra = GetEraSuffix(era, calendar);

            // This is the only compact shape that also accepts era zero and appends the era
            // suffix.
            if (hasYear && !hasDay && !hasMonth)
                return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(83472), strYear, strEra).Trim();

            if (hasYear && hasMonth && !hasDay && !isEraZero)
            {
                // A month without a day counts as dual in months 1 to 3, whatever the day. So
                // March 1700 shows the dual form when the period test passed.
                showDualYear &= month >= 1 && month <= 3;
                return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(83472), strMonth, showDualYear ? strDualYear : strYear).Trim();
            }

            if (hasYear && hasMonth && hasDay && !isEraZero)
            {
                showDualYear &= FallsBeforeYearStart(day, month);
                return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56512), strDay, strMonth, showDualYear ? strDualYear : strYear).Trim();
            }

            // Reached for a day without a month, a month without a year, or a zero era with a
            // month, and the result is always empty.
            return string.Empty;
        }

        /// <summary>
        /// Uses the same gate and helpers as FormatCompactDate, but also accepts era zero in the
        /// month-year and full-date shapes and appends the era suffix to them. It also adds a
        /// day-and-month shape with no year. isIncomplete is false on every formatted return and
        /// true on every empty return.
        /// </summary>
        private static string FormatFullDate(int? day, int month, int? year, int era, bool isYearDual, CalendarDescriptor calendar, out bool isIncomplete)
        {
            switch (calendar)
            {
                case CalendarDescriptor.HebrewCalendar:
                case CalendarDescriptor.FrenchRepublicanCalendar:
                    if (era == 0)
                    {
                        isIncomplete = true;
                        return string.Empty;
                    }
                    break;
                case CalendarDescriptor.GregorianCalendar:
                case CalendarDescriptor.JulianCalendar:
                    break;
                default:
                    isIncomplete = true;
                    return string.Empty;
            }

            bool hasYear = year.GetValueOrDefault() != 0;
            bool hasMonth = month != 0;
            bool hasDay = day.GetValueOrDefault() != 0;
            bool isEraZero = era == 0;
            bool showDualYear = IsDualYearPeriod(year, isYearDual, isEraZero, hasYear, calendar);

            string strDay = hasDay ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56438), day) : string.Empty;
            string strMonth = hasMonth ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56438), GetMonthName(month, calendar)) : string.Empty;
            string strYear = hasYear ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(175700), year) : string.Empty;
            string strDualYear = hasYear ? string.Format(CultureInfo.InvariantCulture, StringTable.cwao(176624), year - 1, year % 100) : string.Empty;
            string strEra = GetEraSuffix(era, calendar);

            if (hasYear && !hasDay && !hasMonth)
            {
                isIncomplete = false;
                return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(83472), strYear, strEra).Trim();
            }

            if (hasYear && hasMonth && !hasDay)
            {
                showDualYear &= month >= 1 && month <= 3;
                isIncomplete = false;
                return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56512), strMonth, showDualYear ? strDualYear : strYear, strEra).Trim();
            }

            if (hasYear && hasMonth && hasDay)
            {
                showDualYear &= FallsBeforeYearStart(day, month);
                isIncomplete = false;
                return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(56484), strDay, strMonth, showDualYear ? strDualYear : strYear, strEra).Trim();
            }

            // Reached only without a year, so neither the year nor the era is appended. A month
            // without a day, or a day without a month, falls through to incomplete.
            if (hasMonth && hasDay)
            {
                isIncomplete = false;
                return string.Format(CultureInfo.InvariantCulture, StringTable.cwao(83472), strDay, strMonth).Trim();
            }

            isIncomplete = true;
            return string.Empty;
        }

        /// <summary>
        /// True only for a Gregorian or Julian date marked dual that has a non-zero era and a year
        /// from 1582 to 1923 inclusive. hasYear is tested before year.Value, so a null year stops
        /// the chain before Value would throw.
        /// </summary>
        private static bool IsDualYearPeriod(int? year, bool isYearDual, bool isEraZero, bool hasYear, CalendarDescriptor calendar)
        {
            return (calendar == CalendarDescriptor.GregorianCalendar || calendar == CalendarDescriptor.JulianCalendar)
                   && isYearDual && !isEraZero && hasYear
                   && year.Value >= 1582 && year.Value <= 1923;
        }

        /// <summary>
        /// day is nullable and any comparison with null is false, so a null day in month 3 gives
        /// false. For example, 24 March gives true and 25 March gives false, while any day in
        /// January or February gives true.
        /// </summary>
        private static bool FallsBeforeYearStart(int? day, int month)
        {
            return month == 1 || month == 2 || (month == 3 && day >= 1 && day <= 24);
        }

        /// <summary>
        /// Month 0 gives empty. month - 1 is bounded with MathHelpers.Clamp to the table range
        /// instead of being allowed to throw, so month 15 in the Gregorian table reads index 11 and
        /// month -2 reads index 0.
        /// </summary>
        private static string GetMonthName(int month, CalendarDescriptor calendar)
        {
            if (month == 0)
                return string.Empty;

            switch (calendar)
            {
                case CalendarDescriptor.GregorianCalendar:
                case CalendarDescriptor.JulianCalendar:
                    return GregorianMonthNames[MathHelpers.Clamp(month - 1, 0, 11)];
                case CalendarDescriptor.HebrewCalendar:
                    return HebrewMonthNames[MathHelpers.Clamp(month - 1, 0, 12)];
                case CalendarDescriptor.FrenchRepublicanCalendar:
                    return FrenchRepublicanMonthNames[MathHelpers.Clamp(month - 1, 0, 12)];
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The StringTable suffix applies only to zero-era Gregorian and Julian dates. Zero-era
        /// Hebrew and French Republican dates have already returned empty in both formatters, so
        /// they never reach a suffix.
        /// </summary>
        private static string GetEraSuffix(int era, CalendarDescriptor calendar)
        {
            if ((calendar == CalendarDescriptor.GregorianCalendar || calendar == CalendarDescriptor.JulianCalendar) && era == 0)
                return StringTable.cwao(195424);

            return string.Empty;
        }
    }
}

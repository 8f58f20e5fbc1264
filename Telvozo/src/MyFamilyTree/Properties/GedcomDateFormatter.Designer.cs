#pragma warning disable 1591

using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Properties {
    
    
    /// <summary>
    ///   Builds the display text of genealogy dates, including month names of the
    ///   French Republican, Gregorian, Julian and Hebrew calendars.
    /// </summary>
    internal class GedcomDateFormatter {
        
        private static readonly object m_PredicateService;
        
        private static readonly object _InvocationService;
        
        private static readonly object _ProcessService;
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string FormatDateTimes(object instance)
        {
            CustomDate date = (CustomDate)instance;
            if (date.IsText)
                return string.Empty;

            string marker = (string)CustomerCustomer.DeleteGenericInitializer(71644);
            string format = (string)CustomerCustomer.DeleteGenericInitializer(71630);

            DateTime? time = date.StartTime;
            string start = time.HasValue
                ? time.GetValueOrDefault().ToString(format, CultureInfo.InvariantCulture).ToUpperInvariant()
                : null;

            time = date.EndTime;
            string end = time.HasValue
                ? time.GetValueOrDefault().ToString(format, CultureInfo.InvariantCulture).ToUpperInvariant()
                : null;

            bool startIsMarker = start == marker;
            bool endIsMarker = end == marker;
            bool startEmpty = string.IsNullOrWhiteSpace(start);
            bool endEmpty = string.IsNullOrWhiteSpace(end);

            if (!date.IsDoubleDate)
            {
                if (startEmpty || startIsMarker)
                    return string.Empty;
                return start;
            }

            if (startIsMarker && endIsMarker)
                return string.Empty;
            if (startIsMarker && endEmpty)
                return string.Empty;
            if (startEmpty && endIsMarker)
                return string.Empty;

            return string.Format(CultureInfo.InvariantCulture, (string)CustomerCustomer.DeleteGenericInitializer(71658), new object[] { start, end });
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string Write(object asset)
        {
            CustomDate date = (CustomDate)asset;
            string result = string.Empty;
            string calendarText = GetCalendarEscape(date.CalendarType);
            string startText = FormatGedcomDate(date.StartDay, date.StartMonth, date.StartYear, date.StartEra, date.CalendarType);
            string endText = FormatGedcomDate(date.EndDay, date.EndMonth, date.EndYear, date.EndEra, date.CalendarType);
            string prefix = GetDescriptorPrefix(date.DateDescriptor);
            string separator = GetRangeSeparator(date.DateDescriptor);
            bool startEmpty = string.IsNullOrWhiteSpace(startText);
            bool endEmpty = string.IsNullOrWhiteSpace(endText);

            if (date.IsText)
            {
                if (!string.IsNullOrWhiteSpace(date.Text))
                    result = string.Format((string)CustomerCustomer.DeleteGenericInitializer(50816), date.Text);
            }
            else if (date.IsDoubleDate)
            {
                if (startEmpty && endEmpty)
                {
                    startText = FormatDisplayDate(date.StartDay, date.StartMonth, date.StartYear, date.StartEra, date.CalendarType);
                    endText = FormatDisplayDate(date.EndDay, date.EndMonth, date.EndYear, date.EndEra, date.CalendarType);
                    if (!string.IsNullOrWhiteSpace(startText) || !string.IsNullOrWhiteSpace(endText))
                        result = string.Format((string)CustomerCustomer.DeleteGenericInitializer(71676), calendarText, prefix, startText, separator, endText);
                }
                else if (!startEmpty && !endEmpty)
                {
                    result = string.Format((string)CustomerCustomer.DeleteGenericInitializer(71714), calendarText, prefix, startText, separator, endText);
                }
                else if (endEmpty)
                {
                    if (date.DateDescriptor == DateDescriptor.Range)
                        prefix = GetDescriptorPrefix(DateDescriptor.After);
                    result = string.Format((string)CustomerCustomer.DeleteGenericInitializer(50608), calendarText, prefix, startText);
                }
                else
                {
                    if (date.DateDescriptor == DateDescriptor.Range)
                        separator = GetDescriptorPrefix(DateDescriptor.Before);
                    result = string.Format((string)CustomerCustomer.DeleteGenericInitializer(50608), calendarText, separator, endText);
                }
            }
            else if (date.DateDescriptor == DateDescriptor.Interpreted)
            {
                bool noInterpretation = string.IsNullOrWhiteSpace(date.InterpretedText);
                if (startEmpty && !noInterpretation)
                    result = string.Format((string)CustomerCustomer.DeleteGenericInitializer(50816), date.InterpretedText);
                else if (!startEmpty && !noInterpretation)
                    result = string.Format((string)CustomerCustomer.DeleteGenericInitializer(71748), prefix, calendarText, startText, date.InterpretedText).Trim();
                else if (!startEmpty)
                    result = string.Format((string)CustomerCustomer.DeleteGenericInitializer(50608), calendarText, string.Empty, startText).Trim();
            }
            else if (!startEmpty)
            {
                result = string.Format((string)CustomerCustomer.DeleteGenericInitializer(50608), calendarText, prefix, startText).Trim();
            }
            else
            {
                startText = FormatDisplayDate(date.StartDay, date.StartMonth, date.StartYear, date.StartEra, date.CalendarType);
                if (!string.IsNullOrWhiteSpace(startText))
                    result = string.Format((string)CustomerCustomer.DeleteGenericInitializer(71782), calendarText, prefix, startText);
            }

            return result.Trim();
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetMonthName(int month, CalendarDescriptor calendar)
        {
            if (month == 0 || month > 13)
                return string.Empty;

            switch (calendar)
            {
                case CalendarDescriptor.FrenchRepublicanCalendar:
                    return ((string[])m_PredicateService)[month - 1];
                case CalendarDescriptor.GregorianCalendar:
                case CalendarDescriptor.JulianCalendar:
                    return month > ((string[])_InvocationService).Length ? string.Empty : ((string[])_InvocationService)[month - 1];
                case CalendarDescriptor.HebrewCalendar:
                    return ((string[])_ProcessService)[month - 1];
                default:
                    return string.Empty;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string FormatGedcomDate(int? day, int month, int? year, int era, CalendarDescriptor calendar)
        {
            if (calendar != CalendarDescriptor.FrenchRepublicanCalendar &&
                calendar != CalendarDescriptor.GregorianCalendar &&
                calendar != CalendarDescriptor.JulianCalendar)
            {
                if (calendar != CalendarDescriptor.HebrewCalendar || era == 0)
                    return string.Empty;
            }

            if (year.GetValueOrDefault() != 0 && month == 0 && day.GetValueOrDefault() == 0)
                return string.Format((string)CustomerCustomer.DeleteGenericInitializer(71808), (object)year, (object)(era == 0 ? CustomerCustomer.DeleteGenericInitializer(71832) : string.Empty)).Trim();
            if (year.GetValueOrDefault() != 0 && month != 0 && day.GetValueOrDefault() == 0 && era != 0)
                return string.Format((string)CustomerCustomer.DeleteGenericInitializer(71844), (object)GetMonthName(month, calendar), (object)year).Trim();
            if (year.GetValueOrDefault() != 0 && month != 0 && day.GetValueOrDefault() != 0 && era != 0)
                return string.Format((string)CustomerCustomer.DeleteGenericInitializer(71868), (object)day, (object)GetMonthName(month, calendar), (object)year).Trim();
            return string.Empty;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string FormatDisplayDate(int? day, int month, int? year, int era, CalendarDescriptor calendar)
        {
            if (day.GetValueOrDefault() == 0 && month <= 0 && year.GetValueOrDefault() == 0 && era != 0)
                return string.Empty;

            string str1 = day == 0
                ? (string)CustomerCustomer.DeleteGenericInitializer(71912)
                : string.Format((string)CustomerCustomer.DeleteGenericInitializer(71900), (object)day);
            string str2 = month == 0
                ? (string)CustomerCustomer.DeleteGenericInitializer(71922)
                : GetMonthName(month, calendar) + (string)CustomerCustomer.DeleteGenericInitializer(35294);
            string str3 = year == 0
                ? (string)CustomerCustomer.DeleteGenericInitializer(71952)
                : string.Format((string)CustomerCustomer.DeleteGenericInitializer(71934), (object)year);
            string str4 = era == 0 ? (string)CustomerCustomer.DeleteGenericInitializer(71832) : string.Empty;
            return string.Format((string)CustomerCustomer.DeleteGenericInitializer(45594), new object[4]{ (object)str1, (object)str2, (object)str3, (object)str4 }).Trim();
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetCalendarEscape(CalendarDescriptor def)
        {
            switch (def)
            {
                case CalendarDescriptor.FrenchRepublicanCalendar:
                    return (string)CustomerCustomer.DeleteGenericInitializer(71966);
                case CalendarDescriptor.JulianCalendar:
                    return (string)CustomerCustomer.DeleteGenericInitializer(71996);
                case CalendarDescriptor.HebrewCalendar:
                    return (string)CustomerCustomer.DeleteGenericInitializer(72022);
                default:
                    return string.Empty;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetDescriptorPrefix(DateDescriptor ident)
        {
            switch (ident)
            {
                case DateDescriptor.About:
                    return (string)CustomerCustomer.DeleteGenericInitializer(72048);
                case DateDescriptor.Calculated:
                    return (string)CustomerCustomer.DeleteGenericInitializer(72060);
                case DateDescriptor.Estimated:
                    return (string)CustomerCustomer.DeleteGenericInitializer(72072);
                case DateDescriptor.Interpreted:
                    return (string)CustomerCustomer.DeleteGenericInitializer(72084);
                case DateDescriptor.FromOnly:
                case DateDescriptor.Span:
                    return (string)CustomerCustomer.DeleteGenericInitializer(72096);
                case DateDescriptor.ToOnly:
                    return (string)CustomerCustomer.DeleteGenericInitializer(72110);
                case DateDescriptor.After:
                    return (string)CustomerCustomer.DeleteGenericInitializer(72120);
                case DateDescriptor.Before:
                    return (string)CustomerCustomer.DeleteGenericInitializer(72132);
                case DateDescriptor.Range:
                    return (string)CustomerCustomer.DeleteGenericInitializer(72144);
                default:
                    return string.Empty;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetRangeSeparator(DateDescriptor descriptor)
        {
            if (descriptor != DateDescriptor.Span)
            {
                if (descriptor == DateDescriptor.Range)
                    return (string)CustomerCustomer.DeleteGenericInitializer(72156);
            }
            else
                return (string)CustomerCustomer.DeleteGenericInitializer(72170);
            return string.Empty;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GedcomDateFormatter()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static GedcomDateFormatter()
        {
            ContextPublisherStub.VerifyFailureUtils();

            m_PredicateService = new string[]
            {
                (string)CustomerCustomer.DeleteGenericInitializer(72182),
                (string)CustomerCustomer.DeleteGenericInitializer(72194),
                (string)CustomerCustomer.DeleteGenericInitializer(72206),
                (string)CustomerCustomer.DeleteGenericInitializer(72218),
                (string)CustomerCustomer.DeleteGenericInitializer(72230),
                (string)CustomerCustomer.DeleteGenericInitializer(72242),
                (string)CustomerCustomer.DeleteGenericInitializer(72254),
                (string)CustomerCustomer.DeleteGenericInitializer(72266),
                (string)CustomerCustomer.DeleteGenericInitializer(72278),
                (string)CustomerCustomer.DeleteGenericInitializer(72290),
                (string)CustomerCustomer.DeleteGenericInitializer(72302),
                (string)CustomerCustomer.DeleteGenericInitializer(72314),
                (string)CustomerCustomer.DeleteGenericInitializer(72326)
            };

            _InvocationService = new string[]
            {
                (string)CustomerCustomer.DeleteGenericInitializer(72338),
                (string)CustomerCustomer.DeleteGenericInitializer(72348),
                (string)CustomerCustomer.DeleteGenericInitializer(72358),
                (string)CustomerCustomer.DeleteGenericInitializer(51974),
                (string)CustomerCustomer.DeleteGenericInitializer(72368),
                (string)CustomerCustomer.DeleteGenericInitializer(72378),
                (string)CustomerCustomer.DeleteGenericInitializer(72388),
                (string)CustomerCustomer.DeleteGenericInitializer(72398),
                (string)CustomerCustomer.DeleteGenericInitializer(72408),
                (string)CustomerCustomer.DeleteGenericInitializer(72418),
                (string)CustomerCustomer.DeleteGenericInitializer(72428),
                (string)CustomerCustomer.DeleteGenericInitializer(72438)
            };

            _ProcessService = new string[]
            {
                (string)CustomerCustomer.DeleteGenericInitializer(72448),
                (string)CustomerCustomer.DeleteGenericInitializer(72458),
                (string)CustomerCustomer.DeleteGenericInitializer(72468),
                (string)CustomerCustomer.DeleteGenericInitializer(72478),
                (string)CustomerCustomer.DeleteGenericInitializer(72488),
                (string)CustomerCustomer.DeleteGenericInitializer(72498),
                (string)CustomerCustomer.DeleteGenericInitializer(72508),
                (string)CustomerCustomer.DeleteGenericInitializer(72518),
                (string)CustomerCustomer.DeleteGenericInitializer(72528),
                (string)CustomerCustomer.DeleteGenericInitializer(72538),
                (string)CustomerCustomer.DeleteGenericInitializer(72548),
                (string)CustomerCustomer.DeleteGenericInitializer(72558),
                (string)CustomerCustomer.DeleteGenericInitializer(72568)
            };
        }
    }
}

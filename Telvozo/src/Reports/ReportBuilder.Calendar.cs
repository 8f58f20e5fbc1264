/*
 * Builds the XML birthday-calendar section of a report. It fixes a date window from the calendar
 * year in the settings, then uses the shared CalendarSection to gather entries from people and
 * spouse links for each event kind the settings enable. The dates in that year are grouped by
 * month in parallel and sorted back into order. Each month then becomes a heading element, with an
 * optional family crest, followed by that month's data. The window dates must be set before the
 * queries run, because the section's range predicates read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using CalendarConversion2;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTree.Properties;
using DateConversion;
using DateDisplay;
using FamilyTree.Persistence;
using Localization3;
using Model;

namespace Reports
{
    internal partial class ReportBuilder
    {
        private XElement BuildCalendar()
        {
            // The section carries the window dates and the entry list. All filters and month
            // builders below read them, so it is filled before any query is evaluated.
            CalendarSection section = new CalendarSection();
            section.owner = this;
            section.entries = new List<CalendarEntry>();

            CalendarConverter converter = (CalendarConverter)GetCalendarDescriptorName(((WebReportViewModel)reportContext).CalendarDescriptor);
            // The date is month 1, day 1 of the year read from the settings, in the report's
            // calendar converter.
            CalendarDate yearStart = converter.CreateDate(GetCalendarYearSetting(GetSettings()), 1, 1, GetYearOfDate(converter), false, false);
            // Every date in that year is kept. Each one later becomes one month group, and First()
            // throws if the year yields no dates.
            List<CalendarDate> monthStarts = DateHelper.GetDatesInYear(GetCalendarDescriptorOf(reportContext), yearStart.Year).ToList();
            section.endDate = DateHelper.ToFixedDate(GetCalendarDescriptorOf(reportContext), monthStarts.First());
            // The window start is the end date offset by -25 in the first of AddCalendarDate's
            // three offset arguments. This makes it earlier than endDate, the fixed date of the
            // year's first listed date.
            section.startDate = DateHelper.ToFixedDate(GetCalendarDescriptorOf(reportContext), AddCalendarDate(GetCalendarDescriptorOf(reportContext), section.endDate.Value, -25, 0, 0));

            if (ShowBirthdayCalendarDeaths(Settings.Default))
            {
                // The query is lazy. The people are filtered by the section's window predicate
                // only when AddRange enumerates them on the next step.
                IEnumerable<CalendarEntry> deaths = FamilyTreeContext.Instance.People
                    .Where(DelegateCache.SortKeySelectors.IsPersonDeceasedInRange)
                    .Where(section.IsDeathInRange)
                    .Select(DelegateCache.SortKeySelectors.PairPersonWithDeathDate)
                    .Select(DelegateCache.SortKeySelectors.CreateDeathDateRow);

                section.entries.AddRange(deaths);
            }

            // This block is gated by the settings property itself, while the next birthday block
            // is gated through ShowBirthdayCalendarBirthdays. Each adds its own rows to the same
            // list.
            if (((Settings)GetSettings()).Reports_BirthdayCalendarShowBirthdays)
            {
                IEnumerable<CalendarEntry> birthdays = ((FamilyTreeContext)GetDataInstance()).People
                    .Where(DelegateCache.SortKeySelectors.IsPersonDeathInRange)
                    .Where(section.IsBirthBeforeRange)
                    .Select(DelegateCache.SortKeySelectors.PairPersonWithBirthDate)
                    .Select(DelegateCache.SortKeySelectors.CreateBirthDateRow);

                section.entries.AddRange(birthdays);
            }

            if (ShowBirthdayCalendarBirthdays(GetSettings()))
            {
                IEnumerable<CalendarEntry> rangeBirthdays = ((FamilyTreeContext)GetDataInstance()).People
                    .Where(DelegateCache.SortKeySelectors.IsPersonBornInRange)
                    .Where(section.IsDeathOrBirthInRange)
                    .Select(DelegateCache.SortKeySelectors.PairPersonWithBirthDateForRange)
                    .Select(DelegateCache.SortKeySelectors.CreateBirthDateRangeRow);

                section.entries.AddRange(rangeBirthdays);
            }

            // The living-couple marriages and the ended marriages below are gated by the same
            // setting. Enabling marriages therefore adds both kinds of entry.
            if (ShowBirthdayCalendarMarriages(GetSettings()))
            {
                IEnumerable<CalendarEntry> marriages = ((FamilyTreeContext)GetDataInstance()).Relationships
                    .OfType<SpouseLink>()
                    .Select(DelegateCache.SortKeySelectors.PairSpouseLinkWithPerson)
                    .Select(DelegateCache.SortKeySelectors.CreateSpouseLinkSelection)
                    .Select(DelegateCache.SortKeySelectors.CreateMarriageSelection)
                    .Where(DelegateCache.SortKeySelectors.IsCurrentLivingCouple)
                    .Where(section.IsMarriageInRange)
                    .Select(DelegateCache.SortKeySelectors.CreateMarriageDateSelection)
                    .Select(DelegateCache.SortKeySelectors.BuildHusbandWifeEvent);

                section.entries.AddRange(marriages);
            }

            if (ShowBirthdayCalendarMarriages(GetSettings()))
            {
                IEnumerable<CalendarEntry> endedMarriages = ((FamilyTreeContext)GetDataInstance()).Relationships
                    .OfType<SpouseLink>()
                    .Select(DelegateCache.SortKeySelectors.CreateSpouseLinkPairing)
                    .Select(DelegateCache.SortKeySelectors.CreateSpouseLinkWithSpouse)
                    .Select(DelegateCache.SortKeySelectors.CreatePersonMarriageSelection)
                    .Where(section.IsEndedMarriageInRange)
                    .Select(DelegateCache.SortKeySelectors.CreatePersonMarriageDateSelection)
                    .Select(DelegateCache.SortKeySelectors.BuildPersonMarriageEvent);

                section.entries.AddRange(endedMarriages);
            }

            // AsParallel does not keep source order, so the OrderBy on the month index is what
            // puts the months back in calendar order before output.
            var months = monthStarts.AsParallel()
                .Select(section.BuildMonthGroup)
                .OrderBy(DelegateCache.SortKeySelectors.GetMonthIndex)
                .ToList();

            XElement calendar = CreateElement(GetReportText(18218), "", false, Array.Empty<ReportAttribute>());
            AddChildElement(calendar, GetDefaultValue());

            foreach (var month in months)
            {
                // Each month gets its own element. The crest is checked again for every month, so
                // when it is enabled it repeats under each heading.
                XElement monthElement = CreateElement(GetReportText(18218), "", false, new ReportAttribute[] { (ReportAttribute)NoArgument });

                if (PersonHasFamilyCrest(((FamilyTreeContext)GetDataInstance()).People.Current) && GetShowCrestEnabled(GetSettings()))
                {
                    XElement crest = BuildFileElement((string)GetFullPath(GetFamilyCrest(((FamilyTreeContext)GetDataInstance()).People.Current)), (string)GetReportText(148564), StringTable.GetString(148590), "");
                    monthElement.Add(crest);
                }

                CalendarDescriptor descriptor = GetCalendarDescriptorOf(reportContext);
                CalendarDate firstDay = month.FirstDayOfMonth;
                // The month's first day is copied field by field into a new date, then converted
                // to a fixed day number so the heading can be formatted in the report's calendar.
                double? fixedDate = DateHelper.ToFixedDate(descriptor, new CalendarDate(firstDay.Year, firstDay.Month, firstDay.Day, firstDay.Era, firstDay.IsLeapMonth, firstDay.IsLeapDay));

                XElement heading = CreateElement(StringTable.GetString(29556), DateFormatting2.FormatJulianDay(fixedDate, descriptor, false, false, true), false, Array.Empty<ReportAttribute>());
                AddChildElement(monthElement, heading);

                // The per-month output order is the heading element, two default children, the
                // month's entry data, and then an empty element as a separator.
                calendar.Add(monthElement);
                AddChildElement(calendar, GetDefaultValue());
                AddChildElement(calendar, GetDefaultValue());
                calendar.Add(month.Data);
                AddChildElement(calendar, BuildEmptyElement());
            }

            return calendar;
        }
    }
}

/*
 * Builds two report sections as XElement trees from the family tree's people. The first method
 * sets up nine filtered person queries, creates a titled container and passes each query to
 * AddPersonList along with a settings-derived value and a caption. The second method returns null
 * for an empty tree. Otherwise it writes a header row, groups the people by a name key, sorts the
 * groups and adds one row of counts and dates per group. People come either from
 * FamilyTreeContext.Instance or from the context GetDataInstance returns. The LINQ queries are
 * deferred, so they run only when enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Globalization;
using DateDisplay;
using FamilyTree.Persistence;
using Model;

using vv = Telvozo.MyFamilyTree;
using Rs = Telvozo.MyFamilyTreeLocalization.Properties.Resources;
using Cs = Telvozo.MyFamilyTree.Properties.Settings;

namespace Reports
{
    internal partial class ReportBuilder
    {
        private XElement BuildDistinctivePeopleReport()
        {
            // Nothing is evaluated here. This query, like the eight after it, is enumerated later,
            // inside AddPersonList, so it reflects People as it stands at that point.
            IEnumerable<vv.Person> manyChildren = FamilyTreeContext.Instance.People
                .Where(DelegateCache.SortKeySelectors.IsFeaturedPerson)
                .Where(DelegateCache.SortKeySelectors.HasManyRelations);

            IEnumerable<vv.Person> diedOver80 = ((FamilyTreeContext)GetDataInstance()).People
                .Where(DelegateCache.SortKeySelectors.IsFeaturedPersonForList)
                .Where(DelegateCache.SortKeySelectors.IsOverEighty);

            IEnumerable<vv.Person> diedUnder10 = ((FamilyTreeContext)GetDataInstance()).People
                .Where(DelegateCache.SortKeySelectors.IsLivingPerson)
                .Where(DelegateCache.SortKeySelectors.IsUnderTen);

            // This query projects each person into an age record, filters on that record and then
            // maps back to the person. The filter therefore tests the derived record rather than
            // the person, and the result is still a sequence of people.
            IEnumerable<vv.Person> parentsUnder18 = ((FamilyTreeContext)GetDataInstance()).People
                .Where(DelegateCache.SortKeySelectors.IsFeaturedPersonForGrid)
                .Select(DelegateCache.SortKeySelectors.CreateAgeRecord)
                .Where(DelegateCache.SortKeySelectors.IsMinor)
                .Select(DelegateCache.SortKeySelectors.GetPersonFromAge);

            IEnumerable<vv.Person> parentsOver40 = ((FamilyTreeContext)GetDataInstance()).People
                .Where(DelegateCache.SortKeySelectors.IsLivingPersonForAge)
                .Select(DelegateCache.SortKeySelectors.CreateAgeRecordWithDelta)
                .Where(DelegateCache.SortKeySelectors.IsOverForty)
                .Select(DelegateCache.SortKeySelectors.GetPersonFromAgeRecord);

            IEnumerable<vv.Person> marriedUnder18 = ((FamilyTreeContext)GetDataInstance()).People
                .Where(DelegateCache.SortKeySelectors.IsLivingPersonForAgeCheck)
                .Select(DelegateCache.SortKeySelectors.CreateAgeRecordWithSecondary)
                .Where(DelegateCache.SortKeySelectors.IsUnderEighteen)
                .Select(DelegateCache.SortKeySelectors.GetPersonFromAgeSecond);

            IEnumerable<vv.Person> marriedOver40 = FamilyTreeContext.Instance.People
                .Where(DelegateCache.SortKeySelectors.IsFeaturedPersonForAge)
                .Select(DelegateCache.SortKeySelectors.CreateAgeRecordSecondary)
                .Where(DelegateCache.SortKeySelectors.IsOverFortySecond)
                .Select(DelegateCache.SortKeySelectors.GetPersonFromAgeThird);

            IEnumerable<vv.Person> moreThanTwoSpouses = ((FamilyTreeContext)GetDataInstance()).People
                .Where(DelegateCache.SortKeySelectors.IsFeaturedPersonForSpouse)
                .Where(DelegateCache.SortKeySelectors.HasMoreThanTwoRelations2);

            IEnumerable<vv.Person> bornSameDay = FamilyTreeContext.Instance.People
                .Where(DelegateCache.SortKeySelectors.IsFeaturedPersonForAgeGroup)
                .Where(DelegateCache.SortKeySelectors.IsSurnamed);

            // All nine lists are handed this one container. Its title comes from report text
            // 18218.
            XElement element = CreateElement(GetReportText(18218), "", false, Array.Empty<ReportAttribute>());

            // The order of these calls fixes the order in which the lists reach AddPersonList.
            // Note that diedUnder10 comes before diedOver80 here, even though it is declared after
            // it.
            AddPersonList(ShowDistinctiveMoreThanFourChildren(GetSettings()), element, manyChildren, Rs.Reports_MoreThan4Children, true);
            AddPersonList(ShowDistinctiveDiedUnderTen(GetSettings()), element, diedUnder10, Rs.Reports_ChildrenDiedUnder10, true);
            AddPersonList(((Cs)GetSettings()).Reports_DistinctivePeopleDiedOver80, element, diedOver80, (string)GetPeopleDiedOver80Resource(), true);
            AddPersonList(((Cs)GetSettings()).Reports_DistinctivePeopleParentsUnder18, element, parentsUnder18, Rs.Reports_ParentsUnder18, true);
            AddPersonList(ShowDistinctiveParentsOver40(GetSettings()), element, parentsOver40, (string)GetParentsOver40Resource(), true);
            AddPersonList(ShowDistinctiveMarriedUnder18(Cs.Default), element, marriedUnder18, (string)GetMarriedUnder18Resource(), true);
            AddPersonList(ShowDistinctiveMarriedOver40(GetSettings()), element, marriedOver40, Rs.Reports_MarriedOver40, true);
            AddPersonList(ShowDistinctiveMoreThanTwoSpouses(Cs.Default), element, moreThanTwoSpouses, (string)GetMoreThan2SpousesResource(), true);
            AddPersonList(ShowDistinctiveTwins(GetSettings()), element, bornSameDay, (string)GetBornSameDayResource(), true);

            return element;
        }

        internal XElement BuildSurnameReport()
        {
            // An empty tree returns null rather than an element holding only headers, so callers
            // must handle null.
            if (!FamilyTreeContext.Instance.People.Any())
            {
                return null;
            }

            // There are six captions, and each data row built below has six cells in the same
            // order: key, total, males, females, earliest and most recent.
            string[] headers =
            {
                (string)GetNameResource(),
                (string)GetCountResource(),
                (string)GetMalesResource(),
                (string)GetFemalesResource(),
                (string)GetEarliestResource(),
                (string)GetMostRecentResource()
            };

            XElement element = CreateElement(Localization3.StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
            XElement headerElement = BuildStringListElement(headers, null);
            AddChildElement(element, headerElement);

            // Filtering before grouping keeps people rejected by HasNonEmptyName out of every
            // group. GroupBy yields groups in order of their key's first appearance, and
            // OrderByDescending is a stable sort. For example, if the selector yields 3, 5 and 3
            // for groups first seen as A, B and C, the output is B, A, C.
            IEnumerable<IGrouping<string, vv.Person>> surnames = ((FamilyTreeContext)GetDataInstance()).People
                .Where(DelegateCache.SortKeySelectors.HasNonEmptyName)
                .GroupBy(DelegateCache.SortKeySelectors.GetNameString)
                .OrderByDescending(DelegateCache.SortKeySelectors.CountGroupMembers);

            foreach (IGrouping<string, vv.Person> surname in surnames)
            {
                // The male and female counts are formatted with the provider from
                // GetCurrentCulture, while the total in the row uses CultureInfo.CurrentCulture.
                string males = surname.Count(DelegateCache.SortKeySelectors.IsMalePerson).ToString((IFormatProvider)GetCurrentCulture());
                string females = surname.Count(DelegateCache.SortKeySelectors.IsFemalePerson2).ToString((IFormatProvider)GetCurrentCulture());
                // Min and Max over double? skip null values and return null when every value in
                // the group is null. They never throw on such a group.
                double? earliest = surname.Min(DelegateCache.SortKeySelectors.GetMinDate);
                double? mostRecent = surname.Max(DelegateCache.SortKeySelectors.GetMaxDate);

                // When FormatJulianDay returns null, for example for a null date, the ?? turns it
                // into an empty string so the cell is never null. The two date cells get their
                // calendar descriptor from reportContext by different routes.
                string[] row =
                {
                    surname.Key,
                    surname.Count().ToString(CultureInfo.CurrentCulture),
                    males,
                    females,
                    DateFormatting2.FormatJulianDay(earliest, GetCalendarDescriptorOf(reportContext), false, true, false) ?? string.Empty,
                    DateFormatting2.FormatJulianDay(mostRecent, ((WebReportViewModel)reportContext).CalendarDescriptor, false, true, false) ?? string.Empty
                };

                // Each group adds one row after the header, so the rows follow the sorted group
                // order.
                AddChildElement(element, BuildListElement(row, null, null, false));
            }

            return element;
        }
    }
}

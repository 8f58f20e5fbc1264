/*
 * Builds report XML for two views: a timeline over every person in the tree, and a people list
 * with one row per person plus a header row. The people list runs in two passes. The first pass
 * builds a tuple of sort keys for each person and orders the list by the configured column and
 * direction. The second pass walks the ordered people and builds the displayed cells. Both passes
 * run the same visibility checks. A single eight-entry flag array is paired, index by index, with
 * the header names and with every row's eight cells.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using Telvozo.FamilyTreeQueries;
using FamilyTree.Persistence;
using LocalizationResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Reports
{
    internal partial class ReportBuilder
    {
        /// <summary>
        /// Passes all people from the data instance, with null as the second argument.
        /// </summary>
        private XElement BuildTreeTimeline() => BuildTimeLine(((FamilyTreeContext)GetDataInstance()).People, null);
        private XElement BuildPeopleReport() {
            // With no people at all, the report returns null instead of an element.
            if (!FamilyTreeContext.Instance.People.Any()) return null;
            // Column flags in fixed order: image, name, birth date, birth place, death date, death
            // place, first-marriage date, first-marriage place. The name column at index 1 is
            // always on.
            bool[] bitArr = new bool[8]{
                ShowPeopleListPictures(GetSettings()),
                true, ShowPeopleListBirthDate(GetSettings()),
                ShowPeopleListBirthPlace(Telvozo.MyFamilyTree.Properties.Settings.Default),
                ShowPeopleListDeathDate(Telvozo.MyFamilyTree.Properties.Settings.Default),
                ShowPeopleListDeathPlace(GetSettings()),
                ShowPeopleListFirstMarriageDate(GetSettings()),
                ShowPeopleListFirstMarriagePlace(Telvozo.MyFamilyTree.Properties.Settings.Default)
            };
            // Must keep the same length and order as the flag array and as the row arrays built
            // below.
            string[] headerNames = new string[8]{
                LocalizationResources.Reports_Image,
                LocalizationResources.Reports_Name,
                (string)GetBirthDateResource(),
                (string)GetBirthPlaceResource(),
                (string)GetDeathDateResource(),
                (string)GetDeathPlaceResource(),
                (string)GetFirstMarriageDateResource(),
                LocalizationResources.Reports_FirstMarriagePlace
            };
            XElement xml = CreateElement(Localization3.StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
            AddChildElement(xml, BuildStringListElement(headerNames, bitArr));
            // Item2, Item4 and Item6 hold dates as FirstDate numbers, and Item3, Item5 and Item7
            // hold place text. A date that is hidden or missing becomes double.MaxValue, so it
            // sorts last in ascending order. A place that is hidden or missing becomes an empty
            // string, so it sorts first.
            var people = new List<Tuple<Person, double, string, double, string, double, string>>();
            foreach (Person person in FamilyTreeContext.Instance.People)
            {
                // Only the first spouse relationship is used. When there is none, spouse is null
                // and the ?. chains fall back to MaxValue or an empty string.
                SpouseLink spouse = RelationshipQueries.GetSpouseRelationships(person, true).Select(link => link).FirstOrDefault();
                var tuple = Tuple.Create(
                        person,
                        PersonVisibility.PrivacyFilter.IsBirthInformationVisible(person, true) ? (((CustomDate)GetBirthDate(person))?.FirstDate ?? double.MaxValue) : double.MaxValue,
                        HasVisibleEvent(person, person.Birth) ? ((string)GetPlaceDescription(GetFactPlaceDetails(GetPersonBirth(person))) ?? string.Empty) : string.Empty,
                        PersonVisibility.PrivacyFilter.IsDeathInformationVisible(person, true) ? (((CustomDate)GetDeathDate(person))?.FirstDate ?? double.MaxValue) : double.MaxValue,
                        HasVisibleEvent(person, GetPersonDeath(person)) ? ((string)GetPlaceDescription(GetFactPlaceDetails(GetPersonDeath(person))) ?? string.Empty) : string.Empty,
                        PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(spouse) && PersonVisibility.PrivacyFilter.IsSpouseFactVisible(spouse, spouse?.PrimaryMarriage)
                            ? (spouse?.PrimaryMarriage?.FactDate.FirstDate ?? double.MaxValue) : double.MaxValue,
                        PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(spouse) && PersonVisibility.PrivacyFilter.IsSpouseFactVisible(spouse, spouse?.PrimaryMarriage)
                            ? ((spouse?.PrimaryMarriage == null ? null : (string)GetPlaceDescription(spouse.PrimaryMarriage.PlaceDetails)) ?? string.Empty) : string.Empty);
                people.Add(tuple);
            }
            // The key is typed as object, so values are boxed and compared by the default
            // comparer. Example: birth keys 1850.0 and a hidden MaxValue put the hidden person
            // last in ascending order. Any sort setting not listed falls back to Id.
            Func<Tuple<Person, double, string, double, string, double, string>, object> orderBy = null;
            switch (GetPeopleListColumnSort(GetSettings()))
            {
                case PeopleListColumnSort.PersonSortName:
                    orderBy = p => p.Item1.SortName;
                    break;
                case PeopleListColumnSort.PersonDisplayName:
                    orderBy = p => p.Item1.DisplayName;
                    break;
                case PeopleListColumnSort.BirthDate:
                    orderBy = p => p.Item2;
                    break;
                case PeopleListColumnSort.BirthPlace:
                    orderBy = p => p.Item3;
                    break;
                case PeopleListColumnSort.DeathDate:
                    orderBy = p => p.Item4;
                    break;
                case PeopleListColumnSort.DeathPlace:
                    orderBy = p => p.Item5;
                    break;
                case PeopleListColumnSort.MarriageDate:
                    orderBy = p => p.Item6;
                    break;
                case PeopleListColumnSort.MarriagePlace:
                    orderBy = p => p.Item7;
                    break;
                default:
                    orderBy = p => p.Item1.Id;
                    break;
            }
            // OrderBy and OrderByDescending are stable, so people with equal keys keep the order
            // in which the people collection enumerated them.
            if (IsPeopleListSortDescending(GetSettings())) people = people.OrderByDescending(orderBy).ToList();
            else people = people.OrderBy(orderBy).ToList();
            // The tuples carry only sort keys, so the displayed text (TextSummary and place
            // descriptions) is rebuilt here. The spouse is looked up again for each person.
            foreach (var t in people.Select(t => t.Item1)) {
                SpouseLink spouse = RelationshipQueries.GetSpouseRelationships(t, true).Select(link => link).FirstOrDefault();
                // Cells follow the header order, and a hidden or missing value becomes an empty
                // string.
                object[] row = new object[8]{
                    BuildPersonAvatar(t, (string)GetReportText(148704)),
                    BuildPersonDetails(t, false, false),
                    PersonVisibility.PrivacyFilter.IsBirthInformationVisible(t, true) ? (((CustomDate)GetBirthDate(t))?.TextSummary ?? string.Empty) : string.Empty,
                    PersonVisibility.PrivacyFilter.HasVisibleEvent(t, t.Birth) ? (GetPlaceDescription(((Fact)GetPersonBirth(t)).PlaceDetails) ?? string.Empty) : string.Empty,
                    PersonVisibility.PrivacyFilter.IsDeathInformationVisible(t, true) ? (((CustomDate)GetDeathDate(t))?.TextSummary ?? string.Empty) : string.Empty,
                    HasVisibleEvent(t, t.Death) ? (GetPlaceDescription(t.Death.PlaceDetails) ?? string.Empty) : string.Empty,
                    IsSpouseLinkVisible(spouse) && PersonVisibility.PrivacyFilter.IsSpouseFactVisible(spouse, spouse?.PrimaryMarriage)
                        ? ((spouse?.PrimaryMarriage == null ? null : GetCustomDateSummary(spouse.PrimaryMarriage.FactDate)) ?? string.Empty) : string.Empty,
                    IsSpouseLinkVisible(spouse) && IsSpouseFactVisible(spouse, spouse?.PrimaryMarriage)
                        ? ((spouse?.PrimaryMarriage == null ? null : GetPlaceDescription(spouse.PrimaryMarriage.PlaceDetails)) ?? string.Empty) : string.Empty
                };
                // Gets the same flag array as the header row, so cells and headers are filtered
                // alike.
                XElement element = BuildListElement(row, bitArr, null, false);
                xml.Add(element);
            }
            return xml;
        }
    }
}

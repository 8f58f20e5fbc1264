/*
 * Builds a parentage report as an XML element: a header row with three column titles, then rows
 * pairing each person with a group of their parent links. Rows come from two passes over the
 * people, first collecting sortable tuples of person, parent names and link description, then
 * emitting rows in the order the sort setting picks.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Telvozo.FamilyTreeQueries;
using Telvozo.MyFamilyTree;
using FamilyTree.Persistence;
using Localization3;
using System.Linq;

namespace Reports;

internal partial class ReportBuilder {
	internal XElement BuildParentageReport() {
		// When there are no people, null is returned rather than a report holding only the header
		// row.
		if (!((FamilyTreeContext)GetDataInstance()).People.Any()) {
			return null;
		}
		string[] headerTitles = new string[3] {
			Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Name,
			(string)GetParentsResource(),
			(string)GetStatusResource()
		};
		XElement xElement = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
		XElement xElement2 = BuildStringListElement(headerTitles, null);
		AddChildElement(xElement, xElement2);
		Func<Tuple<Person, string, string>, object> sortKey;
		// The column sort setting picks which selector orders the tuples, and any value outside
		// the three listed cases falls back to the sort-name selector.
		switch (((Telvozo.MyFamilyTree.Properties.Settings)GetSettings()).Reports_ParentageListColumnSortOrder) {
		case ParentageListColumnSort.PersonDisplayName:
			sortKey = DelegateCache.SortKeySelectors.GetFullNameDisplay;
			break;
		case ParentageListColumnSort.Parents:
			sortKey = DelegateCache.SortKeySelectors.GetTupleFirst;
			break;
		case ParentageListColumnSort.Status:
			sortKey = DelegateCache.SortKeySelectors.GetTupleSecond;
			break;
		default:
			sortKey = DelegateCache.SortKeySelectors.GetSortNameDisplay;
			break;
		}
		List<Tuple<Person, string, string>> list = new List<Tuple<Person, string, string>>();
		foreach (Person person in ((FamilyTreeContext)GetDataInstance()).People) {
			// Grouping by description yields one tuple per group, so a person with two links
			// sharing one description and a third link with another description gives two tuples.
			foreach (IGrouping<string, ParentChildLink> item in RelationshipQueries.GetParentLinksOrdered(person, true).GroupBy(DelegateCache.SortKeySelectors.GetParentChildDescription)) {
				string item2 = string.Empty;
				foreach (ParentChildLink item3 in item) {
					// Starting from an empty string, each parent's full name is folded into the
					// tuple's text through ConcatStrings together with report text 20150.
					item2 = (string)ConcatStrings(item2, GetNameByType(GetParentChildLinkParent(item3), NameTypeOption.FullNamesFullSurname), GetReportText(20150));
				}
				list.Add(Tuple.Create(person, item2, item.Key));
			}
		}
		// Each sorted tuple re-queries its person's links, keeps only those in the tuple's own
		// description group and regroups them with a different description selector for the rows.
		foreach (Tuple<Person, string, string> item4 in list.OrderBy(sortKey)) {
			foreach (IGrouping<string, ParentChildLink> item5 in RelationshipQueries.GetParentLinksOrdered(item4.Item1, true).Where(link => DelegateCache.SortKeySelectors.GetParentChildDescription(link) == item4.Item3).GroupBy(DelegateCache.SortKeySelectors.GetParentChildDescriptionAlt))
			{
				XElement xElement3 = CreateElement(GetReportText(18218), "", false, Array.Empty<ReportAttribute>());
				foreach (ParentChildLink item6 in item5) {
					AddChildElement(xElement3, BuildPersonDetails((Person)GetParentChildLinkParent(item6), false, false));
					// An empty element follows each parent's details inside the parents cell.
					AddChildElement(xElement3, BuildEmptyElement());
				}
				object[] row = new object[3] {
					BuildPersonDetails(item4.Item1, false, false),
					xElement3,
					item5.Key
				};
				// Each row holds the person's details, the parents cell and the group key, in the
				// same order as the three header titles.
				xElement.Add(BuildListElement(row, null, null, false));
			}
		}
		return xElement;
	}
}

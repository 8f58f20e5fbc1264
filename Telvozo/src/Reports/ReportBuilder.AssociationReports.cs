/*
 * Builds three tabular XML reports about the currently selected person: the people who list them
 * as an association, their spouse relationships with marriage details, and the spouse
 * relationships anywhere in the tree that they take part in. Each builder follows the same path:
 * cast the report context, stop with a no-data element if the person is hidden by the privacy
 * filter, gather rows lazily from the family tree, and return the same no-data element if nothing
 * was found. Otherwise it adds a header row, removes duplicate rows by a key from
 * DelegateCache.SortKeySelectors, and adds one list element per remaining row. Rows are collected
 * with ToList before the empty check, so the lazy queries run only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Core.Linq;
using FamilyTree.Persistence;
using Localization3;
using Model;
using PersonVisibility;

namespace Reports
{
	internal partial class ReportBuilder
	{
		/// <summary>
		/// Lists every person associated with the selected person, together with the role they play.
		/// </summary>
		private XElement BuildAssociationReport()
		{
			// The cast throws InvalidCastException if the report context is not a
			// WebReportViewModel, so these reports only work with that context.
			WebReportViewModel viewModel = (WebReportViewModel)reportContext;

			// A hidden selected person produces the same no-data element as an empty result, so
			// the report does not reveal whether any associations exist.
			if (!PrivacyFilter.IsPersonVisible(viewModel.SelectedPerson))
			{
				return CreateElement(StringTable.GetString(18108), Resources.Reports_NoData, false, Array.Empty<ReportAttribute>());
			}

			// Every person in the tree is scanned, not just the selected person, because the
			// associations are stored on the person who names the selected person.
			List<PersonRoleEntry<Person, Role, string>> rows = FamilyTreeContext.Instance.People
				.SelectMany<Person, PersonRoleEntry<Person, Role, string>>(GetPersonAssociations)
				.ToList();

			if (!rows.Any())
			{
				return CreateElement(StringTable.GetString(18108), Resources.Reports_NoData, false, Array.Empty<ReportAttribute>());
			}

			// There is one flag per column, and the header and cell arrays must have the same
			// length and order.
			bool[] columns = { true, true };
			string[] headers = { (string)GetReportsPersonResource(), (string)GetRoleText() };

			// The header row is added first, so it stays above all data rows.
			XElement table = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
			table.Add(BuildStringListElement(headers, columns));

			// DistinctBy keeps the first row for each key from BuildPersonRoleKey, in tree order,
			// and drops later rows with the same key.
			IEnumerable<PersonRoleEntry<Person, Role, string>> uniqueRows =
				SequenceExtensions.DistinctBy<PersonRoleEntry<Person, Role, string>, string>(rows, DelegateCache.SortKeySelectors.BuildPersonRoleKey);

			foreach (PersonRoleEntry<Person, Role, string> row in uniqueRows)
			{
				object[] cells = { BuildPersonDetails(row.Person, false, false), row.RoleInEvent };
				table.Add(BuildListElement(cells, columns, null, false));
			}

			return table;
		}

		/// <summary>
		/// The query is lazy and runs inside the caller's ToList. The closure holds the scanned
		/// person so that ProjectRole can pair that person with each matching association's role.
		/// </summary>
		private IEnumerable<PersonRoleEntry<Person, Role, string>> GetPersonAssociations(Person person)
		{
			PersonClosure closure = new PersonClosure();
			closure.RolePerson = person;

			return closure.RolePerson.Associations
				.Where(MatchesSelectedPerson)
				.Select<Association, PersonRoleEntry<Person, Role, string>>(closure.ProjectRole);
		}

		/// <summary>
		/// Matching is by id string equality between the association's PersonId and the selected
		/// person's Id, not by object reference.
		/// </summary>
		private bool MatchesSelectedPerson(Association association)
		{
			WebReportViewModel viewModel = (WebReportViewModel)reportContext;
			return StringEquals(association.PersonId, ((ObjectBase)viewModel.SelectedPerson).Id);
		}

		/// <summary>
		/// Lists the spouse relationships of the selected person with their marriage details.
		/// </summary>
		private XElement BuildSpouseReport()
		{
			WebReportViewModel viewModel = (WebReportViewModel)reportContext;

			if (!PrivacyFilter.IsPersonVisible(viewModel.SelectedPerson))
			{
				return CreateElement(StringTable.GetString(18108), Resources.Reports_NoData, false, Array.Empty<ReportAttribute>());
			}

			// Only the selected person's own spouse relationships are used. Each one is expanded
			// into zero or more rows, so a relationship that yields no rows does not appear in the
			// report.
			List<SpouseEntry<SpouseLink, string, string, Person, Role?>> rows = Telvozo.FamilyTreeQueries.RelationshipQueries.GetSpouseRelationships(viewModel.SelectedPerson)
				.SelectMany<SpouseLink, SpouseEntry<SpouseLink, string, string, Person, Role?>>(DelegateCache.SortKeySelectors.SelectSpouseAssociationRows)
				.ToList();

			if (!rows.Any())
			{
				return CreateElement(StringTable.GetString(18108), Resources.Reports_NoData, false, Array.Empty<ReportAttribute>());
			}

			// There are eight flags, one for each of the eight headers below.
			bool[] columns = { true, true, true, true, true, true, true, true };
			string[] headers =
			{
				(string)GetReportsPersonResource(),
				(string)GetSpousePartnerResource(),
				Resources.Reports_MarriageDate,
				Resources.Reports_MarriagePlace,
				(string)GetTypeResource(),
				(string)GetStatusResource(),
				(string)GetAssociationsText(),
				Resources.Reports_Role
			};

			XElement table = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
			table.Add(BuildStringListElement(headers, columns));

			IEnumerable<SpouseEntry<SpouseLink, string, string, Person, Role?>> uniqueRows =
				SequenceExtensions.DistinctBy<SpouseEntry<SpouseLink, string, string, Person, Role?>, string>(rows, DelegateCache.SortKeySelectors.BuildSpouseAssociationKey);

			foreach (SpouseEntry<SpouseLink, string, string, Person, Role?> row in uniqueRows)
			{
				object associate;
				// When an association row has no linked Person, its stored name text is shown
				// instead of person details.
				if (row.Person != null)
				{
					associate = BuildPersonDetails(row.Person, false, false);
				}
				else
				{
					associate = row.Name;
				}

				Fact primaryMarriage = row.Relationship.PrimaryMarriage;
				// Visibility is checked even when primaryMarriage is null, which is why the date
				// and place branches below also test for null.
				bool hasPrimaryMarriage = IsSpouseFactVisible(row.Relationship, primaryMarriage);

				object marriageDate = string.Empty;
				if (hasPrimaryMarriage && primaryMarriage != null)
				{
					// A date with no text summary is shown as an empty cell instead of null.
					marriageDate = ((CustomDate)primaryMarriage.FactDate).TextSummary ?? string.Empty;
				}

				object marriagePlace = string.Empty;
				if (hasPrimaryMarriage && primaryMarriage != null)
				{
					marriagePlace = GetPlaceDescription(primaryMarriage.PlaceDetails) ?? string.Empty;
				}

				string relationshipType = string.Empty;
				if (hasPrimaryMarriage)
				{
					// Unlike the date and place, the type cell depends only on visibility. If
					// primaryMarriage is null, ?. passes a null tag to
					// ConvertSpouseRelationshipType.
					relationshipType = GetEnumLabel((Enum)ConvertSpouseRelationshipType(primaryMarriage?.Tag), null, null, null) ?? string.Empty;
				}

				// The cell order must match the header order: two partners, date, place, type,
				// status, associate, role.
				object[] cells =
				{
					BuildPersonDetails((Person)GetRelationshipPerson1(row.Relationship), false, false),
					BuildPersonDetails((Person)GetRelationshipPerson2(row.Relationship), false, false),
					marriageDate,
					marriagePlace,
					relationshipType,
					GetEnumLabel((Enum)GetSpouseRelationshipStatus(row.Relationship), null, null, null),
					associate,
					row.RoleInEvent
				};

				table.Add(BuildListElement(cells, columns, null, false));
			}

			return table;
		}

		/// <summary>
		/// Lists the spouse relationships, of anyone in the tree, that the selected person is
		/// associated with, with the marriage details and the selected person's role.
		/// </summary>
		private XElement BuildEventAssociationsReport()
		{
			WebReportViewModel viewModel = (WebReportViewModel)reportContext;

			if (!PrivacyFilter.IsPersonVisible(viewModel.SelectedPerson))
			{
				return CreateElement(StringTable.GetString(18108), Resources.Reports_NoData, false, Array.Empty<ReportAttribute>());
			}

			// Here the spouse relationships of every person are scanned, so the same relationship
			// can be reached through each of its partners.
			List<SpouseRoleEntry<SpouseLink, Person, Role, string>> rows = FamilyTreeContext.Instance.People
				.SelectMany<Person, SpouseRoleEntry<SpouseLink, Person, Role, string>>(GetSpouseRelationships)
				.ToList();

			if (!rows.Any())
			{
				return CreateElement(StringTable.GetString(18108), Resources.Reports_NoData, false, Array.Empty<ReportAttribute>());
			}

			bool[] columns = { true, true, true, true, true, true, true };
			string[] headers =
			{
				(string)GetReportsPersonResource(),
				(string)GetSpousePartnerResource(),
				Resources.Reports_MarriageDate,
				Resources.Reports_MarriagePlace,
				(string)GetTypeResource(),
				(string)GetStatusResource(),
				Resources.Reports_Role
			};

			XElement table = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
			table.Add(BuildStringListElement(headers, columns));

			// Rows with the same BuildSpouseRelationKey key are removed, and only the first one
			// seen is kept.
			foreach (SpouseRoleEntry<SpouseLink, Person, Role, string> row in SequenceExtensions.DistinctBy<SpouseRoleEntry<SpouseLink, Person, Role, string>, string>(rows, DelegateCache.SortKeySelectors.BuildSpouseRelationKey))
			{
				Fact primaryMarriage = row.Relationship.PrimaryMarriage;
				// The null test comes first, so IsSpouseFactVisible is never called with a null
				// fact here, and all three marriage cells stay empty when no primary marriage
				// exists.
				bool hasPrimaryMarriage = primaryMarriage != null && IsSpouseFactVisible(row.Relationship, primaryMarriage);
				object[] cells =
				{
					BuildPersonDetails((Person)GetRelationshipPerson1(row.Relationship), false, false),
					BuildPersonDetails((Person)GetRelationshipPerson2(row.Relationship), false, false),
					hasPrimaryMarriage ? ((CustomDate)primaryMarriage.FactDate).TextSummary ?? string.Empty : string.Empty,
					hasPrimaryMarriage ? GetPlaceDescription(primaryMarriage.PlaceDetails) ?? string.Empty : string.Empty,
					hasPrimaryMarriage ? GetEnumLabel((Enum)ConvertSpouseRelationshipType(primaryMarriage.Tag), null, null, null) ?? string.Empty : string.Empty,
					GetEnumLabel((Enum)GetSpouseRelationshipStatus(row.Relationship), null, null, null),
					row.RoleInEvent
				};
				table.Add(BuildListElement(cells, columns, null, false));
			}

			return table;
		}

		/// <summary>
		/// The closure gets a reference to this builder through Parent so that its
		/// SelectSpouseParticipants callback can reach the builder's members. Like
		/// GetPersonAssociations, it is evaluated lazily by the caller.
		/// </summary>
		private IEnumerable<SpouseRoleEntry<SpouseLink, Person, Role, string>> GetSpouseRelationships(Person person)
		{
			SpouseClosure closure = new SpouseClosure();
			closure.Parent = this;
			closure.OwnerPerson = person;

			return Telvozo.FamilyTreeQueries.RelationshipQueries.GetSpouseRelationships(closure.OwnerPerson)
				.SelectMany<SpouseLink, SpouseRoleEntry<SpouseLink, Person, Role, string>>(closure.SelectSpouseParticipants);
		}

		/// <summary>
		/// The person id is read through GetAssociationPersonId instead of directly from PersonId
		/// before it is compared with the selected person's Id.
		/// </summary>
		private bool MatchesSelectedSpouse(Association association)
		{
			WebReportViewModel viewModel = (WebReportViewModel)reportContext;
			return StringEquals(GetAssociationPersonId(association), ((ObjectBase)viewModel.SelectedPerson).Id);
		}
	}
}

/*
 * Builds the family-centred parts of a report as XML elements and copies a report's supporting
 * files into a folder keyed by the report id. BuildFamilyMembersSection is the main entry. It
 * reads the selected family from reportContext and, for each part the saved settings switch on,
 * appends a heading element, the part's content and a trailing separator element. It calls
 * BuildMarriageSection for the marriage part. Any builder that returns null makes the whole part,
 * heading included, drop out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Telvozo.MyFamilyTree;
using FileIo;
using Localization3;
using Model;

namespace Reports
{
	partial class ReportBuilder
	{
		/// <summary>
		/// Copies one file into the report's folder. It stops early if either report-context check
		/// is true, if the name is blank, or if the name matches any entry in a fixed list of
		/// reserved names.
		/// </summary>
		private void SaveReportFile(string path)
		{
			if (IsReportEnabled(reportContext) || CanExportNotes(reportContext))
				return;

			string fileName = Path.GetFileName(path);
			if (IsBlank(fileName))
				return;

			// The == comparisons are exact, case-sensitive ordinal matches, while the others go
			// through StringEquals; a match on any one of them leaves the file uncopied.
			if (fileName == (string)GetReportText(148208)
				|| StringEquals(fileName, GetReportText(147672))
				|| StringEquals(fileName, GetReportText(147870))
				|| fileName == (string)GetReportText(148468)
				|| StringEquals(fileName, GetReportText(148106))
				|| StringEquals(fileName, StringTable.cwao(147744))
				|| StringEquals(fileName, GetReportText(147634))
				|| StringEquals(fileName, StringTable.cwao(147804))
				|| fileName == (string)GetReportText(148398)
				|| StringEquals(fileName, GetReportText(148010))
				|| StringEquals(fileName, GetReportText(147600))
				|| StringEquals(fileName, StringTable.cwao(147934))
				|| fileName == (string)GetReportText(148528)
				|| StringEquals(fileName, GetReportText(148308)))
				return;

			// The target keeps only the file name, so any subfolders in the source path are
			// dropped under the report id folder.
			string target = (string)CombinePath(GetReportId(reportContext), fileName);
			FileHelpers.CopyFileWithDirectories(path, target, false);
		}

		/// <summary>
		/// Parts are appended in a fixed order: spouses, marriage, children, photos, story, then
		/// facts. The result is never null, and if every setting is off it is an empty section
		/// element.
		/// </summary>
		private XElement BuildFamilyMembersSection()
		{
			XElement section = CreateElement(GetReportText(18218), "", false, Array.Empty<ReportAttribute>());

			if (GetReportsIncludeHusbandWife(GetSettings()))
			{
				XElement husband = BuildPersonDetails(((Family)GetSelectedFamily(reportContext)).Husband);
				if (husband != null)
				{
					// The heading starts as the generic person label. It is replaced only when the
					// family has a spouse relationship and the husband's sex is known; Male gives
					// the husband label and Female gives the wife label.
					string heading = (string)GetReportsPersonResource();
					Family family = (Family)GetSelectedFamily(reportContext);
					if (family?.SpouseRelationship != null)
					{
						Sex? sex = ((Family)GetSelectedFamily(reportContext))?.Husband?.Biology?.Sex;
						if (sex.HasValue)
						{
							if (sex.Value == Sex.Male)
								heading = (string)GetHusbandResource();
							else if (sex.Value == Sex.Female)
								heading = (string)GetWifeResource();
						}
					}
					AddChildElement(section, CreateElement(GetReportText(29572), heading, false, Array.Empty<ReportAttribute>()));
					AddChildElement(section, husband);
					section.Add(GetDefaultValue());
				}

				XElement wife = BuildPersonDetails((Person)GetFamilyWife(GetSelectedFamily(reportContext)));
				if (wife != null)
				{
					// Chosen from the person's recorded sex, not from the wife slot, so a male
					// person in this slot gets the husband heading. With no spouse relationship or
					// no known sex, it keeps the generic label.
					string heading = (string)GetReportsPersonResource();
					if (((Family)GetSelectedFamily(reportContext)).SpouseRelationship != null)
					{
						Sex? sex = ((Person)GetFamilyWife(GetSelectedFamily(reportContext)))?.Biology?.Sex;
						if (sex.HasValue)
						{
							if (sex.Value == Sex.Male)
								heading = (string)GetHusbandResource();
							else if (sex.Value == Sex.Female)
								heading = (string)GetWifeResource();
						}
					}
					AddChildElement(section, CreateElement(StringTable.cwao(29572), heading, false, Array.Empty<ReportAttribute>()));
					AddChildElement(section, wife);
					section.Add(GetDefaultValue());
				}
			}

			if (GetReportsIncludeMarriage(GetSettings()))
			{
				XElement marriage = BuildMarriageSection();
				if (marriage != null)
				{
					// The heading text comes from converting the family's spouse relationship, so
					// it can differ from family to family.
					AddChildElement(section, CreateElement(GetReportText(29572), (string)ConvertSpouseRelationship(((Family)GetSelectedFamily(reportContext)).SpouseRelationship), false, Array.Empty<ReportAttribute>()));
					AddChildElement(section, marriage);
					AddChildElement(section, GetDefaultValue());
				}
			}

			if (GetReportsIncludeChildren(Telvozo.MyFamilyTree.Properties.Settings.Default))
			{
				// Each generation table is built separately and skipped when BuildPersonTable
				// returns null, so a family with grandchildren but no natural children still shows
				// its grandchildren table.
				XElement naturalChildren = BuildPersonTable(((Family)GetSelectedFamily(reportContext)).NaturalChildren);
				if (naturalChildren != null)
				{
					section.Add((object)CreateElement(GetReportText(29572), (string)GetReportsChildrenResource(), false, Array.Empty<ReportAttribute>()));
					AddChildElement(section, naturalChildren);
					section.Add(GetDefaultValue());
				}

				// Non-biological children need both the children setting and this setting, because
				// the check is nested inside the children block.
				if (GetReportsIncludeNonBiologicalChildren(GetSettings()))
				{
					XElement nonBiologicalChildren = BuildPersonTable(((Family)GetSelectedFamily(reportContext)).NonBiologicalChildren);
					if (nonBiologicalChildren != null)
					{
						AddChildElement(section, CreateElement(GetReportText(29572), (string)GetNonBiologicalChildrenResource(), false, Array.Empty<ReportAttribute>()));
						AddChildElement(section, nonBiologicalChildren);
						AddChildElement(section, GetDefaultValue());
					}
				}

				XElement grandChildren = BuildPersonTable(((WebReportViewModel)reportContext).SelectedFamily.GrandChildren);
				if (grandChildren != null)
				{
					AddChildElement(section, CreateElement(GetReportText(29572), (string)GetGrandChildrenResource(), false, Array.Empty<ReportAttribute>()));
					AddChildElement(section, grandChildren);
					AddChildElement(section, GetDefaultValue());
				}

				XElement greatGrandChildren = BuildPersonTable(((Family)GetSelectedFamily(reportContext)).GreatGrandChildren);
				if (greatGrandChildren != null)
				{
					AddChildElement(section, CreateElement(StringTable.cwao(29572), (string)GetGreatGrandChildrenResource(), false, Array.Empty<ReportAttribute>()));
					AddChildElement(section, greatGrandChildren);
					AddChildElement(section, GetDefaultValue());
				}

				XElement greatGreatGrandChildren = BuildPersonTable(((Family)GetSelectedFamily(reportContext)).GreatGreatGrandChildren);
				if (greatGreatGrandChildren != null)
				{
					AddChildElement(section, CreateElement(GetReportText(29572), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_GreatGreatGrandChildren, false, Array.Empty<ReportAttribute>()));
					AddChildElement(section, greatGreatGrandChildren);
					AddChildElement(section, BuildEmptyElement());
				}
			}

			if (GetReportsIncludePhotos(GetSettings()))
			{
				// The photo set follows the non-biological-children setting. When it is on, the
				// wider people collection is passed to BuildMultimediaElement; otherwise only
				// AllPeople is used.
				IEnumerable<Person> people = ((Telvozo.MyFamilyTree.Properties.Settings)GetSettings()).Reports_FamilyIncludeNonBiologicalChildren
					? ((Family)GetSelectedFamily(reportContext)).AllPeopleAndNonBiological
					: ((Family)GetSelectedFamily(reportContext)).AllPeople;
				XElement photos = BuildMultimediaElement(people);
				if (photos != null)
				{
					AddChildElement(section, CreateElement(GetReportText(29572), (string)GetPhotosResource(), false, Array.Empty<ReportAttribute>()));
					AddChildElement(section, photos);
					AddChildElement(section, GetDefaultValue());
				}
			}

			if (GetReportsIncludeStory(GetSettings()))
			{
				XElement story = BuildNotesElement();
				if (story != null)
				{
					AddChildElement(section, CreateElement(GetReportText(29572), (string)GetStoryResource(), false, Array.Empty<ReportAttribute>()));
					AddChildElement(section, story);
					section.Add(GetDefaultValue());
				}
			}

			if (GetReportsIncludeFacts(GetSettings()))
			{
				XElement facts = BuildFactsReport();
				if (facts != null)
				{
					AddChildElement(section, CreateElement(GetReportText(29572), (string)GetFactsResource(), false, Array.Empty<ReportAttribute>()));
					// Added directly, with no AddChildElement call, followed by an empty element
					// as the separator.
					section.Add((object)facts);
					AddChildElement(section, BuildEmptyElement());
				}
			}

			return section;
		}

		/// <summary>
		/// Uses the same non-biological switch as the photos part to pick the people shown on the
		/// timeline, and passes null as BuildTimeLine's second argument.
		/// </summary>
		private XElement BuildFamilyTimeline()
		{
			return BuildTimeLine(GetReportsIncludeNonBiologicalChildren(GetSettings()) ? ((WebReportViewModel)reportContext).SelectedFamily.AllPeopleAndNonBiological : ((Family)GetSelectedFamily(reportContext)).AllPeople, null);
		}

		/// <summary>
		/// Returns null when the family has no spouse relationship, or when IsSpouseFactVisible
		/// rejects the relationship's primary marriage fact. The caller then leaves out the
		/// marriage heading as well.
		/// </summary>
		private XElement BuildMarriageSection()
		{
			if (GetFamilySpouseRelationship(GetSelectedFamily(reportContext)) == null)
				return null;
			if (!IsSpouseFactVisible(GetFamilySpouseRelationship(((WebReportViewModel)reportContext).SelectedFamily), GetSpouseLinkPrimaryMarriage(GetFamilySpouseRelationship(GetSelectedFamily(reportContext)))))
				return null;

			XElement section = CreateElement(GetReportText(9844), "", false, new ReportAttribute[] { (ReportAttribute)SlotKey05 });
			// One shared two-flag column setting for all four rows, each of which is a label and
			// value pair.
			bool[] columns = new bool[] { true, true };

			// If there is no primary marriage fact, the null-conditional chain gives an empty
			// string, so the row still appears with a blank value.
			string[] dateRow = new string[]
			{
				(string)GetDateResource(),
				((Fact)GetSpouseLinkPrimaryMarriage(((Family)GetSelectedFamily(reportContext)).SpouseRelationship))?.FactDate.TextSummary ?? string.Empty
			};

			// The place is described only when the primary marriage really is a Fact; any other
			// case ends up as an empty string.
			string[] placeRow = new string[]
			{
				(string)GetPlaceResource(),
				(string)((((SpouseLink)GetFamilySpouseRelationship(GetSelectedFamily(reportContext))).PrimaryMarriage is Fact marriageFact ? GetPlaceDescription(marriageFact.PlaceDetails) : null) ?? string.Empty)
			};

			// Typed object[] rather than string[] because the value cell holds the result of
			// BuildFormattedTextList rather than plain text. That list can be built from null when
			// the fact or its notes are missing.
			object[] notesRow = new object[]
			{
				GetNotesResource(),
				BuildFormattedTextList(((Fact)GetSpouseLinkPrimaryMarriage(GetFamilySpouseRelationship(GetSelectedFamily(reportContext))))?.Notes?.Notes)
			};

			// The status value is the label of the relationship's status enum, found through
			// GetEnumLabel with no extra options.
			string[] statusRow = new string[]
			{
				(string)GetStatusResource(),
				GetEnumLabel((Enum)GetSpouseRelationshipStatus(((Family)GetSelectedFamily(reportContext)).SpouseRelationship), null, null, null)
			};

			// Rows are added in the fixed order date, place, notes, status, all built with the
			// same column flags.
			AddChildElement(section, BuildListElement(dateRow, columns, null, true));
			AddChildElement(section, BuildListElement(placeRow, columns, null, true));
			AddChildElement(section, BuildListElement(notesRow, columns, null, true));
			AddChildElement(section, BuildListElement(statusRow, columns, null, true));
			return section;
		}
	}
}

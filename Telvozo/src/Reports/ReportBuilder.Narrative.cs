/*
 * Builds the narrative descendant report as an XML element. A breadth-first walk from the selected
 * person first gathers each descendant and partner, each with a hierarchical label. The gathered
 * entries are then sorted and rendered as one row each. Every entry is a tuple of person, label
 * and a partner flag, and the label sets the row's indentation and level. Birth and death
 * sentences are added only when the event is visible and a year is recorded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Telvozo.FamilyTreeQueries;
using Telvozo.MyFamilyTree;
using Conversion;
using FamilyTree.Relations;

namespace Reports
{
	internal partial class ReportBuilder
	{
		private XElement BuildNarrative()
		{
			// The walk starts with the selected person, labelled with report text 43604 and not
			// flagged as a partner; current holds one generation while next collects the following
			// one.
			List<Tuple<Person, string, bool>> current = new List<Tuple<Person, string, bool>>();
			current.Add(Tuple.Create((Person)GetSelectedPerson(reportContext), (string)GetReportText(43604), false));
			List<Tuple<Person, string, bool>> next = new List<Tuple<Person, string, bool>>();
			List<Tuple<Person, string, bool>> collected = new List<Tuple<Person, string, bool>>();
			List<Person> childrenWithPartners = new List<Person>();

			while (current.Any())
			{
				foreach (Tuple<Person, string, bool> entry in current)
				{
					collected.Add(entry);
					// Children shared with a partner are gathered first, so they are listed under
					// that partner instead of among the person's other children.
					ClearPeople(childrenWithPartners);
					// The counter is shared by the other children, the partners and the shared
					// children of this entry, so each gets a distinct suffix in that order; e.g.
					// one other child gets 0, a partner 1, and that partner's two children 2 and
					// 3.
					int number = 0;

					foreach (Person partner in RelationExtensions.GetPeopleByRelationKind1(entry.Item1))
					{
						IEnumerable<Person> shared = RelationshipQueries.GetChildrenOfOtherParent(entry.Item1, partner, true);
						childrenWithPartners.AddRange(shared);
					}

					foreach (Person child in RelationExtensions.GetPeopleByRelationKind13(entry.Item1).Except(childrenWithPartners))
					{
						next.Add(Tuple.Create(child, (string)FormatMessage4(CultureInfo.CurrentCulture, GetReportText(45146), entry.Item2, number++), false));
					}

					foreach (Person partner in RelationExtensions.GetPeopleByRelationKind1(entry.Item1))
					{
						IEnumerable<Person> children = RelationshipQueries.GetChildrenOfOtherParent(entry.Item1, partner, true);
						// Partners go straight into collected with the partner flag and are never
						// queued, so no walk continues from a partner.
						collected.Add(Tuple.Create(partner, string.Format(CultureInfo.CurrentCulture, (string)GetReportText(45146), entry.Item2, number++), true));
						foreach (Person child in children)
						{
							next.Add(Tuple.Create(child, string.Format((IFormatProvider)GetCurrentCulture(), (string)GetReportText(45146), entry.Item2, number++), false));
						}
					}
				}

				// Replacing the generation this way ends the loop once a whole generation produces
				// no children.
				ClearPersonTuples(current);
				current.AddRange(next);
				next.Clear();
			}

			XElement root = CreateElement(GetReportText(18218), "", false, Array.Empty<ReportAttribute>());

			// Rows come out in the order given by the GetTupleText key selector, not in walk
			// order.
			foreach (Tuple<Person, string, bool> item in collected.OrderBy(DelegateCache.SortKeySelectors.GetTupleText))
			{
				// Depth is one more than the number of characters in the label that IsDotChar
				// matches.
				int depth = item.Item2.Count(DelegateCache.SortKeySelectors.IsDotChar) + 1;
				string depthText = depth.ToString((IFormatProvider)GetInvariantCulture());
				bool isPartner = item.Item3;
				Person person = item.Item1;

				XElement row = CreateElement(GetReportText(18108), "", false, new ReportAttribute[] { (ReportAttribute)SlotKey15 });
				XElement indentCell = CreateElement(GetReportText(18052), "", false, new ReportAttribute[] { (ReportAttribute)NoteTagFormat });
				XElement levelCell = CreateElement(GetReportText(18052), "", false, new ReportAttribute[] { (ReportAttribute)NoteTagFormat });

				// A partner gets one fewer indent cell than its depth; e.g. at depth 3 a child
				// gets 2 indent cells and a partner gets 1.
				int partnerOffset = isPartner ? 1 : 0;
				for (int i = 0; i < depth - 1 - partnerOffset; i++)
				{
					AddChildElement(row, indentCell);
				}

				// Partners show report text 42620 in the level cell in place of a depth number.
				levelCell.Add(isPartner ? GetReportText(42620) : depthText);
				row.Add(levelCell);
				AddChildElement(row, BuildPersonDetails(person, false, false));

				if (PersonVisibility.PrivacyFilter.HasVisibleEvent(person, GetPersonBirth(person)))
				{
					string birth = ((string)FormatMessage5(GetCurrentCulture(), Localization3.StringTable.cwao(13774), RelationshipPhrases.GetLowercaseTerm(RelationshipPhrases.GetPersonSexPhrase(person, false, false)), ConvertValue2(GetYearOfBirth(person)), GetPlaceDescription(((Fact)GetPersonBirth(person)).PlaceDetails))).Trim();
					string birthText = (string)TrimChars(birth, new char[] { ',', ' ' });
					// The birth sentence is added only when a year of birth is present and differs
					// from report text 39620.
					if (!string.IsNullOrWhiteSpace(person.YearOfBirth) && IsNotEqualString(GetYearOfBirth(person), GetReportText(39620)))
					{
						row.Add(string.Format((IFormatProvider)GetCurrentCulture(), Localization3.StringTable.cwao(149184), birthText));
					}
				}

				if (HasVisibleEvent(person, GetPersonDeath(person)))
				{
					string death = string.Format((IFormatProvider)GetCurrentCulture(), (string)GetReportText(13774), ConvertValue(RelationshipPhrases.GetPersonSexLabel(person, false, false)), (object)RelationshipPhrases.FormatCaption(GetYearOfDeath(person)), GetPlaceDescription(GetFactPlaceDetails(GetPersonDeath(person)))).Trim();
					string deathText = (string)TrimChars(death, new char[] { ',', ' ' });
					// The death sentence also requires that the person is not treated as living.
					if (!IsPersonLiving(person) && !IsBlank(person.YearOfDeath) && IsNotEqualString(GetYearOfDeath(person), Localization3.StringTable.cwao(39620)))
					{
						AddChildElement(row, FormatMessage3(GetCurrentCulture(), GetReportText(149184), deathText));
					}
				}

				AddChildElement(row, GetReportText(9712));
				AddChildElement(row, GetDefaultValue());
				AddChildElement(root, row);
			}

			return root;
		}
	}
}

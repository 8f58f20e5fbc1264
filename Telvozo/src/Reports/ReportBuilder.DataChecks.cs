/*
 * Appends data-check sections to an XML report, namely ancestral loops, parents whose children
 * share a name code or family name, and two lists of mothers filtered by parent age. Each writer
 * checks a settings flag or an emptiness test first, then adds a heading element and one or more
 * content elements to the report it is given.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Telvozo.MyFamilyTree;
using Conversion;
using FamilyTree.Persistence;
using FamilyTree.Relations;
using Localization3;

namespace Reports {
	partial class ReportBuilder {
		/// <summary>
		/// Writes one numbered heading and one sentence section per loop from GetPersonGroups;
		/// report is cast to XContainer when adding loop headings, so it must be one.
		/// </summary>
		private static void WriteAncestralLoops(object report) {
			XElement section;
			Person parent, child;
			List<Person> loopPeople;
			List<IEnumerable<Person>> loops;
			int loopNumber;
			#region Loops
			if (!GetAncestralLoopsEnabled(Telvozo.MyFamilyTree.Properties.Settings.Default)) {
				return;
			}
			loops = GetPersonGroups().ToList();
			AddChildElement(report, CreateElement(GetReportText(29572), (string)GetAncestralLoopsTitle(), false));
			// The heading is already added here, so when the setting is off the report still shows
			// the heading followed by the no-results element.
			if (!loops.Any() || !((Telvozo.MyFamilyTree.Properties.Settings)GetSettings()).Reports_DiscrepanciesAncestralLoops) {
				AddChildElement(report, CreateElement(GetReportText(18108), (string)GetNoResultsTitle(), false));
				return;
			}
			loopNumber = 1;
			foreach (IEnumerable<Person> loop in loops) {
				((XContainer)report).Add(CreateElement(StringTable.GetString(29572), (string)FormatMessage4(GetCurrentCulture(), GetReportText(13630), GetAncestralLoopTitle(), loopNumber), false));
				section = CreateElement(GetReportText(18108), "", false);
				loopPeople = loop.ToList();
				loopPeople.Last();
				// Walks consecutive pairs, so a loop of one person yields a section holding only
				// the default value. For [A, B, C], with GetPersonCount giving 3, index 0 writes a
				// parent-of sentence A to B plus the 34662 text, and index 1 writes a relation
				// sentence B to C, then closes with a child-of sentence C to A.
				for (int index = 0; index < loopPeople.Count - 1; index++) {
					parent = loopPeople[index];
					child = loopPeople[index + 1];
					if (index == 0) {
						section.Add(RelationshipPhrases.FormatParentOfSentence(parent, child));
					} else if (index < GetPersonCount(loopPeople)) {
						AddChildElement(section, RelationshipPhrases.FormatRelationSentence(parent, child));
					}
					if (index == GetPersonCount(loopPeople) - 2) {
						AddChildElement(section, StringTable.GetString(9712));
						AddChildElement(section, BuildEmptyElement());
						AddChildElement(section, GetDefaultValue());
						// Pairs the last person with the first, which closes the loop in the text.
						AddChildElement(section, RelationshipPhrases.FormatChildOfSentence(child, loopPeople.First()));
						AddChildElement(section, GetReportText(9712));
					} else {
						AddChildElement(section, StringTable.GetString(34662));
					}
					AddChildElement(section, GetDefaultValue());
				}
				section.Add(GetDefaultValue());
				AddChildElement(report, section);
				loopNumber++;
			}
			#endregion
		}
		/// <summary>
		/// Returns before writing anything unless some child pairing shares a Soundex group and the
		/// duplicate-children setting is on. All duplicate groups then go into one shared section,
		/// which is added even if no person yields a group.
		/// </summary>
		private void WriteDuplicateNamedChildren(XElement report) {
			XElement section;
			Person parent;
			List<IGrouping<string, Person>> groups;
			string separator;
			int index;
			#region People with identical, duplicate children names
			ObservableCollectionBase<Person> people = ((FamilyTreeContext)GetDataInstance()).People;
			if (!people.SelectMany<Person, Person, ParentChildPair<Person, Person>>(DelegateCache.SortKeySelectors.GetNamedRelations, DelegateCache.SortKeySelectors.PairParentChild).GroupBy<ParentChildPair<Person, Person>, string, Person>(DelegateCache.SortKeySelectors.GetChildSoundexCode, DelegateCache.SortKeySelectors.GetParentFromPair).Where(DelegateCache.SortKeySelectors.HasDuplicateSoundexGroup).Any()) {
				return;
			}
			if (!((Telvozo.MyFamilyTree.Properties.Settings)GetSettings()).Reports_DiscrepanciesPeopleWithDuplicatelyNamedChildren) {
				return;
			}
			AddChildElement(report, CreateElement(GetReportText(29572), (string)GetDuplicateChildNamesTitle(), false));
			section = CreateElement(GetReportText(18108), "", false);
			foreach (Person candidate in ((FamilyTreeContext)GetDataInstance()).People.Where(DelegateCache.SortKeySelectors.HasMultipleOffspring)) {
				parent = candidate;
				// Female children are grouped by name code and male children by family name, and
				// only groups passing the duplicate tests are kept; both lists share the same
				// parent heading.
				groups = RelationExtensions.GetPeopleByRelationKind16(parent).Where(DelegateCache.SortKeySelectors.IsFemaleChild).GroupBy<Person, string>(DelegateCache.SortKeySelectors.GetNameCode).Where(DelegateCache.SortKeySelectors.HasDuplicateNameGroup).ToList();
				groups.AddRange(RelationExtensions.GetPeopleByRelationKind16(parent).Where(DelegateCache.SortKeySelectors.IsMale).GroupBy<Person, string>(DelegateCache.SortKeySelectors.GetFamilyName).Where(DelegateCache.SortKeySelectors.HasDuplicateFamilyGroup));
				if (!groups.Any()) {
					continue;
				}
				foreach (IGrouping<string, Person> group in groups) {
					AddChildElement(section, BuildPersonDetails(parent, false, true));
					AddChildElement(section, GetReportText(37564));
					index = 1;
					separator = (string)GetReportText(39638);
					IEnumerator<Person> children = group.GetEnumerator();
					try {
						while (MoveEnumerator(children)) {
							Person child = children.Current;
							// group.Count() is re-evaluated on each child, and the last child gets
							// no separator, so three children produce separators after only the
							// first two.
							if (index == group.Count()) {
								separator = string.Empty;
							}
							AddChildElement(section, BuildPersonDetails(child, false, true));
							section.Add(separator);
							index++;
						}
					} finally {
						if (children != null) {
							DisposeEnumerator(children);
						}
					}
					AddChildElement(section, GetDefaultValue());
				}
			}
			AddChildElement(report, section);
			#endregion
		}
		private void WriteMissingDatePeople(XElement report) {
			ObservableCollectionBase<Person> people = ((FamilyTreeContext)GetDataInstance()).People;
			// Female people are paired with an age, kept where IsParentAgeTooHigh holds, then
			// unwrapped back to the person before listing.
			IEnumerable<Person> mothers = people.Where(DelegateCache.SortKeySelectors.IsFemalePerson).Select<Person, PersonAge<Person, int?>>(DelegateCache.SortKeySelectors.WrapWithParentAge).Where(DelegateCache.SortKeySelectors.IsParentAgeTooHigh).Select<PersonAge<Person, int?>, Person>(DelegateCache.SortKeySelectors.GetParentFromAge);
			AddPersonList(GetTooOldMotherEnabled(Telvozo.MyFamilyTree.Properties.Settings.Default), report, mothers, (string)GetTooOldMotherTitle(), true);
		}
		private void WriteInconsistentDatePeople(XElement report) {
			ObservableCollectionBase<Person> people = FamilyTreeContext.Instance.People;
			// Uses FamilyTreeContext.Instance directly, filters by IsWithinParentAge, and lists
			// the result under the title from GetTooYoungMotherTitle, gated by the flag from
			// GetTooYoungMotherEnabled.
			IEnumerable<Person> mothers = people.Where(DelegateCache.SortKeySelectors.IsFemaleByBiology).Select<Person, PersonAge<Person, int?>>(DelegateCache.SortKeySelectors.WrapWithMaternityAge).Where(DelegateCache.SortKeySelectors.IsWithinParentAge).Select<PersonAge<Person, int?>, Person>(DelegateCache.SortKeySelectors.GetAgedPerson);
			AddPersonList(GetTooYoungMotherEnabled(GetSettings()), report, mothers, (string)GetTooYoungMotherTitle(), true);
		}
	}
}

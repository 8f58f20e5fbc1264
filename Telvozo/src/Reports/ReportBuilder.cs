/*
 * Builds XML report sections by running checks over the people of a FamilyTreeContext. Each Build
 * method creates one container element and passes it to a fixed series of writers, which append to
 * that shared element in call order. Most writers filter People through cached selectors from
 * DelegateCache and hand the result to AddPersonList along with a settings flag and a title.
 * AppendFactsByPerson builds its own heading, its per-person entries and its fact list.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Telvozo.MyFamilyTree;
using FamilyTree.Persistence;
using Localization3;

namespace Reports;

internal partial class ReportBuilder
{
	private static readonly object SlotKey01;

	private static readonly object SlotKey02;

	private static readonly object DefaultAttribute;

	private static readonly object SlotKey04;

	private static readonly object SlotKey05;

	private static readonly object DetailAttribute;

	private static readonly object NoArgument;

	private static readonly object CalendarItemConverter;

	private static readonly object HeadingStyle;

	private static readonly object SlotKey10;

	private static readonly object SlotKey11;

	private static readonly object SlotKey12;

	private static readonly object DetailStyle;

	private static readonly object ReferenceStyle;

	private static readonly object SlotKey15;

	private static readonly object SlotKey16;

	private static readonly object NoteTagFormat;

	private static readonly object EventItemConverter;

	private static readonly object SlotKey19;

	/// <summary>
	/// A one-element array holding the platform newline, created once in the static initializer.
	/// </summary>
	private static readonly object SlotKey20 = new string[] { Environment.NewLine };

	private static readonly object TimestampStyle;

	/// <summary>
	/// Per-instance layout state. Nothing shown here reads or writes it.
	/// </summary>
	private object reportContext;

	private double cellWidth;

	private double cellHeight;

	private double layoutValue1;

	private double layoutValue2;

	private double layoutValue3;

	private double layoutValue4;

	/// <summary>
	/// The writer calls run in this order, so reordering them reorders the content appended to the
	/// returned element.
	/// </summary>
	private XElement BuildPeopleSection()
	{
		XElement xelement = CreateElement(StringTable.cwao(18218), "", false, Array.Empty<ReportAttribute>());
		ReportPairedAgeGaps(xelement);
		ReportMothersDiedBeforeChildren(xelement);
		ReportSpouseAgeGaps(xelement);
		ReportParentAgeGaps(xelement);
		WriteInconsistentDatePeople(xelement);
		WriteMissingDatePeople(xelement);
		WriteDuplicateNamedChildren(xelement);
		AppendPeopleSection(xelement);
		AppendMatchingPeople(xelement);
		AppendLivingPeople(xelement);
		WriteAncestralLoops(xelement);
		return xelement;
	}

	/// <summary>
	/// Same container key and empty value as BuildPeopleSection. Only the three writers differ.
	/// </summary>
	private XElement BuildFactsSection()
	{
		XElement xelement = CreateElement(StringTable.cwao(18218), "", false, Array.Empty<ReportAttribute>());
		AppendRelatedPeople(xelement);
		AppendFilteredPeople(xelement);
		AppendAllPeople(xelement);
		return xelement;
	}

	/// <summary>
	/// Every writer receives the same element. AppendFactsByPerson adds nothing when its setting is
	/// off.
	/// </summary>
	private XElement BuildRelationsSection()
	{
		XElement xelement = CreateElement(StringTable.cwao(18218), "", false, Array.Empty<ReportAttribute>());
		AppendPeople(xelement);
		ReportFilteredPeople(xelement);
		ReportLivingPeopleWhoMayBeDeceased(xelement);
		AppendFactsByPerson(xelement);
		BuildFactReport(xelement);
		BuildDiscrepancyReport(xelement);
		return xelement;
	}

	private void AppendAllPeople(XElement element)
	{
		// Each person is wrapped with a computed value, filtered on it, then unwrapped back to a
		// person before listing.
		var people = ((FamilyTreeContext)GetDataInstance()).People
			.Select(DelegateCache.SortKeySelectors.WrapWithMarriageAge)
			.Where(DelegateCache.SortKeySelectors.IsMarriageAgeTooHigh)
			.Select(DelegateCache.SortKeySelectors.GetPerson);
		AddPersonList(GetMarriedVeryOldEnabled(GetSettings()), element, people, (string)GetMarriedVeryOldTitle(), true);
	}

	private void AppendFilteredPeople(XElement element)
	{
		// Reads FamilyTreeContext.Instance directly, while the sibling writers cast
		// GetDataInstance().
		var people = FamilyTreeContext.Instance.People
			.Select(DelegateCache.SortKeySelectors.WrapWithMinMarriageAge)
			.Where(DelegateCache.SortKeySelectors.IsMarriageAgeTooLow)
			.Select(DelegateCache.SortKeySelectors.GetMinAgePerson);
		AddPersonList(GetMarriedVeryYoungEnabled(GetSettings()), element, people, (string)GetMarriedVeryYoungTitle(), true);
	}

	private void AppendRelatedPeople(XElement element)
	{
		// SelectMany pairs each person with each of their related persons. CalculatePersonAge then
		// derives values for each pair before the filter runs.
		var people = FamilyTreeContext.Instance.People
			.SelectMany(DelegateCache.SortKeySelectors.GetRelatedPersons, DelegateCache.SortKeySelectors.PairPersons)
			.Select(CalculatePersonAge)
			.Where(DelegateCache.SortKeySelectors.IsSpouseAgeGapTooLarge)
			.Select(DelegateCache.SortKeySelectors.GetSpouseFromPair);
		// A spouse reached through more than one pair would otherwise be listed once per pair.
		// Distinct keeps one entry under default equality.
		AddPersonList(GetMuchOlderSpouseEnabled(GetSettings()), element, people.Distinct(), (string)GetMuchOlderSpouseTitle(), true);
	}

	private void AppendLivingPeople(XElement element)
	{
		var people = ((FamilyTreeContext)GetDataInstance()).People
			.Where(DelegateCache.SortKeySelectors.HasMoreThanTwoRelations);
		AddPersonList(GetMoreThanTwoParentsEnabled(GetSettings()), element, people, (string)GetMoreThanTwoParentsTitle(), true);
	}

	private void AppendMatchingPeople(XElement element)
	{
		var people = ((FamilyTreeContext)GetDataInstance()).People
			.Where(DelegateCache.SortKeySelectors.HasSingleRelation);
		AddPersonList(GetOnlyOneParentEnabled(GetSettings()), element, people, (string)GetOnlyOneParentTitle(), true);
	}

	private void AppendFactsByPerson(XElement element)
	{
		// When disabled, returning here skips the heading too, so the section leaves no trace.
		if (!GetEventsBeforeBirthEnabled(GetSettings()))
		{
			return;
		}
		// ToList runs the query once, so the Any check and the loop below do not re-enumerate
		// People.
		var factsByPerson = ((FamilyTreeContext)GetDataInstance()).People
			.Select(DelegateCache.SortKeySelectors.WrapWithBirthDay)
			.Where(DelegateCache.SortKeySelectors.HasBirthDay)
			.SelectMany(DelegateCache.SortKeySelectors.GetPersonFacts, DelegateCache.SortKeySelectors.PairWithFact)
			.Where(DelegateCache.SortKeySelectors.IsNotExcludedFact)
			.Select(DelegateCache.SortKeySelectors.WrapWithFactDay)
			.Where(DelegateCache.SortKeySelectors.IsFactBeforeBirth)
			.GroupBy(DelegateCache.SortKeySelectors.GetFactOwner, DelegateCache.SortKeySelectors.GetFact)
			.Select(DelegateCache.SortKeySelectors.GroupFactsByPerson)
			.ToList();
		// The heading is added before the result check, so it appears even when nothing is found.
		AddChildElement(element, CreateElement(GetReportText(29572), (string)GetEventsBeforeBirthTitle(), false, Array.Empty<ReportAttribute>()));
		if (!factsByPerson.Any())
		{
			AddChildElement(element, CreateElement(GetReportText(18108), (string)GetNoResultsTitle(), false, Array.Empty<ReportAttribute>()));
			return;
		}
		// Each matched person gets a details element, a text node, one formatted line per fact,
		// then a default value.
		XElement list = CreateElement(StringTable.cwao(18108), "", false, Array.Empty<ReportAttribute>());
		foreach (var entry in factsByPerson)
		{
			list.Add(BuildPersonDetails(entry.Person, false, true));
			list.Add(GetReportText(37564));
			// The index is 1-based so that it can be compared directly against the fact count.
			int index = 1;
			string separator = (string)GetReportText(39638);
			int count = GetFactCount(entry.Facts);
			foreach (Fact fact in entry.Facts)
			{
				// Only the last fact drops the separator. For example, with count 3, facts 1 and 2
				// end with it and fact 3 ends with an empty string.
				if (index == count)
				{
					separator = string.Empty;
				}
				// The arguments are the fact's localized tag, its date summary and the separator,
				// formatted with the current culture.
				AddChildElement(list, FormatMessage5(GetCurrentCulture(), GetReportText(140896), GetFactLocalizedTag(fact), GetCustomDateSummary(GetFactDate(fact)), separator));
				index++;
			}
			// Closes each person's entry before the next one begins.
			AddChildElement(list, GetDefaultValue());
		}
		// The list is attached only after it is complete.
		AddChildElement(element, list);
	}
}

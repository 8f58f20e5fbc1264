/*
 * Adds up to three sections to a report's XML: people with facts dated against their death day, a
 * death-related discrepancy list, and a list of people picked by a relations filter. Each section
 * is gated by its own settings flag. The first two follow the same path. A LINQ pipeline pairs
 * each person with each of their facts, filters and re-wraps the pairs with a day value, and
 * regroups the surviving facts per person. A heading is then added, followed by either a
 * no-results element or one block per person.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTree.Properties;
using FamilyTree.Persistence;
using Localization3;

namespace Reports {
    internal partial class ReportBuilder {
        private void BuildFactReport(XElement parent) {
            // Returning here adds nothing to the parent, so a disabled section leaves no heading
            // behind.
            if (!GetEventsAfterDeathEnabled(GetSettings()))
                return;

            // SelectMany flattens people into person–fact pairs and GroupBy folds them back into
            // one entry per person. ToList runs the pipeline once, so the Any check and the loop
            // below work on the same results.
            List<PersonFacts<Person, List<Fact>>> factsByPerson = ((IEnumerable<Person>)((FamilyTreeContext)GetDataInstance()).People)
                .Select(DelegateCache.SortKeySelectors.WrapWithDeathDay)
                .Where(DelegateCache.SortKeySelectors.HasDeathDay)
                .SelectMany(DelegateCache.SortKeySelectors.GetDeathFacts, DelegateCache.SortKeySelectors.PairWithDeathFact)
                .Where(DelegateCache.SortKeySelectors.IsLivingNonExcludedFact)
                .Select(DelegateCache.SortKeySelectors.WrapWithLivingFactDay)
                .Where(DelegateCache.SortKeySelectors.IsFactAfterDeath)
                .GroupBy(DelegateCache.SortKeySelectors.GetLivingFactOwner, DelegateCache.SortKeySelectors.GetLivingFact)
                .Select(DelegateCache.SortKeySelectors.GroupLivingFactsByPerson)
                .ToList();

            // The heading is added before the empty check, so it appears even when no person
            // qualifies.
            AddChildElement(parent, CreateElement(StringTable.GetString(29572), (string)GetEventsAfterDeathTitle(), false, Array.Empty<ReportAttribute>()));

            if (!factsByPerson.Any()) {
                AddChildElement(parent, CreateElement(GetReportText(18108), (string)GetNoResultsTitle(), false, Array.Empty<ReportAttribute>()));
                return;
            }

            XElement section = CreateElement(StringTable.GetString(18108), "", false, Array.Empty<ReportAttribute>());
            foreach (PersonFacts<Person, List<Fact>> entry in factsByPerson) {
                AddChildElement(section, BuildPersonDetails(entry.Person, false, true));
                AddChildElement(section, GetReportText(37564));
                // The index starts at 1 and is compared with the fact count, so only the last fact
                // gets an empty separator. For example, with three facts the separator follows the
                // first and second facts only.
                int index = 1;
                string separator = (string)GetReportText(39638);
                int count = entry.Facts.Count;
                foreach (Fact fact in entry.Facts) {
                    if (index == count)
                        separator = string.Empty;
                    section.Add(FormatMessage5(CultureInfo.CurrentCulture, GetReportText(140896), GetFactLocalizedTag(fact), GetCustomDateSummary(fact.FactDate), separator));
                    index++;
                }
                // An empty element is added after each person's fact list, which separates one
                // person's block from the next.
                AddChildElement(section, BuildEmptyElement());
            }
            // The section is attached only after all entries are filled in. In the empty case it
            // is never attached.
            parent.Add((object)section);
        }

        private void BuildDiscrepancyReport(XElement parent) {
            if (!((Settings)GetSettings()).Reports_DiscrepanciesDeathEventsBeforeDeath)
                return;

            // Unlike the fact report, there is no Where step before SelectMany, so every person is
            // paired with their facts before filtering.
            List<PersonFacts<Person, List<Fact>>> factsByPerson = ((IEnumerable<Person>)((FamilyTreeContext)GetDataInstance()).People)
                .Select(DelegateCache.SortKeySelectors.WrapWithDeathDate)
                .SelectMany(DelegateCache.SortKeySelectors.GetDeathFactsOfPerson, DelegateCache.SortKeySelectors.PairWithDeathDateFact)
                .Where(DelegateCache.SortKeySelectors.IsDeceasedNonExcludedFact)
                .Select(DelegateCache.SortKeySelectors.WrapWithDeceasedFactDay)
                .Where(DelegateCache.SortKeySelectors.IsDeceasedFactBeforeDay)
                .GroupBy(DelegateCache.SortKeySelectors.GetDeceasedFactOwner, DelegateCache.SortKeySelectors.GetDeceasedFact)
                .Select(DelegateCache.SortKeySelectors.GroupDeceasedFactsByPerson)
                .ToList();

            AddChildElement(parent, CreateElement(GetReportText(29572), (string)GetDeceasedEventsBeforeDeathTitle(), false, Array.Empty<ReportAttribute>()));

            if (!factsByPerson.Any()) {
                AddChildElement(parent, CreateElement(StringTable.GetString(18108), (string)GetNoResultsTitle(), false, Array.Empty<ReportAttribute>()));
                return;
            }

            XElement section = CreateElement(GetReportText(18108), "", false, Array.Empty<ReportAttribute>());
            foreach (PersonFacts<Person, List<Fact>> entry in factsByPerson) {
                AddChildElement(section, BuildPersonDetails(entry.Person, false, true));
                section.Add(GetReportText(37564));
                int index = 1;
                string separator = StringTable.GetString(39638);
                int count = entry.Facts.Count;
                foreach (Fact fact in entry.Facts) {
                    if (index == count)
                        separator = string.Empty;
                    // The date text comes from the fact's date cast to CustomDate and its
                    // TextSummary.
                    AddChildElement(section, FormatMessage5(GetCurrentCulture(), GetReportText(140896), GetFactLocalizedTag(fact), ((CustomDate)GetFactDate(fact)).TextSummary, separator));
                    index++;
                }
                // GetDefaultValue is added after each person's entries, in the place where the
                // fact report adds an empty element.
                AddChildElement(section, GetDefaultValue());
            }
            AddChildElement(parent, section);
        }

        private void AppendPeopleSection(XElement parent) {
            // This Where is lazy, so the filter runs only when AddPersonList enumerates the
            // people.
            IEnumerable<Person> people = ((IEnumerable<Person>)((FamilyTreeContext)GetDataInstance()).People)
                .Where(DelegateCache.SortKeySelectors.HasNoRelations);
            // The enabled flag is passed into AddPersonList rather than checked here, so
            // AddPersonList is always called.
            AddPersonList(GetNoParentsEnabled(GetSettings()), parent, people, (string)GetNoParentsTitle(), true);
        }
    }
}

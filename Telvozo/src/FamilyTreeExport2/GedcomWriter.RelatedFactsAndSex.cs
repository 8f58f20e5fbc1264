/*
 * Writes a person's facts together with the child-family links they match, then writes a sex line.
 * The person's child links that pass a filter go to a matcher, which pairs each tagged,
 * date-sorted fact with zero or more of those families. Paired facts are written first with a
 * family sub-entry, then families no fact claimed, then facts that matched no family. Sex maps to
 * one of four labels, and no line is written for any other value.
 */
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using Localization3;

namespace FamilyTreeExport2 {

    internal partial class GedcomWriter : System.IDisposable {

        private void WriteFactsWithChildFamilies(Person person) {
            FactFamilyMatcher matcher = new FactFamilyMatcher();
            // The matcher must have Context and Families set before GetFamilyFactPairs runs inside
            // SelectMany below.
            matcher.Context = this;
            matcher.Families = new List<ChildRecord>();

            List<ChildRecord> childLinks;
            // If the person has no child links, Families stays empty and every fact ends up
            // unlinked.
            if (familyLinks.GetChildLinks().TryGetValue(person.Id, out childLinks)) {
                matcher.Families.AddRange(childLinks.Where(DelegateCache.Shared.MatchesChildFamily));
            }

            // OrderBy is stable, so facts with equal date keys keep their original order.
            List<Fact> facts = person.Facts
                .Where(DelegateCache.Shared.HasTagValue)
                .OrderBy<Fact, double>(DelegateCache.Shared.GetStartDateOrMax)
                .ToList();
            List<FactPair<ChildRecord, Fact>> factPairs = facts
                .SelectMany<Fact, FactPair<ChildRecord, Fact>>(matcher.GetFamilyFactPairs)
                .ToList();
            // Except compares by default equality and drops duplicates, so a fact paired with any
            // family never appears here.
            IEnumerable<Fact> unlinkedFacts = facts.Except(
                factPairs.Select<FactPair<ChildRecord, Fact>, Fact>(DelegateCache.Shared.GetFact));
            IEnumerable<ChildRecord> remainingFamilies = matcher.Families.Except(
                factPairs.Select<FactPair<ChildRecord, Fact>, ChildRecord>(DelegateCache.Shared.GetFamilyChild));

            // The three loops write paired facts, then leftover families, then unlinked facts, in
            // that order.
            foreach (FactPair<ChildRecord, Fact> pair in factPairs) {
                WriteFactEntry(1, pair.Fact, person, null, true);
                WriteEntry(2, StringTable.cwao(46020), (string)GetFamilyViewFamily(pair.Famc));
                WriteNamedValue(3, (string)LookupText(39584), pair.Famc.GetOrigin(), false, null);
            }

            foreach (ChildRecord family in remainingFamilies) {
                WriteIndentedLine(1, (string)LookupText(39584));
                WriteEntry(2, StringTable.cwao(46020), (string)GetFamilyViewFamily(family));
                WriteNamedValue(3, StringTable.cwao(39584), (string)GetFamilyViewLinks(family), false, null);
            }

            foreach (Fact fact in unlinkedFacts) {
                WriteFactEntry(1, fact, person, null, false);
            }
        }

        private void WriteSexLabel(Person person) {
            string label;
            switch (GetBiologySex(GetPersonBiology(person))) {
                case Sex.Male:
                    label = (string)LookupText(37218);
                    break;
                case Sex.Female:
                    label = (string)LookupText(37224);
                    break;
                case Sex.Other:
                    label = StringTable.cwao(54240);
                    break;
                case Sex.Unknown:
                    label = (string)LookupText(37230);
                    break;
                // Enum values outside the four cases return without writing anything.
                default:
                    return;
            }

            WriteNamedValue(1, (string)LookupText(45998), label, false, null);
        }
    }
}

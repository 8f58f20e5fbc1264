/*
 * Small instance methods with the shapes of LINQ predicates, key selectors, projections and
 * SelectMany result selectors, which together build the rows of several reports. The typical path
 * starts from people, spouse links, files or tasks, filters them through
 * PersonVisibility.PrivacyFilter or other checks, expands each item into its facts, names,
 * associations or citations, and wraps each step in a pair object so later steps can still reach
 * the owner. Citation pipelines end in a ReportRow, dated person and fact pipelines end in
 * ReportDataItem or CalendarEntry, and the tuple selectors supply column values and sort keys. No
 * method here keeps state of its own, so the methods can be called in any order and reused across
 * queries.
 */
using System;
using FamilyLinks;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using System.Xml.Linq;

namespace Reports
{
    internal partial class ReportBuilder
    {
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// The event argument is ignored: the result is whatever NewGuid yields, so the value
            /// does not depend on the event, and two calls for the same event are not tied to the
            /// same key by anything in this method.
            /// </summary>
            internal Guid SelectEventGuid(OnThisDayEvent e)
            {
                return NewGuid();
            }
            internal double SelectEventSortKey(OnThisDayEvent item)
            {
                return GetOnThisDayDays(item);
            }
            /// <summary>
            /// Short-circuits to false unless the file is resolved and
            /// PrivacyFilter.IsPackagedFileVisible accepts it with false as its second argument;
            /// only then is the file name fetched and its IsValid result returned.
            /// </summary>
            internal bool FileNeedsAttention(PackagedFile file)
            {
                return file.IsResolved && PersonVisibility.PrivacyFilter.IsPackagedFileVisible(file, false)
                    ? IsValid(GetPackagedFileName(file))
                    : false;
            }
            /// <summary>
            /// Keeps the file and the person together through a SelectMany, so the next filter can
            /// test the person's Multimedia list against the file's Id.
            /// </summary>
            internal FilePersonPair<PackagedFile, Person> PairFileWithPerson(PackagedFile file, Person person)
            {
                return new FilePersonPair<PackagedFile, Person>(file, person);
            }
            /// <summary>
            /// True only when the person passes the privacy filter and the file's Id appears in
            /// that person's Multimedia collection; the visibility check runs first, so Multimedia
            /// is never read for a hidden person.
            /// </summary>
            internal bool IsPersonMediaLinked(FilePersonPair<PackagedFile, Person> a)
            {
                return PersonVisibility.PrivacyFilter.IsPersonVisible(a.person) && a.person.Multimedia.Contains(a.file.Id);
            }
            internal PackagedFile SelectPairFile(FilePersonPair<PackagedFile, Person> a)
            {
                return a.file;
            }
            internal XElement CreateDayElement(string dayOfWeek)
            {
                // The element name comes from resource string 29050 passed through ToXName, so the
                // tag follows that resource, while the day text becomes the element's content.
                return new XElement((XName)ToXName(ResolveString(29050)), dayOfWeek);
            }
            /// <summary>
            /// Wraps a run of day elements in a literal "week" element, which means the weekly
            /// grouping tag is fixed and does not follow the resource lookup used for days.
            /// </summary>
            internal XElement CreateWeekElement(IEnumerable<XElement> week)
            {
                return new XElement("week", week);
            }
            internal bool IsPersonIncluded(Person p)
            {
                return PersonVisibility.PrivacyFilter.IsPersonVisible(p);
            }
            internal IEnumerable<Fact> SelectPersonFacts(Person p)
            {
                return p.AllIndividualFacts;
            }
            internal PersonFactPair<Person, Fact> PairPersonWithFact(Person p, Fact f)
            {
                return new PersonFactPair<Person, Fact>(p, f);
            }
            /// <summary>
            /// Drops facts flagged DidNotHappen, so negative facts never become report rows.
            /// </summary>
            internal bool FactDidHappen(PersonFactPair<Person, Fact> a)
            {
                return !a.f.DidNotHappen;
            }
            /// <summary>
            /// Facts that are not attributes always pass. For an attribute the outer test makes the
            /// ternary reduce to the tag check, so only tags "EVEN" or "FACT" return true. Example:
            /// an attribute tagged "OCCU" gives inner true, negated to false, and is left out,
            /// while an attribute tagged "FACT" gives inner false, negated to true, and is kept.
            /// </summary>
            internal bool IsReportableAttributeFact(PersonFactPair<Person, Fact> a)
            {
                if (a.f.IsAttribute)
                {
                    return !(a.f.IsAttribute
                    ? ((a.f.Tag == "EVEN" || a.f.Tag == "FACT") ? false : true)
                    : false);
                }
                return true;
            }
            /// <summary>
            /// Returns true when DateHelpers.HasNoSingleDecade reports false for the fact's display
            /// date under the current calendar descriptor, so the outcome changes with the calendar
            /// in use as well as with the date.
            /// </summary>
            internal bool IsFactDateExcluded(PersonFactPair<Person, Fact> a)
            {
                return !Telvozo.MyFamilyTree.DateHelpers.HasNoSingleDecade(DateDisplay.DateFormatting2.GetCurrentCalendarDescriptor(), a.f.FactDate.DisplayDate);
            }
            /// <summary>
            /// Carries the display date next to the person-fact pair so later grouping or sorting
            /// does not have to walk back into FactDate again.
            /// </summary>
            internal PersonFactDatePair<PersonFactPair<Person, Fact>, CustomDate> PairFactWithDisplayDate(PersonFactPair<Person, Fact> a)
            {
                return new PersonFactDatePair<PersonFactPair<Person, Fact>, CustomDate>(a, a.f.FactDate.DisplayDate);
            }
            /// <summary>
            /// SelectFixedDate and SelectFixedSortDate return the same FixedDate value, so either
            /// one gives the same ordering.
            /// </summary>
            internal double SelectFixedDate(ReportDataItem f)
            {
                return f.FixedDate;
            }
            internal double SelectFixedSortDate(ReportDataItem f)
            {
                return f.FixedDate;
            }
            internal Tuple<int, int?, int> SelectDecade(ReportDataItem f)
            {
                return f.Decade;
            }
            /// <summary>
            /// Identity projection that passes each decade group through unchanged, keyed by the
            /// item's three-part Decade tuple.
            /// </summary>
            internal IGrouping<Tuple<int, int?, int>, ReportDataItem> SelectDecadeGroup(IGrouping<Tuple<int, int?, int>, ReportDataItem> g)
            {
                return g;
            }
            /// <summary>
            /// Carriage return and line feed each count on their own, so a CRLF pair is two matches
            /// rather than one.
            /// </summary>
            internal bool IsLineBreakChar(char c)
            {
                return c == '\r' || c == '\n';
            }
            /// <summary>
            /// Identity projection; SelectSpouseLinkForCitations below does the same thing.
            /// </summary>
            internal SpouseLink SelectSpouseLink(SpouseLink srel)
            {
                return srel;
            }
            /// <summary>
            /// The row tuple holds the person in Item1, doubles in Item2, Item4 and Item6, and
            /// strings in Item3, Item5 and Item7. The selectors below return these as object, so
            /// the double values are boxed.
            /// </summary>
            internal object SelectPersonSortName(Tuple<Person, double, string, double, string, double, string> item)
            {
                // Formats the name with the Sort option, which differs from the
                // FullNamesFullSurname option used by the next selector, so the same person can
                // give two different strings.
                return ReportBuilder.GetFormattedName(item.Item1, NameTypeOption.Sort);
            }
            internal object SelectPersonFullName(Tuple<Person, double, string, double, string, double, string> item)
            {
                return ReportBuilder.GetFormattedName(item.Item1, NameTypeOption.FullNamesFullSurname);
            }
            internal object SelectRowSortKey(Tuple<Person, double, string, double, string, double, string> item)
            {
                return item.Item2;
            }
            internal object SelectRowSecondaryValue(Tuple<Person, double, string, double, string, double, string> item)
            {
                return item.Item4;
            }
            internal object SelectRowTertiaryValue(Tuple<Person, double, string, double, string, double, string> item)
            {
                return item.Item6;
            }
            internal object SelectRowSortName(Tuple<Person, double, string, double, string, double, string> item)
            {
                return item.Item3;
            }
            internal object SelectRowFullName(Tuple<Person, double, string, double, string, double, string> item)
            {
                return item.Item5;
            }
            internal object SelectRowLastValue(Tuple<Person, double, string, double, string, double, string> item)
            {
                return item.Item7;
            }
            internal object SelectRowPersonId(Tuple<Person, double, string, double, string, double, string> item)
            {
                return item.Item1.Id;
            }
            internal Person SelectRowPerson(Tuple<Person, double, string, double, string, double, string> row)
            {
                return row.Item1;
            }
            internal SpouseLink SelectSpouseLinkForCitations(SpouseLink srel)
            {
                return srel;
            }
            /// <summary>
            /// CanAddChild is the gate for every citation pipeline below except spouse links and
            /// files.
            /// </summary>
            internal bool IsPersonEligibleForCitations(Person p)
            {
                return CanAddChild(p);
            }
            internal IEnumerable<Citation> SelectPersonCitations(Person p)
            {
                return p.Citations.Citations;
            }
            /// <summary>
            /// The citation goes in Item and the person is attached via AddObject rather than
            /// through a named field, and the row's Type is the localized person label.
            /// </summary>
            internal ReportRow CreatePersonCitationRow(Person p, Citation c)
            {
                ReportRow row = new ReportRow() { Item = c };
                AddObject(row, p);
                row.Type = Resources.Type_Person;
                return row;
            }
            internal bool IsPersonIncludedForFacts(Person p)
            {
                return PersonVisibility.PrivacyFilter.IsPersonVisible(p);
            }
            internal IEnumerable<Fact> SelectPersonFactsForCitations(Person p)
            {
                return p.AllIndividualFacts;
            }
            internal PersonFactPair<Person, Fact> PairPersonWithFactForCitations(Person p, Fact f)
            {
                return new PersonFactPair<Person, Fact>(p, f);
            }
            internal IEnumerable<Citation> SelectFactCitations(PersonFactPair<Person, Fact> a)
            {
                return a.f.Citations.Citations;
            }
            /// <summary>
            /// BornAt and DiedAt both receive the person, and the fact itself is not stored in the
            /// row, so only the citation and its person show which fact the row came from.
            /// </summary>
            internal ReportRow CreateFactCitationRow(PersonFactPair<Person, Fact> a, Citation c)
            {
                ReportRow row = new ReportRow() { Item = c };
                row.BornAt = a.p;
                row.DiedAt = a.p;
                row.Type = Resources.Type_Fact;
                return row;
            }
            internal bool IsPersonEligibleForFactCitations(Person p)
            {
                return CanAddChild(p);
            }
            internal IEnumerable<Fact> SelectPersonFactsForRows(Person p)
            {
                return p.AllIndividualFacts;
            }
            internal PersonFactPair<Person, Fact> PairPersonWithFactForRows(Person p, Fact f)
            {
                return new PersonFactPair<Person, Fact>(p, f);
            }
            internal IEnumerable<Association> SelectFactAssociations(PersonFactPair<Person, Fact> a)
            {
                return a.f.Associations;
            }
            /// <summary>
            /// Keeps the original person-fact pair inside the association pair so the row factory
            /// can still reach both the fact and the person.
            /// </summary>
            internal FactAssociationPair<PersonFactPair<Person, Fact>, Association> PairFactWithAssociation(PersonFactPair<Person, Fact> a, Association w)
            {
                return new FactAssociationPair<PersonFactPair<Person, Fact>, Association>(a, w);
            }
            internal IEnumerable<Citation> SelectAssociationCitations(FactAssociationPair<PersonFactPair<Person, Fact>, Association> a)
            {
                return a.w.Citations.Citations;
            }
            /// <summary>
            /// BornAt, DiedAt and MarriedAt accept an association, a fact and a person here, so in
            /// these citation rows they act as slots for the citation's owners rather than as
            /// birth, death or marriage data.
            /// </summary>
            internal ReportRow CreateAssociationCitationRow(FactAssociationPair<PersonFactPair<Person, Fact>, Association> a, Citation c)
            {
                ReportRow row = new ReportRow() { Item = c };
                row.BornAt = a.w;
                row.DiedAt = a.personFact().f;
                row.MarriedAt = a.personFact().p;
                row.Type = Resources.Type_Association;
                return row;
            }
            internal bool IsPersonEligibleForNameRows(Person p)
            {
                return CanAddChild(p);
            }
            internal IEnumerable<Name> SelectPersonNames(Person p)
            {
                return p.Names.Names;
            }
            internal PersonNamePair2<Person, Name> PairPersonWithName(Person p, Name nm)
            {
                return new PersonNamePair2<Person, Name>(p, nm);
            }
            internal IEnumerable<Citation> SelectNameCitations(PersonNamePair2<Person, Name> a)
            {
                return a.nm.Citations.Citations;
            }
            /// <summary>
            /// The name goes in BornAt and its person in DiedAt, the same order as association
            /// rows, with the owning object before the person.
            /// </summary>
            internal ReportRow CreateNameCitationRow(PersonNamePair2<Person, Name> a, Citation c)
            {
                ReportRow row = new ReportRow() { Item = c };
                row.BornAt = a.nm;
                row.DiedAt = a.p;
                row.Type = Resources.Type_Name;
                return row;
            }
            /// <summary>
            /// Spouse links are gated by CheckState rather than by CanAddChild or the privacy
            /// filter that other sources use.
            /// </summary>
            internal bool IsSpouseLinkEligible(SpouseLink r)
            {
                return CheckState(r);
            }
            internal IEnumerable<Citation> SelectSpouseLinkCitations(SpouseLink r)
            {
                return r.Citations.Citations;
            }
            /// <summary>
            /// Item is set through SetItem instead of an initializer, and Type comes from
            /// GetRelationshipTypeText cast to string, so the cast fails at run time if that call
            /// returns another type.
            /// </summary>
            internal ReportRow CreateSpouseCitationRow(SpouseLink r, Citation c)
            {
                ReportRow row = new ReportRow();
                SetItem(row, c);
                row.BornAt = r;
                row.Type = (string)GetRelationshipTypeText();
                return row;
            }
            internal bool IsPersonEligibleForAssociations(Person p)
            {
                return CanAddChild(p);
            }
            internal IEnumerable<Association> SelectPersonAssociations(Person p)
            {
                return p.Associations;
            }
            internal PersonAssociationPair<Person, Association> PairPersonWithAssociation(Person p, Association a)
            {
                return new PersonAssociationPair<Person, Association>(p, a);
            }
            internal IEnumerable<Citation> SelectPersonAssociationCitations(PersonAssociationPair<Person, Association> a)
            {
                return a.a.Citations.Citations;
            }
            internal ReportRow CreatePersonAssociationCitationRow(PersonAssociationPair<Person, Association> a, Citation c)
            {
                ReportRow row = new ReportRow() { Item = c };
                row.BornAt = a.a;
                row.DiedAt = a.p;
                row.Type = Resources.Type_Association;
                return row;
            }
            internal bool IsFileNeedingCitations(PackagedFile m)
            {
                return PersonVisibility.PrivacyFilter.IsPackagedFileVisible(m, false);
            }
            internal IEnumerable<Citation> SelectFileCitations(PackagedFile m)
            {
                return m.Citations.Citations;
            }
            internal ReportRow CreateFileCitationRow(PackagedFile m, Citation c)
            {
                ReportRow row = new ReportRow() { Item = c };
                // AddObject attaches the file the same way the person citation row attaches a
                // person, and SetType takes the file type text.
                AddObject(row, m);
                SetType(row, GetPackagedFileTypeText());
                return row;
            }
            /// <summary>
            /// The spouse tuple holds the link in Item1, a person sequence in Item2, a double in
            /// Item3 and a string in Item4.
            /// </summary>
            internal object SelectSpouseRowSortKey(Tuple<SpouseLink, IEnumerable<Person>, double, string> item)
            {
                return item.Item3;
            }
            internal object SelectSpouseRowLabel(Tuple<SpouseLink, IEnumerable<Person>, double, string> item)
            {
                return item.Item4;
            }
            /// <summary>
            /// Count walks the whole Item2 sequence each time the column is read, and the int comes
            /// back boxed.
            /// </summary>
            internal object CountSpouseRowPersons(Tuple<SpouseLink, IEnumerable<Person>, double, string> item)
            {
                return item.Item2.Count<Person>();
            }
            internal object SelectSpouseRelationshipStatus(Tuple<SpouseLink, IEnumerable<Person>, double, string> item)
            {
                return ReportBuilder.GetEnumLabel((Enum)item.Item1.SpouseRelationshipStatus, null, null, null);
            }
            /// <summary>
            /// With no primary marriage, the null-conditional access passes a null tag to
            /// ParseRelationshipType, and whatever it returns is turned into an enum label.
            /// </summary>
            internal object SelectPrimaryMarriageType(Tuple<SpouseLink, IEnumerable<Person>, double, string> item)
            {
                return ReportBuilder.GetEnumLabel((Enum)RelationshipTagging.SpouseRelationships2.ParseRelationshipType(item.Item1.PrimaryMarriage?.Tag), null, null, null);
            }
            internal object SelectSpousePersonSortName(Tuple<SpouseLink, IEnumerable<Person>, double, string> item)
            {
                return ReportBuilder.GetFormattedName(item.Item1.Person, NameTypeOption.Sort);
            }
            internal object SelectSpousePersonFullName(Tuple<SpouseLink, IEnumerable<Person>, double, string> item)
            {
                return ReportBuilder.GetFormattedName(item.Item1.Person, NameTypeOption.FullNamesFullSurname);
            }
            internal object SelectSpouseSortName(Tuple<SpouseLink, IEnumerable<Person>, double, string> item)
            {
                return ReportBuilder.GetFormattedName(item.Item1.Spouse, NameTypeOption.Sort);
            }
            internal object SelectSpouseFullName(Tuple<SpouseLink, IEnumerable<Person>, double, string> item)
            {
                return ReportBuilder.GetFormattedName(item.Item1.Spouse, NameTypeOption.FullNamesFullSurname);
            }
            /// <summary>
            /// A task with no open first date gets double.MaxValue, so in ascending order it sorts
            /// after every dated task.
            /// </summary>
            internal object SelectTaskStartDate(Task item)
            {
                double? recordingStart = ((CustomDate)GetOpenDate(item)).FirstDate;
                return recordingStart ?? double.MaxValue;
            }
            /// <summary>
            /// Completed tasks always map to double.MaxValue. Other tasks use ReviewDate.FirstDate,
            /// falling back to MaxValue when that is null. Example: an open task reviewed on day
            /// 730000 returns 730000, and a completed one returns MaxValue whatever its review
            /// date.
            /// </summary>
            internal object SelectTaskCompletedDate(Task item)
            {
                double? reviewStart = GetTaskStatus(item) == TaskStatus.Completed ? null : item.ReviewDate.FirstDate;
                return reviewStart ?? double.MaxValue;
            }
            /// <summary>
            /// The mirror of the previous selector: only completed tasks use the first date of
            /// their closed date, and every open task sorts last with MaxValue.
            /// </summary>
            internal object SelectTaskDueDate(Task item)
            {
                double? completionStart = GetTaskStatus(item) == TaskStatus.Completed
                    ? ((CustomDate)GetClosedDate(item)).FirstDate
                    : null;
                return completionStart ?? double.MaxValue;
            }
            internal object SelectTaskSortKey(Task item)
            {
                return GetCategory(item);
            }
            internal object SelectTaskPriority(Task item)
            {
                return item.Priority;
            }
            internal object SelectTaskStatus(Task item)
            {
                return item.Status;
            }
            internal object SelectTaskRepositoryId(Task item)
            {
                return item.RepositoryId;
            }
            internal object SelectTaskGroupKey(Task item)
            {
                return GetSourceId(item);
            }
            internal object SelectTaskId(Task item)
            {
                return item.Id;
            }
            /// <summary>
            /// The setting is read on every call, so changing Reports_ToDoListShowCompletedTasks
            /// affects the next evaluation. When it is off, only tasks whose status is not
            /// Completed pass.
            /// </summary>
            internal bool IsTaskShown(Task task)
            {
                return
                    Telvozo.MyFamilyTree.Properties.Settings.Default.Reports_ToDoListShowCompletedTasks
                    || GetTaskStatus(task) != TaskStatus.Completed;
            }
            internal int SelectPersonGroupKey(Person p)
            {
                return GetTree(p);
            }
            /// <summary>
            /// Groups made by GroupBy are never empty, so First does not throw here. Count
            /// enumerates the group, and the first person stands for the whole tree.
            /// </summary>
            internal TreeViewModel CreateTreeViewModel(IGrouping<int, Person> g)
            {
                return new TreeViewModel()
                {
                    Count = g.Count(),
                    Person = g.First(),
                    Tree = g.Key
                };
            }
            internal int SelectTreeCount(TreeViewModel t)
            {
                return GetCount(t);
            }
            /// <summary>
            /// A missing address gives a null TextSummary through the null-conditional operator,
            /// and the result then depends on IsEmptyString treating that null as empty.
            /// </summary>
            internal bool HasNonEmptyAddress(Person p)
            {
                string address = ((Address)GetAddress(p))?.TextSummary;
                return !IsEmptyString(address);
            }
            internal bool IsPersonEligibleForEvents(Person person)
            {
                return CanAddChild(person);
            }
            internal IEnumerable<Fact> SelectPersonFactsForEvents(Person person)
            {
                return person.AllIndividualFacts;
            }
            internal PersonFactPair2<Person, Fact> PairPersonWithFactForEvents(Person person, Fact fact)
            {
                return new PersonFactPair2<Person, Fact>(person, fact);
            }
            /// <summary>
            /// Place, description and date come from the fact. A date with no FirstDate gets
            /// double.MinValue, so undated facts sort before every dated one in ascending order,
            /// while Date still keeps the full display date for output.
            /// </summary>
            internal ReportDataItem CreateReportDataItem(PersonFactPair2<Person, Fact> a)
            {
                ReportDataItem row = new ReportDataItem();
                row.Place = a.fact.PlaceDetails.Description;
                row.Person = a.person;
                row.Description = a.fact.LocalizedTag;
                double? date = a.fact.FactDate.DisplayDate.FirstDate;
                row.FixedDate = date ?? double.MinValue;
                row.Date = a.fact.FactDate.DisplayDate;
                return row;
            }
            /// <summary>
            /// The key and count of each place group, both returned as object for table columns.
            /// </summary>
            internal object SelectGroupKey(IGrouping<string, ReportDataItem> item)
            {
                return item.Key;
            }
            internal object CountGroupItems(IGrouping<string, ReportDataItem> item)
            {
                return item.Count<ReportDataItem>();
            }
            internal string SelectItemPlace(ReportDataItem item)
            {
                return item.Place;
            }
            /// <summary>
            /// The name is the full form of the person's primary name, cast from GetFullName's
            /// result to string.
            /// </summary>
            internal string SelectItemPersonName(ReportDataItem item)
            {
                return (string)GetFullName(GetPrimaryName(item.Person));
            }
            internal double SelectItemFixedDate(ReportDataItem t)
            {
                return t.FixedDate;
            }
            /// <summary>
            /// Three conditions must all hold: IsPersonLiving is false, CanAddChild passes and the
            /// death information is visible; the checks run in that order and stop at the first
            /// failure.
            /// </summary>
            internal bool IsPersonDeceasedInRange(Person person)
            {
                return !IsPersonLiving(person) && CanAddChild(person) && PersonVisibility.PrivacyFilter.IsDeathInformationVisible(person, false);
            }
            /// <summary>
            /// Either a null person or a missing DeathDate gives a null date instead of throwing.
            /// </summary>
            internal PersonDeathDate<Person, CustomDate> PairPersonWithDeathDate(Person person)
            {
                return new PersonDeathDate<Person, CustomDate>(person, person?.DeathDate?.DisplayDate);
            }
            /// <summary>
            /// The place is read from person.Death.PlaceDetails without null checks, unlike the
            /// date pairing above, so this step expects a person with a Death record.
            /// </summary>
            internal CalendarEntry CreateDeathDateRow(PersonDeathDate<Person, CustomDate> a)
            {
                CalendarEntry entry = new CalendarEntry
                {
                    Person = a.person,
                    Tag = "DEAT"
                };
                entry.Date = a.dd;
                entry.Place = a.person.Death.PlaceDetails.Description;
                return entry;
            }
            /// <summary>
            /// Needs IsPersonLiving true, CanAddChild and visible birth information, which is the
            /// opposite living test from the two neighbouring filters.
            /// </summary>
            internal bool IsPersonDeathInRange(Person person)
            {
                return IsPersonLiving(person) && CanAddChild(person) && PersonVisibility.PrivacyFilter.IsBirthInformationVisible(person, false);
            }
            internal PersonBirthDate<Person, CustomDate> PairPersonWithBirthDate(Person person)
            {
                return new PersonBirthDate<Person, CustomDate>(person, person?.BirthDate?.DisplayDate);
            }
            /// <summary>
            /// The tag is "BIRT" and no place is set, so birth entries carry only the person and
            /// the date.
            /// </summary>
            internal CalendarEntry CreateBirthDateRow(PersonBirthDate<Person, CustomDate> a)
            {
                CalendarEntry entry = new CalendarEntry()
                {
                    Person = a.person,
                    Tag = "BIRT"
                };
                entry.Date = a.bd;
                return entry;
            }
            /// <summary>
            /// Matches the deceased filter on the living test and CanAddChild, but checks birth
            /// visibility rather than death visibility.
            /// </summary>
            internal bool IsPersonBornInRange(Person person)
            {
                return !IsPersonLiving(person) && CanAddChild(person) && PersonVisibility.PrivacyFilter.IsBirthInformationVisible(person, false);
            }
            internal PersonBirthDate<Person, CustomDate> PairPersonWithBirthDateForRange(Person person)
            {
                return new PersonBirthDate<Person, CustomDate>(person, person?.BirthDate?.DisplayDate);
            }
            /// <summary>
            /// Built the same way as the birth row above, except that the Tag is the literal string
            /// shown here instead of "BIRT", which lets any later code that compares tags tell
            /// these entries apart.
            /// </summary>
            internal CalendarEntry CreateBirthDateRangeRow(PersonBirthDate<Person, CustomDate> a)
            {
                CalendarEntry entry = new CalendarEntry()
                {
                    Person = a.person,
                    Tag = "SIGNED FAMILY TREE PARTICIPATION RELEASE FORM"
                };
                entry.Date = a.bd;
                return entry;
            }
            /// <summary>
            /// The person is read from the relationship itself, so a null relationship throws here,
            /// unlike the null-conditional pairings above.
            /// </summary>
            internal SpouseLinkPairing<SpouseLink, Person> PairSpouseLinkWithPerson(SpouseLink relationship)
            {
                return new SpouseLinkPairing<SpouseLink, Person>(relationship, relationship.Person);
            }
        }
    }
}

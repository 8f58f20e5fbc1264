using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace FamilyLinks
{
    internal partial class FamilyDataQueries
    {
        private sealed partial class DelegateCache
        {
            #region Note report

            internal FileNotePair<PackagedFile, Note> CreatePackagedFileNotePair(PackagedFile file, Note note)
            {
                return new FileNotePair<PackagedFile, Note>(file, note);
            }

            internal bool PackagedFileNoteHasText(FileNotePair<PackagedFile, Note> pair)
            {
                // Notes that are null, empty or only whitespace are dropped from the report. Every
                // HasText predicate in this region applies the same rule, so a note with only
                // spaces never produces a row.
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            internal NoteReportViewModel PackagedFileNoteToReport(FileNotePair<PackagedFile, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = pair.m.FileName,
                    Type = Resources.Type_PackagedFile
                };
            }

            internal bool IsPersonEligible(Person person)
            {
                return PersonVisibility.PrivacyFilter.IsPrivatePerson(person);
            }

            internal IEnumerable<FamilySpouseLink> GetPersonSpouseLinks(Person person)
            {
                return person.FamilySpouseLinks;
            }

            internal PersonPair<Person, FamilySpouseLink> CreatePersonSpouseLinkPair(Person person, FamilySpouseLink spouseLink)
            {
                return new PersonPair<Person, FamilySpouseLink>(person, spouseLink);
            }

            internal IEnumerable<Note> GetSpouseLinkNotes(PersonPair<Person, FamilySpouseLink> pair)
            {
                return pair.s.Notes.Notes;
            }

            internal LinkNotePair<PersonPair<Person, FamilySpouseLink>, Note> CreateLinkNotePair(PersonPair<Person, FamilySpouseLink> pair, Note note)
            {
                return new LinkNotePair<PersonPair<Person, FamilySpouseLink>, Note>(pair, note);
            }

            internal bool LinkNoteHasText(LinkNotePair<PersonPair<Person, FamilySpouseLink>, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            internal NoteReportViewModel LinkNoteToReport(LinkNotePair<PersonPair<Person, FamilySpouseLink>, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = string.Join(", ", new List<string> {
                            pair.GetPair().s.Family.Person.PrimaryName.FullNamesFullSurname,
                            pair.GetPair().s.Family.Spouse.PrimaryName.FullNamesFullSurname
                        }.OrderBy(FamilySpouseNameKey ?? (FamilySpouseNameKey = Instance.ReturnSelfFamily))),
                    Type = Resources.Type_Relationship
                };
            }

            /// <summary>
            /// Identity key used for the ordinal sort of name pairs. It is kept as an instance
            /// method so the cached delegate has a stable target.
            /// </summary>
            internal string ReturnSelfFamily(string item)
            {
                return item;
            }

            internal bool IsPersonEligibleChild(Person person)
            {
                return PersonVisibility.PrivacyFilter.IsPrivatePerson(person);
            }

            internal IEnumerable<FamilyChildLink> GetPersonChildLinks(Person person)
            {
                return person.FamilyChildLinks;
            }

            internal ParentChildPair<Person, FamilyChildLink> CreatePersonChildLinkPair(Person person, FamilyChildLink childLink)
            {
                return new ParentChildPair<Person, FamilyChildLink>(person, childLink);
            }

            internal IEnumerable<Note> GetChildLinkNotes(ParentChildPair<Person, FamilyChildLink> pair)
            {
                return pair.c.Notes.Notes;
            }

            internal LinkNotePair<ParentChildPair<Person, FamilyChildLink>, Note> CreateChildLinkNotePair(ParentChildPair<Person, FamilyChildLink> pair, Note note)
            {
                return new LinkNotePair<ParentChildPair<Person, FamilyChildLink>, Note>(pair, note);
            }

            internal bool ChildLinkNoteHasText(LinkNotePair<ParentChildPair<Person, FamilyChildLink>, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            internal NoteReportViewModel ChildLinkNoteToReport(LinkNotePair<ParentChildPair<Person, FamilyChildLink>, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = string.Join(", ", new List<string> {
                            pair.GetPair().c.Family.Person.PrimaryName.FullNamesFullSurname,
                            pair.GetPair().c.Family.Spouse.PrimaryName.FullNamesFullSurname
                        }.OrderBy(FamilyChildNameKey ?? (FamilyChildNameKey = Instance.ReturnSelfChild))),
                    Type = Resources.Type_Relationship
                };
            }

            internal string ReturnSelfChild(string item)
            {
                return item;
            }

            internal IEnumerable<Note> GetSpouseRelationNotes(SpouseLink relationship)
            {
                return relationship.LastSavedNotes.Notes;
            }

            internal EntityNote<SpouseLink, Note> CreateSpouseRelationNotePair(SpouseLink relationship, Note note)
            {
                return new EntityNote<SpouseLink, Note>(relationship, note);
            }

            internal bool SpouseRelationNoteHasText(EntityNote<SpouseLink, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            internal NoteReportViewModel SpouseRelationNoteToReport(EntityNote<SpouseLink, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = string.Join(", ", new List<string> {
                            pair.r.Person.PrimaryName.FullNamesFullSurname,
                            pair.r.Spouse.PrimaryName.FullNamesFullSurname
                        }.OrderBy(NoteTextIdentity7 ?? (NoteTextIdentity7 = Instance.ReturnSelfRelation))),
                    Type = Resources.Type_Date
                };
            }

            internal string ReturnSelfRelation(string item)
            {
                return item;
            }

            internal IEnumerable<Note> GetPersonNotes(Person person)
            {
                return person.LastSavedNotes.Notes;
            }

            internal PersonNamePair<Person, Note> CreatePersonNotePair(Person person, Note note)
            {
                return new PersonNamePair<Person, Note>(person, note);
            }

            internal bool PersonNoteHasText(PersonNamePair<Person, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            internal NoteReportViewModel PersonNoteToReport(PersonNamePair<Person, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = pair.p.PrimaryName.FullNamesFullSurname,
                    Type = Resources.Type_Date
                };
            }

            internal IEnumerable<Note> GetSourceNotes2(Source source)
            {
                return source.LastSavedNotes.Notes;
            }

            internal SourceNotePair<Source, Note> CreateSourceNotePair(Source source, Note note)
            {
                return new SourceNotePair<Source, Note>(source, note);
            }

            internal bool SourceNoteHasText(SourceNotePair<Source, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            internal NoteReportViewModel SourceNoteToReport(SourceNotePair<Source, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = SourceTitles.SourceTitleResolver.DisplayTitle(pair.s),
                    Type = Resources.Type_Date
                };
            }

            internal IEnumerable<Note> GetRepositoryNotes2(Repository repository)
            {
                return repository.LastSavedNotes.Notes;
            }

            internal EntityNote<Repository, Note> CreateRepositoryNotePair(Repository repository, Note note)
            {
                return new EntityNote<Repository, Note>(repository, note);
            }

            internal bool RepositoryNoteHasText(EntityNote<Repository, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            internal NoteReportViewModel RepositoryNoteToReport(EntityNote<Repository, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = RepositoryTitles.RepositoryTitleResolver.DisplayTitle(pair.r),
                    Type = Resources.Type_Date
                };
            }

            internal IEnumerable<Note> GetAuthorNotes2(Author author)
            {
                return author.LastSavedNotes.Notes;
            }

            internal AuthorNotePair<Author, Note> CreateAuthorNotePair(Author author, Note note)
            {
                return new AuthorNotePair<Author, Note>(author, note);
            }

            internal bool AuthorNoteHasText(AuthorNotePair<Author, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            internal NoteReportViewModel AuthorNoteToReport(AuthorNotePair<Author, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = pair.a.Name,
                    Type = Resources.Type_Date
                };
            }

            internal IEnumerable<Note> GetPackagedFileNotes2(PackagedFile file)
            {
                return file.LastSavedNotes.Notes;
            }

            internal FileNotePair<PackagedFile, Note> CreatePackagedFileDateNotePair(PackagedFile file, Note note)
            {
                return new FileNotePair<PackagedFile, Note>(file, note);
            }

            internal bool PackagedFileDateNoteHasText(FileNotePair<PackagedFile, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            internal NoteReportViewModel PackagedFileDateNoteToReport(FileNotePair<PackagedFile, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = pair.m.FileName,
                    Type = Resources.Type_Date
                };
            }

            internal TextKeyValue<string, IFormattedText> TitledTextFromReport(NoteReportViewModel report)
            {
                // The report name becomes the key and the note becomes the formatted text.
                // Duplicate names are passed through unchanged.
                return new TextKeyValue<string, IFormattedText>(report.Name, report.Note);
            }

            #endregion

            #region Families

            internal Family CreateFamilyFromSpouseLink(SpouseLink relationship)
            {
                // Three family builders construct the same object: both partners from the link,
                // with the link kept as SpouseRelationship. Keep them in step if the construction
                // changes.
                return new Family(relationship.Person, relationship.Spouse) { SpouseRelationship = relationship };
            }

            internal bool PersonHasNoSpouses(Person person)
            {
                // This is true when the person has no spouse relationships at all. Such people
                // need a single-person family to appear in the grouping.
                return !person.SpouseRelationships.Any();
            }

            internal Family CreateFamilyForPerson(Person person)
            {
                // The family reuses the person's Id, so every family made this way is keyed the
                // same as its person. The second partner is null and no spouse relationship is
                // attached.
                return new Family(person, null) { Id = person.Id };
            }

            internal Family CreateFamilyWithSpouseRelationship(SpouseLink relationship)
            {
                return new Family(relationship.Person, relationship.Spouse) { SpouseRelationship = relationship };
            }

            internal bool IsSpouseLinkEligible(SpouseLink relationship)
            {
                return PersonVisibility.PrivacyFilter.IsPrivateSpouse(relationship);
            }

            internal Family CreateFamilyFromSpouseLinkWithRelationship(SpouseLink relationship)
            {
                return new Family(relationship.Person, relationship.Spouse) { SpouseRelationship = relationship };
            }

            /// <summary>
            /// This returns true only for a person with no spouse relationships, at least one
            /// parent-child link, and a passing filter. Someone with neither spouses nor parent
            /// links returns false before the filter is consulted, so the cheap checks run first.
            /// </summary>
            internal bool IsPersonUnlinked(Person person)
            {
                if (person.SpouseRelationships.Any())
                    return false;
                if (!person.ParentChildLinks.Any())
                    return false;
                return PersonVisibility.PrivacyFilter.IsPrivatePerson(person);
            }

            internal Family CreateFamilyWithParentage(Person person)
            {
                // Such a person becomes a one-parent family whose Id is the person's Id, with the
                // person also set as Husband. This differs from CreateFamilyForPerson, which
                // leaves Husband unset.
                return new Family(person, null) { Id = person.Id, Husband = person };
            }

            #endregion

            #region Places

            internal IEnumerable<Fact> GetPersonFacts2(Person person)
            {
                return person.Facts;
            }

            internal PersonFactPair2<Person, Fact> CreatePersonFactPair(Person person, Fact fact)
            {
                return new PersonFactPair2<Person, Fact>(person, fact);
            }

            internal bool PersonFactHasPlace(PersonFactPair2<Person, Fact> pair)
            {
                // A place counts only if the fact happened and its place description has
                // non-whitespace text. Facts marked DidNotHappen are skipped even when a place is
                // filled in.
                return !pair.fact.DidNotHappen && !string.IsNullOrWhiteSpace(pair.fact.PlaceDetails.Description);
            }

            internal Place PersonFactPlace(PersonFactPair2<Person, Fact> pair)
            {
                return pair.fact.PlaceDetails;
            }

            internal IEnumerable<Fact> GetSpouseRelationFacts(SpouseLink relationship)
            {
                // The spouse facts considered for places come from the divorce lookup on the
                // relationship, ordered by date.
                return RelationshipTagging.SpouseRelationships2.GetDivorcesByDate(relationship);
            }

            internal SpouseFactPair2<SpouseLink, Fact> CreateSpouseFactPair(SpouseLink relationship, Fact fact)
            {
                return new SpouseFactPair2<SpouseLink, Fact>(relationship, fact);
            }

            internal bool SpouseFactHasPlace(SpouseFactPair2<SpouseLink, Fact> pair)
            {
                // This applies the same place rule as person facts: the fact must have happened
                // and have a non-blank description.
                return !pair.fact.DidNotHappen && !string.IsNullOrWhiteSpace(pair.fact.PlaceDetails.Description);
            }

            internal Place SpouseFactPlace(SpouseFactPair2<SpouseLink, Fact> pair)
            {
                return pair.fact.PlaceDetails;
            }

            #endregion

            #region Dates

            internal IEnumerable<CustomDate> TaskDates(Task task)
            {
                // The result always holds exactly three entries in the order closed, review, open,
                // even when some dates are unset. Callers receive those unset values as they are.
                return new CustomDate[] { task.ClosedDate, task.ReviewDate, task.OpenDate };
            }

            internal CustomDate PackagedFileDate(PackagedFile file)
            {
                return file.Properties.Date;
            }

            /// <summary>
            /// FactDidHappen and FactDidNotHappen are complements. The first pairs with
            /// FactDateCast and the second with FactPeriodDate, so each fact contributes a date
            /// from one source only.
            /// </summary>
            internal bool FactDidHappen(Fact fact)
            {
                return !fact.DidNotHappen;
            }

            internal CustomDate FactDateCast(Fact fact)
            {
                return fact.FactDate;
            }

            internal bool FactDidNotHappen(Fact fact)
            {
                return fact.DidNotHappen;
            }

            internal CustomDate FactPeriodDate(Fact fact)
            {
                return fact.FactDatePeriod;
            }

            internal CustomDate CitationDate(Citation citation)
            {
                return citation.Date;
            }

            internal IEnumerable<CustomDate> SourceDataDates(Source source)
            {
                // Dates are projected lazily; the selector delegate is cached in
                // SourceDataDateSelector on first call. An empty DataEvents yields an empty
                // sequence.
                return source.DataEvents.Select(SourceDataDateSelector ?? (SourceDataDateSelector = Instance.SourceDataDate));
            }

            internal CustomDate SourceDataDate(SourceDataEvent dataEvent)
            {
                return dataEvent.Date;
            }

            #endregion

            #region Associations and citations

            /// <summary>
            /// This reads associations through the wrapper's Item. The wrapper's privacy flags are
            /// not consulted here.
            /// </summary>
            internal IEnumerable<Association> FactPairAssociations(DeferredSequence<Fact> fact)
            {
                return fact.Item.Associations;
            }

            internal IEnumerable<Association> PersonAssociations2(Person person)
            {
                return person.Associations;
            }

            internal IEnumerable<Association> SpouseLinkAssociations2(SpouseLink relationship)
            {
                return relationship.Associations;
            }

            internal IEnumerable<Name> PersonNames2(Person person)
            {
                return person.Names.Names;
            }

            internal PersonNamePair<Person, Name> CreatePersonNamePair(Person person, Name name)
            {
                return new PersonNamePair<Person, Name>(person, name);
            }

            internal IEnumerable<Citation> NamePairCitations(PersonNamePair<Person, Name> pair)
            {
                // These are citations on one particular name. Each name of a person is paired
                // separately, so a person with several names contributes the citations of each
                // one.
                return pair.n.Citations.Citations;
            }

            internal IEnumerable<Citation> FactPairCitations(DeferredSequence<Fact> fact)
            {
                return fact.Item.Citations.Citations;
            }

            /// <summary>
            /// This returns the same association list as FactPairAssociations. It is used to pair
            /// each association with its fact so that association citations can be reached.
            /// </summary>
            internal IEnumerable<Association> FactPairAssociationList(DeferredSequence<Fact> fact)
            {
                return fact.Item.Associations;
            }

            internal FactAssociationPair2<DeferredSequence<Fact>, Association> CreateFactAssociationPair(DeferredSequence<Fact> fact, Association association)
            {
                return new FactAssociationPair2<DeferredSequence<Fact>, Association>(fact, association);
            }

            /// <summary>
            /// These are the citations attached to the association, not to the fact itself. Fact
            /// citations come from FactPairCitations.
            /// </summary>
            internal IEnumerable<Citation> FactAssociationPairCitations(FactAssociationPair2<DeferredSequence<Fact>, Association> pair)
            {
                return pair.a.Citations.Citations;
            }

            internal IEnumerable<Association> PersonAssociationList(Person person)
            {
                return person.Associations;
            }

            internal PersonAssociationPair<Person, Association> CreatePersonAssociationPair(Person person, Association association)
            {
                return new PersonAssociationPair<Person, Association>(person, association);
            }

            internal IEnumerable<Citation> PersonAssociationPairCitations(PersonAssociationPair<Person, Association> pair)
            {
                return pair.a.Citations.Citations;
            }

            internal IEnumerable<Association> SpouseLinkAssociationList(SpouseLink relationship)
            {
                return relationship.Associations;
            }

            internal SpouseAssociationPair<SpouseLink, Association> CreateSpouseAssociationPair(SpouseLink relationship, Association association)
            {
                return new SpouseAssociationPair<SpouseLink, Association>(relationship, association);
            }

            internal IEnumerable<Citation> SpouseAssociationPairCitations(SpouseAssociationPair<SpouseLink, Association> pair)
            {
                return pair.a.Citations.Citations;
            }

            internal IEnumerable<Citation> PersonCitations2(Person person)
            {
                return person.Citations.Citations;
            }

            internal IEnumerable<Citation> SpouseLinkCitations2(SpouseLink relationship)
            {
                return relationship.Citations.Citations;
            }

            internal IEnumerable<Citation> PackagedFileCitations2(PackagedFile file)
            {
                return file.Citations.Citations;
            }

            #endregion

            #region Privacy wrappers

            internal DeferredSequence<SpouseLink> CreatePrivacyFromSpouseLink(SpouseLink relationship)
            {
                // IsPrivate is the negation of the filter result, while read-only comes from a
                // separate rule set. A change to either check alters only its own flag.
                DeferredSequence<SpouseLink> wrapper = new DeferredSequence<SpouseLink>()
                {
                    Item = relationship,
                    IsReadOnly = PrivacyControl.PrivacyRules.IsRelationshipReadOnly(relationship),
                    IsPrivate = !PersonVisibility.PrivacyFilter.IsPrivateSpouse(relationship)
                };
                // The new wrapper always starts with its hidden flag cleared, whatever the
                // relationship's privacy. Read-only and private are computed here, but hidden is
                // not derived from them.
                wrapper.WriteHidden(false);
                return wrapper;
            }

            internal IEnumerable<DeferredSequence<Fact>> SpouseLinkFactSequences(SpouseLink relationship)
            {
                // The fact wrappers come from the shared spouse-link query. Each one is copied
                // before use, so the originals stay untouched.
                return FamilyDataQueries.GetSpouseLinkFacts(relationship);
            }

            /// <summary>
            /// This builds a new wrapper around the same Fact item rather than returning the given
            /// one, so changing flags on the result does not touch the sequence it came from. The
            /// relationship argument is not read.
            /// </summary>
            internal DeferredSequence<Fact> CopySpouseFactWrapper(SpouseLink relationship, DeferredSequence<Fact> fact)
            {
                DeferredSequence<Fact> wrapper = new DeferredSequence<Fact>()
                {
                    Item = fact.Item,
                    IsReadOnly = fact.IsReadOnly,
                    IsPrivate = fact.IsPrivate
                };
                // The hidden flag is copied through ReadHidden and WriteHidden instead of an
                // initializer, so the copy keeps the hidden state of the source wrapper. Without
                // this call the copy would carry only Item, IsReadOnly and IsPrivate.
                wrapper.WriteHidden(fact.ReadHidden());
                return wrapper;
            }

            internal IEnumerable<DeferredSequence<Fact>> PersonFactSequences(Person person)
            {
                // The fact wrappers come from the shared person query and are copied in the same
                // way.
                return FamilyDataQueries.GetPersonFacts(person);
            }

            internal DeferredSequence<Fact> CopyPersonFactWrapper(Person person, DeferredSequence<Fact> fact)
            {
                DeferredSequence<Fact> wrapper = new DeferredSequence<Fact>()
                {
                    Item = fact.Item,
                    IsReadOnly = fact.IsReadOnly,
                    IsPrivate = fact.IsPrivate
                };
                // As with the spouse copy, this carries the source wrapper's hidden state into the
                // new wrapper. The person argument is not used; the copy depends only on the fact
                // wrapper.
                wrapper.WriteHidden(fact.ReadHidden());
                return wrapper;
            }

            #endregion
        }
    }
}

/*
 * Supplies the small callbacks that the report and lookup pipelines chain together. Selectors fan
 * a person, relationship, source, repository, author, citation or packaged file out into its
 * facts, associations, names or notes. Constructors pair each child with its owner, predicates
 * drop blank notes and entities the privacy filter rejects, and projections turn each surviving
 * pair into a NoteReportViewModel with a display name and a localized type label. Each step's
 * output type is the next step's input type, so a chain runs owner → child → note → pair → row,
 * and GetPair() keeps the owner reachable when the name is built. Other groups build Family
 * objects, pick places and dates, collect associations and citations, and wrap relationships and
 * facts in DeferredSequence objects. The only fields written here are delegate fields filled on
 * first use from Instance's methods.
 */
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

            #region Note report, first branches

            /// <summary>
            /// Starts the fact-note chain: for one person-and-fact pair it yields the notes found
            /// through the pair's f member, one item per note. CreateFactNoteItem then pairs each
            /// note back with this same input, so the person stays reachable when the row is built.
            /// </summary>
            internal IEnumerable<Note> GetFactNotes(PersonFactPair<Person, Fact> pair)
            {
                return pair.f.Notes.Notes;
            }

            /// <summary>
            /// Keeps the whole incoming pair next to the note rather than the note alone; that is
            /// what lets ToFactNoteReport reach the person later through GetPair().
            /// </summary>
            internal LinkNotePair<PersonFactPair<Person, Fact>, Note> CreateFactNoteItem(PersonFactPair<Person, Fact> pair, Note note)
            {
                return new LinkNotePair<PersonFactPair<Person, Fact>, Note>(pair, note);
            }

            /// <summary>
            /// A note passes only when its Text is not null, empty or whitespace. A note holding
            /// just "  " or a line break yields false and produces no report row. Every note kind
            /// in this class repeats this exact test in its own method.
            /// </summary>
            internal bool HasNonBlankFactNoteText(LinkNotePair<PersonFactPair<Person, Fact>, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            /// <summary>
            /// One report row: the note, the primary full name of the person reached through
            /// GetPair(), and the localized Type_Fact label. Only PrimaryName is read, so a
            /// person's other names are never shown on these rows.
            /// </summary>
            internal NoteReportViewModel ToFactNoteReport(LinkNotePair<PersonFactPair<Person, Fact>, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = pair.GetPair().p.PrimaryName.FullNamesFullSurname,
                    Type = Resources.Type_Fact
                };
            }

            /// <summary>
            /// Visibility gate for the fact-note chain; it returns whatever
            /// PersonVisibility.PrivacyFilter.IsPersonVisible says for the person.
            /// </summary>
            internal bool IsIncludedPersonForFacts(Person person)
            {
                return PersonVisibility.PrivacyFilter.IsPersonVisible(person);
            }

            /// <summary>
            /// Reads AllIndividualFacts, while the places section reads person.Facts in
            /// GetPersonFacts2. These are different properties, so swapping one for the other
            /// changes the input of that chain.
            /// </summary>
            internal IEnumerable<Fact> GetPersonFacts(Person person)
            {
                return person.AllIndividualFacts;
            }

            /// <summary>
            /// Pairs a person with one fact as PersonFactPair2, the pair type the association
            /// methods below take. The fact-note chain above uses PersonFactPair, and the two pair
            /// types are not interchangeable in these signatures.
            /// </summary>
            internal PersonFactPair2<Person, Fact> CreatePersonFact(Person person, Fact fact)
            {
                return new PersonFactPair2<Person, Fact>(person, fact);
            }

            /// <summary>
            /// Second fan-out of the person fact-association chain: each association on the paired
            /// fact becomes its own item, giving person → fact → association nesting before any
            /// notes are read.
            /// </summary>
            internal IEnumerable<Association> GetFactAssociations(PersonFactPair2<Person, Fact> pair)
            {
                return pair.fact.Associations;
            }

            /// <summary>
            /// Nests the fact pair inside a new pair with the association, so the person sits two
            /// levels down from the note once the note pair is added.
            /// </summary>
            internal PersonFactAssociationPair<PersonFactPair2<Person, Fact>, Association> CreateFactAssociationItem(PersonFactPair2<Person, Fact> pair, Association association)
            {
                return new PersonFactAssociationPair<PersonFactPair2<Person, Fact>, Association>(pair, association);
            }

            /// <summary>
            /// Third fan-out: notes come from the association. A person with 2 facts, each with 3
            /// associations carrying 2 notes, gives 2 × 3 × 2 = 12 candidate items before the
            /// blank-text filter runs.
            /// </summary>
            internal IEnumerable<Note> GetAssociationNotes(PersonFactAssociationPair<PersonFactPair2<Person, Fact>, Association> pair)
            {
                return pair.a.Notes.Notes;
            }

            internal LinkNotePair<PersonFactAssociationPair<PersonFactPair2<Person, Fact>, Association>, Note> CreateAssociationNoteItem(PersonFactAssociationPair<PersonFactPair2<Person, Fact>, Association> pair, Note note)
            {
                return new LinkNotePair<PersonFactAssociationPair<PersonFactPair2<Person, Fact>, Association>, Note>(pair, note);
            }

            /// <summary>
            /// Same blank-text rule as the other chains, applied here to notes written on a fact's
            /// association.
            /// </summary>
            internal bool HasNonBlankAssociationNoteText(LinkNotePair<PersonFactAssociationPair<PersonFactPair2<Person, Fact>, Association>, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            /// <summary>
            /// The name comes from the person reached through GetPair().daa(), two levels of
            /// pairing below the note. The label is Type_Association, not Type_Fact, because the
            /// note belongs to the association.
            /// </summary>
            internal NoteReportViewModel ToAssociationNoteReport(LinkNotePair<PersonFactAssociationPair<PersonFactPair2<Person, Fact>, Association>, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = pair.GetPair().daa().person.PrimaryName.FullNamesFullSurname,
                    Type = Resources.Type_Association
                };
            }

            /// <summary>
            /// Same visibility test as IsIncludedPersonForFacts. Each chain has its own copy, so
            /// changing the rule for one note kind means editing only that kind's method.
            /// </summary>
            internal bool IsIncludedPersonForAssociations(Person person)
            {
                return PersonVisibility.PrivacyFilter.IsPersonVisible(person);
            }

            /// <summary>
            /// Same facts as GetPersonFacts, but paired below as PersonFactPair so the place-note
            /// methods can read the fact's PlaceDetails.
            /// </summary>
            internal IEnumerable<Fact> GetPersonSecondaryFacts(Person person)
            {
                return person.AllIndividualFacts;
            }

            internal PersonFactPair<Person, Fact> CreatePersonSecondaryFact(Person person, Fact fact)
            {
                return new PersonFactPair<Person, Fact>(person, fact);
            }

            /// <summary>
            /// Place notes are read from the fact's PlaceDetails, not from the fact. A note written
            /// on the fact itself is reported by the fact chain instead of this one.
            /// </summary>
            internal IEnumerable<Note> GetFactPlaceNotes(PersonFactPair<Person, Fact> pair)
            {
                return pair.f.PlaceDetails.Notes.Notes;
            }

            internal LinkNotePair<PersonFactPair<Person, Fact>, Note> CreateFactPlaceNoteItem(PersonFactPair<Person, Fact> pair, Note note)
            {
                return new LinkNotePair<PersonFactPair<Person, Fact>, Note>(pair, note);
            }

            internal bool HasNonBlankFactPlaceNoteText(LinkNotePair<PersonFactPair<Person, Fact>, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            /// <summary>
            /// Place rows carry the person's primary full name and the Type_Place label; the place
            /// description is not part of the shown name.
            /// </summary>
            internal NoteReportViewModel ToFactPlaceNoteReport(LinkNotePair<PersonFactPair<Person, Fact>, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = pair.GetPair().p.PrimaryName.FullNamesFullSurname,
                    Type = Resources.Type_Place
                };
            }

            internal bool IsIncludedPersonForPlaces(Person person)
            {
                return PersonVisibility.PrivacyFilter.IsPersonVisible(person);
            }

            /// <summary>
            /// Biology notes are a direct person → note step with no intermediate pair, so the
            /// PersonNamePair built next holds the person and the note side by side.
            /// </summary>
            internal IEnumerable<Note> GetPersonBiologyNotes(Person person)
            {
                return person.Biology.Notes.Notes;
            }

            internal PersonNamePair<Person, Note> CreatePersonNoteItem(Person person, Note note)
            {
                return new PersonNamePair<Person, Note>(person, note);
            }

            internal bool HasNonBlankPersonNoteText(PersonNamePair<Person, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            /// <summary>
            /// The name is read from the pair's p member with no GetPair() call, because this pair
            /// is built straight from a person and a note in CreatePersonNoteItem.
            /// </summary>
            internal NoteReportViewModel ToBiologyNoteReport(PersonNamePair<Person, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = pair.p.PrimaryName.FullNamesFullSurname,
                    Type = Resources.Type_Biology
                };
            }

            /// <summary>
            /// Visibility gate for biology notes, using the same person filter as the other person
            /// chains.
            /// </summary>
            internal bool IsIncludedPersonForBiology(Person person)
            {
                return PersonVisibility.PrivacyFilter.IsPersonVisible(person);
            }

            /// <summary>
            /// Starts from every Name in person.Names, not just PrimaryName, so notes attached to
            /// secondary names are reported too.
            /// </summary>
            internal IEnumerable<Name> GetPersonNames(Person person)
            {
                return person.Names.Names;
            }

            internal EntityNote<Person, Name> CreatePersonNameItem(Person person, Name name)
            {
                return new EntityNote<Person, Name>(person, name);
            }

            /// <summary>
            /// Notes are read from the individual Name object, so each name contributes only its
            /// own notes.
            /// </summary>
            internal IEnumerable<Note> GetPersonNameNotes(EntityNote<Person, Name> pair)
            {
                return pair.n.Notes.Notes;
            }

            internal LinkNotePair<EntityNote<Person, Name>, Note> CreatePersonNameNoteItem(EntityNote<Person, Name> pair, Note note)
            {
                return new LinkNotePair<EntityNote<Person, Name>, Note>(pair, note);
            }

            internal bool HasNonBlankPersonNameNoteText(LinkNotePair<EntityNote<Person, Name>, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            /// <summary>
            /// Unlike the other person rows, the shown name is the full name of the specific Name
            /// the note belongs to, reached through GetPair(). A note on a secondary name is listed
            /// under that secondary name, not the primary one.
            /// </summary>
            internal NoteReportViewModel ToPersonNameNoteReport(LinkNotePair<EntityNote<Person, Name>, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = pair.GetPair().n.FullNamesFullSurname,
                    Type = Resources.Type_Name
                };
            }

            /// <summary>
            /// Both partners' full names, sorted and joined with a comma, as the relationship rows
            /// below show them.
            /// </summary>
            private static string CoupleName(SpouseLink relationship)
            {
                // OrderBy with an identity key lets the default string comparer decide the order.
                // With names "B" and "A", the result is "A, B" whichever partner is stored as
                // Person. The key delegate is stored in NoteTextIdentity7 on first use and reused
                // afterwards; SpouseRelationNoteToReport fills and reads the same field.
                return string.Join(", ", new List<string> {
                        relationship.Person.PrimaryName.FullNamesFullSurname,
                        relationship.Spouse.PrimaryName.FullNamesFullSurname
                    }.OrderBy(NoteTextIdentity7 ?? (NoteTextIdentity7 = Instance.ReturnSelfRelation)));
            }

            /// <summary>
            /// Relationship notes are gated by IsSpouseLinkVisible on the whole SpouseLink, not by
            /// separate checks on the two partners.
            /// </summary>
            internal bool IsIncludedSpouseLink(SpouseLink relationship)
            {
                return PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(relationship);
            }

            internal IEnumerable<Note> GetSpouseLinkNotes(SpouseLink relationship)
            {
                return relationship.Notes.Notes;
            }

            /// <summary>
            /// EntityNote pairs the relationship directly with the note, a flat pair read through
            /// its r member when the row is built.
            /// </summary>
            internal EntityNote<SpouseLink, Note> CreateSpouseLinkNoteItem(SpouseLink relationship, Note note)
            {
                return new EntityNote<SpouseLink, Note>(relationship, note);
            }

            internal bool HasNonBlankSpouseLinkNoteText(EntityNote<SpouseLink, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            /// <summary>
            /// Relationship rows use CoupleName, so a note on one couple gets the same sorted label
            /// no matter which partner is stored as Person.
            /// </summary>
            internal NoteReportViewModel ToSpouseLinkNoteReport(EntityNote<SpouseLink, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = CoupleName(pair.r),
                    Type = Resources.Type_Relationship
                };
            }

            internal bool IsIncludedSpouseAssociation(SpouseLink relationship)
            {
                return PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(relationship);
            }

            /// <summary>
            /// Associations attached to the relationship itself, separate from the associations on
            /// its facts read by GetSpouseFactAssociations.
            /// </summary>
            internal IEnumerable<Association> GetSpouseLinkAssociations(SpouseLink relationship)
            {
                return relationship.Associations;
            }

            internal SpouseFactPair<SpouseLink, Association> CreateSpouseLinkAssociationItem(SpouseLink relationship, Association association)
            {
                return new SpouseFactPair<SpouseLink, Association>(relationship, association);
            }

            /// <summary>
            /// SpouseFactPair is built here with Association as its second type, so its f member
            /// holds an association in this chain even though the same pair type carries facts
            /// elsewhere.
            /// </summary>
            internal IEnumerable<Note> GetSpouseAssociationNotes(SpouseFactPair<SpouseLink, Association> pair)
            {
                return pair.f.Notes.Notes;
            }

            internal LinkNotePair<SpouseFactPair<SpouseLink, Association>, Note> CreateSpouseAssociationNoteItem(SpouseFactPair<SpouseLink, Association> pair, Note note)
            {
                return new LinkNotePair<SpouseFactPair<SpouseLink, Association>, Note>(pair, note);
            }

            internal bool HasNonBlankSpouseAssociationNoteText(LinkNotePair<SpouseFactPair<SpouseLink, Association>, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            /// <summary>
            /// Labelled Type_Association, with the couple's sorted names taken from the
            /// relationship reached through GetPair().r.
            /// </summary>
            internal NoteReportViewModel ToSpouseAssociationNoteReport(LinkNotePair<SpouseFactPair<SpouseLink, Association>, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = CoupleName(pair.GetPair().r),
                    Type = Resources.Type_Association
                };
            }

            internal bool IsIncludedSpouseFact(SpouseLink relationship)
            {
                return PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(relationship);
            }

            /// <summary>
            /// Reads relationship.Facts directly. The places section uses
            /// RelationshipTagging.SpouseRelationships2.GetCoupleFacts instead, so the two sections
            /// can see different fact lists.
            /// </summary>
            internal IEnumerable<Fact> GetSpouseFacts(SpouseLink relationship)
            {
                return relationship.Facts;
            }

            internal SpouseFactPair<SpouseLink, Fact> CreateSpouseFactItem(SpouseLink relationship, Fact fact)
            {
                return new SpouseFactPair<SpouseLink, Fact>(relationship, fact);
            }

            internal IEnumerable<Note> GetSpouseFactNotes(SpouseFactPair<SpouseLink, Fact> pair)
            {
                return pair.f.Notes.Notes;
            }

            internal LinkNotePair<SpouseFactPair<SpouseLink, Fact>, Note> CreateSpouseFactNoteItem(SpouseFactPair<SpouseLink, Fact> pair, Note note)
            {
                return new LinkNotePair<SpouseFactPair<SpouseLink, Fact>, Note>(pair, note);
            }

            internal bool HasNonBlankSpouseFactNoteText(LinkNotePair<SpouseFactPair<SpouseLink, Fact>, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            /// <summary>
            /// Relationship fact notes get the couple label and the same Type_Fact label that
            /// person fact notes use.
            /// </summary>
            internal NoteReportViewModel ToSpouseFactNoteReport(LinkNotePair<SpouseFactPair<SpouseLink, Fact>, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = CoupleName(pair.GetPair().r),
                    Type = Resources.Type_Fact
                };
            }

            internal bool IsIncludedSpouseFactAssociation(SpouseLink relationship)
            {
                return PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(relationship);
            }

            /// <summary>
            /// Same facts as GetSpouseFacts, feeding the deeper relationship → fact → association →
            /// note chain.
            /// </summary>
            internal IEnumerable<Fact> GetSpouseFactsForAssociations(SpouseLink relationship)
            {
                return relationship.Facts;
            }

            internal SpouseFactPair<SpouseLink, Fact> CreateSpouseFactForAssociation(SpouseLink relationship, Fact fact)
            {
                return new SpouseFactPair<SpouseLink, Fact>(relationship, fact);
            }

            internal IEnumerable<Association> GetSpouseFactAssociations(SpouseFactPair<SpouseLink, Fact> pair)
            {
                return pair.f.Associations;
            }

            /// <summary>
            /// Reuses PersonFactAssociationPair with a relationship-and-fact pair as its inner
            /// item, the same wrapper shape as the person fact-association chain.
            /// </summary>
            internal PersonFactAssociationPair<SpouseFactPair<SpouseLink, Fact>, Association> CreateSpouseFactAssociationItem(SpouseFactPair<SpouseLink, Fact> pair, Association association)
            {
                return new PersonFactAssociationPair<SpouseFactPair<SpouseLink, Fact>, Association>(pair, association);
            }

            internal IEnumerable<Note> GetSpouseFactAssociationNotes(PersonFactAssociationPair<SpouseFactPair<SpouseLink, Fact>, Association> pair)
            {
                return pair.a.Notes.Notes;
            }

            internal LinkNotePair<PersonFactAssociationPair<SpouseFactPair<SpouseLink, Fact>, Association>, Note> CreateSpouseFactAssociationNoteItem(PersonFactAssociationPair<SpouseFactPair<SpouseLink, Fact>, Association> pair, Note note)
            {
                return new LinkNotePair<PersonFactAssociationPair<SpouseFactPair<SpouseLink, Fact>, Association>, Note>(pair, note);
            }

            internal bool HasNonBlankSpouseFactAssociationNoteText(LinkNotePair<PersonFactAssociationPair<SpouseFactPair<SpouseLink, Fact>, Association>, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            /// <summary>
            /// The couple comes from GetPair().daa().r, the relationship two pair levels below the
            /// note, and is labelled with the same sorted couple name as the other relationship
            /// rows.
            /// </summary>
            internal NoteReportViewModel ToSpouseFactAssociationNoteReport(LinkNotePair<PersonFactAssociationPair<SpouseFactPair<SpouseLink, Fact>, Association>, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = CoupleName(pair.GetPair().daa().r),
                    Type = Resources.Type_Association
                };
            }

            /// <summary>
            /// Citation notes start from a citation directly; this class has no visibility gate for
            /// citations, so they pass only the blank-text filter here.
            /// </summary>
            internal IEnumerable<Note> GetCitationNotes(Citation citation)
            {
                return citation.Notes.Notes;
            }

            internal EntityNote<Citation, Note> CreateCitationNoteItem(Citation citation, Note note)
            {
                return new EntityNote<Citation, Note>(citation, note);
            }

            internal bool HasNonBlankCitationNoteText(EntityNote<Citation, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            /// <summary>
            /// Citation rows use the citation's DisplayTitle as their name, so two citations with
            /// the same title show identical names and differ only by their note.
            /// </summary>
            internal NoteReportViewModel ToCitationNoteReport(EntityNote<Citation, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = pair.r.DisplayTitle,
                    Type = Resources.Type_Citation
                };
            }

            /// <summary>
            /// Author notes are paired with the author so the row can show the author's name.
            /// </summary>
            internal IEnumerable<Note> GetAuthorNotes(Author author)
            {
                return author.Notes.Notes;
            }

            internal AuthorNotePair<Author, Note> CreateAuthorNoteItem(Author author, Note note)
            {
                return new AuthorNotePair<Author, Note>(author, note);
            }

            internal bool HasNonBlankAuthorNoteText(AuthorNotePair<Author, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            /// <summary>
            /// Author rows show the Name property directly, with no title resolver, unlike the
            /// source and repository rows.
            /// </summary>
            internal NoteReportViewModel ToAuthorNoteReport(AuthorNotePair<Author, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = pair.a.Name,
                    Type = Resources.Type_Author
                };
            }

            /// <summary>
            /// Visibility gate for associations attached directly to a person.
            /// </summary>
            internal bool IsIncludedPersonForDirectAssociations(Person person)
            {
                return PersonVisibility.PrivacyFilter.IsPersonVisible(person);
            }

            /// <summary>
            /// Associations held on the person itself, as opposed to those reached through a fact
            /// in GetFactAssociations.
            /// </summary>
            internal IEnumerable<Association> GetPersonDirectAssociations(Person person)
            {
                return person.Associations;
            }

            /// <summary>
            /// PersonFactPair is built with Association as its second type here, so its f member
            /// holds an association in this chain.
            /// </summary>
            internal PersonFactPair<Person, Association> CreatePersonAssociation(Person person, Association association)
            {
                return new PersonFactPair<Person, Association>(person, association);
            }

            internal IEnumerable<Note> GetPersonAssociationNotes(PersonFactPair<Person, Association> pair)
            {
                return pair.f.Notes.Notes;
            }

            internal LinkNotePair<PersonFactPair<Person, Association>, Note> CreatePersonAssociationNoteItem(PersonFactPair<Person, Association> pair, Note note)
            {
                return new LinkNotePair<PersonFactPair<Person, Association>, Note>(pair, note);
            }

            internal bool HasNonBlankPersonAssociationNoteText(LinkNotePair<PersonFactPair<Person, Association>, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            /// <summary>
            /// Direct person associations are labelled with the person's primary full name and
            /// Type_Association, the same label used by fact associations.
            /// </summary>
            internal NoteReportViewModel ToPersonAssociationNoteReport(LinkNotePair<PersonFactPair<Person, Association>, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = pair.GetPair().p.PrimaryName.FullNamesFullSurname,
                    Type = Resources.Type_Association
                };
            }

            /// <summary>
            /// Source notes and source data notes (GetSourceDataNotes) come from separate lists.
            /// Both produce rows with the same resolver title and Type_Source label, so a row's
            /// type does not show which list it came from.
            /// </summary>
            internal IEnumerable<Note> GetSourceNotes(Source source)
            {
                return source.Notes.Notes;
            }

            internal SourceNotePair<Source, Note> CreateSourceNoteItem(Source source, Note note)
            {
                return new SourceNotePair<Source, Note>(source, note);
            }

            internal bool HasNonBlankSourceNoteText(SourceNotePair<Source, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            internal NoteReportViewModel ToSourceNoteReport(SourceNotePair<Source, Note> pair)
            {
                // The source title comes from SourceTitleResolver.DisplayTitle rather than from a
                // property on the source.
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = SourceTitles.SourceTitleResolver.DisplayTitle(pair.s),
                    Type = Resources.Type_Source
                };
            }

            /// <summary>
            /// Reads DataNotes, a second note list on the source, independent of Notes.
            /// </summary>
            internal IEnumerable<Note> GetSourceDataNotes(Source source)
            {
                return source.DataNotes.Notes;
            }

            internal SourceNotePair<Source, Note> CreateSourceDataNoteItem(Source source, Note note)
            {
                return new SourceNotePair<Source, Note>(source, note);
            }

            internal bool HasNonBlankSourceDataNoteText(SourceNotePair<Source, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            internal NoteReportViewModel ToSourceDataNoteReport(SourceNotePair<Source, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = SourceTitles.SourceTitleResolver.DisplayTitle(pair.s),
                    Type = Resources.Type_Source
                };
            }

            /// <summary>
            /// Each repository citation of a source is paired with the source; the notes are then
            /// read from Item2, the citation, not from the repository.
            /// </summary>
            internal IEnumerable<SourceRepositoryCitation> GetSourceRepositories(Source source)
            {
                return source.Repositories;
            }

            internal SourceRepositoryPair<Source, SourceRepositoryCitation> CreateSourceRepositoryItem(Source source, SourceRepositoryCitation citation)
            {
                return new SourceRepositoryPair<Source, SourceRepositoryCitation>(source, citation);
            }

            internal IEnumerable<Note> GetRepositoryCitationNotes(SourceRepositoryPair<Source, SourceRepositoryCitation> pair)
            {
                return pair.Item2.Notes.Notes;
            }

            internal LinkNotePair<SourceRepositoryPair<Source, SourceRepositoryCitation>, Note> CreateRepositoryCitationNoteItem(SourceRepositoryPair<Source, SourceRepositoryCitation> pair, Note note)
            {
                return new LinkNotePair<SourceRepositoryPair<Source, SourceRepositoryCitation>, Note>(pair, note);
            }

            /// <summary>
            /// Same blank-text rule, applied to notes written on the source-to-repository citation
            /// rather than on the repository itself.
            /// </summary>
            internal bool HasNonBlankRepositoryCitationNoteText(LinkNotePair<SourceRepositoryPair<Source, SourceRepositoryCitation>, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            /// <summary>
            /// Notes written on the repository record itself, as opposed to those on a source's
            /// citation of it.
            /// </summary>
            internal IEnumerable<Note> GetRepositoryNotes(Repository repository)
            {
                return repository.Notes.Notes;
            }

            internal EntityNote<Repository, Note> CreateRepositoryNoteItem(Repository repository, Note note)
            {
                return new EntityNote<Repository, Note>(repository, note);
            }

            internal bool HasNonBlankRepositoryNoteText(EntityNote<Repository, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            /// <summary>
            /// Repository rows are named through RepositoryTitleResolver.DisplayTitle and carry the
            /// Type_Repository label.
            /// </summary>
            internal NoteReportViewModel ToRepositoryNoteReport(EntityNote<Repository, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = RepositoryTitles.RepositoryTitleResolver.DisplayTitle(pair.r),
                    Type = Resources.Type_Repository
                };
            }

            /// <summary>
            /// Visibility gate for packaged files; the result of IsPackagedFileVisible decides
            /// whether the file's notes are read.
            /// </summary>
            internal bool IsPackagedFileExportable(PackagedFile file)
            {
                return PersonVisibility.PrivacyFilter.IsPackagedFileVisible(file);
            }

            internal IEnumerable<Note> GetPackagedFileNotes(PackagedFile file)
            {
                return file.Notes.Notes;
            }

            #endregion
            #region Note report

            internal FileNotePair<PackagedFile, Note> CreatePackagedFileNotePair(PackagedFile file, Note note)
            {
                return new FileNotePair<PackagedFile, Note>(file, note);
            }

            internal bool PackagedFileNoteHasText(FileNotePair<PackagedFile, Note> pair)
            {
                return !string.IsNullOrWhiteSpace(pair.n.Text);
            }

            /// <summary>
            /// Packaged-file rows show the FileName reached through the pair's m member and the
            /// Type_PackagedFile label.
            /// </summary>
            internal NoteReportViewModel PackagedFileNoteToReport(FileNotePair<PackagedFile, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = pair.m.FileName,
                    Type = Resources.Type_PackagedFile
                };
            }

            /// <summary>
            /// Visibility gate for people whose family spouse links are searched for notes.
            /// </summary>
            internal bool IsPersonEligible(Person person)
            {
                return PersonVisibility.PrivacyFilter.IsPersonVisible(person);
            }

            /// <summary>
            /// Each FamilySpouseLink of the person is paired with that person; the note row later
            /// reaches the family through the link's Family.
            /// </summary>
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

            /// <summary>
            /// Builds the same kind of sorted couple label as CoupleName, but from the family's
            /// Person and Spouse. Its identity key is cached in FamilySpouseNameKey instead of
            /// NoteTextIdentity7; the order is the same, so "B" and "A" give "A, B".
            /// </summary>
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
            /// Identity key for OrderBy: returning the string itself makes the sort follow the
            /// default string order.
            /// </summary>
            internal string ReturnSelfFamily(string item)
            {
                return item;
            }

            /// <summary>
            /// Visibility gate for people whose family child links are searched for notes.
            /// </summary>
            internal bool IsPersonEligibleChild(Person person)
            {
                return PersonVisibility.PrivacyFilter.IsPersonVisible(person);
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
                // Notes come from the child link itself, reached through the pair's c member.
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

            /// <summary>
            /// A note on a child link is labelled with the family's couple (Person and Spouse), not
            /// with the person the link was read from. FamilyChildNameKey caches this key on first
            /// use.
            /// </summary>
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

            /// <summary>
            /// First of the LastSavedNotes chains. Each reads LastSavedNotes instead of Notes and
            /// labels its rows with Type_Date, so one entity can yield rows in both kinds of chain
            /// under different labels.
            /// </summary>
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

            /// <summary>
            /// Builds the same sorted couple label as CoupleName inline and shares
            /// NoteTextIdentity7 with it, but labels the row Type_Date.
            /// </summary>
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

            /// <summary>
            /// Identity key used by CoupleName and SpouseRelationNoteToReport through
            /// NoteTextIdentity7.
            /// </summary>
            internal string ReturnSelfRelation(string item)
            {
                return item;
            }

            /// <summary>
            /// Person LastSavedNotes, a separate list from the Biology notes read by
            /// GetPersonBiologyNotes.
            /// </summary>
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

            /// <summary>
            /// Same primary-name label as the biology rows, but typed Type_Date.
            /// </summary>
            internal NoteReportViewModel PersonNoteToReport(PersonNamePair<Person, Note> pair)
            {
                return new NoteReportViewModel()
                {
                    Note = pair.n,
                    Name = pair.p.PrimaryName.FullNamesFullSurname,
                    Type = Resources.Type_Date
                };
            }

            /// <summary>
            /// Source LastSavedNotes; rows use the same resolver title as the other source rows,
            /// typed Type_Date.
            /// </summary>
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

            /// <summary>
            /// Repository LastSavedNotes, named through the repository title resolver and typed
            /// Type_Date.
            /// </summary>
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

            /// <summary>
            /// Author LastSavedNotes, named with the author's Name and typed Type_Date.
            /// </summary>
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

            /// <summary>
            /// Packaged-file LastSavedNotes, named by FileName and typed Type_Date.
            /// </summary>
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

            /// <summary>
            /// Turns a finished row into a key/value pair of its Name and Note, with the note
            /// passed as IFormattedText. Nothing here merges rows, so two rows with the same Name
            /// stay as two entries.
            /// </summary>
            internal TextKeyValue<string, IFormattedText> TitledTextFromReport(NoteReportViewModel report)
            {
                return new TextKeyValue<string, IFormattedText>(report.Name, report.Note);
            }

            #endregion

            #region Families

            /// <summary>
            /// A family from a relationship holds both partners plus the link itself, so
            /// SpouseRelationship can be read back later. CreateFamilyWithSpouseRelationship and
            /// CreateFamilyFromSpouseLinkWithRelationship build the same object.
            /// </summary>
            internal Family CreateFamilyFromSpouseLink(SpouseLink relationship)
            {
                return new Family(relationship.Person, relationship.Spouse) { SpouseRelationship = relationship };
            }

            /// <summary>
            /// True only for people with no spouse links at all; Any() stops at the first link it
            /// finds.
            /// </summary>
            internal bool PersonHasNoSpouses(Person person)
            {
                return !person.SpouseLinks.Any();
            }

            /// <summary>
            /// Single-person family: the second partner is null, and the family takes the person's
            /// Id. The spouse-link builders here leave Id unset.
            /// </summary>
            internal Family CreateFamilyForPerson(Person person)
            {
                return new Family(person, null) { Id = person.Id };
            }

            internal Family CreateFamilyWithSpouseRelationship(SpouseLink relationship)
            {
                return new Family(relationship.Person, relationship.Spouse) { SpouseRelationship = relationship };
            }

            /// <summary>
            /// Visibility gate used before relationship families are built.
            /// </summary>
            internal bool IsSpouseLinkEligible(SpouseLink relationship)
            {
                return PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(relationship);
            }

            internal Family CreateFamilyFromSpouseLinkWithRelationship(SpouseLink relationship)
            {
                return new Family(relationship.Person, relationship.Spouse) { SpouseRelationship = relationship };
            }

            /// <summary>
            /// True only when the person has no spouse links, has at least one parent-child link,
            /// and passes the visibility filter. A visible person with no spouses and two
            /// parent-child links gives true, while any spouse link gives false.
            /// </summary>
            internal bool IsPersonUnlinked(Person person)
            {
                // Checked first, so anyone with a spouse link is rejected without the privacy
                // filter being consulted.
                if (person.SpouseLinks.Any())
                    return false;
                if (!person.ParentChildLinks.Any())
                    return false;
                return PersonVisibility.PrivacyFilter.IsPersonVisible(person);
            }

            /// <summary>
            /// Like CreateFamilyForPerson, but also sets Husband to the person. No sex or role is
            /// checked, so any qualifying person lands in Husband.
            /// </summary>
            internal Family CreateFamilyWithParentage(Person person)
            {
                return new Family(person, null) { Id = person.Id, Husband = person };
            }

            #endregion

            #region Places

            /// <summary>
            /// Reads person.Facts, not the AllIndividualFacts used by the note chains.
            /// </summary>
            internal IEnumerable<Fact> GetPersonFacts2(Person person)
            {
                return person.Facts;
            }

            internal PersonFactPair2<Person, Fact> CreatePersonFactPair(Person person, Fact fact)
            {
                return new PersonFactPair2<Person, Fact>(person, fact);
            }

            /// <summary>
            /// A fact counts for places only if it happened and its PlaceDetails.Description holds
            /// visible text. A DidNotHappen fact is skipped even when a place is filled in, and a
            /// description of only spaces counts as no place.
            /// </summary>
            internal bool PersonFactHasPlace(PersonFactPair2<Person, Fact> pair)
            {
                return !pair.fact.DidNotHappen && !string.IsNullOrWhiteSpace(pair.fact.PlaceDetails.Description);
            }

            internal Place PersonFactPlace(PersonFactPair2<Person, Fact> pair)
            {
                // Returns the whole Place object rather than its description, so the caller
                // receives every place detail.
                return pair.fact.PlaceDetails;
            }

            internal IEnumerable<Fact> GetSpouseRelationFacts(SpouseLink relationship)
            {
                // The spouse facts considered for places are the couple facts of the
                // relationship, in GetCoupleFacts order.
                return RelationshipTagging.SpouseRelationships2.GetCoupleFacts(relationship);
            }

            internal SpouseFactPair2<SpouseLink, Fact> CreateSpouseFactPair(SpouseLink relationship, Fact fact)
            {
                return new SpouseFactPair2<SpouseLink, Fact>(relationship, fact);
            }

            /// <summary>
            /// Same place rule as PersonFactHasPlace, applied to the relationship's couple facts.
            /// </summary>
            internal bool SpouseFactHasPlace(SpouseFactPair2<SpouseLink, Fact> pair)
            {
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
                // Always returns exactly three entries in the fixed order closed, review, open,
                // whichever of those dates are set.
                return new CustomDate[] { task.ClosedDate, task.ReviewDate, task.OpenDate };
            }

            internal CustomDate PackagedFileDate(PackagedFile file)
            {
                // The file date is read from the file's Properties, not from the file itself.
                return file.Properties.Date;
            }

            /// <summary>
            /// Pairs with FactDateCast: facts that happened contribute their FactDate.
            /// </summary>
            internal bool FactDidHappen(Fact fact)
            {
                return !fact.DidNotHappen;
            }

            internal CustomDate FactDateCast(Fact fact)
            {
                return fact.FactDate;
            }

            /// <summary>
            /// Pairs with FactPeriodDate: facts marked DidNotHappen contribute FactDatePeriod
            /// instead of FactDate.
            /// </summary>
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
                // The citation's own Date property.
                return citation.Date;
            }

            internal IEnumerable<CustomDate> SourceDataDates(Source source)
            {
                // Projects each data event to its Date lazily, so the dates are read only when the
                // result is enumerated. The selector is stored in SourceDataDateSelector on first
                // call and reused afterwards.
                return source.DataEvents.Select(SourceDataDateSelector ?? (SourceDataDateSelector = Instance.SourceDataDate));
            }

            internal CustomDate SourceDataDate(SourceDataEvent dataEvent)
            {
                return dataEvent.Date;
            }

            #endregion

            #region Associations and citations

            internal IEnumerable<Association> FactPairAssociations(DeferredSequence<Fact> fact)
            {
                // Reads associations from the fact held in a DeferredSequence wrapper through its
                // Item.
                return fact.Item.Associations;
            }

            internal IEnumerable<Association> PersonAssociations2(Person person)
            {
                // Same associations as GetPersonDirectAssociations, exposed under a separate
                // method for this section.
                return person.Associations;
            }

            internal IEnumerable<Association> SpouseLinkAssociations2(SpouseLink relationship)
            {
                return relationship.Associations;
            }

            internal IEnumerable<Name> PersonNames2(Person person)
            {
                // All of the person's names, so citations on secondary names are collected once
                // the names are paired and passed to NamePairCitations.
                return person.Names.Names;
            }

            internal PersonNamePair<Person, Name> CreatePersonNamePair(Person person, Name name)
            {
                return new PersonNamePair<Person, Name>(person, name);
            }

            internal IEnumerable<Citation> NamePairCitations(PersonNamePair<Person, Name> pair)
            {
                // Citations are read from the individual name through the pair's n member, so each
                // name contributes only its own citations.
                return pair.n.Citations.Citations;
            }

            internal IEnumerable<Citation> FactPairCitations(DeferredSequence<Fact> fact)
            {
                // Citations attached to the wrapped fact itself; citations on that fact's
                // associations are reached through FactAssociationPairCitations instead.
                return fact.Item.Citations.Citations;
            }

            internal IEnumerable<Association> FactPairAssociationList(DeferredSequence<Fact> fact)
            {
                return fact.Item.Associations;
            }

            internal FactAssociationPair2<DeferredSequence<Fact>, Association> CreateFactAssociationPair(DeferredSequence<Fact> fact, Association association)
            {
                // Keeps the fact wrapper beside each association so the association's citations
                // can be read while the fact is still at hand.
                return new FactAssociationPair2<DeferredSequence<Fact>, Association>(fact, association);
            }

            internal IEnumerable<Citation> FactAssociationPairCitations(FactAssociationPair2<DeferredSequence<Fact>, Association> pair)
            {
                // Citations on an association of a fact, read through the pair's a member.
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
                // Citations on an association held directly by the person.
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
                // Citations on an association held directly by the relationship.
                return pair.a.Citations.Citations;
            }

            internal IEnumerable<Citation> PersonCitations2(Person person)
            {
                // Citations attached directly to the person, apart from those on the person's
                // names, facts or associations.
                return person.Citations.Citations;
            }

            internal IEnumerable<Citation> SpouseLinkCitations2(SpouseLink relationship)
            {
                // Citations attached directly to the relationship.
                return relationship.Citations.Citations;
            }

            internal IEnumerable<Citation> PackagedFileCitations2(PackagedFile file)
            {
                // Citations attached directly to the packaged file.
                return file.Citations.Citations;
            }

            #endregion

            #region Privacy wrappers

            internal DeferredSequence<SpouseLink> CreatePrivacyFromSpouseLink(SpouseLink relationship)
            {
                // Wraps a relationship for display. IsReadOnly comes from PrivacyRules, and
                // IsPrivate is the inverse of IsSpouseLinkVisible, so a link the visibility filter
                // rejects is still wrapped but marked private.
                DeferredSequence<SpouseLink> wrapper = new DeferredSequence<SpouseLink>()
                {
                    Item = relationship,
                    IsReadOnly = PrivacyControl.PrivacyRules.IsRelationshipReadOnly(relationship),
                    IsPrivate = !PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(relationship)
                };
                // The hidden flag is set through WriteHidden rather than in the initializer, and
                // always starts false for a freshly wrapped relationship.
                wrapper.WriteHidden(false);
                return wrapper;
            }

            internal IEnumerable<DeferredSequence<Fact>> SpouseLinkFactSequences(SpouseLink relationship)
            {
                // Delegates to the outer FamilyDataQueries.GetSpouseLinkFacts, which already
                // returns fact wrappers that CopySpouseFactWrapper then copies.
                return FamilyDataQueries.GetSpouseLinkFacts(relationship);
            }

            internal DeferredSequence<Fact> CopySpouseFactWrapper(SpouseLink relationship, DeferredSequence<Fact> fact)
            {
                // Builds a new wrapper that copies the Item, IsReadOnly and IsPrivate values of
                // the one passed in.
                DeferredSequence<Fact> wrapper = new DeferredSequence<Fact>()
                {
                    Item = fact.Item,
                    IsReadOnly = fact.IsReadOnly,
                    IsPrivate = fact.IsPrivate
                };
                // The hidden state is copied through ReadHidden and WriteHidden, because the
                // initializer sets only the three properties above. Without this call, the copy
                // would keep whatever hidden state a new wrapper starts with.
                wrapper.WriteHidden(fact.ReadHidden());
                return wrapper;
            }

            internal IEnumerable<DeferredSequence<Fact>> PersonFactSequences(Person person)
            {
                // Delegates to the outer FamilyDataQueries.GetPersonFacts, whose wrappers
                // CopyPersonFactWrapper copies one by one.
                return FamilyDataQueries.GetPersonFacts(person);
            }

            internal DeferredSequence<Fact> CopyPersonFactWrapper(Person person, DeferredSequence<Fact> fact)
            {
                // Builds a new wrapper with the source wrapper's Item, IsReadOnly and IsPrivate
                // values.
                DeferredSequence<Fact> wrapper = new DeferredSequence<Fact>()
                {
                    Item = fact.Item,
                    IsReadOnly = fact.IsReadOnly,
                    IsPrivate = fact.IsPrivate
                };
                // Carries the hidden flag across to the new wrapper, as in CopySpouseFactWrapper.
                wrapper.WriteHidden(fact.ReadHidden());
                return wrapper;
            }

            #endregion
        }
    }
}

/*
 * Builds one flat, sorted list of every non-blank note in the family data, each paired with a
 * display label and a localized type. Notes come from people, couple relationships, citations,
 * authors, sources, repositories and multimedia files. Each source is a separate LINQ query over
 * the shared dataCollection. The queries are joined in a fixed order, filtered once more for blank
 * text, then sorted by label and type. Nothing is evaluated until the caller enumerates the
 * result.
 */
using System.Collections.Generic;

using System.Windows;
using System.Linq;

using System;

using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using RelationshipTagging;
using SourceTitles;
using RepositoryTitles;

namespace FamilyLinks
{
    internal partial class FamilyDataQueries
    {
        //Notes

        public IEnumerable<NoteReportViewModel> PersonNotesReport
        {
            // Each read of the property builds new deferred queries. Each enumeration of the
            // returned sequence walks all the collections again, so it reflects their state at
            // enumeration time rather than at the time of the get.
            get
            {
                // Pairs every person in PeopleCollection with each of their AllIndividualFacts,
                // then with each note on that fact. Whitespace-only, empty or null text is
                // dropped. The label is the person's full name with full surname, so all notes for
                // one person share a single label.
                IEnumerable<NoteReportViewModel> Person_fact = ((DataCollection)dataCollection).PeopleCollection.SelectMany(p => p.AllIndividualFacts, (p, f) => new { p, f })
                                                 .SelectMany(a => a.f.Notes.Notes, (a, n) => new { a, n })
                                                 .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                                                 .Select(a => new NoteReportViewModel { Note = a.n, Name = a.a.p.PrimaryName.FullNamesFullSurname, Type = Resources.Type_Fact });

                // This query goes one level deeper than the fact query: person, then fact, then
                // the fact's associations, then each association's notes. The anonymous-type
                // nesting is why the name is reached through a.a.b.p.
                IEnumerable<NoteReportViewModel> Person_association = ((DataCollection)dataCollection).PeopleCollection.Where(p => IsEligibleObject(p))
                                                 .SelectMany(p => p.AllIndividualFacts, (p, f) => new { p, f })
                                                 .SelectMany(a => a.f.Associations, (b, a) => new { b, a })
                                                 .SelectMany(a => a.a.Notes.Notes, (a, n) => new { a, n })
                                                 .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                                                 .Select(a => new NoteReportViewModel { Note = a.n, Name = a.a.b.p.PrimaryName.FullNamesFullSurname, Type = Resources.Type_Association });

                // Place notes come from each fact's PlaceDetails and are labeled with the owning
                // person's name, not the place. One place note therefore appears once for every
                // fact that carries it.
                IEnumerable<NoteReportViewModel> Person_place = ((DataCollection)dataCollection).PeopleCollection.Where(p => IsEligibleObject(p))
                                                 .SelectMany(p => p.AllIndividualFacts, (p, f) => new { p, f })
                                                 .SelectMany(a => a.f.PlaceDetails.Notes.Notes, (a, n) => new { a, n })
                                                 .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                                                 .Select(a => new NoteReportViewModel { Note = a.n, Name = a.a.p.PrimaryName.FullNamesFullSurname, Type = Resources.Type_Place });

                // Biology has a single note list per person, so one SelectMany is enough here,
                // unlike the fact-based queries.
                IEnumerable<NoteReportViewModel> Person_biology = ((DataCollection)dataCollection).PeopleCollection.Where(p => IsEligibleObject(p))
                                                 .SelectMany(p => p.Biology.Notes.Notes, (p, n) => new { p, n })
                                                 .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                                                 .Select(a => new NoteReportViewModel { Note = a.n, Name = a.p.PrimaryName.FullNamesFullSurname, Type = Resources.Type_Biology });

                // Walks every name a person holds, not only the primary one. The label is still
                // taken from PrimaryName, so notes on alternate names are grouped under the
                // primary name.
                IEnumerable<NoteReportViewModel> Person_name = ((DataCollection)dataCollection).PeopleCollection.Where(p => IsEligibleObject(p))
                                                 .SelectMany(p => p.Names.Names, (p, nm) => new { p, nm })
                                                 .SelectMany(a => a.nm.Notes.Notes, (a, n) => new { a, n })
                                                 .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                                                 .Select(a => new NoteReportViewModel { Note = a.n, Name = a.a.p.PrimaryName.FullNamesFullSurname, Type = Resources.Type_Name });

                // The couple label joins both partners' names with a hyphen after sorting them
                // with the default string comparer. This makes it independent of which partner is
                // Person and which is Spouse. For example, "Zoe Bell" and "Adam Cole" give "Adam
                // Cole-Zoe Bell" either way round, so a couple's notes group together after the
                // final sort.
                IEnumerable<NoteReportViewModel> SpouseLink_relationship = ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>().Where(r => IsSpouseLinkObject(r))
                                                 .SelectMany(r => r.Notes.Notes, (r, n) => new { r, n })
                                                 .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                                                 .Select(a => new NoteReportViewModel { Note = a.n, Name = string.Join("-", new List<string> { a.r.Person.PrimaryName.FullNamesFullSurname, a.r.Spouse.PrimaryName.FullNamesFullSurname }.OrderBy(i => i)), Type = Resources.Type_Relationship });

                // Notes on associations attached directly to the couple link, labeled with the
                // same order-independent couple name as the relationship notes.
                IEnumerable<NoteReportViewModel> SpouseLink_association = ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>().Where(r => IsSpouseLinkObject(r))
                                                 .SelectMany(r => r.Associations, (r, a) => new { r, a })
                                                 .SelectMany(a => a.a.Notes.Notes, (a, n) => new { a, n })
                                                 .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                                                 .Select(a => new NoteReportViewModel { Note = a.n, Name = string.Join("-", new List<string> { a.a.r.Person.PrimaryName.FullNamesFullSurname, a.a.r.Spouse.PrimaryName.FullNamesFullSurname }.OrderBy(i => i)), Type = Resources.Type_Association });

                // Only the facts returned by GetCoupleFacts are included here. Their notes
                // appear under the couple's label with the Fact type, like facts on a single
                // person.
                IEnumerable<NoteReportViewModel> SpouseLink_fact = ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>().Where(r => IsSpouseLinkObject(r))
                                                 .SelectMany(r => SpouseRelationships2.GetCoupleFacts(r), (r, f) => new { r, f })
                                                 .SelectMany(a => a.f.Notes.Notes, (a, n) => new { a, n })
                                                 .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                                                 .Select(a => new NoteReportViewModel { Note = a.n, Name = string.Join("-", new List<string> { a.a.r.Person.PrimaryName.FullNamesFullSurname, a.a.r.Spouse.PrimaryName.FullNamesFullSurname }.OrderBy(i => i)), Type = Resources.Type_Fact });

                // Combines the couple-fact walk with the association walk. The nesting is couple,
                // then fact, then association, then note, which is why the partners are reached
                // through a.a.a.r.
                IEnumerable<NoteReportViewModel> SpouseLink_fact_association = ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>().Where(r => IsSpouseLinkObject(r))
                                                 .SelectMany(r => SpouseRelationships2.GetCoupleFacts(r), (r, f) => new { r, f })
                                                 .SelectMany(a => a.f.Associations, (a, w) => new { a, w })
                                                 .SelectMany(a => a.w.Notes.Notes, (a, n) => new { a, n })
                                                 .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                                                 .Select(a => new NoteReportViewModel { Note = a.n, Name = string.Join("-", new List<string> { a.a.a.r.Person.PrimaryName.FullNamesFullSurname, a.a.a.r.Spouse.PrimaryName.FullNamesFullSurname }.OrderBy(i => i)), Type = Resources.Type_Association });

                // Citation notes come from AllCitations rather than from a collection on
                // dataCollection, and are labeled with the citation's DisplayTitle.
                IEnumerable<NoteReportViewModel> Citation_note = AllCitations()
                                                 .SelectMany(c => c.Notes.Notes, (c, n) => new { c, n })
                                                 .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                                                 .Select(a => new NoteReportViewModel { Note = a.n, Name = a.c.DisplayTitle, Type = Resources.Type_Citation });

                // Author notes are labeled with the author's Name.
                IEnumerable<NoteReportViewModel> Author_note = ((DataCollection)dataCollection).AuthorCollection
                                                 .SelectMany(a => a.Notes.Notes, (a, n) => new { a, n })
                                                 .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                                                 .Select(a => new NoteReportViewModel { Note = a.n, Name = a.a.Name, Type = Resources.Type_Author });

                // Unlike the earlier association query, which reaches associations through each
                // fact, this one reads the person's own Associations list. Both produce the
                // Association type under the person's name.
                IEnumerable<NoteReportViewModel> Person_association_note = ((DataCollection)dataCollection).PeopleCollection.Where(p => IsEligibleObject(p))
                                                 .SelectMany(p => p.Associations, (p, a) => new { p, a })
                                                 .SelectMany(a => a.a.Notes.Notes, (a, n) => new { a, n })
                                                 .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                                                 .Select(a => new NoteReportViewModel { Note = a.n, Name = a.a.p.PrimaryName.FullNamesFullSurname, Type = Resources.Type_Association });

                // Source notes are labeled through SourceTitleResolver. Because Source_note is
                // concatenated before Source_dataNote and both share a label and type, the stable
                // sort keeps a source's general notes ahead of its data notes.
                IEnumerable<NoteReportViewModel> Source_note = ((DataCollection)dataCollection).SourceCollection
                                                 .SelectMany(s => s.Notes.Notes, (s, n) => new { s, n })
                                                 .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                                                 .Select(a => new NoteReportViewModel { Note = a.n, Name = SourceTitleResolver.DisplayTitle(a.s), Type = Resources.Type_Source});

                // Same shape as the source-note query, but it reads DataNotes, and the result also
                // carries the Source type.
                IEnumerable<NoteReportViewModel> Source_dataNote = ((DataCollection)dataCollection).SourceCollection
                                                 .SelectMany(s => s.DataNotes.Notes, (s, n) => new { s, n })
                                                 .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                                                 .Select(a => new NoteReportViewModel { Note = a.n, Name = SourceTitleResolver.DisplayTitle(a.s), Type = Resources.Type_Source });

                // These are notes on the repository references held inside each source, labeled
                // with the source's title. The Repository_Note query below reads notes on the
                // repository records themselves, labeled with the repository's title.
                IEnumerable<NoteReportViewModel> Repositories_Note = ((DataCollection)dataCollection).SourceCollection
                .SelectMany(s => s.Repositories, (s, r) => new { s, r })
                .SelectMany(a => a.r.Notes.Notes, (a, n) => new { a, n })
                .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                .Select(a => new NoteReportViewModel { Note = a.n, Name = SourceTitleResolver.DisplayTitle(a.a.s), Type = Resources.Type_Repository });

                // Notes on repository records, with the same Repository type as the per-source
                // repository references. After sorting, the two kinds are set apart only by their
                // labels.
                IEnumerable<NoteReportViewModel> Repository_Note = ((DataCollection)dataCollection).RepositoryCollection
                .SelectMany(r => r.Notes.Notes, (r, n) => new { r, n })
                .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                .Select(a => new NoteReportViewModel { Note = a.n, Name = RepositoryTitleResolver.DisplayTitle(a.r), Type = Resources.Type_Repository });

                // Multimedia notes are only taken from packaged files that
                // PersonVisibility.PrivacyFilter.IsPackagedFileVisible accepts with false as its
                // second argument. The label is the file's DisplayName.
                IEnumerable<NoteReportViewModel> MultimediaRecord_Note = ((DataCollection)dataCollection).PackagedFileCollection.Where(m => PersonVisibility.PrivacyFilter.IsPackagedFileVisible(m, false))
                .SelectMany(m => m.Notes.Notes, (m, n) => new { m, n })
                .Where(a => !string.IsNullOrWhiteSpace(a.n.Text))
                .Select(a => new NoteReportViewModel { Note = a.n, Name = a.m.DisplayName, Type = Resources.Type_Multimedia });

                // An empty list seeds the Concat chain. OrderBy and ThenBy are stable sorts, so
                // notes with the same label and type keep this concatenation order. Type sorts by
                // its localized resource text, so the order of types within one label can differ
                // between languages. Different people or records with identical labels merge into
                // one group.
                return new List<NoteReportViewModel>().Concat(Person_fact)
                    .Concat(Person_association)
                    .Concat(Person_place)
                    .Concat(Person_biology)
                    .Concat(Person_name)
                    .Concat(SpouseLink_relationship)
                    .Concat(SpouseLink_association)
                    .Concat(SpouseLink_fact)
                    .Concat(SpouseLink_fact_association)
                    .Concat(Person_association_note)
                    .Concat(Citation_note)
                    .Concat(Author_note)
                    .Concat(Source_note)
                    .Concat(Source_dataNote)
                    .Concat(Repositories_Note)
                    .Concat(Repository_Note)
                    .Concat(MultimediaRecord_Note)
                    .Where(a => !string.IsNullOrWhiteSpace(a.Note.Text))
                    .OrderBy(vm => vm.Name)
                    .ThenBy(vm => vm.Type);
            }
        }
    }
}

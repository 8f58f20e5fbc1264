/*
 * Upgrades a loaded family-tree data set, saved in a format below version 6, to the version 6
 * layout in place. One method casts its two untyped arguments to DataCollection and FactSource. It
 * reads people, sources, authors, packaged files, repositories, facts, citations and spouse
 * relationships from them. It moves values from obsolete single fields into newer collections in
 * sequence: it reparses dates, adds ages to matching relationship facts, then moves custom ids,
 * source repository data and free-text notes.
 */
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;

namespace FamilyTreeExport3
{
    internal abstract partial class FamilyTreeExporter
    {
        /// <summary>
        /// Both object arguments must have the expected types, or the casts throw
        /// InvalidCastException. A version of 5.1 runs every step, while 6 or higher returns at
        /// once and leaves the data untouched.
        /// </summary>
        private static void ChangeFrom5_1To6(object collection, object factSource, double version)
        {
            if (version >= 6)
            {
                return;
            }
            // Fact dates, citation dates and every date of every source are joined into one
            // sequence, so each one passes through the legacy range parser.
            foreach (CustomDate date in ((FactSource)factSource).GetFacts().Select(g => g.Date)
                .Concat(((FactSource)factSource).GetCitations().Select(g => g.Date))
                .Concat(((DataCollection)collection).SourceCollection.SelectMany(g => g.Dates)))
                RunParseLegacyDateRange(date);
            foreach (Person person in ((DataCollection)collection).PeopleCollection)
            {
                foreach (SpouseRelationship relationship in FactSource.GetSpouseRelationships(person))
                {
                    foreach (Fact fact in relationship.Facts)
                    {
                        // Only facts whose obsolete type matches the localized string get ages;
                        // all other facts are skipped.
                        if (!AreStringsEqual(fact.ObsoleteFactType, Localization3.StringTable.cwao(96948)))
                            continue;
                        // Each matching fact gains two ages: one for the person being visited and
                        // one for the spouse the relationship points to.
                        var age = new AgeAtEvent();
                        SetAgePersonId(age, GetObjectId(person));
                        fact.Ages.Add(age);
                        fact.Ages.Add(new AgeAtEvent { PersonId = (string)GetObjectId(relationship.RelationTo) });
                    }
                }
            }
            // All object kinds that carry a custom id are gathered into one list so a single loop
            // can handle them.
            var objects = new List<ObjectBase>();
            objects.AddRange(((DataCollection)collection).PeopleCollection);
            objects.AddRange(((DataCollection)collection).AuthorCollection);
            objects.AddRange(((DataCollection)collection).SourceCollection);
            objects.AddRange(((DataCollection)collection).PackagedFileCollection);
            objects.AddRange(((DataCollection)collection).RepositoryCollection);
            objects.AddRange(((FactSource)factSource).GetSpouseRelationships());
            foreach (ObjectBase item in objects)
            {
                // Objects with a blank custom id are skipped; for the rest the obsolete id becomes
                // a new CustomIds entry and the single field is then cleared.
                if (IsBlankString(GetObjectBaseCustomId(item)))
                    continue;
                item.CustomIds.Add(new CustomUniqueId { Id = item.ObsoleteCustomId });
                SetObjectBaseCustomId(item, null);
            }
            foreach (Source source in ((DataCollection)collection).SourceCollection)
            {
                // Each source gets one new repository citation built from its repository,
                // repository note, call number and media type; those source fields are then set to
                // null.
                var citation = new SourceRepositoryCitation();
                SetSourceRepositoryCitationRepository(citation, GetSourceRepository(source));
                var repositoryNote = new Note();
                SetNoteText(repositoryNote, GetSourceRepositoryNote(source));
                AddNote(GetSourceRepositoryCitationNotes(citation), repositoryNote);
                var callNumber = new CallNumber();
                SetCallNumberNumber(callNumber, GetSourceCallNumber(source));
                SetCallNumberMediaType(callNumber, GetSourceMediaType(source));
                citation.ObsoleteCallNumbers.Add(callNumber);
                source.Repositories.Add(citation);
                SetSourceMediaType(source, null);
                SetSourceRepository(source, null);
                source.ObsoleteRepositoryNote = null;
                SetSourceCallNumber(source, null);
                // The source's data note is moved the same way into its data notes list.
                AddNote(GetSourceDataNotes(source), new Note { Text = (string)GetSourceDataNote(source) });
                SetSourceDataNote(source, null);
            }
            // Target objects are paired with their obsolete note text first, so one filtered pass
            // can handle every object type.
            var notes = new List<(INote, string)>();
            notes.AddRange(((DataCollection)collection).SourceCollection.Select(k => ((INote)k, k.ObsoleteNote)));
            notes.AddRange(((FactSource)factSource).GetFacts().Select(k => ((INote)k, k.ObsoleteNote)));
            notes.AddRange(((DataCollection)collection).AuthorCollection.Select(k => ((INote)k, k.ObsoleteNote)));
            notes.AddRange(((DataCollection)collection).PackagedFileCollection.Select(k => ((INote)k, k.ObsoleteNote)));
            notes.AddRange(((DataCollection)collection).RepositoryCollection.Select(k => ((INote)k, k.ObsoleteNote)));
            notes.AddRange(((FactSource)factSource).GetCitations().Select(k => ((INote)k, k.ObsoleteNote)));
            notes.AddRange(((FactSource)factSource).GetSpouseRelationships().Select(k => ((INote)k, k.ObsoleteNote)));
            notes.AddRange(((DataCollection)collection).PeopleCollection.SelectMany(k => k.Names.Names, (s, k) => ((INote)s, k.ObsoleteNote)));
            notes.AddRange(((DataCollection)collection).PeopleCollection.Select(k => ((INote)k, k.ObsoleteNote)));
            // Blank texts are dropped; each remaining text becomes a new Note on its paired
            // target.
            foreach ((INote, string) pair in notes.Where(t => !IsBlankString(t.Item2)))
                pair.Item1.Notes.Add(new Note { Text = pair.Item2 });
        }
    }
}

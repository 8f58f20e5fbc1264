/*
 * Brings a loaded family-tree data collection up to the current format by running a long chain of
 * migration steps over it in a fixed order, then writing a new version text into the file
 * properties. UpgradeTree wraps the collection in one FactSource built with the file's saved
 * version and passes that source and that same version number to each step that takes them.
 * Nothing here changes the version between calls, so every step receives the version the file was
 * saved with. The two steps shown return at once when that version is at or above their threshold.
 * Otherwise one rewrites matching fact tags, and the other copies flattened notes into regular
 * note collections for citations and several other record kinds.
 */
using Telvozo.MyFamilyTree;
using Localization3;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FamilyTreeExport3
{
    internal abstract partial class FamilyTreeExporter
    {
        internal static object ActiveState;

        /// <summary>
        /// The version text is written last, after all steps have returned, so an exception from
        /// any step ends the chain before the new version is set.
        /// </summary>
        internal static void UpgradeTree(object collection, object context, double version, object settings)
        {
            // A single FactSource is shared by the steps that take one, so they all read facts and
            // citations through the same view of this collection.
            FactSource source = new FactSource((DataCollection)collection, version);

            RunConvertAuthorAndRepositoryAddresses(collection, source, version);
            RunMigrateObsoleteNames(collection, source, version);
            UpgradeToVersion16(collection, source, version);
            RunRestoreRelationships(collection, version);
            RunRenumberIds(collection, version, settings);
            RunAssignAuthorAddresses(collection, source, version);
            RunCopyStoryMedia(collection, version, settings);
            MigrateSpouseFacts(collection, version);
            RunClearObsoleteSiblings(collection, source, version, settings);
            RunConvertLegacyPackagedFiles(collection, version, settings);
            RebuildAssociations(collection, version);
            RunChangeFrom5_1To6(collection, source, version);
            RunConvertDateAccuracy(collection, source, version);
            RunConvertUncertainDate(collection, source, version);
            RunConvertPhotoPaths(collection, version);
            RunConvertFactLDSType(collection, version);
            RunConvertDnaFormat(collection, version);
            MigrateStories(collection, source, version, settings, context);
            RunLoadStories(collection, version, context);
            RunUpConvertAddFactsAndCitationsToSmartDates(collection, source, version);
            RunUpgradeToVersion89(collection, source, version);
            RunUpgradeToVersion91(collection, version);
            RunPruneAssociations(collection, version);
            RunNormalizeFamilyData(collection, source, version);
            RunCollectSpouseFacts(collection, source, version);
            RunMergeSpouseFacts(collection, source, version);
            RunUpgradeToVersion108(collection, source, version, settings);
            RunUpgradeToVersion111(collection, source, version);
            RunUpgradeToVersion113(collection, source, version);
            RunUpgradeToVersion115(collection, source, version);
            BuildSpouseAges(collection, source, version);
            RunReuploadFileStorage(collection, source, version, context);
            PruneFacts(collection, source, version);
            RunUpgradeToVersion120(collection, source, version);
            RunUpgradeToVersion121(collection, source, version);
            RunUpgradeToVersion124(collection, source, version);
            UpgradeToVersion125(collection, source, version);
            RunUpgradeToVersion126(collection, source, version);
            RunUpgradeToVersion140(collection, source, version);
            SetVersion(GetFileProperties(collection), GetLocalizedText(206648));
        }

        /// <summary>
        /// Runs only for files saved before version 14; for example 12.6 passes the check and goes
        /// on, while 14.0 returns at once. It walks every fact from the source and replaces one
        /// specific tag value with another, leaving all other facts as they were.
        /// </summary>
        private static void UpgradeToVersion140(object collection, object factSource, double version)
        {
            if (version >= 14d)
            {
                return;
            }

            // The enumerator is disposed in the finally block, so it is released even if reading
            // or setting a tag throws partway through.
            IEnumerator<Fact> facts = ((FactSource)factSource).GetFacts().GetEnumerator();
            try
            {
                while (facts.MoveNext())
                {
                    Fact fact = facts.Current;
                    // This is an exact string equality test on the tag, so a tag that differs only
                    // in case or spacing is not rewritten.
                    if ((string)GetFactTag(fact) == StringTable.cwao(153344))
                    {
                        SetFactTag(fact, StringTable.cwao(78964));
                    }
                }
            }
            finally
            {
                if (facts != null)
                {
                    DisposeObject(facts);
                }
            }
        }

        /// <summary>
        /// Runs only for files saved before 12.6, so 12.5 migrates while 12.6 or later returns.
        /// Works in two passes, first over citations and then over people, authors, sources,
        /// repositories, packaged files, spouse links and tasks, turning each flat note into a new
        /// Note added to its owner's notes.
        /// </summary>
        private static void UpgradeToVersion126(object collection, object factSource, double version)
        {
            if (version >= 12.6)
            {
                return;
            }

            List<ValueTuple<INote, FlatNoteCollection>> citationNotes = new List<ValueTuple<INote, FlatNoteCollection>>();
            IEnumerable<Citation> citations = ((FactSource)factSource).GetCitations();
            // All pairs are gathered into a list before any note is added, so the citation
            // sequence is fully read before the loop begins changing the owners.
            citationNotes.AddRange(Enumerable.Select<Citation, ValueTuple<INote, FlatNoteCollection>>(citations, DelegateCache.Selectors.PairCitationNote));

            foreach (ValueTuple<INote, FlatNoteCollection> citationNote in citationNotes)
            {
                INote owner = citationNote.Item1;
                FlatNoteCollection flatNotes = citationNote.Item2;
                // Owners that have no flat note collection are skipped, and nothing is added for
                // them.
                if (flatNotes == null)
                {
                    continue;
                }

                IEnumerator<FlatNote> enumerator = flatNotes.FlatNotes.GetEnumerator();
                try
                {
                    while (MoveNextEnumerator(enumerator))
                    {
                        FlatNote flatNote = enumerator.Current;
                        // Text and format are copied onto a fresh Note for each flat note and
                        // added in the order the flat notes enumerate.
                        NoteCollection notes = owner.Notes;
                        Note note = new Note { Text = (string)GetNoteText(flatNote) };
                        SetNoteFormat(note, GetNoteFormat(flatNote));
                        AddNote(notes, note);
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        enumerator.Dispose();
                    }
                }
            }

            DataCollection data = (DataCollection)collection;
            List<ValueTuple<ILastSaved, FlatNoteCollection>> savedNotes = new List<ValueTuple<ILastSaved, FlatNoteCollection>>();
            savedNotes.AddRange(Enumerable.Select<Person, ValueTuple<ILastSaved, FlatNoteCollection>>(data.PeopleCollection, DelegateCache.Selectors.PairPersonNote));
            savedNotes.AddRange(Enumerable.Select<Author, ValueTuple<ILastSaved, FlatNoteCollection>>(data.AuthorCollection, DelegateCache.Selectors.PairAuthorNote));
            savedNotes.AddRange(Enumerable.Select<Source, ValueTuple<ILastSaved, FlatNoteCollection>>(data.SourceCollection, DelegateCache.Selectors.PairSourceNote));
            savedNotes.AddRange(Enumerable.Select<Repository, ValueTuple<ILastSaved, FlatNoteCollection>>(data.RepositoryCollection, DelegateCache.Selectors.PairRepositoryNote));
            savedNotes.AddRange(Enumerable.Select<PackagedFile, ValueTuple<ILastSaved, FlatNoteCollection>>(data.PackagedFileCollection, DelegateCache.Selectors.PairFileNote));
            // Only SpouseLink entries of the relationship collection take part, because OfType
            // filters out every other kind of relationship.
            savedNotes.AddRange(Enumerable.Select<SpouseLink, ValueTuple<ILastSaved, FlatNoteCollection>>(Enumerable.OfType<SpouseLink>(data.RelationshipCollection), DelegateCache.Selectors.PairSpouseLinkNote));
            savedNotes.AddRange(Enumerable.Select<Task, ValueTuple<ILastSaved, FlatNoteCollection>>(data.TaskCollection, DelegateCache.Selectors.PairTaskNote));

            foreach (ValueTuple<ILastSaved, FlatNoteCollection> savedNote in savedNotes)
            {
                ILastSaved item = savedNote.Item1;
                FlatNoteCollection flatNotes = savedNote.Item2;
                if (flatNotes == null)
                {
                    continue;
                }

                IEnumerator<FlatNote> enumerator = flatNotes.FlatNotes.GetEnumerator();
                try
                {
                    while (MoveNextEnumerator(enumerator))
                    {
                        FlatNote flatNote = enumerator.Current;
                        // In this pass the owner's notes come back from GetLastSavedNotes as an
                        // untyped object. The format is assigned directly from the flat note,
                        // rather than through the setter the citation pass uses.
                        object notes = GetLastSavedNotes(item);
                        Note note = new Note();
                        SetNoteText(note, GetNoteText(flatNote));
                        note.Format = flatNote.Format;
                        AddNote(notes, note);
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        // As in the citation pass, disposal sits in finally so each enumerator is
                        // released even when adding a note throws.
                        DisposeObject(enumerator);
                    }
                }
            }
        }
    }
}

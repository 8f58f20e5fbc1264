/*
 * Turns parsed family records into spouse and parent/child links between people, attaches packaged
 * files to the objects that own them, and clears and drives the shared static reader state.
 * AddSpouseRelationship copies a family's data onto a new spouse relationship and adds
 * objectPointers entries keyed by the relationship id; LinkMultimedia later reads objectPointers
 * and fileOwners, so it must run after the relationships are built. MoveToNextLine and LevelAtMost
 * work as a pair through readNextLine: a false LevelAtMost result leaves the line for the next
 * check, a true result at a non-zero level keeps that line current for one extra MoveToNextLine
 * call, and a level 0 line sets levelZeroReached. ResetVariables empties all of this state between
 * imports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Class to read Family Tree Maker (FTW) text files
    /// </summary>
    internal partial class FTWTextImport
    {
        /// <summary>
        /// Looks up link notes for the person and family pair, records the person's age slot on
        /// each engagement, marriage, banns or spouse-sealing fact, and then, unless the person
        /// already has a relationship to that spouse, builds a spouse relationship that copies the
        /// family's events, facts, notes, privacy, multimedia, child count, authors, citations and
        /// save time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddSpouseRelationship(Person person, Person spouse, Fam family, object data, SpouseModifier modifier, string previousPersonId)
        {
            NoteCollection linkNotes;
            // The key joins the person id and the family reference with no separator; for example
            // "I1" and "F2" give "I1F2". A missing key yields an empty note collection.
            if (spouseLinks.ContainsKey(person.Id + family.GetReference()))
            {
                linkNotes = spouseLinks[person.Id + family.GetReference()].Notes;
            }
            else
            {
                linkNotes = new NoteCollection();
            }

            foreach (Fact fact in
                        family.Facts.Where
                        (
                            delegate(Fact familyFact)
                            {
                                return
                                    (
                                        (familyFact != null)
                                        &&
                                        (
                                            (familyFact.Tag == "ENGA")
                                            ||
                                            (familyFact.Tag == "MARR")
                                            ||
                                            (familyFact.Tag == "MARB")
                                            ||
                                            (familyFact.Tag == "SLGS")
                                        )
                                    );
                            }
                        )
                    )
            {
                // When previousPersonId is null the predicate is false for every entry, so
                // FirstOrDefault returns null and a new age entry is appended for the person.
                AgeAtEvent ageAtEvent = fact.Ages.FirstOrDefault(delegate(AgeAtEvent age) { return (previousPersonId != null) && (age.PersonId == previousPersonId); });

                // An existing entry for the previous person is handed to this person rather than
                // duplicated; otherwise the person gets a new empty age entry.
                if ((ageAtEvent != null) && (ageAtEvent.PersonId == previousPersonId))
                {
                    ageAtEvent.PersonId = person.Id;
                }
                else
                {
                    fact.Ages.Add
                    (
                        new AgeAtEvent()
                        {
                            PersonId = person.Id
                        }
                    );
                }
            }

            // The age updates above have already run by this point, so they apply even when the
            // spouse link exists and the method returns here.
            if (person.GetSpouseTo(spouse) != null)
            {
                return;
            }

            // The relationship is added to the person before it is filled, so every later addition
            // is made on the object already in the list.
            SpouseRelationship relationship = new SpouseRelationship(spouse, modifier);
            person.Relationships.Add(relationship);

            CollectionExtensions.Add(relationship.LDSFacts, family.GetEvents());
            CollectionExtensions.Add(relationship.Facts, family.Facts);
            CollectionExtensions.Add(relationship.Notes.Notes, family.Notes.Notes);
            relationship.Privacy.IsPrivate = family.Privacy.IsPrivate;
            relationship.Privacy.IsReadOnly = family.Privacy.IsReadOnly;
            CollectionExtensions.Add(relationship.Multimedia, family.Multimedia);
            relationship.NumberOfChildren = family.NumberOfChildren;
            CollectionExtensions.Add(relationship.LinkNotes.Notes, linkNotes.Notes);

            // The loop reads a snapshot taken with ToList because new entries are added to objectPointers
            // inside it; enumerating objectPointers directly while adding would throw.
            foreach (KeyValuePair<string, string> objectTagEntry in objectPointers.ToList())
            {
                // Keys have the form "ownerId|tag", and only the part before the first '|' is
                // compared with the family id. For example, key "F5|a" with value "b" and
                // relationship id "R9" adds key "R9|b" with value "b", so the relationship becomes
                // an owner of the same tag for LinkMultimedia.
                if (objectTagEntry.Key.Split(new char[] { '|' })[0] == family.Id)
                {
                    string relationshipTagKey = relationship.Id + "|" + objectTagEntry.Value;
                    // The check stops a second matching entry with the same value from adding the
                    // same key twice.
                    if (!objectPointers.ContainsKey(relationshipTagKey))
                    {
                        objectPointers.Add(relationshipTagKey, objectTagEntry.Value);
                    }
                }
            }

            relationship.Authors.AddRange(family.Authors);

            // Citations are copied only when the family has any.
            if (family.Citations.HasItems)
            {
                CollectionExtensions.Add(relationship.Citations.Citations, family.Citations.Citations);
            }

            relationship.LastSaved = family.LastSaved;
        }

        /// <summary>
        /// Links a parent and child both ways: the parent gets a child relationship and the child
        /// gets a parent relationship. Both take their save time from source, and only the child's
        /// side carries the status and link notes. The status is cast between the two enum types by
        /// underlying value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddParentChildRelationship(Person parent, Person child, ParentChildModifier modifier, ObjectBase source, ParentChildStatus status, NoteCollection notes)
        {
            // A person is never linked as their own parent or child; nothing is added in that
            // case.
            if (parent == child)
            {
                return;
            }

            parent.Relationships.Add
            (
                new ChildRelationship(child, modifier)
                {
                    LastSaved = source.LastSaved
                }
            );

            ParentRelationship parentRelationship = new ParentRelationship(parent, modifier)
            {
                LastSaved = source.LastSaved,
                Status = (FamilyChildStatus)status
            };
            CollectionExtensions.Add(parentRelationship.LinkNotes.Notes, notes.Notes);
            child.Relationships.Add(parentRelationship);
        }

        /// <summary>
        /// Gathers every object that can hold multimedia, then works in two passes. The first pass
        /// tags each packaged file with the ids of all objects whose pointer value matches the file
        /// owner's tag. The second pass adds the file id to every gathered object whose id is among
        /// the file's tags. The second pass compares every file with every object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LinkMultimedia(DataCollection data)
        {
            List<ObjectWithMultimediaItemBase> objectsWithMultimedia = new List<ObjectWithMultimediaItemBase>();

            // Flattens each person's names into their citations; the person in the anonymous pair
            // is not used by the final selector.
            IEnumerable<Citation> nameCitations = data.PeopleCollection
                .SelectMany(person => person.Names.Names, (person, name) => new { Person = person, Name = name })
                .SelectMany(item => item.Name.Citations.Citations, (item, citation) => citation);

            IEnumerable<Citation> factCitations = data.PeopleCollection
                .SelectMany(person => person.Facts, (person, fact) => new { Person = person, Fact = fact })
                .SelectMany(item => item.Fact.Citations.Citations, (item, citation) => citation);

            IEnumerable<Citation> personCitations = data.PeopleCollection
                .SelectMany(person => person.Citations.Citations, (person, citation) => citation);

            IEnumerable<Citation> relationshipCitations = data.PeopleCollection
                .SelectMany(person => person.Relationships.OfType<SpouseRelationship>(), (person, relationship) => new { Person = person, Relationship = relationship })
                .SelectMany(item => item.Relationship.Citations.Citations, (item, citation) => citation);

            IEnumerable<Fact> facts = data.PeopleCollection
                .SelectMany(person => person.Facts, (person, fact) => fact);

            IEnumerable<Person> people = data.PeopleCollection.Select(person => person);

            IEnumerable<Source> sources = data.SourceCollection.Select(source => source);

            IEnumerable<Author> authors = data.AuthorCollection.Select(author => author);

            IEnumerable<SpouseRelationship> spouseRelationships = data.PeopleCollection
                .SelectMany(person => person.Relationships.OfType<SpouseRelationship>(), (person, relationship) => relationship);

            // The deferred queries above are enumerated here, as each AddRange runs.
            objectsWithMultimedia.AddRange(people);
            objectsWithMultimedia.AddRange(sources);
            objectsWithMultimedia.AddRange(authors);
            objectsWithMultimedia.AddRange(spouseRelationships);
            objectsWithMultimedia.AddRange(nameCitations);
            objectsWithMultimedia.AddRange(factCitations);
            objectsWithMultimedia.AddRange(relationshipCitations);
            objectsWithMultimedia.AddRange(personCitations);
            objectsWithMultimedia.AddRange(facts);

            foreach (PackagedFile packagedFile in data.PackagedFileCollection)
            {
                // Files with no recorded owner get no tags from this pass and are attached only if
                // earlier code already tagged them.
                if (fileOwners.ContainsKey(packagedFile.Id))
                {
                    string objectTag = fileOwners[packagedFile.Id];

                    foreach (KeyValuePair<string, string> objectTagDictionaryEntry in objectPointers)
                    {
                        if (objectTagDictionaryEntry.Value == objectTag)
                        {
                            // Only the owner id before the first '|' is stored as a tag, so it can
                            // match an object's Id in the second pass.
                            packagedFile.Properties.Tags.Add(objectTagDictionaryEntry.Key.Split(new char[] { '|' })[0]);
                        }
                    }
                }
            }

            foreach (PackagedFile packagedFile in data.PackagedFileCollection)
            {
                foreach (ObjectWithMultimediaItemBase objectWithMultimedia in objectsWithMultimedia)
                {
                    if (packagedFile.Properties.Tags.Contains(objectWithMultimedia.Id))
                    {
                        objectWithMultimedia.Multimedia.Add(packagedFile.Id);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ProcessNotesAndPeople(DataCollection data)
        {
            // Each Parallel.ForEach blocks until all of its batches finish, so every note is
            // processed before any person.
            Parallel.ForEach(LinqExtensions.Batch(data.AllNotes, ParallelOptionsHelper.GetProcessorCount()), ParallelOptionsHelper.Options, ProcessNotes);
            Parallel.ForEach(LinqExtensions.Batch(data.PeopleCollection, ParallelOptionsHelper.GetProcessorCount()), ParallelOptionsHelper.Options, ProcessPeople);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ResetVariables()
        {
            // Clears all shared static import state so a later import does not see records,
            // pointers or positions left from an earlier one.
            personIds.Clear();
            sourceIds.Clear();
            noteRecords.Clear();
            objectRecords.Clear();
            repositoryIds.Clear();
            objectPointers.Clear();
            fileOwners.Clear();
            authorIds.Clear();
            childLinks.Clear();
            spouseLinks.Clear();
            factChildLinks.Clear();
            familyRecords.Clear();
            headerAuthorId = string.Empty;
            lineNumber = 0L;
            bytesRead = 0L;
            lastLineBytes = 0L;
            // readNextLine starts true so the first MoveToNextLine call reads a line.
            readNextLine = true;
            fileFolder = string.Empty;
            importPath = string.Empty;
            fileEncoding = null;
            logPath = string.Empty;
            logOpened = false;

            // The log writer and readers are disposed before the file stream they may sit on; the
            // fields keep their references after disposal.
            if (logWriter != null)
            {
                ((IDisposable)logWriter).Dispose();
            }

            if (textReader != null)
            {
                ((IDisposable)textReader).Dispose();
            }

            if (streamReader != null)
            {
                ((IDisposable)streamReader).Dispose();
            }

            if (fileStream != null)
            {
                ((IDisposable)fileStream).Dispose();
            }
        }

        /// <summary>
        /// When readNextLine is false the current line is kept and the flag is re-armed, so exactly
        /// one call is skipped. Otherwise lines are read and parsed until one is non-empty and has
        /// a tag; each read line, kept or skipped, raises lineNumber, updates the byte counters and
        /// flushes the queues. Skipped lines are logged with an empty message. At end of input the
        /// last line read stays current even if it is blank.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void MoveToNextLine()
        {
            if (!readNextLine)
            {
                readNextLine = true;
                return;
            }

            do
            {
                // The do-while always reads at least one line before HasMoreLines is checked.
                string line = (string)ReadLine(lineReader);
                ((GedcomLine)currentLine).Parse(line);
                lineNumber++;
                // lastLineBytes is the number of bytes taken since the last line, measured on the base
                // stream; the value may cover a whole buffered block rather than one line. For
                // example, positions 4096 then 4096 give 0.
                lastLineBytes = ((StreamReader)positionReader).BaseStream.Position - bytesRead;
                bytesRead += lastLineBytes;
                // Queued work is flushed after every read, including lines that are then skipped.
                ParallelProcessAndClearQueues();

                if (!string.IsNullOrEmpty(line) && !string.IsNullOrEmpty(((GedcomLine)currentLine).Tag))
                {
                    return;
                }

                WriteLog
                (
                    string.Empty,
                    null
                );
            }
            while (HasMoreLines());
        }

        /// <summary>
        /// Returns whether the current line's level is at or below the given level. A null argument
        /// makes the lifted comparison false, so the result is false. For example, a current level
        /// of 2 gives true for level 2, which clears readNextLine, and false for level 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool LevelAtMost(int? level)
        {
            if (((GedcomLine)currentLine).Level <= level)
            {
                if (((GedcomLine)currentLine).Level == 0)
                {
                    // Reaching a level 0 line sets levelZeroReached; any other accepted level clears readNextLine so
                    // MoveToNextLine will not advance past it.
                    levelZeroReached = true;
                }
                if (((GedcomLine)currentLine).Level != 0)
                {
                    readNextLine = false;
                }
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool HasMoreLines()
        {
            // Peek returns -1 at end of input, so any non-negative value means another character
            // is waiting.
            return ((TextReader)lineReader).Peek() >= 0;
        }
    }
}

/*
 * Reads note and multimedia records from a stream of GedcomLine entries held in shared static
 * state (currentLine, lineNumber, levelZeroReached), then stores them in noteRecords and
 * objectRecords or passes them to HandleMediaObject. Each method starts on a record's opening line
 * and moves forward with MoveToNextLine. It stops at the first line whose level is at or above the
 * opening level, and leaves currentLine on that line for the caller. Child lines are routed by
 * comparing their tag with strings from GetText. Lines that are not recognised go to WriteLog.
 */
using System.Security.Cryptography;
using Telvozo.MyFamilyTree;
using LiteDB;
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// This class is used to import .FTW text files. 
    /// </summary>
    partial class FTWTextImport
    {
        /// <summary>
        /// Builds one Note from the opening line and its level-1 child lines, and files it under
        /// the opening line's XRefId.
        /// </summary>
        private static void ProcessNoteRecord(object data)
        {
            Note note = new Note();

            var lineLevel = ((GedcomLine)currentLine).Level;

            string noteId = string.Empty;

            // Starts at the opening level so that the first pass can test the opening line itself
            // before any move.
            int? currentLevel = lineLevel;

            while (HasMoreLines() && !levelZeroReached)
            {
                // This can match only on the opening line: later lines reach this test only if
                // they are deeper than the opening level, so none of them can be level 0. If the
                // opening line is not at level 0, noteId stays empty.
                if (((GedcomLine)currentLine).Tag == GetText(48728) && currentLevel == 0)
                {
                    noteId = ((GedcomLine)currentLine).XRefId;
                    note.Text += ((GedcomLine)currentLine).Data;
                }

                MoveToNextLine();
                currentLevel = ((GedcomLine)currentLine).Level;
                // A line at the opening level or higher belongs to the next record, so the loop
                // ends with currentLine still on that line.
                if (currentLevel <= lineLevel)
                {
                    break;
                }

                int? childLevel = ((GedcomLine)currentLine).Level;
                // Only level-1 children are read. Any deeper line that reaches this point is
                // logged and skipped.
                if (childLevel != 1)
                {
                    WriteLog("", null);
                    continue;
                }

                string tag = ((GedcomLine)currentLine).Tag;
                if (tag == GetText(47178))
                {
                    note.Citations.Citations.Add(ReadSourceCitation(data));
                }
                else if (tag == GetText(50140) || tag == GetText(50162))
                {
                    AddUserReferenceNumber(note, ((GedcomLine)currentLine).Data);
                }
                else if (tag == GetText(50074) || tag == GetText(50104))
                {
                    note.RecordIdentifier = ((GedcomLine)currentLine).Data;
                }
                else if (tag == GetText(51194) || tag == GetText(51216))
                {
                    // These two tags append their data after a separator from GetText, while the
                    // tag on the next branch appends its data directly.
                    note.Text += GetText(51274) + ((GedcomLine)currentLine).Data;
                }
                else if (tag == GetText(51244))
                {
                    note.Text += ((GedcomLine)currentLine).Data;
                }
                else if (tag == GetText(50020))
                {
                    ReadEventDate(note);
                }
            }

            // The first note stored under an id is kept, and a later note with the same id is
            // dropped. This includes the empty id.
            if (!noteRecords.ContainsKey(noteId))
            {
                noteRecords.Add(noteId, note);
            }
        }

        /// <summary>
        /// Builds one GedcomObje per file line under a shared id, then either stores it or hands
        /// each one to HandleMediaObject.
        /// </summary>
        private static void ProcessMultimediaRecord(object data)
        {
            GedcomObje multimediaRecord = new GedcomObje();
            multimediaRecord.Id = ((GedcomLine)currentLine).XRefId;
            multimediaRecord.SetImportId(lineNumber);

            int? lineLevel = ((GedcomLine)currentLine).Level;
            List<GedcomObje> records = new List<GedcomObje>();
            // Set by the tag on the next branch. When it is set, only the final record is stored
            // in objectRecords and HandleMediaObject is not called.
            bool hasEmbeddedData = false;
            int fileCount = 0;

            while (HasMoreLines() && !levelZeroReached)
            {
                MoveToNextLine();
                int? currentLevel = ((GedcomLine)currentLine).Level;
                if (currentLevel <= lineLevel)
                {
                    break;
                }

                string tag = ((GedcomLine)currentLine).Tag;
                // Level-1 tags fill the current record directly. Level-2 and level-3 tags only set
                // the source type, title or media type of whichever record is current.
                if (currentLevel == 1)
                {
                    if (tag == GetText(48740))
                    {
                        multimediaRecord.SetLinkedObject(((GedcomLine)currentLine).Data);
                    }
                    else if (tag == GetText(49778))
                    {
                        multimediaRecord.Title = ReadText();
                    }
                    else if (tag == GetText(51282))
                    {
                        multimediaRecord.Path = ReadText();
                        hasEmbeddedData = true;
                    }
                    else if (tag == GetText(48348) || tag == GetText(48932))
                    {
                        multimediaRecord.SourceType = ((GedcomLine)currentLine).Data;
                    }
                    else if (tag == GetText(48728))
                    {
                        ParseGedcomNotes(data, multimediaRecord);
                    }
                    else if (tag == GetText(50140) || tag == GetText(50162))
                    {
                        AddUserReferenceNumber(multimediaRecord, ((GedcomLine)currentLine).Data);
                    }
                    else if (tag == GetText(48886))
                    {
                        // The first file line fills the record created at the start; a second or
                        // later one saves the current record and starts a fresh one with the same
                        // id. For example, three file lines give three records.
                        fileCount++;
                        if (fileCount > 1)
                        {
                            records.Add(multimediaRecord);
                            multimediaRecord = new GedcomObje { Id = multimediaRecord.Id };
                        }
                        multimediaRecord.Path = ReadText();
                    }
                    else if (tag == GetText(47178))
                    {
                        multimediaRecord.Citations.AddCitation(ReadSourceCitation(data));
                    }
                    else if (tag == GetText(50074) || tag == GetText(50104))
                    {
                        multimediaRecord.RecordIdentifier = ((GedcomLine)currentLine).Data;
                    }
                    else if (tag == GetText(50020))
                    {
                        ReadEventDate(multimediaRecord);
                    }
                    else
                    {
                        WriteLog("", null);
                    }
                }
                else if (currentLevel == 2)
                {
                    if (tag == GetText(48932) || tag == GetText(48348))
                    {
                        multimediaRecord.SourceType = ((GedcomLine)currentLine).Data;
                    }
                    else if (tag == GetText(49778))
                    {
                        multimediaRecord.Title = ReadText();
                    }
                    else if (tag == GetText(51294))
                    {
                        // ReadSelection falls back to SourceMediaType.Blank as its default value.
                        multimediaRecord.MediaType = ReadSelection(((GedcomLine)currentLine).Data, SourceMediaType.Blank);
                    }
                    else
                    {
                        WriteLog("", null);
                    }
                }
                else if (currentLevel == 3)
                {
                    if (tag == GetText(51308))
                    {
                        multimediaRecord.MediaType = ReadSelection(((GedcomLine)currentLine).Data, SourceMediaType.Blank);
                    }
                    else
                    {
                        WriteLog("", null);
                    }
                }
                else
                {
                    WriteLog("", null);
                }
            }

            // Earlier records are flushed only when a later file line arrives, so the last one is
            // added here. With no file line at all, records holds only the starting record.
            records.Add(multimediaRecord);

            if (hasEmbeddedData)
            {
                // The record goes in under the id taken from the opening line, since every new
                // record keeps that id.
                objectRecords.Add(multimediaRecord.Id, multimediaRecord);
                return;
            }

            // Each record receives the id, custom ids, title, identifier, save time, file name,
            // rating and notes of the final record. For example, with three file lines, the first
            // two take these values from the third, and the third copies them onto itself.
            foreach (GedcomObje record in records)
            {
                record.Id = multimediaRecord.Id;
                // Appends the final record's custom ids to each record's own list rather than
                // replacing it.
                CollectionExtensions.Add(record.CustomIds, multimediaRecord.CustomIds);
                record.Title = multimediaRecord.Title;
                record.RecordIdentifier = multimediaRecord.RecordIdentifier;
                record.LastSaved = multimediaRecord.LastSaved;
                record.FileName = multimediaRecord.FileName;
                record.Rating = multimediaRecord.Rating;
                CollectionExtensions.Add(record.Notes.Notes, multimediaRecord.Notes.Notes);
                // Each record is handed over separately, with null as the second argument.
                HandleMediaObject(data, null, record);
            }
        }
    }
}

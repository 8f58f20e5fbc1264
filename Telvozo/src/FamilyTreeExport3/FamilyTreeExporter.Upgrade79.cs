/*
 * Upgrades a family file saved before version 7.9 so that person stories are kept in the LiteDB
 * file storage. For versions 7.0 to 7.7 it only sets the database key, with the key text and mode
 * chosen by version. For any other version below 7.9 it uploads each person's old story, taken
 * either from imported GEDCOM text or from a loose story file, into the database. It then reopens
 * the database, deletes stored files that no story refers to, recomputes story and annotations
 * hashes, and shrinks the database. Finally it blanks the tag type of every fact except those
 * carrying two particular tags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Telvozo.MyFamilyTree;
using Database;
using ErrorReporting;
using LiteDB;
using Localization3;

namespace FamilyTreeExport3 {

    internal abstract partial class FamilyTreeExporter {

        /// <summary>
        /// Does nothing when fileVersion is 7.9 or higher. Versions are matched with exact double
        /// equality, so 7.8, anything below 7.0, and any value between the listed ones all take the
        /// upload branch.
        /// </summary>
        private static void MigrateStories(
            object data,
            object factSource,
            double fileVersion,
            object storiesFolder,
            object databaseFile
        ) {

            if (fileVersion >= 7.9)
                return;

            if (fileVersion == 7.0) {
                DatabaseOpener.SetDatabaseKey((string)LoadFileContent(databaseFile), (string)GetLocalizedText(273850), 1);
            } else if (fileVersion == 7.1 || fileVersion == 7.2 || fileVersion == 7.3
                || fileVersion == 7.4 || fileVersion == 7.5 || fileVersion == 7.6) {
                DatabaseOpener.SetDatabaseKey((string)LoadFileContent(databaseFile), (string)GetLocalizedText(273850), 2);
            } else if (fileVersion == 7.7) {
                DatabaseOpener.SetDatabaseKey((string)LoadFileContent(databaseFile), (string)GetLocalizedText(35278), 2);
            } else {
                // Move stories kept as loose files into the database's file storage
                using (LiteDatabase database = DatabaseOpener.OpenLiteDatabase((string)LoadFileContent(databaseFile), StringTable.GetString(35278), 2)) {
                    // One bulk upload covers all the per-person uploads and is ended after the
                    // loop.
                    BeginStorageBulkUpload(database.FileStorage);
                    foreach (Person person in ((DataCollection)data).PeopleCollection) {
                        string obsoletePath = person.Story?.ObsoleteRelativePath;
                        string storyPath = string.IsNullOrWhiteSpace(obsoletePath)
                            ? null
                            : (string)CombinePaths(storiesFolder, person.Story?.ObsoleteRelativePath);

                        string annotationsPath = null;
                        // The annotations path is the story path with its last three characters
                        // replaced by a localized suffix. For example, "Stories/p1.abc" keeps
                        // "Stories/p1." and appends that suffix.
                        if (!IsBlankString(obsoletePath) && storyPath != null)
                            annotationsPath = (string)ConcatStrings(storyPath.Substring(0, storyPath.Length - 3), StringTable.GetString(273980));

                        // Both obsolete values are captured before the next step replaces the
                        // story, which discards them.
                        string gedcomImportStoryText = person.Story?.ObsoleteGedcomImportStoryText;
                        person.Story = new Story();

                        // Imported GEDCOM text takes priority. It is wrapped in a note and
                        // uploaded from memory, and this person's loose story file is never
                        // examined, even if the upload throws.
                        if (!string.IsNullOrEmpty(gedcomImportStoryText)) {
                            SetStoryFileId(person.Story, GetResourceProvider());
                            UTF8Encoding utf8 = new UTF8Encoding(false);
                            try {
                                using (MemoryStream storyStream = new MemoryStream())
                                using (StreamWriter storyWriter = new StreamWriter(storyStream, utf8)) {
                                    FlatNote note = new FlatNote();
                                    SetNoteText(note, gedcomImportStoryText);
                                    note.Format = StringTable.GetString(14472);
                                    string noteText = (string)JoinPaths(note, StringTable.GetString(14098));
                                    WriteTextToWriter(storyWriter, noteText);
                                    FlushWriter(storyWriter);
                                    // Rewinds after writing so the upload reads the content from
                                    // the start.
                                    storyStream.Position = 0L;
                                    ((LiteStorage)GetFileStorage(database)).Upload((string)GetStoryFileId(person.Story), person.Story.FileId, storyStream);
                                    // Rewinds again because the upload reads to the end, and the
                                    // hash must cover the whole content.
                                    storyStream.Position = 0L;
                                    SetStoryHash(person.Story, ComputeStoryHash(storyStream));
                                }
                            } catch (Exception except_) {
                                // A failed upload is logged, and the person keeps the new story
                                // with a file id but no hash from this step.
                                ReportingService.SubmitLog(except_, true, null, null, null, null);
                            }
                            continue;
                        }

                        // Without a story file, the person keeps an empty story with no file id,
                        // so the cleanup pass below skips that person.
                        if (!FileExists(storyPath))
                            continue;

                        SetStoryFileId(person.Story, GetResourceProvider());
                        if (storyPath != null) {
                            // Rewrite the story file as UTF-8 without byte order mark
                            UTF8Encoding utf8 = new UTF8Encoding(false);
                            // The whole text is read before the writer opens, because opening it
                            // with append set to false truncates the file.
                            string storyText = (string)ReadAllTextFromFile(storyPath);
                            using (StreamWriter fileWriter = new StreamWriter(storyPath, false, utf8)) {
                                WriteTextToWriter(fileWriter, storyText);
                            }
                        }

                        if (FileExists(storyPath)) {
                            UploadStorageFile(GetFileStorage(database), GetStoryFileId(person.Story), storyPath);
                            ReleaseResource(storyPath);
                        }

                        // Annotations are reached only when a story file existed. A missing
                        // annotations file is simply skipped.
                        if (FileExists(annotationsPath)) {
                            UploadStorageFile(GetFileStorage(database), person.Story.AnnotationsFileId, annotationsPath);
                            ReleaseResource(annotationsPath);
                        }
                    }
                    EndBulkUpload3(database.FileStorage);
                }
            }

            // This pass runs for every version below 7.9, including those that only had their key
            // set above.
            using (LiteDatabase database = DatabaseOpener.OpenLiteDatabase((string)LoadFileContent(databaseFile), (string)GetLocalizedText(35278), 2)) {
                Dictionary<string, Story> storiesByFileId = new Dictionary<string, Story>();
                Dictionary<string, Story> storiesByAnnotationsId = new Dictionary<string, Story>();

                foreach (Person person in ((DataCollection)data).PeopleCollection) {
                    if (IsBlankString(GetStoryFileId(person.Story)))
                        continue;
                    // Add throws ArgumentException if two people share a file id or an annotations
                    // id.
                    storiesByFileId.Add((string)GetStoryFileId(person.Story), person.Story);
                    storiesByAnnotationsId.Add((string)GetStoryAnnotationsFileId(person.Story), person.Story);
                }

                // Remove stored files that no story refers to
                foreach (string fileId in database.FileStorage.GetIds((string)null)) {
                    if (storiesByFileId.ContainsKey(fileId) || storiesByAnnotationsId.ContainsKey(fileId))
                        continue;
                    object storage = GetFileStorage(database);
                    if (storage != null)
                        DeleteStorageFile(storage, fileId);
                }

                foreach (LiteFileInfo fileInfo in ((LiteStorage)GetFileStorage(database)).FindAll()) {
                    Story story;
                    // An id found in both maps is hashed as a story, not as annotations. Files
                    // matching neither map get no hash.
                    if (storiesByFileId.TryGetValue(fileInfo.Id, out story)) {
                        using (LiteFileStream stream = (LiteFileStream)OpenFileForRead(fileInfo)) {
                            SetStoryHash(story, stream != null ? ComputeStoryHash(stream) : null);
                        }
                    } else if (storiesByAnnotationsId.TryGetValue(fileInfo.Id, out story)) {
                        using (LiteFileStream stream = fileInfo.OpenRead()) {
                            SetStoryAnnotationsHash(story, stream != null ? ComputeStoryHash(stream) : null);
                        }
                    }
                }

                // Runs last, once the deletions and hash reads are done.
                ShrinkDatabase(database);
            }

            // Runs after the database is closed and touches only the fact source. Facts whose tag
            // matches neither localized tag get an empty tag type.
            foreach (Fact fact in ((FactSource)factSource).GetFacts()) {
                string tag = (string)GetFactTag(fact);
                if (AreStringsEqual(tag, StringTable.GetString(38572)) || AreStringsEqual(tag, StringTable.GetString(38584)))
                    continue;
                SetFactTagType(fact, string.Empty);
            }
        }

    }

}

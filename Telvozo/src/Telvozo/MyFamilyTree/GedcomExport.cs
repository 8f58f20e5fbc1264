/*
 * Writes the loaded family data to a GEDCOM text file, optionally copying media into a folder
 * beside it. Export copies the user's export settings into fields, opens a UTF-8 writer on the
 * target path, and runs every Initialise pass before any output. Those passes call GetId on the id
 * maps and fill the note and media buffers, and the header later reads the map counts and the
 * author id from them. Output then follows a fixed order: header, submission, authors, people,
 * repositories, families, sources, media, notes, tasks and trailer. On any exception the partial
 * file is deleted, the error is logged and Export returns false.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Telvozo.MyFamilyTree
{
    internal partial class GedcomExport : IDisposable
    {
        /// <summary>
        /// Assigned only in Export's using statement, so it refers to an open stream only while
        /// that block runs.
        /// </summary>
        private TextWriter GedcomWriter;

        /// <summary>
        /// Each pass calls GetId on these maps and discards the result, so the maps must be filled
        /// before the header reads their Count values.
        /// </summary>
        private readonly GedcomIdMap IndividualMap;
        private readonly FamMap FamilyMap;
        private readonly GedcomIdMap SourceMap;
        private readonly GedcomIdMap RepositoryMap;
        /// <summary>
        /// Keyed by note text rather than a record id, so two notes with identical text get the
        /// same id.
        /// </summary>
        private readonly GedcomIdMap NoteMap;
        private readonly GedcomIdMap AuthorMap;
        private readonly GedcomIdMap ObjeMap;
        private readonly GedcomIdMap TaskMap;
        /// <summary>
        /// Filled by ProcessNote with the first text seen for each note id, so every id appears
        /// once.
        /// </summary>
        private readonly Dictionary<string /* note id */, string /* note value */> UniqueNoteBuffer;
        /// <summary>
        /// Despite the key label, entries are keyed by GetUniqueKey in ProcessMultimedia, and only
        /// the first record for each key is kept.
        /// </summary>
        private readonly Dictionary<string /* file reference  */, GedcomObje /* object */> UniqueObjeBuffer;

        private DataCollection _Data;
        private String _MultimediaDirectory;
        private String _CrestRLEFilename;
        private readonly List<String> _ArcPaxCodes;
        private static readonly Object LockObject = new Object();
        private Object _ExportState;
        private static readonly CultureInfo fileDateCulture;
        private readonly StringCollectionComparer collectionComparer;
        private readonly Dictionary<string, string> mediaFormatsByImageType;

        // user preferences
        private string filepath;
        private bool GedcomExport_UseDepreciatedFeatures;
        private bool GedcomExport_UseAncestralFileFeatures;
        private bool GedcomExport_UseLongLineValues;
        private bool GedcomExport_UseLDSOrdinances;
        private bool GedcomExport_UseXSexValue;
        private bool GedcomExport_UseNSexValue;
        private bool GedcomExport_UseIndiEvenLineValue;
        private bool GedcomExport_Use55EventYFlagBehaviour;
        private bool GedcomExport_UseFileExtensionsForMultimediaFormat;
        private bool GedcomExport_UseLongLineValuesForMultimediaFileReference;
        private bool GedcomExport_UseStructuredOnlyAddresses;
        /// <summary>
        /// True only when the LDS editor setting and the ancestral file setting are both on.
        /// </summary>
        private Boolean IncludeLDSEditorExtensions;

        /// <summary>
        /// Checked by ProcessMultimedia: with the file-extension setting off, only media whose file
        /// reference is a key here gets an id and a buffer entry.
        /// </summary>
        private readonly Dictionary<string, string> copyrightFilesToCopyOver;

        /// <summary>
        /// Returns true when every section was written without an exception, false otherwise.
        /// Settings are read again on each call, so a changed preference applies to the next
        /// export.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool Export(DataCollection data, string gedcomFilePath, bool copyMultimedia, string multimediaFolderName = null)
        {
            GedcomExport_UseDepreciatedFeatures = Properties.Settings.Default.GedcomExport_UseDepreciatedFeatures;
            filepath = gedcomFilePath;
            GedcomExport_UseIndiEvenLineValue = Properties.Settings.Default.GedcomExport_UseIndiEvenLineValue;
            GedcomExport_UseLongLineValues = Properties.Settings.Default.GedcomExport_UseLongLineValues;
            GedcomExport_UseXSexValue = Properties.Settings.Default.GedcomExport_UseXSexValue;
            GedcomExport_UseStructuredOnlyAddresses = Properties.Settings.Default.GedcomExport_UseStructuredOnlyAddresses;
            // The loaded file's name is used in the header's DATA block, which is skipped when
            // this is null or empty.
            _CrestRLEFilename = Data.Instance.FileLoader.FullyQualifiedFileName;
            GedcomExport_UseAncestralFileFeatures = Properties.Settings.Default.GedcomExport_UseAncestralFileFeatures;
            GedcomExport_UseLDSOrdinances = Properties.Settings.Default.GedcomExport_UseLDSOrdinances;
            GedcomExport_UseNSexValue = Properties.Settings.Default.GedcomExport_UseNSexValue;
            GedcomExport_Use55EventYFlagBehaviour = Properties.Settings.Default.GedcomExport_Use55EventYFlagBehaviour;
            GedcomExport_UseFileExtensionsForMultimediaFormat = Properties.Settings.Default.GedcomExport_UseFileExtensionsForMultimediaFormat;
            GedcomExport_UseLongLineValuesForMultimediaFileReference = Properties.Settings.Default.GedcomExport_UseLongLineValuesForMultimediaFileReference;
            _Data = data;
            IncludeLDSEditorExtensions = (Properties.Settings.Default.EnableLDSEditor) ? GedcomExport_UseAncestralFileFeatures : false;
            // Stays empty when copying is off, so the crest path in the header becomes a bare file
            // name and the catch handler receives an empty string.
            _MultimediaDirectory = string.Empty; // default
            try
            {
                if (copyMultimedia)
                {
                    String directory = Path.GetDirectoryName(gedcomFilePath);
                    // A null folder name falls back to the GEDCOM file's name without its
                    // extension: for C:\out\tree.ged the parts combined are C:\out and tree.
                    String crestfilename = multimediaFolderName ?? Path.GetFileNameWithoutExtension(gedcomFilePath);
                    _MultimediaDirectory = IOHelper.Combine(directory, crestfilename, true);
                }
                // Runs before the stream opens the path for writing.
                OneDriveFilesOnDemandHelper.TryRemoveOneDriveFilesOnDemandAttribute(filepath);
                TextWriter textWriter;
                // The false argument overwrites an existing file rather than appending, and the
                // using block disposes the writer even when an exception is thrown, before the
                // catch deletes the file.
                using (this.GedcomWriter = textWriter = new StreamWriter(filepath, false, (System.Text.Encoding)GetUtf8Encoding()))
                {
                    // Initialise all record ID's
                    this.InitialisePersonIds();
                    // Every id pass completes before WriteHeader, which reads the map counts and
                    // the primary author's id.
                    this.InitialiseGroupIds();
                    this.InitialiseMultimediaLinks();
                    this.InitialiseNoteIds();
                    this.InitialiseSourceIds();
                    this.InitialiseRepositoryIds();
                    this.InitialiseAuthorIds();
                    this.InitialiseTaskIds();

                    // Header Information
                    this.WriteHeader();

                    // Data
                    this._WriteSubmission();
                    this._WriteAuthors();
                    this._WritePeople();
                    this._WriteRepositories();
                    this._WriteFamilies();
                    this._WriteSources();
                    this._WriteMultimediaRecords();
                    this._WriteNoteRecords();
                    this._WriteTasks();

                    // Footer
                    this._WriteTrailer();
                    this.GedcomWriter.Flush();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Runs for a failure anywhere in the try, including directory setup before the
                // file is opened, so the path being deleted may not exist yet.
                IOHelper.ForceSetNormal(_MultimediaDirectory);
                IOHelper.DeleteFile(filepath);
                Logger.Log(ex, true);
                return false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitialiseRepositoryIds()
        {
            // Registers each repository in collection order, so ids follow that order if the map
            // numbers them sequentially.
            foreach (Repository Repository in _Data.RepositoryCollection)
            {
                RepositoryMap.GetId(Repository.Id);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitialiseAuthorIds()
        {
            foreach (Author Author in _Data.AuthorCollection)
            {
                AuthorMap.GetId(Author.Id);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitialiseSourceIds()
        {
            foreach (Source Source in _Data.SourceCollection)
            {
                SourceMap.GetId(Source.Id);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitialiseNoteIds()
        {
            // Every stored note is registered by its text; blank ones are dropped inside
            // ProcessNote.
            foreach (Note Note in _Data.AllNotes)
            {
                this.ProcessNote(Note.Text);
            }

            // add extra note ids since they are dynamically assigned when needed
            foreach (Person person in _Data.PeopleCollection)
            {
                // Person stories are rich text, so they are flattened to plain text and registered
                // as notes as well. A story whose text equals a stored note shares that note's id.
                String processedStoryText = RichTextHelper.GetAllText(person.Story);

                // Null and empty stories are skipped here; whitespace-only text reaches
                // ProcessNote, which rejects it.
                if (processedStoryText == null)
                    continue;
                if (processedStoryText.Length == 0)
                    continue;

                this.ProcessNote(processedStoryText);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitialiseMultimediaLinks()
        {
            // Each packaged file is converted to a media record, and some are then filtered out in
            // ProcessMultimedia.
            foreach (PackagedFile packagedFile in _Data.PackagedFileCollection)
            {
                this.ProcessMultimedia(packagedFile);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitialiseTaskIds()
        {
            foreach (Task item in _Data.TaskCollection)
            {
                TaskMap.GetId(item.Id);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitialisePersonIds()
        {
            foreach (Person person in _Data.PeopleCollection)
            {
                IndividualMap.GetId(person.Id);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitialiseGroupIds()
        {
            // Family ids are assigned from the whole data collection in one call rather than by a
            // loop here.
            this.FamilyMap.Process(_Data);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessNote(string noteValue)
        {
            // Blank or whitespace-only text gets no id and no buffer entry.
            if (String.IsNullOrWhiteSpace(noteValue))
                return;

            string tempNoteId = NoteMap.GetId(noteValue);
            // The same text passed twice maps to the same id, so the second call adds nothing.
            if (!UniqueNoteBuffer.ContainsKey(tempNoteId))
            {
                UniqueNoteBuffer.Add(tempNoteId, noteValue);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessMultimedia(PackagedFile packagedFile)
        {
            GedcomObje tempMediaFileRecord = this.ExportMultimedia(packagedFile);
            if (!GedcomExport_UseFileExtensionsForMultimediaFormat && !copyrightFilesToCopyOver.ContainsKey(tempMediaFileRecord.GetFileReference()))
                return;

            // The id comes from the record's identifier, while duplicate detection below uses a
            // different key, GetUniqueKey.
            tempMediaFileRecord.Id = ObjeMap.GetId(tempMediaFileRecord.GetIdentifier());
            // A second record with an already-seen unique key still gets an id assigned but is not
            // added to the buffer.
            if (!UniqueObjeBuffer.ContainsKey(tempMediaFileRecord.GetUniqueKey()))
            {
                UniqueObjeBuffer.Add(tempMediaFileRecord.GetUniqueKey(), tempMediaFileRecord);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteHeader()
        {
            // header
            this.WriteTag(0, "HEAD");

            System.Version version = Assembly.GetExecutingAssembly().GetName().Version;
            String versionText = String.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
            String fileName = Path.GetFileName(filepath);
            DateTime now = DateTime.Now;
            // Uses a 24-hour clock, so 3 pm is written as 15:00:00.
            String timeText = now.ToString("HH:mm:ss", CultureInfo.InvariantCulture).ToUpperInvariant();

            // The number passed after the value is a length limit per call, 255 for most tags and
            // smaller for DATA, COPR, FILE and DEST.
            this.WriteText(1, "SOUR", "MyFamilyTree", 255, false);
            this.WriteText(2, "VERS", versionText, 255, false);
            this.WriteText(2, "NAME", "Telvozo Expert Genealogy Software", 255, false);
            this.WriteText(2, "CORP", "Telvozo", 255, false);
            this.WriteText(3, "ADDR", string.Empty, 255, false);

            if (!String.IsNullOrEmpty(_CrestRLEFilename))
            {
                this.WriteText(2, "DATA", Path.GetFileName(_CrestRLEFilename), 90, false);
                this.WriteTimeout(_Data.FileProperties.CreationDate, 3);
                this.WriteText(3, "COPR", _Data.FamilyProperties.Copyright, 90, false);
            }

            String destination = _Data.FamilyProperties.Destination;
            // An empty or whitespace destination is replaced by the product name.
            this.WriteText(1, "DEST", String.IsNullOrWhiteSpace(destination) ? "Telvozo Expert Genealogy Software" : destination, 20, false);

            this.WriteTimeout(now, 1);
            this.WriteText(2, "TIME", timeText, 255, false);

            // Primary user
            String submitterId = Enumerable.Any(_Data.AuthorCollection) ? this.AuthorMap.GetId(_Data.AuthorCollection.PrimaryAuthor.Id) : "SUBMITTER";
            this.WriteReference(1, "SUBM", submitterId);

            if (GedcomExport_UseDepreciatedFeatures)
            {
                this.WriteReference(1, "COPR", "Copyright " + "me" + ".");
            }

            this.WriteText(1, "FILE", fileName, 90, false); // tag FILE
            this.WriteText(1, "COPR", _Data.FamilyProperties.Copyright, 90, false); // tag COPR
            this.WriteTag(1, "GEDC");
            this.WriteText(2, "VERS", "7.0.10", 255, false);
            this.WriteText(2, "FORM", "LINEAGE-LINKED", 255, false);
            this.WriteText(1, "CHAR", "UTF-8", 255, false); // tag CHAR
            // The stored language is written only if it appears in _ArcPaxCodes; any other value,
            // including null, becomes ENGLAND.
            this.WriteText(1, "LANG", (_ArcPaxCodes.Contains(_Data.FamilyProperties.LanguageOfText) ? _Data.FamilyProperties.LanguageOfText : "ENGLAND"), 255, false); // tag LANG
            this.WriteText(1, "NOTE", _Data.FamilyProperties.Description, 255, false); // tag NOTE

            // Title
            this.WriteText(1, "TITL", _Data.FamilyProperties.Title, 255, false); // tag TITL

            // Image
            if (_Data.FamilyProperties.HasFamilyCrest)
            {
                Photo familyCrest = _Data.FamilyProperties.FamilyCrest;

                // A crest with a blank file name is skipped, so no copy is made and no PLAC line
                // is written.
                if (!String.IsNullOrWhiteSpace(familyCrest.FileName))
                {
                    // The crest is copied into the media folder and its path there is written.
                    // When multimedia copying is off, the folder is empty, so the path is just the
                    // crest's file name and the crest is copied beside the GEDCOM file.
                    string tempRelativeFilePath = Path.Combine(_MultimediaDirectory, Path.GetFileName(familyCrest.FileName));
                    // The destination is the GEDCOM file's folder joined with the relative path.
                    // For tree.ged in C:\out with media folder C:\out\tree, the joined path is
                    // C:\out\tree\crest.png.
                    IOHelper.Copy(familyCrest.FullyQualifiedPath, Path.Combine(Path.GetDirectoryName(filepath), tempRelativeFilePath), false);
                    this.WriteText(1, "PLAC", tempRelativeFilePath, 255, false); // tag PLAC
                }
            }

            // Written last in the header, after the Initialise passes have filled every map being
            // counted.
            this.WriteHeaderFileStatistics();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteHeaderFileStatistics()
        {
            this.WriteTag(1, "_MODELVERSION");

            // Defaults to 1 for the SUBMITTER placeholder reference written in the header when
            // there are no authors.
            int tempSubmitterRecordCount = 1;
            int tempIndividualRecordCount = this.IndividualMap.Count;
            if (Enumerable.Any(_Data.AuthorCollection))
                tempSubmitterRecordCount = this.AuthorMap.Count;
            int tempFamilyRecordCount = this.FamilyMap.Count;
            int tempSourceRecordCount = this.SourceMap.Count;
            int tempNoteRecordCount = this.NoteMap.Count;
            int tempObjeRecordCount = this.ObjeMap.Count;
            // Tasks are counted from the task collection itself, unlike the other counts, which
            // come from the id maps.
            int tempGeneralTasksRecordCount = this._Data.TaskCollection.Count;

            this.WriteText(2, "INDIVIDUAL_RECORD_COUNT", tempIndividualRecordCount.ToString(CultureInfo.InvariantCulture), 255, false);
            this.WriteText(2, "FAMILY_RECORD_COUNT", tempFamilyRecordCount.ToString(CultureInfo.InvariantCulture), 255, false);
            // The repository count is read straight from its map, without a local variable.
            this.WriteText(2, "REPOSITORY_RECORD_COUNT", this.RepositoryMap.Count.ToString(CultureInfo.InvariantCulture), 255, false);
            this.WriteText(2, "SOURCE_RECORD_COUNT", tempSourceRecordCount.ToString(CultureInfo.InvariantCulture), 255, false);
            this.WriteText(2, "NOTE_RECORD_COUNT", tempNoteRecordCount.ToString(CultureInfo.InvariantCulture), 255, false);
            // For example, an empty author collection writes 1 here, while two authors write 2.
            this.WriteText(2, "SUBMITTER_RECORD_COUNT", tempSubmitterRecordCount.ToString(CultureInfo.InvariantCulture), 255, false);
            this.WriteText(2, "OBJECT_RECORD_COUNT", tempObjeRecordCount.ToString(CultureInfo.InvariantCulture), 255, false);
            // Every count is formatted with invariant culture, so large numbers carry no
            // locale-specific group separators.
            this.WriteText(2, "TASKS_RECORD_COUNT", tempGeneralTasksRecordCount.ToString(CultureInfo.InvariantCulture), 255, false);
        }
    }
}

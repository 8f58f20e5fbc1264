/*
 * Exports a family-tree data collection to a text file written as level-numbered lines, optionally
 * copying linked media files into a folder beside it. Export sets the shared per-run state (data,
 * paths, multimedia option, folder-export flag). It then opens the writer and runs the Export*
 * passes, which register every person, packaged file, repository, source, author and task under a
 * key. Only after those passes do the Write* methods emit the header, records and trailer. On any
 * exception, partial output is cleaned up, the error is logged and false is returned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using App.OneDriveFiles;
using Caching;
using Telvozo.MyFamilyTree;
using ErrorReporting;
using FileCaching;
using FileIo;
using Localization3;

namespace FamilyTreeExport2 {
    internal partial class GedcomWriter : IDisposable {
        /// <summary>
        /// Key tables filled by the registration passes below, each looked up by the object's id
        /// through LookupKey.
        /// </summary>
        private readonly object personXrefs;
        private readonly object sourceXrefs;
        private readonly object repositoryXrefs;
        private readonly object mediaXrefs;
        private readonly object authorXrefs;
        /// <summary>
        /// Tasks are keyed by their Id property rather than through GetObjectId.
        /// </summary>
        private readonly KeyedStringCache taskXrefs;
        private readonly ExportSettings familyLinks;
        private readonly Dictionary<string, MediaEntry> formatterCache;
        /// <summary>
        /// Points at the open StreamWriter only while Export's using block runs.
        /// </summary>
        private TextWriter outputWriter;
        private DataCollection dataCollection;
        private string inputPath;
        private string tempFolder;
        private string outputPath;
        private string mediaFolder;
        private ExportMultimediaOption multimediaOption;
        /// <summary>
        /// True when the caller passed the special folder-export path instead of a real file path,
        /// so output goes into a cache folder.
        /// </summary>
        private bool isFolderExport;
        private static readonly object fallbackText;
        private static readonly object InvariantFormat;
        /// <summary>
        /// One StringBuilder per thread, so threads running exports at the same time never share a
        /// builder.
        /// </summary>
        private static readonly ThreadLocal<StringBuilder> sharedBuilders;

        #region Public members

        /// <summary>
        /// Returns true on success and false after logging any exception; it never rethrows, so
        /// callers must check the result.
        /// </summary>
        internal bool Export(DataCollection data, string path, ExportMultimediaOption option, string folderName = null) {
            bool result;

            dataCollection = data;
            inputPath = path;
            // Reset before the try block so that the cleanup in the catch never deletes a media
            // folder left over from an earlier call.
            mediaFolder = string.Empty;
            multimediaOption = option;
            isFolderExport = ValuesEqual(path, LookupText(51780));

            if (isFolderExport) {
                // Folder exports write into a cache entry path first and are linked to the target
                // only after the file is complete.
                tempFolder = AppStorage.ResolveCacheEntryPath(string.Empty, true);
                outputPath = Path.Combine(tempFolder, (string)LookupText(51792));
            }
            else {
                outputPath = path;
            }

            try {
                if (multimediaOption == ExportMultimediaOption.CopyFiles) {
                    if (isFolderExport) {
                        // GetUniqueFullPath is asked for a name that does not clash with an
                        // existing folder; a null folderName falls back to a fixed name or to the
                        // output file's stem.
                        mediaFolder = FileHelpers.GetUniqueFullPath(tempFolder, folderName ?? LookupText(51816), false);
                    }
                    else {
                        mediaFolder = FileHelpers.GetUniqueFullPath(Path.GetDirectoryName(path), folderName ?? GetFileStem(path), false);
                    }
                }

                FileAvailabilityChecker.RecordFileUsage(inputPath);

                using (StreamWriter writer = new StreamWriter(outputPath, false, (Encoding)GetUtf8Encoding())) {
                    outputWriter = writer;

                    // The index and all key registrations must come before WriteFileHeader, so
                    // every object already has its key when records that refer to it are written.
                    BuildIndex();
                    ExportPeople();
                    ExportPackagedFiles();
                    ExportRepositories();
                    ExportSources();
                    ExportAuthors();
                    ExportTasks();
                    WriteFileHeader();
                    WriteFamilies();
                    WritePeople();
                    WriteMedia();
                    WriteRepositories();
                    WriteSources();
                    WriteAuthors();
                    WriteTasks();
                    WriteTrailer();
                    CloseWriter(outputWriter);
                }

                if (multimediaOption == ExportMultimediaOption.CopyFiles) {
                    // Runs only after the writer is closed, so the media folder is released only
                    // once the whole file is written.
                    ReleaseResource(mediaFolder);
                }

                if (isFolderExport) {
                    LinkItems(tempFolder, inputPath);
                }

                result = true;
            }
            catch (Exception ex) {
                // Failure cleanup removes copied media and finalizes both the input path and the
                // temp folder, even when one of them was never used in this run.
                FileHelpers.DeleteFilesRecursively(mediaFolder);
                FinalizeItem(inputPath);
                FinalizeItem(tempFolder);
                ReportingService.SubmitLog(ex, true, null, null, null, null);
                result = false;
            }

            return result;
        }
        #endregion
        #region Local inner methods

        private void ExportRepositories() {
            foreach (Repository item in dataCollection.RepositoryCollection) {
                LookupKey(repositoryXrefs, GetObjectId(item));
            }
        }

        private void ExportAuthors() {
            foreach (Author author in (Collection<Author>)GetAuthorCollection(dataCollection)) {
                LookupKey(authorXrefs, GetObjectId(author));
            }
        }

        private void ExportTasks() {
            foreach (Task task in dataCollection.TaskCollection) {
                taskXrefs.GetOrFormat(task.Id);
            }
        }

        private void ExportSources() {
            foreach (Source source in dataCollection.SourceCollection) {
                LookupKey(sourceXrefs, GetObjectId(source));
            }
        }

        /// <summary>
        /// Packaged files are skipped entirely when multimedia is not exported, and translation
        /// files are never registered.
        /// </summary>
        private void ExportPackagedFiles() {
            if (multimediaOption == ExportMultimediaOption.DoNotExport) {
                return;
            }

            foreach (PackagedFile file in dataCollection.PackagedFileCollection) {
                if (!IsTranslationFile(file)) {
                    AddPackagedFile(file);
                }
            }
        }

        /// <summary>
        /// Appends a media record for the packaged file with the given id to entry; nothing is
        /// added when no file matches or its location cannot be resolved.
        /// </summary>
        private void ExportMediaItem(string id, MediaEntry entry) {
            FileIdMatcher matcher = new FileIdMatcher();
            matcher.TargetId = id;

            PackagedFile file = dataCollection.PackagedFileCollection.FirstOrDefault(matcher.MatchesFile);
            if (file == null) {
                return;
            }

            (string typeLabel, string customType) = GetMediaTypeLabel(GetMultimediaType(GetProperties(file)), GetCustomMultimediaType(GetProperties(file)));
            (bool found, string location) = ResolveMediaPath(file);
            if (!found) {
                return;
            }

            MediaRecord record = new MediaRecord();
            ApplyFormat(record, location);
            record.Format = (string)LookupText(51830);
            SetMultimediaType(record, typeLabel);
            ApplyDescription(record, customType);
            entry.GetFormatEntries().Add(record);
        }

        /// <summary>
        /// Returns whether the file can be referenced and the location text to write, copying the
        /// file into the media folder as a side effect when files are being copied.
        /// </summary>
        private (bool, string) ResolveMediaPath(PackagedFile file) {
            string location = GetMediaFormat(file);
            string fileName = file.FileName;
            string baseFolder = string.Concat(Path.GetDirectoryName(outputPath), StringTable.GetString(51882));
            string target = string.Empty;

            // The copy happens only for a resolved file with a non-blank name; the same three
            // conditions gate the two returns below, so target is never empty there.
            if (multimediaOption == ExportMultimediaOption.CopyFiles && file.IsResolved && !string.IsNullOrWhiteSpace(fileName)) {
                target = Path.Combine(mediaFolder, fileName);
                FileHelpers.CopyFileWithDirectories(file.FullyQualifiedPath, target, false);
            }

            if (multimediaOption == ExportMultimediaOption.CopyFiles) {
                if (!isFolderExport && file.IsResolved && !string.IsNullOrWhiteSpace(fileName)) {
                    return (true, string.Concat(StringTable.GetString(51888), target));
                }
                if (isFolderExport && file.IsResolved && !string.IsNullOrWhiteSpace(fileName)) {
                    // For folder exports the path is made relative by stripping the output folder
                    // prefix from the copied file's full path.
                    return (true, target.Replace(baseFolder, string.Empty));
                }
            }

            // An unresolved file is kept only if its stored location starts with one of three
            // accepted prefixes. Its backslashes become forward slashes, e.g. a\b\c.jpg becomes
            // a/b/c.jpg. A resolved file that is not copied ends up returning false.
            if (!file.IsResolved) {
                if (location.StartsWith(StringTable.GetString(51906), StringComparison.OrdinalIgnoreCase)
                    || location.StartsWith(StringTable.GetString(51924), StringComparison.OrdinalIgnoreCase)
                    || location.StartsWith(StringTable.GetString(51944), StringComparison.OrdinalIgnoreCase)) {
                    return (true, location.Replace('\\', '/'));
                }
            }

            return (false, null);
        }

        /// <summary>
        /// Resolved files use their file name, while unresolved ones use their stored resolve
        /// information as the location text.
        /// </summary>
        private static string GetMediaFormat(object file) {
            if (IsFileResolved(file)) {
                return (string)GetFileName(file);
            }

            return (string)GetResolveInfo(file);
        }

        /// <summary>
        /// Custom types get a fixed label plus the user's own type text, Blank gives two empty
        /// strings, and any other type uses its enum name in upper case (a member named Photo would
        /// give PHOTO).
        /// </summary>
        private static (string, string) GetMediaTypeLabel(MultimediaType type, object customType) {
            if (type == MultimediaType.Custom) {
                return (StringTable.GetString(39032), (string)customType);
            }

            if (type == MultimediaType.Blank) {
                return (string.Empty, string.Empty);
            }

            return (type.ToString().ToUpperInvariant(), null);
        }

        private void ExportPeople() {
            foreach (Person person in dataCollection.PeopleCollection) {
                LookupKey(personXrefs, GetObjectId(person));
            }
        }

        private void BuildIndex() {
            familyLinks.BuildIndex(dataCollection);
        }

        private void WriteFileHeader() {
            WriteIndentedLine(0, (string)LookupText(45868));
            WriteIndentedLine(1, (string)LookupText(46256));
            WriteNamedValue(2, (string)LookupText(46882), (string)LookupText(51960), false, null);
            WriteHeader();

            // The version written into the header comes from the executing assembly. Its four
            // parts are formatted with the invariant culture so the text does not depend on the
            // user's locale.
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            string versionText = string.Format(CultureInfo.InvariantCulture, (string)LookupText(51970),
                version.Major, version.Minor, version.Build, version.Revision);

            WriteNamedValue(1, (string)LookupText(45892), StringTable.GetString(13402), false, null);
            WriteNamedValue(2, (string)LookupText(46882), versionText, false, null);
            WriteNamedValue(2, (string)LookupText(46008), StringTable.GetString(52004), false, null);
            WriteNamedValue(2, StringTable.GetString(46894), StringTable.GetString(52036), false, null);
            WriteNamedValue(1, StringTable.GetString(46220), StringTable.GetString(13402), false, null);
            // Uses local time, not UTC, for the export date.
            WriteDateValue(1, DateTime.Now);
            WriteNamedValue(1, (string)LookupText(46244), dataCollection.FamilyProperties.Copyright, false, null);
            WriteNonEmptyText(1, dataCollection.FamilyProperties.Language);
            WriteFormattedText(1, (IFormattedText)GetFamilyComment(dataCollection.FamilyProperties), StringTable.GetString(45926));
            WriteNamedValue(1, (string)LookupText(52078), (string)GetFamilyTitle(dataCollection.FamilyProperties), false, null);
        }
        #endregion
    }
}

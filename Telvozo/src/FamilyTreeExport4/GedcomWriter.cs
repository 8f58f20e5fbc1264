/*
 * Writes a family tree from a DataCollection to a text file as level-numbered entries, and reports
 * through its return value whether the export worked. Export stores the options and settings flags
 * in fields, then opens the output file and runs two phases over the collection. First each
 * id-translation pass fills its key table, and the family index is built. Then the header, every
 * record group and the trailer are written in a fixed order. On failure it cleans up the export
 * folder and output file, logs the exception and returns false.
 */
using Caching;
using Telvozo.MyFamilyTree;
using ErrorReporting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Localization3;

namespace FamilyTreeExport4
{
    internal partial class GedcomWriter : IDisposable
    {
        /// <summary>
        /// Each person's Id is added here by TranslatePersonIds before anything is written.
        /// </summary>
        private readonly object personXrefs;

        private readonly object sourceXrefs;

        private readonly object repositoryXrefs;

        private readonly object mediaXrefs;

        private readonly object authorXrefs;

        private readonly object taskXrefs;

        /// <summary>
        /// BuildFamilyIndex builds this from the whole data collection before any records are
        /// written.
        /// </summary>
        private readonly object familyIndex;

        private readonly Dictionary<string, ExportSection> mediaById;

        /// <summary>
        /// Opened by Export for each call, and disposed by the using block around the write phase.
        /// </summary>
        private StreamWriter logWriter;

        /// <summary>
        /// Set by Export and read by every translation and write method, so these methods only work
        /// once Export has set it.
        /// </summary>
        private DataCollection dataCollection;

        private string outputPath;

        private string exportFolder;

        private Telvozo.MyFamilyTree.ExportMultimediaOption multimediaOption;

        private Telvozo.MyFamilyTree.ExportNotesOption notesOption;

        private readonly List<string> ExcludedNames;

        private static readonly object culture;

        /// <summary>
        /// These flags come from the settings at the start of each Export call, so a change in the
        /// settings takes effect on the next export.
        /// </summary>
        private bool useXSexValue;

        private bool useLongMultimediaLines;

        private bool useFileExtensionsForMultimedia;

        private bool useEvenLineValue;

        private bool useResiLineValue;

        /// <summary>
        /// Export always sets this to true; WriteHeader writes the title entry only while it is
        /// true.
        /// </summary>
        private bool writeTitle;

        private bool cjul;

        private bool cjun;

        /// <summary>
        /// ThreadLocal gives each thread its own StringBuilder, so threads never share a builder.
        /// </summary>
        private static readonly ThreadLocal<StringBuilder> builderCache;

        private static object Instance;

        /// <summary>
        /// Returns true only when every step succeeds; any exception is caught and reported, and
        /// the method returns false instead of throwing it.
        /// </summary>
        internal bool Export(DataCollection data, string path, Telvozo.MyFamilyTree.ExportMultimediaOption multimedia, Telvozo.MyFamilyTree.ExportNotesOption notes, string name = null)
        {
            bool succeeded = default;
            useXSexValue = ShouldUseXSexValue(GetSettings());
            useLongMultimediaLines = ShouldUseLongMultimediaLines(GetSettings());
            useFileExtensionsForMultimedia = ShouldUseFileExtensionsForMultimedia(GetSettings());
            useEvenLineValue = ShouldUseEvenLineValue(GetSettings());
            useResiLineValue = ShouldUseResiLineValue(GetSettings());
            writeTitle = true;
            dataCollection = data;
            outputPath = path;
            // Resetting to empty means the catch block gets an empty folder path unless packaging
            // actually chose one.
            exportFolder = string.Empty;
            multimediaOption = multimedia;
            notesOption = notes;
            try
            {
                if (multimediaOption == Telvozo.MyFamilyTree.ExportMultimediaOption.ExportInPackage)
                {
                    // The folder sits beside the output file and is named after the name argument,
                    // or after the output file's base name when the name is null; the false
                    // argument is passed to GetUniqueFullPath as given.
                    exportFolder = FileIo.FileHelpers.GetUniqueFullPath(Path.GetDirectoryName(path), name ?? GetBaseFileName(path), false);
                }
                App.OneDriveFiles.FileAvailabilityChecker.RecordFileUsage(outputPath);
                // Passing false for append overwrites any existing file at the path rather than
                // adding to it.
                logWriter = new StreamWriter(outputPath, false, Encoding.UTF8);
                using (StreamWriter writer = logWriter)
                {
                    // Every translation pass runs before the first write, so each key table is
                    // complete before any record refers to it.
                    TranslatePersonIds();
                    BuildFamilyIndex();
                    QueueMediaFiles();
                    TranslateSourceIds();
                    TranslateRepositoryIds();
                    TranslateAuthorIds();
                    TranslateTaskIds();
                    // The header must follow the translation passes because it looks up the
                    // primary author's key in authorXrefs, which TranslateAuthorIds fills.
                    WriteHeader();
                    // These calls set the order of record groups in the file; the trailer must
                    // come last.
                    WriteAuthors();
                    WritePeople();
                    WriteFamilies();
                    WriteMediaRecords();
                    WriteSources();
                    WriteRepositories();
                    WriteTasks();
                    WriteTrailer();
                    CloseWriter(logWriter);
                }
                // The export folder is deleted only after the main file has been written without
                // error; a failure anywhere before this skips it and runs the cleanup in the catch
                // block instead.
                if (multimediaOption == Telvozo.MyFamilyTree.ExportMultimediaOption.ExportInPackage)
                {
                    DeleteDirectoryTree(exportFolder);
                }
                succeeded = true;
            }
            catch (Exception ex)
            {
                // Cleanup runs on the folder and output path chosen earlier; exportFolder is still
                // empty if the failure came before packaging set it.
                ReleaseResource(exportFolder);
                DetachResource(outputPath);
                ReportingService.SubmitLog(ex, true, null, null, null, null);
                succeeded = false;
            }
            return succeeded;
        }

        private void TranslateRepositoryIds()
        {
            foreach (Repository repository in dataCollection.RepositoryCollection)
                Translate(repositoryXrefs, GetObjectId(repository));
        }

        private void TranslateAuthorIds()
        {
            // The returned value is discarded, so this loop only fills authorXrefs with each
            // author's id.
            foreach (Author author in dataCollection.AuthorCollection)
                ((KeyedStringCache)authorXrefs).GetOrFormat((string)GetObjectId(author));
        }

        private void TranslateSourceIds()
        {
            foreach (Source source in dataCollection.SourceCollection)
                Translate(sourceXrefs, GetObjectId(source));
        }

        private void QueueMediaFiles()
        {
            // With DoNotExport no media is queued, so the media records have nothing from this
            // pass.
            if (multimediaOption == Telvozo.MyFamilyTree.ExportMultimediaOption.DoNotExport)
                return;
            // Packaged files for which GetIsTranslation is true are skipped and never queued.
            foreach (PackagedFile file in dataCollection.PackagedFileCollection)
                if (!GetIsTranslation(file))
                    AddPackagedFile(file);
        }

        private static string ResolvePackagedFileName(object file)
        {
            // A resolved file gives its file name; an unresolved one falls back to its ResolveInfo
            // text.
            if (IsFileResolved(file))
                return (string)GetFileName(file);
            return ((PackagedFile)file).ResolveInfo;
        }

        private void TranslateTaskIds()
        {
            foreach (Task task in dataCollection.TaskCollection)
                Translate(taskXrefs, GetObjectId(task));
        }

        private void TranslatePersonIds()
        {
            foreach (Person person in dataCollection.PeopleCollection)
                Translate(personXrefs, person.Id);
        }

        private void BuildFamilyIndex()
        {
            BuildIndex(familyIndex, dataCollection);
        }

        private void WriteHeader()
        {
            // The header is the level 0 entry; the level 1 and level 2 entries after it nest
            // beneath it by their level numbers.
            WriteEntry(0, StringTable.cwao(45868));
            WriteEntry(1, (string)GetResource(46256));
            WriteWrappedBlock(2, StringTable.cwao(46882), (string)GetResource(66748), 255, false);
            WriteWrappedBlock(2, (string)GetResource(46658), StringTable.cwao(276008), 255, false);
            WriteWrappedBlock(1, (string)GetResource(46268), (string)GetResource(60132), 255, false);
            WriteWrappedBlock(1, StringTable.cwao(46220), (string)GetResource(13402), 255, false);

            Version version = (Version)GetNameVersion(GetAssemblyName(Assembly.GetExecutingAssembly()));
            // The version text is formatted with the invariant culture from the major, minor,
            // build and revision parts of the executing assembly's version.
            string versionText = (string)FormatText(GetInvariantCulture(), GetResource(51970), new object[] { GetVersionMajor(version), version.Minor, GetVersionBuild(version), GetVersionRevision(version) });
            WriteWrappedBlock(1, (string)GetResource(45892), (string)GetResource(13402), 255, false);
            WriteWrappedBlock(2, (string)GetResource(46882), versionText, 255, false);
            WriteWrappedBlock(2, (string)GetResource(46008), StringTable.cwao(52004), 255, false);
            WriteWrappedBlock(2, (string)GetResource(46894), (string)GetResource(52036), 255, false);

            string authorName;
            // With at least one author, the primary author's key from authorXrefs is used; with
            // none, a resource string is written in its place.
            if (((IEnumerable<Author>)GetAuthorCollection(dataCollection)).Any())
                authorName = (string)((KeyedStringCache)authorXrefs).GetOrFormat((string)GetObjectId(GetPrimaryAuthor(GetAuthorCollection(dataCollection))));
            else
                authorName = (string)GetResource(37230);
            WriteFormatted(1, (string)GetResource(45974), authorName);

            string language;
            // The family's own language is written only when ExcludedNames contains it; any other
            // value is replaced by a fixed table string.
            if (ExcludedNames.Contains(((FamilyProperties)GetFamilyProperties(dataCollection)).Language))
                language = ((FamilyProperties)GetFamilyProperties(dataCollection)).Language;
            else
                language = StringTable.cwao(37586);
            WriteTimestamp(1, GetNow(), true);
            WriteWrappedBlock(1, (string)GetResource(46280), language, 255, false);
            WriteWrappedBlock(1, StringTable.cwao(46670), (string)GetPathFileName(outputPath), 90, false);
            WriteWrappedBlock(1, (string)GetResource(46244), (string)GetCopyright(GetFamilyProperties(dataCollection)), 90, false);

            string noteText = GetNoteText((IFormattedText)GetComment(dataCollection.FamilyProperties));
            WriteWrapped(1, (string)GetResource(45926), noteText, 32767, false);

            // The place-format block and its level 2 child are written only when the place format
            // is not empty.
            if (!IsEmptyText(GetPlaceFormat(GetFamilyProperties(dataCollection))))
            {
                WriteEntry(1, (string)GetResource(46430));
                WriteWrappedBlock(2, StringTable.cwao(46658), (string)GetPlaceFormat(GetFamilyProperties(dataCollection)), 255, false);
            }

            if (!writeTitle)
                return;
            WriteWrappedBlock(1, StringTable.cwao(101956), (string)GetTitle(GetFamilyProperties(dataCollection)), 255, false);
        }
    }
}

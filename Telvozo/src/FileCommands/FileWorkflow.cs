/*
 * Runs the program's file commands: opening and importing family files in many genealogy formats,
 * saving and password-protecting the current family, saving copies, and exporting filtered people
 * as a family file, GEDCOM, multimedia and stories. Loads and saves go through FileLoader events:
 * each starter subscribes a completion handler that detaches itself and then picks the next
 * screen. The shared ExportSettings object records which command waits on a save. When the user
 * answers Yes to the save prompt, OnFileSaved later finishes the open, close, import, new family,
 * protect or exit that started it. Copy saves and GEDCOM exports prepare a pruned family on a
 * BackgroundWorker and pass their inputs through static fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Windows;
using App.OneDriveFiles;
using App.Passwords;
using App.Protection;
using Caching2;
using Telvozo.MyFamilyTree;
using Config;
using ErrorReporting;
using FamilyTree.Persistence;
using FileCaching;
using FileDialogs;
using FileExtensions;
using FileFormatDetection;
using FileIo;
using Focus;
using Genealogy.Shell;
using LiteDB;
using Localization3;
using Navigation;
using PackagedFileHelpers;
using Recents;
using ActionKind = Navigation.ViewNavigator.ActionKind;
using DialogMode = FileDialogs.FileDialogHelper.DialogMode;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;
using ViewName = Navigation.ViewNavigator.ViewName;

namespace FileCommands
{
    /// <summary>
    /// A collection of methods for file command processing.
    /// </summary>
    internal abstract class FileWorkflow
    {
        // Type of the file being imported.
        private static DatabaseFileType importFileType = DatabaseFileType.Unknown;

        // Export in progress indicator.
        private static bool exportInProgress;

        // Copy file name.
        private static string copyFileName;

        // Copy password.
        private static SecureString copyPassword;

        // Background worker.
        private static BackgroundWorker worker = new BackgroundWorker();

        // GEDCOM export file name.
        private static string gedcomFileName;

        // Export GEDCOM version.
        private static GedcomVersion gedcomVersion;

        // GEDCOM export results.
        private static bool gedcomExported;

        // Pending export and file action state.
        private static ExportSettings exportState = new ExportSettings();

        /// <summary>
        /// The file loader used for exports.
        /// </summary>
        private static FileLoader ExportLoader { get; set; }

        /// <summary>
        /// Import a file.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="fileType">The database file type.</param>
        /// <param name="encoding">The input encoding.</param>
        internal static void LoadDatabase(object fileName, DatabaseFileType fileType, Encoding encoding = null)
        {
            // The navigator is marked as loading first, and ResetCurrentSession then closes the
            // open file. An empty name therefore still leaves no family open; the early return
            // below only skips the import itself.
            ViewNavigator.Instance.CurrentAction = ActionKind.Loading;
            ResetCurrentSession();

            // fileName arrives as object and is cast to string, so an argument of another type
            // throws InvalidCastException here. A null or empty name ends the call after the
            // session has already been reset.
            if (string.IsNullOrEmpty((string)fileName))
            {
                return;
            }

            // The type is kept in a static field because OnImportCompleted receives no file type.
            // That handler picks the format name for its failure message from this value and sets
            // it back to Unknown when done.
            importFileType = fileType;

            // Switch to the loading screen.
            ShowScreen(ScreenKind.LoadingScreen);

            // The loader is closed and the family cleared right before Import, so the import
            // always starts from an empty family.
            FamilyTreeContext.Instance.FileLoader.Close();
            FamilyTreeContext.Instance.Family.Reset();
            // The handler is attached before Import starts, so a completion raised during the call
            // is still received. OnImportCompleted detaches itself, so each import adds exactly
            // one subscription.
            FamilyTreeContext.Instance.FileLoader.LoadCompleted += OnImportCompleted;
            FamilyTreeContext.Instance.FileLoader.Import(FamilyTreeContext.Instance.Family, (string)fileName, fileType, encoding);
        }

        /// <summary>
        /// Handle the result of an import.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        private static void OnImportCompleted(object sender, EventArgs e)
        {
            // Detaching first keeps a later load or import from running this handler a second
            // time.
            FamilyTreeContext.Instance.FileLoader.LoadCompleted -= OnImportCompleted;

            // On success the chart shows. On failure the session is closed, the welcome view
            // shown, and the message below is built from the stored import type.
            if (FamilyTreeContext.Instance.FileLoader.IsLoaded())
            {
                ShowScreen(ScreenKind.Chart);
            }
            else
            {
                ShowScreen(ScreenKind.Closed);

                // formatName stays empty for types not listed in the switch, such as Unknown,
                // Familyx or the incomplete and invalid GEDCOM kinds. That leads to the generic
                // unknown-load message instead of one that names a format.
                string formatName = string.Empty;

                // Determine the database type.
                switch (importFileType)
                {
                    // Related formats share one display string. For example, both RootsMagic8 and
                    // RootsMagic8Compressed map to string 169848, and every GEDCOM variant, GedZip
                    // included, maps to 94250.
                    case DatabaseFileType.Zedcom:
                    case DatabaseFileType.FamilyTreeBuilder8:
                        formatName = StringTable.GetString(170044);
                        break;
                    case DatabaseFileType.RootsMagic1to3:
                    case DatabaseFileType.RootsMagic1to3Compressed:
                    case DatabaseFileType.RootsMagic4to7:
                    case DatabaseFileType.RootsMagic4to7Compressed:
                    case DatabaseFileType.RootsMagic8:
                    case DatabaseFileType.RootsMagic8Compressed:
                        formatName = StringTable.GetString(169848);
                        break;
                    case DatabaseFileType.FamilyOrigins4to7:
                    case DatabaseFileType.FamilyOrigins4to7Compressed:
                        formatName = StringTable.GetString(169920);
                        break;
                    case DatabaseFileType.TMG5to9:
                    case DatabaseFileType.TMG5to9Compressed:
                    case DatabaseFileType.TMG1to4:
                    case DatabaseFileType.TMG1to4Compressed:
                        formatName = StringTable.GetString(169872);
                        break;
                    case DatabaseFileType.FTW:
                        formatName = StringTable.GetString(169838);
                        break;
                    case DatabaseFileType.FTWText:
                        formatName = StringTable.GetString(169678);
                        break;
                    case DatabaseFileType.Paf2:
                    case DatabaseFileType.Paf3to4:
                    case DatabaseFileType.Paf3to4Compressed:
                    case DatabaseFileType.Paf5:
                    case DatabaseFileType.Paf5Compressed:
                        formatName = StringTable.GetString(169584);
                        break;
                    case DatabaseFileType.Aq2:
                    case DatabaseFileType.Aq3to11:
                    case DatabaseFileType.Aq3to11Compressed:
                    case DatabaseFileType.Aq12to15:
                    case DatabaseFileType.Aq12to15Compressed:
                    case DatabaseFileType.Aq16:
                    case DatabaseFileType.Aq16Compressed:
                        formatName = StringTable.GetString(169760);
                        break;
                    case DatabaseFileType.Aft9:
                    case DatabaseFileType.Aft9Compressed:
                    case DatabaseFileType.Aft10:
                    case DatabaseFileType.Aft10Compressed:
                        formatName = StringTable.GetString(169794);
                        break;
                    case DatabaseFileType.Legacy:
                        formatName = StringTable.GetString(169698);
                        break;
                    case DatabaseFileType.Fhs:
                        formatName = StringTable.GetString(169714);
                        break;
                    case DatabaseFileType.MftDsr:
                        formatName = StringTable.GetString(169634);
                        break;
                    case DatabaseFileType.FamilyShow1to2:
                        formatName = StringTable.GetString(169988);
                        break;
                    case DatabaseFileType.FamilyShow3:
                        formatName = StringTable.GetString(170014);
                        break;
                    case DatabaseFileType.Gedcom1:
                    case DatabaseFileType.Gedcom2:
                    case DatabaseFileType.Gedcom21to54:
                    case DatabaseFileType.Gedcom55:
                    case DatabaseFileType.Gedcom551:
                    case DatabaseFileType.Gedcom555:
                    case DatabaseFileType.Gedcom56:
                    case DatabaseFileType.Gedcom70:
                    case DatabaseFileType.GedZip:
                    case DatabaseFileType.GedcomMyFamilyTree:
                    case DatabaseFileType.GedcomUnknown:
                        formatName = StringTable.GetString(94250);
                        break;
                    case DatabaseFileType.Gaia:
                        formatName = StringTable.GetString(169952);
                        break;
                }

                // A OneDrive file that is not available has already been reported, so the stored
                // exception is cleared and no second dialog appears.
                if (ReportingService.GetLastException() is OneDriveFileNotAvailableException)
                {
                    ReportingService.SetLastException(null);
                }
                else if (string.IsNullOrWhiteSpace(formatName))
                {
                    ReportingService.ShowErrorDialog(Resources.Dialogs_UnknownLoadError, null);
                }
                else
                {
                    // The format name is placed into the localized failure text using the current
                    // culture.
                    ReportingService.ShowErrorDialog(string.Format(CultureInfo.CurrentCulture, Resources.Dialogs_ImportFailedMessage, formatName), null);
                }
            }

            // This reset runs after every completion, success or failure, so a stale type never
            // labels the next failure.
            importFileType = DatabaseFileType.Unknown;
        }

        /// <summary>
        /// Show the backup dialog.
        /// </summary>
        internal static void ShowBackupDialog()
        {
            // CanCloseView can refuse once while the working flag is set; the backup dialog opens
            // only when it allows.
            if (CanCloseView())
            {
                // The dialog is modal over the main window and is disposed as soon as it closes.
                BackupDialog backupDialog = new BackupDialog();
                backupDialog.Owner = Application.Current.MainWindow;
                backupDialog.ShowDialog();
                backupDialog.Dispose();
            }
        }

        /// <summary>
        /// Save a copy of a file.
        /// </summary>
        internal static void ShowSaveCopyDialog()
        {
            // This uses the same guard as the backup dialog; the encrypted copy dialog below opens
            // without it.
            if (!CanCloseView())
            {
                return;
            }

            // The constructor flag is false here and true in ShowEncryptedCopyDialog. Apart from
            // the guard, that flag is the only difference between the two commands.
            SaveACopyDialog saveACopyDialog = new SaveACopyDialog(false) { Owner = Application.Current.MainWindow };
            saveACopyDialog.ShowDialog();
            saveACopyDialog.Dispose();
        }

        /// <summary>
        /// Save an encrypted copy of a file.
        /// </summary>
        internal static void ShowEncryptedCopyDialog()
        {
            SaveACopyDialog saveACopyDialog = new SaveACopyDialog(true) { Owner = Application.Current.MainWindow };
            saveACopyDialog.ShowDialog();
            saveACopyDialog.Dispose();
        }

        /// <summary>
        /// Export the family file, multimedia, stories and GEDCOM to a folder.
        /// </summary>
        /// <param name="folder">The target folder.</param>
        /// <param name="name">The family file name.</param>
        /// <param name="exportFamilyFile">Export the family file.</param>
        /// <param name="exportGedcom">Export a GEDCOM file.</param>
        /// <param name="exportMultimedia">Export the multimedia files.</param>
        /// <param name="exportStories">Export the stories.</param>
        /// <returns>True if all parts were exported.</returns>
        internal static bool ExportMultimedia(object folder, object name, bool exportFamilyFile, bool exportGedcom, bool exportMultimedia, bool exportStories)
        {
            // This counts failed parts that do not stop the export: the family file save and the
            // GEDCOM write. A failed copy in the multimedia step returns false at once instead.
            int failures = 0;

            try
            {
                // This builds the pruned export family and the separate ExportLoader. It does
                // nothing if an earlier call already prepared them and the in-progress flag is
                // still set.
                ExportPeopleFlow();

                if (exportFamilyFile)
                {
                    // Backup mode is switched on for this one save only and switched off right
                    // after it.
                    ExportLoader.SetBackupMode(true);
                    // The family file goes in the target folder under the given name plus the
                    // extension string 66676.
                    string familyFileName = Path.Combine((string)folder, (string)name + StringTable.GetString(66676));
                    ExportLoader.Save(ExportPeopleHelper.Family, familyFileName);
                    if (!ExportLoader.IsSaved())
                    {
                        failures++;
                    }

                    ExportLoader.SetBackupMode(false);
                }

                if (exportMultimedia)
                {
                    // Only files whose IsResolved is true are copied or counted as used names; the
                    // others are skipped.
                    ObservableCollectionBase<PackagedFile> packagedFiles = ExportPeopleHelper.Family.PackagedFileCollection;
                    string multimediaFolder = Path.Combine((string)folder, Resources.FileOperations_MultimediaFolderName);
                    Directory.CreateDirectory(multimediaFolder);

                    // usedNames starts with every resolved file name. An added copy of a photo's
                    // original therefore cannot take the name of a packaged file already written.
                    List<string> usedNames = packagedFiles.Where(f => f.IsResolved).Select(f => f.FileName).ToList();

                    foreach (PackagedFile packagedFile in packagedFiles)
                    {
                        if (!packagedFile.IsResolved)
                        {
                            continue;
                        }

                        // If a copy fails, the whole export ends with false. The finally block
                        // still releases the export family and loader and clears the state.
                        if (!FileHelpers.CopyFileWithDirectories(packagedFile.FullyQualifiedPath, Path.Combine(multimediaFolder, packagedFile.FileName), false))
                        {
                            return false;
                        }

                        // A second copy is made only for photos whose original file name differs
                        // from their relative path. Other packaged files and unchanged photos are
                        // done after the first copy.
                        Photo photo = packagedFile as Photo;
                        if (photo == null || photo.OriginalFileName == photo.RelativePath)
                        {
                            continue;
                        }

                        // For a file with no folder part, GetDirectoryName returns an empty
                        // string. The directory then becomes a lone separator character before it
                        // goes into the name template.
                        string directory = Path.GetDirectoryName(packagedFile.FileName);
                        if (string.IsNullOrWhiteSpace(directory))
                        {
                            directory += Path.DirectorySeparatorChar;
                        }

                        string baseName = Path.GetFileNameWithoutExtension(packagedFile.FileName);
                        string extension = Path.GetExtension(packagedFile.FileName);
                        // The candidate name is built from the directory, base name, extension and
                        // the localized "original" word. Invariant culture keeps the formatting
                        // independent of the user's locale.
                        string originalName = string.Format(CultureInfo.InvariantCulture, StringTable.GetString(170086), directory, baseName, extension, Resources.FileOperations_Original);

                        int counter = 1;
                        // If the candidate is taken, template 170118 adds a counter: first 1, then
                        // 2, and so on until usedNames lacks the name. For example, if both the
                        // plain candidate and its counter-1 form exist, the copy uses counter 2.
                        while (usedNames.Any(x => x == originalName))
                        {
                            originalName = string.Format(CultureInfo.InvariantCulture, StringTable.GetString(170118), directory, baseName, counter, extension, Resources.FileOperations_Original);
                            counter++;
                        }

                        // Recording the chosen name keeps later photos in the same loop from
                        // picking it.
                        usedNames.Add(originalName);

                        // The original is read from the primary storage folder joined with the
                        // photo's OriginalFileName, not from the packaged path used above.
                        if (!FileHelpers.CopyFileWithDirectories(Path.Combine(AppStorage.PrimaryStorageSubPath, photo.OriginalFileName), Path.Combine(multimediaFolder, originalName), false))
                        {
                            return false;
                        }
                    }

                    FileHelpers.DeleteDirectoryRecursive(multimediaFolder);
                }

                if (exportStories)
                {
                    // This maps each story file id to its owner for the lookup below. People
                    // without a story, or whose HasStory is false, are left out. Two people with
                    // the same FileId would make ToDictionary throw, and the catch below turns
                    // that into a false result.
                    Dictionary<string, Person> storyOwners = ExportPeopleHelper.Family.PeopleCollection
                        .Where(p => p.Story != null && p.Story.HasStory)
                        .ToDictionary(p => p.Story.FileId, p => p);

                    string storiesFolder = Path.Combine((string)folder, Resources.Backup_Stories);
                    Directory.CreateDirectory(storiesFolder);

                    // This walks every file in the export database's LiteDB file storage. Only
                    // files whose id belongs to a story owner are written out.
                    foreach (LiteFileInfo fileInfo in ExportLoader.GetDatabase().FileStorage.FindAll())
                    {
                        Person person;
                        if (storyOwners.TryGetValue(fileInfo.Id, out person))
                        {
                            // The name comes from template 170156 with the sanitized first name
                            // and surname plus the person id, so two people with the same name
                            // still get different files. The true argument allows an existing file
                            // to be overwritten.
                            fileInfo.SaveAs(Path.Combine(storiesFolder, string.Format(CultureInfo.InvariantCulture, StringTable.GetString(170156), FileHelpers.SanitizeFileName(person.PrimaryName.FirstNameSurname), person.Id)), true);
                        }
                    }

                    FileHelpers.DeleteDirectoryRecursive(storiesFolder);
                }

                if (exportGedcom)
                {
                    // The GEDCOM file goes into its own subfolder named by string 94250, the same
                    // string the import failure message uses for GEDCOM formats.
                    string gedcomFolder = Path.Combine((string)folder, StringTable.GetString(94250));
                    Directory.CreateDirectory(gedcomFolder);

                    using (FamilyTreeExport4.GedcomWriter writer = new FamilyTreeExport4.GedcomWriter())
                    {
                        // Multimedia is written as separate files and notes as plain text, and the
                        // localized multimedia folder name is passed to the writer. A false result
                        // counts as one failure rather than ending the export.
                        if (!writer.Export(ExportPeopleHelper.Family, Path.Combine(gedcomFolder, StringTable.GetString(170186)), ExportMultimediaOption.ExportAsFiles, ExportNotesOption.ExportAsPlainText, Resources.Backup_Multimedia))
                        {
                            failures++;
                        }
                    }
                }

                // The result is true only if the family file save and the GEDCOM write both
                // succeeded and no copy step returned early.
                return failures == 0;
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as a failed export; the finally block still
                // runs.
                ReportingService.SubmitLog(ex, true, null, null, null, null);
                return false;
            }
            finally
            {
                // This runs on every exit path, including the early returns inside the multimedia
                // loop. The next export therefore rebuilds its family and loader from scratch.
                exportInProgress = false;

                if (ExportPeopleHelper.Family != null)
                {
                    ExportPeopleHelper.Family.Reset();
                }

                ExportPeopleHelper.Family = null;

                if (ExportLoader != null)
                {
                    ExportLoader.Close();
                }

                // The export options and pending actions are cleared as well, so they must be set
                // again before another export.
                exportState.ResetExportSettings();
            }
        }

        /// <summary>
        /// Ask for a file name and save a copy.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        internal static void PromptOpenFamilyFile(string fileName = "")
        {
            // A name passed in skips the dialog; otherwise the save dialog lists all family file
            // types.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                string[] files = FileDialogHelper.ShowFileDialog(DialogMode.Save, FileDialogHelper.FileType.AllFamilyx, Resources.Dialogs_SaveACopy, string.Empty, null, true);
                // Only the first selected path is used. A null array from a cancelled dialog
                // leaves fileName null.
                fileName = files != null ? files[0] : null;

                if (string.IsNullOrEmpty(fileName))
                {
                    // Finished releases the export family and loader, deletes secondary storage,
                    // clears the state and goes back.
                    ShowActionScreen(ScreenKind.Finished);
                    return;
                }
            }

            exportState.SetFileName(fileName);

            // A name with the protected extension 66714 needs a password first. The
            // password-create screen shows, and SetPasswordAndSave later calls SaveCopy with the
            // name stored just above.
            if (FileExtensionFilter.MatchesExtension(exportState.GetFileName(), StringTable.GetString(66714)))
            {
                exportState.SetPendingAction(FileAction.SaveProtectedCopy);
                ShowActionScreen(ScreenKind.PasswordCreate);
                return;
            }

            // Any other extension saves straight away without a password.
            exportState.SetPendingAction(FileAction.SaveCopy);
            SaveCopy(fileName, null);
        }

        /// <summary>
        /// Ask for a file name and save the exported family there.
        /// </summary>
        internal static void PromptSelectFamilyFile()
        {
            // After a failed copy save, the dialog filter follows the extension of the name that
            // failed: 66714 gives the protected filter, 66676 the plain one, and anything else all
            // family types.
            FileDialogHelper.FileType fileType = FileDialogHelper.FileType.AllFamilyx;
            string extension = Path.GetExtension(exportState.GetFileName());

            if (extension == StringTable.GetString(66714))
            {
                fileType = FileDialogHelper.FileType.Familyxs;
            }
            else if (extension == StringTable.GetString(66676))
            {
                fileType = FileDialogHelper.FileType.Familyx;
            }

            string[] files = FileDialogHelper.ShowFileDialog(DialogMode.Save, fileType, Resources.Dialogs_SaveACopy, string.Empty, null, true);
            string fileName = files != null ? files[0] : null;

            if (string.IsNullOrEmpty(fileName))
            {
                ShowActionScreen(ScreenKind.Finished);
                return;
            }

            exportState.SetFileName(fileName);
            exportState.SetPendingAction(FileAction.SaveCopy);
            // This does not run ExportPeopleFlow again. It saves the export family still held in
            // ExportPeopleHelper through the existing ExportLoader.
            SaveFamilyAtPath(fileName);
        }

        /// <summary>
        /// Save a copy of the family in the background.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <param name="password">Password.</param>
        private static void SaveCopy(string fileName, SecureString password = null)
        {
            // Pending handlers are dispatched and the access time is stamped on the current file
            // before the copy work starts.
            ResetViews();
            UpdateLastAccess();
            ShowActionScreen(ScreenKind.Saving);
            // The worker handlers take no arguments, so the name and password travel through
            // static fields. OnSaveCopyCompleted reads them and then clears them.
            copyFileName = fileName;
            copyPassword = password;
            RunBackground(OnSaveCopyWork, OnSaveCopyCompleted);
        }

        /// <summary>
        /// Prepare the exported people in the background.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private static void OnSaveCopyWork(object sender, DoWorkEventArgs e)
        {
            // This runs on the worker thread. It builds the pruned export family and copies the
            // database and multimedia without holding up the interface.
            ExportPeopleFlow();
        }

        /// <summary>
        /// Save the copy once the people are prepared.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private static void OnSaveCopyCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This disposes the worker that RunBackground created for this run.
            worker.Dispose();

            // If preparation failed, the pending name and password are dropped, the error is
            // logged and shown, and the Finished cleanup runs. No save is attempted.
            if (e.Error != null)
            {
                copyFileName = null;
                copyPassword = null;
                ReportingService.SubmitLog(e.Error, true, null, null, null, null);
                ReportingService.ShowErrorDialog(Resources.Dialogs_TheFileCouldNotBeSaved, null);
                ShowActionScreen(ScreenKind.Finished);
                return;
            }

            // The handler is attached before saving so OnCopySaved receives the result; it
            // detaches itself.
            ExportLoader.SaveCompleted += OnCopySaved;
            ExportLoader.SaveWithPassword(ExportPeopleHelper.Family, copyFileName, copyPassword);
            // Both fields are cleared as soon as the save call returns, so the password is not
            // held for the next copy.
            copyFileName = null;
            copyPassword = null;
        }

        /// <summary>
        /// Save the exported family to a file.
        /// </summary>
        /// <param name="fileName">File name.</param>
        private static void SaveFamilyAtPath(string fileName)
        {
            // This shows the saving screen and saves the existing export family with no password.
            // OnCopySaved handles the result just as it does for SaveCopy.
            ShowActionScreen(ScreenKind.Saving);
            ExportLoader.SaveCompleted += OnCopySaved;
            ExportLoader.Save(ExportPeopleHelper.Family, fileName);
        }

        /// <summary>
        /// Prepare the people to export.
        /// </summary>
        internal static void ExportPeopleFlow()
        {
            // The flag set at the end makes repeated calls reuse the prepared family and loader.
            // That lasts until Finished or the cleanup in ExportMultimedia clears it.
            if (exportInProgress)
            {
                return;
            }

            // The export loader gets its own cache entry path, separate from the main FileLoader.
            // The same path is passed to CopyMultimedia below.
            string cachePath = AppStorage.ResolveCacheEntryPath(string.Empty, true);
            ExportLoader = new FileLoader(cachePath);
            // Preparation starts from the current family; the removals and filters below then act
            // on ExportPeopleHelper.Family.
            ExportPeopleHelper.Initialize(FamilyTreeContext.Instance.Family);

            // Hide living people if they are being hidden.
            if (exportState.GetExportOptions().HideLivingPeople)
            {
                ExportPeopleHelper.RemoveLivingPeople();
            }

            // Private information is removed after living people; the people filter below then
            // narrows the set further.
            if (exportState.GetExportOptions().HidePrivateInformation)
            {
                ExportPeopleHelper.RemovePrivateInformation();
            }

            // Depending on options, export only selected/all people and trees.
            switch (exportState.GetExportOptions().PeopleOption)
            {
                // SelectedPeople and Chart both include a list of people, taken from different
                // option fields. SelectedTree includes whole trees. Any other option keeps
                // everyone left after the removals.
                case ExportPeopleOption.SelectedPeople:
                    ExportPeopleHelper.IncludePeople(exportState.GetExportOptions().SelectedPeople);
                    break;
                case ExportPeopleOption.SelectedTree:
                    ExportPeopleHelper.IncludeTrees(exportState.GetExportOptions().SelectedTrees);
                    break;
                case ExportPeopleOption.Chart:
                    ExportPeopleHelper.IncludePeople(exportState.GetExportOptions().SelectedChart);
                    break;
            }

            // This must run after the people filter, because it keeps only the story files of
            // people still in the export family.
            RemoveUnusedStories();
            // The true flag and the cache path are the only difference from the multimedia call in
            // ExportPeopleStep, which passes false and null.
            ExportPeopleHelper.CopyMultimedia(exportState.GetExportOptions().MultimediaOption, true, cachePath);
            // The flag is set only after every step has finished. If a step throws, it stays false
            // and the next call starts over.
            exportInProgress = true;
        }

        /// <summary>
        /// Copy the story storage and remove stories of people not exported.
        /// </summary>
        private static void RemoveUnusedStories()
        {
            // This list holds both the story and the annotations file ids of every exported
            // person.
            List<string> storyIds = new List<string>();

            foreach (Person person in ExportPeopleHelper.Family.PeopleCollection)
            {
                // A person with a blank FileId is skipped, so their annotations id is not kept
                // either.
                if (!string.IsNullOrWhiteSpace(person.Story.FileId))
                {
                    storyIds.Add(person.Story.FileId);
                    storyIds.Add(person.Story.AnnotationsFileId);
                }
            }

            // Both databases are closed around the file copy and reopened after it, so the main
            // database file is copied while neither is open. The export database path then holds a
            // full copy of it.
            FamilyTreeContext.Instance.FileLoader.CloseDatabase();
            ExportLoader.CloseDatabase();
            FileHelpers.CopyFileWithDirectories(FamilyTreeContext.Instance.FileLoader.GetDatabasePath(), ExportLoader.GetDatabasePath(), false);
            FamilyTreeContext.Instance.FileLoader.OpenDatabase();
            ExportLoader.OpenDatabase();

            // The null-conditional chain yields an empty list if the loader, database or storage
            // is missing, and the loop then deletes nothing.
            IEnumerable<string> fileIds = ExportLoader?.GetDatabase()?.FileStorage?.GetIds(null) ?? new List<string>();

            foreach (string fileId in fileIds)
            {
                // Every stored file whose id is not a kept story or annotations id is deleted. The
                // deletes go through the export database only; the main database is not touched by
                // this loop.
                if (!storyIds.Contains(fileId))
                {
                    ExportLoader.GetDatabase()?.FileStorage?.Delete(fileId);
                }
            }
        }

        /// <summary>
        /// Handle the result of saving a copy.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        private static void OnCopySaved(object sender, EventArgs e)
        {
            // Detaching first keeps a later save through the export loader from running this
            // handler twice.
            ExportLoader.SaveCompleted -= OnCopySaved;

            if (!ExportLoader.IsSaved())
            {
                // The details from DescribeException are shown together with the file name held in
                // exportState.
                string details = ReportingService.DescribeException(Resources.Dialogs_TheFileCouldNotBeSaved);
                // OK starts PromptSelectFamilyFile to try another name and skips the cleanup.
                // Cancel falls through to the Finished screen, just like a success.
                if (MessageBox.WPFMessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.Dialogs_CannotCreateFile + StringTable.GetString(170210), exportState.GetFileName(), details), Resources.Dialogs_Error, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                {
                    PromptSelectFamilyFile();
                    return;
                }
            }

            // A success and a declined retry both end here; Finished releases the export family
            // and loader.
            ShowActionScreen(ScreenKind.Finished);
        }

        /// <summary>
        /// Ask for a GEDCOM file and open it.
        /// </summary>
        private static void ImportGedcom()
        {
            // A cancelled dialog passes null, which OpenFileByPath turns into the start screen.
            string[] files = FileDialogHelper.ShowFileDialog(DialogMode.Open, FileDialogHelper.FileType.Gedcom, Resources.Dialogs_Import, string.Empty, null, true);
            OpenFileByPath(files != null ? files[0] : null);
        }

        /// <summary>
        /// Offer to save changes before importing a GEDCOM file.
        /// </summary>
        internal static void ConfirmSaveBeforeClose()
        {
            // The step must be stored before PromptSave. PromptSave uses it to pick the message,
            // and OnFileSaved later reads it to run the import after a Yes.
            exportState.SetPendingStep(FileAction.ImportGedcom);
            MessageBoxResult result = PromptSave();

            // Cancel clears the step. Yes needs nothing more here, because the save started in
            // PromptSave finishes in OnFileSaved, which then calls ImportGedcom.
            if (result == MessageBoxResult.Cancel)
            {
                exportState.ResetExportSettings();
                return;
            }

            if (result == MessageBoxResult.No)
            {
                ImportGedcom();
            }
        }

        /// <summary>
        /// Show the GEDCOM export dialog.
        /// </summary>
        internal static void ShowExportGedcomDialog()
        {
            // The tree variant below skips this guard.
            if (!CanCloseView())
            {
                return;
            }

            // The constructor flag is false here and true in ShowExportGedcomDialogForTree.
            ExportGedcomDialog exportGedcomDialog = new ExportGedcomDialog(false);
            exportGedcomDialog.Owner = Application.Current.MainWindow;
            exportGedcomDialog.ShowDialog();
            exportGedcomDialog.Dispose();
        }

        /// <summary>
        /// Show the GEDCOM export dialog for a tree.
        /// </summary>
        internal static void ShowExportGedcomDialogForTree()
        {
            ExportGedcomDialog exportGedcomDialog = new ExportGedcomDialog(true);
            exportGedcomDialog.Owner = Application.Current.MainWindow;
            exportGedcomDialog.ShowDialog();
            exportGedcomDialog.Dispose();
        }

        /// <summary>
        /// Export data to GEDCOM.
        /// </summary>
        /// <param name="fileName">The GEDCOM file name.</param>
        /// <param name="version">The GEDCOM version.</param>
        internal static void StartGedcomExport(object fileName, GedcomVersion version)
        {
            // Pending handlers are dispatched, the access time is stamped and the export action is
            // shown before the background work starts.
            ResetViews();
            UpdateLastAccess();
            ViewNavigator.BeginAction(ActionKind.ExportingGedcom);
            // The inputs go through static fields because the worker handlers take no arguments.
            // gedcomExported starts false, so a run that writes nothing counts as failed.
            gedcomFileName = (string)fileName;
            gedcomVersion = version;
            gedcomExported = false;
            RunBackground(OnGedcomExportWork, OnGedcomExportCompleted);
        }

        /// <summary>
        /// Export the GEDCOM file in the background.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private static void OnGedcomExportWork(object sender, DoWorkEventArgs e)
        {
            // An export family already prepared, with the in-progress flag set, is reused.
            // Otherwise one is built without a separate loader or story pruning.
            ExportPeopleStep();

            // Only Gedcom555 and Gedcom70 have a writer. Any other version leaves gedcomExported
            // false, and the completion handler reports a failure.
            GedcomVersion version = gedcomVersion;

            if (version == GedcomVersion.Gedcom555)
            {
                using (FamilyTreeExport4.GedcomWriter writer = new FamilyTreeExport4.GedcomWriter())
                {
                    // The 5.5.5 writer also takes the notes option; the 7.0 writer below takes
                    // only the multimedia option.
                    gedcomExported = writer.Export(ExportPeopleHelper.Family, gedcomFileName, exportState.GetExportOptions().MultimediaOption, exportState.GetExportOptions().NotesOption, null);
                }
            }
            else if (version == GedcomVersion.Gedcom70)
            {
                using (FamilyTreeExport2.GedcomWriter writer = new FamilyTreeExport2.GedcomWriter())
                {
                    gedcomExported = writer.Export(ExportPeopleHelper.Family, gedcomFileName, exportState.GetExportOptions().MultimediaOption, null);
                }
            }
        }

        /// <summary>
        /// Handle the result of the GEDCOM export.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private static void OnGedcomExportCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // gedcomFileName is cleared on every completion; gedcomVersion keeps its value until
            // the next export sets it.
            worker.Dispose();
            gedcomFileName = null;

            // An exception thrown in the work handler arrives as e.Error. Both that and a false
            // writer result give the same message, built from template 83472 with the failure text
            // and details.
            if (e.Error != null || !gedcomExported)
            {
                string details = ReportingService.DescribeException(Resources.Dialogs_GedcomExportFailedMessage);
                MessageBox.WPFMessageBox.Show(string.Format(CultureInfo.CurrentCulture, StringTable.GetString(83472), Resources.Dialogs_GedcomExportFailedMessage, details), Resources.Dialogs_Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            // Every completion ends with the Finished cleanup, which also clears the in-progress
            // flag set during preparation.
            ShowActionScreen(ScreenKind.Finished);
        }

        /// <summary>
        /// Run work on a new background worker.
        /// </summary>
        /// <param name="doWork">The work handler.</param>
        /// <param name="completed">The completion handler.</param>
        private static void RunBackground(DoWorkEventHandler doWork, RunWorkerCompletedEventHandler completed)
        {
            // Each run gets a new worker, so handlers attached for an earlier run are never raised
            // again. The completion handlers dispose this static worker when they run.
            worker = new BackgroundWorker();
            worker.DoWork += doWork;
            worker.RunWorkerCompleted += completed;
            // RunWorkerAsync runs DoWork on a thread-pool thread. RunWorkerCompleted is raised
            // through the synchronization context captured here, so the UI thread receives it when
            // the call starts there.
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Prepare the people to export to GEDCOM.
        /// </summary>
        private static void ExportPeopleStep()
        {
            // This is the same guard as in ExportPeopleFlow. If that method already prepared the
            // current export, this step adds nothing.
            if (exportInProgress)
            {
                return;
            }

            // Unlike ExportPeopleFlow, no ExportLoader is created and no story pruning runs; the
            // GEDCOM writers receive only ExportPeopleHelper.Family.
            ExportPeopleHelper.Initialize(FamilyTreeContext.Instance.Family);

            // Hide living people if they are being hidden.
            if (exportState.GetExportOptions().HideLivingPeople)
            {
                ExportPeopleHelper.RemoveLivingPeople();
            }

            if (exportState.GetExportOptions().HidePrivateInformation)
            {
                ExportPeopleHelper.RemovePrivateInformation();
            }

            switch (exportState.GetExportOptions().PeopleOption)
            {
                case ExportPeopleOption.SelectedPeople:
                    ExportPeopleHelper.IncludePeople(exportState.GetExportOptions().SelectedPeople);
                    break;
                case ExportPeopleOption.SelectedTree:
                    ExportPeopleHelper.IncludeTrees(exportState.GetExportOptions().SelectedTrees);
                    break;
                case ExportPeopleOption.Chart:
                    ExportPeopleHelper.IncludePeople(exportState.GetExportOptions().SelectedChart);
                    break;
            }

            // The false and null arguments are the only difference from the multimedia call in
            // ExportPeopleFlow.
            ExportPeopleHelper.CopyMultimedia(exportState.GetExportOptions().MultimediaOption, false, null);
            exportInProgress = true;
        }

        /// <summary>
        /// Save the current file under its name.
        /// </summary>
        internal static void SaveCurrentFile()
        {
            // Passing the current name saves in place. SaveFileAs still shows the dialog if the
            // name is empty or has extension 66696.
            ResetViews();
            UpdateLastAccess();
            SaveFileAs(FamilyTreeContext.Instance.FileLoader.FullyQualifiedFileName);
        }

        /// <summary>
        /// Save the family under a new name.
        /// </summary>
        internal static void SaveFamily()
        {
            ResetViews();
            UpdateLastAccess();
            // An empty name makes SaveFileAs always ask for a file name.
            SaveFileAs("");
        }

        /// <summary>
        /// Continue the pending save once a password was given.
        /// </summary>
        /// <param name="password">The password.</param>
        internal static void SetPasswordAndSave(object password)
        {
            // The pending action tells which flow asked for the password: SaveNew comes from
            // SaveFileAs and SaveProtectedCopy from PromptOpenFamilyFile. Any other value makes
            // this call do nothing.
            FileAction pendingAction = exportState.GetPendingAction();

            if (pendingAction == FileAction.SaveNew)
            {
                // The argument is cast to SecureString, so a value of another type throws
                // InvalidCastException.
                SaveFamilyProtected(exportState.GetFileName(), (SecureString)password);
            }
            else if (pendingAction == FileAction.SaveProtectedCopy)
            {
                SaveCopy(exportState.GetFileName(), (SecureString)password);
            }
        }

        /// <summary>
        /// Save the family, asking for a file name when needed.
        /// </summary>
        /// <param name="fileName">File name.</param>
        private static void SaveFileAs(string fileName = "")
        {
            // A refused view change shows Cancelled, which clears the pending state and goes back.
            // Any step set by a caller is dropped.
            if (!CanCloseView())
            {
                ShowActionScreen(ScreenKind.Cancelled);
                return;
            }

            // A file with extension 66696 is never saved in place; the user must pick a new name,
            // just as when no name exists yet.
            if (string.IsNullOrEmpty(fileName) || FileExtensionFilter.MatchesExtension(fileName, StringTable.GetString(66696)))
            {
                string[] files = FileDialogHelper.ShowFileDialog(DialogMode.Save, FileDialogHelper.FileType.AllFamilyx, Resources.Dialogs_SaveAs, string.Empty, null, true);
                fileName = files != null ? files[0] : null;

                if (string.IsNullOrEmpty(fileName))
                {
                    ShowActionScreen(ScreenKind.Cancelled);
                    return;
                }
            }

            // A protected name needs a new password only if the loaded file has none. The name is
            // stored and the password screen continues through SetPasswordAndSave. A file that
            // already has a password goes to SaveToFile directly.
            if (FileExtensionFilter.MatchesExtension(fileName, StringTable.GetString(66714)) && !FamilyTreeContext.Instance.FileLoader.HasPassword)
            {
                exportState.SetPendingAction(FileAction.SaveNew);
                exportState.SetFileName(fileName);
                ShowActionScreen(ScreenKind.PasswordCreate);
                return;
            }

            SaveToFile(fileName);
        }

        /// <summary>
        /// Save the family to a file.
        /// </summary>
        /// <param name="fileName">File name.</param>
        private static void SaveToFile(string fileName)
        {
            // The action becomes Save while the caller's pending step stays in place, so
            // OnFileSaved can still continue it.
            exportState.SetPendingAction(FileAction.Save);
            exportState.SetFileName(fileName);
            ShowActionScreen(ScreenKind.Saving);
            // The cached file is closed and LockHandler.SchmidtClose is called before saving. For
            // steps that keep the file open, OnFileSaved reopens the cache and calls
            // SingleInstanceLock again.
            FileCache.CloseCachedFile();
            LockHandler.SchmidtClose();
            // The handler is attached before saving; OnFileSaved detaches itself and reads the
            // result.
            FamilyTreeContext.Instance.FileLoader.SaveCompleted += OnFileSaved;
            FamilyTreeContext.Instance.FileLoader.Save(FamilyTreeContext.Instance.Family, fileName);
        }

        /// <summary>
        /// Save the family to a password protected file.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <param name="password">Password.</param>
        private static void SaveFamilyProtected(string fileName, SecureString password)
        {
            // No file name is set here: SaveFileAs stored it before showing the password screen,
            // and OnFileSaved uses it in its error message.
            exportState.SetPendingAction(FileAction.Save);
            ShowActionScreen(ScreenKind.Saving);
            FileCache.CloseCachedFile();
            LockHandler.SchmidtClose();
            FamilyTreeContext.Instance.FileLoader.SaveCompleted += OnFileSaved;
            // The password from the password screen is handed to the loader together with the
            // family and path.
            FamilyTreeContext.Instance.FileLoader.SaveWithPassword(FamilyTreeContext.Instance.Family, fileName, password);
        }

        /// <summary>
        /// Handle the result of saving and continue with the pending step.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        private static void OnFileSaved(object sender, EventArgs e)
        {
            // Detaching first keeps the next save from running this handler a second time.
            FamilyTreeContext.Instance.FileLoader.SaveCompleted -= OnFileSaved;

            if (!FamilyTreeContext.Instance.FileLoader.IsSaved())
            {
                string details = ReportingService.DescribeException(Resources.Dialogs_TheFileCouldNotBeSaved);
                // OK reopens the cache and lock on the current name and starts again with a Save
                // As dialog. The pending step is not cleared, so it still runs after the new save.
                // Cancel falls through and continues as if the save had worked.
                if (MessageBox.WPFMessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.Dialogs_CannotCreateFile + StringTable.GetString(170210), exportState.GetFileName(), details), Resources.Dialogs_Error, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                {
                    FileCache.OpenCachedFile(FamilyTreeContext.Instance.FileLoader.FullyQualifiedFileName);
                    LockHandler.SingleInstanceLock(FamilyTreeContext.Instance.FileLoader.FullyQualifiedFileName);
                    SaveFamily();
                    return;
                }
            }

            // The step and saved path are read before ResetExportSettings clears them, because
            // both switches and CloseFile need them.
            RecentFileList.Instance.AddRecentFile(FamilyTreeContext.Instance.FileLoader.FullyQualifiedFileName);
            FileAction pendingStep = exportState.GetPendingStep();
            string savePath = exportState.GetSavePath();
            exportState.ResetExportSettings();

            // The first switch settles the saved file itself: steps that go on with it take the
            // cache and lock again, and steps that leave it close the session. Save, SaveNew,
            // SaveCopy and SaveProtectedCopy match no case in either switch.
            switch (pendingStep)
            {
                case FileAction.None:
                case FileAction.Protect:
                case FileAction.ImportGedcom:
                case FileAction.Open:
                case FileAction.Close:
                    FileCache.OpenCachedFile(FamilyTreeContext.Instance.FileLoader.FullyQualifiedFileName);
                    LockHandler.SingleInstanceLock(FamilyTreeContext.Instance.FileLoader.FullyQualifiedFileName);
                    break;
                case FileAction.NewFamily:
                case FileAction.CloseToWelcome:
                case FileAction.Exit:
                    ResetCurrentSession();
                    break;
            }

            // The second switch continues the command that asked to save. For example, Close goes
            // back and then opens savePath without asking again, because prompt is false.
            switch (pendingStep)
            {
                case FileAction.None:
                    ViewNavigator.GoBack();
                    break;
                case FileAction.NewFamily:
                    ViewNavigator.NavigateTo(ViewName.NewFamily);
                    break;
                case FileAction.Protect:
                    ProtectionSettings.Instance.CurrentView = ProtectionSettings.ProtectionPage.ProtectionAdd;
                    ViewNavigator.NavigateTo(ViewName.Protection);
                    break;
                case FileAction.ImportGedcom:
                    ImportGedcom();
                    break;
                case FileAction.Open:
                    ViewNavigator.NavigateTo(ViewName.Chart);
                    OpenFileFlow();
                    break;
                case FileAction.Close:
                    ViewNavigator.GoBack();
                    // savePath was stored by CloseFile before it showed the save prompt.
                    CloseFile(savePath, false);
                    break;
                case FileAction.CloseToWelcome:
                    ViewNavigator.NavigateTo(ViewName.Welcome);
                    break;
                case FileAction.Exit:
                    // The program is marked as closing before the main window is closed; if there
                    // is no main window, only the flag is set.
                    Telvozo.MyFamilyTree.App.SetClosing(true);
                    Window mainWindow = Application.Current.MainWindow;
                    if (mainWindow != null)
                    {
                        mainWindow.Close();
                    }
                    break;
            }
        }

        /// <summary>
        /// Show a screen of a save or export action.
        /// </summary>
        /// <param name="screen">The screen.</param>
        private static void ShowActionScreen(ScreenKind screen)
        {
            // PasswordCreate, Saving, Cancelled and Finished are handled here; any other kind goes
            // to the chart view.
            switch (screen)
            {
                case ScreenKind.PasswordCreate:
                    // The password page mode is set first, then the current action, then the view.
                    PasswordViewModel.Instance.CurrentView = PasswordViewModel.PasswordView.PasswordCreate;
                    ViewNavigator.Instance.CurrentAction = ActionKind.Password;
                    ViewNavigator.Instance.CurrentView = ViewName.Password;
                    break;
                case ScreenKind.Saving:
                    ViewNavigator.BeginAction(ActionKind.Saving);
                    break;
                case ScreenKind.Cancelled:
                    // Cancelled clears only the pending state; the export family and loader are
                    // left as they are.
                    exportState.ResetExportSettings();
                    ViewNavigator.GoBack();
                    break;
                case ScreenKind.Finished:
                    // This is the same cleanup as the finally block of ExportMultimedia, plus
                    // deleting secondary storage and going back. Copy saves and GEDCOM exports end
                    // here.
                    exportInProgress = false;
                    if (ExportPeopleHelper.Family != null)
                    {
                        ExportPeopleHelper.Family.Reset();
                    }

                    ExportPeopleHelper.Family = null;

                    if (ExportLoader != null)
                    {
                        ExportLoader.Close();
                    }

                    AppStorage.DeleteSecondaryStorage();
                    exportState.ResetExportSettings();
                    ViewNavigator.GoBack();
                    break;
                default:
                    ViewNavigator.NavigateTo(ViewName.Chart);
                    break;
            }
        }

        /// <summary>
        /// Determine whether the current view may be left.
        /// </summary>
        /// <returns>True if the view may be left.</returns>
        internal static bool CanCloseView()
        {
            DefaultFocus.FocusMainWindowOnDispatcher();

            ViewName currentView = ViewNavigator.Instance.CurrentView;
            // In the photos-and-story and story views, ApplicationHub's started event is raised
            // before the working check.
            if (currentView == ViewName.PersonPhotosAndStoryView || currentView == ViewName.StoryView)
            {
                ApplicationHub.Instance.RaiseStarted();
            }

            // A set working flag blocks exactly one call: it is cleared and false is returned, so
            // the next call returns true unless the flag is set again.
            if (!exportState.GetIsWorking())
            {
                return true;
            }

            exportState.SetIsWorking(false);
            return false;
        }

        /// <summary>
        /// Ask whether unsaved changes should be saved.
        /// </summary>
        /// <returns>The user's answer.</returns>
        private static MessageBoxResult PromptSave()
        {
            // A refused view change counts as Cancel. Callers stop on Cancel, and all but Protect
            // also clear the pending state.
            if (!CanCloseView())
            {
                return MessageBoxResult.Cancel;
            }

            ResetViews();

            string message = Resources.Dialogs_NotSavedMessage;
            MessageBoxButton buttons = MessageBoxButton.YesNoCancel;

            // For the protect step, the message asks to save before a password is added and offers
            // only Yes and No. Protect prompts only when the file has no name yet.
            if (exportState.GetPendingStep() == FileAction.Protect)
            {
                message = Resources.Dialogs_PasswordSavePrompt;
                buttons = MessageBoxButton.YesNo;
            }

            // The question is asked only when there are changes, at least one person, an
            // unprotected file and a view other than welcome. Otherwise the state is cleared and
            // No is returned, so callers go ahead at once.
            if (FamilyTreeContext.Instance.FileLoader.HasChanges()
                && FamilyTreeContext.Instance.People.Count != 0
                && !FamilyTreeContext.Instance.FileLoader.IsProtected
                && ViewNavigator.Instance.CurrentView != ViewName.Welcome)
            {
                MessageBoxResult result = MessageBox.WPFMessageBox.Show(message, Resources.Dialogs_Save, buttons, MessageBoxImage.Exclamation);
                // Yes starts the save and returns Yes. Callers then do nothing more, because
                // OnFileSaved runs the pending step when the save finishes.
                if (result == MessageBoxResult.Yes)
                {
                    SaveCurrentFile();
                }

                return result;
            }

            // Clearing the state drops the step the caller just set, so the caller's own No branch
            // does the work instead.
            exportState.ResetExportSettings();
            return MessageBoxResult.No;
        }

        /// <summary>
        /// Close the current file and open another one.
        /// </summary>
        /// <param name="fileName">The file to open.</param>
        /// <param name="prompt">Ask to save changes first.</param>
        internal static void CloseFile(object fileName, bool prompt = true)
        {
            // Asking to open the file that is already open only shows the start screen.
            if (IsFileOpen((string)fileName))
            {
                ShowScreen(ScreenKind.Start);
                return;
            }

            // These values are stored for OnFileSaved, which calls CloseFile(savePath, false)
            // after a Yes save.
            exportState.SetPendingStep(FileAction.Close);
            exportState.SetSavePath((string)fileName);

            // With prompt false, as when OnFileSaved calls it, the question is skipped and the
            // file opens at once.
            MessageBoxResult result = prompt ? PromptSave() : MessageBoxResult.No;

            if (result == MessageBoxResult.Cancel)
            {
                exportState.ResetExportSettings();
                return;
            }

            if (result == MessageBoxResult.No)
            {
                OpenFileByPath((string)fileName);
            }
        }

        /// <summary>
        /// Open a file.
        /// </summary>
        internal static void Open()
        {
            // This follows the same pattern as ConfirmSaveBeforeClose: Cancel clears the state,
            // and No shows the open dialog now. After Yes, OnFileSaved switches to the chart and
            // then shows the dialog.
            exportState.SetPendingStep(FileAction.Open);
            MessageBoxResult result = PromptSave();

            if (result == MessageBoxResult.Cancel)
            {
                exportState.ResetExportSettings();
                return;
            }

            if (result == MessageBoxResult.No)
            {
                OpenFileFlow();
            }
        }

        /// <summary>
        /// Open the pending file with a password.
        /// </summary>
        /// <param name="password">The password.</param>
        internal static void SetPendingFile(object password)
        {
            // OpenFileByPath set savePath for a protected file before the password input screen
            // appeared; the argument is cast to SecureString.
            LoadFamilyFileAt(exportState.GetSavePath(), (SecureString)password);
        }

        /// <summary>
        /// Ask for a file and open it.
        /// </summary>
        private static void OpenFileFlow()
        {
            string[] files = FileDialogHelper.ShowFileDialog(DialogMode.Open, FileDialogHelper.FileType.AllMyFamilyTreeFiles, Resources.Dialogs_Open, string.Empty, null, true);
            // Only the first selected path is used. Cancelling, or picking the file already open,
            // goes back to the start screen.
            string fileName = files != null ? files[0] : null;

            if (string.IsNullOrEmpty(fileName) || IsFileOpen(fileName))
            {
                ShowScreen(ScreenKind.Start);
                return;
            }

            OpenFileByPath(fileName);
        }

        /// <summary>
        /// Open or import a file depending on its format.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        private static void OpenFileByPath(string fileName)
        {
            // The same checks run again because CloseFile and ImportGedcom call this directly with
            // a name that may be empty or already open.
            if (string.IsNullOrWhiteSpace(fileName) || IsFileOpen(fileName))
            {
                ShowScreen(ScreenKind.Start);
                return;
            }

            // A path that no longer exists is passed to the recent-file list with true, and the
            // start screen shows.
            if (!File.Exists(fileName))
            {
                RecentFileList.Instance.OpenRecentFile(fileName, true);
                ShowScreen(ScreenKind.Start);
                return;
            }

            // Files under two local application data folders are copied to auxiliary storage
            // first; the rest of this method then works on that copy.
            fileName = ResolveAppDataPath(fileName);

            // The openability check runs on the path that may have just been redirected.
            if (!FileAvailabilityChecker.ValidateOpenableFile(fileName))
            {
                ShowScreen(ScreenKind.Start);
                return;
            }

            // The detected format chooses the route below; only the Zedcom case also looks at the
            // extension.
            DatabaseFileType fileType = FileFormatDetector.DetectFormat(fileName);

            // Launch the correct import.
            switch (fileType)
            {
                case DatabaseFileType.Zedcom:
                    // Zedcom content with extension 67014 goes through its import dialog, with
                    // extension 67000 it loads directly, and with any other extension only the
                    // start screen shows.
                    if (FileExtensionFilter.MatchesExtension(fileName, StringTable.GetString(67014)))
                    {
                        ImportZedDialog zedDialog = new ImportZedDialog(fileName);
                        zedDialog.Owner = Application.Current.MainWindow;
                        zedDialog.ShowDialog();
                        zedDialog.Dispose();
                    }
                    else if (FileExtensionFilter.MatchesExtension(fileName, StringTable.GetString(67000)))
                    {
                        LoadDatabase(fileName, fileType, null);
                    }
                    else
                    {
                        ShowScreen(ScreenKind.Start);
                    }
                    break;
                // The formats grouped here load directly, with no dialog and a null encoding.
                case DatabaseFileType.FamilyTreeBuilder8:
                case DatabaseFileType.RootsMagic1to3:
                case DatabaseFileType.RootsMagic1to3Compressed:
                case DatabaseFileType.RootsMagic4to7:
                case DatabaseFileType.RootsMagic4to7Compressed:
                case DatabaseFileType.RootsMagic8:
                case DatabaseFileType.RootsMagic8Compressed:
                case DatabaseFileType.FamilyOrigins4to7:
                case DatabaseFileType.FamilyOrigins4to7Compressed:
                case DatabaseFileType.TMG5to9:
                case DatabaseFileType.TMG5to9Compressed:
                case DatabaseFileType.TMG1to4:
                case DatabaseFileType.TMG1to4Compressed:
                case DatabaseFileType.Paf2:
                case DatabaseFileType.Paf3to4:
                case DatabaseFileType.Paf3to4Compressed:
                case DatabaseFileType.Paf5:
                case DatabaseFileType.Paf5Compressed:
                case DatabaseFileType.Aq2:
                case DatabaseFileType.Aq3to11:
                case DatabaseFileType.Aq3to11Compressed:
                case DatabaseFileType.Aq12to15:
                case DatabaseFileType.Aq12to15Compressed:
                case DatabaseFileType.Aq16:
                case DatabaseFileType.Aq16Compressed:
                case DatabaseFileType.Aft9:
                case DatabaseFileType.Aft9Compressed:
                case DatabaseFileType.Aft10:
                case DatabaseFileType.Aft10Compressed:
                case DatabaseFileType.Legacy:
                case DatabaseFileType.MftDsr:
                case DatabaseFileType.FamilyShow1to2:
                case DatabaseFileType.FamilyShow3:
                case DatabaseFileType.Gaia:
                    LoadDatabase(fileName, fileType, null);
                    break;
                case DatabaseFileType.FTW:
                    // FTW and FHS files go through their own import dialogs, which receive the
                    // file name.
                    ImportFTWDialog ftwDialog = new ImportFTWDialog(fileName);
                    ftwDialog.Owner = Application.Current.MainWindow;
                    ftwDialog.ShowDialog();
                    ftwDialog.Dispose();
                    break;
                case DatabaseFileType.FTWText:
                    // FTW text still loads, after a warning the user can only acknowledge.
                    MessageBox.WPFMessageBox.Show(Resources.Dialogs_GedcomFTWTextWarning, Resources.Dialogs_Import, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    LoadDatabase(fileName, DatabaseFileType.FTWText, null);
                    break;
                // Incomplete FTW text and GEDCOM files are refused with a message, and nothing is
                // loaded.
                case DatabaseFileType.FTWTextIncomplete:
                case DatabaseFileType.GedcomIncomplete:
                    MessageBox.WPFMessageBox.Show(Resources.Dialogs_GedcomIncompleteFile, Resources.Dialogs_Import, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    ShowScreen(ScreenKind.Start);
                    break;
                case DatabaseFileType.Fhs:
                    ImportFHSDialog fhsDialog = new ImportFHSDialog(fileName);
                    fhsDialog.Owner = Application.Current.MainWindow;
                    fhsDialog.ShowDialog();
                    fhsDialog.Dispose();
                    break;
                case DatabaseFileType.Familyx:
                    // A plain family file loads without a password. A protected one first stores
                    // its path and asks for the password, and SetPendingFile continues from there.
                    LoadFamilyFileAt(fileName, null);
                    break;
                case DatabaseFileType.Familyxs:
                    exportState.SetSavePath(fileName);
                    ShowScreen(ScreenKind.PasswordInput);
                    break;
                case DatabaseFileType.Gedcom1:
                case DatabaseFileType.Gedcom2:
                case DatabaseFileType.Gedcom21to54:
                case DatabaseFileType.Gedcom55:
                case DatabaseFileType.Gedcom551:
                case DatabaseFileType.Gedcom56:
                case DatabaseFileType.GedcomUnknown:
                    {
                        GedcomFileInfo gedcomFileInfo;
                        try
                        {
                            // The GEDCOM header information is read first and handed to the import
                            // dialog. Any exception shows the unknown load error, and the break
                            // leaves the switch without opening the dialog.
                            gedcomFileInfo = GedcomFileInfo.Read(fileName, null);
                        }
                        catch
                        {
                            ReportingService.ShowErrorDialog(Resources.Dialogs_UnknownLoadError, null);
                            ShowScreen(ScreenKind.Start);
                            break;
                        }

                        ImportGedcomDialog gedcomDialog = new ImportGedcomDialog(fileName, fileType, gedcomFileInfo);
                        gedcomDialog.Owner = Application.Current.MainWindow;
                        gedcomDialog.ShowDialog();
                        gedcomDialog.Dispose();
                    }
                    break;
                case DatabaseFileType.Gedcom555:
                    // GEDCOM 5.5.5 resets the format options before loading; 7.0, GedZip and
                    // GedcomMyFamilyTree also set the blob flag.
                    FormatOptions.ResetOptions();
                    LoadDatabase(fileName, fileType, null);
                    break;
                case DatabaseFileType.Gedcom70:
                case DatabaseFileType.GedZip:
                case DatabaseFileType.GedcomMyFamilyTree:
                    FormatOptions.ResetOptions();
                    FormatOptions.SetBlobFlag(true);
                    LoadDatabase(fileName, fileType, null);
                    break;
                case DatabaseFileType.GedcomUnsupportedVersion:
                    MessageBox.WPFMessageBox.Show(Resources.Dialogs_ThisVersionOfGedcomIsNotSupported, Resources.Dialogs_Import, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    ShowScreen(ScreenKind.Start);
                    break;
                case DatabaseFileType.GedcomInvalid:
                    MessageBox.WPFMessageBox.Show(Resources.Dialogs_GedcomNotAValidGedcomFile, Resources.Dialogs_Import, MessageBoxButton.OK, MessageBoxImage.None);
                    ShowScreen(ScreenKind.Start);
                    break;
                // Unknown gives the unsupported-file message and CannotAccess the generic load
                // error. Any type not listed only returns to the start screen.
                case DatabaseFileType.Unknown:
                    MessageBox.WPFMessageBox.Show(Resources.Dialogs_UnsupportedFile, Resources.Dialogs_Import, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    ShowScreen(ScreenKind.Start);
                    break;
                case DatabaseFileType.CannotAccess:
                    ReportingService.ShowErrorDialog(Resources.Dialogs_UnknownLoadError, null);
                    ShowScreen(ScreenKind.Start);
                    break;
                default:
                    ShowScreen(ScreenKind.Start);
                    break;
            }
        }

        /// <summary>
        /// Copy files from the local application data folders to the auxiliary storage.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <returns>The file name to open.</returns>
        private static string ResolveAppDataPath(string fileName)
        {
            // Family files with extension 66676 or 66714 are never redirected.
            if (FileExtensionFilter.MatchesExtension(fileName, StringTable.GetString(66676))
                || FileExtensionFilter.MatchesExtension(fileName, StringTable.GetString(66714)))
            {
                return fileName;
            }

            // Two subfolders of the user's local application data, named by strings 170220 and
            // 170232, are matched as a case-insensitive prefix of the path.
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string firstFolder = Path.Combine(localAppData, StringTable.GetString(170220));
            string secondFolder = Path.Combine(localAppData, StringTable.GetString(170232));

            if (fileName.StartsWith(firstFolder, StringComparison.OrdinalIgnoreCase)
                || fileName.StartsWith(secondFolder, StringComparison.OrdinalIgnoreCase))
            {
                // The copy keeps only the file name and is placed in auxiliary storage. If the
                // copy fails, the original path is returned unchanged.
                string copyPath = Path.Combine(AppStorage.AuxiliaryPath, Path.GetFileName(fileName));
                if (FileHelpers.CopyFileWithDirectories(fileName, copyPath, true))
                {
                    fileName = copyPath;
                }
            }

            return fileName;
        }

        /// <summary>
        /// Load a family file.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="password">The password.</param>
        private static void LoadFamilyFileAt(string fileName, SecureString password)
        {
            // Both checks fail before anything is closed, so a refused open keeps the current
            // family and view.
            if (!FileAvailabilityChecker.ValidateOpenableFile(fileName) || IsFileOpen(fileName))
            {
                ShowScreen(ScreenKind.Start);
                return;
            }

            // The current session is closed only after the checks pass.
            ShowScreen(ScreenKind.LoadingScreen);
            ResetCurrentSession();
            // The handler is attached before Load; OnFileLoaded detaches itself.
            FamilyTreeContext.Instance.FileLoader.LoadCompleted += OnFileLoaded;
            FamilyTreeContext.Instance.FileLoader.Load(FamilyTreeContext.Instance.Family, fileName, password);
        }

        /// <summary>
        /// Handle the result of loading a family file.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        private static void OnFileLoaded(object sender, EventArgs e)
        {
            FamilyTreeContext.Instance.FileLoader.LoadCompleted -= OnFileLoaded;

            // The checks run in a fixed order, and the first match closes the session and shows
            // its message: newer version, wrong password, corrupt data, unrecognized version, then
            // any other failure.
            if (FamilyTreeContext.Instance.FileLoader.IsNewerVersion())
            {
                ShowScreen(ScreenKind.Closed);
                MessageBox.WPFMessageBox.Show(Resources.Dialogs_NewVersionCompatibilityMessage, Resources.Dialogs_Compatibility, MessageBoxButton.OK, MessageBoxImage.None);
                return;
            }

            if (FamilyTreeContext.Instance.FileLoader.IsWrongPassword())
            {
                ShowScreen(ScreenKind.Closed);
                MessageBox.WPFMessageBox.Show(Resources.Dialogs_IncorrectPassword, Resources.Dialogs_Password, MessageBoxButton.OK, MessageBoxImage.None);
                return;
            }

            if (FamilyTreeContext.Instance.FileLoader.IsCorrupt())
            {
                ShowScreen(ScreenKind.Closed);
                MessageBox.WPFMessageBox.Show(Resources.Dialogs_FileDataIsCorrupt, Resources.Dialogs_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (FamilyTreeContext.Instance.FileLoader.IsUnrecognizedVersion())
            {
                ShowScreen(ScreenKind.Closed);
                MessageBox.WPFMessageBox.Show(Resources.Dialogs_FileVersionUnrecognized, Resources.Dialogs_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (!FamilyTreeContext.Instance.FileLoader.IsLoaded())
            {
                ShowScreen(ScreenKind.Closed);
                ReportingService.ShowErrorDialog(Resources.Dialogs_UnknownLoadError, null);
                return;
            }

            // The loader's fully qualified name is used for the lock, the cache and the recent
            // list alike.
            string fileName = FamilyTreeContext.Instance.FileLoader.FullyQualifiedFileName;

            // If the file cannot be registered (another process has it open and is handed it), the
            // load is discarded and the session is closed again.
            if (!LockHandler.SingleInstanceLock(fileName))
            {
                ShowScreen(ScreenKind.Closed);
                ResetCurrentSession();
                return;
            }

            // The chart shows, the cache opens and the file joins the recent list only after the
            // lock succeeds.
            ShowScreen(ScreenKind.Chart);
            FileCache.OpenCachedFile(fileName);
            RecentFileList.Instance.AddRecentFile(fileName);

            // For a repaired file, the backup is deleted if there is one and the user is told. If
            // any multimedia item is remote, the resolve dialog then opens on the file's folder.
            if (FamilyTreeContext.Instance.FileLoader.WasRepaired())
            {
                if (FamilyTreeContext.Instance.FileLoader.HasBackup())
                {
                    FileHelpers.DeleteFileIfNotBlank(FamilyTreeContext.Instance.FileLoader.GetBackupFileName());
                }

                MessageBox.WPFMessageBox.Show(Resources.Dialogs_RepairMessage, Resources.Dialogs_FileRepair, MessageBoxButton.OK, MessageBoxImage.Exclamation);

                if (FamilyTreeContext.Instance.Multimedia.Count(PackagedFileUtil.IsRemoteFile) > 0)
                {
                    ResolveFilesDialog resolveFilesDialog = new ResolveFilesDialog(Path.GetDirectoryName(fileName));
                    resolveFilesDialog.Owner = Application.Current.MainWindow;
                    resolveFilesDialog.ShowDialog();
                    resolveFilesDialog.Dispose();
                }
            }
            else if (FamilyTreeContext.Instance.FileLoader.HasBackup())
            {
                // Without a repair, an existing backup leads to the new file version dialog, which
                // receives the backup's name.
                NewFileVersionDialogWindow newFileVersionDialog = new NewFileVersionDialogWindow(FamilyTreeContext.Instance.FileLoader.GetBackupFileName());
                newFileVersionDialog.Owner = Application.Current.MainWindow;
                newFileVersionDialog.ShowDialog();
                newFileVersionDialog.Dispose();
            }
        }

        /// <summary>
        /// Show a screen after a file operation.
        /// </summary>
        /// <param name="screen">The screen.</param>
        private static void ShowScreen(ScreenKind screen)
        {
            // Start, Chart and Closed clear the pending state. LoadingScreen and PasswordInput
            // keep it, so SetPendingFile can still read savePath after the password is entered.
            switch (screen)
            {
                case ScreenKind.Start:
                    exportState.ResetExportSettings();
                    // Start changes the view only when the family is empty; with people loaded,
                    // the current view stays.
                    if (FamilyTreeContext.Instance.People.Count == 0)
                    {
                        ViewNavigator.NavigateTo(ViewName.Welcome);
                    }
                    break;
                case ScreenKind.Chart:
                    exportState.ResetExportSettings();
                    if (FamilyTreeContext.Instance.People.Count == 0)
                    {
                        ViewNavigator.NavigateTo(ViewName.Welcome);
                    }

                    ViewNavigator.NavigateTo(ViewName.Chart);
                    break;
                case ScreenKind.Closed:
                    exportState.ResetExportSettings();
                    // Closed resets the session as well, so a failed load or import leaves nothing
                    // open.
                    ResetCurrentSession();
                    ViewNavigator.NavigateTo(ViewName.Welcome);
                    break;
                case ScreenKind.LoadingScreen:
                    ViewNavigator.BeginAction(ActionKind.Loading);
                    break;
                case ScreenKind.PasswordInput:
                    PasswordViewModel.Instance.CurrentView = PasswordViewModel.PasswordView.PasswordInput;
                    ViewNavigator.NavigateTo(ViewName.Password);
                    break;
                default:
                    // PasswordCreate, Saving, Cancelled and Finished belong to ShowActionScreen;
                    // reaching this method with one of them only shows the welcome view.
                    ViewNavigator.NavigateTo(ViewName.Welcome);
                    break;
            }
        }

        /// <summary>
        /// Determine whether a file is the one already open.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <returns>True if the file is open.</returns>
        private static bool IsFileOpen(string fileName)
        {
            // The comparison with the open file is left to the main loader.
            return FamilyTreeContext.Instance.FileLoader.IsCurrentFile(fileName);
        }

        /// <summary>
        /// Close the current file and clear its data.
        /// </summary>
        private static void ResetCurrentSession()
        {
            // The current file is added to the recent list before it is closed. The loader,
            // family, cache and lock are then released and a storage cleanup pass runs.
            RecentFileList.Instance.AddRecentFile(FamilyTreeContext.Instance.FileLoader.FullyQualifiedFileName);
            FamilyTreeContext.Instance.FileLoader.Close();
            FamilyTreeContext.Instance.Family.Reset();
            FileCache.CloseCachedFile();
            LockHandler.SchmidtClose();
            AppStorage.RunCleanupPass();
        }

        /// <summary>
        /// Commit pending view edits.
        /// </summary>
        internal static void ResetViews()
        {
            DefaultFocus.FocusMainWindowOnDispatcher();
            // Focus moves to the main window and the storage's completed handlers are dispatched,
            // so pending work is handled before a save or export reads the data.
            AppStorage.DispatchCompletedHandlers();
        }

        /// <summary>
        /// Update the last access time of the current file.
        /// </summary>
        internal static void UpdateLastAccess()
        {
            // Local time is used, and the false argument is passed on to the loader unchanged.
            FamilyTreeContext.Instance.FileLoader.SetLastAccess(DateTime.Now, false);
        }

        /// <summary>
        /// Get the pending export and file action state.
        /// </summary>
        /// <returns>The state.</returns>
        internal static ExportSettings GetExportState()
        {
            // The shared object itself is returned, so changes made through it affect every later
            // step.
            return exportState;
        }

        /// <summary>
        /// Set the pending export and file action state.
        /// </summary>
        /// <param name="value">The state.</param>
        internal static void SetExportState(ExportSettings value)
        {
            // This replaces the shared object; a reference obtained earlier from GetExportState
            // still points to the old one.
            exportState = value;
        }

        /// <summary>
        /// Offer to save changes before creating a new family.
        /// </summary>
        internal static void ConfirmDiscardChanges()
        {
            // Yes leaves OnFileSaved to reset the session and navigate to the new family view; No
            // does both here.
            exportState.SetPendingStep(FileAction.NewFamily);
            MessageBoxResult result = PromptSave();

            if (result == MessageBoxResult.Cancel)
            {
                exportState.ResetExportSettings();
                return;
            }

            if (result == MessageBoxResult.No)
            {
                ResetCurrentSession();
                ViewNavigator.Instance.CurrentView = ViewName.NewFamily;
            }
        }

        /// <summary>
        /// Show an error on the user interface thread.
        /// </summary>
        /// <param name="exception">The error.</param>
        internal static void ShowErrorOnUiThread(object exception)
        {
            // The argument is cast to Exception, so a value of another type throws before the try
            // block.
            Exception error = (Exception)exception;

            try
            {
                // Invoke runs the block on the UI thread and waits for it, so the calling thread
                // stays blocked until the dialog closes. If Application.Current or its dispatcher
                // is null, nothing happens.
                Application.Current?.Dispatcher?.Invoke(() =>
                {
                    // The screenshot is taken before the view changes and the windows are hidden,
                    // so it shows the screen as it was when the error came.
                    string screenshot = ReportingService.CaptureScreenshot();
                    ViewNavigator.Instance.CurrentView = ViewName.Error;

                    foreach (Window window in Application.Current.Windows)
                    {
                        // Each window is hidden separately, and an exception from one is ignored
                        // so the rest are still hidden.
                        try
                        {
                            window.Hide();
                        }
                        catch
                        {
                        }
                    }

                    ErrorDialogWindow errorDialog = new ErrorDialogWindow(null, null, error, true, screenshot);
                    errorDialog.ShowDialog();
                    errorDialog.Dispose();
                    // The windows stay hidden, so the program ends through its normal exit (settings
                    // saved, guard and lock released), without the question to save.
                    Telvozo.MyFamilyTree.App.SetClosing(true);
                    Application.Current.Shutdown();
                });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Offer to save changes before the program closes.
        /// </summary>
        /// <returns>True if the program may close now.</returns>
        internal static bool TryCloseFile()
        {
            DefaultFocus.FocusMainWindowOnDispatcher();

            // A refused view change keeps the program open.
            if (!CanCloseView())
            {
                return false;
            }

            // Yes returns false because closing continues in OnFileSaved, whose Exit step marks
            // the program as closing and closes the main window.
            exportState.SetPendingStep(FileAction.Exit);
            MessageBoxResult result = PromptSave();

            if (result == MessageBoxResult.Cancel)
            {
                exportState.ResetExportSettings();
                return false;
            }

            if (result == MessageBoxResult.No)
            {
                // No closes the session here and tells the caller it may close now.
                ResetCurrentSession();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Offer to save changes and return to the welcome view.
        /// </summary>
        internal static void CloseToWelcome()
        {
            // This follows the same pattern as ConfirmDiscardChanges, with the welcome view as the
            // target.
            exportState.SetPendingStep(FileAction.CloseToWelcome);
            MessageBoxResult result = PromptSave();

            if (result == MessageBoxResult.Cancel)
            {
                exportState.ResetExportSettings();
                return;
            }

            if (result == MessageBoxResult.No)
            {
                ResetCurrentSession();
                ViewNavigator.Instance.CurrentView = ViewName.Welcome;
            }
        }

        /// <summary>
        /// Return to the welcome view without asking.
        /// </summary>
        internal static void ReturnToWelcome()
        {
            // The step is set, but the session closes at once without a question; the step stays
            // in the shared state until something resets it.
            exportState.SetPendingStep(FileAction.CloseToWelcome);
            ResetCurrentSession();
            ViewNavigator.Instance.CurrentView = ViewName.Welcome;
        }

        /// <summary>
        /// Protect the current file with a password.
        /// </summary>
        internal static void Protect()
        {
            // An unnamed file must be saved first. Yes saves it, and OnFileSaved then opens the
            // add-protection page. No clears the step, and the prompt for this step has no Cancel
            // button.
            if (string.IsNullOrWhiteSpace(FamilyTreeContext.Instance.FileLoader.FullyQualifiedFileName))
            {
                exportState.SetPendingStep(FileAction.Protect);
                MessageBoxResult result = PromptSave();

                if (result == MessageBoxResult.No)
                {
                    exportState.ResetExportSettings();
                }

                return;
            }

            // A file that already has a name goes straight to the add-protection page.
            ProtectionSettings.Instance.CurrentView = ProtectionSettings.ProtectionPage.ProtectionAdd;
            ViewNavigator.Instance.CurrentView = ViewName.Protection;
        }

        /// <summary>
        /// Pending export and file action state.
        /// </summary>
        internal class ExportSettings
        {
            /// <summary>
            /// These are the options that ExportPeopleFlow and ExportPeopleStep read;
            /// ResetExportSettings replaces them with a new ExportOptions.
            /// </summary>
            private ExportOptions exportOptions;
            private string fileName;
            /// <summary>
            /// savePath is the file waiting to be opened: CloseFile sets it, and so does
            /// OpenFileByPath for protected files.
            /// </summary>
            private string savePath;
            /// <summary>
            /// pendingStep is the command to continue after a save, read by PromptSave and
            /// OnFileSaved. pendingAction is the kind of save under way, read by
            /// SetPasswordAndSave.
            /// </summary>
            private FileAction pendingStep;
            private FileAction pendingAction;
            /// <summary>
            /// CanCloseView reads and clears this flag; ResetExportSettings leaves it unchanged.
            /// </summary>
            private bool isWorking;

            internal ExportOptions GetExportOptions()
            {
                return exportOptions;
            }

            internal void SetExportOptions(ExportOptions value)
            {
                exportOptions = value;
            }

            internal string GetFileName()
            {
                return fileName;
            }

            internal void SetFileName(string value)
            {
                fileName = value;
            }

            internal string GetSavePath()
            {
                return savePath;
            }

            internal void SetSavePath(string value)
            {
                savePath = value;
            }

            internal FileAction GetPendingStep()
            {
                return pendingStep;
            }

            internal void SetPendingStep(FileAction value)
            {
                pendingStep = value;
            }

            internal FileAction GetPendingAction()
            {
                return pendingAction;
            }

            internal void SetPendingAction(FileAction value)
            {
                pendingAction = value;
            }

            public bool GetIsWorking()
            {
                return isWorking;
            }

            internal void SetIsWorking(bool value)
            {
                isWorking = value;
            }

            /// <summary>
            /// Clear all pending state.
            /// </summary>
            internal void ResetExportSettings()
            {
                // Everything except isWorking is cleared, and the names become empty strings
                // rather than null.
                SetPendingStep(FileAction.None);
                SetPendingAction(FileAction.None);
                SetFileName(string.Empty);
                SetSavePath(string.Empty);
                SetExportOptions(new ExportOptions());
            }
        }

        /// <summary>
        /// File actions waiting for a save to finish.
        /// </summary>
        internal enum FileAction
        {
            /// <summary>
            /// FileAction serves both as pending step and as pending action. None is also the
            /// default in a new ExportSettings, so with no waiting command OnFileSaved simply goes
            /// back.
            /// </summary>
            None = 0,
            Save,
            SaveNew,
            SaveCopy,
            SaveProtectedCopy,
            NewFamily,
            Protect,
            ImportGedcom,
            Open,
            Close,
            CloseToWelcome,
            Exit,
        }

        /// <summary>
        /// Screens shown after file operations.
        /// </summary>
        private enum ScreenKind
        {
            /// <summary>
            /// ShowScreen handles Start, Chart, Closed, LoadingScreen and PasswordInput.
            /// ShowActionScreen handles PasswordCreate, Saving, Cancelled and Finished. Each method
            /// sends the other's kinds to its default case.
            /// </summary>
            Start = 0,
            Chart,
            Closed,
            LoadingScreen,
            PasswordInput,
            PasswordCreate,
            Saving,
            Cancelled,
            Finished,
        }
    }
}

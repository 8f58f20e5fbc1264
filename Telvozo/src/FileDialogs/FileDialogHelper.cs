/*
 * Builds and caches the filter lists for the application's open and save file dialogs, keyed by
 * FileType, and shows those dialogs. A static constructor fills the cache through PopulateFilters
 * and subscribes to the localization manager's language-change event, so every group is rebuilt
 * with labels in the new language. ShowFileDialog looks up a group and turns it into the dialog's
 * Filter and DefaultExt strings through the nested FilterGroup. It can also attach a FileOk check:
 * OnSaveFileOk rejects names whose extension is not in the filter, and OnOpenFileOk rejects names
 * outside a fixed extension set. While the dialog is open, the shared view manager is switched to
 * a file-dialog view and restored afterwards.
 */
using App.Views;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTreeLocalization.Properties;
using FileExtensions;
using FileIo;
using Imaging;
using Localization3;
using Microsoft.Win32;
using NameFormatting;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;

namespace FileDialogs
{
    /// <summary>
    /// The class is abstract and all its members are static, so it is never instantiated. Its only
    /// state is the static filterGroups cache.
    /// </summary>
    internal abstract class FileDialogHelper
    {
        /// <summary>
        /// One FilterGroup per FileType, shared by every dialog. PopulateFilters never stores
        /// AllFamilyTreeFiles or AudioVideo, so passing either to ShowFileDialog makes the
        /// dictionary indexer throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<FileType, FilterGroup> filterGroups;

        /// <summary>
        /// The dictionary must exist before RebuildFilters writes into it. The language-change
        /// subscription is made after the first build and stays for the life of the process.
        /// </summary>
        static FileDialogHelper()
        {
            filterGroups = new Dictionary<FileType, FilterGroup>();

            RebuildFilters();

            SubscribeLanguageChanged(new EventHandler(OnLanguageChanged));
        }

        /// <summary>
        /// Rebuilding re-reads the Resources labels in the newly selected language. A dialog that
        /// is already open keeps the Filter string it was given when it was shown.
        /// </summary>
        private static void OnLanguageChanged(object sender, EventArgs e)
        {
            RebuildFilters();
        }

        /// <summary>
        /// Each block creates a fresh FilterGroup, optionally sets its label (later used as the
        /// default extension), sets its entries, and stores it through the indexer. Because the
        /// indexer replaces existing entries, repeated calls on a language change overwrite the
        /// cache instead of failing as Dictionary.Add would.
        /// </summary>
        private static void PopulateFilters()
        {
            FilterGroup filterGroup;

            filterGroup = new FilterGroup();

            // AllFiles gets a single entry. Its pattern id 137282 is reused by the AllMultimedia
            // group.
            AddFilters(filterGroup, new CompositeName[] { new CompositeName(GetAllFilesLabel(), StringTable.cwao(137282), true) });

            filterGroups[FileType.AllFiles] = filterGroup;

            filterGroup = new FilterGroup();

            // The array order is the order shown in the dialog's filter dropdown. Two entries
            // share pattern id 305766, and they are the only ones in this group created with false
            // as the third argument.
            AddFilters(filterGroup, new CompositeName[] { new CompositeName(Resources.Dialogs_AllSupportedFiles, LoadString(305270), true),
                new CompositeName(GetMyFamilyTreeFileLabel(), StringTable.cwao(305720), true),
                new CompositeName(Resources.Dialogs_AncestralQuestFilesVer1to2, LoadString(305766), false),
                new CompositeName(Resources.Dialogs_AncestralQuestFilesVer3Plus, LoadString(305780), true),
                new CompositeName(GetAncestryFilesLabel(), LoadString(305806), true),
                new CompositeName(Resources.Dialogs_FamilyShowFiles, LoadString(305834), true),
                new CompositeName(GetFhsFilesLabel(), LoadString(305876), true),
                new CompositeName(Resources.Dialogs_FamilyOrigins4to7Files, LoadString(305890), true),
                new CompositeName(GetFamilyTreeBuilderLabel(), LoadString(305904), true),
                new CompositeName(GetFtwFilesLabel(), LoadString(305948), true),
                new CompositeName(GetGaiaFilesLabel(), LoadString(305976), true),
                new CompositeName(GetGedcomFilesLabel(), LoadString(305990), true),
                new CompositeName(GetLegacyFilesLabel(), LoadString(306018), true),
                new CompositeName(GetMftDsrFilesLabel(), LoadString(306032), true),
                new CompositeName(GetPafVer2Label(), LoadString(305766), false),
                new CompositeName(GetPafVer3to5Label(), LoadString(306046), true),
                new CompositeName(GetRootsMagicLabel(), StringTable.cwao(306060), true),
                new CompositeName(Resources.Dialogs_TmgFiles, LoadString(306136), true),
                new CompositeName(GetCompressedBackupLabel(), LoadString(306192), true) });

            filterGroups[FileType.AllMyFamilyTreeFiles] = filterGroup;

            filterGroup = new FilterGroup();

            // Calling SetFilters directly here has the same effect as AddFilters, which only
            // forwards to it.
            filterGroup.SetFilters(new CompositeName[] { new CompositeName(GetMyFamilyTreeFileLabel(), LoadString(306206), true) });

            filterGroups[FileType.Merge] = filterGroup;

            filterGroup = new FilterGroup();

            filterGroup.SetFilters(new CompositeName[] { new CompositeName(Resources.Dialogs_MyFamilyTreeFile, LoadString(306206), true),
                new CompositeName(Resources.Dialogs_MyFamilyTreeFileEncrypted, LoadString(306228), true) });

            filterGroups[FileType.AllFamilyx] = filterGroup;

            filterGroup = new FilterGroup();

            // Familyx reuses pattern id 306206, the same id used by Merge and by the first
            // AllFamilyx entry.
            AddFilters(filterGroup, new CompositeName[] { new CompositeName(Resources.Dialogs_MyFamilyTreeFile, StringTable.cwao(306206), true) });

            filterGroups[FileType.Familyx] = filterGroup;

            filterGroup = new FilterGroup();

            AddFilters(filterGroup, new CompositeName[] { new CompositeName(Resources.Dialogs_MyFamilyTreeFileEncrypted, LoadString(306228), true) });

            filterGroups[FileType.Familyxs] = filterGroup;

            filterGroup = new FilterGroup();

            // The first entry reuses pattern id 305990 from the all-supported list. ExportGedcom
            // below keeps only the two remaining entries.
            AddFilters(filterGroup, new CompositeName[] { new CompositeName(GetGedcomFilesLabel(), StringTable.cwao(305990), true),
                new CompositeName(Resources.Dialogs_GedcomFiles, LoadString(306252), true),
                new CompositeName(GetGedcomFilesLabel(), LoadString(306266), true) });

            filterGroups[FileType.Gedcom] = filterGroup;

            filterGroup = new FilterGroup();

            AddFilters(filterGroup, new CompositeName[] { new CompositeName(GetGedcomFilesLabel(), StringTable.cwao(306252), true),
                new CompositeName(GetGedcomFilesLabel(), LoadString(306266), true) });

            filterGroups[FileType.ExportGedcom] = filterGroup;

            filterGroup = new FilterGroup();

            AddFilters(filterGroup, new CompositeName[] { new CompositeName(GetImageFilesLabel(), LoadString(306280), true) });

            filterGroups[FileType.Images] = filterGroup;

            filterGroup = new FilterGroup();

            // The label is set before the entries and later becomes DefaultExt through
            // BuildExtensionPattern.
            SetFilterPattern(filterGroup, LoadString(60008));

            // The decoder check runs on every rebuild, so the choice reflects what is installed at
            // that moment. A true result gives seven entries, including HEIC; a false result gives
            // the six without it.
            if (HasExtendedImageSupport(LoadString(273182)))
            {
                AddFilters(filterGroup, new CompositeName[] { new CompositeName(GetPngLabel(), LoadString(307078), true),
                    new CompositeName(GetBmpLabel(), LoadString(307092), true),
                    new CompositeName(Resources.Dialogs_GifFiles, LoadString(307106), true),
                    new CompositeName(GetJpgLabel(), LoadString(307120), true),
                    new CompositeName(Resources.Dialogs_JpegXRFiles, LoadString(307150), true),
                    new CompositeName(GetTiffLabel(), LoadString(307164), true),
                    new CompositeName(GetHeicLabel(), StringTable.cwao(307194), true) });
            }
            else
            {
                AddFilters(filterGroup, new CompositeName[] { new CompositeName(GetPngLabel(), LoadString(307078), true),
                    new CompositeName(GetBmpLabel(), LoadString(307092), true),
                    new CompositeName(GetGifLabel(), LoadString(307106), true),
                    new CompositeName(GetJpgLabel(), StringTable.cwao(307120), true),
                    new CompositeName(GetJpegXrLabel(), StringTable.cwao(307150), true),
                    new CompositeName(GetTiffLabel(), LoadString(307164), true) });
            }

            filterGroups[FileType.ExportImages] = filterGroup;

            filterGroup = new FilterGroup();

            // AllMultimedia uses a different label but the same pattern id as AllFiles.
            AddFilters(filterGroup, new CompositeName[] { new CompositeName(GetMultimediaLabel(), StringTable.cwao(137282), true) });

            filterGroups[FileType.AllMultimedia] = filterGroup;

            filterGroup = new FilterGroup();

            // SetLabel is called directly, which is exactly what SetFilterPattern does.
            filterGroup.SetLabel(LoadString(260176));

            filterGroup.SetFilters(new CompositeName[] { new CompositeName(Resources.Dialogs_HtmlFiles, StringTable.cwao(307226), true) });

            filterGroups[FileType.Html] = filterGroup;

            filterGroup = new FilterGroup();

            // Kml, Txt, Csv and Pdf each set a label, so their dialogs get a non-empty DefaultExt.
            SetFilterPattern(filterGroup, LoadString(284944));

            AddFilters(filterGroup, new CompositeName[] { new CompositeName(Resources.Dialogs_KmlFiles, LoadString(307242), true),
                new CompositeName(GetKmzLabel(), LoadString(307256), true) });

            filterGroups[FileType.Kml] = filterGroup;

            filterGroup = new FilterGroup();

            SetFilterPattern(filterGroup, StringTable.cwao(157128));

            AddFilters(filterGroup, new CompositeName[] { new CompositeName(GetTxtLabel(), LoadString(307270), true) });

            filterGroups[FileType.Txt] = filterGroup;

            filterGroup = new FilterGroup();

            SetFilterPattern(filterGroup, LoadString(197878));

            AddFilters(filterGroup, new CompositeName[] { new CompositeName(GetCsvLabel(), LoadString(307284), true) });

            filterGroups[FileType.Csv] = filterGroup;

            filterGroup = new FilterGroup();

            SetFilterPattern(filterGroup, LoadString(197890));

            AddFilters(filterGroup, new CompositeName[] { new CompositeName(GetPdfLabel(), LoadString(307298), true) });

            filterGroups[FileType.Pdf] = filterGroup;
        }

        /// <summary>
        /// Accepts the save only when the chosen name's extension appears among the patterns in the
        /// dialog's own Filter. Otherwise it warns and keeps the dialog open. Senders that are not
        /// SaveFileDialog are ignored.
        /// </summary>
        internal static void OnSaveFileOk(object sender, CancelEventArgs e)
        {
            if (!(sender is SaveFileDialog saveFileDialog)) { return; }

            // Path.GetExtension includes the leading dot and gives an empty string when the name
            // has none.
            string extension = GetExtension(GetFileName(saveFileDialog));

            // Filter alternates display text and patterns, so odd positions are patterns. For
            // example, "A|p1;p2|B|p3" yields "p1;p2" and "p3", which flatten to p1, p2 and p3. The
            // comparison is ordinal and case-sensitive, and All returns true when nothing matches,
            // which falls through to the warning.
            if (!SplitString(GetFilter(saveFileDialog), new[] { '|' })
                .Where((pattern, index) => index % 2 != 0)
                .SelectMany(pattern => pattern.Split(';'))
                .All(pattern => pattern != LoadString(39066) + extension))
            {
                return;
            }

            // The message is formatted with the rejected extension in the current culture and
            // reuses the dialog's title as its caption.
            ShowWarning(FormatMessage(GetCurrentCulture(), GetInvalidExtensionMessage(), extension), GetDialogTitle(saveFileDialog), MessageBoxButton.OK, MessageBoxImage.Exclamation);

            // Cancelling FileOk keeps the dialog open so the user can pick another name.
            e.Cancel = true;
        }

        /// <summary>
        /// Rejects an opened name unless it is outside the extension set for id 307312, or it
        /// equals the name for id 66952 when compared without regard to case.
        /// </summary>
        internal static void OnOpenFileOk(object sender, CancelEventArgs e)
        {
            if (!(sender is OpenFileDialog openFileDialog)) { return; }

            // Only the name part is tested, so the directory has no effect on the result.
            string file = GetFileNameOnly(GetFileName(openFileDialog));

            if (!FileExtensionFilter.MatchesExtension(file, LoadString(307312))) { return; }

            if (AreEqual(file, StringTable.cwao(66952))) { return; }

            // The selection is refused silently, and the dialog stays open without a message.
            SetCancel(e, true);
        }

        /// <summary>
        /// Shows an open or save dialog with the filters of the file type; the chosen paths, or
        /// null when the user cancels. With checkFileOk the mode's FileOk check runs before the
        /// dialog may close. The view shows the file dialog while it is open.
        /// </summary>
        internal static string[] ShowFileDialog(DialogMode mode, FileType fileType, string title, string fileName, string initialDirectory, bool checkFileOk)
        {
            // The mode chooses both the dialog class and the matching FileOk check.
            FileDialog dialog = mode == DialogMode.Save ? (FileDialog)new SaveFileDialog() : new OpenFileDialog();
            // Throws KeyNotFoundException for a FileType that has no cached group.
            FilterGroup filterGroup = filterGroups[fileType];
            // The handler is always created but is attached only when checkFileOk is set. The
            // finally block removes it unconditionally, which is harmless when it was never
            // attached.
            CancelEventHandler handler = mode == DialogMode.Save ? new CancelEventHandler(OnSaveFileOk) : new CancelEventHandler(OnOpenFileOk);

            SetDialogTitle(dialog, title);
            dialog.FileName = fileName;
            // A null or empty directory leaves the dialog's own default starting folder in place.
            if (!string.IsNullOrEmpty(initialDirectory))
            {
                SetInitialDirectory(dialog, initialDirectory);
            }
            SetFilter(dialog, GetFilterName(filterGroup));
            // Groups without a label produce an empty string here, so no default extension is
            // appended.
            SetDefaultExt(dialog, GetFilterPattern(filterGroup));
            if (dialog is SaveFileDialog saveFileDialog)
            {
                // Save dialogs always ask before replacing an existing file.
                SetOverwritePrompt(saveFileDialog, true);
            }
            if (checkFileOk)
            {
                dialog.FileOk += handler;
            }

            ViewManager viewManager = GetSettingsInstance();
            ViewManager.ViewKind previousView = viewManager.CurrentView;
            // The previous view is captured first so the finally block can restore it, even if
            // ShowDialog throws.
            SetCurrentView(viewManager, ViewManager.ViewKind.FileDialogShow);
            try
            {
                // ShowDialog returns a nullable bool; comparing with true treats both false and
                // null as a cancel, which returns null.
                return dialog.ShowDialog() == true ? GetFileNames(dialog) : null;
            }
            finally
            {
                RemoveFileOkHandler(dialog, handler);
                SetCurrentView(viewManager, previousView);
            }
        }

        internal static void RebuildFilters()
        {
            PopulateFilters();
        }

        internal static void SubscribeLanguageChanged(EventHandler handler)
        {
            LocalizationManager.LanguageChanged += handler;
        }

        internal static string GetAllFilesLabel()
        {
            return Resources.Dialogs_AllFiles;
        }

        /// <summary>
        /// Replaces the group's whole entry array rather than appending, so a second call discards
        /// the first.
        /// </summary>
        private static void AddFilters(FilterGroup filterGroup, CompositeName[] filters)
        {
            filterGroup.SetFilters(filters);
        }

        /// <summary>
        /// Thin wrapper over StringTable.cwao. PopulateFilters calls both forms interchangeably
        /// with the same ids.
        /// </summary>
        internal static string LoadString(int id)
        {
            return StringTable.cwao(id);
        }

        internal static string GetMyFamilyTreeFileLabel()
        {
            return Resources.Dialogs_MyFamilyTreeFile;
        }

        internal static string GetAncestryFilesLabel()
        {
            return Resources.Dialogs_AncestryFamilyTreeFilesVer9to10;
        }

        internal static string GetFhsFilesLabel()
        {
            return Resources.Dialogs_FHSFiles;
        }

        internal static string GetFamilyTreeBuilderLabel()
        {
            return Resources.Dialogs_FamilyTreeBuilderFiles;
        }

        internal static string GetFtwFilesLabel()
        {
            return Resources.Dialogs_FTWFiles;
        }

        internal static string GetGaiaFilesLabel()
        {
            return Resources.Dialogs_GaiaFamilyTreeFiles;
        }

        internal static string GetGedcomFilesLabel()
        {
            return Resources.Dialogs_GedcomFiles;
        }

        internal static string GetLegacyFilesLabel()
        {
            return Resources.Dialogs_LegacyFiles;
        }

        internal static string GetMftDsrFilesLabel()
        {
            return Resources.Dialogs_MftDSRFiles;
        }

        internal static string GetPafVer2Label()
        {
            return Resources.Dialogs_PafFilesVer2;
        }

        internal static string GetPafVer3to5Label()
        {
            return Resources.Dialogs_PafFilesVer3to5;
        }

        internal static string GetRootsMagicLabel()
        {
            return Resources.Dialogs_RootsMagicFiles;
        }

        internal static string GetCompressedBackupLabel()
        {
            return Resources.Dialogs_CompressedBackupFiles;
        }

        internal static string GetImageFilesLabel()
        {
            return Resources.Dialogs_ImageFiles;
        }

        /// <summary>
        /// Sets the group's label, which BuildExtensionPattern turns into the dialog's DefaultExt.
        /// </summary>
        private static void SetFilterPattern(FilterGroup filterGroup, string label)
        {
            filterGroup.SetLabel(label);
        }

        /// <summary>
        /// Wraps ImageHelper.IsDecoderInstalled, which chooses between the two ExportImages entry
        /// lists.
        /// </summary>
        internal static bool HasExtendedImageSupport(string extension)
        {
            return ImageHelper.IsDecoderInstalled(extension);
        }

        internal static string GetPngLabel()
        {
            return Resources.Dialogs_PngFiles;
        }

        internal static string GetBmpLabel()
        {
            return Resources.Dialogs_BmpFiles;
        }

        internal static string GetGifLabel()
        {
            return Resources.Dialogs_GifFiles;
        }

        internal static string GetJpgLabel()
        {
            return Resources.Dialogs_JpgFiles;
        }

        internal static string GetJpegXrLabel()
        {
            return Resources.Dialogs_JpegXRFiles;
        }

        internal static string GetTiffLabel()
        {
            return Resources.Dialogs_TiffFiles;
        }

        internal static string GetHeicLabel()
        {
            return Resources.Dialogs_HeicFiles;
        }

        internal static string GetMultimediaLabel()
        {
            return Resources.Dialogs_MultimediaFiles;
        }

        internal static string GetKmzLabel()
        {
            return Resources.Dialogs_KmzFiles;
        }

        internal static string GetTxtLabel()
        {
            return Resources.Dialogs_TxtFiles;
        }

        internal static string GetCsvLabel()
        {
            return Resources.Dialogs_CsvFiles;
        }

        internal static string GetPdfLabel()
        {
            return Resources.Dialogs_PdfFiles;
        }

        internal static void SetDialogTitle(FileDialog dialog, string title)
        {
            dialog.Title = title;
        }

        internal static void SetInitialDirectory(FileDialog dialog, string directory)
        {
            dialog.InitialDirectory = directory;
        }

        /// <summary>
        /// Produces the full Filter string, with display text and patterns alternating.
        /// </summary>
        private static string GetFilterName(FilterGroup filterGroup)
        {
            return filterGroup.BuildDisplayName();
        }

        /// <summary>
        /// Produces the default extension, which is empty for groups without a label.
        /// </summary>
        private static string GetFilterPattern(FilterGroup filterGroup)
        {
            return filterGroup.BuildExtensionPattern();
        }

        internal static void SetDefaultExt(FileDialog dialog, string defaultExt)
        {
            dialog.DefaultExt = defaultExt;
        }

        internal static void SetOverwritePrompt(SaveFileDialog dialog, bool overwritePrompt)
        {
            dialog.OverwritePrompt = overwritePrompt;
        }

        internal static void SetFilter(FileDialog dialog, string filter)
        {
            dialog.Filter = filter;
        }

        internal static ViewManager GetSettingsInstance()
        {
            return ViewManager.Instance;
        }

        /// <summary>
        /// Called from ShowFileDialog's finally block so the dialog instance does not keep a
        /// reference to the FileOk handler.
        /// </summary>
        internal static void RemoveFileOkHandler(FileDialog dialog, CancelEventHandler handler)
        {
            dialog.FileOk -= handler;
        }

        /// <summary>
        /// Used twice by ShowFileDialog: once to enter the file-dialog view and once to restore the
        /// saved one.
        /// </summary>
        internal static void SetCurrentView(ViewManager viewManager, ViewManager.ViewKind view)
        {
            viewManager.CurrentView = view;
        }

        internal static string[] GetFileNames(FileDialog dialog)
        {
            return dialog.FileNames;
        }

        internal static string GetFileName(FileDialog dialog)
        {
            return dialog.FileName;
        }

        internal static string GetExtension(string path)
        {
            return Path.GetExtension(path);
        }

        internal static string GetFilter(FileDialog dialog)
        {
            return dialog.Filter;
        }

        /// <summary>
        /// Called by OnSaveFileOk with '|' to break the Filter string into display-text and pattern
        /// slots.
        /// </summary>
        internal static string[] SplitString(string text, char[] separators)
        {
            return text.Split(separators);
        }

        internal static CultureInfo GetCurrentCulture()
        {
            return CultureInfo.CurrentCulture;
        }

        internal static string GetInvalidExtensionMessage()
        {
            return Resources.Dialogs_NotAValidExtension;
        }

        internal static string FormatMessage(IFormatProvider provider, string format, object argument)
        {
            return string.Format(provider, format, argument);
        }

        internal static string GetDialogTitle(FileDialog dialog)
        {
            return dialog.Title;
        }

        internal static MessageBoxResult ShowWarning(string message, string title, MessageBoxButton button, MessageBoxImage image)
        {
            return global::MessageBox.WPFMessageBox.Show(message, title, button, image);
        }

        internal static string GetFileNameOnly(string path)
        {
            return Path.GetFileName(path);
        }

        /// <summary>
        /// Case-insensitive comparison used by OnOpenFileOk for its single accepted name.
        /// </summary>
        internal static bool AreEqual(string a, string b)
        {
            return FileHelpers.EqualsIgnoreCase(a, b);
        }

        internal static void SetCancel(CancelEventArgs e, bool cancel)
        {
            e.Cancel = cancel;
        }

        /// <summary>
        /// Holds one dialog's entry list plus an optional label. The label drives the default
        /// extension; the entries drive the Filter text. Every group built in PopulateFilters sets
        /// its entries, so BuildDisplayName always has an array to walk.
        /// </summary>
        private class FilterGroup
        {
            private string label;

            private CompositeName[] filters;

            internal string GetLabel() { return this.label; }

            internal void SetLabel(string a) { this.label = a; }

            internal CompositeName[] GetFilters() { return this.filters; }

            internal void SetFilters(CompositeName[] a) { this.filters = a; }

            /// <summary>
            /// For each entry it appends two strings, the display name and then its joined
            /// patterns, and finally joins everything with one separator. Two entries therefore
            /// give a four-element list: name1, patterns1, name2, patterns2. OnSaveFileOk depends
            /// on this alternation when it reads patterns from odd positions.
            /// </summary>
            internal string BuildDisplayName()
            {
                CompositeName[] names;
                List<string> strs;

                strs = new List<string>();

                names = this.GetFilters();

                for (int i = 0; i < names.Length; i++)
                {
                    CompositeName name = names[i];

                    strs.Add(name.DisplayName);

                    // Each name part gets the same prefix before the parts of one entry are joined
                    // into that entry's pattern text.
                    strs.Add(JoinStrings(StringTable.cwao(20702), ((IEnumerable<string>)name.GetNameParts())
                        .Select(part => ConcatStrings(LoadStringResource(268446), part))
                        .ToArray()));
                }

                return JoinStrings(StringTable.cwao(11892), ToStringArray(strs));
            }

            internal string BuildExtensionPattern()
            {
                // A null or empty label returns an empty string instead of a bare prefix.
                if (IsNullOrEmptyString(GetLabel())) { return string.Empty; }

                return ConcatStrings(LoadStringResource(9712), GetLabel());
            }

            internal static string JoinStrings(string separator, string[] values)
            {
                return string.Join(separator, values);
            }

            internal static string[] ToStringArray(List<string> list)
            {
                return list.ToArray();
            }

            internal static bool IsNullOrEmptyString(string value)
            {
                return string.IsNullOrEmpty(value);
            }

            internal static string LoadStringResource(int id)
            {
                return StringTable.cwao(id);
            }

            internal static string ConcatStrings(string a, string b)
            {
                return string.Concat(a, b);
            }
        }

        /// <summary>
        /// Not every value has a cached group: AllFamilyTreeFiles and AudioVideo are never
        /// populated. Gedcom and ExportGedcom, and Images and ExportImages, are separate groups
        /// with different entry lists.
        /// </summary>
        internal enum FileType
        {
            AllFiles, AllFamilyTreeFiles, AllMyFamilyTreeFiles, AllFamilyx, Familyx, Familyxs,
            Gedcom, ExportGedcom, AudioVideo, Images, ExportImages, Html, Kml, Merge, Txt, Csv,
            Pdf, AllMultimedia
        }

        /// <summary>
        /// Whether the dialog opens existing files or saves a new one.
        /// </summary>
        internal enum DialogMode
        {
            Open, Save
        }
    }
}

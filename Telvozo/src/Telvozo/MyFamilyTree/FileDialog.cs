/*
 * Shows the application's Win32 open and save file dialogs, configured by a named file type. A
 * static constructor fills a table once, mapping each file type to its list of filters and, for
 * some, the extension used as the dialog's default. ShowDialog looks up that entry, turns the
 * filters into a WPF filter string, and attaches an OK handler that depends on the mode. In Save
 * mode, a per-call DialogProfile rejects names whose extension is not in the allowed filters. In
 * custom mode, files with one particular extension are refused unless their name matches an
 * expected one. The view manager is set to a showing state before the modal call and to a
 * closing-animation state after it, and the result is the chosen path or paths, or null on cancel.
 */
using MessageBox;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
    using Localization = Telvozo.MyFamilyTreeLocalization;

    internal static partial class FileDialog
    {
        #region Enums

        /// <summary>
        /// Selects the filter set passed to ShowDialog. Only values given an entry in the static
        /// constructor can be used: AllFamilyTreeFiles, Family and AudioVideo have none, so
        /// ShowDialog throws KeyNotFoundException for them.
        /// </summary>
        internal enum FileType
        {
            AllFiles,
            AllFamilyTreeFiles,
            AllMyFamilyTreeFiles,
            AllFamilyx,
            Familyx,
            Familyxs,
            Fhs,
            Paf,
            Family,
            Gedcom,
            AudioVideo,
            Images,
            ExportImages,
            Html,
            Kml,
            Xps,
            Merge,
            Txt,
            Csv,
            Png,
            AllMultimedia
        }

        #endregion Enums

        #region Fields
        
        // Representative file types with their extension that can be used to describe them in the dialog
        private static readonly Dictionary<FileType, FileTypeInformation> fileTypeMapping;

        #endregion Fields

        #region Type Constructors

        /// <summary>
        /// Runs once, before the first use of FileDialog, so every dialog shares the same filter
        /// table. Entries without fileTypeTitle give an empty default extension, so the dialog
        /// appends nothing to a typed name.
        /// </summary>
        static FileDialog()
        {
            fileTypeMapping = new Dictionary<FileType, FileTypeInformation>();
            fileTypeMapping[FileType.AllFiles] = new FileTypeInformation
            {
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_AllFiles, "*.*", true)
                }
            };
            // Offers the plain and encrypted tree formats as two separate filters, so the user
            // picks one at a time.
            fileTypeMapping[FileType.AllFamilyx] = new FileTypeInformation
            {
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_MyFamilyTreeFile, Constants.FileExtension, true),
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_MyFamilyTreeFileEncrypted, Constants.FileExtensionSecure, true)
                }
            };
            fileTypeMapping[FileType.Paf] = new FileTypeInformation
            {
                fileTypeTitle = Constants.FileExtensionPaf,
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_PAFFiles, Constants.FileExtensionsPaf, true)
                }
            };
            fileTypeMapping[FileType.Images] = new FileTypeInformation
            {
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_ImageFiles, Imaging.ImageHelper.SupportedFiles, true)
                }
            };
            // ZipFileHelper.IsAvailable is read only here, once, so the compressed variant is
            // either always offered or never offered for the rest of the run.
            fileTypeMapping[FileType.Kml] = new FileTypeInformation
            {
                fileTypeTitle = Constants.FileExtensionKml,
                AllowedFilesInformation = (ZipFileHelper.IsAvailable
                    ? new FileDialogFilter[]
                    {
                        new FileDialogFilter(Localization.Properties.Resources.Dialogs_KmlFiles, Constants.FileExtensionsKml, true),
                        new FileDialogFilter(Localization.Properties.Resources.Dialogs_KmzFiles, Constants.FileExtensionKmz, true)
                    }
                    : new FileDialogFilter[]
                    {
                        new FileDialogFilter(Localization.Properties.Resources.Dialogs_KmlFiles, Constants.FileExtensionsKml, true)
                    })
            };
            fileTypeMapping[FileType.Xps] = new FileTypeInformation
            {
                fileTypeTitle = Constants.FileExtensionXps,
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_XpsFiles, Constants.FileExtensionsXps, true)
                }
            };
            fileTypeMapping[FileType.Gedcom] = new FileTypeInformation
            {
                fileTypeTitle = Constants.FileExtensionGedcom,
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_GedcomFiles, Constants.FileExtensionsGedcom, true)
                }
            };
            // Uses a single combined filter, so the merge dialog shows no per-format choices.
            fileTypeMapping[FileType.Merge] = new FileTypeInformation
            {
                fileTypeTitle = Constants.FileExtensionMerge,
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_AllSupportedFiles, Constants.SupportedFilesMerge, true)
                }
            };
            // Lists a combined filter first, which makes it the one selected when the dialog
            // opens, followed by the individual formats. There is no fileTypeTitle, so no default
            // extension is set.
            fileTypeMapping[FileType.AllMyFamilyTreeFiles] = new FileTypeInformation
            {
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_AllSupportedFiles, Constants.SupportedFilesInput, true),
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_MyFamilyTreeFile, Constants.FileExtensionsInput, true),
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_PAFFiles, Constants.FileExtensionsPaf, true),
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_FHSFiles, Constants.FileExtensionsFhs, true),
                }
            };
            fileTypeMapping[FileType.Fhs] = new FileTypeInformation
            {
                fileTypeTitle = Constants.FileExtensionFhs,
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_FHSFiles, Constants.FileExtensionsFhs, true)
                }
            };
            fileTypeMapping[FileType.Html] = new FileTypeInformation
            {
                fileTypeTitle = Constants.FileExtensionHtml,
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_HtmlFiles, Constants.FileExtensionsHtml, true)
                }
            };
            fileTypeMapping[FileType.Txt] = new FileTypeInformation
            {
                fileTypeTitle = Constants.FileExtensionTxt,
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_TxtFiles, Constants.FileExtensionsTxt, true)
                }
            };
            fileTypeMapping[FileType.Csv] = new FileTypeInformation
            {
                fileTypeTitle = Constants.FileExtensionCsv,
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_CsvFiles, Constants.FileExtensionsCsv, true)
                }
            };
            fileTypeMapping[FileType.Png] = new FileTypeInformation
            {
                fileTypeTitle = Constants.FileExtensionPng,
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_PngFiles, Constants.FileExtensionsPng, true)
                }
            };
            // The default extension is the PNG one even though four other image formats are
            // offered. In Save mode, a name typed without an extension gets that default, while
            // names with any listed extension are kept as typed.
            fileTypeMapping[FileType.ExportImages] = new FileTypeInformation
            {
                fileTypeTitle = Constants.FileExtensionPng,
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_PngFiles, Constants.FileExtensionsPng, true),
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_JpgFiles, Constants.FileExtensionJpg, true),
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_BmpFiles, Constants.FileExtensionBmp, true),
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_GifFiles, Constants.FileExtensionGif, true),
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_TiffFiles, Constants.FileExtensionTif, true)
                }
            };
            fileTypeMapping[FileType.Familyxs] = new FileTypeInformation
            {
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_MyFamilyTreeFileEncrypted, Constants.FileExtensionSecure, true)
                }
            };
            fileTypeMapping[FileType.Familyx] = new FileTypeInformation
            {
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_MyFamilyTreeFile, Constants.FileExtension, true)
                }
            };
            fileTypeMapping[FileType.AllMultimedia] = new FileTypeInformation
            {
                AllowedFilesInformation = new FileDialogFilter[]
                {
                    new FileDialogFilter(Localization.Properties.Resources.Dialogs_MultimediaFiles, Constants.AllFilesMask, true)
                }
            };
        }

        #endregion Type Constructors

        #region Methods

        /// <summary>
        /// Returns one path for Save and custom mode, every selected path for Open, and null on
        /// cancel or for any other mode. The owner defaults to the application's main window, so
        /// the dialog is modal to it.
        /// </summary>
        internal static string[] ShowDialog(FileDialogMode mode, FileType fileType, object title, object currentDirectory, Window owner = null)
        {
            // A fresh profile per call means the Save handler checks against this call's filters
            // and shows this call's title.
            var dialog = new DialogProfile();
            Microsoft.Win32.FileDialog dialog2 = default;

            // A direct cast: a null title stays null, while a non-string title throws
            // InvalidCastException.
            dialog.title = (string)title;
            if (owner == null)
            {
                owner = Application.Current.MainWindow;
            }

            switch (mode)
            {
                case FileDialogMode.Open:
                    // Only Open mode allows more than one file to be selected, which is why it
                    // alone returns FileNames.
                    dialog2 = new OpenFileDialog();
                    (dialog2 as OpenFileDialog).Multiselect = true;
                    break;

                case FileDialogMode.Save:
                    dialog2 = new SaveFileDialog();
                    break;
                case FileDialogMode.CustomDialog:
                    // Custom mode uses an open dialog but without multiselect, so it yields one
                    // path like Save does.
                    dialog2 = new OpenFileDialog();
                    break;
            }
            if (dialog2 != null)
            {
                dialog2.Title = dialog.title;
                dialog2.InitialDirectory = (string)currentDirectory;
            }
            // Throws KeyNotFoundException for a file type with no entry in the table.
            dialog.fileTypeInformation = fileTypeMapping[fileType];

            List<string> list = new List<string>();
            int i = 0;
            // Builds the list in alternating description, pattern order, as the WPF Filter
            // property expects "description|pattern" pairs. Each pattern joins every extension of
            // one filter, each prefixed with the wildcard, so a filter with two extensions becomes
            // one pattern covering both.
            while (i < dialog.fileTypeInformation.AllowedFilesInformation.Length)
            {
                FileDialogFilter item = dialog.fileTypeInformation.AllowedFilesInformation[i];
                list.Add(item.DisplayName);
                list.Add(string.Join(Constants.FilterPatternSeparator, item.Extensions.Select(x => Constants.WildcardPrefix + x).ToArray()));
                i++;
            }

            // Reached only when the mode matched no case above, so no dialog is shown.
            if (dialog2 == null)
            {
                return null;
            }
            dialog2.Filter = string.Join("|", list.ToArray());

            // Prefixes the delimiter to fileTypeTitle. An empty or null title gives an empty
            // default extension.
            dialog2.DefaultExt = !string.IsNullOrEmpty(dialog.fileTypeInformation.fileTypeTitle) ? string.Concat(Constants.ExtensionDelimiter, dialog.fileTypeInformation.fileTypeTitle) : string.Empty;

            if (mode == FileDialogMode.Save)
            {
                // Must be attached before ShowDialog. Setting Cancel in the handler keeps the
                // dialog open so the user can choose another name.
                dialog2.FileOk += new CancelEventHandler(dialog.OnSaveFileDialogOk);
            }
            else if (mode == FileDialogMode.CustomDialog)
            {
                // Only the expected file is accepted among files of its type
                dialog2.FileOk += (sender, e) =>
                {
                    // The file name is taken without its folder and upper-cased with the invariant
                    // culture before being compared to the expected name. Files whose extension is
                    // not the custom-dialog one are never refused here.
                    string fileName = Path.GetFileName((sender as OpenFileDialog)?.FileName);
                    if (FileExtensions.FileExtensionFilter.MatchesExtension(fileName, Constants.CustomDialogExtension)
                        && fileName?.ToUpperInvariant() != Constants.CustomDialogFileName)
                    {
                        e.Cancel = true;
                    }
                };
            }
            // The view state is set on both sides of the blocking ShowDialog call, so the second
            // assignment runs only after the dialog has closed.
            FileDialogViewManager.Instance.CurrentView = FileDialogViewManager.FileDialogView.FileDialogShow;
            bool? flag = dialog2.ShowDialog(owner);
            FileDialogViewManager.Instance.CurrentView = FileDialogViewManager.FileDialogView.FileDialogCloseAnimation;

            if (mode == FileDialogMode.CustomDialog || mode == FileDialogMode.Save)
            {
                // The nullable result is read directly with .Value, and false means the user
                // cancelled.
                if (flag.Value)
                {
                    return new string[]
                    {
                        dialog2.FileName
                    };
                }
                return null;
            }
            if (mode == FileDialogMode.Open)
            {
                if (flag.Value)
                {
                    return dialog2.FileNames;
                }
                return null;
            }
            return null;
        }

        #endregion Methods

        #region Classes and Structs

        /// <summary>
        /// Holds one table entry: the filters shown in the dialog and the optional extension from
        /// which DefaultExt is built.
        /// </summary>
        private class FileTypeInformation
        {
            #region Fields

            private string fileTypeTitleValue;
            private FileDialogFilter[] fileTypeFilter;

            #endregion Fields

            #region Properties

            /// <summary>
            /// Gets or sets the filters defining the file types
            /// that are allowed in the dialog.
            /// </summary>
            internal FileDialogFilter[] AllowedFilesInformation
            {
                get => fileTypeFilter;
                set => fileTypeFilter = value;
            }

            /// <summary>
            /// Gets or sets the extension from which the dialog's default extension is built.
            /// </summary>
            internal string fileTypeTitle
            {
                get => fileTypeTitleValue;
                set => fileTypeTitleValue = value;
            }

            #endregion Properties
        }

        /// <summary>
        /// Carries the per-call file type entry and title that the Save handler needs, because the
        /// handler is a method on this instance rather than a lambda.
        /// </summary>
        private sealed class DialogProfile
        {
            #region Fields
            
            public FileDialog.FileTypeInformation fileTypeInformation;
            public string title;
            #endregion Fields
            #region Methods

            /// <summary>
            /// Called when the "OK" (Save) button is clicked.
            /// </summary>
            /// <param name="sender">The object sending this event.</param>
            /// <param name="e">The cancel event information</param>
            internal void OnSaveFileDialogOk(object sender, CancelEventArgs e)
            {
                // A name with no extension gives an empty string here, which matches no allowed
                // extension and so is rejected.
                string chosenExtension = Path.GetExtension((sender as SaveFileDialog)?.FileName);

                // Extensions are grouped into batches and flattened back into one sequence
                // covering every extension of every filter. The name is accepted as soon as the
                // delimiter plus any of them equals the chosen extension. Because the comparison
                // is ordinal, a case that differs from the listed extension does not match.
                if (!fileTypeInformation.AllowedFilesInformation
                    .SelectMany(t => LinqExtensions.Batch(t.Extensions, 59).SelectMany(s => s?.ToList()))
                    .All(s => Constants.ExtensionDelimiter + s != chosenExtension))
                {
                    return;
                }

                // Shows the rejected extension in the message and uses the dialog's own title as
                // the caption.
                WPFMessageBox.Show(string.Format(Localization.Properties.Resources.Dialogs_NotAValidExtension, chosenExtension), title,
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                // Cancelling the FileOk event leaves the save dialog open instead of returning the
                // name.
                e.Cancel = true;
            }

            #endregion Methods
        }
        #endregion Classes and Structs
    }
}

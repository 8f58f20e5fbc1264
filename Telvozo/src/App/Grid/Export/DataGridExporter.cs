/*
 * Exports every row of a WPF DataGrid, with its column headers, to a UTF-16 text file by copying
 * through the system clipboard. ExportGridToFile saves the grid's selection mode and clipboard
 * copy mode, switches them so that a select-all and the Copy command capture the whole grid, then
 * splits the clipboard text into lines, keeps the non-blank ones and writes them out. The grid's
 * original modes are restored and its selection cleared whether or not the export fails. The
 * remaining one-line members cast their object arguments and forward to the WPF, clipboard, string
 * and file calls used by the export.
 */
using System.IO;

using System.Windows.Input;

using System.Windows.Controls;

using System.Text;

using System.Windows;

using System.Linq;

using System;

namespace App.Grid.Export
{
    /// <summary>DataGrid->File: exports the full content of a grid, including headers, by way of the clipboard.</summary>
    internal abstract class DataGridExporter
    {
        /// <summary>Copy all rows of a <see cref="DataGrid"/> via <see cref="ApplicationCommands.Copy"/>, drop blank lines, and write the result to a Unicode text file.</summary>
        /// <param name="targetDataGrid">The target <see cref="DataGrid"/>.</param>
        /// <param name="exportFileName">The file-name of the export file.</param>
        /// <returns><see langword="true"/> if the export succeeded; <see langword="false"/> if it failed and the export file was deleted.</returns>
        internal static bool ExportGridToFile(object targetDataGrid, object exportFileName)
        {
            #region Declare (and optionally initialize) locals

            System.Windows.Controls.DataGridSelectionMode originalSelectionMode = default(System.Windows.Controls.DataGridSelectionMode);
            System.Text.StringBuilder sbClipContent = default(System.Text.StringBuilder);
            string[] rgClipLines = default(string[]);
            int i = default(int);
            System.IO.StreamWriter exportFileWriter = default(System.IO.StreamWriter);
            // Starts false, so any path that never reaches the success assignment reports failure.
            bool blnResultSuccess = default(bool);

            #endregion Declare (and optionally initialize) locals

            #region Capture the user's original DataGridSelectionMode, and set a temporary mode

            // The original mode is saved first, because the finally block needs it to undo the
            // temporary Extended mode.
            originalSelectionMode = GetSelectionMode(targetDataGrid);
            SetSelectionMode(targetDataGrid, DataGridSelectionMode.Extended);
            // MultiSelector.SelectAll only works when several items may be selected, which is why
            // Extended is set on the line before.
            SelectAllItems(targetDataGrid);

            #endregion Capture the user's original DataGridSelectionMode, and set a temporary mode

            #region Set temporary DataGridClipboardCopyMode

            System.Windows.Controls.DataGridClipboardCopyMode originalCopyMode = ((System.Windows.Controls.DataGrid)targetDataGrid).ClipboardCopyMode;
            // IncludeHeader makes the first copied line hold the column headers, so the file
            // starts with them.
            SetClipboardCopyMode(targetDataGrid, DataGridClipboardCopyMode.IncludeHeader);

            #endregion Set temporary DataGridClipboardCopyMode

            #region TRY

            try
            {
                try
                {
                    #region Clear the Clipboard before the copy

                    // Clearing first means the text read after the copy can only come from this
                    // copy.
                    ClearClipboard();

                    #endregion Clear the Clipboard before the copy

                    #region Invoke the ApplicationCommands.Copy command to place the grid content on the clipboard

                    // Passing the grid as the command target makes it copy its current selection,
                    // which is every row.
                    ExecuteCommand(ApplicationCommands.Copy, null, targetDataGrid);

                    #endregion Invoke the ApplicationCommands.Copy command to place the grid content on the clipboard

                    #region sbClipContent, rgClipLines

                    // Source the current Clipboard text, which was just populated by the copy command.
                    object text = GetClipboardText();

                    sbClipContent = new System.Text.StringBuilder();

                    // Split the clipboard text into lines.
                    rgClipLines = (string[])SplitByChars(text, ConvertToCharArray(GetNewLineText()));

                    #endregion sbClipContent, rgClipLines

                    #region Line-by-line pass; blank lines are dropped

                    for (i = 0; i < rgClipLines.Length; i++)
                    {
                        string currentLine = rgClipLines[i];

                        // Keep only lines that hold something besides separators and whitespace.
                        if (!string.IsNullOrWhiteSpace((string)ReplaceOrdinal(currentLine, GetResourceString(135394), string.Empty, System.StringComparison.Ordinal)))
                        {
                            // AppendLine adds Environment.NewLine after each kept line, so the
                            // buffer ends with a line break.
                            AppendLineTo(sbClipContent, currentLine);
                        }
                    }

                    #endregion Line-by-line pass; blank lines are dropped

                    #region Remove the temporary content from the Clipboard

                    Clipboard.Clear();

                    #endregion Remove the temporary content from the Clipboard

                    #region Write the export file

                    App.OneDriveFiles.FileAvailabilityChecker.RecordFileUsage((string)exportFileName);

                    // The false argument overwrites any existing file, and Encoding.Unicode writes
                    // UTF-16 little-endian text.
                    exportFileWriter = new System.IO.StreamWriter((string)exportFileName, false, (System.Text.Encoding)GetUnicodeEncoding());

                    try
                    {
                        // WriteLine writes the StringBuilder's text followed by one more newline,
                        // after the newline already ending the buffer.
                        WriteLineTo(exportFileWriter, sbClipContent);
                    }
                    finally
                    {
                        if (exportFileWriter != null)
                        {
                            // Disposing flushes the buffered text and closes the file, even when
                            // the write throws.
                            DisposeObject(exportFileWriter);
                        }
                    }

                    #endregion Write the export file

                    blnResultSuccess = true;
                }

                #region CATCH and handle errors

                catch
                {
                    // Clean up on error; remove any possibly-corrupted export file.
                    DeleteFile(exportFileName);

                    blnResultSuccess = false;
                }

                #endregion CATCH and handle errors
            }
            finally
            {
                #region Restore the grid's copy mode, selection and selection mode

                SetClipboardCopyMode(targetDataGrid, originalCopyMode);

                // Selection is cleared before the original mode returns, so a Single mode is never
                // set over many selected rows.
                UnselectAllCells2(targetDataGrid);

                SetSelectionMode(targetDataGrid, originalSelectionMode);

                #endregion Restore the grid's copy mode, selection and selection mode
            }

            #endregion TRY

            return blnResultSuccess;
        }

        internal static System.Windows.Controls.DataGridSelectionMode GetSelectionMode(object a) => ((System.Windows.Controls.DataGrid)a).SelectionMode;

        internal static void SetSelectionMode(object a, System.Windows.Controls.DataGridSelectionMode b) => ((System.Windows.Controls.DataGrid)a).SelectionMode = b;

        /// <summary>
        /// The cast to MultiSelector lets the base class's SelectAll be called on the grid.
        /// </summary>
        internal static void SelectAllItems(object a) => ((System.Windows.Controls.Primitives.MultiSelector)a).SelectAll();

        internal static void SetClipboardCopyMode(object a, System.Windows.Controls.DataGridClipboardCopyMode b) => ((System.Windows.Controls.DataGrid)a).ClipboardCopyMode = b;

        internal static void ClearClipboard() => System.Windows.Clipboard.Clear();

        /// <summary>
        /// The first argument must be a RoutedCommand and the third an IInputElement, or the casts
        /// throw.
        /// </summary>
        internal static void ExecuteCommand(object a, object b, object c) => ((System.Windows.Input.RoutedCommand)a).Execute(b, (System.Windows.IInputElement)c);

        internal static object GetClipboardText() => System.Windows.Clipboard.GetText();

        internal static object GetNewLineText() => System.Environment.NewLine;

        internal static object ConvertToCharArray(object a) => ((string)a).ToCharArray();

        /// <summary>
        /// Each char in the array acts as its own separator, and empty entries are kept.
        /// </summary>
        internal static object SplitByChars(object a, object b) => ((string)a).Split((char[])b);

        internal static object GetResourceString(int a) => Localization3.StringTable.cwao(a);

        internal static object ReplaceOrdinal(object a, object b, object c, System.StringComparison d) => StringExtensions.StringHelpers.ReplaceWith((string)a, (string)b, (string)c, d);

        internal static object AppendLineTo(object a, object b) => ((System.Text.StringBuilder)a).AppendLine((string)b);

        internal static object GetUnicodeEncoding() => System.Text.Encoding.Unicode;

        internal static void WriteLineTo(object a, object b) => ((System.IO.TextWriter)a).WriteLine(b);

        internal static void DisposeObject(object a) => ((System.IDisposable)a).Dispose();

        /// <summary>
        /// The name is passed as the untyped object the caller received.
        /// </summary>
        internal static void DeleteFile(object a) => FileIo.FileHelpers.DeleteFileIfNotBlank(a);

        internal static void UnselectAllCells2(object a) => ((System.Windows.Controls.DataGrid)a).UnselectAllCells();
    }
}

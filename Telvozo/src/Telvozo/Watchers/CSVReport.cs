/*
 * Writes the full contents of a WPF DataGrid, headers included, to a file by copying it through
 * the system clipboard. Export switches the grid to extended selection, selects everything and
 * turns on header copying. It then runs the Copy command, reads the clipboard text back, keeps
 * only lines with content and writes them as UTF-16. A finally block undoes the grid changes
 * whether or not the write succeeds. The small wrapper methods each perform one grid, clipboard or
 * file step.
 */
using MyFamilyTree.Factories;
using System;
using System.Text;
using System.Windows.Input;

namespace Telvozo.Watchers
{
    internal static class CSVReport
    {        
        #region Private Methods

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool Export(object asset, object second)
        {
            System.Windows.Controls.DataGridSelectionMode selectionMode = System.Windows.Controls.DataGridSelectionMode.Single;
            bool retVal = false;

            // Saved before any change so the finally block can put it back.
            selectionMode = VisitDistributedTokenizer(asset);

            // Extended mode lets SelectAll below select every row rather than one.
            GetDistributedTokenizer(asset, System.Windows.Controls.DataGridSelectionMode.Extended);

            SearchDistributedTokenizer(asset);

            // IncludeHeader makes the copied text start with the column headers.
            SetupDistributedTokenizer(asset, System.Windows.Controls.DataGridClipboardCopyMode.IncludeHeader);

            try
            {
                // Clearing first means the text read back comes from this copy, not from whatever
                // the clipboard already held.
                ComputeDistributedTokenizer();

                object copyCommand = PushDistributedTokenizer();

                // Executes Copy with the grid as target, so the grid handles it using the
                // selection and copy mode set above.
                RunDistributedTokenizer(copyCommand, null, asset);

                object copiedText = FillDistributedTokenizer();

                // Splitting on each newline character separately turns a "\r\n" pair into an empty
                // entry between lines; the filter below drops those.
                string[] copiedLines = ((string)copiedText).Split(Environment.NewLine.ToCharArray());

                StringBuilder fileContent = new StringBuilder();

                foreach (var line in copiedLines)
                {
                    string lineVal = line;

                    // A line is kept only if non-whitespace remains after every occurrence of the
                    // string from SetDistributedTokenizer(161810) is removed; kept lines are
                    // written unchanged.
                    if (!string.IsNullOrWhiteSpace(lineVal.Replace((string)SetDistributedTokenizer(161810), string.Empty)))
                    {
                        fileContent.AppendLine(line);
                    }
                }

                // Clears the clipboard again so the grid text does not stay there after the
                // export.
                ComputeDistributedTokenizer();

                ReadDistributedTokenizer(second);

                // append false overwrites an existing file, and Encoding.Unicode writes UTF-16
                // little-endian with a byte order mark.
                using (var file = new System.IO.StreamWriter((string)second, false, System.Text.Encoding.Unicode))
                {
                    file.WriteLine(fileContent); // Write the file.
                }

                retVal = true;
            }
            catch
            {
                // Any exception inside the try deletes the target path and turns into a false
                // result instead of propagating. Exceptions in the setup steps before the try are
                // not caught, and the finally block does not run for them.
                VerifyDistributedTokenizer(second);
                retVal = false;
            }
            finally
            {
                // Runs after success and after failure: turns header copying off, clears the
                // selection, then restores the saved selection mode.
                SetupDistributedTokenizer(asset, System.Windows.Controls.DataGridClipboardCopyMode.None);
                LoginDistributedTokenizer(asset);
                GetDistributedTokenizer(asset, selectionMode);
            }

            return retVal;
        }

        #endregion

        #region Dependencies

        internal static System.Windows.Controls.DataGridSelectionMode VisitDistributedTokenizer(object a)
        {
            return ((System.Windows.Controls.DataGrid)a).SelectionMode;
        }

        internal static void GetDistributedTokenizer(object a, System.Windows.Controls.DataGridSelectionMode b)
        {
            ((System.Windows.Controls.DataGrid)a).SelectionMode = b;
        }

        internal static void SearchDistributedTokenizer(object a)
        {
            ((System.Windows.Controls.Primitives.MultiSelector)a).SelectAll();
        }

        internal static void SetupDistributedTokenizer(object a, System.Windows.Controls.DataGridClipboardCopyMode b)
        {
            ((System.Windows.Controls.DataGrid)a).ClipboardCopyMode = b;
        }

        internal static void ComputeDistributedTokenizer()
        {
            System.Windows.Clipboard.Clear();
        }

        internal static object PushDistributedTokenizer()
        {
            return System.Windows.Input.ApplicationCommands.Copy;
        }

        /// <summary>
        /// Execute raises the routed command's events starting at the given target; b is the
        /// command parameter, null in Export.
        /// </summary>
        internal static void RunDistributedTokenizer(object a, object b, object c)
        {
            ((System.Windows.Input.RoutedCommand)a).Execute(b, (System.Windows.IInputElement)c);
        }

        internal static object FillDistributedTokenizer()
        {
            return System.Windows.Clipboard.GetText();
        }

        internal static object PrintDistributedTokenizer()
        {
            return System.Environment.NewLine;
        }

        internal static object SelectDistributedTokenizer(object a)
        {
            return ((string)a).ToCharArray();
        }

        internal static object LogoutDistributedTokenizer(object a, object b)
        {
            return ((string)a).Split(((char[])b));
        }

        internal static object SetDistributedTokenizer(int info_Y)
        {
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        internal static object StartDistributedTokenizer(object a, object b, object c)
        {
            return ((string)a).Replace(((string)b), ((string)c));
        }

        internal static bool ResolveDistributedTokenizer(object a)
        {
            return string.IsNullOrWhiteSpace((string)a);
        }

        internal static object NewDistributedTokenizer(object a, object b)
        {
            return ((System.Text.StringBuilder)a).AppendLine(((string)b));
        }

        internal static void ReadDistributedTokenizer(object a)
        {
            MockServiceFactory.SortValue(a);
        }

        internal static object MapDistributedTokenizer()
        {
            return System.Text.Encoding.Unicode;
        }

        internal static void ManageDistributedTokenizer(object a, object b)
        {
            ((System.IO.TextWriter)a).WriteLine(b);
        }

        internal static void RemoveDistributedTokenizer(object a)
        {
            ((System.IDisposable)a).Dispose();
        }

        internal static void VerifyDistributedTokenizer(object a)
        {
            Telvozo.Services.FileSystemHelper.DeleteFile(a);
        }

        internal static void LoginDistributedTokenizer(object a)
        {
            ((System.Windows.Controls.DataGrid)a).UnselectAllCells();
        }

        internal static bool FlushDistributedTokenizer()
        {
            return true;
        }

        internal static bool SortDistributedTokenizer()
        {
            return false;
        }

        #endregion

    }
}

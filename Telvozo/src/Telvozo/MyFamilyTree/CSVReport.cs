/*
 * Exports all cells of a WPF DataGrid, with headers, to a UTF-16 file. It copies the grid to the
 * clipboard and writes that text back out without its blank lines. The selection and copy modes
 * are switched for the copy and restored in finally, and on any exception the file is deleted and
 * false is returned.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telvozo.MyFamilyTree
{
	static class CSVReport
	{
		internal static bool Export(object grid, object path)
		{
			var dataGrid = (DataGrid)grid;
			var selectionMode = dataGrid.SelectionMode;
			dataGrid.SelectionMode = DataGridSelectionMode.Extended;
			dataGrid.SelectAll();
			var copyMode = dataGrid.ClipboardCopyMode;
			dataGrid.ClipboardCopyMode = DataGridClipboardCopyMode.IncludeHeader;

			try
			{
				Clipboard.Clear();
				ApplicationCommands.Copy.Execute(null, dataGrid);
				string text = Clipboard.GetText();

				var report = new StringBuilder();
				// Splitting on CR and LF separately leaves an empty entry between them, which the
				// check below drops.
				foreach (string line in text.Split(Environment.NewLine.ToCharArray()))
				{
					if (!string.IsNullOrWhiteSpace(line.Replace(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(154902), string.Empty)))
					{
						report.AppendLine(line);
					}
				}

				Clipboard.Clear();
				OneDriveFilesOnDemandHelper.ModifyOneDriveFilesOnDemandAttributes(path);

				using (var writer = new StreamWriter((string)path, false, Encoding.Unicode))
				{
					writer.WriteLine(report);
				}
				return true;
			}
			catch
			{
				IOHelper.DeleteFile((string)path);
				return false;
			}
			finally
			{
				dataGrid.ClipboardCopyMode = copyMode;
				dataGrid.UnselectAllCells();
				dataGrid.SelectionMode = selectionMode;
			}
		}
	}
}

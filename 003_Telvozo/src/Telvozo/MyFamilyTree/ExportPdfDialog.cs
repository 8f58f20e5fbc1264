using System.Windows;
using System.Windows.Controls;
using FileDialogs;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Asks for the PDF file the chart is exported to.
	/// </summary>
	internal class ExportPdfDialog : DPIWindow
	{
		private readonly TextBox fileName;

		public ExportPdfDialog()
		{
			SetDialogFrame(LocalizedResources.ExportPdf_ExportPdf, 480);

			fileName = new TextBox { Margin = new Thickness(0, 0, 5, 0) };
			Button browse = new Button { Content = "...", MinWidth = 30 };
			browse.Click += OnBrowseClick;
			DockPanel fileRow = new DockPanel();
			DockPanel.SetDock(browse, Dock.Right);
			fileRow.Children.Add(browse);
			fileRow.Children.Add(fileName);

			StackPanel panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(fileRow);
			panel.Children.Add(CreateButtonRow(LocalizedResources.ExportPdf_Export, OnExportClick, LocalizedResources.ExportPdf_Cancel));
			Content = panel;
		}

		/// <summary>
		/// Shows the dialog and returns the chosen file, or null when it is cancelled.
		/// </summary>
		internal string PromptForOptions()
		{
			return ShowDialog() == true ? fileName.Text : null;
		}

		private void OnBrowseClick(object sender, RoutedEventArgs e)
		{
			string[] files = FileDialogHelper.ShowFileDialog(FileDialogHelper.DialogMode.Save, FileDialogHelper.FileType.Pdf, Title, fileName.Text, null, true);
			if (files != null && files.Length > 0 && !string.IsNullOrEmpty(files[0]))
				fileName.Text = files[0];
		}

		private void OnExportClick(object sender, RoutedEventArgs e)
		{
			if (string.IsNullOrWhiteSpace(fileName.Text))
				OnBrowseClick(sender, e);
			if (!string.IsNullOrWhiteSpace(fileName.Text))
				DialogResult = true;
		}
	}
}

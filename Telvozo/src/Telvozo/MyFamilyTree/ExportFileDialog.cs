using System.Windows;
using System.Windows.Controls;
using FileDialogs;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Asks for the file the chart is exported to: the part the image and PDF export dialogs share.
	/// </summary>
	internal abstract class ExportFileDialog : DPIWindow
	{
		private readonly TextBox fileName;
		private readonly FileDialogHelper.FileType fileType;

		protected ExportFileDialog(string title, string exportText, string cancelText, FileDialogHelper.FileType fileType)
		{
			this.fileType = fileType;
			SetDialogFrame(title, 480);

			fileName = new TextBox { Margin = new Thickness(0, 0, 5, 0) };
			Button browse = new Button { Content = "...", MinWidth = 30 };
			browse.Click += OnBrowseClick;
			DockPanel fileRow = new DockPanel();
			DockPanel.SetDock(browse, Dock.Right);
			fileRow.Children.Add(browse);
			fileRow.Children.Add(fileName);

			StackPanel panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(fileRow);
			panel.Children.Add(CreateButtonRow(exportText, OnExportClick, cancelText));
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
			string[] files = FileDialogHelper.ShowFileDialog(FileDialogHelper.DialogMode.Save, fileType, Title, fileName.Text, null, true);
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

using System.Windows;
using System.Windows.Controls;
using FileIo;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Tells that a tree file of an older version was upgraded when it was opened, and asks
	/// whether the copy kept of the old file stays; OK deletes it unless the user keeps it.
	/// </summary>
	internal class NewFileVersionDialogWindow : DPIWindow
	{
		private readonly string backupFileName;
		private readonly CheckBox keepBackup;

		public NewFileVersionDialogWindow(string backupFileName)
		{
			this.backupFileName = backupFileName;

			SetDialogFrame(LocalizedResources.Dialogs_OldVersionHeader, 420);

			keepBackup = new CheckBox { Content = LocalizedResources.Dialogs_KeepUpgradeBackupFile, IsChecked = true, Margin = new Thickness(0, 10, 0, 0) };
			Button ok = new Button { Content = LocalizedResources.Dialogs_OK, IsDefault = true, MinWidth = 80, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 15, 0, 0) };
			ok.Click += OnOkClick;

			StackPanel panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(new TextBlock { Text = LocalizedResources.Dialogs_OldVersionCompatibilityMessage, TextWrapping = TextWrapping.Wrap });
			panel.Children.Add(new TextBlock { Text = backupFileName, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 5, 0, 0) });
			panel.Children.Add(keepBackup);
			panel.Children.Add(ok);
			Content = panel;
		}

		private void OnOkClick(object sender, RoutedEventArgs e)
		{
			if (keepBackup.IsChecked != true)
			{
				FileHelpers.DeleteFileIfNotBlank(backupFileName);
			}
			DialogResult = true;
		}
	}
}

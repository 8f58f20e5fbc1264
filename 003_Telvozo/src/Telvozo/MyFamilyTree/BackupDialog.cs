using System.IO;
using System.Windows;
using System.Windows.Controls;
using FamilyTree.Persistence;
using FileCommands;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Saves a backup of the open tree into a folder the user chooses: the tree file, a GEDCOM
	/// file, the multimedia files and the stories, each as chosen, without living people or
	/// private information if asked.
	/// </summary>
	internal class BackupDialog : DPIWindow
	{
		private readonly CheckBox familyFile;
		private readonly CheckBox gedcomFile;
		private readonly CheckBox multimediaFiles;
		private readonly CheckBox stories;
		private readonly CheckBox hideLivingPeople;
		private readonly CheckBox hidePrivateInformation;
		private readonly TextBox folder;

		public BackupDialog()
		{
			SetDialogFrame(LocalizedResources.Backup_Header, 460);

			familyFile = new CheckBox { Content = LocalizedResources.Backup_MyFamilyTreeFile, IsChecked = true, Margin = new Thickness(0, 5, 0, 0) };
			gedcomFile = new CheckBox { Content = LocalizedResources.Backup_GedcomFile, Margin = new Thickness(0, 5, 0, 0) };
			multimediaFiles = new CheckBox { Content = LocalizedResources.Backup_MultimediaFiles, IsChecked = true, Margin = new Thickness(0, 5, 0, 0) };
			stories = new CheckBox { Content = LocalizedResources.Backup_Stories, IsChecked = true, Margin = new Thickness(0, 5, 0, 0) };
			hideLivingPeople = new CheckBox { Content = LocalizedResources.Backup_HideLivingPeople, Margin = new Thickness(0, 5, 0, 0) };
			hidePrivateInformation = new CheckBox { Content = LocalizedResources.Backup_HidePrivateInformation, Margin = new Thickness(0, 5, 0, 0) };
			folder = new TextBox { Margin = new Thickness(0, 5, 0, 0) };
			Button browse = new Button { Content = LocalizedResources.Backup_FolderOnThisDevice, HorizontalAlignment = HorizontalAlignment.Left, Margin = new Thickness(0, 5, 0, 0) };
			browse.Click += OnBrowseClick;

			StackPanel panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(new TextBlock { Text = LocalizedResources.Backup_ChooseWhatToSave });
			panel.Children.Add(familyFile);
			panel.Children.Add(gedcomFile);
			panel.Children.Add(multimediaFiles);
			panel.Children.Add(stories);
			panel.Children.Add(new TextBlock { Text = LocalizedResources.Backup_Options, Margin = new Thickness(0, 10, 0, 0) });
			panel.Children.Add(hideLivingPeople);
			panel.Children.Add(hidePrivateInformation);
			panel.Children.Add(new TextBlock { Text = LocalizedResources.Backup_ChooseSaveLocation, Margin = new Thickness(0, 10, 0, 0) });
			panel.Children.Add(folder);
			panel.Children.Add(browse);
			panel.Children.Add(CreateButtonRow(LocalizedResources.Backup_Save, OnSaveClick, LocalizedResources.Dialogs_Cancel));
			Content = panel;
		}

		private void OnBrowseClick(object sender, RoutedEventArgs e)
		{
			folder.Text = ChooseFolder(folder.Text);
		}

		private void OnSaveClick(object sender, RoutedEventArgs e)
		{
			if (!Directory.Exists(folder.Text))
			{
				return;
			}

			FileWorkflow.GetExportState().SetExportOptions(ExportOptions.ForPeople(FamilyTreeContext.Instance.People, hideLivingPeople.IsChecked == true, hidePrivateInformation.IsChecked == true,
				multimediaFiles.IsChecked == true ? ExportMultimediaOption.CopyFiles : ExportMultimediaOption.DoNotExport));

			// The backup is named after the open tree file.
			string name = Path.GetFileNameWithoutExtension(FamilyTreeContext.Instance.FileLoader.FullyQualifiedFileName);
			if (string.IsNullOrWhiteSpace(name))
			{
				name = LocalizedResources.Backup_MyFamilyTreeFile;
			}

			if (!FileWorkflow.ExportMultimedia(folder.Text, name, familyFile.IsChecked == true, gedcomFile.IsChecked == true, multimediaFiles.IsChecked == true, stories.IsChecked == true))
			{
				global::MessageBox.WPFMessageBox.Show(LocalizedResources.Dialogs_TheFileCouldNotBeSaved, LocalizedResources.Dialogs_Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}
			DialogResult = true;
		}
	}
}

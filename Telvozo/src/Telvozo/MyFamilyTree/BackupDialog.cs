using System.ComponentModel;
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
	/// private information if asked. The folder is chosen on the first page, what to save on the
	/// second (the pages of <see cref="BackupViewManager"/>).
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
		private readonly StackPanel locationPage;
		private readonly StackPanel optionsPage;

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

			locationPage = new StackPanel { Margin = new Thickness(10) };
			locationPage.Children.Add(new TextBlock { Text = LocalizedResources.Backup_ChooseSaveLocation });
			locationPage.Children.Add(folder);
			locationPage.Children.Add(browse);
			locationPage.Children.Add(CreateButtonRow(LocalizedResources.Backup_Next, OnNextClick, LocalizedResources.Dialogs_Cancel));

			optionsPage = new StackPanel { Margin = new Thickness(10) };
			optionsPage.Children.Add(new TextBlock { Text = LocalizedResources.Backup_ChooseWhatToSave });
			optionsPage.Children.Add(familyFile);
			optionsPage.Children.Add(gedcomFile);
			optionsPage.Children.Add(multimediaFiles);
			optionsPage.Children.Add(stories);
			optionsPage.Children.Add(new TextBlock { Text = LocalizedResources.Backup_Options, Margin = new Thickness(0, 10, 0, 0) });
			optionsPage.Children.Add(hideLivingPeople);
			optionsPage.Children.Add(hidePrivateInformation);
			optionsPage.Children.Add(CreateButtonRow(LocalizedResources.Backup_Save, OnSaveClick, LocalizedResources.Dialogs_Cancel));

			Grid pages = new Grid();
			pages.Children.Add(locationPage);
			pages.Children.Add(optionsPage);
			Content = pages;

			BackupViewManager.Instance.CurrentView = BackupViewManager.BackupView.BackupLocation;
			BackupViewManager.Instance.PropertyChanged += OnBackupViewChanged;
			Closed += (sender, e) => BackupViewManager.Instance.PropertyChanged -= OnBackupViewChanged;
			OnBackupViewChanged(this, null);
		}

		/// <summary>
		/// The page of <see cref="BackupViewManager"/>: where the backup goes, then what it holds.
		/// </summary>
		private void OnBackupViewChanged(object sender, PropertyChangedEventArgs e)
		{
			bool location = BackupViewManager.Instance.CurrentView == BackupViewManager.BackupView.BackupLocation;
			locationPage.Visibility = location ? Visibility.Visible : Visibility.Collapsed;
			optionsPage.Visibility = location ? Visibility.Collapsed : Visibility.Visible;
		}

		private void OnNextClick(object sender, RoutedEventArgs e)
		{
			if (Directory.Exists(folder.Text))
			{
				BackupViewManager.Instance.CurrentView = BackupViewManager.BackupView.BackupOptions;
			}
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

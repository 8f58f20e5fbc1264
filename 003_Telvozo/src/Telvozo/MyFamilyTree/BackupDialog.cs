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
			Title = LocalizedResources.Backup_Header;
			Width = 460;
			SizeToContent = SizeToContent.Height;
			ResizeMode = ResizeMode.NoResize;
			ShowInTaskbar = false;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;

			familyFile = new CheckBox { Content = LocalizedResources.Backup_MyFamilyTreeFile, IsChecked = true, Margin = new Thickness(0, 5, 0, 0) };
			gedcomFile = new CheckBox { Content = LocalizedResources.Backup_GedcomFile, Margin = new Thickness(0, 5, 0, 0) };
			multimediaFiles = new CheckBox { Content = LocalizedResources.Backup_MultimediaFiles, IsChecked = true, Margin = new Thickness(0, 5, 0, 0) };
			stories = new CheckBox { Content = LocalizedResources.Backup_Stories, IsChecked = true, Margin = new Thickness(0, 5, 0, 0) };
			hideLivingPeople = new CheckBox { Content = LocalizedResources.Backup_HideLivingPeople, Margin = new Thickness(0, 5, 0, 0) };
			hidePrivateInformation = new CheckBox { Content = LocalizedResources.Backup_HidePrivateInformation, Margin = new Thickness(0, 5, 0, 0) };
			folder = new TextBox { Margin = new Thickness(0, 5, 0, 0) };
			Button browse = new Button { Content = LocalizedResources.Backup_FolderOnThisDevice, HorizontalAlignment = HorizontalAlignment.Left, Margin = new Thickness(0, 5, 0, 0) };
			browse.Click += OnBrowseClick;

			Button save = new Button { Content = LocalizedResources.Backup_Save, IsDefault = true, MinWidth = 80, Margin = new Thickness(0, 0, 5, 0) };
			save.Click += OnSaveClick;
			Button cancel = new Button { Content = LocalizedResources.Dialogs_Cancel, IsCancel = true, MinWidth = 80 };
			StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 15, 0, 0) };
			buttons.Children.Add(save);
			buttons.Children.Add(cancel);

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
			panel.Children.Add(buttons);
			Content = panel;
		}

		private void OnBrowseClick(object sender, RoutedEventArgs e)
		{
			using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = folder.Text })
			{
				if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					folder.Text = dialog.SelectedPath;
				}
			}
		}

		private void OnSaveClick(object sender, RoutedEventArgs e)
		{
			if (!Directory.Exists(folder.Text))
			{
				return;
			}

			ExportOptions options = new ExportOptions
			{
				PeopleOption = ExportPeopleOption.SelectedPeople,
				HideLivingPeople = hideLivingPeople.IsChecked == true,
				HidePrivateInformation = hidePrivateInformation.IsChecked == true,
				MultimediaOption = multimediaFiles.IsChecked == true ? ExportMultimediaOption.CopyFiles : ExportMultimediaOption.DoNotExport,
			};
			options.SelectedPeople.AddRange(FamilyTreeContext.Instance.People);
			FileWorkflow.GetExportState().SetExportOptions(options);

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

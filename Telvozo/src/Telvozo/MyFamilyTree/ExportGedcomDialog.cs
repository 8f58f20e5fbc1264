using System;
using System.Windows;
using System.Windows.Controls;
using FamilyTree.Persistence;
using FileCommands;
using FileDialogs;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Exports the open tree, or the tree of the current person, to a GEDCOM file of the chosen
	/// version, without living people or private information if asked, with the chosen handling of
	/// multimedia and notes.
	/// </summary>
	internal class ExportGedcomDialog : DPIWindow
	{
		private readonly bool currentTree;
		private readonly ComboBox version;
		private readonly CheckBox hideLivingPeople;
		private readonly CheckBox hidePrivateInformation;
		private readonly ComboBox multimedia;
		private readonly ComboBox notes;

		/// <param name="currentTree">Export only the people related to the current person.</param>
		public ExportGedcomDialog(bool currentTree)
		{
			this.currentTree = currentTree;

			SetDialogFrame(LocalizedResources.Gedcom_ExportGedcom, 420);

			version = new ComboBox { ItemsSource = Enum.GetValues(typeof(GedcomVersion)), SelectedItem = GedcomVersion.Gedcom555, Margin = new Thickness(0, 5, 0, 0) };
			hideLivingPeople = new CheckBox { Content = LocalizedResources.ExportPeople_HideLivingPeople, Margin = new Thickness(0, 10, 0, 0) };
			hidePrivateInformation = new CheckBox { Content = LocalizedResources.ExportPeople_HidePrivateInformation, Margin = new Thickness(0, 5, 0, 0) };
			multimedia = new ComboBox { Margin = new Thickness(0, 5, 0, 0) };
			multimedia.Items.Add(new ComboBoxItem { Content = LocalizedResources.DoNotExport, Tag = ExportMultimediaOption.DoNotExport });
			multimedia.Items.Add(new ComboBoxItem { Content = LocalizedResources.ExportAsFiles, Tag = ExportMultimediaOption.ExportAsFiles });
			multimedia.SelectedIndex = 1;
			notes = new ComboBox { Margin = new Thickness(0, 5, 0, 0) };
			notes.Items.Add(new ComboBoxItem { Content = LocalizedResources.ExportAsPlainText, Tag = ExportNotesOption.ExportAsPlainText });
			notes.Items.Add(new ComboBoxItem { Content = LocalizedResources.ExportAsFormattedText, Tag = ExportNotesOption.ExportAsFormattedText });
			notes.SelectedIndex = 0;

			StackPanel panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(new TextBlock { Text = LocalizedResources.Gedcom_GedcomVersion });
			panel.Children.Add(version);
			panel.Children.Add(hideLivingPeople);
			panel.Children.Add(hidePrivateInformation);
			panel.Children.Add(new TextBlock { Text = LocalizedResources.ExportPeople_ExportMultimedia, Margin = new Thickness(0, 10, 0, 0) });
			panel.Children.Add(multimedia);
			panel.Children.Add(new TextBlock { Text = LocalizedResources.ExportPeople_ExportNotes, Margin = new Thickness(0, 10, 0, 0) });
			panel.Children.Add(notes);
			panel.Children.Add(CreateButtonRow(LocalizedResources.Gedcom_Export, OnExportClick, LocalizedResources.Gedcom_Cancel));
			Content = panel;
		}

		private void OnExportClick(object sender, RoutedEventArgs e)
		{
			string[] files = FileDialogHelper.ShowFileDialog(FileDialogHelper.DialogMode.Save, FileDialogHelper.FileType.ExportGedcom, LocalizedResources.Gedcom_ExportGedcom, string.Empty, null, true);
			if (files == null || files.Length == 0 || string.IsNullOrEmpty(files[0]))
			{
				return;
			}

			ExportOptions options = ExportOptions.ForPeople(FamilyTreeContext.Instance.People, hideLivingPeople.IsChecked == true, hidePrivateInformation.IsChecked == true,
				(ExportMultimediaOption)((ComboBoxItem)multimedia.SelectedItem).Tag);
			options.NotesOption = (ExportNotesOption)((ComboBoxItem)notes.SelectedItem).Tag;
			Person current = FamilyTreeContext.Instance.People.Current;
			if (currentTree && current != null)
			{
				options.PeopleOption = ExportPeopleOption.SelectedTree;
				options.SelectedTrees.Add(current);
			}

			DialogResult = true;
			FileWorkflow.GetExportState().SetExportOptions(options);
			FileWorkflow.StartGedcomExport(files[0], (GedcomVersion)version.SelectedItem);
		}
	}
}

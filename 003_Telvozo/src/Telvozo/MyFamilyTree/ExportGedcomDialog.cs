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

			Title = LocalizedResources.Gedcom_ExportGedcom;
			Width = 420;
			SizeToContent = SizeToContent.Height;
			ResizeMode = ResizeMode.NoResize;
			ShowInTaskbar = false;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;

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

			Button export = new Button { Content = LocalizedResources.Gedcom_Export, IsDefault = true, MinWidth = 80, Margin = new Thickness(0, 0, 5, 0) };
			export.Click += OnExportClick;
			Button cancel = new Button { Content = LocalizedResources.Gedcom_Cancel, IsCancel = true, MinWidth = 80 };
			StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 15, 0, 0) };
			buttons.Children.Add(export);
			buttons.Children.Add(cancel);

			StackPanel panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(new TextBlock { Text = LocalizedResources.Gedcom_GedcomVersion });
			panel.Children.Add(version);
			panel.Children.Add(hideLivingPeople);
			panel.Children.Add(hidePrivateInformation);
			panel.Children.Add(new TextBlock { Text = LocalizedResources.ExportPeople_ExportMultimedia, Margin = new Thickness(0, 10, 0, 0) });
			panel.Children.Add(multimedia);
			panel.Children.Add(new TextBlock { Text = LocalizedResources.ExportPeople_ExportNotes, Margin = new Thickness(0, 10, 0, 0) });
			panel.Children.Add(notes);
			panel.Children.Add(buttons);
			Content = panel;
		}

		private void OnExportClick(object sender, RoutedEventArgs e)
		{
			string[] files = FileDialogHelper.ShowFileDialog(FileDialogHelper.DialogMode.Save, FileDialogHelper.FileType.ExportGedcom, LocalizedResources.Gedcom_ExportGedcom, string.Empty, null, true);
			if (files == null || files.Length == 0 || string.IsNullOrEmpty(files[0]))
			{
				return;
			}

			ExportOptions options = new ExportOptions
			{
				HideLivingPeople = hideLivingPeople.IsChecked == true,
				HidePrivateInformation = hidePrivateInformation.IsChecked == true,
				MultimediaOption = (ExportMultimediaOption)((ComboBoxItem)multimedia.SelectedItem).Tag,
				NotesOption = (ExportNotesOption)((ComboBoxItem)notes.SelectedItem).Tag,
			};
			Person current = FamilyTreeContext.Instance.People.Current;
			if (currentTree && current != null)
			{
				options.PeopleOption = ExportPeopleOption.SelectedTree;
				options.SelectedTrees.Add(current);
			}
			else
			{
				options.PeopleOption = ExportPeopleOption.SelectedPeople;
				options.SelectedPeople.AddRange(FamilyTreeContext.Instance.People);
			}

			DialogResult = true;
			FileWorkflow.GetExportState().SetExportOptions(options);
			FileWorkflow.StartGedcomExport(files[0], (GedcomVersion)version.SelectedItem);
		}
	}
}

using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FamilyTree.Persistence;
using FileCommands;
using FileDialogs;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Saves a copy of the open tree, without living people or private information if asked, with
	/// or without its multimedia. The encrypted copy is saved under the protected extension, so the
	/// file workflow asks for its password.
	/// </summary>
	internal class SaveACopyDialog : DPIWindow
	{
		private readonly bool encrypted;
		private readonly CheckBox hideLivingPeople;
		private readonly CheckBox hidePrivateInformation;
		private readonly CheckBox exportMultimedia;

		public SaveACopyDialog(bool encrypted)
		{
			this.encrypted = encrypted;

			SetDialogFrame(LocalizedResources.SaveACopy_Header, 420);

			hideLivingPeople = new CheckBox { Content = LocalizedResources.ExportPeople_HideLivingPeople, Margin = new Thickness(0, 5, 0, 0) };
			hidePrivateInformation = new CheckBox { Content = LocalizedResources.ExportPeople_HidePrivateInformation, Margin = new Thickness(0, 5, 0, 0) };
			exportMultimedia = new CheckBox { Content = LocalizedResources.ExportPeople_ExportMultimedia, IsChecked = true, Margin = new Thickness(0, 5, 0, 0) };

			StackPanel panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(new TextBlock { Text = LocalizedResources.SaveACopy_Instructions, TextWrapping = TextWrapping.Wrap });
			panel.Children.Add(new TextBlock { Text = LocalizedResources.SaveACopy_Options, Margin = new Thickness(0, 10, 0, 0) });
			panel.Children.Add(hideLivingPeople);
			panel.Children.Add(hidePrivateInformation);
			panel.Children.Add(exportMultimedia);
			panel.Children.Add(CreateButtonRow(LocalizedResources.SaveACopy_Save, OnSaveClick, LocalizedResources.SaveACopy_Cancel));
			Content = panel;
		}

		private void OnSaveClick(object sender, RoutedEventArgs e)
		{
			ExportOptions options = ExportOptions.ForPeople(FamilyTreeContext.Instance.People, hideLivingPeople.IsChecked == true, hidePrivateInformation.IsChecked == true,
				exportMultimedia.IsChecked == true ? ExportMultimediaOption.CopyFiles : ExportMultimediaOption.DoNotExport);
			DialogResult = true;

			if (!encrypted)
			{
				FileWorkflow.GetExportState().SetExportOptions(options);
				FileWorkflow.PromptOpenFamilyFile();
				return;
			}

			string[] files = FileDialogHelper.ShowFileDialog(FileDialogHelper.DialogMode.Save, FileDialogHelper.FileType.Familyxs, LocalizedResources.Dialogs_SaveACopy, string.Empty, null, true);
			if (files != null && files.Length > 0 && !string.IsNullOrEmpty(files[0]))
			{
				FileWorkflow.GetExportState().SetExportOptions(options);
				FileWorkflow.PromptOpenFamilyFile(files[0]);
			}
		}
	}
}

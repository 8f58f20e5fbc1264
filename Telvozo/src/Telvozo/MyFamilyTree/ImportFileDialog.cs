using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Encodings;
using FileCommands;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The common form of the import dialogs: the file to import, for text formats the encoding to
	/// read it with, and Import, which closes the dialog and starts the import of that type.
	/// </summary>
	internal abstract class ImportFileDialog : DPIWindow
	{
		private readonly string fileName;
		private readonly DatabaseFileType fileType;
		private readonly Encoding encoding;
		private readonly ComboBox encodingNames;
		private readonly StackPanel panel;

		/// <param name="encoding">The encoding found for a text file, offered first; null for a
		/// format that is not read as text.</param>
		protected ImportFileDialog(string fileName, DatabaseFileType fileType, Encoding encoding)
		{
			this.fileName = fileName;
			this.fileType = fileType;
			this.encoding = encoding;

			SetDialogFrame(LocalizedResources.Dialogs_Import, 460);

			panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(new TextBlock { Text = Path.GetFileName(fileName), TextWrapping = TextWrapping.Wrap });

			if (encoding != null)
			{
				List<string> names = EncodingLookup.GetRemainingNames();
				string detected = FindName(encoding);
				if (detected != null && !names.Contains(detected))
				{
					names.Insert(0, detected);
				}
				encodingNames = new ComboBox { ItemsSource = names, SelectedItem = detected, Margin = new Thickness(0, 5, 0, 0) };
				panel.Children.Add(new TextBlock { Text = LocalizedResources.Gedcom_ChooseEncoding, Margin = new Thickness(0, 10, 0, 0) });
				panel.Children.Add(encodingNames);
			}

			panel.Children.Add(CreateButtonRow(LocalizedResources.Dialogs_Import, OnImportClick, LocalizedResources.Dialogs_Cancel));
			Content = panel;
		}

		/// <summary>
		/// The form of an import whose view model reads the file (FTW, Zedcom): the encodings it
		/// offers, the file's text read with the chosen one as a preview, and its Import; closing
		/// the dialog without importing closes the view model.
		/// </summary>
		protected ImportFileDialog(string fileName, ViewModelBase viewModel, Action import, Action close)
		{
			SetDialogFrame(LocalizedResources.Dialogs_Import, 460);
			DataContext = viewModel;

			encodingNames = new ComboBox { Margin = new Thickness(0, 5, 0, 0) };
			encodingNames.SetBinding(ItemsControl.ItemsSourceProperty, "Encodings");
			encodingNames.SetBinding(Selector.SelectedItemProperty, "SelectedEncodingName");
			TextBox preview = new TextBox { IsReadOnly = true, Height = 200, Margin = new Thickness(0, 5, 0, 0), HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
			preview.SetBinding(TextBox.TextProperty, new Binding("PreviewText") { Mode = BindingMode.OneWay });
			preview.SetBinding(VisibilityProperty, new Binding("ShowPreview") { Converter = new BooleanToVisibilityConverter() });

			panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(new TextBlock { Text = Path.GetFileName(fileName), TextWrapping = TextWrapping.Wrap });
			panel.Children.Add(new TextBlock { Text = LocalizedResources.Gedcom_ChooseEncoding, Margin = new Thickness(0, 10, 0, 0) });
			panel.Children.Add(encodingNames);
			panel.Children.Add(new TextBlock { Text = LocalizedResources.Dialogs_TextPreview, Margin = new Thickness(0, 10, 0, 0) });
			panel.Children.Add(preview);
			panel.Children.Add(CreateButtonRow(LocalizedResources.Dialogs_Import, (sender, e) => { DialogResult = true; import(); }, LocalizedResources.Dialogs_Cancel));
			Content = panel;
			Closed += (sender, e) => { if (DialogResult != true) close(); };
		}

		/// <summary>
		/// Adds a line of information above the buttons.
		/// </summary>
		protected void AddLine(string text)
		{
			panel.Children.Insert(panel.Children.Count - 1, new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 5, 0, 0) });
		}

		private static string FindName(Encoding encoding)
		{
			try
			{
				return EncodingLookup.FindCodePageName(encoding);
			}
			catch
			{
				// An encoding the list does not name (such as ANSEL) stays as it was found.
				return null;
			}
		}

		private void OnImportClick(object sender, RoutedEventArgs e)
		{
			Encoding chosen = encoding;
			string name = encodingNames != null ? encodingNames.SelectedItem as string : null;
			if (name != null)
			{
				chosen = EncodingLookup.ResolveEncoding(name, encoding);
			}
			DialogResult = true;
			FileWorkflow.LoadDatabase(fileName, fileType, chosen);
		}
	}
}

using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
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

			Title = LocalizedResources.Dialogs_Import;
			Width = 460;
			SizeToContent = SizeToContent.Height;
			ResizeMode = ResizeMode.NoResize;
			ShowInTaskbar = false;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;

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

			Button import = new Button { Content = LocalizedResources.Dialogs_Import, IsDefault = true, MinWidth = 80, Margin = new Thickness(0, 0, 5, 0) };
			import.Click += OnImportClick;
			Button cancel = new Button { Content = LocalizedResources.Dialogs_Cancel, IsCancel = true, MinWidth = 80 };
			StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 15, 0, 0) };
			buttons.Children.Add(import);
			buttons.Children.Add(cancel);
			panel.Children.Add(buttons);
			Content = panel;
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

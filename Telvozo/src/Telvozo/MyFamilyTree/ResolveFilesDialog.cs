using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FamilyTree.Persistence;
using FileIo;
using Localization3;
using PackagedFileHelpers;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Finds the tree's missing multimedia files in a folder the user chooses, matching them by
	/// file name, and takes each file found back into the tree.
	/// </summary>
	internal class ResolveFilesDialog : DPIWindow
	{
		private readonly TextBox folder;
		private readonly TextBlock missingCount;

		/// <param name="folder">The folder searched first; null leaves it to the user.</param>
		public ResolveFilesDialog(string folder)
		{
			SetDialogFrame(LocalizedResources.Multimedia_ResolveMissingMultimediaFiles, 460);

			missingCount = new TextBlock { Margin = new Thickness(5, 0, 0, 0) };
			StackPanel missing = new StackPanel { Orientation = Orientation.Horizontal };
			missing.Children.Add(new TextBlock { Text = LocalizedResources.Multimedia_MissingFiles });
			missing.Children.Add(missingCount);
			this.folder = new TextBox { Text = folder ?? string.Empty, Margin = new Thickness(0, 5, 0, 0) };
			Button browse = new Button { Content = LocalizedResources.Multimedia_ChooseWhereToSearch, HorizontalAlignment = HorizontalAlignment.Left, Margin = new Thickness(0, 5, 0, 0) };
			browse.Click += OnBrowseClick;
			StackPanel panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(missing);
			panel.Children.Add(this.folder);
			panel.Children.Add(browse);
			panel.Children.Add(CreateButtonRow(LocalizedResources.Multimedia_ResolveAllFiles, OnResolveClick, LocalizedResources.Dialogs_Close));
			Content = panel;
			ShowMissingCount();
		}

		private static List<PackagedFile> MissingFiles()
		{
			return FamilyTreeContext.Instance.Multimedia.Where(PackagedFileUtil.IsRemoteFile).ToList();
		}

		private void ShowMissingCount()
		{
			missingCount.Text = MissingFiles().Count.ToString(CultureInfo.CurrentCulture);
		}

		private void OnBrowseClick(object sender, RoutedEventArgs e)
		{
			folder.Text = ChooseFolder(folder.Text);
		}

		private void OnResolveClick(object sender, RoutedEventArgs e)
		{
			if (!Directory.Exists(folder.Text))
			{
				return;
			}

			// Every file of the folder and its subfolders, by name; the first found of a name wins.
			Dictionary<string, string> found = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string path in FileHelpers.SafeEnumerateFiles(folder.Text, StringTable.cwao(39066), SearchOption.AllDirectories))
			{
				string name = Path.GetFileName(path);
				if (!found.ContainsKey(name))
				{
					found.Add(name, path);
				}
			}

			foreach (PackagedFile file in MissingFiles())
			{
				string path;
				if (found.TryGetValue(Path.GetFileName(file.ResolveInfo ?? file.FileName ?? string.Empty), out path)
					|| found.TryGetValue(Path.GetFileName(file.FileName ?? string.Empty), out path))
				{
					file.Copy(path, file.FileName);
				}
			}
			ShowMissingCount();
		}
	}
}

using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using FindReplace;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Find and replace over the open tree: Find lists each field of the chosen kinds of record
	/// that holds the text (<see cref="FindReplaceScanner.FindAndReplace"/>), the replace buttons
	/// write the new text into the chosen or all found fields
	/// (<see cref="FindReplaceScanner.ReplaceItems"/>) and list what is still found.
	/// </summary>
	internal class FindReplaceDialog : DPIWindow
	{
		private readonly TextBox findText;
		private readonly TextBox replaceText;
		private readonly CheckBox matchCase;
		private readonly CheckBox names, facts, biology, relationships, familyProperties, notes, citations, sources, repositories, authors, addresses, multimedia, tasks, stories;
		private readonly ListView results;
		private CustomObservableCollection<FindReplaceItem> found = new CustomObservableCollection<FindReplaceItem>();

		public FindReplaceDialog()
		{
			SetDialogFrame(LocalizedResources.MainWindow_FindAndReplace, 600);

			findText = new TextBox { Margin = new Thickness(0, 5, 0, 0) };
			replaceText = new TextBox { Margin = new Thickness(0, 5, 0, 0) };
			matchCase = new CheckBox { Content = LocalizedResources.FindReplace_MatchCase, Margin = new Thickness(0, 5, 0, 0) };
			Button find = new Button { Content = LocalizedResources.FindReplace_Find, IsDefault = true, MinWidth = 80, HorizontalAlignment = HorizontalAlignment.Left, Margin = new Thickness(0, 5, 0, 0) };
			find.Click += (sender, e) => Find();

			StackPanel panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(new TextBlock { Text = LocalizedResources.FindReplace_Find });
			panel.Children.Add(findText);
			panel.Children.Add(new TextBlock { Text = LocalizedResources.FindReplace_ReplaceWith, Margin = new Thickness(0, 10, 0, 0) });
			panel.Children.Add(replaceText);
			panel.Children.Add(matchCase);
			panel.Children.Add(new TextBlock { Text = LocalizedResources.FindReplace_Options, Margin = new Thickness(0, 10, 0, 0) });
			names = AddOption(panel, LocalizedResources.FindReplace_IncludeNames);
			facts = AddOption(panel, LocalizedResources.FindReplace_IncludeFacts);
			biology = AddOption(panel, LocalizedResources.FindReplace_IncludeBiology);
			relationships = AddOption(panel, LocalizedResources.FindReplace_IncludeRelationships);
			familyProperties = AddOption(panel, LocalizedResources.FindReplace_IncludeFamilyProperties);
			notes = AddOption(panel, LocalizedResources.FindReplace_IncludeNotes);
			citations = AddOption(panel, LocalizedResources.FindReplace_IncludeCitations);
			sources = AddOption(panel, LocalizedResources.FindReplace_IncludeSources);
			repositories = AddOption(panel, LocalizedResources.FindReplace_IncludeRepositories);
			authors = AddOption(panel, LocalizedResources.FindReplace_IncludeAuthors);
			addresses = AddOption(panel, LocalizedResources.FindReplace_IncludeAddresses);
			multimedia = AddOption(panel, LocalizedResources.FindReplace_IncludeMultimedia);
			tasks = AddOption(panel, LocalizedResources.FindReplace_IncludeTasks);
			stories = AddOption(panel, LocalizedResources.FindReplace_IncludeStories);
			panel.Children.Add(find);

			GridView columns = new GridView();
			columns.Columns.Add(new GridViewColumn { Width = 150, DisplayMemberBinding = new Binding(nameof(FindReplaceItem.DisplayType)) });
			columns.Columns.Add(new GridViewColumn { Width = 400, DisplayMemberBinding = new Binding(nameof(FindReplaceItem.OriginalText)) });
			results = new ListView { View = columns, Height = 250, SelectionMode = SelectionMode.Extended, ItemsSource = found };
			panel.Children.Add(new TextBlock { Text = LocalizedResources.FindReplace_Results, Margin = new Thickness(0, 10, 0, 5) });
			panel.Children.Add(results);

			Button replaceSelected = new Button { Content = LocalizedResources.FindReplace_ReplaceSelected, MinWidth = 80, Margin = new Thickness(0, 0, 5, 0) };
			replaceSelected.Click += (sender, e) => Replace(results.SelectedItems.Cast<FindReplaceItem>().ToList());
			Button replaceAll = new Button { Content = LocalizedResources.FindReplace_ReplaceAll, MinWidth = 80, Margin = new Thickness(0, 0, 5, 0) };
			replaceAll.Click += (sender, e) => Replace(found.ToList());
			StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 15, 0, 0) };
			buttons.Children.Add(replaceSelected);
			buttons.Children.Add(replaceAll);
			buttons.Children.Add(new Button { Content = LocalizedResources.Dialogs_Close, IsCancel = true, MinWidth = 80 });
			panel.Children.Add(buttons);
			Content = panel;
		}

		private static CheckBox AddOption(StackPanel panel, string text)
		{
			CheckBox option = new CheckBox { Content = text, IsChecked = true, Margin = new Thickness(0, 5, 0, 0) };
			panel.Children.Add(option);
			return option;
		}

		/// <summary>
		/// The text is looked for as written (not as a pattern), in any case unless Match case is
		/// ticked.
		/// </summary>
		private void Find()
		{
			FindReplaceOptions options = new FindReplaceOptions
			{
				IncludeNames = names.IsChecked == true,
				IncludeFacts = facts.IsChecked == true,
				IncludeBiology = biology.IsChecked == true,
				IncludeRelationships = relationships.IsChecked == true,
				IncludeFamilyProperties = familyProperties.IsChecked == true,
				IncludeNotes = notes.IsChecked == true,
				IncludeCitations = citations.IsChecked == true,
				IncludeSources = sources.IsChecked == true,
				IncludeRepositories = repositories.IsChecked == true,
				IncludeAuthors = authors.IsChecked == true,
				IncludeAddresses = addresses.IsChecked == true,
				IncludeMultimedia = multimedia.IsChecked == true,
				IncludeTasks = tasks.IsChecked == true,
				IncludeStories = stories.IsChecked == true,
			};
			FindReplaceScanner.FindAndReplace(ref found, Regex.Escape(findText.Text), matchCase.IsChecked == true ? RegexOptions.None : RegexOptions.IgnoreCase, options);
			results.ItemsSource = found;
		}

		/// <summary>
		/// Replaces with the pattern of the last Find, then finds again so the list shows what is
		/// left.
		/// </summary>
		private void Replace(List<FindReplaceItem> items)
		{
			FindReplaceScanner.ReplaceItems(items, replaceText.Text);
			Find();
		}
	}
}

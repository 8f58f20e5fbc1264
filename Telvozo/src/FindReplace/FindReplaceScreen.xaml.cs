using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Telvozo.MyFamilyTree;

namespace FindReplace
{
	/// <summary>
	/// Find and replace over the open tree: Find lists each field of the chosen kinds of record
	/// (the <see cref="FindReplaceOptions"/> the boxes are bound to) that holds the text
	/// (<see cref="FindReplaceScanner.FindAndReplace"/>), the replace buttons write the new text
	/// into the chosen or all found fields (<see cref="FindReplaceScanner.ReplaceItems"/>) and list
	/// what is still found.
	/// </summary>
	public partial class FindReplaceScreen : UserControl
	{
		private CustomObservableCollection<FindReplaceItem> found = new CustomObservableCollection<FindReplaceItem>();

		public FindReplaceScreen()
		{
			InitializeComponent();
		}

		private void OnFindClick(object sender, RoutedEventArgs e)
		{
			Find();
		}

		private void OnReplaceSelectedClick(object sender, RoutedEventArgs e)
		{
			Replace(Results.SelectedItems.Cast<FindReplaceItem>().ToList());
		}

		private void OnReplaceAllClick(object sender, RoutedEventArgs e)
		{
			Replace(found.ToList());
		}

		/// <summary>
		/// The text is looked for as written (not as a pattern), in any case unless Match case is
		/// ticked.
		/// </summary>
		private void Find()
		{
			FindReplaceScanner.FindAndReplace(ref found, Regex.Escape(FindText.Text), MatchCase.IsChecked == true ? RegexOptions.None : RegexOptions.IgnoreCase, DataContext);
			Results.ItemsSource = found;
		}

		/// <summary>
		/// Replaces with the pattern of the last Find, then finds again so the list shows what is
		/// left.
		/// </summary>
		private void Replace(List<FindReplaceItem> items)
		{
			FindReplaceScanner.ReplaceItems(items, ReplaceText.Text);
			Find();
		}
	}
}

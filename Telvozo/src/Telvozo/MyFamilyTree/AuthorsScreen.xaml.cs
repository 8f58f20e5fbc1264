using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using FamilyTree.Persistence;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The tree's authors: one is added or deleted, or made the primary author
	/// (<see cref="AuthorCollection.SetAsPrimary"/>); the selected one is edited beside the list.
	/// </summary>
	public partial class AuthorsScreen : UserControl
	{
		private static AuthorCollection Authors => FamilyTreeContext.Instance.Family.AuthorCollection;

		public AuthorsScreen()
		{
			InitializeComponent();
			AuthorList.ItemsSource = Authors;
		}

		private void OnAddClick(object sender, RoutedEventArgs e)
		{
			Author author = new Author();
			Authors.Add(author);
			AuthorList.SelectedItem = author;
		}

		private void OnDeleteClick(object sender, RoutedEventArgs e)
		{
			if (AuthorList.SelectedItem is Author author)
			{
				Authors.Remove(author);
			}
		}

		private void OnSetAsPrimaryClick(object sender, RoutedEventArgs e)
		{
			if (AuthorList.SelectedItem is Author author)
			{
				Authors.SetAsPrimary(author);
				// The authors tell no change of IsPrimary: the list reads them again.
				CollectionViewSource.GetDefaultView(Authors).Refresh();
			}
		}
	}
}

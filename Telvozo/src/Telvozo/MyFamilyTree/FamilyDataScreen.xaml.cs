using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DateParsing2;
using FamilyTree.Persistence;
using FamilyTreeLoading;
using FileDialogs;
using FileIo2;
using Navigation;
using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Everyone in the tree as a table (searched, sorted and filtered through
	/// <see cref="FilterSortCollectionViewSource"/> and <see cref="PeopleFilter"/>, its columns
	/// shown or hidden through <see cref="ColumnPickerViewModel"/>, exported by
	/// <see cref="CSVReport"/>), and the tree's families with the parts of
	/// <see cref="FamiliesViewManager"/>: edit a member, edit or add a couple's fact, connect a
	/// child. The selected person becomes the current one.
	/// </summary>
	public partial class FamilyDataScreen : UserControl
	{
		private readonly FilterSortCollectionViewSource people;

		public FamilyDataScreen()
		{
			InitializeComponent();
			PeopleGrid.ItemsSource = FamilyTreeContext.Instance.People;
			PeopleGrid.SelectedItem = FamilyTreeContext.Instance.People.Current;
			people = new FilterSortCollectionViewSource(FamilyTreeContext.Instance.People, new PeopleFilter
			{
				Id = true, Name = true, Nickname = true, Surname = true, Suffix = true, Prefix = true, NamesSurname = true, FullNamesFullSurname = true,
				BirthDate = true, DeathDate = true, BirthPlace = true, DeathPlace = true, Age = true, Gender = true,
			});
			ColumnPickerViewModelCollection columns = new ColumnPickerViewModelCollection();
			foreach (DataGridColumn column in PeopleGrid.Columns)
			{
				columns.Add(new ColumnPickerViewModel { Column = column });
			}
			ColumnPicker.ItemsSource = columns;
			FamilyList.ItemsSource = FamilyTreeContext.Instance.GetFamilyView().ComputeFamilies().ToList();
			ConnectBox.ItemsSource = FamilyTreeContext.Instance.People;
			FamiliesViewManager.Instance.CurrentView = FamiliesViewManager.FamiliesView.FamiliesNone;
			// The manager's change notice names its property by a hidden string, so any notice
			// shows the part of its view.
			FamiliesViewManager.Instance.PropertyChanged += OnFamiliesViewChanged;
			Unloaded += OnUnloaded;
		}

		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			FamiliesViewManager.Instance.PropertyChanged -= OnFamiliesViewChanged;
			// The people's default view is shared with the other screens: they see everyone again.
			people.ForceRetype();
			people.SortClear();
			people.Dispose();
		}

		private void OnSearchChanged(object sender, TextChangedEventArgs e)
		{
			people.Search(((TextBox)sender).Text);
		}

		private void OnSorting(object sender, DataGridSortingEventArgs e)
		{
			e.Handled = true;
			ListSortDirection direction = e.Column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
			people.SortClear();
			people.Sort(e.Column.SortMemberPath, direction);
			foreach (DataGridColumn column in PeopleGrid.Columns)
			{
				column.SortDirection = null;
			}
			e.Column.SortDirection = direction;
		}

		private void OnColumnClick(object sender, RoutedEventArgs e)
		{
			CheckBox box = (CheckBox)sender;
			((ColumnPickerViewModel)box.DataContext).Column.Visibility = box.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
		}

		private void OnPersonSelected(object sender, SelectionChangedEventArgs e)
		{
			// The export selects every row for a moment: only a single selection is a choice.
			if (PeopleGrid.SelectedItems.Count == 1 && PeopleGrid.SelectedItem is Person person)
			{
				FamilyTreeContext.Instance.People.Current = person;
			}
		}

		private void OnExportClick(object sender, RoutedEventArgs e)
		{
			string[] files = FileDialogHelper.ShowFileDialog(FileDialogHelper.DialogMode.Save, FileDialogHelper.FileType.Csv, LocalizedResources.FamilyData_ExportToCSV, string.Empty, null, true);
			if (files != null && !string.IsNullOrEmpty(files[0]))
			{
				CSVReport.Export(PeopleGrid, files[0]);
			}
		}

		private void OnRelationshipsClick(object sender, RoutedEventArgs e)
		{
			ViewNavigator.Instance.CurrentView = ViewNavigator.ViewName.Relationships;
		}

		private void OnFactsClick(object sender, RoutedEventArgs e)
		{
			ViewNavigator.Instance.CurrentView = ViewNavigator.ViewName.Facts;
		}

		private Family SelectedFamily => FamilyList.SelectedItem as Family;

		private void OnFamilySelected(object sender, SelectionChangedEventArgs e)
		{
			FamiliesViewManager.Instance.CurrentView = FamiliesViewManager.FamiliesView.FamiliesNone;
			Family family = SelectedFamily;
			MemberList.ItemsSource = family == null ? null : new[] { family.Husband, family.Wife }.Concat(family.NaturalChildren).Concat(family.NonBiologicalChildren).Where(p => p != null).Distinct().ToList();
			FactList.ItemsSource = family?.SpouseRelationship?.Facts;
		}

		private void OnFamiliesViewChanged(object sender, PropertyChangedEventArgs e)
		{
			FamiliesViewManager.FamiliesView view = FamiliesViewManager.Instance.CurrentView;
			EditPersonPart.Visibility = view == FamiliesViewManager.FamiliesView.FamiliesEditPerson ? Visibility.Visible : Visibility.Collapsed;
			FactPart.Visibility = view == FamiliesViewManager.FamiliesView.FamiliesEditFact || view == FamiliesViewManager.FamiliesView.FamiliesAddFact ? Visibility.Visible : Visibility.Collapsed;
			ConnectPart.Visibility = view == FamiliesViewManager.FamiliesView.FamiliesConnectPerson ? Visibility.Visible : Visibility.Collapsed;
		}

		private void OnEditPersonClick(object sender, RoutedEventArgs e)
		{
			if (MemberList.SelectedItem is Person person)
			{
				EditPersonPart.DataContext = person;
				FamiliesViewManager.Instance.CurrentView = FamiliesViewManager.FamiliesView.FamiliesEditPerson;
			}
		}

		private void OnEditFactClick(object sender, RoutedEventArgs e)
		{
			if (FactList.SelectedItem is Fact fact)
			{
				ShowFact(fact, FamiliesViewManager.FamiliesView.FamiliesEditFact);
			}
		}

		/// <summary>
		/// A couple's new fact is a marriage, the fact a couple's relationship reads first.
		/// </summary>
		private void OnAddFactClick(object sender, RoutedEventArgs e)
		{
			SpouseLink couple = SelectedFamily?.SpouseRelationship;
			if (couple != null)
			{
				Fact fact = new Fact(SpouseRelationship.MarriageTag, FactType.Family);
				couple.Facts.Add(fact);
				ShowFact(fact, FamiliesViewManager.FamiliesView.FamiliesAddFact);
			}
		}

		private void ShowFact(Fact fact, FamiliesViewManager.FamiliesView view)
		{
			FactPart.DataContext = fact;
			DateBox.Text = fact.FactDate?.TextSummary;
			FamiliesViewManager.Instance.CurrentView = view;
		}

		private void OnFactDoneClick(object sender, RoutedEventArgs e)
		{
			Fact fact = (Fact)FactPart.DataContext;
			// The shown text need not read back as the same date: an untouched text leaves the date.
			if (DateBox.Text != (fact.FactDate?.TextSummary ?? string.Empty))
			{
				fact.FactDate = DateParser.ParseDateText(DateBox.Text, out _);
			}
			OnDoneClick(sender, e);
		}

		private void OnConnectClick(object sender, RoutedEventArgs e)
		{
			if (SelectedFamily != null)
			{
				FamiliesViewManager.Instance.CurrentView = FamiliesViewManager.FamiliesView.FamiliesConnectPerson;
			}
		}

		/// <summary>
		/// The chosen person becomes a natural child of the couple, or of the single parent, and is
		/// listed among their children.
		/// </summary>
		private void OnConnectDoneClick(object sender, RoutedEventArgs e)
		{
			Family family = SelectedFamily;
			if (ConnectBox.SelectedItem is Person child && family != null)
			{
				DataCollection data = FamilyTreeContext.Instance.Family;
				if (family.SpouseRelationship != null)
				{
					FamilyTreeWriter.AddChild(data, family.SpouseRelationship.Id, family.Husband, family.Wife, child, ParentChildModifier.Natural, ParentChildModifier.Natural, null, null, null, null, FamilyChildStatus.Blank, null, null);
				}
				else
				{
					FamilyTreeWriter.AddChild(data, family.Husband ?? family.Wife, child, ParentChildModifier.Natural, null, null, null);
				}
				// The links are listed again on each person they join, as the person details do.
				foreach (Person each in new[] { family.Husband, family.Wife, child }.Where(p => p != null))
				{
					FamilyTreeLoader2.LinkPersonRelationships(each, data);
				}
				OnFamilySelected(sender, null);
			}
			OnDoneClick(sender, e);
		}

		private void OnDoneClick(object sender, RoutedEventArgs e)
		{
			FamiliesViewManager.Instance.CurrentView = FamiliesViewManager.FamiliesView.FamiliesNone;
		}
	}
}

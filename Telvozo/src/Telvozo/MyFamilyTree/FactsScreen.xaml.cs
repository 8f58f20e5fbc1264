using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using FamilyTree.Persistence;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The facts of the current person and of its couples (<see cref="Person.AllFacts"/>), whom
	/// <see cref="FactFilter"/> judges them by, one <see cref="FactViewModel"/> each, searched
	/// through <see cref="FactFilter"/> and sorted by column.
	/// </summary>
	public partial class FactsScreen : UserControl
	{
		private readonly FilterSortCollectionViewSource facts;

		public FactsScreen()
		{
			InitializeComponent();
			var list = (FamilyTreeContext.Instance.People.Current?.AllFacts ?? Enumerable.Empty<Fact>()).Select(f => new FactViewModel(f)).ToList();
			FactGrid.ItemsSource = list;
			facts = new FilterSortCollectionViewSource(list, new FactFilter
			{
				ColumnDate = true, ColumnDetails = true, ColumnCause = true, ColumnPlace = true, ColumnResponsibleAgency = true, ColumnReligiousAffiliation = true,
				ColumnTemple = true, ColumnStatus = true, ColumnNotes = true, ColumnAddress = true,
			});
			Unloaded += (sender, e) => facts.Dispose();
		}

		private void OnSearchChanged(object sender, TextChangedEventArgs e)
		{
			facts.Search(((TextBox)sender).Text);
		}

		private void OnSorting(object sender, DataGridSortingEventArgs e)
		{
			e.Handled = true;
			ListSortDirection direction = e.Column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
			facts.SortClear();
			facts.Sort(e.Column.SortMemberPath, direction);
			foreach (DataGridColumn column in FactGrid.Columns)
			{
				column.SortDirection = null;
			}
			e.Column.SortDirection = direction;
		}
	}
}

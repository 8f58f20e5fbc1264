using System.Linq;
using System.Windows.Controls;
using FamilyTree.Persistence;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Every link of the tree: its couples and parent-child links, and the links between its
	/// records (<see cref="FamilyLinks.FamilyDataQueries.GetAllLinks"/>, one
	/// <see cref="LinkViewModel"/> each).
	/// </summary>
	public partial class RelationshipsScreen : UserControl
	{
		public RelationshipsScreen()
		{
			InitializeComponent();
			RelationshipGrid.ItemsSource = FamilyTreeContext.Instance.Relationships.ToList();
			LinkGrid.ItemsSource = FamilyTreeContext.Instance.GetFamilyView().GetAllLinks().ToList();
		}
	}
}

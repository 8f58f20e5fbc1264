using System.Windows;
using System.Windows.Controls;
using FamilyTree.Persistence;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The Relationship calculator: what the first person is to the second, as the relationship
	/// helper words it; the first person starts as the current person.
	/// </summary>
	public partial class RelationshipCalculatorScreen : UserControl
	{
		public RelationshipCalculatorScreen()
		{
			InitializeComponent();
			FirstPersonBox.ItemsSource = FamilyTreeContext.Instance.People;
			SecondPersonBox.ItemsSource = FamilyTreeContext.Instance.People;
			FirstPersonBox.SelectedItem = FamilyTreeContext.Instance.People.Current;
		}

		/// <summary>
		/// The same person is themself; else the relationship by blood, by marriage, by step and
		/// by the other lines, in the order the kinship report tries them; else, for a couple,
		/// their spouse relationship.
		/// </summary>
		private void OnPersonChanged(object sender, SelectionChangedEventArgs e)
		{
			Person first = FirstPersonBox.SelectedItem as Person;
			Person second = SecondPersonBox.SelectedItem as Person;
			if (first == null || second == null)
			{
				ResultText.Text = string.Empty;
				return;
			}
			string text = RelationshipCalculationHelper.GetRelationshipString(first, second);
			if (string.IsNullOrEmpty(text))
			{
				text = RelationshipCalculationHelper.GetCommonRelationshipString(
					RelationshipCalculationHelper.GetCRResult(first, second, RelationshipCalculationMode.Consanguinity),
					RelationshipCalculationHelper.GetCRResult(first, second, RelationshipCalculationMode.LineageAndSpouses),
					RelationshipCalculationHelper.GetCRResult(first, second, RelationshipCalculationMode.FullLineage),
					RelationshipCalculationHelper.GetCRResult(first, second, RelationshipCalculationMode.Lineage),
					first, second);
			}
			if (string.IsNullOrEmpty(text))
			{
				text = RelationshipCalculationHelper.GetSpouseRelationshipString(first, second);
			}
			ResultText.Text = text;
		}

		private void OnSwapClick(object sender, RoutedEventArgs e)
		{
			object first = FirstPersonBox.SelectedItem;
			FirstPersonBox.SelectedItem = SecondPersonBox.SelectedItem;
			SecondPersonBox.SelectedItem = first;
		}

		private void OnResetClick(object sender, RoutedEventArgs e)
		{
			FirstPersonBox.SelectedItem = null;
			SecondPersonBox.SelectedItem = null;
		}
	}
}

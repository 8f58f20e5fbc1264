using System.Linq;
using System.Windows.Controls;
using FamilyTree.Persistence;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The people of the tree who have a story, sorted by name, and the current person's story
	/// (<see cref="PersonStoryPanel"/>); choosing a person in the list makes that person current.
	/// </summary>
	public partial class StoryScreen : UserControl
	{
		public StoryScreen()
		{
			InitializeComponent();
			StoryList.ItemsSource = FamilyTreeContext.Instance.People.Where(p => p.Story != null && p.Story.HasStory).OrderBy(p => p.SortName).ToList();
			StoryList.SelectedItem = FamilyTreeContext.Instance.People.Current;
		}

		private void OnStorySelected(object sender, SelectionChangedEventArgs e)
		{
			if (StoryList.SelectedItem is Person person)
			{
				FamilyTreeContext.Instance.People.Current = person;
			}
		}
	}
}

using DetailsNavigation;
using FamilyTree.Persistence;
using Navigation;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Base of the view models of the person details pages: each names the main view and the
	/// details page it serves, and works on the person current in the tree.
	/// </summary>
	public abstract class DetailsViewModelBase : ViewModelBase
	{
		internal ViewNavigator.ViewName View { get; private set; }

		internal PersonDetailsState.DetailsView DetailsView { get; private set; }

		internal Person CurrentPerson => FamilyTreeContext.Instance.People.Current;

		internal void SaveEventArguments(ViewNavigator.ViewName view)
		{
			this.View = view;
		}

		internal void SaveEventArguments(PersonDetailsState.DetailsView detailsView)
		{
			this.DetailsView = detailsView;
		}
	}
}

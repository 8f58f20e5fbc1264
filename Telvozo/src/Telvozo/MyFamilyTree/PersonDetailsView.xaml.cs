using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DetailsNavigation;
using FamilyTree.Persistence;
using Telvozo.FamilyTreeQueries;

namespace Telvozo.MyFamilyTree;

/// <summary>
/// The person details beside the views that show them: the card of
/// <see cref="PersonDetailsState.CurrentView"/> for the tree's current person, whose edits go
/// through <see cref="DetailsEditViewModel"/>.
/// </summary>
public partial class PersonDetailsView : UserControl
{
	private readonly DetailsEditViewModel _viewModel = new DetailsEditViewModel();
	private INotifyPropertyChanged _people;

	public PersonDetailsView()
	{
		InitializeComponent();
		SexBox.ItemsSource = Enum.GetValues(typeof(Sex));
		LeftEyeBox.ItemsSource = RightEyeBox.ItemsSource = Enum.GetValues(typeof(EyeColor));
		HairBox.ItemsSource = Enum.GetValues(typeof(HairColor));
		BloodBox.ItemsSource = Enum.GetValues(typeof(BloodGroup));
		DependencyPropertyDescriptor.FromProperty(ExactDateEditor.ValueProperty, typeof(ExactDateEditor)).AddValueChanged(FactDateEditor, OnFactDateChanged);
		PersonDetailsState.Instance.PropertyChanged += (sender, e) =>
		{
			if (e.PropertyName == nameof(PersonDetailsState.CurrentView))
			{
				Dispatcher.BeginInvoke(new Action(Refresh));
			}
		};
		// A tree read from a file brings its own list of people.
		FamilyTreeContext.Instance.Family.PropertyChanged += (sender, e) => Dispatcher.BeginInvoke(new Action(FollowPeople));
		FollowPeople();
	}

	private void FollowPeople()
	{
		if (_people == FamilyTreeContext.Instance.People)
		{
			return;
		}
		if (_people != null)
		{
			_people.PropertyChanged -= OnPeopleChanged;
		}
		_people = FamilyTreeContext.Instance.People;
		_people.PropertyChanged += OnPeopleChanged;
		Refresh();
	}

	private void OnPeopleChanged(object sender, PropertyChangedEventArgs e)
	{
		if (e.PropertyName == nameof(ObservableCollectionBase<Person>.Current))
		{
			Dispatcher.BeginInvoke(new Action(Refresh));
		}
	}

	/// <summary>
	/// Shows the card of the current view for the current person, with its lists read again.
	/// </summary>
	private void Refresh()
	{
		Person person = FamilyTreeContext.Instance.People.Current;
		PersonDetailsState.DetailsView view = PersonDetailsState.Instance.CurrentView;
		DataContext = null;
		DataContext = person;
		foreach (FrameworkElement card in Cards.Children)
		{
			card.Visibility = person != null && ((string)card.Tag).Split(' ').Contains(view.ToString()) ? Visibility.Visible : Visibility.Collapsed;
		}
		if (person == null)
		{
			return;
		}
		FactsList.ItemsSource = person.Facts.Select(f => new FactViewModel(f)).ToList();
		if (view == PersonDetailsState.DetailsView.DetailsAddFact)
		{
			FactsList.SelectedIndex = FactsList.Items.Count - 1;
		}
		ChildrenOrderList.ItemsSource = RelationshipQueries.GetParentChildLinksOrdered(person).Select(l => l.Child).Distinct().ToList();
		SpouseOrderList.ItemsSource = RelationshipQueries.GetSpouseRelationships(person).Select(l => l.GetOtherPerson(person)).ToList();
		if (view == PersonDetailsState.DetailsView.DetailsAddExistingRelationship)
		{
			AddRelationshipOption action = PersonDetailsState.Instance.CurrentAddAction;
			ExistingFilter filter = new ExistingFilter
			{
				CurrentPerson = person,
				RelationshipTypeFilter = DetailsEditViewModel.AsExisting(action),
				GenderFilter = action == AddRelationshipOption.Father ? GenderFilter.Male : action == AddRelationshipOption.Mother ? GenderFilter.Female : GenderFilter.AnyGender
			};
			ExistingList.ItemsSource = FamilyTreeContext.Instance.People.Where(filter.FilterCallback).ToList();
		}
	}

	private static void ShowCard(PersonDetailsState.DetailsView view)
	{
		PersonDetailsState.Instance.CurrentView = view;
	}

	private void OnShowCard(object sender, RoutedEventArgs e)
	{
		ShowCard((PersonDetailsState.DetailsView)Enum.Parse(typeof(PersonDetailsState.DetailsView), (string)((FrameworkElement)sender).Tag));
	}

	/// <summary>
	/// Back to the normal card from the edit and relationships cards; from the others back to
	/// the main card they were opened from.
	/// </summary>
	private void OnDone(object sender, RoutedEventArgs e)
	{
		FamilyTreeContext.Instance.People.Current?.ResetState();
		PersonDetailsState.DetailsView view = PersonDetailsState.Instance.CurrentView;
		if (view == PersonDetailsState.DetailsView.DetailsEdit || view == PersonDetailsState.DetailsView.DetailsEditRelationships)
		{
			ShowCard(PersonDetailsState.DetailsView.DetailsNormal);
		}
		else
		{
			PersonDetailsState.ResetViewStack();
		}
	}

	private void OnRelativeSelected(object sender, SelectionChangedEventArgs e)
	{
		if (((ListBox)sender).SelectedItem is Person relative)
		{
			FamilyTreeContext.Instance.People.Current = relative;
		}
	}

	/// <summary>
	/// A sex picked in the box raises the hub's Merged, as PersonChangeTracker does for a change
	/// of sex (nothing creates one for the people of the tree), so the chart draws it.
	/// </summary>
	private void OnSexChanged(object sender, System.Windows.Data.DataTransferEventArgs e)
	{
		Genealogy.Shell.ApplicationHub.Instance.RaiseMerged();
	}

	private void OnAddName(object sender, RoutedEventArgs e)
	{
		FamilyTreeContext.Instance.People.Current.Names.Add(new Name());
	}

	/// <summary>A name ticked as primary becomes the person's primary name.</summary>
	private void OnPrimaryNameClick(object sender, RoutedEventArgs e)
	{
		if (((CheckBox)sender).IsChecked == true)
		{
			_viewModel.SetPrimaryName((Name)((FrameworkElement)sender).DataContext);
		}
	}

	private void OnAddFact(object sender, RoutedEventArgs e)
	{
		_viewModel.AddFact();
		ShowCard(PersonDetailsState.DetailsView.DetailsAddFact);
		// A second fact added on this card changes no view: the list is read again here.
		Refresh();
	}

	private void OnFactSelected(object sender, SelectionChangedEventArgs e)
	{
		FactDateEditor.Value = (FactsList.SelectedItem as FactViewModel)?.FactDate?.DateTime;
		WitnessPicker.Visibility = Visibility.Collapsed;
	}

	private void OnFactDateChanged(object sender, EventArgs e)
	{
		DetailsEditViewModel.SetFactDate((FactsList.SelectedItem as FactViewModel)?.CurrentFact, FactDateEditor.Value);
	}

	private void OnAddWitness(object sender, RoutedEventArgs e)
	{
		WitnessPicker.ItemsSource = FamilyTreeContext.Instance.People.ToList();
		WitnessPicker.Visibility = Visibility.Visible;
	}

	private void OnWitnessPicked(object sender, SelectionChangedEventArgs e)
	{
		if (WitnessPicker.SelectedItem is Person witness && FactsList.SelectedItem is FactViewModel fact)
		{
			fact.CurrentFact.Witnesses.Add(new FactWitness { PersonId = witness.Id, PersonName = witness.DisplayName });
			WitnessPicker.Visibility = Visibility.Collapsed;
		}
	}

	private void OnAddActionChecked(object sender, RoutedEventArgs e)
	{
		PersonDetailsState.Instance.CurrentAddAction = (AddRelationshipOption)Enum.Parse(typeof(AddRelationshipOption), (string)((FrameworkElement)sender).Tag);
	}

	private void OnAddRelationship(object sender, RoutedEventArgs e)
	{
		PersonDetailsState.Instance.CurrentAddPerson = Person.NewPersonWithEmptyName();
		NewRelative.DataContext = PersonDetailsState.Instance.CurrentAddPerson;
		ShowCard(PersonDetailsState.DetailsView.DetailsAddRelationship);
	}

	/// <summary>
	/// People of the tree named like the new relative who can take the relationship are offered
	/// in its place first; with none (or no name typed), the new relative is added.
	/// </summary>
	private void OnCreateRelative(object sender, RoutedEventArgs e)
	{
		PersonDetailsState state = PersonDetailsState.Instance;
		FamilyTreeFilters2.PersonFilter filter = new FamilyTreeFilters2.PersonFilter { CurrentPerson = FamilyTreeContext.Instance.People.Current, FilterText = state.CurrentAddPerson.DisplayName };
		filter.SetRelationshipOption(DetailsEditViewModel.AsExisting(state.CurrentAddAction));
		DuplicatesList.ItemsSource = FamilyTreeContext.Instance.People.Select(p => new ReplacementPersonViewModel(p)).Where(p => !filter.IsEmpty && filter.FilterCallback(p)).ToList();
		if (DuplicatesList.Items.Count > 0)
		{
			ShowCard(PersonDetailsState.DetailsView.DetailsReplacePerson);
		}
		else
		{
			OnNoneOfThese(sender, e);
		}
	}

	private void OnNoneOfThese(object sender, RoutedEventArgs e)
	{
		_viewModel.AddRelative(PersonDetailsState.Instance.CurrentAddAction, PersonDetailsState.Instance.CurrentAddPerson);
		Genealogy.Shell.ApplicationHub.Instance.RaiseMerged();
		PersonDetailsState.ResetViewStack();
	}

	private void OnReplace(object sender, RoutedEventArgs e)
	{
		if (DuplicatesList.SelectedItem is ReplacementPersonViewModel replacement)
		{
			_viewModel.ConnectExisting(replacement.Person, DetailsEditViewModel.AsExisting(PersonDetailsState.Instance.CurrentAddAction));
			Genealogy.Shell.ApplicationHub.Instance.RaiseMerged();
			PersonDetailsState.ResetViewStack();
		}
	}

	private void OnConnectExisting(object sender, RoutedEventArgs e)
	{
		if (ExistingList.SelectedItem is Person relative)
		{
			_viewModel.ConnectExisting(relative, DetailsEditViewModel.AsExisting(PersonDetailsState.Instance.CurrentAddAction));
			Genealogy.Shell.ApplicationHub.Instance.RaiseMerged();
			PersonDetailsState.ResetViewStack();
		}
	}

	private void OnMoveChild(object sender, RoutedEventArgs e)
	{
		_viewModel.MoveChild(ChildrenOrderList.SelectedItem as Person, int.Parse((string)((Button)sender).Tag));
		Refresh();
	}

	private void OnMoveSpouse(object sender, RoutedEventArgs e)
	{
		_viewModel.MoveSpouse(SpouseOrderList.SelectedItem as Person, int.Parse((string)((Button)sender).Tag));
		Refresh();
	}

	private void OnResetBirthOrder(object sender, RoutedEventArgs e)
	{
		_viewModel.ResetBirthOrder();
		Refresh();
	}

	private void OnResetSpouseOrder(object sender, RoutedEventArgs e)
	{
		_viewModel.ResetSpouseOrder();
		Refresh();
	}
}

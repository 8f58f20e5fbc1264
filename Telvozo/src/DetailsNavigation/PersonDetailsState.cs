/*
 * Keeps the shown person-details view as a stack in one shared instance and raises change
 * notifications for it and for the relationship being added. Setting CurrentView pushes a view,
 * and ResetViewStack unwinds the stack to the nearest listed view and then sets that view again.
 */
using Telvozo.MyFamilyTree;
using Focus;
using System;
using System.Collections.Generic;

namespace DetailsNavigation {
	class PersonDetailsState : PropertyChangedBase {
		/// <summary>
		/// ResetViewStack stops unwinding at these views. Only membership is checked, so their
		/// order has no effect.
		/// </summary>
		private static readonly List<PersonDetailsState.DetailsView> importanceOrder = new List<PersonDetailsState.DetailsView>() {
			PersonDetailsState.DetailsView.DetailsEdit,
			PersonDetailsState.DetailsView.DetailsEditRelationships,
			PersonDetailsState.DetailsView.DetailsNormal
		};
		/// <summary>
		/// ResetViewStack pushes this just below the view it sets again, so the setter's equal-top
		/// check does not skip that view.
		/// </summary>
		private const PersonDetailsState.DetailsView PlaceholderView = (PersonDetailsState.DetailsView)12;
		private static object _instance;
		private readonly Stack<PersonDetailsState.DetailsView> views;
		private AddRelationshipOption _CurrentAddAction;
		private object _CurrentAddPerson;

		public static PersonDetailsState Instance {
			get {
				if (PersonDetailsState._instance == null)
					PersonDetailsState._instance = new PersonDetailsState();
				return (PersonDetailsState)PersonDetailsState._instance;
			}
		}

		public PersonDetailsState.DetailsView CurrentView {
			get {
				return this.views.Peek();
			}
			set {
				// A value equal to the top is not pushed again, so repeated assignment neither
				// grows the stack nor raises a notification.
				if (this.views.Count != 0 && value == this.views.Peek())
					return;
				DefaultFocus.FocusMainWindowOnDispatcher();
				this.views.Push(value);
				this.OnPropertyChanged("CurrentView");
			}
		}

		public AddRelationshipOption CurrentAddAction {
			get {
				return this._CurrentAddAction;
			}
			set {
				this._CurrentAddAction = value;
				this.OnPropertyChanged("CurrentAddAction");
			}
		}

		public Person CurrentAddPerson {
			get {
				return (Person)this._CurrentAddPerson;
			}
			set {
				this._CurrentAddPerson = (object)value;
				this.OnPropertyChanged("CurrentAddPerson");
			}
		}

		private PersonDetailsState()
		{
			this.views = new Stack<PersonDetailsState.DetailsView>();
			// The stack starts with DetailsNormal, so CurrentView can read the top before any view
			// is set.
			this.views.Push(PersonDetailsState.DetailsView.DetailsNormal);
			this._CurrentAddAction = AddRelationshipOption.Father;
		}

		internal static void ResetViewStack()
		{
			// Example: the stack [DetailsNormal, DetailsEdit, DetailsEditFacts, DetailsAddFact],
			// bottom to top, loses its top two entries here. DetailsEdit is then swapped for the
			// placeholder and pushed again, which gives [DetailsNormal, placeholder, DetailsEdit].
			while (PersonDetailsState.Instance.views.Count > 1 && !PersonDetailsState.importanceOrder.Contains(PersonDetailsState.Instance.views.Peek()))
				PersonDetailsState.Instance.views.Pop();
			PersonDetailsState.DetailsView view = PersonDetailsState.Instance.views.Peek();
			if (view == PersonDetailsState.DetailsView.DetailsNormal) {
				// Clearing leaves the stack empty, so the setter pushes DetailsNormal as the only
				// entry and notifies.
				PersonDetailsState.Instance.views.Clear();
			} else {
				PersonDetailsState.Instance.views.Pop();
				PersonDetailsState.Instance.views.Push(PersonDetailsState.PlaceholderView);
			}
			PersonDetailsState.Instance.CurrentView = view;
		}

		public enum DetailsView
		{
			DetailsNormal,
			DetailsEdit,
			DetailsEditFacts,
			DetailsAddFact,
			DetailsEditRelationships,
			DetailsEditGenetics,
			DetailsAddRelationship,
			DetailsAddExistingRelationship,
			DetailsNames,
			DetailsBirthOrder,
			DetailsSpouseOrder,
			DetailsReplacePerson,
		}
	}
}

using System.Collections.Generic;

namespace Telvozo.MyFamilyTree {
	/// <summary>
	/// Manages the details view (where all person facts, relationships, and other cards are shown)
	/// </summary>
	public partial class DetailsViewManager : ObjectBase {
		public enum DetailsView {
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
			DetailsReplacePerson,
			DetailsNone
		}

		/// <summary>
		/// Main views that ReturnToBaseView stops at, so edit, relationship editing and the normal
		/// view all count as places to return to.
		/// </summary>
		private static readonly List<DetailsView> _baseViews = new List<DetailsView> { DetailsView.DetailsEdit, DetailsView.DetailsEditRelationships, DetailsView.DetailsNormal };

		private static DetailsViewManager _instance;

		/// <summary>
		/// Gets the current instance
		/// </summary>
		public static DetailsViewManager Instance {
			get { return _instance ?? (_instance = new DetailsViewManager()); }
		}

		private Stack<DetailsView> _viewStack;

		/// <summary>
		/// Returns the current details view
		/// </summary>
		public DetailsView CurrentView {
			// Peek throws when the stack is empty, which ReturnToBaseView causes when it returns
			// to the normal view.
			get { return _viewStack.Peek(); }
			set {
				// Setting the view already on top does nothing, so no duplicate entry and no
				// notification.
				if (_viewStack.Count > 0 && value == _viewStack.Peek()) return;

				FocusManager.CommitFocusedTextBox();

				_viewStack.Push(value);
				OnPropertyChanged("CurrentView");
			}
		}

		/// <summary>
		/// Returns to the most recent main details view
		/// </summary>
		internal static void ReturnToBaseView() {
			Stack<DetailsView> stack = Instance._viewStack;

			while (stack.Count > 1 && !_baseViews.Contains(stack.Peek())) stack.Pop();

			DetailsView view = stack.Peek();
			if (view == DetailsView.DetailsNormal) {
				// Clearing the stack lets the push below leave the normal view as its only entry.
				stack.Clear();
			} else {
				stack.Pop();
				// The main view on top is swapped for DetailsNone so the push below is not skipped
				// as a repeat and the notification is still raised.
				stack.Push(DetailsView.DetailsNone);
			}

			Instance.CurrentView = view;
		}

		private AddRelationshipOption _currentAddAction;

		/// <summary>
		/// Gets or sets the action to perform after a relationship is created
		/// </summary>
		public AddRelationshipOption CurrentAddAction {
			get { return _currentAddAction; }
			set { _currentAddAction = value; OnPropertyChanged("CurrentAddAction"); }
		}
	}
}

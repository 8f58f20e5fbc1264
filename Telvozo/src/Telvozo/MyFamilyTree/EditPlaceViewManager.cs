/*
 * Holds a single lazily created instance that tracks the current edit-place view (edit, searching
 * or results). A changed CurrentView raises the "CurrentView" notification, while assigning the
 * same value does nothing.
 */
namespace Telvozo.MyFamilyTree
{
	internal class EditPlaceViewManager : ObjectBase
	{
		#region Variable

		private static EditPlaceViewManager instance;

		#endregion

		#region Property

		public static EditPlaceViewManager Instance
		{
			get{ return instance ?? ( instance = new EditPlaceViewManager () ); }
		}

		public enum EditPlaceView
		{
			EditPlaceEdit,
			EditPlaceSearching,
			EditPlaceResults
		}

		private EditPlaceView currentView;

		public EditPlaceView CurrentView
		{
			get { return currentView; }
			set
			{
				if (value == currentView)
					return;
				currentView = value;

				OnPropertyChanged("CurrentView");
			}
		}

		#endregion

	}
}

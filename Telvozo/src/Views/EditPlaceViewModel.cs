/*
 * Tracks which of three edit-place screens is shown, through one lazily built shared instance that
 * notifies listeners only when the screen actually changes.
 */
using Telvozo.MyFamilyTree;
using Localization3;
using Startup;

namespace Views {
	internal class EditPlaceViewModel : PropertyChangedBase {
		public enum EditPlaceView {
			EditPlaceEdit,
			EditPlaceSearching,
			EditPlaceResults,
		}
		static EditPlaceViewModel instance;

		EditPlaceView currentView;
		EditPlaceViewModel() {
			InitializeServices();
			currentView = EditPlaceView.EditPlaceEdit;
		}
		/// <summary>
		/// First access builds the instance, running InitializeServices before the starting view is
		/// set.
		/// </summary>
		public static EditPlaceViewModel Instance => instance ?? (instance = new EditPlaceViewModel());

		public EditPlaceView CurrentView {
			get {
				return currentView;
			}
			set {
				if(value == currentView)
					return;
				currentView = value;
				OnPropertyChanged(StringTable.cwao(49982));
			}
		}

		internal static void InitializeServices() {
			Bootstrapper.cwdq();
		}
	}
}

/*
 * Holds which of three edit-place screens is showing, in one shared instance that announces
 * CurrentView changes through OnPropertyChanged so bound views can switch.
 */
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Factories
{
    class EditPlaceViewState : ObjectBase
    {

        #region Models
        public enum EditPlaceViewKind
        {            
            EditPlaceEdit,
            EditPlaceSearching,
            EditPlaceResults
        }

        #endregion Models

        /// <summary>
        /// Typed as object and cast back on each read; the first Instance call creates the object
        /// and later calls return that same one.
        /// </summary>
        private static object instance;
        public static EditPlaceViewState Instance
        {
            get
            {
                return (EditPlaceViewState)(instance ?? (instance = new EditPlaceViewState()));
            }
        }

        /// <summary>
        /// Starts at EditPlaceEdit, the enum's zero value, since no member has an explicit number.
        /// </summary>
        private EditPlaceViewKind currentView;
        public EditPlaceViewKind CurrentView
        {
            get
            {
                return currentView;
            }
            set
            {
                // Assigning the value already held raises no notification.
                if (value != currentView)
                {
                    currentView = value;
                    OnPropertyChanged("CurrentView");
                }
            }
        }

    }

}

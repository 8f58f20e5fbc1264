/*
 * Records which citation screen (edit, link or replace) is current in one shared object, notifying
 * listeners through OnPropertyChanged when CurrentView moves to a different value.
 */
using Telvozo.MyFamilyTree;

namespace Telvozo.Authentication
{
    class CitationNavigation : ObjectBase
    {

        #region Models
        
        public enum CitationView
        {            
            CitationEdit,
            CitationLink,
            CitationReplace
        }

        #endregion Models

        /// <summary>
        /// Filled on the first Instance access; later accesses return that object after a cast from
        /// object.
        /// </summary>
        private static object instance;
        public static CitationNavigation Instance
        {
            get
            {
                return (CitationNavigation)(instance ?? (instance = new CitationNavigation()));
            }
        }

        /// <summary>
        /// Begins as CitationEdit, the zero member of CitationView.
        /// </summary>
        private CitationView currentView;
        public CitationView CurrentView
        {
            get
            {
                return currentView;
            }
            set
            {
                // Skips both the store and the event when the new view equals the current one.
                if (value != currentView)
                {
                    currentView = value;
                    OnPropertyChanged("CurrentView");
                }
            }
        }

    }

}

/*
 * Keeps the current source screen, one of four edit or replace views for a source or its
 * repository, in one shared instance that announces CurrentView changes via OnPropertyChanged.
 */
using Telvozo.MyFamilyTree;

namespace Telvozo.Listeners
{
    class SourceNavigation : ObjectBase
    {

        #region Models
        public enum SourceView
        {            
            SourceEdit,
            SourceReplace,
            SourceEditRepository,
            SourceReplaceRepository
        }

        #endregion Models

        /// <summary>
        /// Built on the first Instance read, then reused; stored as object and cast back each time.
        /// </summary>
        private static object instance;
        public static SourceNavigation Instance
        {
            get
            {
                return (SourceNavigation)(instance ?? (instance = new SourceNavigation()));
            }
        }

        /// <summary>
        /// Starts as SourceEdit, the enum's zero value.
        /// </summary>
        private SourceView currentView;
        public SourceView CurrentView
        {
            get
            {
                return currentView;
            }
            set
            {
                // Only a different value is stored and announced.
                if (value != currentView)
                {
                    currentView = value;
                    OnPropertyChanged("CurrentView");
                }
            }
        }

    }

}

using Telvozo.MyFamilyTree;

namespace Telvozo.Authentication
{
    class ReaderInitializerAuth : ObjectBase
    {

        #region Models
        
        public enum RemoteStreamOptions
        {            
            CitationEdit,
            CitationLink,
            CitationReplace
        }

        #endregion Models

        private static object instance;
        public static ReaderInitializerAuth Instance
        {
            get
            {
                // Lazily builds the one shared instance on first access; the field is typed
                // object, so the cast is needed on every read.
                return (ReaderInitializerAuth)(instance ?? (instance = new ReaderInitializerAuth()));
            }
        }

        /// <summary>
        /// Defaults to CitationEdit, the zero value, so setting CitationEdit before any other view
        /// never notifies listeners.
        /// </summary>
        private RemoteStreamOptions currentView;
        public RemoteStreamOptions CurrentView
        {
            get
            {
                return currentView;
            }
            set
            {
                // Skipping equal values keeps bound views from redrawing when the same screen is
                // chosen again.
                if (value != currentView)
                {
                    currentView = value;
                    OnPropertyChanged("CurrentView");
                }
            }
        }

    }

}

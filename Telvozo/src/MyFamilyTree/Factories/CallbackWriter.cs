using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Factories
{
    class CallbackWriter : ObjectBase
    {

        #region Models
        public enum EntityStates
        {            
            EditPlaceEdit,
            EditPlaceSearching,
            EditPlaceResults
        }

        #endregion Models

        private static object instance;
        public static CallbackWriter Instance
        {
            get
            {
                // The single shared instance is made on first use and reused after, so place
                // editing screens see one state.
                return (CallbackWriter)(instance ?? (instance = new CallbackWriter()));
            }
        }

        /// <summary>
        /// Begins at EditPlaceEdit, the zero value; setting that value first produces no change
        /// notice.
        /// </summary>
        private EntityStates currentView;
        public EntityStates CurrentView
        {
            get
            {
                return currentView;
            }
            set
            {
                // Notifies only on a real change, avoiding redundant interface updates.
                if (value != currentView)
                {
                    currentView = value;
                    OnPropertyChanged("CurrentView");
                }
            }
        }

    }

}

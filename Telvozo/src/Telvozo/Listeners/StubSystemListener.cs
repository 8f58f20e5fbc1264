using Telvozo.MyFamilyTree;

namespace Telvozo.Listeners
{
    class StubSystemListener : ObjectBase
    {

        #region Models
        public enum TimeNodeValues
        {            
            SourceEdit,
            SourceReplace,
            SourceEditRepository,
            SourceReplaceRepository
        }

        #endregion Models

        private static object instance;
        public static StubSystemListener Instance
        {
            get
            {
                // One shared instance, created on first access; all source editing screens read
                // and write this same state.
                return (StubSystemListener)(instance ?? (instance = new StubSystemListener()));
            }
        }

        /// <summary>
        /// Holds SourceEdit at start, the zero value of the enum, so an initial SourceEdit
        /// assignment raises nothing.
        /// </summary>
        private TimeNodeValues currentView;
        public TimeNodeValues CurrentView
        {
            get
            {
                return currentView;
            }
            set
            {
                // Equal values are ignored so listeners hear only genuine changes of screen.
                if (value != currentView)
                {
                    currentView = value;
                    OnPropertyChanged("CurrentView");
                }
            }
        }

    }

}

using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Serialization
{
    class AttrAccount : ObjectBase
    {
        #region Models

        public enum ReturnContainers
        {            
            ReportLoading,
            ReportPreviewing
        }

        #endregion Models

        private static object instance;
        public static AttrAccount Instance
        {
            get
            {
                // Created on first read and kept for the life of the program, so every screen
                // shares one view state.
                return (AttrAccount)(instance ?? (instance = new AttrAccount()));
            }
        }

        /// <summary>
        /// Starts as ReportLoading, the enum's zero value, so assigning ReportLoading first raises
        /// no notice.
        /// </summary>
        private ReturnContainers currentView;
        public ReturnContainers CurrentView
        {
            get
            {
                return currentView;
            }
            set
            {
                // Change notice is raised only when the value actually differs, so bindings are
                // not refreshed for a repeated assignment.
                if (value != currentView)
                {
                    currentView = value;
                    OnPropertyChanged("CurrentView");
                }
            }
        }

    }

}

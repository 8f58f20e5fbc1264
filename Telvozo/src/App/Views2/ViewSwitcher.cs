/*
 * Keeps one shared record of which of two views is current, starting at report previewing, and
 * announces a change of CurrentView only when a different value is set.
 */
using Telvozo.MyFamilyTree;

namespace App.Views2
{
    class ViewSwitcher : PropertyChangedBase
    {
        #region Private fields

        static object instance;
        ViewKind currentView;

        #endregion

        #region Constructor

        /// <summary>
        /// Private, so instances come only through Instance.
        /// </summary>
        ViewSwitcher()
        {
            currentView = ViewKind.ReportPreviewing;
        }

        #endregion

        #region Public properties

        public static ViewSwitcher Instance
        {
            // The first read creates and stores the object, and later reads return that same
            // object.
            get { return (ViewSwitcher)(instance ?? (instance = new ViewSwitcher())); }
        }

        public ViewKind CurrentView
        {
            get
            {
                return currentView;
            }
            set
            {
                // Setting the current value again raises no notification.
                if (value != currentView)
                {
                    currentView = value;
                    OnPropertyChanged("CurrentView");
                }
            }
        }

        #endregion

        #region View switch type

        public enum ViewKind
        {
            ReportLoading,
            ReportPreviewing
        }

        #endregion
    }
}

/*
 * Keeps one shared record of which association screen is showing, created on first use through
 * Instance, and sends a property-change notice whenever that screen changes.
 */
using Telvozo.MyFamilyTree;

namespace FamilyTree.Views
{
    class ViewStateManager : PropertyChangedBase
    {
        #region Singleton

        static object instance;
        ViewStateManager()
        {
            Startup.Bootstrapper.cwdq();
            // Every new instance starts on the AssociationView value.
            currentView = AssociationView.AssociationView;
        }
        public static ViewStateManager Instance
        {
            get
            {
                object current = instance;
                // The instance is built only on the first read; later reads return the stored
                // object cast back to ViewStateManager.
                if (current == null)
                {
                    current = new ViewStateManager();
                    instance = current;
                }

                return (ViewStateManager)current;
            }
        }

        #endregion

        #region Current View

        AssociationView currentView;
        public AssociationView CurrentView
        {
            get { return currentView; }
            set
            {
                // Assigning the value already held returns here, so listeners get no change
                // notice.
                if (value == currentView)
                    return;

                currentView = value;

                // The property name sent to listeners comes from resource entry 49982 through
                // GetResourceText, not from a literal.
                OnPropertyChanged((string)GetResourceText(49982));
            }
        }

        internal static object GetResourceText(int id)
        {
            return Localization3.StringTable.cwao(id);
        }

        public enum AssociationView
        {
            AssociationView,
            AssociationAdd
        }

        #endregion
    }
}

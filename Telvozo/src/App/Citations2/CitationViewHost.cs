/*
 * Keeps one shared host that records which citation view (edit, link or replace) is current and
 * raises a property-change notification when it switches. The property name sent with that
 * notification is looked up from a string table by number rather than written inline.
 */
using System.Windows;
using Telvozo.MyFamilyTree;

namespace App.Citations2
{
    internal class CitationViewHost : Telvozo.MyFamilyTree.PropertyChangedBase
    {
        private static object instance;

        private CitationViewHost()
        {
            InitializeDependencies();
            // The field already defaults to CitationEdit, the enum's first member, so this
            // assignment meets the equality check and raises no notification.
            CurrentView = CitationView.CitationEdit;
        }

        public static CitationViewHost Instance
        {
            get
            {
                // A new host is built only when both the instance field and activeInstance are
                // null.
                if (instance == null)
                {
                    if (GetActiveInstance() == null)
                    {
                        instance = new CitationViewHost();
                    }
                }

                return (CitationViewHost)instance;
            }
        }
        public enum CitationView
        {
            CitationEdit,
            CitationLink,
            CitationReplace
        }

        private CitationView currentView;
        public CitationView CurrentView
        {
            get
            {
                return currentView;
            }

            set
            {
                // Returning on an equal value keeps listeners from hearing a change that did not
                // happen.
                if (value == currentView)
                {
                    return;
                }

                currentView = value;
                NotifyPropertyChanged(this, LoadResource(49982));
            }
        }

        internal static void InitializeDependencies()
        {
            Startup.Bootstrapper.cwdq();
        }

        internal static object activeInstance;

        internal static bool HasNoActiveInstance()
        {
            return activeInstance == null;
        }

        internal static CitationViewHost GetActiveInstance()
        {
            return (CitationViewHost)activeInstance;
        }

        internal static object LoadResource(int a)
        {
            return Localization3.StringTable.cwao(a);
        }

        /// <summary>
        /// Throws InvalidCastException if a is not a PropertyChangedBase or b is a non-null object
        /// that is not a string.
        /// </summary>
        internal static void NotifyPropertyChanged(object a, object b)
        {
            ((Telvozo.MyFamilyTree.PropertyChangedBase)a).OnPropertyChanged((string)b);
        }
    }
}

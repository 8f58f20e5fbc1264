/*
 * Holds the app's current view kind in a lazily created singleton and raises a change notification
 * only when the value actually differs.
 */
using Telvozo.MyFamilyTree;

namespace App.Views {
    internal class ViewManager : PropertyChangedBase {
        public enum ViewKind {
            FileDialogShow = 1,
            DefaultControls = 2,
            Projects = 3
        }
        private static object instance;
        private ViewKind currentView;
        private ViewManager() {
            // default(ViewKind) is 0, which matches none of the named members, so the starting
            // view is none of them.
            currentView = default(ViewKind);
        }
        public static ViewManager Instance {
            get {
                if (instance == null) {
                    instance = new ViewManager();
                }
                return instance as ViewManager;
            }
        }
        public ViewKind CurrentView {
            get {
                return currentView;
            }
            set {
                // Returning early on an equal value avoids a redundant notification.
                if (value == currentView)
                    return;
                currentView = value;
                OnPropertyChanged(nameof(CurrentView));
                return;
            }
        }
    }
}

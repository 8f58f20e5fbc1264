/*
 * Holds one shared instance that records which place editor view is showing and raises a change
 * notification when that view changes. The notification name comes from the GetText lookup.
 * RaisePropertyChanged then sends it through the PropertyChangedBase notifier.
 */
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Classes
{
    /// <summary>
    /// Identify and hold info about current places map
    /// </summary>
    class PlaceEditorViewState : ObjectBase
    {
        /// <summary>
        /// Typed as object, so Instance casts it back on each read; it stays null until Instance is
        /// first read, which creates and stores the state.
        /// </summary>
        private static object _instance;

        public static PlaceEditorViewState Instance
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return (PlaceEditorViewState)(_instance ?? (_instance = new PlaceEditorViewState())); }
        }

        /// <summary>
        /// Which view is showing
        /// </summary>
        private PlaceEditorViewKind currentView;


        /// <summary>
        /// Which view is showing
        /// </summary>
        public PlaceEditorViewKind CurrentView
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return currentView; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                // Setting the same value returns early, so listeners get no notification when
                // nothing changed.
                if (value == currentView)
                {
                    return;
                }
                currentView = value;
                RaisePropertyChanged(this, GetText(29590));
            }
        }

        /// <summary>
        /// Returns the property name text for a numeric id; the CurrentView setter relies on it for
        /// the notification name.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static object GetText(int id)
        {
            return CustomerCustomer.DeleteGenericInitializer(id);
        }

        /// <summary>
        /// The sender must be a PropertyChangedBase, or the cast throws InvalidCastException.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void RaisePropertyChanged(object sender, object propertyName)
        {
            ((PropertyChangedBase)sender).OnPropertyChanged((string)propertyName);
        }

        /// <summary>
        /// The currentView field starts at 0, so a new state shows PlaceEditorEdit until
        /// CurrentView is set.
        /// </summary>
        public enum PlaceEditorViewKind
        {
            PlaceEditorEdit = 0,
            PlaceEditorSearching = 1,
            PlaceEditorResults = 2,
            PlaceEditorError = 3
        }
    }
}

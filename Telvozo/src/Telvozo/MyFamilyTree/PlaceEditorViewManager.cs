/*
 * Keeps one shared current view for the place editor, among edit, searching, results and error,
 * and raises a property-change notification when that view changes.
 */
namespace Telvozo.MyFamilyTree
{
    internal class PlaceEditorViewManager : ObjectBase
    {
        public enum PlaceEditorView
        {
            PlaceEditorEdit,
            PlaceEditorSearching,
            PlaceEditorResults,
            PlaceEditorError,
        }

        /// <summary>
        /// Created on first access and kept in an object-typed field, so every caller shares the
        /// same instance.
        /// </summary>
        public static PlaceEditorViewManager Instance { get { return (PlaceEditorViewManager)(_Instance ?? (_Instance = new PlaceEditorViewManager())); } }
        static object _Instance;

        /// <summary>
        /// Starts as PlaceEditorEdit, the enum's zero value.
        /// </summary>
        PlaceEditorView _CurrentView;
        public PlaceEditorView CurrentView
        {
            get { return _CurrentView; }
            set
            {
                // Setting the same view again raises no notification.
                if(value != _CurrentView)
                {
                    _CurrentView = value;
                    OnPropertyChanged("CurrentView");
                }
            }
        }
    }
}

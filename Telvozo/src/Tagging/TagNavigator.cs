/*
 * Tracks which of two tag views is current through one shared, lazily created instance, and raises
 * a change notification only when the view actually changes.
 */
using Telvozo.MyFamilyTree;

namespace Tagging
{
    internal class TagNavigator : PropertyChangedBase
    {
        private static TagNavigator _Instance;
        public static TagNavigator Instance
        {
            get => _Instance ?? (_Instance = new TagNavigator());
        }

        private TagNavigator()
        {
            // The field already defaults to TagView, so this assignment changes nothing and raises
            // no notification.
            CurrentView = TagView.TagView;
        }

        #region Nested Type: TagView

        public enum TagView
        {
            TagView,
            TagAdd
        }
        #endregion

        private TagView _CurrentView;
        public TagView CurrentView
        {
            get { return _CurrentView; }
            set
            {
                // Returning early on an equal value keeps listeners from being told about
                // non-changes.
                if (value == _CurrentView) return;

                _CurrentView = value;

                OnPropertyChanged("CurrentView");
            }
        }
    }
}

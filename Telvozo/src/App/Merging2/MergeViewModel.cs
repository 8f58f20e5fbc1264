/*
 * Holds which of three merge screens is showing, starting at MergeSelectFile, in one shared
 * instance, and raises a change notification when the screen switches.
 */
using Telvozo.MyFamilyTree;

namespace App.Merging2
{
    class MergeViewModel : PropertyChangedBase
    {
        private static object _theInstance;
        private MergeView _CurrentView;

        private MergeViewModel()
        {
            _CurrentView = MergeView.MergeSelectFile;
        }

        public static MergeViewModel Instance
        {
            get
            {
                // The first read stores a new instance in the object field; later reads cast that
                // stored object back, so all callers share one state.
                return _theInstance == null ? (MergeViewModel)(_theInstance = new MergeViewModel()) : (MergeViewModel)_theInstance;
            }
        }


        public MergeView CurrentView
        {
            get
            {
                return _CurrentView;
            }
            set
            {
                if (value != _CurrentView)
                {
                    _CurrentView = value;
                    OnPropertyChanged(nameof(CurrentView));
                }
            }
        }

        public enum MergeView
        {
            MergeComplete,
            MergeActions,
            MergeSelectFile
        }
    }
}

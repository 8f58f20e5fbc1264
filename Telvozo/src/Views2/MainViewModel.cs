/*
 * Keeps a single, lazily created view model that records whether the story is shown in editor or
 * reader mode and notifies listeners when that mode changes.
 */
using Telvozo.MyFamilyTree;

namespace Views2
{
    internal class MainViewModel : PropertyChangedBase
    {
        public enum StoryView
        {
            StoryEditor,
            StoryReader,
        } // StoryView

        #region Fields
        private static MainViewModel instance = null;

        private StoryView storyView;
        #endregion Fields


        #region Constructor
        /// <summary>
        /// The constructor is private, so the only instance comes through Instance; it starts in
        /// reader mode.
        /// </summary>
        private MainViewModel()
        {
            this.storyView = StoryView.StoryReader;
        } // MainViewModel
        #endregion Constructor


        #region Properties - Public
        public static MainViewModel Instance
        {
            get
            {
                // The instance is created on first access and reused after that.
                if (instance == null)
                {
                    instance = new MainViewModel();
                }
                return instance;
            }
        } // Instance

        public StoryView CurrentView
        {
            get { return storyView; }

            set
            {
                // Notification is raised only on a real change, so assigning the current value
                // does nothing.
                if (value != storyView)
                {
                    storyView = value;
                    OnPropertyChanged(nameof(CurrentView));
                }
            }
        } // CurrentView
        #endregion Properties - Public
    } // MainViewModel
}

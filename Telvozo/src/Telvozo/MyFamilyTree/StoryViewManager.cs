/*
 * Holds one shared record of which story view is current and raises a property-change notification
 * when it changes.
 */
namespace Telvozo.MyFamilyTree
{
    class StoryViewManager : ObjectBase
    {
        private static object instance;
        public static StoryViewManager Instance
        {
            // The instance is created on the first read and reused after that.
            get { return instance as StoryViewManager ?? (StoryViewManager)(instance = new StoryViewManager()); }
        }
        public enum StoryView
        {
            StoryEditor, StoryReader,
            None
        }
        private StoryView currentView;
        public StoryView CurrentView
        {
            get { return currentView; }
            // Setting the same view again raises no notification. The initial value is
            // StoryEditor, the first member.
            set { if (value != currentView) { currentView = value; OnPropertyChanged("CurrentView"); } }
        }
    }
}

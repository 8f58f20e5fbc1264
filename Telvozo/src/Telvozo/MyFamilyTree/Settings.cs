/*
 * Tracks which screen and which background action the main window shows, and keeps both in
 * ViewNavigator plus a local stack recording each view switched to. Setting CurrentView commits
 * the focused text box and may notify listeners. While no story view is open, it can refuse the
 * switch if the file still reports changes; otherwise it pushes the view and raises change
 * notifications. SwitchToAction disables the main window, shows the loading screen and pumps the
 * dispatcher; ApplicationSwitchToView re-enables the window and clears the action. The two "back"
 * methods pop the stack down to a view from one of the static lists before switching.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

namespace Telvozo.MyFamilyTree
{
    internal class ApplicationViewManager : ObjectBase
    {
        #region Fields

        /// <summary>
        /// CanEnableMainMenu checks the current view against this list; LoadingScreen, Welcome and
        /// Options are not in it, so the menu stays off on those.
        /// </summary>
        private static readonly List<ApplicationView> views_normal = new List<ApplicationView>()
        {
            ApplicationView.FileProperties,
            ApplicationView.Authors,
            ApplicationView.Reports,
            ApplicationView.Chart,
            ApplicationView.Statistics,
            ApplicationView.Timeline,
            ApplicationView.Multimedia,
            ApplicationView.StoryView,
            ApplicationView.FamilyData,
            ApplicationView.Relationships,
            ApplicationView.OnThisDay,
            ApplicationView.Sources,
            ApplicationView.Citations,
            ApplicationView.Places,
            ApplicationView.PersonPhotosAndStoryView,
            ApplicationView.Facts,
            ApplicationView.FindReplace,
            ApplicationView.Tasks,
            ApplicationView.DateCalculator,
            ApplicationView.SoundexCalculator,
            ApplicationView.RelationshipCalculator,
            ApplicationView.About
        };
        /// <summary>
        /// CanAddNewPerson checks the current view against this list; it includes None and Welcome
        /// but not LoadingScreen.
        /// </summary>
        private static readonly List<ApplicationView> views_mainMenu = new List<ApplicationView>() { ApplicationView.None, ApplicationView.FileProperties, ApplicationView.Chart, ApplicationView.PersonPhotosAndStoryView, ApplicationView.FamilyData, ApplicationView.Relationships, ApplicationView.Welcome, ApplicationView.Reports, ApplicationView.DateCalculator, ApplicationView.Sources, ApplicationView.Citations, ApplicationView.Multimedia, ApplicationView.StoryView, ApplicationView.Statistics, ApplicationView.About, ApplicationView.Tasks, ApplicationView.Options, ApplicationView.FindReplace, ApplicationView.FileProperties, ApplicationView.SoundexCalculator, ApplicationView.Timeline, ApplicationView.Facts, ApplicationView.RelationshipCalculator, ApplicationView.Places, ApplicationView.OnThisDay, ApplicationView.Relationships, ApplicationView.Authors };
        /// <summary>
        /// SwitchToPreviousView pops history down to the nearest entry found here; None is absent,
        /// so None markers on the stack are always skipped.
        /// </summary>
        private static readonly List<ApplicationView> views_focused = new List<ApplicationView>() { ApplicationView.Chart, ApplicationView.PersonPhotosAndStoryView, ApplicationView.FamilyData, ApplicationView.Relationships, ApplicationView.Welcome, ApplicationView.Reports, ApplicationView.Sources, ApplicationView.Multimedia, ApplicationView.StoryView, ApplicationView.Statistics, ApplicationView.Facts, ApplicationView.Citations, ApplicationView.Tasks, ApplicationView.Timeline, ApplicationView.Facts, ApplicationView.Places, ApplicationView.OnThisDay, ApplicationView.Relationships };
        /// <summary>
        /// SwitchToEarlierView pops down to the nearest entry in this wider list; it also lacks
        /// None and LoadingScreen.
        /// </summary>
        private static readonly List<ApplicationView> views_deciding = new List<ApplicationView>() { ApplicationView.Chart, ApplicationView.PersonPhotosAndStoryView, ApplicationView.FamilyData, ApplicationView.Relationships, ApplicationView.Welcome, ApplicationView.Reports, ApplicationView.DateCalculator, ApplicationView.Sources, ApplicationView.Multimedia, ApplicationView.StoryView, ApplicationView.Statistics, ApplicationView.Facts, ApplicationView.Citations, ApplicationView.Statistics, ApplicationView.About, ApplicationView.Tasks, ApplicationView.Options, ApplicationView.FindReplace, ApplicationView.FileProperties, ApplicationView.SoundexCalculator, ApplicationView.Timeline, ApplicationView.Facts, ApplicationView.RelationshipCalculator, ApplicationView.Places, ApplicationView.OnThisDay, ApplicationView.Relationships, ApplicationView.Authors, ApplicationView.SpellCheck };
        private static object instance = null;
        /// <summary>
        /// Starts with one None so the first Peek has an entry; only pushes and the back methods
        /// change it.
        /// </summary>
        private readonly Stack<ApplicationView> views = new Stack<ApplicationView>(new[] { ApplicationView.None });

        public enum ApplicationView
        {
            None,
            Chart,
            PersonPhotosAndStoryView,
            FamilyData,
            Welcome,
            NewFamily,
            Merge,
            Reports,
            DateCalculator,
            Sources,
            StoryView,
            Statistics,
            About,
            Tasks,
            Options,
            FindReplace,
            FileProperties,
            SoundexCalculator,
            Timeline,
            Facts,
            LoadingScreen,
            Password,
            RelationshipCalculator,
            Places,
            OnThisDay,
            Protection,
            Relationships,
            Authors,
            SpellCheck,
            Citations,
            Multimedia
        }
        // The view and action are kept by ViewNavigator (the view enums match value for value); an
        // action shares the value of its ViewNavigator twin, and one it lacks takes a value of its own.
        public enum ApplicationAction { None, Printing = 9, Password = 10, SavingImages = 13, CSVExport = 15, ReportExport = 17, ImageExportThumbnail = 18, ImageExportSecureCopy = 25, PrintingProfile = 26, GuestAction = 27 }
        #endregion

        #region Properties

        public ApplicationView CurrentView
        {
            // Reads from ViewNavigator, not from the stack, so SwitchToChart's push does not
            // change this value.
            get { return (ApplicationView)Navigation.ViewNavigator.Instance.CurrentView; }
            set
            {
                if (value == this.CurrentView)
                    return;

                // Runs before the equality-passed checks, so a pending text-box edit is committed
                // even if the switch is then refused.
                FocusManager.CommitFocusedTextBox();
                // The changed-file veto applies only when no story view is open; with a story view
                // shown the switch always goes ahead.
                if (StoryViewManager.Instance.CurrentView == StoryViewManager.StoryView.None)
                {
                    // Listeners run first; if the file still reports changes afterwards, the
                    // method returns without pushing or notifying.
                    AppEventManager.Instance.NotifyViewChanging();
                    if (FileManager.State.IsChanged)
                        return;
                }

                // The stack is pushed before ViewNavigator is set, so the history holds the view
                // even though the navigator is the source of the getter.
                this.views.Push(value);
                Navigation.ViewNavigator.Instance.CurrentView = (Navigation.ViewNavigator.ViewName)value;
                this.OnPropertyChanged(nameof(this.CurrentView));
                // CanAddNewPerson depends on the view, so it is re-raised on every successful
                // switch.
                this.OnPropertyChanged(nameof(this.CanAddNewPerson));
            }
        }

        public ApplicationAction CurrentAction
        {
            get { return (ApplicationAction)Navigation.ViewNavigator.Instance.CurrentAction; }
            set
            {
                if (value == this.CurrentAction)
                    return;

                // The cast relies on the enum values matching those of ActionKind, as the comment
                // on ApplicationAction describes.
                Navigation.ViewNavigator.Instance.CurrentAction = (Navigation.ViewNavigator.ActionKind)value;
                this.OnPropertyChanged(nameof(ApplicationAction));
                this.OnPropertyChanged(nameof(this.CanAddNewPerson));
            }
        }

        public bool CanEnableMainMenu
        {
            get { return views_normal.Contains(this.CurrentView) && this.CurrentAction == ApplicationAction.None; }
        }

        public bool CanAddNewPerson
        {
            get { return views_mainMenu.Contains(this.CurrentView) && this.CurrentAction == ApplicationAction.None; }
        }

        public bool IsNotInProtectionAction
        {
            // Compares raw numbers: ActionKind.Protection is cast to ApplicationAction, which has
            // no named Protection member.
            get { return !(this.CurrentAction == (ApplicationAction)Navigation.ViewNavigator.ActionKind.Protection); }
        }

        public static ApplicationViewManager Instance
        {
            get
            {
                if (instance == null)
                {
                    // Its view and action are ViewNavigator's: setting them here would move the
                    // shown view to None whenever the first reader comes while a view is shown.
                    instance = new ApplicationViewManager();
                }

                return (ApplicationViewManager)instance;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Clears the action first; with no people loaded it goes to Welcome and leaves the stack
        /// untouched.
        /// </summary>
        internal static void SwitchToPreviousView()
        {
            Instance.CurrentAction = ApplicationAction.None;

            if (Data.Instance.People.Count <= 0)
            {
                ApplicationSwitchToView(ApplicationView.Welcome);
                return;
            }

            // Needs a focused view somewhere on the stack: if none is left, Pop empties it and
            // Peek throws InvalidOperationException.
            while (!views_focused.Contains(Instance.views.Peek()))
                Instance.views.Pop();

            ApplicationView av = Instance.views.Peek();
            // Example: stack [None, Chart, Options] pops Options, keeps Chart, pushes None, and
            // the switch pushes Chart: [None, Chart, None, Chart]. If Chart is already current the
            // setter returns and no second Chart is pushed.
            Instance.views.Push(ApplicationView.None);
            ApplicationSwitchToView(av);
        }

        internal static void SwitchToEarlierView()
        {
            // cv is the entry on top before popping; if it is already in the deciding list nothing
            // is popped and the method returns.
            ApplicationView cv = Instance.views.Peek();

            while (!views_deciding.Contains(Instance.views.Peek()))
                Instance.views.Pop();

            ApplicationView ev = Instance.views.Peek();
            if (ev == cv)
                return;

            // Example: [None, Chart, LoadingScreen] pops LoadingScreen, then Chart, pushes None,
            // and the switch pushes Chart: [None, None, Chart].
            Instance.views.Pop();
            Instance.views.Push(ApplicationView.None);
            ApplicationSwitchToView(ev);
        }

        internal static void ApplicationSwitchToView(ApplicationView av)
        {
            // The details view is reset only when an action was running.
            if (Instance.CurrentAction != ApplicationAction.None)
                DetailsViewManager.Instance.CurrentView = DetailsViewManager.DetailsView.DetailsNormal;

            Window mainWindow = Application.Current.MainWindow;
            if (mainWindow != null)
                mainWindow.IsEnabled = true;

            // The view is set before the action is cleared, so an action is still in place while
            // the setter runs.
            Instance.CurrentView = av;
            Instance.CurrentAction = ApplicationAction.None;
            TaskBarManager.ResetTaskbarProgress();
        }

        internal static void SwitchToAction(ApplicationAction action)
        {
            Window mainWindow = Application.Current.MainWindow;
            if (mainWindow != null)
                mainWindow.IsEnabled = false;

            // The action is set before the view so CanAddNewPerson reads false when the
            // LoadingScreen change is raised.
            Instance.CurrentAction = action;
            Instance.CurrentView = ApplicationView.LoadingScreen;
            TaskBarManager.SetIndeterminateState();
            // Lets the dispatcher process queued work, such as drawing the loading screen, before
            // the caller's long task blocks the thread.
            ApplicationDoEvents();
        }

        private static void ApplicationDoEvents()
        {
            DispatcherFrame df = new DispatcherFrame();
            // ContextIdle runs after higher-priority work like layout and rendering; the callback
            // then ends the nested frame.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new DispatcherOperationCallback(o => { df.Continue = false; return null; }), null);
            // Blocks here, running a nested message loop until the queued callback sets Continue
            // to false.
            System.Windows.Threading.Dispatcher.PushFrame(df);
        }

        internal void SwitchToChart()
        {
            // Adds Chart to history and raises CurrentView without going through the setter, so no
            // veto, focus commit or ViewNavigator change happens.
            this.views.Push(ApplicationView.Chart);
            this.OnPropertyChanged(nameof(this.CurrentView));
        }
        #endregion
    }
    /// <summary>
    /// Carries the new AppThemes value to theme-change handlers; the value is set once in the
    /// constructor and exposed read-only.
    /// </summary>
    internal class ThemeChangedEventArgs : System.EventArgs
    {
        private readonly AppThemes theme;
        public ThemeChangedEventArgs(AppThemes theme)
        {
            this.theme = theme;
        }
        public AppThemes Theme { get { return this.theme; } }
    }
}

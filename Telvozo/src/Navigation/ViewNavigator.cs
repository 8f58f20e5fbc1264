/*
 * Keeps the app's navigation state in one shared instance: a history stack of views whose top is
 * the current view, plus the action in progress. NavigateTo and BeginAction are the main entry
 * points: BeginAction disables the main window, records the action and pushes LoadingScreen, and
 * NavigateTo re-enables the window, pushes the target view and clears the action. The static view
 * lists decide which menus and panels are enabled for the current view, and ResetToWelcome and
 * GoBack pop the history before navigating. Each change of view or action raises notifications for
 * its own property and for a second property name taken from the string table.
 */
using System.Collections.Generic;
using System.Windows;
using Telvozo.MyFamilyTree;
using DetailsNavigation;
using FamilyTree.Persistence;
using TaskbarJumpLists;

namespace Navigation
{
    class ViewNavigator : PropertyChangedBase
    {
        /// <summary>
        /// Views the history stack can hold; None also marks the bottom of the history.
        /// </summary>
        public enum ViewName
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
            Multimedia,
            Error,
        }

        /// <summary>
        /// None is 0 and is the idle state that IsIdle, CanEnableMainMenu and NavigateTo rely on;
        /// Protection and Password make IsUnlocked false.
        /// </summary>
        public enum ActionKind
        {
            None,
            Protection = 4,
            Password = 11,
            // The chart's print sets Print and the privacy rules read Printing: one action, given
            // the value ApplicationViewManager's Printing has.
            Print = 9,
            ExportImage = 13,
            ExportPdf = 14,
            Csv = 15,
            Pdf = 16,
            Reports = 17,
            Image = 18,
            Printing = Print,
            Loading = 20,
            ExportingGedcom = 21,
            Saving = 22,
            ImportFTW = 23,
            ImportZed = 24
        }

        /// <summary>
        /// Views on which CanEnableMainMenu is true, as long as no action is running.
        /// </summary>
        private static readonly List<ViewName> _VIEWS_TO_ENABLE_MAIN_MENU = new List<ViewName>
        {
            ViewName.Chart,
            ViewName.PersonPhotosAndStoryView,
            ViewName.FamilyData,
            ViewName.Reports,
            ViewName.DateCalculator,
            ViewName.Sources,
            ViewName.StoryView,
            ViewName.Statistics,
            ViewName.About,
            ViewName.Options,
            ViewName.FindReplace,
            ViewName.FileProperties,
            ViewName.SoundexCalculator,
            ViewName.Timeline,
            ViewName.Facts,
            ViewName.RelationshipCalculator,
            ViewName.Places,
            ViewName.OnThisDay,
            ViewName.Relationships,
            ViewName.Authors,
            ViewName.SpellCheck,
            ViewName.Citations,
            ViewName.Multimedia,
        };

        /// <summary>
        /// Views on which IsIdle is true when no action runs; Chart, Welcome and LoadingScreen are
        /// not among them.
        /// </summary>
        private static readonly List<ViewName> _VIEWS_TO_DISABLE_TASK_MENU = new List<ViewName>
        {
            ViewName.Reports,
            ViewName.DateCalculator,
            ViewName.Sources,
            ViewName.Statistics,
            ViewName.Options,
            ViewName.FindReplace,
            ViewName.FileProperties,
            ViewName.SoundexCalculator,
            ViewName.Timeline,
            ViewName.Facts,
            ViewName.RelationshipCalculator,
            ViewName.Places,
            ViewName.OnThisDay,
            ViewName.Authors,
            ViewName.SpellCheck,
            ViewName.Citations,
            ViewName.Multimedia,
        };

        /// <summary>
        /// Views that keep the person details frame; GoBack also pops back to the nearest of them.
        /// </summary>
        private static readonly List<ViewName> _VIEWS_TO_ENABLE_PERSON_DETAILS_FRAME = new List<ViewName>
        {
            ViewName.Chart,
            ViewName.StoryView,
            ViewName.Sources,
            ViewName.Timeline,
            ViewName.Authors,
            ViewName.SpellCheck,
            ViewName.Citations,
            ViewName.Multimedia,
        };

        /// <summary>
        /// Setting CurrentView to either view clears the history and reseeds it with None, and
        /// ResetToWelcome pops down to the nearest one.
        /// </summary>
        private static readonly List<ViewName> _VIEWS_TO_RESET_NAVIGATION = new List<ViewName>
        {
            ViewName.None,
            ViewName.NewFamily,
        };

        private static ViewNavigator _INSTANCE;

        /// <summary>
        /// History of views, newest on top; the bottom entry is always None, because the
        /// constructor and every reset seed it and neither GoBack nor ResetToWelcome pops past it.
        /// </summary>
        private readonly Stack<ViewName> _prevViews;

        private ActionKind _CurrentAction;

        /// <summary>
        /// Seeding None means Peek never meets an empty stack.
        /// </summary>
        private ViewNavigator()
        {
            _CurrentAction = ActionKind.None;
            _prevViews = new Stack<ViewName>();
            _prevViews.Push(ViewName.None);
        }

        public bool IsUnlocked
        {
            get
            {
                if (CurrentAction == ActionKind.Protection) return false;
                return CurrentAction != ActionKind.Password;
            }
        }

        public bool IsIdle => _VIEWS_TO_DISABLE_TASK_MENU.Contains(CurrentView) && CurrentAction == ActionKind.None;

        public bool CanEnableMainMenu => _VIEWS_TO_ENABLE_MAIN_MENU.Contains(CurrentView) && CurrentAction == ActionKind.None;

        /// <summary>
        /// True on the views that show the person details beside them.
        /// </summary>
        public bool IsPersonDetailsFrameEnabled => _VIEWS_TO_ENABLE_PERSON_DETAILS_FRAME.Contains(CurrentView);

        public static ViewNavigator Instance
        {
            get
            {
                // The first access also sets CurrentView to None; when CanCloseView allows it, the
                // history becomes [None, None] and the initial notifications are raised.
                if (_INSTANCE == null)
                {
                    _INSTANCE = new ViewNavigator();
                    _INSTANCE.CurrentView = ViewName.None;
                    _INSTANCE.CurrentAction = ActionKind.None;
                }
                return _INSTANCE;
            }
        }

        public ViewName CurrentView
        {
            // The fallback covers an empty stack, though the seeded None keeps at least one entry.
            get => _prevViews.Count > 0 ? _prevViews.Peek() : ViewName.None;
            set
            {
                // When CanCloseView returns false, the view and history stay as they are and no
                // notification is raised.
                if (!FileCommands.FileWorkflow.CanCloseView()) return;
                // Example: history [None, Chart, Reports] set to NewFamily becomes [None,
                // NewFamily].
                if (_VIEWS_TO_RESET_NAVIGATION.Contains(value))
                {
                    _prevViews.Clear();
                    _prevViews.Push(ViewName.None);
                }
                _prevViews.Push(value);
                OnPropertyChanged(nameof(CurrentView));
                // Raised for a second property whose name comes from the string table by id.
                OnPropertyChanged(LookupString(300520));
            }
        }

        public ActionKind CurrentAction
        {
            get => _CurrentAction;
            set
            {
                // There is no equality check, so assigning the same action still raises both
                // notifications.
                _CurrentAction = value;
                OnPropertyChanged(nameof(CurrentAction));
                OnPropertyChanged(LookupString(300520));
            }
        }

        internal static void ResetToWelcome()
        {
            // The action is cleared first, so the early return below still leaves no action
            // running.
            Instance.CurrentAction = ActionKind.None;
            if (FamilyTreeContext.Instance.People.Count <= 0)
            {
                NavigateTo(ViewName.Welcome);
                return;
            }
            // Pops to the nearest None or NewFamily, and the bottom None ends the loop. Example:
            // [None, None, Chart, Reports] pops Reports and Chart, then NavigateTo(None) resets
            // the history to [None, None].
            while (!_VIEWS_TO_RESET_NAVIGATION.Contains(Instance._prevViews.Peek()))
            {
                Instance._prevViews.Pop();
            }
            NavigateTo(Instance._prevViews.Peek());
        }

        internal static void GoBack()
        {
            // Pops until a view that shows the person details frame is on top. With none in the
            // history it stops at the seeded None and ends at Welcome, as ResetToWelcome does.
            while (Instance._prevViews.Count > 1 && !_VIEWS_TO_ENABLE_PERSON_DETAILS_FRAME.Contains(Instance._prevViews.Peek()))
            {
                Instance._prevViews.Pop();
            }
            // Count > 1 keeps the bottom None. NavigateTo pushes the found view again, so [None,
            // None, Chart, Reports] becomes [None, None, Chart, Chart].
            NavigateTo(Instance._prevViews.Count > 1 ? Instance._prevViews.Peek() : ViewName.Welcome);
        }

        internal static void NavigateTo(ViewName view)
        {
            // Only when an action was running is the person details panel put back to
            // DetailsNormal.
            if (Instance.CurrentAction != ActionKind.None)
                PersonDetailsState.Instance.CurrentView = PersonDetailsState.DetailsView.DetailsNormal;
            // Re-enables the window that BeginAction disabled; MainWindow is null when no main
            // window has been set.
            if (Application.Current.MainWindow != null) Application.Current.MainWindow.IsEnabled = true;
            // If CanCloseView refuses, the view stays, but the next lines still clear the action
            // and the taskbar progress.
            Instance.CurrentView = view;
            Instance.CurrentAction = ActionKind.None;
            TaskbarJumpListManager.ClearTaskbarProgress();
        }

        internal static void BeginAction(ActionKind action)
        {
            // The main window stays disabled until NavigateTo re-enables it.
            if (Application.Current.MainWindow != null) Application.Current.MainWindow.IsEnabled = false;
            // The action is set before the view, so listeners of the LoadingScreen change already
            // see it. LoadingScreen is pushed onto the history, and GoBack or ResetToWelcome later
            // pop it.
            Instance.CurrentAction = action;
            Instance.CurrentView = ViewName.LoadingScreen;
            TaskbarJumpListManager.SetTaskbarProgressIndeterminate();
        }

        internal void ShowChart()
        {
            // Pushes directly, skipping the CanCloseView check and the history reset, and raises
            // only the CurrentView notification.
            _prevViews.Push(ViewName.Chart);
            OnPropertyChanged(nameof(CurrentView));
        }

        private static string LookupString(int id)
        {
            // Casts the table entry for the id to string.
            return (string)Localization3.StringTable.cwao(id);
        }
    }
}

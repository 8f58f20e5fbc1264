/*
 * Keeps the application's navigation state in a lazily created singleton: a stack of visited views
 * whose top is the current view, plus the currently running action. Views change through the
 * CurrentView setter, which pushes only when the new view differs from the top and can be
 * cancelled on the path where StoryNavigation is at its default view. The static Switch methods
 * wrap that setter to start or end actions, enable or disable the main window and update the
 * taskbar. Going back pops the stack until the top is in one of the static view lists, then pushes
 * None so that showing that view again still counts as a change. Changes raise CurrentAction and
 * CanEnableMainMenu notifications for bound UI, and SwitchToAction pumps the WPF dispatcher so the
 * loading screen can render before the caller continues.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;
using Telvozo.MyFamilyTree;
using Telvozo.Dispatcher;
using Telvozo.Stubs;
using MyFamilyTree.Workers;
using MyFamilyTree;
using MyFamilyTree.Serialization;
using MyFamilyTree.Filter;

namespace Telvozo.Listeners
{
    partial class ApplicationNavigation : ObjectBase
    {
        /// <summary>
        /// Chart is pushed so the stack is never empty. CurrentView's Peek and the pop loops in
        /// SwitchToPreviousView and SwitchToEarlierView rely on that.
        /// </summary>
        private ApplicationNavigation()
        {
            views.Push(AppView.Chart);

            OnPropertyChanged("CanEnableMainMenu");
            
        }

        /// <summary>
        /// A static constructor runs once, before the first access to Instance, so this call
        /// precedes creation of the singleton.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ApplicationNavigation()
        {
            DisableDistributedInitializer();
        }
                
        /// <summary>
        /// Navigation history whose top is CurrentView. The setter only pushes, and the pop loops
        /// in SwitchToPreviousView and SwitchToEarlierView only remove. A view can appear more than
        /// once, and None entries sit between repeated views.
        /// </summary>
        private readonly Stack<AppView> views = new Stack<AppView>();

        private AppAction currentAction;

        /// <summary>
        /// Views in which CanEnableMainMenu can be true. Contains is a linear scan, so order does
        /// not matter.
        /// </summary>
        private static readonly List<AppView> views_normal = new List<AppView>() { 
            AppView.FileProperties,
            AppView.Authors,
            AppView.Reports, 
            AppView.Chart,
            AppView.Statistics,
            AppView.Timeline,
            AppView.Multimedia,
            AppView.StoryView,
            AppView.FamilyData,AppView.Relationships,
            AppView.OnThisDay,
            AppView.Sources,
            AppView.Citations,
            AppView.Places,
            AppView.PersonPhotosAndStoryView,
            AppView.Facts,
            AppView.FindReplace,
            AppView.Tasks, 
            AppView.DateCalculator, AppView.SoundexCalculator, AppView.RelationshipCalculator,
            AppView.About };

        /// <summary>
        /// Views accepted by CanAddNewPerson. Duplicate entries have no effect on Contains.
        /// </summary>
        private static readonly List<AppView> views_mainMenu = new List<AppView>() { 
            AppView.None,
            AppView.FileProperties,
            AppView.Chart,
            AppView.PersonPhotosAndStoryView,
            AppView.FamilyData, 
            AppView.Relationships,
            AppView.Welcome,
            AppView.Reports, 
            AppView.DateCalculator,
            AppView.Sources,
            AppView.Citations,
            AppView.Multimedia,
            AppView.StoryView,
            AppView.Statistics, 
            AppView.About,
            AppView.Tasks, 
            AppView.Options,
            AppView.FindReplace, 
            AppView.FileProperties,
            AppView.SoundexCalculator,
            AppView.Timeline,
            AppView.Facts,
            AppView.RelationshipCalculator,
            AppView.Places,
            AppView.OnThisDay,
            AppView.Relationships,
            AppView.Authors
        };

        /// <summary>
        /// Views that SwitchToEarlierView may return to. Duplicates have no effect.
        /// </summary>
        private static readonly List<AppView> views_deciding = new List<AppView>() { 
            AppView.Chart,
            AppView.PersonPhotosAndStoryView,
            AppView.FamilyData, 
            AppView.Relationships,
            AppView.Welcome,
            AppView.Reports, 
            AppView.DateCalculator,
            AppView.Sources,
            AppView.Multimedia,
            AppView.StoryView,
            AppView.Statistics,
            AppView.Facts,
            AppView.Citations,
            AppView.Statistics, 
            AppView.About,
            AppView.Tasks, 
            AppView.Options,
            AppView.FindReplace, 
            AppView.FileProperties,
            AppView.SoundexCalculator,
            AppView.Timeline,
            AppView.Facts,
            AppView.RelationshipCalculator,
            AppView.Places,
            AppView.OnThisDay,
            AppView.Relationships,
            AppView.Authors,
            AppView.SpellCheck 
        };

        /// <summary>
        /// Views that SwitchToPreviousView may return to after a task. LoadingScreen is absent, so it is
        /// always popped.
        /// </summary>
        private static readonly List<AppView> views_focused = new List<AppView>() { 
            AppView.Chart,AppView.PersonPhotosAndStoryView,
            AppView.FamilyData, 
            AppView.Relationships,
            AppView.Welcome, 
            AppView.Reports, 
            AppView.Sources,
            AppView.Multimedia,
            AppView.StoryView,
            AppView.Statistics,            
            AppView.Facts,
            AppView.Citations,           
            AppView.Tasks,
            AppView.Timeline,
            AppView.Facts,
            AppView.Places,
            AppView.OnThisDay,
            AppView.Relationships,
            
        };

        /// <summary>
        /// Stays null until the first Instance read assigns it. Nothing in this class resets it
        /// afterwards.
        /// </summary>
        private static ApplicationNavigation instance = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsNotInProtectionAction()
        {
            // 4 has no named member in AppAction, because the named values after None start at 9.
            return (CurrentAction != (AppAction)4);
        }

        /// <summary>
        /// Like CanEnableMainMenu, but checks views_mainMenu, which also includes None, Welcome and
        /// Options.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanAddNewPerson()
        {
            return (views_mainMenu.Contains(CurrentView) && (CurrentAction == AppAction.None));
        }


        /// <summary>
        /// True only when the current view is in views_normal and no action is running.
        /// Loading, Welcome and Options therefore keep the menu off.
        /// </summary>
        public bool CanEnableMainMenu
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (views_normal.Contains(CurrentView) && (CurrentAction == AppAction.None));
            }
        }


        /// <summary>
        /// Every static helper reaches the object through CollectDistributedInitializer, which
        /// reads this property, so the first such call creates the singleton.
        /// </summary>
        public static ApplicationNavigation Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (instance == null)
                {
                    // The field is assigned before the two setters below run, so any later
                    // Instance read during them returns this object instead of building another.
                    instance = new ApplicationNavigation();
                    // The constructor leaves the stack as [Chart]. None differs from Chart, so the
                    // setter pushes it, giving [Chart, None], unless its cancel path returns
                    // first.
                    ViewDistributedInitializer(instance, AppView.None);
                    // currentAction already defaults to None, so this set changes nothing and
                    // raises no notification.
                    InitDistributedInitializer(instance, AppAction.None);
                }

                return (ApplicationNavigation)instance;
            }
        }

        public AppView CurrentView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Stack.Peek throws InvalidOperationException on an empty stack, so this getter
                // depends on the stack holding at least one entry.
                return views.Peek();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                
                // Setting the view that is already on top does nothing: no push and no
                // notifications.
                if (value != views.Peek())
                {
                    // Runs before the cancel check below, so it happens even when the change is
                    // then dropped.
                    FindDistributedInitializer();

                    // The extra check runs only when StoryNavigation's current view equals
                    // default(StoryView), the zero value of that enum.
                    if (ValidateDistributedInitializer(UpdateDistributedInitializer()) == default(StoryNavigation.StoryView))
                    {
                        ResetDistributedInitializer(ReflectDistributedInitializer());

                        // If this returns true, the method exits before pushing. The requested
                        // view is not recorded and no notification is raised.
                        if (QueryDistributedInitializer(IncludeDistributedInitializer()))
                        {
                            return;
                        }
                    }

                    // Pushes even if the same view already sits deeper in the stack. Only the top
                    // is compared.
                    views.Push(value);

                    // The property name passed here is the object returned for 29590, which
                    // TestDistributedInitializer casts to string.
                    TestDistributedInitializer(this, ConnectDistributedInitializer(29590));
                    // Raised after the push so that handlers reading CanEnableMainMenu see the new
                    // top of the stack.
                    OnPropertyChanged("CanEnableMainMenu");
                }
            }
        }


        public AppAction CurrentAction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return currentAction;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // CustomizeDistributedInitializer always returns false, so in practice only the
                // inequality decides whether the action changes.
                if ((value != currentAction) && !CustomizeDistributedInitializer())
                {
                    currentAction = value;
                    OnPropertyChanged("CurrentAction");
                    // CanEnableMainMenu depends on CurrentAction, so both notifications are needed
                    // whenever the action changes.
                    OnPropertyChanged("CanEnableMainMenu");
                }
            }
        }

        /// <summary>
        /// Ends a task. With no people loaded it goes to Welcome. Otherwise it drops history until
        /// the top is a view listed in views_focused and shows that view again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SwitchToPreviousView()
        {
            // The action is cleared here first. When SwitchToView later checks the action, it
            // already reads None, so its PersonDetailsNavigation reset does not run on this path.
            InitDistributedInitializer(CollectDistributedInitializer(), AppAction.None);

            // Count can't be negative, so this branch means the People collection is empty. The
            // cast requires People to be a Collection<Person>.
            if (SortDistributedInitializer(((FamilyTreeData)FlushDistributedInitializer()).People) <= 0)
            {
                // Welcome is not in views_normal, so the main menu stays disabled after this.
                VisitDistributedInitializer(AppView.Welcome);
                return;
            }

            // Ends at the bottom Chart at the latest, because Chart is in views_focused. The
            // constructor pushes Chart, and CurrentView never pops, so the stack always holds it.
            while (!views_focused.Contains(((ApplicationNavigation)CollectDistributedInitializer()).views.Peek()))
            {
                ((ApplicationNavigation)CollectDistributedInitializer()).views.Pop();
            }


            // The saved view is in views_focused, so it is never None. Example: [Chart,
            // FamilyData, LoadingScreen] pops LoadingScreen, saves FamilyData and pushes None. The
            // setter then pushes FamilyData again, giving [Chart, FamilyData, None, FamilyData].
            AppView saveViewID = ((ApplicationNavigation)CollectDistributedInitializer()).views.Peek();
            ((ApplicationNavigation)CollectDistributedInitializer()).views.Push(AppView.None);
            // Without the None pushed above, the saved view would equal the top, and the setter
            // would skip the push and every notification.
            VisitDistributedInitializer(saveViewID);
        }

        /// <summary>
        /// Returns to the nearest earlier view listed in views_deciding. If the current view
        /// already qualifies, nothing changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SwitchToEarlierView()
        {
            // Recorded before popping so the method can tell whether any entry was removed.
            AppView lastviewID = ((ApplicationNavigation)CollectDistributedInitializer()).views.Peek();

            // Chart is in views_deciding, so this loop also stops at Chart at the latest.
            while (!views_deciding.Contains(((ApplicationNavigation)CollectDistributedInitializer()).views.Peek()))
            {
                ((ApplicationNavigation)CollectDistributedInitializer()).views.Pop();
            }

            // If entries were popped, the old top was not in views_deciding, while this one is, so
            // the two can only be equal when no pop happened.
            AppView viewID = ((ApplicationNavigation)CollectDistributedInitializer()).views.Peek();

            // Leaves the stack untouched when the current view already qualifies.
            if (viewID == lastviewID)
            {
                return;
            }

            ((ApplicationNavigation)CollectDistributedInitializer()).views.Pop();
            ((ApplicationNavigation)CollectDistributedInitializer()).views.Push(AppView.None);

            // The qualifying view was popped and None pushed, so the setter sees a change and
            // pushes the view again. Example: [Chart, Reports, LoadingScreen] becomes [Chart,
            // None], then [Chart, None, Reports].
            VisitDistributedInitializer(viewID);
        }



        /// <summary>
        /// Leaves any task: resets the PersonDetailsNavigation view if an action was running, re-enables
        /// the main window, shows the view, clears the action, then runs TaskBarManager.ResetTaskbarProgress.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SwitchToView(AppView view)
        {
            // The action is read here, before it is cleared further down. That is why the details
            // reset only happens when leaving a running task.
            if (GetDistributedInitializer(CollectDistributedInitializer()) != AppAction.None)
            {
                SetupDistributedInitializer(SearchDistributedInitializer(), PersonDetailsNavigation.DetailsView.DetailsNormal);
            }

            // Application.MainWindow is null until a main window exists, and then there is nothing
            // to re-enable.
            if (PushDistributedInitializer(ComputeDistributedInitializer()) != null)
            {
                RunDistributedInitializer(PushDistributedInitializer(ComputeDistributedInitializer()), true);
            }

            // The view is set while the old action is still in place. The CanEnableMainMenu
            // notification raised by the action change right after is the one that reflects the
            // final state.
            ViewDistributedInitializer(CollectDistributedInitializer(), view);
            InitDistributedInitializer(CollectDistributedInitializer(), AppAction.None);

            // Runs last, after the view and action are both back to normal.
            FillDistributedInitializer();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SwitchToAction(AppAction action)
        {
            // Disables the main window so it takes no input while the action runs. SwitchToView
            // sets it back to enabled.
            if (PushDistributedInitializer(ComputeDistributedInitializer()) != null)
            {
                RunDistributedInitializer(PushDistributedInitializer(ComputeDistributedInitializer()), false);
            }

            // The action is set before the view. By the time LoadingScreen is pushed,
            // CanEnableMainMenu already evaluates to false for either reason.
            InitDistributedInitializer(CollectDistributedInitializer(), action);
            // If LoadingScreen is already on top, the setter does nothing and no second entry is
            // pushed.
            ViewDistributedInitializer(CollectDistributedInitializer(), AppView.LoadingScreen);
            PrintDistributedInitializer();

            // Pumps the dispatcher so the disabled window and loading screen can render before the
            // calling code starts its work.
            SelectDistributedInitializer();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DoEvents()
        {
            // Holds the nested frame that the queued callback stops.
            var context = new ContainerListener();
            // The frame must be assigned before the callback is queued. The callback reads this
            // field, and a null frame would fail its cast.
            context.m_ExporterListener = new DispatcherFrame();
            // ContextIdle is below Render and Input in WPF's priority order, so pending layout,
            // render and input work runs before the callback ends the frame.
            SetDistributedInitializer(LogoutDistributedInitializer(), DispatcherPriority.ContextIdle, new DispatcherOperationCallback(context.SearchGenericSystem), null);
            // Blocks here in a nested message loop until the callback sets Continue to false.
            // After that, control returns to SwitchToAction.
            StartDistributedInitializer(context.m_ExporterListener);
        }

        /// <summary>
        /// Pushes Chart directly instead of going through the CurrentView setter. It skips the
        /// equality check, focus commit and cancel path, and raises no CanEnableMainMenu
        /// notification.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SwitchToChart()
        {
            views.Push(AppView.Chart);
            // Raises the same notification the setter raises after a push.
            TestDistributedInitializer(this, ConnectDistributedInitializer(29590));
        }

        /// <summary>
        /// Values are implicit, starting with None at 0, which is also what default(AppView)
        /// yields.
        /// </summary>
        public enum AppView
        {
            None, Chart, PersonPhotosAndStoryView, FamilyData, Welcome, NewFamily, Merge, Reports, DateCalculator, Sources, StoryView, Statistics, About, Tasks, Options, FindReplace, FileProperties, SoundexCalculator, Timeline, Facts, LoadingScreen, Password, RelationshipCalculator, Places, OnThisDay, Protection, Relationships, Authors, SpellCheck,Citations,Multimedia,Error
        };

        /// <summary>
        /// None is 0, which is also the default of currentAction.
        /// </summary>
        public enum AppAction
        {
            /// <summary>
            /// Values 1 through 8 have no named member, and the explicit numbers follow from 9.
            /// </summary>
            None, Printing = 9, Password = 10,
            Loading = 11,
            Filtering = 12,
            CSV = 13,
            Reports = 14,
            Image = 15,
            Busy = 16,
            Saved = 17,
            GeneratingImage = 18
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ExcludeDistributedInitializer()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CustomizeDistributedInitializer()
        {
            // Always false, so the guard in the CurrentAction setter never blocks a change.
            return false;
        }

        /// <summary>
        /// Goes through the CurrentView setter, so the same push, cancel and notification rules
        /// apply.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewDistributedInitializer(object adapter, AppView setup)
        {
            ((ApplicationNavigation)adapter).CurrentView = setup;
        }

        /// <summary>
        /// Goes through the CurrentAction setter, so an unchanged action raises no notification.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitDistributedInitializer(object adapter, AppAction action)
        {
            ((ApplicationNavigation)adapter).CurrentAction = action;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FindDistributedInitializer()
        {
            FocusHelper.CommitFocusedTextBox();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object UpdateDistributedInitializer()
        {
            return StoryNavigation.Instance;
        }

        /// <summary>
        /// The listener must be a StoryNavigation, or the cast throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static StoryNavigation.StoryView ValidateDistributedInitializer(object listener)
        {
            return ((StoryNavigation)listener).CurrentView;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReflectDistributedInitializer()
        {
            return AppEventHub.Instance;
        }

        /// <summary>
        /// Only called on the CurrentView setter's path where the story view is at its default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetDistributedInitializer(object annotation)
        {
            ((AppEventHub)annotation).TestError();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IncludeDistributedInitializer()
        {
            return FileCommandWorkflow.ExcludeTokenizer();
        }

        /// <summary>
        /// Its result decides whether the CurrentView setter returns without pushing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool QueryDistributedInitializer(object watcher)
        {
            return ((FileCommandWorkflow.ClassCodeWatcher)watcher).RateInterpreter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConnectDistributedInitializer(int id)
        {
            return CustomerCustomer.DeleteGenericInitializer(id);
        }

        /// <summary>
        /// The cast requires the target to be a PropertyChangedBase and the name object to be a
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TestDistributedInitializer(object target, object propertyName)
        {
            ((PropertyChangedBase)target).OnPropertyChanged((string)propertyName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisableDistributedInitializer()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CollectDistributedInitializer()
        {
            return Instance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FlushDistributedInitializer()
        {
            return FamilyTreeData.Instance; ;
        }

        /// <summary>
        /// Returns only the count. The caller in SwitchToPreviousView tests it against zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SortDistributedInitializer(object people)
        {
            return ((Collection<Person>)people).Count;
        }

        /// <summary>
        /// Forwards to SwitchToView, so the main window is re-enabled and the action cleared as
        /// well.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VisitDistributedInitializer(AppView view)
        {
            SwitchToView(view);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AppAction GetDistributedInitializer(object adapter)
        {
            return ((ApplicationNavigation)adapter).CurrentAction;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SearchDistributedInitializer()
        {
            return PersonDetailsNavigation.Instance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetupDistributedInitializer(object dispatcher, PersonDetailsNavigation.DetailsView item)
        {
            ((PersonDetailsNavigation)dispatcher).CurrentView = item;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeDistributedInitializer()
        {
            return Application.Current;
        }

        /// <summary>
        /// May return null. Both callers check for that before using the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PushDistributedInitializer(object application)
        {
            return ((Application)application).MainWindow;
        }

        /// <summary>
        /// Casts to UIElement, which Window derives from, so the main window can be passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunDistributedInitializer(object element, bool enabled)
        {
            ((UIElement)element).IsEnabled = enabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillDistributedInitializer()
        {
            TaskBarManager.ResetTaskbarProgress();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrintDistributedInitializer()
        {
            TaskBarManager.SetIndeterminateState();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SelectDistributedInitializer()
        {
            DoEvents();
        }

        /// <summary>
        /// CurrentDispatcher returns the dispatcher of the calling thread, so DoEvents pumps that
        /// thread's queue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LogoutDistributedInitializer()
        {
            return System.Windows.Threading.Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// BeginInvoke only queues the delegate and returns at once. DoEvents ignores the returned
        /// operation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetDistributedInitializer(object dispatcher, DispatcherPriority priority, object method, object arg)
        {
            return ((System.Windows.Threading.Dispatcher)dispatcher).BeginInvoke(priority, (Delegate)method, arg);
        }

        /// <summary>
        /// PushFrame runs a nested message loop and returns only after the frame's Continue becomes
        /// false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartDistributedInitializer(object frame)
        {
            System.Windows.Threading.Dispatcher.PushFrame((DispatcherFrame)frame);
        }

        private sealed partial class ContainerListener
        {
            /// <summary>
            /// Written by DoEvents and read by SearchGenericSystem, so one instance serves exactly
            /// one DoEvents call.
            /// </summary>
            public System.Windows.Threading.DispatcherFrame m_ExporterListener;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ContainerListener()
            {
                ReadFailureContainer();
                MapFailureContainer(this);
            }

            internal static void MapFailureContainer(object instance)
            {
            }

            /// <summary>
            /// Matches DispatcherOperationCallback: takes one object and returns one. Both the
            /// argument and the result are null here.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object SearchGenericSystem(object param)
            {
                // Setting Continue to false makes the PushFrame call in DoEvents return.
                ManageFailureContainer(m_ExporterListener, false);
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ReadFailureContainer()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [method: MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ResolveFailureContainer()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool NewFailureContainer()
            {
                return false;
            }

            /// <summary>
            /// The cast requires a DispatcherFrame. Setting Continue to true would keep the nested
            /// loop running.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ManageFailureContainer(object frame, bool value)
            {
                ((DispatcherFrame)frame).Continue = value;
            }
        }
    }
}

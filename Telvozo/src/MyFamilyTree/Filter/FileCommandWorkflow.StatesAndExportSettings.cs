/*
 * Forwards single calls from the file-command workflow to the file loader, the localized resource
 * strings, the single-process lock, app storage, focus handling and the WPF window list, each
 * wrapper casting its object arguments to the concrete type first. The window wrappers form a
 * chain: CustomizeSupportedService yields the application's window collection,
 * ViewSupportedService an enumerator over it, InitSupportedService the current window, and
 * FindSupportedService or UpdateSupportedService hides or shows that window. Nested types keep
 * workflow state: ClassCodeWatcher holds export options, two strings, two MSGFLT codes and a flag;
 * ServicePredicateProperty compares a string against its stored one; ProcessCodeState exposes
 * person and file accessors through a shared instance.
 */
using System;
using System.Runtime.CompilerServices;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Telvozo.Stubs;
using MyFamilyTree.Workers;
using ExportPeopleOptions=Telvozo.MyFamilyTree.ExportPeopleOptions;

namespace MyFamilyTree.Filter
{
    internal static partial class FileCommandWorkflow
    {
        /// <summary>
        /// Casts loader to FileLoader, so any other type throws InvalidCastException and null
        /// throws NullReferenceException when ReflectGetter is called; the other loader wrappers
        /// below behave the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CalcSupportedService(object loader) {
            return ((Telvozo.MyFamilyTree.FileLoader)loader).ReflectGetter();
        }

        /// <summary>
        /// Returns the localized corrupt-file message from Resources typed as object, so callers
        /// must cast it to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OrderSupportedService() {
            return Resources.Dialogs_FileDataIsCorrupt;
        }

        /// <summary>
        /// Returns the localized unknown-load-error message, typed as object like
        /// OrderSupportedService.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CancelSupportedService() {
            return Resources.Dialogs_UnknownLoadError;
        }

        /// <summary>
        /// Passes value through to SingleProcessLock.SingleInstanceLock and returns its result
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CloneSupportedService(object value) {
            return MyFamilyTree.Properties.SingleProcessLock.SingleInstanceLock(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool EnableSupportedService(object loader) {
            return ((Telvozo.MyFamilyTree.FileLoader)loader).ForgotIssuer();
        }

        /// <summary>
        /// Unlike the other loader wrappers, returns EnableIssuer's result as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RestartSupportedService(object loader) {
            return ((Telvozo.MyFamilyTree.FileLoader)loader).EnableIssuer();
        }

        /// <summary>
        /// text is cast to string, so a null text passes through while a non-string throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AwakeSupportedService(object loader, object text) {
            return ((Telvozo.MyFamilyTree.FileLoader)loader).NewIssuer((string)text);
        }

        /// <summary>
        /// Calls ReleaseSingleInstance on the same SingleProcessLock type that
        /// CloneSupportedService calls SingleInstanceLock on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveSupportedService() {
            MyFamilyTree.Properties.SingleProcessLock.ReleaseSingleInstance();
        }

        /// <summary>
        /// Both this method and PopSupportedService act on the shared FileCaching.AppStorage: this
        /// one runs a cleanup pass and the other dispatches completed handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListSupportedService() {
            FileCaching.AppStorage.RunCleanupPass();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroySupportedService() {
            FocusHelper.CommitFocusedTextBox();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopSupportedService() {
            FileCaching.AppStorage.DispatchCompletedHandlers();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExcludeSupportedService(object loader) {
            ((Telvozo.MyFamilyTree.FileLoader)loader).SelectIssuer();
        }

        /// <summary>
        /// First step of the window chain: application must be a System.Windows.Application, and
        /// its Windows collection is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CustomizeSupportedService(object application) {
            return ((System.Windows.Application)application).Windows;
        }

        /// <summary>
        /// windows must be the WindowCollection from CustomizeSupportedService; the returned
        /// enumerator starts before the first element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ViewSupportedService(object windows) {
            return ((System.Windows.WindowCollection)windows).GetEnumerator();
        }

        /// <summary>
        /// Per the IEnumerator contract, Current is only valid after MoveNext has returned true on
        /// the enumerator from ViewSupportedService.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InitSupportedService(object enumerator) {
            return ((System.Collections.IEnumerator)enumerator).Current;
        }

        /// <summary>
        /// Hides the window without closing it, so UpdateSupportedService can show the same
        /// instance again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FindSupportedService(object window) {
            ((System.Windows.Window)window).Hide();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateSupportedService(object window) {
            ((System.Windows.Window)window).Show();
        }

        /// <summary>
        /// Runs the same ContextPublisherStub.VerifyFailureUtils call that the nested types'
        /// constructors run first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ValidateSupportedService() {
            ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// States carry explicit values numbered consecutively from 3 to 18, so inserting or
        /// renumbering members changes the integers that any stored or compared state holds.
        /// </summary>
        private enum InvocationCodeState
        {
            LoadingScreen=3,
            Ready = 4,
            Error = 5,
            Table = 6,
            Invocation = 7,
            Change = 8,
            Loaded = 9,
            LoadFailed = 10,
            Idle = 11,
            PasswordRequired = 12,
            Failed = 13,
            FileOpen = 14,
            FileLogin = 15,
            SaveCancel = 16,
            InverseMove = 17,
            None = 18
        }

        /// <summary>
        /// None is 0, the default of any MSGFLT field, and the remaining codes run consecutively
        /// from Close at 11 to New at 26.
        /// </summary>
        internal enum MSGFLT
        {
            Close=11,
            None=0,
            Skipped = 12,
            Opening = 13,
            MSGFLT_RESET = 14,
            MSGFLT_DELETE = 15,
            MSGFLT_UPDATE = 16,
            NewFamily = 17,
            Welcome = 18,
            Protection = 19,
            Search = 20,
            Load = 21,
            Protect = 22,
            Spell = 23,
            AutoSave = 24,
            SaveAs = 25,
            New = 26
        }

        internal partial class ClassCodeWatcher
        {
            /// <summary>
            /// Backing fields for the accessor pairs below; each getter returns a field and the
            /// matching setter replaces it without validation. Before ViewInterpreter runs, the
            /// strings and export options hold their type defaults and both codes are None.
            /// </summary>
            private ExportPeopleOptions _DescriptorStrategy;
            private string _RoleStrategy;
            private string _TestsStrategy;
            /// <summary>
            /// Read by StartInterpreter and written by QueryInterpreter.
            /// </summary>
            private FileCommandWorkflow.MSGFLT exceptionStrategy;
            /// <summary>
            /// Read by InvokeInterpreter and written by WriteInterpreter.
            /// </summary>
            private FileCommandWorkflow.MSGFLT _TaskStrategy;
            /// <summary>
            /// Read by RateInterpreter and written only by MapInterpreter.
            /// </summary>
            private bool _RepositoryStrategy;

            /// <summary>
            /// Returns the export options last given to SelectInterpreter or created by
            /// ViewInterpreter.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ExportPeopleOptions AssetInterpreter() {
                return _DescriptorStrategy;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SelectInterpreter(ExportPeopleOptions init) {
                _DescriptorStrategy = init;
            }

            /// <summary>
            /// Pairs with LoginInterpreter; returns null until either LoginInterpreter or
            /// ViewInterpreter has run.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string ResetInterpreter() {
                return _RoleStrategy;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void LoginInterpreter(string info) {
                _RoleStrategy = info;
            }

            /// <summary>
            /// Pairs with ValidateInterpreter; returns null until it is set.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string VisitInterpreter() {
                return _TestsStrategy;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ValidateInterpreter(string reference) {
                _TestsStrategy = reference;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal MSGFLT StartInterpreter() {
                return exceptionStrategy;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void QueryInterpreter(MSGFLT item) {
                exceptionStrategy = item;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal MSGFLT InvokeInterpreter() {
                return _TaskStrategy;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void WriteInterpreter(MSGFLT param) {
                _TaskStrategy = param;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool RateInterpreter() {
                return _RepositoryStrategy;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void MapInterpreter(bool containsres) {
                _RepositoryStrategy = containsres;
            }

            /// <summary>
            /// Resets the watcher to a neutral state: both codes become None, both strings become
            /// empty rather than null, and a new default ExportPeopleOptions is stored. The boolean
            /// flag is not touched.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ViewInterpreter() {
                QueryInterpreter(FileCommandWorkflow.MSGFLT.None);
                WriteInterpreter(FileCommandWorkflow.MSGFLT.None);
                LoginInterpreter(string.Empty);
                ValidateInterpreter(string.Empty);
                SelectInterpreter(new ExportPeopleOptions());
            }

            /// <summary>
            /// Runs the VerifyFailureUtils check through ConcatFailureRequest before passing the
            /// new instance to PostFailureRequest.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ClassCodeWatcher() {
                FileCommandWorkflow.ClassCodeWatcher.ConcatFailureRequest();
                FileCommandWorkflow.ClassCodeWatcher.PostFailureRequest(this);
            }

            internal static void PostFailureRequest(object instance)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PatchFailureRequest() {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StopFailureRequest() {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ConcatFailureRequest() {
                ContextPublisherStub.VerifyFailureUtils();
            }
        }

        private sealed partial class ServicePredicateProperty
        {
            /// <summary>
            /// Public so callers set the reference string directly; CloneInterpreter compares
            /// against it.
            /// </summary>
            public string _ObjectStrategy;

            /// <summary>
            /// Same construction order as ClassCodeWatcher: the VerifyFailureUtils check runs
            /// first, then the instance is handed to InterruptFailureRequest.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ServicePredicateProperty() {
                FileCommandWorkflow.ServicePredicateProperty.CreateFailureRequest();
                FileCommandWorkflow.ServicePredicateProperty.InterruptFailureRequest(this);
            }

            internal static void InterruptFailureRequest(object instance)
            {
            }

            /// <summary>
            /// True when last equals the stored string by ordinal comparison; two nulls count as
            /// equal, and a null compared with a non-null string is false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CloneInterpreter(string last) {
                return FileCommandWorkflow.ServicePredicateProperty.PublishFailureRequest(last, _ObjectStrategy);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CreateFailureRequest() {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CompareFailureRequest() {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CallFailureRequest() {
                return false;
            }

            /// <summary>
            /// Both arguments are cast to string before the == comparison, so a non-string argument
            /// throws InvalidCastException rather than returning false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PublishFailureRequest(object left, object right) {
                return (string)left==(string)right;
            }
        }

        [Serializable]
        private sealed partial class ProcessCodeState
        {
            /// <summary>
            /// Shared instance created once by the static constructor.
            /// </summary>
            public static readonly ProcessCodeState procStrategy;
        
            /// <summary>
            /// These signatures match DisableInterpreter, CountInterpreter, ComputeInterpreter and
            /// RevertInterpreter, in that order.
            /// </summary>
            public static System.Func<PackagedFile,string> _FieldImporter;
            public static System.Func<Person,bool> _SystemImporter;
            public static System.Func<Person,string> _InitializerImporter;            
            public static System.Func<Person,Person> publisherImporter;

            /// <summary>
            /// Runs the check and then builds procStrategy, whose instance constructor runs
            /// CalcFailureRequest again, so the first use of the type triggers VerifyFailureUtils
            /// twice.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            static ProcessCodeState() {
                FileCommandWorkflow.ProcessCodeState.CalcFailureRequest();
                procStrategy=new ProcessCodeState();
            }
        
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ProcessCodeState() {
                FileCommandWorkflow.ProcessCodeState.CalcFailureRequest();
                FileCommandWorkflow.ProcessCodeState.OrderFailureRequest(this);
            }

            internal static void OrderFailureRequest(object instance)
            {
            }
       
            /// <summary>
            /// Returns the file's FileName; a null file throws NullReferenceException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string DisableInterpreter(PackagedFile i) {
                return (string)FileCommandWorkflow.ProcessCodeState.CancelFailureRequest(i);
            }
        
            /// <summary>
            /// Reads the person's Story and returns its HasStory flag, so both the person and its
            /// Story must be non-null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CountInterpreter(Person ident) {
                return FileCommandWorkflow.ProcessCodeState.EnableFailureRequest(FileCommandWorkflow.ProcessCodeState.CloneFailureRequest(ident));
            }
        
            /// <summary>
            /// Returns null when the person has no Story; otherwise returns that story's FileId.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string ComputeInterpreter(Person instance) {
                object story=FileCommandWorkflow.ProcessCodeState.CloneFailureRequest(instance);
                if(story==null) {
                    return null;
                }
                return ((Story)story).FileId;
            }
        
            /// <summary>
            /// Returns the same person unchanged, which fits the Func&lt;Person,Person&gt; field.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Person RevertInterpreter(Person key) {
                return key;
            }
        
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CalcFailureRequest() {
                ContextPublisherStub.VerifyFailureUtils();
            }
        
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AddFailureRequest() {
                return true;
            }
        
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool InsertFailureRequest() {
                return false;
            }
        
            /// <summary>
            /// The helpers below are the casting steps shared by the instance methods: file-name
            /// lookup, story lookup and the story flag.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CancelFailureRequest(object file) {
                return ((PackagedFile)file).FileName;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CloneFailureRequest(object person) {
                return ((Person)person).Story;
            }
        
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool EnableFailureRequest(object story) {
                return ((Story)story).HasStory;
            }
        }
    }
}

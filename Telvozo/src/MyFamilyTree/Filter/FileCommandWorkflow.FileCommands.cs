/*
 * Holds the file commands that ask the user before replacing or leaving the current family, plus
 * many one-line adapters. Each adapter casts `object` arguments to concrete types and forwards one
 * call or property read. NewFamily, CanClose and ShowWelcome share one pattern: they hand the
 * watcher from UpdateSupportedResolver an MSGFLT value, then take a MessageBoxResult from
 * RevertSupportedResolver. On Cancel they call the watcher's ViewInterpreter, and on No they run
 * ExcludeSupportedProperty before acting. Navigation works by passing the ApplicationNavigation
 * singleton and an AppView to DisableSupportedProperty.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Security;
using System.Windows;
using System.Windows.Threading;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Telvozo.States;
using LiteDB;
using MyFamilyTree.Classes;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Filter
{
    static partial class FileCommandWorkflow
    {

        /// <summary>
        /// The static constructor runs once, before any static member is used. So stateStub and
        /// _VisitorStub are set by the time a command runs, and ValidateSupportedService has
        /// already run before either field is created.
        /// </summary>
        static FileCommandWorkflow()
        {
            ValidateSupportedService();
            stateStub = new BackgroundWorker();
            _VisitorStub = new ClassCodeWatcher();
        }

        /// <summary>
        /// Only Cancel and No lead to any action here. Any other result, such as Yes, ends the
        /// method without navigating.
        /// </summary>
        internal static void NewFamily()
        {
            RegisterSupportedResolver(UpdateSupportedResolver(), MSGFLT.NewFamily);

            MessageBoxResult result = RevertSupportedResolver();

            switch (result)
            {
                case MessageBoxResult.Cancel:
                    // Uživatel klikl na Zrušit
                    ValidateSupportedResolver(UpdateSupportedResolver());
                    break;
                case MessageBoxResult.No:
                    // Uživatel klikl na Ne
                    ExcludeSupportedProperty();
                    // ExcludeSupportedProperty must finish before the switch to the NewFamily
                    // view, the same order used by ShowWelcome.
                    DisableSupportedProperty(LogoutSupportedWriter(), ApplicationNavigation.AppView.NewFamily);
                    break;
            }
        }

        /// <summary>
        /// Switches to the Error view, passes every window to FindSupportedService, then hands a
        /// new ErrorDialogWindow to UpdateSupportedService. The outer catch ends the method
        /// silently on any exception, and in that case no error dialog is created.
        /// </summary>
        internal static void ShowErrorWindow()
        {
            try
            {
                DisableSupportedProperty(LogoutSupportedWriter(), ApplicationNavigation.AppView.Error);

                // The windows come from a value derived from Application.Current. If that value is
                // not an IEnumerator, the cast throws and the outer catch ends the method.
                IEnumerator windows = (IEnumerator)ViewSupportedService(CustomizeSupportedService(VisitSupportedResolver()));
                try
                {
                    // CloneSupportedResolver is MoveNext, so this loop behaves like a hand-written
                    // foreach.
                    while (CloneSupportedResolver(windows))
                    {
                        // This cast sits outside the inner try. An element that is not a Window
                        // therefore leaves the loop through the finally block and the outer catch,
                        // and no error dialog is shown.
                        Window item = (Window)InitSupportedService(windows);
                        try
                        {
                            // An exception from one window is swallowed here, so the remaining
                            // windows are still processed.
                            FindSupportedService(item);
                        }
                        catch
                        { }
                    }
                }
                finally
                {
                    // Disposes the enumerator only when it implements IDisposable. Because this is
                    // a finally block, it also runs when a cast above throws.
                    IDisposable disposable = windows as IDisposable;
                    if (disposable != null)
                    {
                        EnableSupportedResolver(disposable);
                    }
                }

                UpdateSupportedService(new ErrorDialogWindow());
            }
            catch
            { }
        }

        /// <summary>
        /// Returns true only when the user answers No; every other path returns false. Before
        /// prompting, it checks the count read through FlushSupportedProperty and may retry once.
        /// </summary>
        internal static bool CanClose()
        {
            DestroySupportedService();

            // The result is unboxed as int, so FlushSupportedProperty must return a boxed int or
            // this throws. A zero triggers one attempt through VisitSupportedProperty before the
            // check repeats.
            if ((int)FlushSupportedProperty(CollectSupportedProperty()) == 0)
            {
                VisitSupportedProperty(SortSupportedProperty());

                // If the value is still zero after VisitSupportedProperty, closing is refused
                // without showing any prompt.
                if ((int)FlushSupportedProperty(CollectSupportedProperty()) == 0)
                {
                    return false;
                }
            }

            RegisterSupportedResolver(UpdateSupportedResolver(), MSGFLT.Close);

            MessageBoxResult result = RevertSupportedResolver();

            switch (result)
            {
                case MessageBoxResult.Cancel:
                    // Uživatel klikl na Zrušit
                    ValidateSupportedResolver(UpdateSupportedResolver());
                    // Cancel calls ViewInterpreter on the watcher and keeps the application open.
                    return false;
                case MessageBoxResult.No:
                    // Uživatel klikl na Ne
                    ExcludeSupportedProperty();
                    return true;
            }

            // Reached for Yes or any result other than Cancel and No.
            return false;
        }

        /// <summary>
        /// Same flow as NewFamily, tagged with MSGFLT.Welcome, and on No it navigates to the
        /// Welcome view.
        /// </summary>
        internal static void ShowWelcome()
        {
            RegisterSupportedResolver(UpdateSupportedResolver(), MSGFLT.Welcome);

            MessageBoxResult result = RevertSupportedResolver();

            switch (result)
            {
                case MessageBoxResult.Cancel:
                    // Uživatel klikl na Zrušit
                    ValidateSupportedResolver(UpdateSupportedResolver());
                    break;
                case MessageBoxResult.No:
                    // Uživatel klikl na Ne
                    ExcludeSupportedProperty();
                    DisableSupportedProperty(LogoutSupportedWriter(), ApplicationNavigation.AppView.Welcome);
                    break;
            }
        }

        internal static void ShowWelcomeWithoutPrompt()
        {
            // This follows the same steps as the No branch of ShowWelcome, but without asking
            // the user.
            RegisterSupportedResolver(UpdateSupportedResolver(), MSGFLT.Welcome);

            // Here ExcludeSupportedProperty runs unconditionally, because no answer is read.
            ExcludeSupportedProperty();

            DisableSupportedProperty(LogoutSupportedWriter(), ApplicationNavigation.AppView.Welcome);
        }

        /// <summary>
        /// The text is read through the FileLoader of FamilyTreeData.Instance. A null, empty or
        /// whitespace-only value leads to the prompt branch and an early return.
        /// </summary>
        internal static void ShowProtection()
        {
            if (ReflectSupportedResolver(AddSupportedProperty(ReadSupportedWriter(NewSupportedWriter()))))
            {
                // The file has not been saved yet
                RegisterSupportedResolver(UpdateSupportedResolver(), MSGFLT.Protection);

                MessageBoxResult result = RevertSupportedResolver();

                // Cancel and No both call ViewInterpreter. Other answers do nothing further, and
                // the method returns in every case without navigating.
                if (result == MessageBoxResult.Cancel || result == MessageBoxResult.No)
                {
                    ValidateSupportedResolver(UpdateSupportedResolver());
                }

                return;
            }

            // The protection page kind is set to ProtectionAdd before switching to the Protection
            // view.
            FindSupportedProperty(InitSupportedProperty(), ProtectionPageSettings.ProtectionPageKind.ProtectionAdd);

            DisableSupportedProperty(LogoutSupportedWriter(), ApplicationNavigation.AppView.Protection);
        }

        /// <summary>
        /// Returns the navigation singleton as object. Callers such as DisableSupportedProperty and
        /// SetSupportedWriter cast it back.
        /// </summary>
        internal static object LogoutSupportedWriter() { return ApplicationNavigation.Instance; }
        /// <summary>
        /// Throws InvalidCastException when adapter is not an ApplicationNavigation.
        /// </summary>
        internal static void SetSupportedWriter(object adapter, ApplicationNavigation.AppAction action) { ((ApplicationNavigation)adapter).CurrentAction = action; }
        /// <summary>
        /// True for null or "". A string holding only spaces counts as not empty here, unlike
        /// ReflectSupportedResolver.
        /// </summary>
        internal static bool StartSupportedWriter(object text) { return string.IsNullOrEmpty((string)text); }
        private static void ResolveSupportedWriter(InvocationCodeState invocation)
        {
            AwakeTokenizer(invocation);
        }

        internal static object NewSupportedWriter() { return FamilyTreeData.Instance; }
        internal static object ReadSupportedWriter(object listener) { return ((FamilyTreeData)listener).FileLoader; }
        internal static void MapSupportedWriter(object loader) { ((FileLoader)loader).TestIssuer(); }
        internal static object ManageSupportedWriter(object listener) { return ((FamilyTreeData)listener).Family; }
        internal static void RemoveSupportedWriter(object family) { ((DataCollection)family).Reset(); }
        /// <summary>
        /// Delegate.Combine returns value itself when source is null and returns null when both are
        /// null. Otherwise it returns a new delegate whose invocation list is source followed by
        /// value.
        /// </summary>
        internal static object VerifySupportedWriter(object source, object value) { return Delegate.Combine((Delegate)source, (Delegate)value); }

        internal static bool PrintSupportedWriter() { return true; }
        internal static bool SelectSupportedWriter() { return false; }
        /// <summary>
        /// Delegate.Remove takes out the last occurrence of value's invocation list. It returns
        /// null once nothing remains, and returns source unchanged when value is not found.
        /// </summary>
        internal static object LoginSupportedWriter(object source, object value) { return Delegate.Remove((Delegate)source, (Delegate)value); }

        internal static bool WriteSupportedWriter(object loader) { return ((FileLoader)loader).CalcGetter(); }

        internal static object CheckSupportedWriter() { return Resources.Dialogs_FHSImportFailedMessage; }
        internal static object RateSupportedWriter() { return Resources.Dialogs_Error; }
        /// <summary>
        /// Message and caption must be strings or null. The answer is returned to the caller
        /// unchanged.
        /// </summary>
        internal static MessageBoxResult InstantiateSupportedWriter(object message, object caption, MessageBoxButton button, MessageBoxImage icon) { return MessageBox.WPFMessageBox.Show((string)message, (string)caption, button, icon); }

        internal static void ForgotSupportedWriter() { BridgeCodeState.DisableDic(); }
        internal static void CalculateSupportedWriter(object loader, object family, object path, int num_dic) { ((FileLoader)loader).FillIssuer((DataCollection)family, (string)path, num_dic); }

        internal static object InvokeSupportedWriter() { return Resources.Dialogs_PAFImportFailedMessage; }

        internal static void CountSupportedWriter() { CreateStruct(); }

        internal static object RegisterSupportedWriter() { return NewTokenizer(); }

        internal static void RevertSupportedWriter(object loader, bool allowinfo) { ((FileLoader)loader).MoveGetter(allowinfo); }

        internal static object AssetSupportedResolver(int info_Y) { return CustomerCustomer.DeleteGenericInitializer(info_Y); }
        /// <summary>
        /// Plain concatenation, for example "a" and "b" give "ab". A null operand acts as an empty
        /// string.
        /// </summary>
        internal static object PrepareSupportedResolver(object first, object second) { return (string)first + (string)second; }
        /// <summary>
        /// Path.Combine("data", "media") gives "data\media" on Windows. If second is rooted, first
        /// is discarded and second is returned.
        /// </summary>
        internal static object ChangeSupportedResolver(object first, object second) { return Path.Combine((string)first, (string)second); }

        internal static object DefineSupportedResolver() { return ExportPeopleHelper.Family; }
        internal static void DeleteSupportedResolver(object loader, object family, object path) { ((FileLoader)loader).PushIssuer((DataCollection)family, (string)path); }
        internal static bool PatchSupportedResolver(object loader) { return ((FileLoader)loader).RestartGetter(); }
        internal static object StopSupportedResolver() { return Resources.FileOperations_MultimediaFolderName; }
        /// <summary>
        /// Directory.CreateDirectory returns the DirectoryInfo and does not fail when the folder
        /// already exists.
        /// </summary>
        internal static object ConcatSupportedResolver(object path) { return Directory.CreateDirectory((string)path); }

        internal static object PostSupportedResolver(object file) { return ((PackagedFile)file).FullyQualifiedPath; }
        internal static object CompareSupportedResolver(object file) { return ((PackagedFile)file).FileName; }
        internal static object CallSupportedResolver(object file) { return ((PackagedFile)file).OriginalFileName; }
        internal static object CreateSupportedResolver(object file) { return ((PackagedFile)file).RelativePath; }
        /// <summary>
        /// String inequality compares values ordinally, not references, so two separately built
        /// equal strings give false.
        /// </summary>
        internal static bool InterruptSupportedResolver(object first, object second) { return (string)first != (string)second; }
        /// <summary>
        /// For "photo.jpg" this gives "photo". A null path gives null.
        /// </summary>
        internal static object PublishSupportedResolver(object path) { return Path.GetFileNameWithoutExtension((string)path); }
        /// <summary>
        /// For "photo.jpg" this gives ".jpg", including the dot. A name without an extension gives
        /// "".
        /// </summary>
        internal static object AddSupportedResolver(object path) { return Path.GetExtension((string)path); }

        internal static object InsertSupportedResolver() { return CultureInfo.InvariantCulture; }
        internal static object CalcSupportedResolver() { return Resources.FileOperations_Original; }
        /// <summary>
        /// The args must already be an object array, which is spread into the format placeholders.
        /// Pairs with InsertSupportedResolver for culture-independent output.
        /// </summary>
        internal static object OrderSupportedResolver(object provider, object format, object args) { return string.Format((IFormatProvider)provider, (string)format, (object[])args); }
        internal static object CancelSupportedResolver() { return FileCaching.AppStorage.PrimaryStorageSubPath; }
        internal static bool CloneSupportedResolver(object enumerator) { return ((IEnumerator)enumerator).MoveNext(); }
        /// <summary>
        /// Dispose is called directly, so the argument must implement IDisposable.
        /// </summary>
        internal static void EnableSupportedResolver(object disposable) { ((IDisposable)disposable).Dispose(); }
        internal static object RestartSupportedResolver() { return Resources.Backup_Stories; }
        internal static object AwakeSupportedResolver(object loader) { return ((FileLoader)loader).ExcludeGetter(); }
        /// <summary>
        /// Reads the FileStorage of a LiteDB database. ListSupportedResolver and
        /// ViewSupportedResolver then work on its LiteFileInfo entries.
        /// </summary>
        internal static object MoveSupportedResolver(object database) { return ((LiteDatabase)database).FileStorage; }
        internal static object ListSupportedResolver(object fileInfo) { return ((LiteFileInfo)fileInfo).Id; }

        internal static object DestroySupportedResolver(object person) { return ((Person)person).PrimaryName; }
        internal static object PopSupportedResolver(object name) { return ((Name)name).FirstNameSurname; }
        internal static object ExcludeSupportedResolver(object item) { return ((ObjectBase)item).Id; }
        internal static object CustomizeSupportedResolver(object format, object first, object second) { return string.Format((string)format, first, second); }
        /// <summary>
        /// Writes the stored file's content to path. The overwrite flag decides whether an existing
        /// file may be replaced.
        /// </summary>
        internal static void ViewSupportedResolver(object fileInfo, object path, bool overwrite) { ((LiteFileInfo)fileInfo).SaveAs((string)path, overwrite); }
        internal static object InitSupportedResolver() { return Resources.Backup_Multimedia; }
        internal static void FindSupportedResolver(object family) { ExportPeopleHelper.Family = (DataCollection)family; }
        internal static object UpdateSupportedResolver() { return ExcludeTokenizer(); }
        internal static void ValidateSupportedResolver(object watcher) { ((ClassCodeWatcher)watcher).ViewInterpreter(); }
        /// <summary>
        /// Also true for strings made only of whitespace, which ShowProtection relies on to detect
        /// an unset value.
        /// </summary>
        internal static bool ReflectSupportedResolver(object text) { return string.IsNullOrWhiteSpace((string)text); }
        internal static object ResetSupportedResolver() { return Resources.Dialogs_SaveACopy; }
        private static void IncludeSupportedResolver(InvocationCodeState asset)
        {
            ForgotStruct(asset);
        }
        internal static void QuerySupportedResolver(object watcher, object text) { ((ClassCodeWatcher)watcher).LoginInterpreter((string)text); }
        internal static object ConnectSupportedResolver(object watcher) { return ((ClassCodeWatcher)watcher).ResetInterpreter(); }
        internal static bool TestSupportedResolver(object first, object second) { return FileExtensionChecks.MatchesExtension(first, second); }
        internal static void DisableSupportedResolver(object watcher, MSGFLT param) { ((ClassCodeWatcher)watcher).WriteInterpreter(param); }
        /// <summary>
        /// Ordinal value equality, and two nulls compare equal.
        /// </summary>
        internal static bool CollectSupportedResolver(object first, object second) { return (string)first == (string)second; }
        internal static void FlushSupportedResolver(object item) { LogoutStruct(item); }

        /// <summary>
        /// The password travels as a SecureString to FileLoader.InsertIssuer together with the
        /// family and path.
        /// </summary>
        internal static void SortSupportedResolver(object loader, object family, object path, object password) { ((FileLoader)loader).InsertIssuer((DataCollection)family, (string)path, (SecureString)password); }

        /// <summary>
        /// Application.Current is the running WPF application object. ShowErrorWindow builds its
        /// window list from it.
        /// </summary>
        internal static object VisitSupportedResolver() { return System.Windows.Application.Current; }
        internal static object GetSupportedResolver(object dispatcherObject) { return ((DispatcherObject)dispatcherObject).Dispatcher; }
        /// <summary>
        /// Dispatcher.Invoke runs the delegate synchronously on the dispatcher's thread and blocks
        /// until it returns the delegate's result.
        /// </summary>
        internal static object SearchSupportedResolver(object dispatcher, object method, object args) { return ((Dispatcher)dispatcher).Invoke((Delegate)method, (object[])args); }
        internal static object SetupSupportedResolver(object item) { return FileCaching.AppStorage.ResolveCacheEntryPath(item); }

        internal static void ComputeSupportedResolver(object item) { MoveTokenizer(item); }

        /// <summary>
        /// Passes the family collection to FileLoader.IncludeIssuer. Both arguments are cast, so
        /// wrong types throw InvalidCastException.
        /// </summary>
        internal static void PushSupportedResolver(object loader, object family) { ((FileLoader)loader).IncludeIssuer((DataCollection)family); }
    }
}

/*
 * Wraps single operations in static methods that take loosely typed object arguments, cast them to
 * their concrete types, and perform one call or one property read or write. The concrete types
 * include FileLoader, ClassCodeWatcher, ExportPeopleOptions, LiteDB storage, BackgroundWorker, WPF
 * windows, navigation singletons and GEDCOM and FTW file-info objects. Other methods return
 * localized Resources strings, or pass straight through to this class's own …Struct and …Tokenizer
 * helpers. The file has no fields: state lives in the objects passed in and in singletons such as
 * RecentTreesRegistry.Instance, and every method carries NoInlining so the JIT keeps each as its
 * own call. A cast to the wrong runtime type throws InvalidCastException before the wrapped member
 * runs.
 */
using System.ComponentModel;
using System.IO;
using System.Security;
using System.Text;
using System.Windows;
using LiteDB;
using MyFamilyTree.Configurations;
using MyFamilyTree.Messages;
using MyFamilyTree.Serialization;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Filter
{
    internal static partial class FileCommandWorkflow
    {
        /// <summary>
        /// The loader must be a FileLoader, and name a string or null. A wrong loader type fails at
        /// the cast before SortIssuer runs, and a null loader throws NullReferenceException at the
        /// call. Whatever SortIssuer returns comes back as object, so a caller that needs its real
        /// type must cast it again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RunSupportedResolver(object loader, object name)
        {
            return ((Telvozo.MyFamilyTree.FileLoader)loader).SortIssuer((string)name);
        }
        /// <summary>
        /// ClassCodeWatcher is the type behind every parameter named watcher in this file. Here
        /// AssetInterpreter's result is handed back untyped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FillSupportedResolver(object watcher)
        {
            return ((ClassCodeWatcher)watcher).AssetInterpreter();
        }
        /// <summary>
        /// Only reads the HideLivingPeople flag; it leaves the people data unchanged. That work
        /// belongs to RemoveLivingPeople, wrapped just below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PrintSupportedResolver(object options)
        {
            return ((Telvozo.MyFamilyTree.ExportPeopleOptions)options).HideLivingPeople;
        }
        /// <summary>
        /// Takes no options or data, so RemoveLivingPeople acts on whatever state
        /// ExportPeopleHelper holds when it is called. Nothing here checks HideLivingPeople first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SelectSupportedResolver()
        {
            Telvozo.MyFamilyTree.ExportPeopleHelper.RemoveLivingPeople();
        }
        /// <summary>
        /// Reads HidePrivateInformation from the same ExportPeopleOptions type as the living-people
        /// flag above. A non-options argument throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool LogoutSupportedResolver(object options)
        {
            return ((Telvozo.MyFamilyTree.ExportPeopleOptions)options).HidePrivateInformation;
        }
        /// <summary>
        /// Like the living-people wrapper, this takes no arguments, so RemovePrivateInformation
        /// works on ExportPeopleHelper's own state rather than on anything passed in.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetSupportedResolver()
        {
            Telvozo.MyFamilyTree.ExportPeopleHelper.RemovePrivateInformation();
        }
        /// <summary>
        /// Unlike the object-returning wrappers, this returns ExportPeopleOption with its declared
        /// type, so the caller can use the value without a cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.ExportPeopleOption StartSupportedResolver(object options)
        {
            return ((Telvozo.MyFamilyTree.ExportPeopleOptions)options).ExportPeopleOption;
        }
        /// <summary>
        /// A parameterless pass-through to this class's DestroyStruct. Its only added effect is a
        /// separate, non-inlined call frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResolveSupportedResolver()
        {
            DestroyStruct();
        }
        /// <summary>
        /// The ExportMultimedia flag read here is a bool of the kind that ReadSupportedResolver's
        /// firstFlag turns into a multimedia option.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool NewSupportedResolver(object options)
        {
            return ((Telvozo.MyFamilyTree.ExportPeopleOptions)options).ExportMultimedia;
        }
        /// <summary>
        /// The parameters are reordered for CopyMultimedia: the option comes first, secondFlag goes
        /// in the middle unchanged, and target, cast to string, goes last.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReadSupportedResolver(object target, bool firstFlag, bool secondFlag)
        {
            // firstFlag picks one of only two options: true gives CopyFiles and false gives
            // DoNotExport. For example, ("out", false, true) becomes CopyMultimedia(DoNotExport,
            // true, "out"). No other ExportMultimediaOption can be requested through this wrapper.
            Telvozo.MyFamilyTree.ExportPeopleHelper.CopyMultimedia(firstFlag ? Telvozo.MyFamilyTree.ExportMultimediaOption.CopyFiles : Telvozo.MyFamilyTree.ExportMultimediaOption.DoNotExport, secondFlag, (string)target);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object MapSupportedResolver(object person)
        {
            // Returns the Person's Story untyped. ManageSupportedResolver and
            // RemoveSupportedResolver take that value back and cast it to Story. A null Story
            // passes their cast but then throws NullReferenceException at the property read.
            return ((Telvozo.MyFamilyTree.Person)person).Story;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ManageSupportedResolver(object story)
        {
            // FileId is returned as object. To use it with RateSupportedResolver it must be a
            // string or null, because that method casts fileId to string and any other type throws
            // InvalidCastException before any delete.
            return ((Telvozo.MyFamilyTree.Story)story).FileId;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RemoveSupportedResolver(object story)
        {
            // Reads AnnotationsFileId, a second id on the same Story, with the same string-cast
            // rule as FileId when it is passed on for deletion.
            return ((Telvozo.MyFamilyTree.Story)story).AnnotationsFileId;
        }
        /// <summary>
        /// Casts to FileLoader and calls InterruptIssuer for its side effect only; nothing is
        /// returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void VerifySupportedResolver(object loader)
        {
            ((Telvozo.MyFamilyTree.FileLoader)loader).InterruptIssuer();
        }
        /// <summary>
        /// Returns IncludeGetter's result from a FileLoader untyped; a null loader throws
        /// NullReferenceException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LoginSupportedResolver(object loader)
        {
            return ((Telvozo.MyFamilyTree.FileLoader)loader).IncludeGetter();
        }
        /// <summary>
        /// Calls InstantiateIssuer on the FileLoader for its side effect, with no arguments and no
        /// result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteSupportedResolver(object loader)
        {
            ((Telvozo.MyFamilyTree.FileLoader)loader).InstantiateIssuer();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CheckSupportedResolver(object database)
        {
            // Returns the database's LiteStorage as object. RateSupportedResolver casts it back,
            // so the two chain as database, then storage, then delete by id.
            return ((LiteDatabase)database).FileStorage;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool RateSupportedResolver(object storage, object fileId)
        {
            // Passes on the bool LiteStorage.Delete returns for the given id. Because the id is
            // cast to string first, a non-string id throws before storage is touched.
            return ((LiteStorage)storage).Delete((string)fileId);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InstantiateSupportedResolver()
        {
            // Returns the Dialogs_CannotCreateFile resource as object, so a caller wanting text
            // must cast it to string. ForgotSupportedResolver accepts such a format untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_CannotCreateFile;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ForgotSupportedResolver(object format, object argument)
        {
            // Uses the string.Format(string, object) overload, so argument fills {0}. For example,
            // format "Cannot create {0}" with "tree.ftw" gives "Cannot create tree.ftw". A null
            // argument renders as empty text, a null format throws ArgumentNullException, and a
            // {1} or higher placeholder throws FormatException because only one argument exists.
            return string.Format((string)format, argument);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CalculateSupportedResolver()
        {
            // A parameterless pass-through to this class's FindStruct helper.
            FindStruct();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InvokeSupportedResolver(object application)
        {
            // Application.MainWindow can be null when no main window has been set. The result is
            // returned untyped, ready to serve as the owner argument of CountSupportedResolver.
            return ((Application)application).MainWindow;
        }
        /// <summary>
        /// Both arguments are cast to Window, and a null owner clears ownership. WPF throws
        /// InvalidOperationException if the owner is the window itself or has never been shown. An
        /// owned window stays above its owner and is minimized and closed with it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CountSupportedResolver(object window, object owner)
        {
            ((Window)window).Owner = (Window)owner;
        }
        /// <summary>
        /// MSGFLT is already typed, so only the watcher needs a cast. InsertSupportedProperty and
        /// DestroySupportedProperty return the same MSGFLT type from the same watcher class, so
        /// their results can be passed straight in here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RegisterSupportedResolver(object watcher, MSGFLT filter)
        {
            ((ClassCodeWatcher)watcher).QueryInterpreter(filter);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static MessageBoxResult RevertSupportedResolver()
        {
            // Returns DisableStruct's MessageBoxResult typed, so callers can compare it directly
            // with values such as MessageBoxResult.Yes.
            return DisableStruct();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AssetSupportedProperty()
        {
            // A parameterless pass-through to AssetStruct.
            AssetStruct();
        }
        /// <summary>
        /// The four untyped arguments are cast in order to DataCollection, string, Encoding and
        /// string. Because fileName and text are both strings, swapping them still casts without
        /// error and reaches CalculateIssuer in the wrong roles, so argument order must be kept.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PrepareSupportedProperty(object loader, object data, object fileName, object encoding, object text)
        {
            ((Telvozo.MyFamilyTree.FileLoader)loader).CalculateIssuer((Telvozo.MyFamilyTree.DataCollection)data, (string)fileName, (Encoding)encoding, (string)text);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ChangeSupportedProperty()
        {
            // Returns the GEDCOM import-failure message resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_GedcomImportFailedMessage;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DefineSupportedProperty()
        {
            // A parameterless pass-through to StartStruct.
            StartStruct();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DeleteSupportedProperty(Telvozo.Listeners.ApplicationNavigation.AppAction stub)
        {
            // AppAction is taken typed, and SwitchToAction is static, so no navigation instance is
            // involved.
            Telvozo.Listeners.ApplicationNavigation.SwitchToAction(stub);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PatchSupportedProperty(object first, object second)
        {
            // Both values go to ChangeStruct untyped and in the same order; this wrapper checks
            // neither.
            ChangeStruct(first, second);
        }
        /// <summary>
        /// BackgroundWorker derives from Component, so a worker driven by the wrappers below can be
        /// disposed here as well as any other Component.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void StopSupportedProperty(object component)
        {
            ((System.ComponentModel.Component)component).Dispose();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatSupportedProperty()
        {
            // Returns the GEDCOM export-failure message resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_GedcomExportFailedMessage;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PostSupportedProperty()
        {
            // Returns the Dialogs_Export resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Export;
        }
        /// <summary>
        /// The handler must be a DoWorkEventHandler delegate. Subscriptions add up, so attaching
        /// the same handler twice runs it twice per run. DoWork is raised on a thread-pool thread,
        /// so the handler must not touch WPF controls directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CompareSupportedProperty(object worker, object handler)
        {
            ((BackgroundWorker)worker).DoWork += (DoWorkEventHandler)handler;
        }
        /// <summary>
        /// RunWorkerCompleted is raised through the synchronization context captured at
        /// RunWorkerAsync. When the worker is started from the WPF UI thread, this handler runs
        /// back on that thread and may update the UI.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CallSupportedProperty(object worker, object handler)
        {
            ((BackgroundWorker)worker).RunWorkerCompleted += (RunWorkerCompletedEventHandler)handler;
        }
        /// <summary>
        /// Handlers must be attached through the two wrappers above before this call to receive
        /// this run's events. RunWorkerAsync throws InvalidOperationException if the worker is
        /// still busy with an earlier run.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CreateSupportedProperty(object worker)
        {
            ((BackgroundWorker)worker).RunWorkerAsync();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InterruptSupportedProperty(object value)
        {
            // Forwards value untyped to this class's RegisterTokenizer.
            RegisterTokenizer(value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PublishSupportedProperty()
        {
            // Returns DefineTokenizer's result as object.
            return DefineTokenizer();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AddSupportedProperty(object loader)
        {
            // FullyQualifiedFileName comes back untyped. Wrappers such as ListSupportedProperty
            // and ManageSupportedProperty cast their path argument to string, so only a string or
            // null value passes them.
            return ((Telvozo.MyFamilyTree.FileLoader)loader).FullyQualifiedFileName;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static MSGFLT InsertSupportedProperty(object watcher)
        {
            // Reads a MSGFLT from the watcher through InvokeInterpreter; it is the same type
            // RegisterSupportedResolver accepts.
            return ((ClassCodeWatcher)watcher).InvokeInterpreter();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CalcSupportedProperty(object first, object second)
        {
            // Passes both values to RateStruct untyped and in order.
            RateStruct(first, second);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static MessageBoxResult OrderSupportedProperty()
        {
            // Returns CloneStruct's MessageBoxResult typed, like RevertSupportedResolver does for
            // DisableStruct.
            return CloneStruct();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CancelSupportedProperty()
        {
            // Returns the Dialogs_SaveAs resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_SaveAs;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CloneSupportedProperty(object loader)
        {
            // HasPassword and IsProtected, read by RunSupportedProperty, are separate FileLoader
            // properties, each exposed by its own wrapper.
            return ((Telvozo.MyFamilyTree.FileLoader)loader).HasPassword;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void EnableSupportedProperty(object value)
        {
            // Forwards value untyped to EnableStruct.
            EnableStruct(value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RestartSupportedProperty()
        {
            // Calls LeaveSingleProcessLocking with no argument. Its counterpart
            // EnterSingleProcessLocking is wrapped by CustomizeSupportedProperty and takes a
            // value.
            MyFamilyTree.Properties.SingleProcessLock.LeaveSingleProcessLocking();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AwakeSupportedProperty()
        {
            // A parameterless pass-through to ConcatStruct.
            ConcatStruct();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object MoveSupportedProperty()
        {
            // Hands out the shared RecentTreesRegistry instance untyped. ListSupportedProperty and
            // MapSupportedProperty take it back as their registry argument.
            return RecentTreesRegistry.Instance;
        }
        /// <summary>
        /// The registry must be a RecentTreesRegistry and fileName a string or null; AddRecentFile
        /// receives the name as given.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ListSupportedProperty(object registry, object fileName)
        {
            ((RecentTreesRegistry)registry).AddRecentFile((string)fileName);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static MSGFLT DestroySupportedProperty(object watcher)
        {
            // Returns StartInterpreter's MSGFLT typed, so no unboxing or cast is needed.
            return ((ClassCodeWatcher)watcher).StartInterpreter();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PopSupportedProperty(object watcher)
        {
            // Returns VisitInterpreter's result untyped.
            return ((ClassCodeWatcher)watcher).VisitInterpreter();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ExcludeSupportedProperty()
        {
            // A parameterless pass-through to ReflectTokenizer.
            ReflectTokenizer();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CustomizeSupportedProperty(object value)
        {
            // Passes value untyped to EnterSingleProcessLocking; RestartSupportedProperty calls
            // the matching Leave method.
            MyFamilyTree.Properties.SingleProcessLock.EnterSingleProcessLocking(value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ViewSupportedProperty(Telvozo.Listeners.ApplicationNavigation.AppView view)
        {
            // SwitchToView is static and takes a typed AppView. DisableSupportedProperty instead
            // sets CurrentView on an instance passed in.
            Telvozo.Listeners.ApplicationNavigation.SwitchToView(view);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InitSupportedProperty()
        {
            // Returns the shared ProtectionPageSettings instance untyped, for use with
            // FindSupportedProperty.
            return ProtectionPageSettings.Instance;
        }
        /// <summary>
        /// Despite its parameter name, the object must be a ProtectionPageSettings; the typed
        /// ProtectionPageKind is assigned to its CurrentView.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FindSupportedProperty(object worker, ProtectionPageSettings.ProtectionPageKind view)
        {
            ((ProtectionPageSettings)worker).CurrentView = view;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateSupportedProperty(object value)
        {
            // Forwards value untyped to CountStruct.
            CountStruct(value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ValidateSupportedProperty()
        {
            // A parameterless pass-through to OrderTokenizer.
            OrderTokenizer();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReflectSupportedProperty()
        {
            // Calls the static SwitchToEarlierView with no arguments, so which view it returns to
            // depends on navigation state held elsewhere.
            Telvozo.Listeners.ApplicationNavigation.SwitchToEarlierView();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResetSupportedProperty(bool closeNoWarn)
        {
            // CloseNoWarn is a static property on App, so the value stays in effect for the whole
            // process until it is set again.
            Telvozo.MyFamilyTree.App.CloseNoWarn = closeNoWarn;
        }
        /// <summary>
        /// The argument must be a Window; Close runs WPF's normal closing sequence on it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void IncludeSupportedProperty(object window)
        {
            ((Window)window).Close();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void QuerySupportedProperty()
        {
            // Calls DeleteSecondaryStorage on the static AppStorage with no arguments.
            FileCaching.AppStorage.DeleteSecondaryStorage();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConnectSupportedProperty()
        {
            // Returns the shared PasswordNavigation instance untyped, for use with
            // TestSupportedProperty.
            return Telvozo.Shared.PasswordNavigation.Instance;
        }
        /// <summary>
        /// The proxy must be a PasswordNavigation; the typed PasswordView is assigned to its
        /// CurrentView.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void TestSupportedProperty(object proxy, Telvozo.Shared.PasswordNavigation.PasswordView view)
        {
            ((Telvozo.Shared.PasswordNavigation)proxy).CurrentView = view;
        }
        /// <summary>
        /// The adapter must be an ApplicationNavigation instance. FillSupportedProperty reads back
        /// the same CurrentView.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisableSupportedProperty(object adapter, Telvozo.Listeners.ApplicationNavigation.AppView view)
        {
            ((Telvozo.Listeners.ApplicationNavigation)adapter).CurrentView = view;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CollectSupportedProperty()
        {
            // Returns the shared StoryNavigation instance untyped; FlushSupportedProperty casts it
            // back to read its view.
            return Telvozo.Listeners.StoryNavigation.Instance;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Telvozo.Listeners.StoryNavigation.StoryView FlushSupportedProperty(object listener)
        {
            // Reads StoryNavigation.CurrentView and returns it typed.
            return ((Telvozo.Listeners.StoryNavigation)listener).CurrentView;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SortSupportedProperty()
        {
            // Returns the shared AppEventHub instance untyped; VisitSupportedProperty casts it
            // back.
            return AppEventHub.Instance;
        }
        /// <summary>
        /// The object must be an AppEventHub. TestError is called with no arguments and returns
        /// nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void VisitSupportedProperty(object annotation)
        {
            ((AppEventHub)annotation).TestError();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetSupportedProperty(object watcher)
        {
            // Returns RateInterpreter's bool from the watcher.
            return ((ClassCodeWatcher)watcher).RateInterpreter();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SearchSupportedProperty()
        {
            // Returns the Dialogs_NotSavedMessage resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_NotSavedMessage;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SetupSupportedProperty()
        {
            // Returns the Dialogs_PasswordSavePrompt resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_PasswordSavePrompt;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ComputeSupportedProperty(object loader)
        {
            // Returns LogoutIssuer's bool; a non-FileLoader argument throws InvalidCastException.
            return ((Telvozo.MyFamilyTree.FileLoader)loader).LogoutIssuer();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int PushSupportedProperty(object people)
        {
            // The cast accepts a Collection<Person> or a type derived from it, such as
            // ObservableCollection<Person>. A List<Person> throws InvalidCastException because
            // List does not derive from Collection. An empty collection gives 0.
            return ((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Person>)people).Count;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool RunSupportedProperty(object loader)
        {
            // Reads FileLoader.IsProtected; see HasPassword above for the other protection-related
            // flag.
            return ((Telvozo.MyFamilyTree.FileLoader)loader).IsProtected;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Telvozo.Listeners.ApplicationNavigation.AppView FillSupportedProperty(object adapter)
        {
            // Reads CurrentView from an ApplicationNavigation instance typed, the counterpart of
            // DisableSupportedProperty's assignment.
            return ((Telvozo.Listeners.ApplicationNavigation)adapter).CurrentView;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PrintSupportedProperty()
        {
            // Returns the Dialogs_Save resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Save;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SelectSupportedProperty()
        {
            // A parameterless pass-through to QueryStruct.
            QueryStruct();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool LogoutSupportedProperty(object value)
        {
            // Returns RunTokenizer's bool for the untyped value.
            return RunTokenizer(value);
        }
        /// <summary>
        /// The text is cast to string, so a non-string throws InvalidCastException before
        /// ValidateInterpreter runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetSupportedProperty(object watcher, object text)
        {
            ((ClassCodeWatcher)watcher).ValidateInterpreter((string)text);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void StartSupportedProperty(object value)
        {
            // Forwards value untyped to SetupTokenizer.
            SetupTokenizer(value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResolveSupportedProperty(object first, object second)
        {
            // Passes both values to SetTokenizer untyped and in order.
            SetTokenizer(first, second);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object NewSupportedProperty()
        {
            // Returns the Dialogs_Open resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Open;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ReadSupportedProperty(object path)
        {
            // File.Exists does not throw. It returns false for null, empty or malformed paths, for
            // a directory, and when the caller lacks permission, so false does not prove the file
            // is absent.
            return File.Exists((string)path);
        }
        /// <summary>
        /// The registry must be a RecentTreesRegistry; TellRemoving receives the file name as a
        /// string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MapSupportedProperty(object registry, object fileName)
        {
            ((RecentTreesRegistry)registry).TellRemoving((string)fileName);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ManageSupportedProperty(object path)
        {
            // Returns only the last path segment. For example, "C:\\Trees\\family.ged" gives
            // "family.ged", a path ending in a separator gives an empty string, and null gives
            // null.
            return Path.GetFileName((string)path);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RemoveSupportedProperty(object text)
        {
            // Uses invariant casing, so the result does not depend on the current culture; for
            // example, "family.ged" becomes "FAMILY.GED". A null text throws
            // NullReferenceException.
            return ((string)text).ToUpperInvariant();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool VerifySupportedProperty(object info)
        {
            // Reads IsComplete from an FTWTextFileInfo; the caller must pass that info type for
            // the cast to succeed.
            return ((Telvozo.MyFamilyTree.FTWTextFileInfo)info).IsComplete;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LoginSupportedProperty()
        {
            // Returns the Dialogs_GedcomIncompleteFile resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_GedcomIncompleteFile;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object WriteSupportedProperty()
        {
            // Returns the Dialogs_Import resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Import;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CheckSupportedProperty()
        {
            // Returns the Dialogs_GedcomFTWTextWarning resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_GedcomFTWTextWarning;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RateSupportedProperty(object info)
        {
            // Returns the Encoding detected on an FTWTextFileInfo untyped.
            // PrepareSupportedProperty casts its encoding argument to Encoding, so this value must
            // be one for that use.
            return ((Telvozo.MyFamilyTree.FTWTextFileInfo)info).Encoding;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InstantiateSupportedProperty(object first, object second, object third)
        {
            // Passes three values to StopStruct untyped and in order.
            StopStruct(first, second, third);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ForgotSupportedProperty()
        {
            // Returns the Dialogs_CannotAccessFile resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_CannotAccessFile;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CalculateSupportedProperty()
        {
            // Returns the Dialogs_GedcomNotAValidGedcomFile resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_GedcomNotAValidGedcomFile;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InvokeSupportedProperty(object info)
        {
            // Reads IsComplete from a GedcomFileInfo; the FTW text wrapper above reads the
            // property of the same name from its own type.
            return ((Telvozo.MyFamilyTree.GedcomFileInfo)info).IsComplete;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CountSupportedProperty(object info)
        {
            // Returns the GedcomFileInfo Source untyped.
            return ((Telvozo.MyFamilyTree.GedcomFileInfo)info).Source;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RegisterSupportedProperty()
        {
            // Returns the shared Settings.Default instance untyped, for use with
            // RevertSupportedProperty.
            return Telvozo.MyFamilyTree.Properties.Settings.Default;
        }
        /// <summary>
        /// Only assigns FixContinuationSpacing on the settings object; this wrapper makes no Save
        /// call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RevertSupportedProperty(object settings, bool value)
        {
            ((Telvozo.MyFamilyTree.Properties.Settings)settings).FixContinuationSpacing = value;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AssetSupportedService(object info)
        {
            // Returns the GedcomFileInfo Version untyped.
            return ((Telvozo.MyFamilyTree.GedcomFileInfo)info).Version;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static uint PrepareSupportedService(object text)
        {
            // The same text always hashes to the same uint. Different texts can still share a
            // hash, so equal hashes alone do not prove equal strings.
            return StringHasher.ComputeStringHash((string)text);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ChangeSupportedService()
        {
            // Returns the Dialogs_GedcomOlderFileWarning resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_GedcomOlderFileWarning;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DefineSupportedService(object info)
        {
            // Returns the GedcomFileInfo Encoding untyped, matching the FTW text info's Encoding
            // wrapper.
            return ((Telvozo.MyFamilyTree.GedcomFileInfo)info).Encoding;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DeleteSupportedService()
        {
            // Returns the Dialogs_GedcomVersionNotRecognised resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_GedcomVersionNotRecognised;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PatchSupportedService()
        {
            // Returns the Gedcom_Import resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_Import;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void StopSupportedService(object target, int index)
        {
            // Passes target untyped and index unchanged to InsertStruct.
            InsertStruct(target, index);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ConcatSupportedService(object value)
        {
            // Returns IndexerService.WriteItem's int for the untyped value.
            return IndexerService.WriteItem(value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PostSupportedService(object value)
        {
            // Returns the bool from the static MockServiceFactory.SearchValue.
            return MyFamilyTree.Factories.MockServiceFactory.SearchValue(value);
        }
        /// <summary>
        /// The password is cast to SecureString and handed to PopIssuer. This wrapper neither
        /// disposes nor clears it, so the caller keeps ownership. The data and fileName casts fail
        /// before the call on a wrong type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CompareSupportedService(object loader, object data, object fileName, object password)
        {
            ((Telvozo.MyFamilyTree.FileLoader)loader).PopIssuer((Telvozo.MyFamilyTree.DataCollection)data, (string)fileName, (SecureString)password);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CallSupportedService(object loader)
        {
            // Returns OrderGetter's bool from the FileLoader.
            return ((Telvozo.MyFamilyTree.FileLoader)loader).OrderGetter();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateSupportedService()
        {
            // Returns the Dialogs_NewVersionCompatibilityMessage resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_NewVersionCompatibilityMessage;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InterruptSupportedService()
        {
            // Returns the Dialogs_Compatibility resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Compatibility;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PublishSupportedService(object loader)
        {
            // Returns InitGetter's bool from the FileLoader.
            return ((Telvozo.MyFamilyTree.FileLoader)loader).InitGetter();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AddSupportedService()
        {
            // Returns the Dialogs_IncorrectPassword resource untyped.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_IncorrectPassword;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InsertSupportedService()
        {
            // Returns the Dialogs_Password resource untyped; as with every resource wrapper here,
            // cast it to string to use it as text.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_Password;
        }
    }
}

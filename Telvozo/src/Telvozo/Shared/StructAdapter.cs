/*
 * Builds the About-screen version strings and runs the update check whose results those strings
 * report. The static constructor creates the strict UTF-8 encoding and then calls CallIndexer,
 * which reads Settings.Default to decide whether to clear the update flags, skip the check, or
 * start an asynchronous download. When the download completes,
 * GlobalAnnotationMock.ResolveGenericSystem verifies a signature over the response. It then
 * compares the published versions for the process bitness with the installed application and
 * language pack, writing the results back to Settings.Default. Whenever the flags are written,
 * UpdateStatusChanged is raised through PushIndexer, and most members are one-line wrappers that
 * pass values as object and cast them back.
 */
#pragma warning disable

namespace Telvozo.Shared
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Runtime.CompilerServices;
    using Telvozo.Stubs;
    using Telvozo.Watchers;
    using MyFamilyTreeLocalization;
    using global::MyFamilyTree.Classes;
    using global::MyFamilyTree.Identifiers;
    using global::MyFamilyTree.Licensing;
    using global::MyFamilyTree.Workers;

    internal static partial class StructAdapter
    {
        /// <summary>
        /// Strict UTF-8 encoder with no byte order mark, set to throw on invalid input;
        /// ResolveGenericSystem uses it to turn the payload into the bytes passed to signature
        /// verification.
        /// </summary>
        private static readonly object _signatureEncoding;

        /// <summary>
        /// Raised by PushIndexer with a null sender and EventArgs.Empty after the update flags in
        /// Settings.Default are written; being static, subscribers stay attached for the life of
        /// the process.
        /// </summary>
        internal static event EventHandler UpdateStatusChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static StructAdapter()
        {
            // Runs the same ContextPublisherStub.VerifyFailureUtils call that GlobalAnnotationMock
            // makes before its own setup.
            ManageDistributedDatabase();
            // Must be assigned before RemoveDistributedDatabase starts the download, because the
            // completion callback reads this field.
            _signatureEncoding = new System.Text.UTF8Encoding(false, true);
            // Starts the update check, so the first touch of any member of this class can trigger
            // a download.
            RemoveDistributedDatabase();
        }

        /// <summary>
        /// On UWP returns FindIndexer's version text alone. Otherwise it fills the format string
        /// from id 29816 with that text and, only when ApplicationUpdateAvailable is set, the
        /// About_UpdateAvailable resource (else an empty string). It then trims the result so an
        /// empty third argument leaves no surrounding whitespace.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public static string InsertIndexer() => VerifyDistributedDatabase() ? (string) LoginDistributedDatabase() : (string) CalculateDistributedDatabase(ForgotDistributedDatabase(WriteDistributedDatabase(29816), LoginDistributedDatabase(), RateDistributedDatabase(CheckDistributedDatabase()) ? InstantiateDistributedDatabase() : string.Empty));

    
        /// <summary>
        /// Same pattern as InsertIndexer, but using LogoutIndexer's language-pack text and the
        /// LanguagePackUpdateAvailable flag.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public static string ListIndexer() => VerifyDistributedDatabase() ? (string) InvokeDistributedDatabase() : (string) CalculateDistributedDatabase(ForgotDistributedDatabase(WriteDistributedDatabase(29816), InvokeDistributedDatabase(), CountDistributedDatabase(CheckDistributedDatabase()) ? InstantiateDistributedDatabase() : string.Empty));
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        public static string FindIndexer() {
            // The running assembly's version, obtained through
            // Assembly.GetExecutingAssembly().GetName().Version.
            System.Version version = (System.Version) AssetDistributedProccesor(RevertDistributedDatabase(RegisterDistributedDatabase()));
	        // Formats in the current UI culture, passing the About_Version resource, the version
	        // and DestroyIndexer's bitness text as the three arguments.
	        return (string) DeleteDistributedProccesor(PrepareDistributedProccesor(), WriteDistributedDatabase(29834), new object[] {ChangeDistributedProccesor(), version, DefineDistributedProccesor()});
        }

        /// <summary>
        /// Formats LanguagePackIdentifier and DestroyIndexer's bitness text in the current UI
        /// culture with the same format id that the non-UWP branches of InsertIndexer and
        /// ListIndexer use.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public static string LogoutIndexer() => (string) DeleteDistributedProccesor(PrepareDistributedProccesor(), WriteDistributedDatabase(29816), new object[]{PatchDistributedProccesor(), DefineDistributedProccesor()});

        /// <summary>
        /// Picks the argument text from id 42362 for a 64-bit process and id 42354 otherwise, then
        /// formats it into template 185464.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public static string DestroyIndexer() => (string) DeleteDistributedProccesor(PrepareDistributedProccesor(), WriteDistributedDatabase(185464), new object[] {StopDistributedProccesor() ? WriteDistributedDatabase(42362) : WriteDistributedDatabase(42354)});

        public static bool LanguagePackInstalled
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get
            {
                // True only when the UI culture name differs from both configured names; the
                // comparison is ordinal and case-sensitive, so a name matching either one exactly
                // makes this false.
                return !PostDistributedProccesor(ConcatDistributedProccesor(PrepareDistributedProccesor()), WriteDistributedDatabase(148618)) &&
                       !PostDistributedProccesor(ConcatDistributedProccesor(PrepareDistributedProccesor()), WriteDistributedDatabase(148604));
            }
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public static void UpdateIndexer()
        {
            // Formats the running assembly's version into template 185476 with the invariant
            // culture, so digits and separators do not depend on the user's culture.
            string info = (string) DeleteDistributedProccesor(CompareDistributedProccesor(), WriteDistributedDatabase(185476), new object[]{AssetDistributedProccesor(RevertDistributedDatabase(RegisterDistributedDatabase()))});
            string infoSpeedTest = string.Empty;

            // The language pack part is added only when LanguagePackInstalled is true; otherwise
            // it stays empty.
            if (CallDistributedProccesor())
            {
                // Keeps only the first space-separated token of LanguagePackIdentifier, for
                // example "a b" gives "a"; ResolveGenericSystem parses that same token as a
                // Version.
                infoSpeedTest = (string) DeleteDistributedProccesor(CompareDistributedProccesor(), WriteDistributedDatabase(185490), new object[]{((string[]) CreateDistributedProccesor(PatchDistributedProccesor(), new char[1]{' '})).First()});
            }

            // Builds the final text from template 185506, with the 64-bit text or an empty string
            // first, and hands it to WebLinkHelper.NavigateToWebsite.
            InterruptDistributedProccesor (DeleteDistributedProccesor(CompareDistributedProccesor(), WriteDistributedDatabase(185506), new object[]{StopDistributedProccesor() ? WriteDistributedDatabase(42362) : string.Empty, info, infoSpeedTest}));
        }

        /// <summary>
        /// Decides in order: clear the flags when checks are off, skip if the last check was
        /// recent, skip if offline, else start the asynchronous download.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static void CallIndexer()
        {
            // On UWP, or when Permissions_EnableAutoUpdateCheck is false, both flags are cleared
            // and listeners are notified, and no request is made.
            if (VerifyDistributedDatabase() || !CalcDistributedProccesor(CheckDistributedDatabase()))
            {
                PublishDistributedProccesor (CheckDistributedDatabase(), false);
                AddDistributedProccesor (CheckDistributedDatabase(), false);
                InsertDistributedProccesor();
                return;
            }

            // The two-day throttle applies only when neither flag is set, so a pending update is
            // checked again on every start.
            if (!RateDistributedDatabase (CheckDistributedDatabase()) && !CountDistributedDatabase(CheckDistributedDatabase()))
            {
                long ticks = OrderDistributedProccesor().Ticks;
                DateTime date = CancelDistributedProccesor (CheckDistributedDatabase());
                // Integer division truncates whole days. For example, 71 hours is 2.96 days, which
                // becomes 2 and skips the check; 72 hours becomes 3 and proceeds. A
                // LastCheckedForUpdate in the future gives a negative value and also skips.
                if (((ticks - date.Ticks) / TimeSpan.TicksPerDay) <= 2)
                {
                    return;
                }
            }

            // When WebLinkHelper reports no connection, nothing is changed and no event is raised.
            if (!CloneDistributedProccesor())
            {
                return;
            }

            // Built before the try block, so a value that is not a valid absolute URI throws from
            // here instead of being caught below.
            Uri uri = new Uri((string) WriteDistributedDatabase(185642));
            // The wrapper casts show this watcher is a WebClient; RestartDistributedProccesor then
            // sets its text decoding to UTF-8.
            ParamsCodeWatcher watcher = new ParamsCodeWatcher();
            RestartDistributedProccesor (watcher, EnableDistributedProccesor());

            // The handler is created once from the GlobalAnnotationMock singleton and cached, so
            // every download reuses the same delegate instance.
            AwakeDistributedProccesor (watcher, StructAdapter.GlobalAnnotationMock.m_CompletedHandler ?? (StructAdapter.GlobalAnnotationMock.m_CompletedHandler = new DownloadStringCompletedEventHandler (StructAdapter.GlobalAnnotationMock.m_Instance.ResolveGenericSystem)));

            try
            {
                // DownloadStringAsync returns at once, and the result arrives in
                // ResolveGenericSystem, which disposes the watcher after a completed download. If
                // the call throws synchronously, the watcher is disposed here and the settings
                // stay unchanged.
                MoveDistributedProccesor (watcher, uri);
            }
            catch
            {
                if (watcher != null)
                {
                    ListDistributedProccesor (watcher);
                }
            }
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static void PushIndexer()
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a NullReferenceException.
            EventHandler handler = UpdateStatusChanged;
            if (handler == null)
            {
                return;
            }

            // Invokes every subscriber synchronously on the calling thread.
            ExcludeDistributedProccesor (handler, null, EventArgs.Empty);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static void ManageDistributedDatabase() => ContextPublisherStub.VerifyFailureUtils();
    
        /// <summary>
        /// Forwards to CallIndexer; the static constructor calls this after the encoding is ready.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static void RemoveDistributedDatabase() => CallIndexer();
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static bool VerifyDistributedDatabase() => ListenerBridgeID.IsRunningAsUwp;
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object LoginDistributedDatabase() => FindIndexer();
    
        /// <summary>
        /// Returns the object that CustomerCustomer.DeleteGenericInitializer gives for the id;
        /// callers cast it to string and use it as a format string, URI or argument text.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object WriteDistributedDatabase(int id) => CustomerCustomer.DeleteGenericInitializer(id);
    
        /// <summary>
        /// The shared settings instance; each settings wrapper below takes it as object and casts
        /// it back to Settings.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object CheckDistributedDatabase() => Telvozo.MyFamilyTree.Properties.Settings.Default;
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static bool RateDistributedDatabase (object @a) => ((Telvozo.MyFamilyTree.Properties.Settings) @a).ApplicationUpdateAvailable;
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object InstantiateDistributedDatabase() => MyFamilyTreeLocalization.Properties.Resources.About_UpdateAvailable;

        /// <summary>
        /// Formats without an explicit provider, so it uses the current culture, unlike
        /// DeleteDistributedProccesor.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object ForgotDistributedDatabase(object @a, object @b, object @c) => string.Format ((string) @a, @b, @c);
    
        /// <summary>
        /// Trims leading and trailing whitespace from the formatted text; a null argument throws.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object CalculateDistributedDatabase(object @a) => ((string) @a).Trim ();

        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object InvokeDistributedDatabase() => LogoutIndexer();
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static bool CountDistributedDatabase(object @a) => ((Telvozo.MyFamilyTree.Properties.Settings) @a).LanguagePackUpdateAvailable;
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object RegisterDistributedDatabase() => System.Reflection.Assembly.GetExecutingAssembly();
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object RevertDistributedDatabase(object @a) => ((System.Reflection.Assembly) @a).GetName();
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object AssetDistributedProccesor(object @a) => ((System.Reflection.AssemblyName) @a).Version;
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object PrepareDistributedProccesor() => LocalizationManager.CurrentUICulture;
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object ChangeDistributedProccesor() => MyFamilyTreeLocalization.Properties.Resources.About_Version;
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object DefineDistributedProccesor() => DestroyIndexer();
    
        /// <summary>
        /// The caller chooses the provider: the UI culture for display text, or the invariant
        /// culture for UpdateIndexer.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object DeleteDistributedProccesor(object @a, object @b, object @c) => string.Format ((IFormatProvider) @a, (string) @b, (object[]) @c);
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object PatchDistributedProccesor() => MyFamilyTreeLocalization.Properties.Resources.LanguagePackIdentifier;
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static bool StopDistributedProccesor() => Environment.Is64BitProcess;
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object ConcatDistributedProccesor(object @a) => ((System.Globalization.CultureInfo) @a).Name;
    
        /// <summary>
        /// String equality here is ordinal and case-sensitive, and two nulls compare equal.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static bool PostDistributedProccesor(object @a, object @b) => (string) @a == (string) @b;
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object CompareDistributedProccesor() => CultureInfo.InvariantCulture;
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static bool CallDistributedProccesor() => LanguagePackInstalled;
    
        /// <summary>
        /// Split keeps empty entries, so input starting with a space yields an empty first token.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object CreateDistributedProccesor(object @a, object @b) => ((string) @a).Split ((char[]) @b);
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static void InterruptDistributedProccesor(object @a) => WebLinkHelper.NavigateToWebsite (@a);
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static void PublishDistributedProccesor(object @a, bool value) => ((Telvozo.MyFamilyTree.Properties.Settings) @a).ApplicationUpdateAvailable = value;
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static void AddDistributedProccesor(object @a, bool value) => ((Telvozo.MyFamilyTree.Properties.Settings) @a).LanguagePackUpdateAvailable = value;
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static void InsertDistributedProccesor() => PushIndexer();
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static bool CalcDistributedProccesor(object @a) => ((Telvozo.MyFamilyTree.Properties.Settings) @a).Permissions_EnableAutoUpdateCheck;
    
        /// <summary>
        /// Local time, the same clock ManageFailureRule uses when storing LastCheckedForUpdate, so
        /// the day difference in CallIndexer compares like with like.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static DateTime OrderDistributedProccesor() => DateTime.Now;
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static DateTime CancelDistributedProccesor(object @a) => ((Telvozo.MyFamilyTree.Properties.Settings) @a).LastCheckedForUpdate;
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static bool CloneDistributedProccesor() => WebLinkHelper.IsInternetConnected();
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object EnableDistributedProccesor() => System.Text.Encoding.UTF8;
    
        /// <summary>
        /// Sets the encoding WebClient uses to decode the downloaded string.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static void RestartDistributedProccesor(object @a, object @b) => ((System.Net.WebClient) @a).Encoding = ((System.Text.Encoding) @b);
    
        /// <summary>
        /// Subscribes the completion handler; WebClient raises it once the asynchronous download
        /// ends, including on error or cancellation.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static void AwakeDistributedProccesor(object @a, object @b) => ((System.Net.WebClient) @a).DownloadStringCompleted += (DownloadStringCompletedEventHandler) @b;
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static void MoveDistributedProccesor(object @a, object @b) => ((System.Net.WebClient) @a).DownloadStringAsync ((Uri) @b);

        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static void ListDistributedProccesor(object @a) => ((System.ComponentModel.Component) @a).Dispose ();
    
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object DestroyDistributedProccesor(object @a, object @b) => Delegate.Combine ((Delegate) @a, (Delegate) @b);
    
        /// <summary>
        /// Delegate.Remove returns null when no invocation targets remain.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object PopDistributedProccesor(object @a, object @b) => Delegate.Remove ((Delegate) @a, (Delegate) @b);

        /// <summary>
        /// Calls the handler directly; a throwing subscriber propagates to the caller and stops
        /// later subscribers from running.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static void ExcludeDistributedProccesor(object @a, object @b, object @c) => ((EventHandler) @a) (@b, (EventArgs) @c);

        [Serializable]
        private sealed partial class GlobalAnnotationMock
        {
            /// <summary>
            /// Singleton built by the static constructor; its ResolveGenericSystem method is the
            /// target of the cached completion handler.
            /// </summary>
            public static readonly StructAdapter.GlobalAnnotationMock m_Instance;

            /// <summary>
            /// Set lazily by CallIndexer on first use and reused afterwards.
            /// </summary>
            public static DownloadStringCompletedEventHandler m_CompletedHandler;

            [MethodImpl (MethodImplOptions.NoInlining)]
            static GlobalAnnotationMock()
            {
                // Runs before the instance is created, and the instance constructor runs the same
                // call again, so it executes twice during type setup.
                TestFailureRule();
                m_Instance = new StructAdapter.GlobalAnnotationMock();
            }

            [MethodImpl (MethodImplOptions.NoInlining)]
            public GlobalAnnotationMock()
            {
                TestFailureRule();
                DisableFailureRule(this);
            }

            internal static void DisableFailureRule(object instance)
            {
            }
        
            /// <summary>
            /// Completion handler for the download: verifies the response, then sets or clears both
            /// flags and raises UpdateStatusChanged.
            /// </summary>
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal void ResolveGenericSystem(object instance, DownloadStringCompletedEventArgs result)
            {
                // Checked before reading Result because DownloadStringCompletedEventArgs.Result
                // throws when the operation was cancelled or failed; in those cases settings stay
                // untouched and no event is raised.
                if (CollectFailureRule(result) || FlushFailureRule(result) != null)
                {
                    return;
                }

                string response = (string) SortFailureRule(result);

                // The sender is the watcher that did the download; it is disposed once the text
                // has been read.
                ParamsCodeWatcher watcher = instance as ParamsCodeWatcher;
                if (watcher != null)
                {
                    VisitFailureRule(watcher);
                }

                // The split is on '\n' only, so a response ending with a newline gives an extra
                // empty element. For example, five lines plus a trailing '\n' yields six elements
                // and takes the failure path.
                string[] lines = response != null ? (string[]) GetFailureRule(response, new char[]{'\n'}) : null;

                if (lines != null && lines.Length == 5)
                {
                    // The first line is the signature, and the payload is everything after it,
                    // including the '\n' that follows. For example, "S\n1.0\n…" gives the payload
                    // "\n1.0\n…".
                    string signature = lines[0];
                    string payload = (string) SetupFailureRule(response, SearchFailureRule(signature));

                    // The payload bytes, the signature and two objects looked up by id go to
                    // TokenItem.VerifyAttr; when it returns false, control falls through to
                    // clearing both flags.
                    if (RunFailureRule(ComputeFailureRule(StructAdapter._signatureEncoding, payload), signature, PushFailureRule(217596), PushFailureRule(165718)))
                    {
                        // Line order is: app for 64-bit, app for 32-bit, language pack for 64-bit,
                        // language pack for 32-bit. A malformed line throws here, before any
                        // setting is written.
                        Version appVersion64 = new Version (lines[1]);
                        Version appVersion32 = new Version (lines[2]);
                        Version languagePackVersion64 = new Version (lines[3]);
                        Version languagePackVersion32 = new Version (lines[4]);
                        // The installed language pack version is the first space-separated token
                        // of LanguagePackIdentifier, the same token UpdateIndexer uses.
                        Version installedLanguagePack = new Version (((string[]) PrintFailureRule(FillFailureRule(), new char[]{' '})).First());
                        Version installedApp = (Version) SetFailureRule(LogoutFailureRule(SelectFailureRule()));

                        ReadFailureRule (StartFailureRule(), ResolveFailureRule() ? NewFailureRule(appVersion64, installedApp) : NewFailureRule(appVersion32, installedApp));
                        MapFailureRule (StartFailureRule(), ResolveFailureRule() ? NewFailureRule(languagePackVersion64, installedLanguagePack) : NewFailureRule(languagePackVersion32, installedLanguagePack));
                        // LastCheckedForUpdate is written only after successful verification, and
                        // this is the timestamp CallIndexer's two-day throttle reads.
                        RemoveFailureRule (StartFailureRule(), ManageFailureRule());
                        VerifyFailureRule();
                        return;
                    }
                }

                // A null response, the wrong line count or a failed signature clears both flags
                // but leaves LastCheckedForUpdate as it was, so the throttle still counts from the
                // last verified check.
                ReadFailureRule (StartFailureRule(), false);
                MapFailureRule (StartFailureRule(), false);
                VerifyFailureRule();
            }
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static void TestFailureRule() => ContextPublisherStub.VerifyFailureUtils ();
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static bool CollectFailureRule (object @a) => ((System.ComponentModel.AsyncCompletedEventArgs) @a).Cancelled;
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static object FlushFailureRule (object @a) => ((System.ComponentModel.AsyncCompletedEventArgs) @a).Error;
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static object SortFailureRule (object @a) => ((DownloadStringCompletedEventArgs) @a).Result;
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static void VisitFailureRule (object @a) => ((System.ComponentModel.Component) @a).Dispose ();
        
            /// <summary>
            /// Split keeps empty entries, which is what makes a trailing newline change the line
            /// count.
            /// </summary>
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static object GetFailureRule (object @a, object @b) => ((string) @a).Split ((char[]) @b);
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static int SearchFailureRule (object @a) => ((string) @a).Length;
        
            /// <summary>
            /// Substring at the signature's length; a signature longer than the response cannot
            /// occur, because it is a part of that response.
            /// </summary>
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static object SetupFailureRule (object @a, int @b) => ((string) @a).Substring (@b);
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static object ComputeFailureRule (object @a, object @b) => ((System.Text.Encoding) @a).GetBytes ((string) @b);
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static object PushFailureRule (int id) => CustomerCustomer.DeleteGenericInitializer (id);
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static bool RunFailureRule (object @a, object @b, object @c, object @d) => TokenItem.VerifyAttr (@a, @b, @c, @d);
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static object FillFailureRule() => MyFamilyTreeLocalization.Properties.Resources.LanguagePackIdentifier;
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static object PrintFailureRule(object @a, object @b) => ((string) @a).Split ((char[]) @b);
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static object SelectFailureRule() => System.Reflection.Assembly.GetExecutingAssembly();
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static object LogoutFailureRule(object @a) => ((System.Reflection.Assembly) @a).GetName();
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static object SetFailureRule(object @a) => ((System.Reflection.AssemblyName) @a).Version;
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static object StartFailureRule() => Telvozo.MyFamilyTree.Properties.Settings.Default;
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static bool ResolveFailureRule() => Environment.Is64BitProcess;
        
            /// <summary>
            /// Strictly greater: equal versions return false.
            /// </summary>
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static bool NewFailureRule (object @a, object @b) => (Version) @a > (Version) @b;
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static void ReadFailureRule (object @a, bool value) => ((Telvozo.MyFamilyTree.Properties.Settings) @a).ApplicationUpdateAvailable = value;
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static void MapFailureRule (object @a, bool value) => ((Telvozo.MyFamilyTree.Properties.Settings) @a).LanguagePackUpdateAvailable = value;
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static DateTime ManageFailureRule() => DateTime.Now;
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static void RemoveFailureRule (object @a, DateTime value) => ((Telvozo.MyFamilyTree.Properties.Settings) @a).LastCheckedForUpdate = value;
        
            [MethodImpl (MethodImplOptions.NoInlining)]
            internal static void VerifyFailureRule() => StructAdapter.PushIndexer();
        }
    }
}

using Telvozo.Dispatcher;
using Telvozo.Mocks;
using Telvozo.Records;
using Telvozo.Services;
using MyFamilyTree.Serialization;
using MyFamilyTree.Workers;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Threading;

namespace MyFamilyTree.Properties
{
    /// <summary>
    /// Manages the lock on the data file and the current data connection.
    /// </summary>
    internal static partial class SingleProcessLock
    {
        /// <summary>
        /// The stream that keeps the data file locked.
        /// </summary>
        private static Object? m_AlgoConnection;

        /// <summary>
        /// The current data connection.
        /// </summary>
        private static SingleProcessGuard<String>? _DispatcherConnection;

        /// <summary>
        /// Locks the specified file for exclusive reading, retrying for up to three seconds.
        /// </summary>
        /// <param name="param">The file path.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnterSingleProcessLocking(Object param)
        {
            // Releases any previous lock before attempting the new one, so at most one data file
            // is held at a time.
            if (m_AlgoConnection is not null)
            {
                VerifyDistributedTest(m_AlgoConnection);
            }

            m_AlgoConnection = null;

            // A missing file leaves nothing locked and returns without retrying.
            if (!LoginDistributedTest(param))
            {
                return;
            }

            WriteDistributedTest(param);
            CheckDistributedTest(param);
            // Start of the three-second retry window.
            DateTime createdDateTime = RateDistributedTest();

            // Retries in a tight loop with no pause between attempts, because another process may
            // still hold the file briefly.
            while (true)
            {
                try
                {
                    // FileShare.None denies every other open of the file, including readers, for
                    // as long as this stream stays alive.
                    m_AlgoConnection = new FileStream((String)param, FileMode.Open, FileAccess.Read, FileShare.None);
                    return;
                }
                catch
                {
                    DateTime now = RateDistributedTest();
                    TimeSpan diff = now.Subtract(createdDateTime);

                    // After three seconds the method gives up silently, leaving m_AlgoConnection
                    // null, so callers cannot tell a failed lock from a missing file.
                    if (diff.TotalSeconds > 3)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the <see cref="FileStream"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LeaveSingleProcessLocking()
        {
            if (m_AlgoConnection is not null)
            {
                VerifyDistributedTest(m_AlgoConnection);
            }

            m_AlgoConnection = null;
        }

        /// <summary>
        /// Opens a data connection with the specified credentials and makes it the current one when they are valid.
        /// </summary>
        /// <param name="setup">The account credentials.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean SingleInstanceLock(Object setup)
        {
            // The handler is attached before verification so that the new connection already
            // notifies the main window once it becomes current.
            SingleProcessGuard<String> entities = new();
            entities.AddMessageHandler(new EventHandler<PipeMessageEventArgs<String>>(FlushPrinter));

            // The hashed password and the raw string are both passed to RunOrForward; on
            // failure the new connection is disposed and the current connection is kept unchanged.
            if (!entities.RunOrForward((String)InstantiateDistributedTest(setup), (String)setup))
            {
                ForgotDistributedTest(entities);
                return false;
            }

            // The old connection is unhooked and disposed only after the new one has verified, so
            // a failed login never leaves the program without a connection.
            if (_DispatcherConnection is not null)
            {
                _DispatcherConnection.RemoveMessageHandler(new EventHandler<PipeMessageEventArgs<String>>(FlushPrinter));
                ForgotDistributedTest(_DispatcherConnection);
                _DispatcherConnection = null;
            }

            _DispatcherConnection = entities;
            return true;
        }

        /// <summary>
        /// Checks whether the account credentials passed as parameter don't match the data collection.
        /// </summary>
        /// <param name="setup">The account credentials.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean IsOpenInOtherInstance(Object setup)
        {
            using SingleProcessGuard<String> entities = new();
            // The temporary connection exists only for the check and is disposed on return; the
            // current connection is untouched. The result is true when the credentials do not
            // match.
            return !entities.RunOrForward((String)InstantiateDistributedTest(setup), (String)setup);
        }

        /// <summary>
        /// Converts the account password to its <see cref="HashAlgorithm"/> equivalent string.
        /// </summary>
        /// <param name="task">The account password.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static String HashLockName(Object task)
        {
            using (HashAlgorithm hashAlgorithm = Telvozo.Mocks.AdvisorAnnotationMock.ruleItem())
            {
                // A null password is hashed as the empty string. The text is encoded as UTF-8
                // before hashing, so the same password always yields the same digest.
                Byte[] encoded = (Byte[])RegisterDistributedTest(hashAlgorithm, CountDistributedTest(InvokeDistributedTest(), task ?? String.Empty));
                StringBuilder stringBuilder = new();

                foreach (Byte item in encoded)
                {
                    // Each digest byte is appended using the format string returned for this
                    // index, producing one string from the whole hash.
                    _ = AssetDistributedParam(stringBuilder, item.ToString((String)RevertDistributedTest(0x9902)));
                }

                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Notifies the main window on the dispatcher thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void FlushPrinter(Object? init, PipeMessageEventArgs<String>? cont)
        {
            // Change events may arrive on a worker thread, so the refresh is marshalled to the UI
            // thread and runs synchronously there. The delegate is created once and cached.
            // Nothing happens when no application is running.
            _ = Application.Current?.Dispatcher.Invoke(DicPrototypeFilter.m_PredicateEvent ??= new Action(DicPrototypeFilter.prototypeEvent.OrderResolver), new Object[0]);
        }

        /// <summary>
        /// Closes the current data connection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReleaseSingleInstance()
        {
            if (_DispatcherConnection is null)
            {
                return;
            }

            // The handler is detached before disposal so that a closing connection raises no
            // further refreshes.
            _DispatcherConnection.RemoveMessageHandler(new EventHandler<PipeMessageEventArgs<String>>(FlushPrinter));
            ForgotDistributedTest(_DispatcherConnection);
            _DispatcherConnection = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifyDistributedTest(Object a) => ((Stream)a).Dispose();

        /// <summary>
        /// Determines whether a file exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean LoginDistributedTest(Object a) => File.Exists((String)a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteDistributedTest(Object a) => FileSystemHelper.ForceSetNormal(a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CheckDistributedTest(Object a) => FileSystemHelper.NormalizeCreationDateTime(a);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime RateDistributedTest() => DateTime.Now;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean ManageDistributedTest() => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean RemoveDistributedTest() => false;

        /// <summary>
        /// Hashes the specified password.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object InstantiateDistributedTest(Object a) => HashLockName(a);

        /// <summary>
        /// Disposes the data connection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForgotDistributedTest(Object a) => ((SingleProcessGuard<String>)a).Dispose();

        /// <summary>
        /// Disposes the specified instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateDistributedTest(Object a) => ((IDisposable)a).Dispose();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object InvokeDistributedTest() => Encoding.UTF8;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object CountDistributedTest(Object a, Object b) => ((Encoding)a).GetBytes((String)b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object
        RegisterDistributedTest(Object a, Object b) => ((HashAlgorithm)a).ComputeHash((Byte[])b);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object
        RevertDistributedTest(Int32 index) => CustomerCustomer.DeleteGenericInitializer(index);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object
        AssetDistributedParam(Object a, Object b) => ((StringBuilder)a).Append((String)b);

        /// <summary>
        /// Holds the callback that notifies the main window.
        /// </summary>
        [Serializable]
        private sealed partial class DicPrototypeFilter
        {
            // Methods
            /// <summary>
            /// Initializes a new instance of the <see cref="DicPrototypeFilter"/> class.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public DicPrototypeFilter() : base()
            {
                DeleteFailurePrinter();
                PatchFailurePrinter(this);
            }

            internal static void PatchFailurePrinter(object instance)
            {
            }

            /// <summary>
            /// Passes the main window of the current application on.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OrderResolver()
            {
                // Application.Current is null during shutdown or outside WPF, and in that case the
                // refresh is skipped.
                if (StopFailurePrinter() is Application application)
                {
                    PostFailurePrinter(ConcatFailurePrinter(application));
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void DeleteFailurePrinter()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean ChangeFailurePrinter() => true;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Boolean DefineFailurePrinter() => false;

            /// <summary>
            /// Gets the current application.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object StopFailurePrinter() => Application.Current;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Object
            ConcatFailurePrinter(Object a) => ((Application)a).MainWindow;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void PostFailurePrinter(Object a) => global::App.WindowHelpers.WindowExtensions.RestoreIfMinimized(a);

            #region Statics

            /// <summary>
            /// Represents the cached callback.
            /// </summary>
            public static Action? m_PredicateEvent;

            #endregion

            // Fields
            /// <summary>
            /// Represents the <see cref="m_PredicateEvent"/> target.
            /// </summary>
            public static readonly DicPrototypeFilter prototypeEvent;

            // Methods
            /// <summary>
            /// Initializes all the <see cref="DicPrototypeFilter"/> instances.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            static DicPrototypeFilter()
            {
                DeleteFailurePrinter();
                prototypeEvent = new DicPrototypeFilter();
            }
        }
    }
}

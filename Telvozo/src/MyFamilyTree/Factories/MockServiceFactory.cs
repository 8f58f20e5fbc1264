/*
 * Loads a helper assembly from the application directory on demand, caches two of its methods in
 * static fields, and uses them to check a file path. ExcludeValue does the loading, and only when
 * the gate check passes, the folder is known, and the joined path passes the certificate check and
 * exists. SearchValue runs the second cached method and shows a warning when it returns false.
 * SortValue runs the first method, then the second, and deletes the file when either fails. Both
 * entry points resolve the cache through CustomizeValue, and both return early when the gate check
 * is off.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Factories
{
    internal partial class MockServiceFactory
    {
        /// <summary>
        /// Runs the shared stub check first, then passes the instance to
        /// ExcludeDistributedRegistry, whose body is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MockServiceFactory()
        {
            PopDistributedRegistry();
            ExcludeDistributedRegistry(this);
        }

        internal static void ExcludeDistributedRegistry(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StopDistributedRegistry()
        {
            // Gate for all loading and checking: when false, ExcludeValue and SortValue do nothing
            // and SearchValue reports success.
            return MyFamilyTree.Identifiers.ListenerBridgeID.QueryPrinter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatDistributedRegistry()
        {
            return Telvozo.MyFamilyTree.FoldersManager.ApplicationDirectory;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PostDistributedRegistry(int info_Y)
        {
            // Maps an integer to a value that callers cast to string and use as a file name, a
            // type name or a method name.
            return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CompareDistributedRegistry(object a, object b)
        {
            // Callers pass strings; a non-string argument makes the cast throw
            // InvalidCastException.
            return Path.Combine((string)a, (string)b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallDistributedRegistry(object a)
        {
            // The joined path must pass this check before ExcludeValue tests for the file and
            // loads it.
            return Telvozo.MyFamilyTree.CertificateValidator.CertificateMatches((string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CreateDistributedRegistry(object a)
        {
            return File.Exists((string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InterruptDistributedRegistry(object a)
        {
            return Assembly.LoadFrom((string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type PublishDistributedRegistry(object a, object b)
        {
            return ((Assembly)a).GetType((string)b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle AddDistributedRegistry(int token)
        {
            return Telvozo.Maps.DispatcherStubMap.LoginFailureUtils(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type InsertDistributedRegistry(RuntimeTypeHandle a)
        {
            return Type.GetTypeFromHandle(a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DeleteDistributedRegistry()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PatchDistributedRegistry()
        {
            return false;
        }

        /// <summary>
        /// Cached method taking one string, run first by SortValue; it is null until ExcludeValue
        /// resolves it, and stays null if GetMethod finds no match.
        /// </summary>
        static object m_ParameterTokenizer;
        /// <summary>
        /// Cached method also taking one string, run by SearchValue alone and by SortValue only
        /// after the first method returns true.
        /// </summary>
        static object strategyTokenizer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ExcludeValue()
        {
            // An early return leaves both fields unchanged, so a later CustomizeValue call retries
            // the whole resolution.
            if (!StopDistributedRegistry()) { return; }
            string folder = (string)ConcatDistributedRegistry();
            if (folder == null) { return; }
            // The file name is joined to the application folder, so the assembly is only looked
            // for there.
            string path = (string)CompareDistributedRegistry(folder, PostDistributedRegistry(22850));
            if (!CallDistributedRegistry(path)) { return; }
            if (!CreateDistributedRegistry(path)) { return; }
            // Methods are then looked up by name with an exact single-string signature, so
            // overloads with other parameters are not matched.
            Type t = PublishDistributedRegistry(InterruptDistributedRegistry(path), PostDistributedRegistry(22972));
            m_ParameterTokenizer = t.GetMethod((string)PostDistributedRegistry(146994), new Type[] { typeof(string) });
            strategyTokenizer = t.GetMethod((string)PostDistributedRegistry(147028), new Type[] { typeof(string) });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SearchValue(object setup)
        {
            if (!StopDistributedRegistry()) { return true; }
            // A blank path or a missing file fails before any loaded method runs.
            if (!CalcDistributedRegistry(setup)) { return false; }
            if (!OrderDistributedRegistry()) { return false; }
            object[] args = new object[] { setup };
            // Static call with a null target and the path as the sole argument; the boxed return
            // is unboxed to bool, so the method must return bool.
            bool result = (bool)CancelDistributedRegistry(strategyTokenizer, null, args);
            // Message and caption come from localized resources; the false result is still
            // returned to the caller.
            if (result == false) { RestartDistributedRegistry(CloneDistributedRegistry(), EnableDistributedRegistry(), MessageBoxButton.OK, MessageBoxImage.Exclamation); }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static internal void SortValue(object asset)
        {
            if (!StopDistributedRegistry()) { return; }
            if (!CalcDistributedRegistry(asset)) { return; }
            if (!OrderDistributedRegistry()) { return; }
            object[] args = new object[] { asset };
            bool result = (bool)CancelDistributedRegistry(m_ParameterTokenizer, null, args);
            if (result == true)
            {
                // Reached only when the first method returned true; a false from the first skips
                // this call and keeps result false.
                result = (bool)CancelDistributedRegistry(strategyTokenizer, null, args);
            }
            // Any false result deletes the file at the given path.
            if (result == false) { AwakeDistributedRegistry(asset); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool ManageValue(object spec)
        {
            // Example: null, "" or "   " gives false at the first test; a non-blank path to a file
            // that does not exist gives false at the second.
            if (MoveDistributedRegistry(spec) || !CreateDistributedRegistry(spec)) { return false; }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool CustomizeValue()
        {
            // Resolves when either field is null; ExcludeValue assigns both together, so a
            // half-filled cache is rebuilt in full.
            if (ListDistributedRegistry(m_ParameterTokenizer, null) || ListDistributedRegistry(strategyTokenizer, null)) { DestroyDistributedRegistry(); }
            // A field still null after resolution means loading stopped early or the method was
            // not found.
            if (ListDistributedRegistry(m_ParameterTokenizer, null)) { return false; }
            if (ListDistributedRegistry(strategyTokenizer, null)) { return false; }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CalcDistributedRegistry(object spec)
        {
            return ManageValue(spec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool OrderDistributedRegistry()
        {
            return CustomizeValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CancelDistributedRegistry(object method, object target, object args)
        {
            // An exception thrown inside the invoked method arrives wrapped in
            // TargetInvocationException.
            return ((MethodBase)method).Invoke(target, (object[])args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneDistributedRegistry()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_OneDriveFileUnavailable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EnableDistributedRegistry()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_ProblemOpeningFile;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MessageBoxResult RestartDistributedRegistry(object message, object caption, MessageBoxButton buttons, MessageBoxImage icon)
        {
            return MessageBox.WPFMessageBox.Show((string)message, (string)caption, buttons, icon);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AwakeDistributedRegistry(object asset)
        {
            Telvozo.Services.FileSystemHelper.DeleteFile(asset);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveDistributedRegistry(object text)
        {
            // True for null, empty or whitespace-only text.
            return string.IsNullOrWhiteSpace((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ListDistributedRegistry(object left, object right)
        {
            // Compares the two as MethodInfo references; with right null it tests whether a cache
            // field is empty.
            return (MethodInfo)left == (MethodInfo)right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroyDistributedRegistry()
        {
            ExcludeValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopDistributedRegistry()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}

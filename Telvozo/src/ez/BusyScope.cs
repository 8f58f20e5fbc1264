using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace ez
{
    /// <summary>
    /// Marks a stretch of work as busy for as long as the scope is open: the first open scope
    /// shows the wait cursor and the last one to close restores it. Also creates and probes the
    /// named handles by which running copies of the program mark their own folders as in use.
    /// </summary>
    internal sealed class BusyScope : IDisposable
    {
        internal enum BusyScopeMode
        {
            Indeterminate,
            Instance
        }

        private static int openScopes;

        private bool disposed;

        internal string Message { get; }

        internal BusyScopeMode Mode { get; }

        internal int Maximum { get; }

        internal BusyScope(string message, BusyScopeMode mode, int maximum)
        {
            Message = message;
            Mode = mode;
            Maximum = maximum;
            OnUiThread(() =>
            {
                if (openScopes++ == 0)
                    Mouse.OverrideCursor = Cursors.Wait;
            });
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            OnUiThread(() =>
            {
                if (--openScopes == 0)
                    Mouse.OverrideCursor = null;
            });
        }

        private static void OnUiThread(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null)
                return;
            if (dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action);
        }

        /// <summary>
        /// Creates (or opens) the named handle that marks this copy as running under the name.
        /// </summary>
        internal static WaitHandle CreateInstanceHandle(string name, out bool createdNew)
        {
            return new Mutex(false, name, out createdNew);
        }

        /// <summary>
        /// True while some running copy holds the named handle.
        /// </summary>
        internal static bool IsInstanceHandleHeld(string name)
        {
            Mutex existing;
            if (!Mutex.TryOpenExisting(name, out existing))
                return false;
            existing.Dispose();
            return true;
        }
    }
}

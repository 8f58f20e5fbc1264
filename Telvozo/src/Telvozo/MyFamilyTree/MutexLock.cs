/*
 * Wraps a named system mutex, named from a fixed prefix plus IPCConstants.pipeUid plus the
 * caller's name, so separate processes share it. The constructor blocks until it gets ownership or
 * the timeout passes. Dispose releases the mutex only if it was acquired, then closes it.
 * MutexExists checks whether the name already existed.
 */
using System;
using System.Threading;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// This class implements a Lock with a blockade mutex.
    /// </summary>
    internal class MutexLock : IDisposable
    {
        private readonly bool _hasHandle;
        private Mutex _mutex;

        public MutexLock(string name, int timeout = -1)
        {
            bool createdNew;
            _mutex = new Mutex(false, GetMutexName(name), out createdNew);

            try
            {
                // Any negative timeout means wait forever. A false result leaves _hasHandle false,
                // so Dispose skips ReleaseMutex on a mutex this thread does not own.
                _hasHandle = _mutex.WaitOne(timeout < 0 ? -1 : timeout, false);
            }
            catch (AbandonedMutexException) { _hasHandle = true; }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            if (_hasHandle)
            {
                Mutex mutex = _mutex;
                if (mutex != null)
                {
                    mutex.ReleaseMutex();
                }
            }

            if (_mutex != null)
            {
                _mutex.Close();

                // With the field nulled, a second Dispose skips both ReleaseMutex and Close.
                _mutex = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        public static Mutex CreateMutex(string name, out bool createdNew)
        {
            return new Mutex(false, GetMutexName(name), out createdNew);
        }

        public static bool MutexExists(string name)
        {
            bool createdNew;
            Mutex mutex = new Mutex(false, GetMutexName(name), out createdNew);

            bool acquired;
            try
            {
                acquired = mutex.WaitOne(0, false);
            }
            catch (AbandonedMutexException)
            {
                // WaitOne grants ownership even when it throws AbandonedMutexException, so the
                // mutex must still be released.
                acquired = true;
            }

            if (acquired)
            {
                mutex.ReleaseMutex();
            }

            mutex.Close();
            mutex = null;

            // Only createdNew decides the result. The wait and release above do not change it.
            return !createdNew;
        }

        private static string GetMutexName(string name)
        {
            return string.Concat((string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(9644), IPCConstants.pipeUid, name);
        }
    }
}

/*
 * Runs an action once on the WPF application dispatcher after a delay, using a
 * System.Threading.Timer that posts the action unless the dispatcher is missing or shutting down.
 * Create checks and casts the callback. Start arms the timer with the construction-time delay, and
 * Reschedule arms it with a given due time; both set IsActive, which the timer thread clears after
 * posting. Dispose releases the timer.
 */
using System;
using System.Threading;
using System.Windows;
using Localization3;

namespace Timers
{
    internal class DispatcherTimerHandle : IDisposable
    {
        private Timer timer;
        private readonly TimeSpan delay;
        private bool isActive;

        private DispatcherTimerHandle(Action callback,
        TimeSpan delay)
        {
            // This constructor leaves the timer dormant until Start or Reschedule calls Change.
            timer = new Timer(new TimerCallback(state =>
             {
                 var dispatcher = Application.Current?.Dispatcher;
                 if (dispatcher == null || dispatcher.HasShutdownStarted)
                 {
                     // IsActive stays true on this path, since the reset below is skipped.
                     return;
                 }
                 dispatcher.BeginInvoke(callback);
                 // Cleared once the action is queued, so IsActive can read false before the action
                 // has run.
                 this.IsActive = false;
             }));
            this.delay = delay;
        }

        public void
        Reschedule(TimeSpan dueTime)
        {
            this.IsActive = true;
            Timer current = timer;
            if (current != null)
            {
                // A period of -1 ms disables repetition, so each arming fires once.
                current.Change(dueTime, TimeSpan.FromMilliseconds(-1));
            }
        }

        public void
        Start()
        {
            this.IsActive = true;
            Timer current = timer;
            if (current == null)
            {
                return;
            }
            current.Change(delay, TimeSpan.FromMilliseconds(-1));
        }

        public bool IsActive
        {
            get
            {
                return isActive;
            }
            private set
            {
                isActive = value;
            }
        }

        public static
        DispatcherTimerHandle Create(object callback, TimeSpan delay)
        {
            if (callback == null)
            {
                throw new ArgumentNullException((string)StringTable.cwao(299070));
            }
            // The cast throws InvalidCastException for any non-Action callback.
            return new DispatcherTimerHandle((Action)callback, delay);
        }

        public
        void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual
        void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (timer != null)
                {
                    timer.Dispose();
                    // Once the timer is disposed, Start and Reschedule skip it but still set
                    // IsActive.
                    timer = null;
                }
            }
        }
    }
}

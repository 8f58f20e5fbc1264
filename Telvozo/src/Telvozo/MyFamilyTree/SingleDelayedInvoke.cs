/*
 * Runs an action once after a delay on the WPF dispatcher at application-idle priority, and
 * ignores new requests while one is still pending. The static helper builds a fresh instance for
 * each call, so its calls never merge.
 */
using System;
using System.Windows.Threading;

namespace Telvozo.MyFamilyTree
{
    internal class SingleDelayedInvoke
    {
        private readonly int intervalMs;
        private DispatcherTimer timer;

        private bool executed;

        public SingleDelayedInvoke(int intervalMs = 41)
        {
            this.intervalMs = intervalMs;
        }

        public static void Do(Action action, int intervalMs)
        {
            new SingleDelayedInvoke(intervalMs).Do(action);
        }

        public void Do(Action action)
        {
            if (timer != null)
                return;
            timer = new DispatcherTimer(DispatcherPriority.ApplicationIdle);
            executed = false;
            timer.Interval = TimeSpan.FromMilliseconds(intervalMs);
            timer.Tick += delegate(Object sender, EventArgs e)
            {
                timer.Stop();
                // Clearing the timer before the action runs lets a later Do, even one made from
                // inside the action, schedule again.
                timer = null;
                if (!executed)
                    action();
            };
            timer.Start();
        }

        public bool IsBusy()
        {
            return timer != null;
        }
    }
}

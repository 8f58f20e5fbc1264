using System;
using System.Windows.Threading;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Runs an action once, on the dispatcher of the thread that made it, after a wait; each
	/// Restart begins the wait again, so a burst of calls leads to one run.
	/// </summary>
	public sealed class DelayedAction : IDisposable
	{
		private readonly Action action;
		private readonly DispatcherTimer timer;

		private DelayedAction(Action action)
		{
			this.action = action;
			this.timer = new DispatcherTimer();
			this.timer.Tick += Timer_Tick;
		}

		public static DelayedAction Create(Action action)
		{
			return new DelayedAction(action);
		}

		/// <summary>
		/// True while the action waits to run.
		/// </summary>
		public bool IsPending => this.timer.IsEnabled;

		public void Restart(TimeSpan delay)
		{
			this.timer.Stop();
			this.timer.Interval = delay;
			this.timer.Start();
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			this.timer.Stop();
			this.action();
		}

		public void Dispose()
		{
			this.timer.Stop();
			this.timer.Tick -= Timer_Tick;
		}
	}
}

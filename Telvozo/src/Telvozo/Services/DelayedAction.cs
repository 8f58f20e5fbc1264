using System;
using System.Threading;
using System.Windows;

namespace Telvozo.Services
{
	/// <summary>
	/// Creates a throttled delayed call.
	/// E.g. to be used in mouse move throttled trigger call.
	/// </summary>
	internal partial class DelayedAction : IDisposable
	{
		/// <summary>
		/// Held as object and cast to System.Threading.Timer on each use; null once Dispose has
		/// run, after which calls are ignored.
		/// </summary>
		private object m_Timer;
		private bool m_IsPending;

		private void SetPending(bool value) { m_IsPending = value; }

		// Keep it to avoid it beeing deleted by the GC.
		// It must be alive to make the lambda persist.

		private DelayedAction(Action init)
		{
			// Only this constructor creates the timer; callers go through Create.
			VerifyContext();
			ValueListener listener = new ValueListener();
			// The listener holds both the action and this owner, so the timer callback can clear
			// the pending flag after posting.
			listener.m_Action = init;
			ListDistributedMerchant(this);
			listener.m_Owner = this;
			// Created with no due time, so it does not fire until Restart schedules it.
			m_Timer = new Timer(listener.OnTimerElapsed);
		}

		internal static void ListDistributedMerchant(object instance)
		{
		}
		
		public void Restart(TimeSpan last)
		{
			// Pending is set before the null check, so after Dispose it stays true because no
			// callback will clear it.
			SetPending(true);
			object timer = m_Timer;
			if (timer == null)
				return;
			// A period of -1 ms makes it fire once; calling again before it fires pushes the call
			// back, e.g. three calls 10 ms apart with a 100 ms delay give one call 100 ms after
			// the last.
			ChangeTimer(timer, last, TimeSpan.FromMilliseconds(-1d));
		}

		public bool IsPending() => m_IsPending;

		public static DelayedAction Create(object task)
		{
			if (task == null)
				throw new ArgumentNullException((string)GetString(186498));
			// The cast throws InvalidCastException if the argument is not an Action.
			return new DelayedAction((Action)task);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool isfirst)
		{
			// Only the explicit Dispose path releases the timer; there is no finalizer work.
			if (!isfirst)
				return;
			if (m_Timer == null)
				return;
			DisposeTimer(m_Timer);
			
			m_Timer = null;
		}

		internal static void VerifyContext() => Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();

		internal static bool ChangeTimer(object timer, TimeSpan dueTime, TimeSpan period) => ((Timer)timer).Change(dueTime, period);

		internal static object GetString(int id) => global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);

		internal static void DisposeTimer(object timer) => ((Timer)timer).Dispose();

		private sealed partial class ValueListener
		{
			public Action m_Action;
			public DelayedAction m_Owner;

			/// <summary>
			/// Initializes a new instance of the <see cref="ValueListener"/> class.
			/// </summary>
			public ValueListener()
			{
				VerifyContext();
				DeleteFailureContainer(this);
			}

			internal static void DeleteFailureContainer(object instance)
			{
			}

			internal void OnTimerElapsed(object item)
			{
				// Without a WPF application, or once its dispatcher is shutting down, the action
				// is dropped and pending stays true.
				if (GetApplication() == null)
					return;
				if (IsShuttingDown(GetDispatcher(GetApplication())))
					return;
				// The action runs on the UI thread, not on the timer thread.
				BeginInvoke(GetDispatcher(GetApplication()), m_Action, new object[0]);
				// Cleared right after queuing, so the flag can read false before the action has
				// actually run.
				m_Owner.SetPending(false);
			}
			
			internal static void VerifyContext() => Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();

			internal static object GetApplication() => Application.Current;

			internal static object GetDispatcher(object dispatcherObject) => ((System.Windows.Threading.DispatcherObject)dispatcherObject).Dispatcher;

			internal static bool IsShuttingDown(object dispatcher) => ((System.Windows.Threading.Dispatcher)dispatcher).HasShutdownStarted;

			internal static object BeginInvoke(object dispatcher, object method, object args)
				=> ((System.Windows.Threading.Dispatcher)dispatcher).BeginInvoke((Delegate)method, (object[])args);
		}
	}
}

/*
 * Runs an action once, after a delay, on the WPF dispatcher at application-idle priority.
 * Do(Action) starts a DispatcherTimer only when none is pending, and calls made during the wait
 * are dropped, so a burst of requests yields one run of the first action. The timer field doubles
 * as the busy flag that IsBusy reports. The tick handler clears that field before it invokes the
 * action. The static Do builds a fresh instance for each call, so calls are only combined when
 * callers reuse one instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Threading;

namespace MyFamilyTree.Factories
{
    /// <summary>
    ///     Тайм-лайн
    /// </summary>
    internal partial class DelayedSingleInvoke
    {
        /// <summary>
        ///     Время между тиками
        /// </summary>
        private readonly int m_DatabaseStub;

        /// <summary>
        ///     Живой объект таймера
        /// </summary>
        private DispatcherTimer _AdvisorStub;

        /// <summary>
        ///     Флаг пропуска вызова
        /// </summary>
        private bool m_MockStub;

        /// <summary>
        ///     Конструктор тайм-лайн
        /// </summary>
        /// <param name="init_Low">Длительность паузы между тиками</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DelayedSingleInvoke(int init_Low = 41)
        {
            NewSupportedDispatcher();
            ReadSupportedDispatcher(this);
            // The interval is in milliseconds, and the default 41 becomes
            // TimeSpan.FromMilliseconds(41) when a timer starts. A negative value makes the
            // DispatcherTimer interval setter throw when Do starts a timer.
            m_DatabaseStub = init_Low;
        }

        internal static void ReadSupportedDispatcher(object instance)
        {
        }

        /// <summary>
        ///     Запустить отложенный вызов
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Do(object key, int size_reg) => MapSupportedDispatcher(new DelayedSingleInvoke(size_reg), key);

        /// <summary>
        ///     Запускает тайм-лайн
        /// </summary>
        /// <param name="spec">Тик-код</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Do(Action spec)
        {
            {
                // Pairs this instance with the action so the tick can clear the timer field and
                // run the action. The handler is built even when the check below discards it.
                var localToTicker = new TickHandler
                {
                    m_WrapperStrategy = this,
                    m_RequestStrategy = spec
                };
                // A pending timer means a run is already scheduled. This call's action is dropped,
                // and the earlier action still runs, with the delay counted from the first call
                // rather than restarted.
                if (_AdvisorStub != null) return;
                {
                    // ApplicationIdle priority lets the tick run only after work queued at higher
                    // dispatcher priorities has been handled.
                    _AdvisorStub = new DispatcherTimer(DispatcherPriority.ApplicationIdle);
                    // Resets the skip flag for the new timer. OnTick checks the flag after
                    // stopping the timer and skips the action while it is true.
                    m_MockStub = false;
                    RemoveSupportedDispatcher(_AdvisorStub, ManageSupportedDispatcher(m_DatabaseStub));
                    VerifySupportedDispatcher(_AdvisorStub, new EventHandler(localToTicker.OnTick));
                    LoginSupportedDispatcher(_AdvisorStub);
                }
            }
        }

        /// <summary>
        ///     Проверяет запущен таймер или нет
        /// </summary>
        /// <returns>Есть таймер или нет</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsBusy() => _AdvisorStub != null;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NewSupportedDispatcher() => Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StartSupportedDispatcher() => true;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResolveSupportedDispatcher() => false;
        /// <summary>
        /// Casts the second argument to Action, so the static Do needs its key to be an Action. Any
        /// other type throws InvalidCastException before a timer exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MapSupportedDispatcher(object a, object b) => ((DelayedSingleInvoke)a).Do((Action)b);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TimeSpan ManageSupportedDispatcher(double a) => TimeSpan.FromMilliseconds(a);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveSupportedDispatcher(object a, TimeSpan b) => ((DispatcherTimer)a).Interval = b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifySupportedDispatcher(object a, object b) => ((DispatcherTimer)a).Tick += (EventHandler)b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoginSupportedDispatcher(object a) => ((DispatcherTimer)a).Start();
        private sealed partial class TickHandler
        {
            /// <summary>
            /// Holds the owning instance, whose timer field OnTick clears, and the action to run
            /// once.
            /// </summary>
            public DelayedSingleInvoke m_WrapperStrategy;       public Action m_RequestStrategy;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public TickHandler()
            {
                AwakeFailureVisitor();
                MoveFailureVisitor(this);
            }

            internal static void MoveFailureVisitor(object instance)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnTick(object sender, EventArgs b)
            {
                {
                    // Stopping first and then clearing the field makes the timer fire once, and
                    // lets Do start a new timer, even from inside the action.
                    ListFailureVisitor(m_WrapperStrategy._AdvisorStub);
                    m_WrapperStrategy._AdvisorStub = null;

                    // The timer is already stopped and cleared at this point, so a skipped run
                    // leaves the instance idle and ready for the next Do.
                    if (m_WrapperStrategy.m_MockStub) return;

                    // Runs on the dispatcher thread. An exception from the action propagates out
                    // of the tick after the instance has already been reset.
                    DestroyFailureVisitor(m_RequestStrategy);
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AwakeFailureVisitor() => Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool EnableFailureVisitor() => true;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RestartFailureVisitor() => false;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ListFailureVisitor(object a) => ((DispatcherTimer)a).Stop();
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void DestroyFailureVisitor(object a) => ((Action)a).Invoke();
        }
    }
}

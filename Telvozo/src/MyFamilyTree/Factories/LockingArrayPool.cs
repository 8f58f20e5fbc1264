/*
 * Serializes every allocate, free and clear call on one array pool behind a single private lock,
 * so several threads can share it. The base pool keeps the per-length stacks and does the actual
 * work. This subclass only makes each of those calls run one at a time.
 */
using Telvozo.Stubs;
using System;

namespace MyFamilyTree.Factories
{
    class LockingArrayPool<T> : ArrayBufferPool<T>
    {
        /// <summary>
        /// This one lock object guards every call into the base pool, so an Allocate running
        /// alongside a Free or Clear never sees a length's stack half-updated.
        /// </summary>
        readonly private Object m_DispatcherPublisher = new Object();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        override internal T[] Allocate(int instance_min)
        {
            T[] v;
            lock (m_DispatcherPublisher)
            {
                // The array is taken from the base pool while the lock is held and returned to the
                // caller only after the lock is released.
                v = base.Allocate(instance_min);
            }

            return v;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        override internal void Free(T[] setup)
        {
            lock (m_DispatcherPublisher) base.Free(setup);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        override public void Clear()
        {
            lock (m_DispatcherPublisher) base.Clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal bool ResolveSupportedPolicy() { return true; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal bool NewSupportedPolicy() { return false; }
    }
}

/*
 * Pairs a value with a callback that runs when the lease is disposed, so a using block can hand a
 * borrowed object back. The array pool's AllocateDisposable builds leases whose callback frees the
 * leased array. Dispose follows the standard dispose pattern and runs the callback only on the
 * explicit path.
 */
using Telvozo.Stubs;
using System;

namespace MyFamilyTree.Identifiers
{
    class DisposableLease<T> : IDisposable
    {
        /// <summary>
        /// The release callback is supplied by the lease's creator and runs on every explicit
        /// Dispose call.
        /// </summary>
        readonly private Action m_IteratorPublisher;

        readonly private T m_ExpressionPublisher;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DisposableLease(T i, Action caller)
        {
            // This runs the same static check as the PdfPageReader and
            // ReportSettingsChangeEventArgs constructors, before any field is stored.
            ContextPublisherStub.VerifyFailureUtils();
            m_IteratorPublisher = caller;
            m_ExpressionPublisher = i;
        }

        public T Value
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_ExpressionPublisher; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            // No finalizer is declared here, so this matters only for a derived type that adds
            // one.
            GC.SuppressFinalize(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool updateasset)
        {
            // With false the callback is skipped; the public Dispose is the only caller here and
            // always passes true.
            if (updateasset)
            {
                m_IteratorPublisher();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static public DisposableLease<T> Create(T param, Action second)
        {
            return new DisposableLease<T>(param, second);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal bool ReadSupportedPolicy() { return true; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal bool MapSupportedPolicy() { return false; }
    }
}

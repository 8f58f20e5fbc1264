using System;

namespace Telvozo.Dispatcher
{
    /// <summary>
    /// Event data carrying one received message of type T.
    /// </summary>
    internal class QueueInitializer<T> : EventArgs
    {
        private T stateInitializer;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public QueueInitializer(T value)
        {
            // The shared check runs before the value is stored.
            Stubs.ContextPublisherStub.VerifyFailureUtils();
            GetAnnotation(value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public T ManageAnnotation()
        {
            return stateInitializer;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetAnnotation(T value)
        {
            stateInitializer = value;
        }

    }
}

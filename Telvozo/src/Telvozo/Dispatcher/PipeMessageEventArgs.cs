/*
 * Carries one received message of type T from the pipe server to its event handlers. The
 * constructor calls VerifyFailureUtils and then stores the value through SetMessage, and
 * GetMessage returns it. SetMessage can replace the value later, so handlers that share one
 * instance see each other's changes.
 */
using System;

namespace Telvozo.Dispatcher
{
    internal class PipeMessageEventArgs<T> : EventArgs
    {
        private T message;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PipeMessageEventArgs(T value)
        {
            Stubs.ContextPublisherStub.VerifyFailureUtils();
            SetMessage(value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public T GetMessage()
        {
            return message;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetMessage(T value)
        {
            message = value;
        }

    }
}

/*
 * Event arguments that carry one message of type T0 from the pipe server to its subscribers; the
 * held value can be read and replaced.
 */
using System;
using Startup;

namespace Messaging
{
    // Класс события
    internal class MessageEventArgs<T0> : EventArgs
    {
        private T0 value;

        public MessageEventArgs(T0 message)
        {
            Bootstrapper.cwdq();
            SetValue(message);
        }

        public T0 GetValue()
        {
            return value;
        }

        public void SetValue(T0 message)
        {
            value = message;
        }
    }
}

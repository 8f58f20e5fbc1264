/*
 * Sends one value of type T to a named pipe server as XML. Each PushMessage opens a write-only
 * connection, serializes with _serializer, flushes and closes, which matches a server that reads
 * one message per connection. Errors, including a connect timeout, are swallowed, so a send can
 * fail without notice.
 */
using System;
using Telvozo.Listeners;
using System.IO.Pipes;
using System.Xml.Serialization;
using Telvozo.Dispatcher;
using Telvozo.Services;
using Telvozo.Stubs;

namespace Telvozo.Watchers
{
    internal class PipeClient<T>
    {
        private readonly XmlSerializer _serializer;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PushMessage(T value, string pipeName, int timeout = 3000)
        {
            try
            {
                // The server name is the string from DeleteGenericInitializer(16402); pipeName
                // must equal the name the server listens on.
                using (var namedpipeclientstream = new NamedPipeClientStream((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(16402), pipeName, PipeDirection.Out))
                {
                    // Waits up to timeout milliseconds (3000 by default) for a free server
                    // instance. If none appears, TimeoutException is thrown and swallowed below.
                    namedpipeclientstream.Connect(timeout);
                    _serializer.Serialize(namedpipeclientstream, value);
                    namedpipeclientstream.Flush();
                }
            }
            catch (Exception)
            {
            }
        }
        
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DestroySupportedPredicate()
        {
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PopSupportedPredicate()
        {
            return false;
        }

    }
}

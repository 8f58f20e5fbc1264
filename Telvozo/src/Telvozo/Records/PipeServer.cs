/*
 * Hosts a named pipe on which each connection delivers one XML-deserialized message of type T to
 * the subscribers of messageReceived. After that the stream is closed and a fresh server instance
 * starts waiting. ChangeRole sets the pipe name and starts the first listener, so nothing is
 * received until it is called. OnPipeConnected runs as the completion callback of the wait and
 * restarts the server itself. _pipe is shared between that callback, ChangeRole and Dispose.
 * Handlers are added and removed without locks, and the lock covers only reading and raising.
 */
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Xml.Serialization;
using Telvozo.Dispatcher;
using Telvozo.Services;

namespace Telvozo.Records
{
    internal class PipeServer<T> : IDisposable
    {
        /// <summary>
        /// Name used by every restart; only ChangeRole sets it, so StartPipeServer depends on
        /// ChangeRole having run first.
        /// </summary>
        private string _pipeName;
        
        /// <summary>
        /// The one stream currently waiting or connected. It is null after a message has been
        /// handled or after Dispose.
        /// </summary>
        private NamedPipeServerStream _pipe;
        
        /// <summary>
        /// Serializes message reading and handler calls, so two callbacks never deserialize or
        /// raise at the same time.
        /// </summary>
        private readonly object _threadLock = new object();

        private EventHandler<PipeMessageEventArgs<T>> messageReceived;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddMessageReceived(EventHandler<PipeMessageEventArgs<T>> handler)
        {
            EventHandler<PipeMessageEventArgs<T>> current = messageReceived;
            EventHandler<PipeMessageEventArgs<T>> previous;
            do
            {
                previous = current;
                // A null handler leaves the list unchanged, since Delegate.Combine then returns
                // previous.
                var combined = (EventHandler<PipeMessageEventArgs<T>>) Delegate.Combine(previous, handler);
                // Stores the combined delegate only if the field still holds what was read. If
                // another thread changed it in between, CompareExchange returns the newer value
                // and the loop retries with it, so no concurrent add or remove is lost.
                current = Interlocked.CompareExchange(ref messageReceived, combined, previous);
            } while (current != previous);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveMessageReceived(EventHandler<PipeMessageEventArgs<T>> handler)
        {
            EventHandler<PipeMessageEventArgs<T>> current = messageReceived;
            EventHandler<PipeMessageEventArgs<T>> previous;
            do
            {
                previous = current;
                // Delegate.Remove drops the last occurrence of handler. A handler that was never
                // added leaves the list as it is, and the loop ends after one pass.
                var reduced = (EventHandler<PipeMessageEventArgs<T>>) Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref messageReceived, reduced, previous);
            } while (current != previous);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ChangeRole(string pipeName)
        {
            try
            {
                _pipeName = pipeName;
                // Disposing ends the old stream's pending wait; its callback then finds _pipe null
                // or replaced and returns without restarting.
                _pipe?.Dispose();
                _pipe = null;
                // Any failure here is swallowed by the catch below and leaves nothing listening
                // until the next ChangeRole.
                StartPipeServer();
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Connection callback. A null stream means Dispose has already run, so nothing is done; a
        /// stream replaced by a later ChangeRole is left to its successor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPipeConnected(IAsyncResult result)
        {
            if (_pipe == null || !ReferenceEquals(result.AsyncState, _pipe))
            {
                return;
            }
            try
            {
                // Completes the connection. If the stream was disposed meanwhile, this throws
                // ObjectDisposedException, which returns without restarting.
                _pipe.EndWaitForConnection(result);
                lock (_threadLock)
                {
                    // Exactly one message is read per connection and the stream is closed
                    // afterwards, so a client must reconnect for each message.
                    T message = XmlSerialization.DeserializeXml<T>(_pipe);
                    // The local copy means a concurrent RemoveMessageReceived cannot null the
                    // delegate between the check and the call.
                    EventHandler<PipeMessageEventArgs<T>> handler = messageReceived;
                    if (handler != null)
                        handler(this, new PipeMessageEventArgs<T>(message));
                }
            }
            catch(ObjectDisposedException) { return; }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on every path, including the ObjectDisposedException return, so the stream
                // is released either way.
                _pipe?.Close();
                _pipe = null;
            }
            // Reached after success or a swallowed error, so a bad message or a throwing handler
            // does not stop the server; it listens again under the current _pipeName.
            StartPipeServer();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StartPipeServer()
        {
            // -1 requests the maximum allowed number of server instances, and PipeDirection.In
            // makes this end read-only, matching a client that opens with PipeDirection.Out.
            _pipe = new NamedPipeServerStream(_pipeName, PipeDirection.In, -1,
                PipeTransmissionMode.Byte,
                PipeOptions.Asynchronous, 0, 0, CreatePipeSecurity());
            // Passing the stream itself as the state object is what lets OnPipeConnected tell a
            // current callback from one that belongs to a disposed predecessor.
            _pipe.BeginWaitForConnection(OnPipeConnected, _pipe);
            
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static PipeSecurity CreatePipeSecurity()
        {
            var security = new PipeSecurity();
            using (var identity = WindowsIdentity.GetCurrent())
            {
                // Grants full control to the process's own user only. Other local users get no
                // allow entry, so they cannot open the pipe.
                security.AddAccessRule(new PipeAccessRule(identity.User, PipeAccessRights.FullControl, AccessControlType.Allow));
            }
            // The deny entry for the Network SID refuses clients that connect from other machines,
            // even if they run as the same user.
            security.AddAccessRule(new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.NetworkSid, null),
                PipeAccessRights.FullControl, AccessControlType.Deny));
            return security;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            // Once _pipe is null, a late OnPipeConnected returns at its first check and does not
            // start a new server.
            if (disposing && _pipe != null)
            {
                _pipe.Dispose();
                _pipe = null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Constant true with no inputs or side effects; CustomizeSupportedPredicate below returns
        /// constant false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ExcludeSupportedPredicate()
        {
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CustomizeSupportedPredicate()
        {
            return false;
        }

    }
}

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
    /// <summary>
    /// Receives messages of type T on a named pipe, one client at a time, and raises an event for
    /// each. A new server instance is created after each connection ends.
    /// </summary>
    internal class TokenSystemRecord<T> : IDisposable
    {
        private string _RequestInitializer;
        
        private NamedPipeServerStream _CandidateInitializer;
        
        private readonly object _MethodInitializer = new object();

        private EventHandler<QueueInitializer<T>> utilsInitializer;

        /// <summary>
        /// Lock-free subscribe: the compare-and-swap loop retries until no other thread has changed
        /// the list in the meantime, so no handler is lost.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ExcludeAnnotation(EventHandler<QueueInitializer<T>> handler)
        {
            EventHandler<QueueInitializer<T>> current = utilsInitializer;
            EventHandler<QueueInitializer<T>> previous;
            do
            {
                previous = current;
                var combined = (EventHandler<QueueInitializer<T>>) Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref utilsInitializer, combined, previous);
            } while (current != previous);
        }

        /// <summary>
        /// Lock-free unsubscribe, built the same way as subscribe. Removing a handler that is not
        /// subscribed leaves the list unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SearchAnnotation(EventHandler<QueueInitializer<T>> handler)
        {
            EventHandler<QueueInitializer<T>> current = utilsInitializer;
            EventHandler<QueueInitializer<T>> previous;
            do
            {
                previous = current;
                var reduced = (EventHandler<QueueInitializer<T>>) Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref utilsInitializer, reduced, previous);
            } while (current != previous);
        }

        /// <summary>
        /// Starts listening. An error creating the first pipe, such as a name already in use by
        /// another server, is swallowed, and nothing is listened to.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DefineAnnotation(string pipeName)
        {
            try
            {
                _RequestInitializer = pipeName;
                _CandidateInitializer?.Dispose();
                _CandidateInitializer = null;
                PublishAnnotation();
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Connection callback. A null stream means Dispose has already run, so nothing is done; a
        /// stream replaced by a later DefineAnnotation is left to its successor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RegisterAnnotation(IAsyncResult result)
        {
            if (_CandidateInitializer == null || !ReferenceEquals(result.AsyncState, _CandidateInitializer))
            {
                return;
            }
            try
            {
                _CandidateInitializer.EndWaitForConnection(result);
                // The lock makes reading and event handling run one at a time even if callbacks
                // overlap.
                lock (_MethodInitializer)
                {
                    T message = ConfigurationStubService.CalculateEvent<T>(_CandidateInitializer);
                    // The delegate is copied to a local so that an unsubscribe during the call
                    // cannot null it between the check and the call.
                    EventHandler<QueueInitializer<T>> handler = utilsInitializer;
                    if (handler != null)
                        handler(this, new QueueInitializer<T>(message));
                }
            }
            catch(ObjectDisposedException) { return; }
            catch (Exception)
            {
            }
            finally
            {
                // Each server instance serves a single client and is then closed. The finally
                // block also runs on the early return.
                _CandidateInitializer?.Close();
                _CandidateInitializer = null;
            }
            // Re-arms for the next client. If creating the pipe throws here, the exception is not
            // caught in this method.
            PublishAnnotation();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PublishAnnotation()
        {
            // -1 allows the maximum number of server instances. Buffer sizes of 0 leave sizing to
            // the system.
            _CandidateInitializer = new NamedPipeServerStream(_RequestInitializer, PipeDirection.In, -1,
                PipeTransmissionMode.Byte,
                PipeOptions.Asynchronous, 0, 0, CreatePipeSecurity());
            _CandidateInitializer.BeginWaitForConnection(RegisterAnnotation, _CandidateInitializer);
            
        }

        /// <summary>
        /// Gives the current user full control and denies network logons, so only local processes
        /// of that user are admitted. Deny entries take precedence over allow entries.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static PipeSecurity CreatePipeSecurity()
        {
            var security = new PipeSecurity();
            using (var identity = WindowsIdentity.GetCurrent())
            {
                security.AddAccessRule(new PipeAccessRule(identity.User, PipeAccessRights.FullControl, AccessControlType.Allow));
            }
            security.AddAccessRule(new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.NetworkSid, null),
                PipeAccessRights.FullControl, AccessControlType.Deny));
            return security;
        }

        /// <summary>
        /// Disposing the stream ends any pending wait, which the callback handles as
        /// ObjectDisposedException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _CandidateInitializer != null)
            {
                _CandidateInitializer.Dispose();
                _CandidateInitializer = null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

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

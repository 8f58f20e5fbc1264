/*
 * Lets only one holder per identifier act as the receiver of arguments. RunOrForward tries to
 * create and own a named system mutex. The first caller becomes the server: it opens a PipeServer
 * on the same name and relays each incoming message to the handlers added through
 * AddMessageHandler. A later caller with the same identifier sends its arguments through a
 * PipeClient to that server and gets false. The owner keeps the mutex and server until Dispose;
 * messages that arrive while no handler is added are dropped.
 */
using Telvozo.Dispatcher;
using Telvozo.Listeners;
using Telvozo.Records;
using Telvozo.Stubs;
using Telvozo.Watchers;
using MyFamilyTree.Workers;
using System;
using System.Threading;

namespace MyFamilyTree.Serialization
{
    internal class SingleProcessGuard<T> : IDisposable
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddMessageHandler(EventHandler<PipeMessageEventArgs<T>> handler)
        {
            // This is a lock-free add. The handler is combined into a snapshot, which
            // CompareExchange publishes only if the field still holds that snapshot. If another
            // thread changed the field meanwhile, the loop retries with the newer list, so no
            // concurrent add or remove is lost.
            EventHandler<PipeMessageEventArgs<T>> eventHandler = this.argumentsReceived;
            EventHandler<PipeMessageEventArgs<T>> previous;
            do
            {
                previous = eventHandler;
                EventHandler<PipeMessageEventArgs<T>> value = (EventHandler<PipeMessageEventArgs<T>>)Delegate.Combine(previous, handler);
                eventHandler = Interlocked.CompareExchange<EventHandler<PipeMessageEventArgs<T>>>(ref this.argumentsReceived, value, previous);
            } while ((object)eventHandler != (object)previous);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void RemoveMessageHandler(EventHandler<PipeMessageEventArgs<T>> handler)
        {
            // This uses the same retry loop as AddMessageHandler. Removing a handler that is not
            // in the list leaves the list unchanged.
            EventHandler<PipeMessageEventArgs<T>> eventHandler = this.argumentsReceived;
            EventHandler<PipeMessageEventArgs<T>> previous;
            do
            {
                previous = eventHandler;
                EventHandler<PipeMessageEventArgs<T>> value = (EventHandler<PipeMessageEventArgs<T>>)Delegate.Remove(previous, handler);
                eventHandler = Interlocked.CompareExchange<EventHandler<PipeMessageEventArgs<T>>>(ref this.argumentsReceived, value, previous);
            } while ((object)eventHandler != (object)previous);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool RunOrForward(string identifier, T arguments)
        {
            // The mutex and the pipe share one name, built from a prefix, IPCConstants.pipeUid and
            // the identifier. Callers passing the same identifier therefore meet on the same mutex
            // and pipe.
            string name = (string)CustomerCustomer.DeleteGenericInitializer(16408) + IPCConstants.pipeUid + identifier;
            bool result;
            try
            {
                // ownsMutex becomes true only when this call created the mutex, and then the
                // calling thread owns it. If the name already existed, another holder got there
                // first.
                this.instanceMutex = new Mutex(true, name, out this.ownsMutex);
            }
            catch (Exception)
            {
                // If the mutex cannot be created or opened, the caller gets false, and nothing is
                // forwarded.
                return false;
            }
            bool ownsMutex = this.ownsMutex;
            if (ownsMutex)
            {
                this.argumentServer = new PipeServer<T>();
                this.argumentServer.AddMessageReceived(new EventHandler<PipeMessageEventArgs<T>>(this.OnArgumentsReceived));
                this.argumentServer.ChangeRole(name);
                GC.KeepAlive(this.instanceMutex);
                result = true;
            }
            else
            {
                bool mutexMissing = this.instanceMutex == null;
                if (!mutexMissing)
                {
                    // A non-owner does not need the mutex handle to forward, so it is closed here,
                    // and Dispose later finds nothing to release.
                    this.instanceMutex.Dispose();
                    this.instanceMutex = null;
                }
                PipeClient<T> pipeClient = new PipeClient<T>();
                // Sends the arguments to the owner's server on the shared name; the false result
                // marks this caller as the non-owner.
                pipeClient.PushMessage(arguments, name, 3000);
                result = false;
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnArgumentsReceived(object sender, PipeMessageEventArgs<T> e)
        {
            // Copying the field to a local first means a concurrent remove that empties the list
            // cannot cause a null call between the check and the invoke.
            EventHandler<PipeMessageEventArgs<T>> argumentsReceived = this.argumentsReceived;
            bool hasHandlers = argumentsReceived != null;
            if (hasHandlers)
            {
                argumentsReceived(this, e);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            bool hasServer = disposing && this.argumentServer != null;
            if (hasServer)
            {
                // Only the owner has a server. It is unhooked and closed, then nulled so that a
                // second Dispose skips it.
                this.argumentServer.RemoveMessageReceived(new EventHandler<PipeMessageEventArgs<T>>(this.OnArgumentsReceived));
                this.argumentServer.Dispose();
                this.argumentServer = null;
            }
            bool hasMutex = disposing && this.instanceMutex != null;
            if (hasMutex)
            {
                bool ownsMutex = this.ownsMutex;
                // Mutex throws ApplicationException when a thread that does not own it calls
                // ReleaseMutex. So Dispose must run on the thread that called RunOrForward.
                if (ownsMutex)
                {
                    this.instanceMutex.ReleaseMutex();
                }
                this.instanceMutex.Dispose();
                this.instanceMutex = null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SingleProcessGuard()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool FindSupportedPredicate()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool UpdateSupportedPredicate()
        {
            return false;
        }

        /// <summary>
        /// Kept open for the owner's lifetime so the name stays taken; it is null after a non-owner
        /// call or after Dispose.
        /// </summary>
        private Mutex instanceMutex;

        /// <summary>
        /// Decides whether Dispose releases the mutex before closing it.
        /// </summary>
        private bool ownsMutex;

        private PipeServer<T> argumentServer;

        private EventHandler<PipeMessageEventArgs<T>> argumentsReceived;
    }
}

/*
 * Lets only one process per name act as primary: the first process to create a named mutex runs a
 * PipeServer and relays each message it receives to its own MessageReceived subscribers, while any
 * later process sends its message to the primary through a PipeSender. RunOrForward picks the role
 * and returns true only for the primary. The same built name is used both as the mutex name and as
 * the pipe name. Dispose stops the server and releases the mutex only when this instance owns it.
 */
using System;
using System.Threading;
using Localization3;
using Messaging;
using PipeSending;
using PipeServing;
using Startup;

namespace SingleInstance
{
    internal class SingleInstanceGuard<T0> : IDisposable
    {
        // Мьютекс
        private Mutex mutex;

        // Относится ли программа к серверной программе
        private bool isPrimary;

        private PipeServer<T0> server;
        private event EventHandler<MessageEventArgs<T0>> MessageReceived;

        public SingleInstanceGuard()
        {
            Bootstrapper.cwdq();
        }

        internal void AddMessageHandler(EventHandler<MessageEventArgs<T0>> handler)
        {
            MessageReceived += handler;
        }

        internal void RemoveMessageHandler(EventHandler<MessageEventArgs<T0>> handler)
        {
            MessageReceived -= handler;
        }

        // Запуск
        internal bool RunOrForward(string suffix, T0 message)
        {
            // Имя канала
            var pipeName = StringTable.cwao(67236) + Telvozo.MyFamilyTree.IPCConstants.pipeUid + suffix;

            // A different suffix gives a different mutex and pipe name, so each suffix forms its
            // own group of instances.
            try
            {
                // With initiallyOwned true, isPrimary comes back true only when this call created
                // the mutex, and then the calling thread owns it.
                mutex = new Mutex(true, pipeName, out isPrimary);
            }
            catch (Exception)
            {
                // If the mutex cannot be created or opened, the call reports non-primary and sends
                // nothing.
                return false;
            }

            // Проверка "единственности" приложения
            if (isPrimary)
            {
                server = new PipeServer<T0>();
                // Messages that arrive before any AddMessageHandler call are relayed to no
                // subscribers and are lost.
                server.AddMessageReceivedHandler(OnServerMessage);
                server.StartListening(pipeName);

                // Если остались какие то ссылки, память не отдаём
                GC.KeepAlive(mutex);
                return true;
            }

            if (mutex != null)
            {
                // A secondary does not own the mutex, so it only closes its handle before
                // forwarding.
                mutex.Dispose();
                mutex = null;
            }
            var sender = new PipeSender<T0>();
            // Sending is best effort: if the primary does not connect within the default timeout,
            // the message is dropped and false is still returned.
            sender.SendToPipe(message, pipeName);

            return false;
        }

        private void OnServerMessage(object sender, MessageEventArgs<T0> e)
        {
            MessageReceived?.Invoke(this, e);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (server != null)
                {
                    // The handler is detached first so that later messages from the server are no
                    // longer relayed.
                    server.RemoveMessageReceivedHandler(OnServerMessage);
                    server.Dispose();
                    server = null;
                }

                if (mutex != null)
                {
                    // ReleaseMutex succeeds only on the owning thread, so the primary must be
                    // disposed on the thread that called RunOrForward.
                    if (isPrimary)
                        mutex.ReleaseMutex();

                    mutex.Dispose();
                    mutex = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

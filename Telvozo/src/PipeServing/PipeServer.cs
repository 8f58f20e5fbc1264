/*
 * Listens on a named pipe and turns each XML payload into a MessageReceived event. StartListening
 * opens one asynchronous server stream; when a client connects, OnClientConnected reads a single
 * T0 under syncRoot, raises the event, closes that stream and calls BeginWaitForClient for a fresh
 * one, so connections are served one after another in a loop. The pipeServer field holds the
 * current stream and is shared by these calls and Dispose, which sets it to null to end the loop.
 */
using System;
using System.IO.Pipes;
using System.Threading;
using Messaging;
using pb;
using Startup;

namespace PipeServing
{
    // Сервер
    internal class PipeServer<T0> : IDisposable
    {
        private string pipeName;
        private NamedPipeServerStream pipeServer;
        private readonly object syncRoot;
        private event EventHandler<MessageEventArgs<T0>> MessageReceived;

        public PipeServer()
        {
            Bootstrapper.cwdq();
            syncRoot = new object();
        }

        public void AddMessageReceivedHandler(EventHandler<MessageEventArgs<T0>> handler)
        {
            MessageReceived += handler;
        }

        public void RemoveMessageReceivedHandler(EventHandler<MessageEventArgs<T0>> handler)
        {
            MessageReceived -= handler;
        }

        /// <summary>
        /// Keeps the name for every later restart and drops any earlier stream before the first
        /// wait; errors here, such as a bad name, are ignored.
        /// </summary>
        public void StartListening(string name)
        {
            try
            {
                pipeName = name;
                pipeServer?.Dispose();
                pipeServer = null;
                BeginWaitForClient();
            }
            catch (Exception)
            {
            }
        }

        private void OnClientConnected(IAsyncResult result)
        {
            // A null stream means Dispose has already run, so no further wait is started; a
            // stream replaced by a later StartListening is left to its successor.
            if (pipeServer == null || !ReferenceEquals(result.AsyncState, pipeServer))
                return;

            var lockTaken = false;
            try
            {
                try
                {
                    // If Dispose closed the stream during the wait, this throws
                    // ObjectDisposedException, and that path returns without starting a new wait.
                    pipeServer.EndWaitForConnection(result);
                    try
                    {
                        lockTaken = false;
                        Monitor.Enter(syncRoot, ref lockTaken);
                        // Reads one whole message and calls the handlers synchronously; the lock
                        // keeps this from overlapping with another callback.
                        var message = ConfigReader.DeserializeXml<T0>(pipeServer);
                        var handler = MessageReceived;
                        handler?.Invoke(this, new MessageEventArgs<T0>(message));
                    }
                    finally
                    {
                        if (lockTaken)
                            Monitor.Exit(syncRoot);
                    }
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // Each stream serves one connection, so it is closed whatever happened before the
                // next one is created.
                pipeServer?.Close();
                pipeServer = null;
            }

            BeginWaitForClient();
        }

        private void BeginWaitForClient()
        {
            // One-way in, byte mode, asynchronous so BeginWaitForConnection can call back when a
            // client connects.
            pipeServer = new NamedPipeServerStream(pipeName, PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            pipeServer.BeginWaitForConnection(OnClientConnected, pipeServer);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                pipeServer?.Dispose();
                pipeServer = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

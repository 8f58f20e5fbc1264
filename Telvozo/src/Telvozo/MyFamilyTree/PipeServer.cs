namespace Telvozo.MyFamilyTree
{
    using System;
    using System.IO.Pipes;

    internal class PipeServer<T> : IDisposable
    {
        private string _sRole;

        private NamedPipeServerStream _pipe;

        private readonly object _threadLock = new object();

        public event EventHandler<PipeServerMessageReceivedEventArgs<T>> MessageReceived;

        /// <summary>
        /// Exceptions from creating the pipe are swallowed, so an unusable role leaves no listener.
        /// </summary>
        public void ChangeRole(string sRole)
        {
            try
            {
                _sRole = sRole;
                _pipe?.Dispose();
                _pipe = null;
                StartPipeServer();
            }
            catch (Exception)
            {
            }
        }

        // Called when a client has connected to the pipe.
        private void OnPipeConnected(IAsyncResult result)
        {
            // Null after Dispose or after an earlier callback closed the pipe, or replaced by a
            // later ChangeRole; nothing to complete.
            if (_pipe == null || !ReferenceEquals(result.AsyncState, _pipe))
            {
                return;
            }

            try
            {
                // Complete the connection to the client.
                _pipe.EndWaitForConnection(result);
                T message = default;

                // Serialises deserialising and handler calls, so a handler never runs concurrently
                // with another message.
                lock (_threadLock)
                {
                    message = SerializerHelper.Deserialize<T>(_pipe);

                    MessageReceived?.Invoke(this, new PipeServerMessageReceivedEventArgs<T>(message));
                }
            }
            catch (ObjectDisposedException)
            {
                // This can happen on closing the server if the pipe call hasn't been registered yet.
                return;
            }
            catch (Exception)
            {
                // If anything goes wrong, then we just start listening for the next message, there is no need to say something is wrong.
            }
            finally
            {
                // Each server instance serves one client; it is closed and replaced so the next
                // client can connect.
                _pipe?.Close();
                _pipe = null;
            }

            // Skipped after ObjectDisposedException so a disposed server does not start listening
            // again.
            StartPipeServer();
        }

        // We will start a new listener for each new connection.
        private void StartPipeServer()
        {
            // Inbound only, unlimited instances, asynchronous so the wait does not block the
            // caller.
            _pipe = new NamedPipeServerStream(_sRole, PipeDirection.In, -1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            _pipe.BeginWaitForConnection(OnPipeConnected, _pipe);
        }

        #region IDisposable Support

        protected virtual void Dispose(bool disposing)
        {
            // Clearing _pipe makes a pending callback return without reading.
            if (_pipe is not null && disposing)
            {
                _pipe.Dispose();
                _pipe = null;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}

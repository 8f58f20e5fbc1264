/*
 * Client side of the message pipe: connects to a named pipe for writing, serializes one T0 into it
 * as XML and flushes it before the stream is closed.
 */
using System;
using System.IO.Pipes;
using System.Xml.Serialization;
using Localization3;
using Startup;

namespace PipeSending
{
    // Клиент
    internal class PipeSender<T0>
    {
        private readonly XmlSerializer serializer;

        public PipeSender()
        {
            Bootstrapper.cwdq();
            serializer = new XmlSerializer(typeof(T0));
        }

        public void SendToPipe(T0 message, string pipeName, int timeout = 3000)
        {
            try
            {
                using (var client = new NamedPipeClientStream(StringTable.cwao(9712), pipeName, PipeDirection.Out))
                {
                    // Connect waits up to timeout milliseconds (3000 by default); any failure in
                    // connecting or writing is caught and dropped, so the caller gets no sign
                    // whether the message arrived.
                    client.Connect(timeout);
                    serializer.Serialize(client, message);
                    client.Flush();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

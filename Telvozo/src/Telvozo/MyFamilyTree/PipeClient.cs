/*
 * Sends one XML-serialized message of type T to a named pipe called sRole on the local machine,
 * write-only, and swallows any error.
 */
namespace Telvozo.MyFamilyTree
{
    using System;
    using System.IO.Pipes;
    using System.Xml.Serialization;

    internal class PipeClient<T>
    {
        private readonly XmlSerializer _serializer = new XmlSerializer(typeof(T));

        public void PushMessage(T message, string sRole, int nTimeout = 3_000)
        {
            try
            {
                using var stream = new NamedPipeClientStream("localhost", sRole, PipeDirection.Out);

                // Waits up to nTimeout milliseconds, 3000 by default. A timeout throws and is
                // caught below, so the message is silently dropped.
                stream.Connect(nTimeout);

                // Serialize the message into the pipe stream.
                _serializer.Serialize(stream, message);
                stream.Flush();
            }
            catch (Exception)
            { }
        }
    }
}

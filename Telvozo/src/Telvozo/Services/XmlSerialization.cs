using System.IO;
using System.Xml.Serialization;

namespace Telvozo.Services
{
    /// <summary>
    /// Reads and writes objects as XML (settings, caches, pipe messages), as pb.ConfigReader does.
    /// </summary>
    internal static class XmlSerialization
    {
        internal static T DeserializeXml<T>(TextReader reader) => pb.ConfigReader.DeserializeXml<T>(reader);

        internal static T DeserializeXml<T>(Stream stream) => pb.ConfigReader.DeserializeXml<T>(stream);

        internal static T DeserializeXml<T>(Stream stream, XmlSerializer serializer) => pb.ConfigReader.DeserializeXml<T>(stream, serializer);

        internal static void SerializeXml<T>(Stream stream, T value, XmlSerializer serializer) => pb.ConfigReader.SerializeXml<T>(stream, value, serializer);
    }
}

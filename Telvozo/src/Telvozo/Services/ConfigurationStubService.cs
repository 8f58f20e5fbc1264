using System.IO;
using System.Xml.Serialization;

namespace Telvozo.Services
{
    /// <summary>
    /// Reads and writes objects as XML (settings, caches, pipe messages), as pb.ConfigReader does.
    /// </summary>
    internal static class ConfigurationStubService
    {
        internal static T InterruptEvent<T>(TextReader reader) => pb.ConfigReader.DeserializeXml<T>(reader);

        internal static T CalculateEvent<T>(Stream stream) => pb.ConfigReader.DeserializeXml<T>(stream);

        internal static T CollectEvent<T>(Stream stream, XmlSerializer serializer) => pb.ConfigReader.DeserializeXml<T>(stream, serializer);

        internal static void UpdateEvent<T>(Stream stream, T value, XmlSerializer serializer) => pb.ConfigReader.SerializeXml<T>(stream, value, serializer);
    }
}

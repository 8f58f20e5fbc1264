using System.IO;
using System.Xml.Serialization;

namespace App.Configuration
{
    /// <summary>
    /// Reads an object that the serializer wrote to the stream.
    /// </summary>
    internal static class ConfigReader
    {
        internal static T TryToRead<T>(Stream stream, XmlSerializer serializer)
        {
            return (T)serializer.Deserialize(stream);
        }
    }
}

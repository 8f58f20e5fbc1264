using System.IO;
using System.Runtime.Serialization.Json;

namespace Configuration
{
    /// <summary>
    /// Reads the JSON data files of other programs' trees.
    /// </summary>
    internal static class ConfigReader
    {
        /// <summary>
        /// Reads one object of type T from the JSON in the stream; dictionaries are read as plain
        /// JSON objects.
        /// </summary>
        internal static T DeserializeFromJson<T>(Stream stream)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T), new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true });
            return (T)serializer.ReadObject(stream);
        }
    }
}

using System;
using System.IO;
using System.Xml.Serialization;

namespace App.Configuration
{
    /// <summary>
    /// Reads the program's stored XML files.
    /// </summary>
    internal static class ConfigReader
    {
        /// <summary>
        /// Reads one object of type T from the XML in the stream; a document the serializer
        /// cannot read gives the default of T instead of an error.
        /// </summary>
        internal static T TryToRead<T>(Stream stream, XmlSerializer serializer)
        {
            try
            {
                return (T)serializer.Deserialize(stream);
            }
            catch (InvalidOperationException)
            {
                return default(T);
            }
        }
    }
}

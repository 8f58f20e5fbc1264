using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace pb
{
    /// <summary>
    /// Reads and writes objects as XML (settings, caches, pipe messages, error reports) and splits
    /// "key separator value" lines into a dictionary.
    /// </summary>
    internal static class ConfigReader
    {
        internal static T DeserializeXml<T>(TextReader reader)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        internal static T Deserialize<T>(TextReader reader)
        {
            return DeserializeXml<T>(reader);
        }

        internal static T DeserializeXml<T>(Stream stream)
        {
            return DeserializeXml<T>(stream, new XmlSerializer(typeof(T)));
        }

        internal static T DeserializeXml<T>(Stream stream, XmlSerializer serializer)
        {
            return (T)serializer.Deserialize(stream);
        }

        internal static void SerializeXml<T>(Stream stream, T value, XmlSerializer serializer)
        {
            serializer.Serialize(stream, value);
        }

        internal static void Serialize<T>(TextWriter writer, T value)
        {
            new XmlSerializer(typeof(T)).Serialize(writer, value);
        }

        internal static string Serialize<T>(T value)
        {
            using (var writer = new StringWriter())
            {
                Serialize(writer, value);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Splits the text into lines and each line at the first separator into key and value.
        /// Lines without the separator are skipped; a later key replaces an earlier one. Gives
        /// null for null or empty text.
        /// </summary>
        internal static Dictionary<string, string> SplitKeyValueLines(string text, string separator)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            var values = new Dictionary<string, string>();
            foreach (string line in text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries))
            {
                int index = line.IndexOf(separator, StringComparison.Ordinal);
                if (index < 0)
                    continue;
                values[line.Substring(0, index).Trim()] = line.Substring(index + separator.Length).Trim();
            }
            return values;
        }
    }
}

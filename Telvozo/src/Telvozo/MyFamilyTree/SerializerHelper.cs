/*
 * Wraps XmlSerializer and XmlDocument for reading objects from a stream, a string or a TextReader,
 * and for writing them to a stream, a TextWriter or a string. Every read path goes through an
 * XmlReader that prohibits DTDs, accepts fragments, skips validation and does not check
 * characters. The overloads without a serializer build one for T0 and pass it to the matching
 * overload. ToXml writes through SerializeTo into a StringWriter and returns the text.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
	internal static class SerializerHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static T0 DeserializeFromStream<T0>(object stream)
		{
			// A new XmlSerializer for T0 is built on each call.
			return SerializerHelper.DeserializeFromStream<T0>(stream, new XmlSerializer(typeof(T0)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static T0 DeserializeFromStream<T0>(object stream, object serializer)
		{
			// Fragment conformance lets input without a single document root be read; DTD
			// processing is refused.
			var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, ConformanceLevel = ConformanceLevel.Fragment, ValidationType = ValidationType.None, CheckCharacters = false };
			// The stream argument must be a Stream and the serializer an XmlSerializer, or the
			// casts throw InvalidCastException.
			return (T0)((XmlSerializer)serializer).Deserialize(XmlReader.Create((Stream)stream, settings));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static T0 DeserializeFromString<T0>(object xml, object serializer)
		{
			var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, ConformanceLevel = ConformanceLevel.Fragment, ValidationType = ValidationType.None, CheckCharacters = false };
			// The xml argument must be a string; it is read through a StringReader with the same
			// reader settings.
			return (T0)((XmlSerializer)serializer).Deserialize(XmlReader.Create((TextReader)new StringReader((string)xml), settings));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static T0 DeserializeFromString<T0>(object xml)
		{
			return SerializerHelper.DeserializeFromString<T0>(xml, new XmlSerializer(typeof(T0)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static T0 DeserializeFromReader<T0>(object reader)
		{
			return SerializerHelper.DeserializeFromReader<T0>(reader, new XmlSerializer(typeof(T0)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static T0 DeserializeFromReader<T0>(object reader, object serializer)
		{
			var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, ConformanceLevel = ConformanceLevel.Fragment, ValidationType = ValidationType.None, CheckCharacters = false };
			// The reader argument must be a TextReader.
			return (T0)((XmlSerializer)serializer).Deserialize(XmlReader.Create((TextReader)reader, settings));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static T0 Deserialize<T0>(TextReader reader)
		{
			// Typed entry point that forwards to the object-typed reader overload.
			return SerializerHelper.DeserializeFromReader<T0>(reader);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static T0 Deserialize<T0>(Stream stream)
		{
			// Typed entry point that forwards to the object-typed stream overload.
			return SerializerHelper.DeserializeFromStream<T0>(stream);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static XmlDocument LoadXmlDocument(object xml)
		{
			var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, ConformanceLevel = ConformanceLevel.Fragment, ValidationType = ValidationType.None, CheckCharacters = false };
			// With a null XmlResolver, the document resolves no external resources while loading.
			var document = new XmlDocument { XmlResolver = null };
			XmlReader reader = XmlReader.Create(new StringReader((string)xml), settings);
			document.Load(reader);
			return document;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SerializeToStream<T0>(object stream, T0 value, object serializer)
		{
			var settings = new XmlWriterSettings { Indent = false, CheckCharacters = false };
			// Output is written without indentation and with character checking off.
			XmlWriter writer = XmlWriter.Create((Stream)stream, settings);
			((XmlSerializer)serializer).Serialize(writer, (object)value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Serialize<T0>(object writer, T0 value)
		{
			// Writes straight to the TextWriter without the XmlWriter settings used for streams.
			new XmlSerializer(typeof(T0)).Serialize((TextWriter)writer, (object)value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string ToXml<T0>(this T0 a)
		{
			using (var stringWriter = new StringWriter())
			{
				// The XML is produced from the static type T0, not the runtime type of the value.
				SerializerHelper.SerializeTo<T0>(a, stringWriter);
				return stringWriter.ToString();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SerializeTo<T0>(this T0 value, object writer)
		{
			// The writer argument must be a TextWriter.
			new XmlSerializer(typeof(T0)).Serialize((TextWriter)writer, (object)value);
		}
	}
}

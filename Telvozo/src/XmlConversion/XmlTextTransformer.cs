/*
 * Converts an XML fragment string into HTML-like markup and returns it as a string.
 * ConvertXmlFragment puts the reader, writer and pools in static fields that every other method
 * uses, so each call replaces the state left by the previous one. After ConvertRoot checks the
 * root element, ConvertNodes and ConvertElement recurse in step with the reader, each consuming
 * one element's children through its end tag. Matching attributes add nested tags, mapped element
 * names become output tags, and unmatched elements are dropped along with their text.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Telvozo.MyFamilyTree;
using Localization3;

namespace XmlConversion
{
	abstract internal class XmlTextTransformer
	{
		static XmlReader reader;
		static XmlWriter writer;
		/// <summary>
		/// bufferPooling holds text for a pending attribute, and tagPooling holds the ';'-separated
		/// tags taken from the current element's attributes.
		/// </summary>
		static StringBuilder bufferPooling;
		static StringBuilder tagPooling;

		internal static string ConvertXmlFragment (object xmlDocument)
		{
			StringBuilder result;
			string converted;

			bufferPooling = new StringBuilder (100);
			tagPooling = new StringBuilder (100);
			result = new StringBuilder (100);
			// The argument must be a string, and a null resolver stops the reader from fetching
			// external DTDs or entities.
			reader = new XmlTextReader (new StringReader ((string) xmlDocument)) { XmlResolver = null };
			writer = new HtmlEncodedTextWriter (new StringWriter (result));

			// Empty input, a first node that is not an element, or a root with the wrong name
			// yields an empty string.
			if (!ConvertRoot ())
				return string.Empty;

			// Replace changes the builder in place, turning each marker comment into a paragraph
			// break before the text is read out.
			converted = result
				.Replace ("<!-- New Paragraph -->", "</p><p>")
				.ToString ();
			reader.Dispose ();
			writer.Dispose ();
			return converted;
		}

		static bool ConvertRoot ()
		{
			if (!ReadToContent ())
				return false;
			if (reader.NodeType != XmlNodeType.Element)
				return false;
			if (reader.Name != StringTable.cwao (17554))
				return false;

			ProcessAttributes ();
			ConvertNodes (false);
			return true;
		}

		static bool ReadToContent ()
		{
			// Comments, processing instructions and declarations fall through the switch and are
			// skipped, and false means the input ran out.
			while (reader.Read ()) {
				switch (reader.NodeType) {
				case XmlNodeType.None:
				case XmlNodeType.Element:
				case XmlNodeType.Text:
				case XmlNodeType.SignificantWhitespace:
				case XmlNodeType.EndElement:
					return true;
				case XmlNodeType.Whitespace:
					if (reader.XmlSpace == XmlSpace.Preserve)
						return true;
					break;
				}
			}
			return false;
		}

		static void ProcessAttributes ()
		{
			string tagName;
			string value;
			string attrName;

			// Both pools are cleared for each element, so a parent's attribute tags never carry
			// over to its children.
			bufferPooling.Remove (0, bufferPooling.Length);
			tagPooling.Remove (0, tagPooling.Length);
			if (!reader.HasAttributes)
				return;

			while (reader.MoveToNextAttribute ()) {
				tagName = null;
				value = reader.Value;
				attrName = reader.Name;
				// A tag comes only from an exact name and value pair, and any other attribute adds
				// nothing.
				if (attrName == StringTable.cwao (17572)) {
					if (value == StringTable.cwao (17694))
						tagName = StringTable.cwao (17710);
				} else if (attrName == StringTable.cwao (17594)) {
					if (value == StringTable.cwao (17716))
						tagName = StringTable.cwao (17728);
				} else if (attrName == StringTable.cwao (17618)) {
					if (value == StringTable.cwao (17734))
						tagName = StringTable.cwao (17764);
					else if (value == StringTable.cwao (17770))
						tagName = StringTable.cwao (17792);
				} else if (attrName == StringTable.cwao (17652)) {
					if (value == StringTable.cwao (17798))
						tagName = StringTable.cwao (17820);
					else if (value == StringTable.cwao (17830))
						tagName = StringTable.cwao (17856);
				}

				if (tagName != null) {
					tagPooling.Append (tagName);
					tagPooling.Append (';');
				}
			}
			// The reader moves back to the element so that IsEmptyElement and the next Read refer
			// to the element itself.
			reader.MoveToElement ();
		}

		static void ConvertNodes (bool skipText = false)
		{
			XmlNodeType nodeType;
			bool hasContent;

			hasContent = false;
			if (reader.IsEmptyElement) {
				if (!skipText && bufferPooling.Length > 0)
					FlushPendingAttribute ();
				return;
			}

			// ConvertElement consumes each child element through its end tag, so the first
			// EndElement seen here closes this element.
			while (ReadToContent ()) {
				nodeType = reader.NodeType;
				if (nodeType == XmlNodeType.EndElement)
					return;

				if (nodeType == XmlNodeType.Element) {
					// A pending attribute is flushed only before the first child element, and only
					// if no text came first.
					if (!skipText && !hasContent && bufferPooling.Length > 0)
						FlushPendingAttribute ();
					hasContent = true;
					ConvertElement (skipText);
				} else if (nodeType == XmlNodeType.Text ||
					nodeType == XmlNodeType.SignificantWhitespace) {
					if (!skipText)
						writer.WriteString (reader.Value);
					hasContent = true;
				}
			}
		}

		static void FlushPendingAttribute ()
		{
			writer.WriteAttributeString (StringTable.cwao (17866), bufferPooling.ToString ());
			bufferPooling.Remove (0, bufferPooling.Length);
		}

		static void ConvertElement (bool skipText = false)
		{
			string elementName;
			string tagName;
			string value;
			bool isConvertTarget;
			bool hasPendingAttribute;
			string[] tags;
			int iCountup;

			if (skipText) {
				ConvertNodes (true);
				return;
			}

			tagName = null;
			elementName = reader.Name;
			if (elementName == StringTable.cwao (17890) ||
				elementName == StringTable.cwao (17902) ||
				elementName == StringTable.cwao (17880)) {
				tagName = StringTable.cwao (18052);
			} else if (elementName == StringTable.cwao (18032)) {
				tagName = StringTable.cwao (18210);
			} else if (elementName == StringTable.cwao (18020)) {
				value = reader.GetAttribute (StringTable.cwao (18114));
				if (value == null ||
					value == StringTable.cwao (16998) ||
					value == StringTable.cwao (18140) ||
					value == StringTable.cwao (18152) ||
					value == StringTable.cwao (18168) ||
					value == StringTable.cwao (18184))
					tagName = StringTable.cwao (18194);
				else
					tagName = StringTable.cwao (18202);
			} else if (elementName == StringTable.cwao (17694)) {
				tagName = StringTable.cwao (17710);
			} else if (elementName == StringTable.cwao (17940)) {
				// This branch writes its own output from the attribute value and leaves tagName
				// null, so the element's children are skipped.
				value = reader.GetAttribute (StringTable.cwao (18064));
				if (!string.IsNullOrWhiteSpace (value)) {
					writer.WriteStartElement (StringTable.cwao (18090));
					writer.WriteAttributeString (StringTable.cwao (18096), value);
					writer.WriteString (value);
					writer.WriteEndElement ();
				}
			} else if (elementName == StringTable.cwao (17962) ||
				elementName == StringTable.cwao (17984) ||
				elementName == StringTable.cwao (17554)) {
				tagName = StringTable.cwao (18108);
			} else if (elementName == StringTable.cwao (17716)) {
				tagName = StringTable.cwao (17728);
			}

			if (tagName == null) {
				ConvertNodes (true);
				return;
			}

			isConvertTarget = IsConvertTarget (tagName);
			// This must be read before ProcessAttributes clears bufferPooling.
			hasPendingAttribute = bufferPooling.Length > 0;
			if (isConvertTarget || hasPendingAttribute)
				writer.WriteStartElement (tagName);

			ProcessAttributes ();
			// Split after ProcessAttributes refills the pool, so these are the tags for the
			// current element.
			tags = tagPooling.ToString ().Split (new [] {';'}, StringSplitOptions.RemoveEmptyEntries);

			// If the attributes gave "a;b;", the split yields a and b, and this loop writes <a><b>
			// inside the mapped element.
			for (iCountup = 0; iCountup < tags.Length; iCountup++)
				writer.WriteStartElement (tags[iCountup]);

			ConvertNodes (false);

			// Each WriteEndElement closes the innermost open element, so the tags close in reverse
			// order as </b></a>.
			for (iCountup = 0; iCountup < tags.Length; iCountup++)
				writer.WriteEndElement ();

			if (isConvertTarget || hasPendingAttribute)
				writer.WriteEndElement ();
		}

		static bool IsConvertTarget (string tagName)
		{
			// A mapped name outside this list gets its own start element only when an attribute is
			// pending, but its attribute tags and children are still written.
			return tagName == StringTable.cwao (17728) ||
				tagName == StringTable.cwao (17710) ||
				tagName == StringTable.cwao (18108) ||
				tagName == StringTable.cwao (18194) ||
				tagName == StringTable.cwao (18202) ||
				tagName == StringTable.cwao (18210);
		}
	}
}

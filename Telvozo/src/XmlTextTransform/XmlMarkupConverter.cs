/*
 * Converts an XHTML-like markup string into HTML text, mapping element names to HTML tags and some
 * attributes to inline CSS. ConvertMarkup puts a reader and writer into static fields, then
 * ProcessPopNextNodeIntoWriter wraps the first element's content in an outer element.
 * WriteElementContent and WriteElement recurse down the tree. Each mapped element's attributes are
 * gathered by CollectStyleAttributes into the shared styleBuilder and flushed as a style attribute
 * before the element's first content. Unmapped elements are walked in skip mode, so nothing inside
 * them is written, and every tag, attribute and CSS text comes from the string table by id.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Telvozo.MyFamilyTree;
using Localization3;
using StringExtensions;

namespace XmlTextTransform
{
    /// <summary>
    /// Has only static members and static state, so one conversion's reader, writer and style
    /// buffer are shared by every method in the class.
    /// </summary>
    internal abstract class XmlMarkupConverter
    {
        private static XmlReader xhtmlReader;
        private static XmlWriter htmlWriter;
        /// <summary>
        /// Collects the CSS fragments for the element being written; it is cleared at the start of
        /// each attribute scan and after each flush.
        /// </summary>
        private static StringBuilder styleBuilder;

        internal static string ConvertMarkup(string xhtmlString)
        {
            StringBuilder htmlCode = new StringBuilder(100);
            styleBuilder = new StringBuilder(100);
            // Setting XmlResolver to null keeps the reader from resolving external resources that
            // the input refers to.
            xhtmlReader = new XmlTextReader(new StringReader(xhtmlString)) { XmlResolver = null };
            htmlWriter = new HtmlEncodedTextWriter(new StringWriter(htmlCode));
            // Input whose first significant node is not an element yields an empty string.
            if (!ProcessPopNextNodeIntoWriter())
                return string.Empty;
            // One fixed string-table text is replaced throughout the finished HTML by another
            // before returning.
            string result = htmlCode.Replace(GetStringResource(17524), GetStringResource(17538)).ToString();
            xhtmlReader.Dispose();
            htmlWriter.Dispose();
            return result;
        }

        /// <summary>
        /// Reads the first significant node, requires it to be an element, and writes its content
        /// inside a wrapper element from the string table. The root's own attributes are never
        /// collected, because styleBuilder is still empty here.
        /// </summary>
        private static bool ProcessPopNextNodeIntoWriter()
        {
            if (!MoveOnToNextCheckpoint())
                return false;
            if (xhtmlReader.NodeType != XmlNodeType.Element)
                return false;

            htmlWriter.WriteStartElement(GetStringResource(18218));
            WriteElementContent(false);
            htmlWriter.WriteEndElement();
            return true;
        }

        /// <summary>
        /// Advances the reader past comments, processing instructions and any other node kinds not
        /// listed, stopping on elements, text, significant whitespace and end tags. Returns false
        /// when the input runs out.
        /// </summary>
        private static bool MoveOnToNextCheckpoint()
        {
            while (xhtmlReader.Read())
            {
                switch (xhtmlReader.NodeType)
                {
                    case XmlNodeType.None:
                    case XmlNodeType.Element:
                    case XmlNodeType.Text:
                    case XmlNodeType.SignificantWhitespace:
                    case XmlNodeType.EndElement:
                        return true;

                    case XmlNodeType.Whitespace:
                        // Plain whitespace counts only inside xml:space="preserve"; even then
                        // WriteElementContent has no case for it, so it is passed over.
                        if (xhtmlReader.XmlSpace == XmlSpace.Preserve)
                            return true;
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Turns the current element's attributes into CSS fragments, each followed by ';', in
        /// attribute order. Unrecognized attribute names and values add nothing.
        /// </summary>
        private static void CollectStyleAttributes()
        {
            styleBuilder.Remove(0, styleBuilder.Length);
            if (!xhtmlReader.HasAttributes)
                return;

            bool appendSuffix = false;
            while (xhtmlReader.MoveToNextAttribute())
            {
                string css = null;
                string name = xhtmlReader.Name;
                string value = xhtmlReader.Value;

                if (name == GetStringResource(18532))
                {
                    string thickness = ConvertThickness(value);
                    // ConvertThickness returns the sentinel resource 19392 when every part equals
                    // resource 325052, and then no fragment is added.
                    if (thickness != GetStringResource(19392))
                        css = GetStringResource(19398) + thickness;
                }
                else if (name == GetStringResource(18472) || name == GetStringResource(18430))
                {
                    if (value == GetStringResource(19208) || value == GetStringResource(19230))
                        css = GetStringResource(19258);
                }
                else if (name == GetStringResource(18870))
                {
                    css = GetStringResource(19550) + value;
                }
                else if (name == GetStringResource(18908))
                {
                    // This value goes straight to the writer as its own attribute instead of into
                    // the style.
                    htmlWriter.WriteAttributeString(GetStringResource(19584), value);
                }
                else if (name == GetStringResource(18566))
                {
                    string thickness = ConvertThickness(value);
                    if (thickness != GetStringResource(19392))
                    {
                        css = GetStringResource(19436) + thickness;
                        // Marks that a closing suffix from the string table must be appended once
                        // after all attributes; one other attribute branch further down sets it
                        // too.
                        appendSuffix = true;
                    }
                }
                else if (name == GetStringResource(17572))
                {
                    css = GetStringResource(18992) + value.ToLowerInvariant();
                }
                else if (name == GetStringResource(18650))
                {
                    css = GetStringResource(19496) + value;
                }
                else if (name == GetStringResource(18492) || name == GetStringResource(17652))
                {
                    if (value == GetStringResource(17798))
                        css = GetStringResource(19308);
                    else if (value == GetStringResource(17830))
                        css = GetStringResource(19348);
                }
                else if (name == GetStringResource(18884))
                {
                    htmlWriter.WriteAttributeString(GetStringResource(19566), value);
                }
                else if (name == GetStringResource(18302))
                {
                    double size;
                    // Example: value "12" parses to 12, 12 * 72 / 96 = 9, Math.Ceiling keeps 9 and
                    // adding 1 gives 10, which is placed between two resource strings. An
                    // unparseable size adds nothing.
                    if (double.TryParse(value.ToLowerInvariant(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out size))
                        css = GetStringResource(19046) + (Math.Ceiling(size * 72d / 96d) + 1d).ToString(CultureInfo.InvariantCulture) + GetStringResource(19070);
                }
                else if (name == GetStringResource(18674))
                {
                    css = GetStringResource(19524) + value;
                }
                else if (name == GetStringResource(17618))
                {
                    if (value == GetStringResource(17734))
                        css = GetStringResource(19094);
                    else if (value == GetStringResource(17770))
                        css = GetStringResource(19154);
                }
                else if (name == GetStringResource(18228))
                {
                    css = GetStringResource(18926) + ConvertColor(value);
                }
                else if (name == GetStringResource(18550))
                {
                    string thickness = ConvertThickness(value);
                    if (thickness != GetStringResource(19392))
                        css = GetStringResource(19418) + thickness;
                }
                else if (name == GetStringResource(17594))
                {
                    css = GetStringResource(19018) + value.ToLowerInvariant();
                }
                else if (name == GetStringResource(18600))
                {
                    css = GetStringResource(19466) + ConvertColor(value);
                    appendSuffix = true;
                }
                else if (name == GetStringResource(18322))
                {
                    css = GetStringResource(19078) + ConvertColor(value);
                }
                else if (name == GetStringResource(18252))
                {
                    css = GetStringResource(18964) + value;
                }

                if (css != null)
                {
                    styleBuilder.Append(css);
                    styleBuilder.Append(';');
                }
            }

            if (appendSuffix)
                styleBuilder.Append(GetStringResource(19602));
            // Returns the reader from the last attribute to the element, so IsEmptyElement, Name
            // and the next Read in the callers act on the element itself.
            xhtmlReader.MoveToElement();
        }

        /// <summary>
        /// A value starting with '#' loses its first three characters and gets a prefix from the
        /// string table; for example "#FF112233" becomes that prefix followed by "112233". Other
        /// values pass through unchanged.
        /// </summary>
        private static string ConvertColor(string color)
        {
            if (StringHelpers.StartsWithChar(color, '#'))
                color = GetStringResource(19700) + color.Substring(3);
            return color;
        }

        /// <summary>
        /// Each comma-separated number is rounded up and given a unit suffix; an unparseable part
        /// becomes a fixed resource string.
        /// </summary>
        private static string ConvertThickness(string thickness)
        {
            string[] parts = thickness.Split(new char[] { ',' });
            for (int i = 0; i < parts.Length; i++)
            {
                double value;
                if (double.TryParse(parts[i], NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                    parts[i] = Math.Ceiling(value).ToString(CultureInfo.InvariantCulture) + GetStringResource(19706);
                else
                    parts[i] = GetStringResource(19714);
            }

            // When all parts equal this resource, the sentinel is returned so callers add no CSS.
            if (parts.All(part => part == GetStringResource(325052)))
                return GetStringResource(19392);

            string separator = GetStringResource(19724);
            // Two parts are swapped: "1.2,3" rounds to "2" and "3", each with the suffix, and
            // comes back as the "3" part, the separator, then the "2" part.
            if (parts.Length == 2)
                return parts[1] + separator + parts[0];
            // Four parts are rotated so the first moves to the end; any other count returns only
            // the first part.
            if (parts.Length == 4)
                return string.Concat(new string[] { parts[1], separator, parts[2], separator, parts[3], separator, parts[0] });
            return parts[0];
        }

        /// <summary>
        /// Writes the children of the current element up to its end tag. With skip set, the
        /// children are still read and recursed into, so the reader stays in step, but nothing is
        /// written.
        /// </summary>
        private static void WriteElementContent(bool skip = false)
        {
            bool contentStarted = false;

            if (xhtmlReader.IsEmptyElement)
            {
                // An empty element has no children, so any pending style is written at once.
                if (!skip && styleBuilder.Length > 0)
                    FlushAttributes();
                return;
            }

            while (MoveOnToNextCheckpoint() && xhtmlReader.NodeType != XmlNodeType.EndElement)
            {
                switch (xhtmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Attributes can only be written before the first child, so the pending
                        // style is flushed only while no content has been started.
                        if (!skip && !contentStarted && styleBuilder.Length > 0)
                            FlushAttributes();
                        contentStarted = true;
                        WriteElement(skip);
                        break;

                    case XmlNodeType.Text:
                    case XmlNodeType.SignificantWhitespace:
                        if (!skip)
                        {
                            // Same rule as for a child element, but styleBuilder is not cleared on
                            // this path.
                            if (!contentStarted && styleBuilder.Length > 0)
                                htmlWriter.WriteAttributeString(GetStringResource(17866), styleBuilder.ToString());
                            contentStarted = true;
                            htmlWriter.WriteString(xhtmlReader.Value);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the gathered CSS as the style attribute of the open element and empties the
        /// buffer so it is not written twice.
        /// </summary>
        private static void FlushAttributes()
        {
            htmlWriter.WriteAttributeString(GetStringResource(17866), styleBuilder.ToString());
            styleBuilder.Remove(0, styleBuilder.Length);
        }

        /// <summary>
        /// Maps the current element's name to an HTML tag from the string table. Elements with no
        /// mapping, including the one whose attribute produces an anchor, are then consumed in skip
        /// mode, dropping their text and children.
        /// </summary>
        private static void WriteElement(bool skip = false)
        {
            if (skip)
            {
                WriteElementContent(true);
                return;
            }

            string htmlTag = null;
            string name = xhtmlReader.Name;

            if (name == GetStringResource(17554) || name == GetStringResource(17962) || name == GetStringResource(17984))
            {
                htmlTag = GetStringResource(18108);
            }
            else if (name == GetStringResource(19744))
            {
                htmlTag = GetStringResource(19872);
            }
            else if (name == GetStringResource(17716))
            {
                htmlTag = GetStringResource(17728);
            }
            else if (name == GetStringResource(17940))
            {
                // The attribute's value becomes both the anchor target and its visible text; if it
                // is missing or blank, nothing is written.
                string link = xhtmlReader.GetAttribute(GetStringResource(18064));
                if (!string.IsNullOrWhiteSpace(link))
                {
                    htmlWriter.WriteStartElement(GetStringResource(18090));
                    htmlWriter.WriteAttributeString(GetStringResource(18096), link);
                    htmlWriter.WriteString(link);
                    htmlWriter.WriteEndElement();
                }
            }
            else if (name == GetStringResource(18020))
            {
                string marker = xhtmlReader.GetAttribute(GetStringResource(18114));
                // A missing marker attribute or any of the five listed values selects one tag;
                // every other value selects the other.
                if (marker == null
                    || marker == GetStringResource(16998)
                    || marker == GetStringResource(18140)
                    || marker == GetStringResource(18152)
                    || marker == GetStringResource(18168)
                    || marker == GetStringResource(18184))
                    htmlTag = GetStringResource(18194);
                else
                    htmlTag = GetStringResource(18202);
            }
            else if (name == GetStringResource(17880) || name == GetStringResource(17890) || name == GetStringResource(17902))
            {
                htmlTag = GetStringResource(18052);
            }
            else if (name == GetStringResource(17694))
            {
                htmlTag = GetStringResource(17710);
            }
            else if (name == GetStringResource(19800))
            {
                htmlTag = GetStringResource(19902);
            }
            else if (name == GetStringResource(19774))
            {
                htmlTag = GetStringResource(19892);
            }
            else if (name == GetStringResource(18032))
            {
                htmlTag = GetStringResource(18210);
            }
            else if (name == GetStringResource(19830))
            {
                htmlTag = GetStringResource(19916);
            }
            else if (name == GetStringResource(19730))
            {
                htmlTag = GetStringResource(9844);
            }
            else if (name == GetStringResource(19850))
            {
                htmlTag = GetStringResource(19924);
            }

            if (htmlTag == null)
            {
                WriteElementContent(true);
                return;
            }

            CollectStyleAttributes();
            bool hasStyle = styleBuilder.Length > 0;
            // The element named by resource 17890 gets its own tag only when it carries style;
            // otherwise its children are written straight into the parent.
            if (xhtmlReader.Name != GetStringResource(17890) || hasStyle)
                htmlWriter.WriteStartElement(htmlTag);
            WriteElementContent(false);
            // The reader now sits on the end tag, whose Name matches the start tag, so this test
            // gives the same answer as before and start and end stay paired; for an empty element
            // the reader has not moved.
            if (xhtmlReader.Name != GetStringResource(17890) || hasStyle)
                htmlWriter.WriteEndElement();
        }

        private static string GetStringResource(int id)
        {
            // Every tag, attribute and CSS text used in the class is fetched by numeric id through
            // this method.
            return StringTable.cwao(id);
        }
    }
}

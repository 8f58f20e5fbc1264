/*
 * Writes XML whose text is HTML-encoded and whitespace-collapsed by TextNormalizer, then emitted
 * raw so the base writer does not escape it twice.
 */
using System.Net;
using Text;

namespace Telvozo.MyFamilyTree
{
	public class HtmlEncodedTextWriter : System.Xml.XmlTextWriter
	{
		public HtmlEncodedTextWriter (System.IO.TextWriter w)
			: base(w)
		{
		}

		public override void WriteString (string text)
		{
			text = System.Net.WebUtility.HtmlEncode (text);
			text = TextNormalizer.CollapseWhitespace (text, WriteState == System.Xml.WriteState.Element, false);
			WriteRaw (text);
		}
	}
}

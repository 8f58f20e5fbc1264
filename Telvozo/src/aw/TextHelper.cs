using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace aw
{
    /// <summary>
    /// Text helpers of the story and note imports: plain text as an RTF document, and
    /// abbreviations written out in full.
    /// </summary>
    internal static class TextHelper
    {
        /// <summary>
        /// The plain text as a minimal RTF document: one paragraph a line, with '\', '{' and '}'
        /// escaped and characters outside ASCII written as Unicode escapes.
        /// </summary>
        internal static string ConvertPlainText(string text)
        {
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0 ");
            string[] lines = (text ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                    rtf.Append(@"\par ");
                foreach (char c in lines[i])
                {
                    if (c == '\\' || c == '{' || c == '}')
                        rtf.Append('\\').Append(c);
                    else if (c == '\t')
                        rtf.Append(@"\tab ");
                    else if (c > 127)
                        rtf.Append(@"\u").Append(((int)(short)c).ToString(CultureInfo.InvariantCulture)).Append('?');
                    else
                        rtf.Append(c);
                }
            }
            return rtf.Append('}').ToString();
        }

        /// <summary>
        /// Replaces every abbreviation (key) in the text with what it stands for (value), in
        /// dictionary order.
        /// </summary>
        internal static string ExpandAbbreviations(object text, Dictionary<string, string> abbreviations)
        {
            var builder = new StringBuilder((string)text);
            foreach (KeyValuePair<string, string> abbreviation in abbreviations)
                builder.Replace(abbreviation.Key, abbreviation.Value);
            return builder.ToString();
        }
    }
}

/*
 * Serializes a text node without XML escaping: on each write, its value goes through
 * TextTransforms.TextTransformer.Transform with the two flags set at construction, and the result
 * is passed to WriteRaw.
 */
using System.Xml;
using System.Xml.Linq;

namespace App.Xml {
    internal partial class XmlFragments {
        public partial class RawTextNode : XText {
            private readonly bool applyReplacements;
            private readonly bool mapTokens;

            public RawTextNode(string text, bool applyReplacements, bool mapTokens) : base(text) {
                this.applyReplacements = applyReplacements;
                this.mapTokens = mapTokens;
            }

            public override void WriteTo(XmlWriter writer) {
                // The transform runs at write time, so Value keeps the untransformed text.
                // WriteRaw emits characters such as < and & verbatim.
                WriteRawText(writer, TextTransforms.TextTransformer.Transform(GetTextValue(this), applyReplacements, mapTokens));
            }

            /// <summary>
            /// The cast throws InvalidCastException for any argument that isn't an XText.
            /// </summary>
            internal static object GetTextValue(object node) {
                return ((XText)node).Value;
            }

            internal static void WriteRawText(object writer, object text) {
                ((XmlWriter)writer).WriteRaw((string)text);
            }
        }
    }
}

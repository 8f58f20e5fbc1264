using System.Collections.Generic;
using System.Text;

namespace FileTools
{
    abstract partial class FileConverter
    {
        /// <summary>
        /// The text form of a GEDCOM BLOB: each character of the alphabet stands for six bits, four
        /// characters for three bytes.
        /// </summary>
        private abstract partial class ResourceTable
        {
            /// <summary>
            /// The bytes the text stands for, the first character in the highest bits.
            /// </summary>
            internal static byte[] EncodeTextBytes(string text)
            {
                var bytes = new List<byte>();
                for (var start = 0; start + 3 < text.Length; start += 4)
                {
                    var bits = 0;
                    for (var position = 0; position < 4; position++)
                    {
                        bits = (bits << 6) | IndexOf(text[start + position]);
                    }
                    bytes.Add((byte)(bits >> 16));
                    bytes.Add((byte)(bits >> 8));
                    bytes.Add((byte)bits);
                }
                return bytes.ToArray();
            }

            /// <summary>
            /// The bytes the text stands for in the other layout: the first character in the
            /// lowest bits.
            /// </summary>
            internal static byte[] EncodeTextAlternate(string text)
            {
                var bytes = new List<byte>();
                for (var start = 0; start + 3 < text.Length; start += 4)
                {
                    var bits = 0;
                    for (var position = 0; position < 4; position++)
                    {
                        bits |= IndexOf(text[start + position]) << (6 * position);
                    }
                    bytes.Add((byte)bits);
                    bytes.Add((byte)(bits >> 8));
                    bytes.Add((byte)(bits >> 16));
                }
                return bytes.ToArray();
            }

            /// <summary>
            /// The text of the bytes, the reverse of EncodeTextBytes; a last group of one or two
            /// bytes is filled with zero bits.
            /// </summary>
            internal static string DecodeBytes(byte[] bytes)
            {
                var alphabet = Localization3.StringTable.cwao(328592);
                var text = new StringBuilder();
                for (var start = 0; start < bytes.Length; start += 3)
                {
                    var bits = bytes[start] << 16;
                    if (start + 1 < bytes.Length)
                        bits |= bytes[start + 1] << 8;
                    if (start + 2 < bytes.Length)
                        bits |= bytes[start + 2];
                    for (var shift = 18; shift >= 0; shift -= 6)
                    {
                        text.Append(alphabet[((bits >> shift) & 63) % alphabet.Length]);
                    }
                }
                return text.ToString();
            }

            private static int IndexOf(char value)
            {
                return value < charIndexTable.Length ? charIndexTable[value] : 0;
            }
        }
    }
}

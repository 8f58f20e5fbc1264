/*
 * Converts Guids to and from a compact base64 text form, and renders them as hex strings that can
 * carry a four-character checksum. Encoding and decoding go through the nested ByteTableHolder,
 * which passes the Guid's 16 bytes to the model's Base64Encoder. ToFormattedString and
 * TryParseGuid share ComputeChecksum, so a 36-character input is checked by recomputing the
 * checksum from its first 32 hex digits.
 */
using System;
using System.Text;
using Localization3;
using StringExtensions;

namespace AppEnvironment
{
    internal abstract partial class GuidEncoder
    {
        #region FIELDS

        /// <summary>
        /// Positions into the Guid's byte array, visited in this order when summing; each entry
        /// must be below 16.
        /// </summary>
        private static readonly int[] checksumByteOrder;

        private static readonly char[] hexDigits;

        /// <summary>
        /// Shared buffer for the checksum; its first four characters are overwritten on each call
        /// and its whole contents are returned.
        /// </summary>
        private static readonly StringBuilder checksumBuilder;

        #endregion FIELDS

        #region METHODS

        internal static string NewGuidString()
        {
            Guid random = Guid.NewGuid();
            return (string)ByteTableHolder.Encode(random.ToByteArray());
        }

        internal static string GuidToCompactString(Guid source)
        {
            return (string)ByteTableHolder.Encode(source.ToByteArray());
        }

        internal static Guid ToGuid(object source)
        {
            // The Guid constructor throws unless the decoded array holds exactly 16 bytes.
            return new Guid((byte[])ByteTableHolder.Decode(source));
        }

        internal static string ToFormattedString(object source, bool withChecksum = true)
        {
            Guid guid = ToGuid(source);
            return string.Concat(guid.ToString(StringTable.GetString(38602)).ToUpperInvariant(), withChecksum ? ComputeChecksum(guid) : string.Empty);
        }

        internal static string FormatLowercase(object source)
        {
            Guid guid = ToGuid(source);
            return guid.ToString(StringTable.GetString(40406)).ToLowerInvariant();
        }

        internal static string ToCompactStringOrEmpty(object source)
        {
            if (!TryParseGuid(source, out Guid result))
            {
                return string.Empty;
            }
            return GuidToCompactString(result);
        }

        internal static bool TryParseGuid(object source, out Guid result)
        {
            // Every ordinal occurrence of the table string is removed before the length check, so
            // only 32 or 36 remaining characters can succeed.
            string text = (string)StringHelpers.ReplaceWith((string)source, StringTable.GetString(22528), string.Empty, StringComparison.Ordinal);
            int length = text.Length;
            if (length == 32)
            {
                return Guid.TryParse(text, out result);
            }
            if (length == 36 && Guid.TryParse(text.Substring(0, 32), out result))
            {
                // The comparison is ordinal, so the letter case of the last four characters must
                // match hexDigits.
                return text.Substring(32, 4) == ComputeChecksum(result);
            }
            result = Guid.Empty;
            return false;
        }

        private static string ComputeChecksum(Guid source)
        {
            // Fletcher-style totals: sum adds each byte, and sumOfSums adds sum after each step,
            // so the visiting order changes the second total. Neither can overflow: at most 16×255
            // and 255×136. If every byte were 1, sum ends at 16 (0x10) and sumOfSums at 136
            // (0x88), giving hexDigits[1], [0], [8], [8].
            int sum = 0;
            int sumOfSums = 0;
            byte[] bytes = source.ToByteArray();
            for (int index = 0; index < 16; index++)
            {
                sum += bytes[checksumByteOrder[index]];
                sumOfSums += sum;
            }
            sum %= 256;
            sumOfSums %= 256;
            checksumBuilder[0] = hexDigits[(sum & 0xF0) >> 4];
            checksumBuilder[1] = hexDigits[sum & 0xF];
            checksumBuilder[2] = hexDigits[(sumOfSums & 0xF0) >> 4];
            checksumBuilder[3] = hexDigits[sumOfSums & 0xF];
            return checksumBuilder.ToString();
        }

        #endregion METHODS

        private abstract partial class ByteTableHolder
        {
            private static readonly byte[] decodeTable;

            static ByteTableHolder()
            {
                decodeTable = CreateTable();
            }

            /// <summary>
            /// Maps each alphabet character's code to its position; codes must be below 123, a
            /// repeated character keeps its last position, and characters outside the alphabet read
            /// as 0.
            /// </summary>
            private static byte[] CreateTable()
            {
                byte[] table = new byte[123];
                int value = 0;
                string alphabet = StringTable.GetString(328792);
                for (int index = 0; index < alphabet.Length; index++)
                {
                    char c = alphabet[index];
                    table[c] = (byte)value++;
                }
                return table;
            }

            /// <summary>The bytes as compact base64 text, as the model's guid encoder writes it.</summary>
            internal static object Encode(byte[] bytes)
            {
                return new Telvozo.MyFamilyTree.GuidEncoder.Base64Encoder().Encode(bytes);
            }

            internal static object Decode(object source)
            {
                return new Telvozo.MyFamilyTree.GuidEncoder.Base64Encoder().GetBytes((string)source);
            }
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// <para>Encoding library for encoding and decoding ANSEL strings.</para>
    /// <para> See http://lcweb2.loc.gov/diglib/codetables/45.html for the official character set.</para>
    /// <para> For more information see http://www.archives.ca/06/06010103_e.html#representationOfTransliteratedCharacters </para>
    /// </summary>
    internal class AnselEncoding : Encoding
    {

        /// <summary>
        /// Built once in the static constructor and only read afterwards, so they can be shared
        /// across all instances.
        /// </summary>
        private static readonly Dictionary<int, int> anselToUnicode;
        private static readonly Dictionary<int, int> anselToUnicodeExtra;
        private static readonly Dictionary<int, int> anselToUnicodeEszett;
        private static readonly Dictionary<int, int> unicodeToAnsel;
        private static readonly Dictionary<int, int> unicodeToAnselEszett;
        /// <summary>
        /// Per-instance state carried between calls, so one instance should not be used by two
        /// threads or two streams at once.
        /// </summary>
        private readonly Stack<char> pendingMarks = new Stack<char>();
        private readonly Stack<byte> pendingBases = new Stack<byte>();

        /// <summary>
        /// Gets the body name.
        /// </summary>
        /// <value>The body name.</value>
        /// <returns><see cref="EncodingName"/> http://msdn.microsoft.com/en-us/library/aa227348(SQL.80).aspx</returns>
        public override string BodyName => (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(48674);
        /// <summary>
        /// Gets the header name.
        /// </summary>
        /// <value>The header name.</value>
        /// <returns><see cref="EncodingName"/>. http://msdn.microsoft.com/en-us/library/aa227348(SQL.80).aspx</returns>
        public override string HeaderName => (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(48674);
        /// <summary>
        /// Gets the web name.
        /// </summary>
        /// <value>The web name.</value>
        /// <returns><see cref="EncodingName"/> http://www.iana.org/assignments/character-sets/character-sets.xml</returns>
        public override string WebName => (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(48674);
        /// <summary>
        /// Gets the human-readable description of the current encoding.
        /// </summary>
        /// <value>The name of the encoding.</value>
        public override string EncodingName => (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(47318);
        /// <summary>
        /// Gets a value indicating whether the current <see cref="Encoding"/> object can be used by mail and news clients for displaying content.
        /// </summary>
        /// <value><c>true</c> if this instance can be used by mail and news clients for displaying content; otherwise, <c>false</c>.</value>
        public override bool IsMailNewsDisplay => false;
        /// <summary>
        /// Gets a value indicating whether the current <see cref="Encoding"/> object can be used by mail and news clients for saving content.
        /// </summary>
        /// <value><c>true</c> if this instance can be used by mail and news clients for saving content; otherwise, <c>false</c>.</value>
        public override bool IsMailNewsSave => false;

        /// <summary>
        /// Keys are ANSEL byte values and values are Unicode code points; bytes 224 and above are
        /// combining marks, which the encode and decode loops test by that range.
        /// </summary>
        static AnselEncoding()
        {
            anselToUnicode = new Dictionary<int, int> {
        {161, 0x0141},
        {162, 0x00D8},
        {163, 0x0110},
        {164, 0x00DE},
        {165, 0x00C6},
        {166, 0x0152},
        {167, 0x02B9},
        {168, 0x00B7},

        {169, 0x266D},


        {170, 0x00AE},

        {171, 0x00B1},

        {172, 0x01A0},


        {173, 0x01AF},
        {174, 0x02BC},

        {176, 0x02BB},

        {177, 0x0142},

        {178, 0x00F8},

        {179, 0x0111},


        {180, 0x00FE},

        {181, 0x00E6},
        {182, 0x0153},

        {183, 0x02BA},

        {184, 0x0131},

        {185, 0x00A3},

        {186, 0x00F0},

        {188, 0x01A1},

        {189, 0x01B0},

        {192, 0x00B0},

        {193, 0x2113},

        {194, 0x2117},

        {195, 0x00A9},

        {196, 0x266F},


        {197, 0x00BF},

        {198, 0x00A1},

        {224, 0x0309},

        {225, 0x0300},

        {226, 0x0301},

        {227, 0x0302},

        {228, 0x0303},

        {229, 0x0304},

        {230, 0x0306},

        {231, 0x0307},
        {232, 0x0308},

        {233, 0x030C},

        {234, 0x030A},

        {235, 0xFE20},

        {236, 0xFE21},

        {237, 0x0315},

        {238, 0x030B},

        {239, 0x0310},

        {240, 0x0327},

        {241, 0x0328},

        {242, 0x0323},

        {243, 0x0324},

        {244, 0x0325},

        {245, 0x0333},

        {246, 0x0332},

        {247, 0x0326},

        {248, 0x031C},

        {249, 0x032E},

        {250, 0xFE22},

        {251, 0xFE23},

        {254, 0x0313},
    };
            // Used only for decoding; no reverse table is built from it, so these characters
            // encode as '?'.
            anselToUnicodeExtra = new Dictionary<int, int>
    {

    {190, 0x25A1},

    {191, 0x25A0},

    {205, 0x0065},

    {206, 0x006F},

    {252, 0x0338},
    };
            anselToUnicodeEszett = new Dictionary<int, int>
    {
        {207, 0x00DF}
    };
            // The reverse table is built from anselToUnicode alone; ToDictionary throws if two
            // bytes share a code point, so keep the values unique.
            unicodeToAnsel = anselToUnicode.ToDictionary(i => i.Value, i => i.Key);
            unicodeToAnselEszett = anselToUnicodeEszett.ToDictionary(i => i.Value, i => i.Key);
        }
        /// <summary>
        /// Gets the maximum byte count.
        /// </summary>
        /// <param name="charCount">The character count.</param>
        /// <returns>The maximum number of bytes produced by encoding the specified number of characters.</returns>
        public override int GetMaxByteCount(int charCount)
        {
            // Upper bound of three bytes per char; GetBytes never writes
            // more than one byte per char.
            return charCount * 3;
        }
        /// <summary>
        /// Calculates the number of bytes produced by encoding a set of characters from the specified character array.
        /// </summary>
        /// <param name="chars">The character array containing the set of characters to encode.</param>
        /// <param name="index">The index of the first character to encode.</param>
        /// <param name="count">The number of characters to encode.</param>
        /// <returns>The number of bytes produced by encoding the specified characters.</returns>
        public override int GetByteCount(char[] chars, int index, int count)
        {
            // Counts the bytes GetBytes writes for the same chars.
            int byteCount = 0;
            bool baseHeld = pendingBases.Count > 0;
            for (int charOffset = index; charOffset < count + index; charOffset++)
            {
                byte nextByte = EncodeChar(chars[charOffset]);
                if (nextByte >= 224)
                {
                    if (baseHeld)
                        byteCount++;
                    continue;
                }
                if (baseHeld)
                {
                    byteCount++;
                    baseHeld = false;
                }
                if (IsBaseCharacter(nextByte))
                    baseHeld = true;
                else
                    byteCount++;
            }
            if (baseHeld)
                byteCount++;
            return byteCount;
        }
        /// <summary>
        /// Encodes a set of characters from the specified character array into the specified byte array.
        /// </summary>
        /// <param name="chars">The character array containing the set of characters to encode.</param>
        /// <param name="charIndex">The index of the first character to encode.</param>
        /// <param name="charCount">The number of characters to encode.</param>
        /// <param name="bytes">The byte array to contain the resulting sequence of bytes.</param>
        /// <param name="byteIndex">The index at which to start writing the resulting sequence of bytes.</param>
        /// <returns>The actual number of bytes written into <paramref name="bytes"/>.</returns>
        public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
        {
            int byteOffset = 0;
            // Loop to charCount + charIndex so the end is relative to the start index, not to
            // zero.
            for (int charOffset = charIndex; charOffset < charCount + charIndex; charOffset++)
            {
                byte nextByte = EncodeChar(chars[charOffset]);

                // Bytes 224 and above are combining marks; they are only written when a base
                // letter is waiting, and are dropped otherwise.
                if (nextByte >= 224)
                {
                    // A combining mark precedes its base letter in ANSEL.
                    if (pendingBases.Any())
                    {
                        bytes[byteOffset + byteIndex] = nextByte;
                        byteOffset++;
                    }
                    continue;
                }
                // Flush any held base letter before a non-mark byte, so a held base is written
                // after the marks that followed it in Unicode.
                while (pendingBases.Count > 0)
                {
                    bytes[byteOffset + byteIndex] = pendingBases.Pop();
                    byteOffset++;
                }
                // Base letters are held back one step so a following combining mark can be written
                // in front of them.
                if (IsBaseCharacter(nextByte))
                {
                    pendingBases.Push(nextByte);
                }
                else
                {
                    bytes[byteOffset + byteIndex] = nextByte;
                    byteOffset++;
                }
            }
            // A base letter still held when the loop ends is written after its marks.
            while (pendingBases.Count > 0)
            {
                bytes[byteOffset + byteIndex] = pendingBases.Pop();
                byteOffset++;
            }
            return byteOffset;
        }
        /// <summary>
        /// Gets the maximum char count.
        /// </summary>
        /// <param name="byteCount">The byte count.</param>
        /// <returns>The maximum number of characters produced by decoding the specified number of bytes.</returns>
        public override int GetMaxCharCount(int byteCount)
        {
            // Upper bound of three chars per byte.
            return byteCount * 3;
        }
        /// <summary>
        /// Calculates the number of characters produced by decoding a sequence of bytes from the specified byte array.
        /// </summary>
        /// <param name="bytes">The byte array containing the sequence of bytes to decode.</param>
        /// <param name="index">The index of the first byte to decode.</param>
        /// <param name="count">The number of bytes to decode.</param>
        /// <returns>
        /// The number of characters produced by decoding the specified sequence of bytes.
        /// </returns>
        public override int GetCharCount(byte[] bytes, int index, int count)
        {
            int charCount = 0;
            int heldMarks = pendingMarks.Count;
            for (int byteOffset = index; byteOffset < count + index; byteOffset++)
            {
                if (bytes[byteOffset] >= 224)
                {
                    heldMarks++;
                    continue;
                }
                charCount++;
                char nextChar = DecodeByte(bytes[byteOffset]);
                if (IsBaseCharacter(nextChar))
                {
                    charCount += heldMarks;
                    heldMarks = 0;
                }
                else if (nextChar >= '0')
                {
                    heldMarks = 0;
                }
            }
            return charCount;
        }
        /// <summary>
        /// Decodes a sequence of bytes from the specified byte array into the specified character array.
        /// </summary>
        /// <param name="bytes">The byte array containing the sequence of bytes to decode.</param>
        /// <param name="byteIndex">The index of the first byte to decode.</param>
        /// <param name="byteCount">The number of bytes to decode.</param>
        /// <param name="chars">The character array to contain the resulting set of characters.</param>
        /// <param name="charIndex">The index at which to start writing the resulting set of characters.</param>
        /// <returns>
        /// The actual number of characters written into <paramref name="chars"/>.
        /// </returns>
        public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
        {
            // Clears the array from charIndex onward.
            for (int i = charIndex; i < chars.Length; i++)
                chars[i] = '\0';

            int charOffset = 0;
            for (int byteOffset = byteIndex; byteOffset < byteCount + byteIndex; byteOffset++)
            {
                char nextChar = DecodeByte(bytes[byteOffset]);
                // A one-char buffer returns after the first byte and drops any held marks.
                if (chars.Length == 1)
                {
                    pendingMarks.Clear();
                    chars[charIndex] = nextChar;
                    return 1;
                }
                // Marks come before their base in ANSEL; they are held until the base is written.
                if (bytes[byteOffset] >= 224)
                {
                    // A combining mark is written after its base letter in Unicode.
                    pendingMarks.Push(nextChar);
                    continue;
                }
                chars[charOffset + charIndex] = nextChar;
                charOffset++;

                // Nothing to attach, so the next byte is taken straight away.
                if (pendingMarks.Count == 0)
                    continue;
                // Popping the stack writes the last held mark first, e.g. ANSEL marks m1 m2 then
                // 'a' give 'a', m2, m1.
                if (IsBaseCharacter(nextChar))
                {
                    while (pendingMarks.Count > 0)
                    {
                        chars[charOffset + charIndex] = pendingMarks.Pop();
                        charOffset++;
                    }
                }
                else if (nextChar >= '0')
                {
                    // A non-base char at or above '0' ends the sequence and drops the held marks;
                    // below '0' they are kept for a later base.
                    pendingMarks.Clear();
                }
            }
            // Marks still held at the end stay in pendingMarks for the next call.
            return charOffset;
        }

        /// <summary>
        /// Takes both byte values and chars: ASCII letters plus the listed ANSEL letter ranges.
        /// </summary>
        private static bool IsBaseCharacter(int value)
        {
            return value >= 65 && value <= 90
                || value >= 97 && value <= 122
                || value >= 161 && value <= 166
                || value >= 177 && value <= 182
                || value >= 186 && value <= 188
                || value == 172 || value == 173 || value == 184;
        }

        /// <summary>
        /// ASCII maps to itself; each table is tried in turn, and bytes found in none become '?'.
        /// </summary>
        private static char DecodeByte(byte value)
        {
            if (value < 128)
                return (char)value;
            if (anselToUnicode.ContainsKey(value))
                return (char)anselToUnicode[value];
            if (anselToUnicodeExtra.ContainsKey(value))
                return (char)anselToUnicodeExtra[value];
            if (anselToUnicodeEszett.ContainsKey(value))
                return (char)anselToUnicodeEszett[value];
            return '?';
        }

        /// <summary>
        /// Chars with no ANSEL byte become 63, the ASCII '?', the same fallback DecodeByte uses.
        /// </summary>
        private static byte EncodeChar(char value)
        {
            if (value < 128)
                return (byte)value;
            if (unicodeToAnsel.ContainsKey(value))
                return (byte)unicodeToAnsel[value];
            if (unicodeToAnselEszett.ContainsKey(value))
                return (byte)unicodeToAnselEszett[value];
            return 63;
        }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace Encodings2
{
    /// <summary>
    /// ダイアクリティカルマークを基底文字の前に置く 1 バイト文字コードと Unicode とを変換するエンコーディング
    /// </summary>
    class DiacriticEncoding : System.Text.Encoding
    {
        /// <summary>
        /// Decoding state that lasts between calls: marks read before their base letter.
        /// </summary>
        private readonly Stack<char> _preservations;
        /// <summary>
        /// Encoding state that lasts between calls: a base letter waiting for its marks.
        /// </summary>
        private readonly Stack<byte> _preservationsAsCodes;

        /// <summary>
        /// Code page 231 is passed to the base Encoding, while the name properties below report
        /// their own fixed values.
        /// </summary>
        public DiacriticEncoding() : base(231)
        {
            this._preservations = new Stack<char>(2);
            this._preservationsAsCodes = new Stack<byte>(1);
        }

        public override string BodyName
        {
            get { return "euc-jp"; }
        }

        public override string HeaderName
        {
            get { return "euc-jp"; }
        }

        public override string WebName
        {
            get { return "euc-jp"; }
        }

        public override string EncodingName
        {
            get { return "QuickJisKana"; }
        }

        public override bool IsMailNewsDisplay
        {
            get { return false; }
        }

        public override bool IsMailNewsSave
        {
            get { return false; }
        }

        #region Character preservation

        private static readonly Dictionary<int, int> changedCharacters1;
        private static readonly Dictionary<int, int> changedCharacters2;
        private static readonly Dictionary<int, int> leftCharacters;
        private static readonly Dictionary<int, int> reversedChangedCharacters1;
        private static readonly Dictionary<int, int> reversedLeftCharacters;

        static DiacriticEncoding()
        {
            changedCharacters1 = new Dictionary<int, int>
            {
                { 0xA1, 0x0141 }, // Ł
                { 0xA2, 0x00D8 }, // Ø
                { 0xA3, 0x0110 }, // Đ
                { 0xA4, 0x00DE }, // Þ
                { 0xA5, 0x00C6 }, // Æ
                { 0xA6, 0x0152 }, // Œ
                { 0xA7, 0x02B9 }, // ʹ
                { 0xA8, 0x00B7 }, // ·
                { 0xA9, 0x266D }, // ♭
                { 0xAA, 0x00AE }, // ®
                { 0xAB, 0x00B1 }, // ±
                { 0xAC, 0x01A0 }, // Ơ
                { 0xAD, 0x01AF }, // Ư
                { 0xAE, 0x02BC }, // ʼ
                { 0xB0, 0x02BB }, // ʻ
                { 0xB1, 0x0142 }, // ł
                { 0xB2, 0x00F8 }, // ø
                { 0xB3, 0x0111 }, // đ
                { 0xB4, 0x00FE }, // þ
                { 0xB5, 0x00E6 }, // æ
                { 0xB6, 0x0153 }, // œ
                { 0xB7, 0x02BA }, // ʺ
                { 0xB8, 0x0131 }, // ı
                { 0xB9, 0x00A3 }, // £
                { 0xBA, 0x00F0 }, // ð
                { 0xBC, 0x01A1 }, // ơ
                { 0xBD, 0x01B0 }, // ư
                { 0xC0, 0x00B0 }, // °
                { 0xC1, 0x2113 }, // ℓ
                { 0xC2, 0x2117 }, // ℗
                { 0xC3, 0x00A9 }, // ©
                { 0xC4, 0x266F }, // ♯
                { 0xC5, 0x00BF }, // ¿
                { 0xC6, 0x00A1 }, // ¡
                { 0xE0, 0x0309 }, // "COMBINING HOOK ABOVE"
                { 0xE1, 0x0300 }, // "COMBINING GRAVE ACCENT"
                { 0xE2, 0x0301 }, // "COMBINING ACUTE ACCENT"
                { 0xE3, 0x0302 }, // "COMBINING CIRCUMFLEX ACCENT"
                { 0xE4, 0x0303 }, // "COMBINING TILDE"
                { 0xE5, 0x0304 }, // "COMBINING MACRON"
                { 0xE6, 0x0306 }, // "COMBINING BREVE"
                { 0xE7, 0x0307 }, // "COMBINING DOT ABOVE"
                { 0xE8, 0x0308 }, // "COMBINING DIAERESIS"
                { 0xE9, 0x030C }, // "COMBINING CARON"
                { 0xEA, 0x030A }, // "COMBINING RING ABOVE"
                { 0xEB, 0xFE20 }, // "COMBINING LIGATURE LEFT HALF"
                { 0xEC, 0xFE21 }, // "COMBINING LIGATURE RIGHT HALF"
                { 0xED, 0x0315 }, // "COMBINING COMMA ABOVE RIGHT"
                { 0xEE, 0x030B }, // "COMBINING DOUBLE ACUTE ACCENT"
                { 0xEF, 0x0310 }, // "COMBINING CANDRABINDU"
                { 0xF0, 0x0327 }, // "COMBINING CEDILLA"
                { 0xF1, 0x0328 }, // "COMBINING OGONEK"
                { 0xF2, 0x0323 }, // "COMBINING DOT BELOW"
                { 0xF3, 0x0324 }, // "COMBINING DIAERESIS BELOW"
                { 0xF4, 0x0325 }, // "COMBINING RING BELOW"
                { 0xF5, 0x0333 }, // "COMBINING DOUBLE LOW LINE"
                { 0xF6, 0x0332 }, // "COMBINING LOW LINE"
                { 0xF7, 0x0326 }, // "COMBINING COMMA BELOW"
                { 0xF8, 0x031C }, // "COMBINING LEFT HALF RING BELOW"
                { 0xF9, 0x032E }, // "COMBINING BREVE BELOW"
                { 0xFA, 0xFE22 }, // "COMBINING DOUBLE TILDE LEFT HALF"
                { 0xFB, 0xFE23 }, // "COMBINING DOUBLE TILDE RIGHT HALF"
                { 0xFE, 0x0313 }, // "COMBINING COMMA ABOVE"
            };

            // These mappings are used for decoding only. No reverse table is built from them.
            changedCharacters2 = new Dictionary<int, int>
            {
                { 0xBE, 0x25A1 }, // □
                { 0xBF, 0x25A0 }, // ■
                { 0xCD, 0x0065 }, // e
                { 0xCE, 0x006F }, // o
                { 0xFC, 0x0338 }, // "COMBINING LONG SOLIDUS OVERLAY"
            };

            leftCharacters = new Dictionary<int, int>
            {
                { 0xCF, 0x00DF }, // ß
            };

            // ToDictionary throws on a duplicate value, so each Unicode value must appear only
            // once in these tables.
            reversedChangedCharacters1 = changedCharacters1.ToDictionary(x => x.Value, x => x.Key);
            reversedLeftCharacters = leftCharacters.ToDictionary(x => x.Value, x => x.Key);
        }

        #endregion Character preservation

        /// <summary>
        /// Tests a byte code of the legacy set, not a Unicode value: ASCII letters plus the legacy
        /// letters Ł to Œ, Ơ, Ư, ł to œ, ı, ð, ơ.
        /// </summary>
        private static bool CanCarryDiacritic(int code)
        {
            return ('A' <= code && code <= 'Z')
                || ('a' <= code && code <= 'z')
                || (0xA1 <= code && code <= 0xA6)
                || code == 0xAC
                || code == 0xAD
                || (0xB1 <= code && code <= 0xB6)
                || code == 0xB8
                || (0xBA <= code && code <= 0xBC);
        }

        /// <summary>
        /// ASCII passes through unchanged. The tables are tried in order, and any unmapped high
        /// byte decodes to '?'.
        /// </summary>
        private static char ConvertToZeroXXXXChar(byte value)
        {
            if (value < 0x80)
            {
                return (char)value;
            }

            int z;
            if (changedCharacters1.TryGetValue(value, out z))
            {
                return (char)z;
            }
            else if (changedCharacters2.TryGetValue(value, out z))
            {
                return (char)z;
            }
            else if (leftCharacters.TryGetValue(value, out z))
            {
                return (char)z;
            }

            return '?';
        }

        /// <summary>
        /// Only changedCharacters1 and leftCharacters are reversed, so characters found only in
        /// changedCharacters2 encode as '?'.
        /// </summary>
        private static byte ConvertToJisByte(char value)
        {
            if (value < 0x80)
            {
                return (byte)value;
            }

            int code;
            if (reversedChangedCharacters1.TryGetValue(value, out code))
            {
                return (byte)code;
            }
            else if (reversedLeftCharacters.TryGetValue(value, out code))
            {
                return (byte)code;
            }

            return (byte)'?';
        }

        public override int GetMaxByteCount(int charCount)
        {
            return charCount * 3;
        }

        /// <summary>
        /// One character is counted as one byte. Held letters and dropped marks can make the actual
        /// count smaller.
        /// </summary>
        public override int GetByteCount(char[] chars, int index, int count)
        {
            return count;
        }

        /// <summary>
        /// Combining marks are written before the letter they modify: a letter that can carry a
        /// mark is held on the stack and written when the next non-mark character arrives or the
        /// text ends. For example, "e" followed by U+0301 becomes bytes E2 65.
        /// </summary>
        public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
        {
            var byteCount = 0;
            for (var readCharIndex = charIndex; readCharIndex < (charCount + charIndex); readCharIndex++)
            {
                var v = ConvertToJisByte(chars[readCharIndex]);

                // A mark byte (0xE0 and above) is written only while a base letter is held, so a
                // mark with no held letter is dropped.
                if (v >= 0xe0)
                {
                    if (this._preservationsAsCodes.Any())
                    {
                        bytes[byteCount + byteIndex] = v;
                        byteCount++;
                    }

                    continue;
                }

                // A non-mark character releases the held letter, which places it after any marks
                // written since it was pushed.
                while (this._preservationsAsCodes.Count > 0)
                {
                    bytes[byteCount + byteIndex] = this._preservationsAsCodes.Pop();
                    byteCount++;
                }

                if (CanCarryDiacritic(v))
                {
                    this._preservationsAsCodes.Push(v);
                    continue;
                }

                bytes[byteCount + byteIndex] = v;
                byteCount++;
            }
            // A letter still held at the end is written after its marks.
            while (this._preservationsAsCodes.Count > 0)
            {
                bytes[byteCount + byteIndex] = this._preservationsAsCodes.Pop();
                byteCount++;
            }
            return byteCount;
        }

        public override int GetMaxCharCount(int byteCount)
        {
            return byteCount * 3;
        }

        /// <summary>
        /// One byte is counted as one character, although reordering never produces more characters
        /// than bytes.
        /// </summary>
        public override int GetCharCount(byte[] bytes, int index, int count)
        {
            return count;
        }

        /// <summary>
        /// Decoding reverses the byte order: marks that come before a letter are collected, then
        /// written after it. For example, bytes E2 65 decode to "e" followed by U+0301.
        /// </summary>
        public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
        {
            // The output array is zeroed from charIndex onward.
            for (var clearIndex = charIndex; clearIndex < chars.Length; clearIndex++)
            {
                chars[clearIndex] = '\0';
            }

            int charCount = 0;
            for (int readByteIndex = byteIndex; readByteIndex < byteCount + byteIndex; readByteIndex++)
            {
                var c = ConvertToZeroXXXXChar(bytes[readByteIndex]);

                // A one-element output buffer gets just the first decoded character. Any pending
                // marks are discarded.
                if (chars.Length == 1)
                {
                    this._preservations.Clear();
                    chars[charIndex] = c;
                    return 1;
                }

                // Mark bytes are held until the base character that follows them.
                if (bytes[readByteIndex] >= 0xe0)
                {
                    this._preservations.Push(c);
                    continue;
                }

                chars[charCount + charIndex] = c;
                charCount++;

                // Marks attach only to characters that can carry them. For other characters at or
                // above '0', the held marks are dropped. For characters below '0', the marks stay
                // held for a later character.
                while (this._preservations.Count > 0)
                {
                    if (CanCarryDiacritic(bytes[readByteIndex]))
                    {
                        foreach (var mark in this._preservations.Reverse())
                        {
                            chars[charCount + charIndex] = mark;
                            charCount++;
                        }
                        this._preservations.Clear();
                    }
                    else if (c >= '0')
                    {
                        this._preservations.Pop();
                    }
                    else
                    {
                        break;
                    }
                }
            }

            return charCount;
        }
    }
}

/*
 * Converts between Unicode text and ANSEL bytes as a System.Text.Encoding subclass. Single
 * characters and bytes go through static dictionaries built in the static constructor, and values
 * below 128 pass through unchanged. Beyond that mapping the main work is reordering: ANSEL puts a
 * combining mark before its letter and Unicode puts it after. GetBytes therefore holds a base
 * letter on a stack until the marks that follow it are written, and GetChars holds marks on a
 * stack until the letter after them is written. Marks still pending when GetChars returns stay on
 * the instance's stack for the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Properties
{
    internal class AnselTextEncoding : System.Text.Encoding
    {
        /// <summary>
        /// Two-way table, keyed by ANSEL byte, whose values are Unicode code points; the static
        /// constructor inverts it into UnicodeToAnsel, so its values must stay distinct or
        /// ToDictionary throws while the type initializes.
        /// </summary>
        private static readonly Dictionary<int, int> AnselToUnicode;
        /// <summary>
        /// Used only by DecodeByte and never inverted, so these bytes decode but do not round-trip:
        /// byte 205 decodes to code point 101, which EncodeChar sends through its below-128 branch
        /// and writes as byte 101.
        /// </summary>
        private static readonly Dictionary<int, int> DecodeOnlyAnselToUnicode;
        /// <summary>
        /// Inverted into ExtraUnicodeToAnsel, so unlike DecodeOnlyAnselToUnicode its entry
        /// round-trips.
        /// </summary>
        private static readonly Dictionary<int, int> ExtraAnselToUnicode;
        private static readonly Dictionary<int, int> UnicodeToAnsel;
        private static readonly Dictionary<int, int> ExtraUnicodeToAnsel;

        // Combining marks read before the letter they belong to.
        private readonly Stack<char> pendingMarks;

        // Letter waiting for the combining marks that follow it.
        private readonly Stack<byte> pendingBases;

        /// <summary>
        /// BodyName, HeaderName and WebName all pass the same id to SelectDistributedWrapper and
        /// cast its result to string, so the three names agree.
        /// </summary>
        public override string BodyName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (string)SelectDistributedWrapper(29146);
            }
        }

        public override string HeaderName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (string)SelectDistributedWrapper(29146);
            }
        }

        public override string WebName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (string)SelectDistributedWrapper(29146);
            }
        }

        public override string EncodingName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (string)SelectDistributedWrapper(9670);
            }
        }

        public override bool IsMailNewsDisplay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        public override bool IsMailNewsSave
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        // Converts an ANSEL byte to its Unicode character.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Char DecodeByte(byte code)
        {
            // ASCII bytes decode to themselves. Higher bytes are tried in the three tables in
            // order, so a byte present in more than one table takes the first match.
            if (code < 128)
            {
                return (Char)code;
            }
            else if (AnselToUnicode.ContainsKey((int)code))
            {
                return (Char)AnselToUnicode[(int)code];
            }
            else if (DecodeOnlyAnselToUnicode.ContainsKey((int)code))
            {
                return (Char)DecodeOnlyAnselToUnicode[(int)code];
            }
            else if (ExtraAnselToUnicode.ContainsKey((int)code))
            {
                return (Char)ExtraAnselToUnicode[(int)code];
            }
            else
            {
                // A byte found in no table, such as 175 or 200, decodes to '?'.
                return '?';
            }
        }

        // Converts a Unicode character to its ANSEL byte.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte EncodeChar(Char character)
        {
            // Characters below 128 encode to the same byte value. Others are looked up in the
            // inverted tables, and anything unmapped becomes 63, the ASCII question mark, just as
            // DecodeByte falls back to '?'.
            if (character < 128)
            {
                return (byte)character;
            }
            else if (UnicodeToAnsel.ContainsKey((int)character))
            {
                return (byte)UnicodeToAnsel[(int)character];
            }
            else if (ExtraUnicodeToAnsel.ContainsKey((int)character))
            {
                return (byte)ExtraUnicodeToAnsel[(int)character];
            }
            else
            {
                return 63;
            }
        }

        // Letters that carry combining marks.
        private static bool IsBaseLetter(int code)
        {
            // Ranges are ANSEL byte values, not Unicode code points, so callers must pass the
            // already encoded byte.
            return (code >= 161 && code <= 166)
                || (code >= 'A' && code <= 'Z')
                || (code >= 177 && code <= 182)
                || (code >= 'a' && code <= 'z')
                || (code >= 186 && code <= 189)
                || code == 172
                || code == 173
                || code == 184;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Int32 GetMaxByteCount(Int32 charCount)
        {
            // Each character produces at most one byte in GetBytes, so this bound is three times
            // larger than needed.
            return charCount * 3;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Int32 GetByteCount(Char[] chars, Int32 index, Int32 count)
        {
            // Counts one byte per character; GetBytes may write fewer, because it skips a mark
            // that has no base letter pending before it.
            return count;
        }

        // Writes combining marks before the letter they follow in Unicode.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Int32 GetBytes(Char[] chars, Int32 charIndex, Int32 charCount, Byte[] bytes, Int32 byteIndex)
        {
            // written counts bytes stored from byteIndex onward and is the return value.
            Int32 written = 0;
            for (Int32 position = charIndex; position < charCount + charIndex; position++)
            {
                // Every character is mapped to its ANSEL byte before the reordering decision.
                byte code = LogoutDistributedWrapper(chars[position]);
                // The code treats every byte from 224 up as a combining mark. Anything below that
                // first flushes the held letter, so the marks written before it are the ones that
                // came after it in Unicode.
                if (code < 224)
                {
                    // Because each non-mark flushes before pushing, at most one letter is ever
                    // held here.
                    while (SetDistributedWrapper(pendingBases) > 0)
                    {
                        bytes[written + byteIndex] = pendingBases.Pop();
                        written++;
                    }

                    // A base letter is held back so that the marks following it in Unicode can be
                    // written first.
                    if (IsBaseLetter(code))
                    {
                        pendingBases.Push(code);
                    }
                    else
                    {
                        bytes[written + byteIndex] = code;
                        written++;
                    }
                }
                else if (pendingBases.Any())
                {
                    // Trace of "e" followed by U+0301: 'e' is held, the mark encodes to 226 and is
                    // written here, and the final flush then writes 'e', giving bytes 226, 101. A
                    // mark arriving with no held letter is not written.
                    bytes[written + byteIndex] = code;
                    written++;
                }
            }
            // Flushes a letter that ends the input so it is not left on the stack.
            while (SetDistributedWrapper(pendingBases) > 0)
            {
                bytes[written + byteIndex] = pendingBases.Pop();
                written++;
            }
            return written;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Int32 GetMaxCharCount(Int32 byteCount)
        {
            // Each byte produces at most one character in GetChars, apart from marks carried over
            // from an earlier call.
            return byteCount * 3;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Int32 GetCharCount(Byte[] bytes, Int32 index, Int32 count)
        {
            // Counts one character per byte, the same assumption GetByteCount makes in the other
            // direction.
            return count;
        }

        // Places combining marks after the letter they precede in ANSEL.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Int32 GetChars(Byte[] bytes, Int32 byteIndex, Int32 byteCount, Char[] chars, Int32 charIndex)
        {
            // The output array is zeroed from charIndex onward.
            for (Int32 position = charIndex; position < chars.Length; position++)
            {
                chars[position] = '\0';
            }

            Int32 written = 0;
            // Each byte is decoded first; marks are held and everything else is written
            // immediately.
            for (Int32 position = byteIndex; position < byteCount + byteIndex; position++)
            {
                Char character = StartDistributedWrapper(bytes[position]);
                // With a one-element output array, the first byte is decoded and returned alone
                // and any held marks are discarded, even when that byte is itself a mark.
                if (chars.Length == 1)
                {
                    ResolveDistributedWrapper(pendingMarks);
                    chars[charIndex] = character;
                    return 1;
                }

                // Held marks are stacked, so when several marks precede one letter they come out
                // in reverse order.
                if (bytes[position] >= 224)
                {
                    pendingMarks.Push(character);
                    continue;
                }

                chars[written + charIndex] = character;
                written++;

                while (NewDistributedWrapper(pendingMarks) > 0)
                {
                    // IsBaseLetter is given the ANSEL byte here, so the special letters
                    // above 127 fall in its ANSEL ranges.
                    if (IsBaseLetter(bytes[position]))
                    {
                        chars[written + charIndex] = pendingMarks.Pop();
                        written++;
                    }
                    else if (character < '0')
                    {
                        // For characters below '0', such as a space, the marks stay held and wait
                        // for the next byte.
                        break;
                    }
                    else
                    {
                        // Other non-letters, such as digits, discard one held mark per pass until
                        // the stack is empty.
                        pendingMarks.Pop();
                    }
                }
            }
            return written;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static AnselTextEncoding()
        {
            // Runs before any table is built, so nothing it calls may depend on these
            // dictionaries.
            FillDistributedWrapper();
            AnselToUnicode = new Dictionary<int, int>
            {
                { 161, 321 },
                { 162, 216 },
                { 163, 272 },
                { 164, 222 },
                { 165, 198 },
                { 166, 338 },
                { 167, 697 },
                { 168, 183 },
                { 169, 9837 },
                { 170, 174 },
                { 171, 177 },
                { 172, 416 },
                { 173, 431 },
                { 174, 700 },
                { 176, 699 },
                { 177, 322 },
                { 178, 248 },
                { 179, 273 },
                { 180, 254 },
                { 181, 230 },
                { 182, 339 },
                { 183, 698 },
                { 184, 305 },
                { 185, 163 },
                { 186, 240 },
                { 188, 417 },
                { 189, 432 },
                { 192, 176 },
                { 193, 8467 },
                { 194, 8471 },
                { 195, 169 },
                { 196, 9839 },
                { 197, 191 },
                { 198, 161 },
                { 224, 777 },
                { 225, 768 },
                { 226, 769 },
                { 227, 770 },
                { 228, 771 },
                { 229, 772 },
                { 230, 774 },
                { 231, 775 },
                { 232, 776 },
                { 233, 780 },
                { 234, 778 },
                { 235, 65056 },
                { 236, 65057 },
                { 237, 789 },
                { 238, 779 },
                { 239, 784 },
                { 240, 807 },
                { 241, 808 },
                { 242, 803 },
                { 243, 804 },
                { 244, 805 },
                { 245, 819 },
                { 246, 818 },
                { 247, 806 },
                { 248, 796 },
                { 249, 814 },
                { 250, 65058 },
                { 251, 65059 },
                { 254, 787 }
            };
            DecodeOnlyAnselToUnicode = new Dictionary<int, int>
            {
                { 190, 9633 },
                { 191, 9632 },
                { 205, 101 },
                { 206, 111 },
                { 252, 824 }
            };
            ExtraAnselToUnicode = new Dictionary<int, int>
            {
                { 207, 223 }
            };
            // Both inverses are built from the finished forward tables, so every forward entry
            // added there is encodable without further changes.
            UnicodeToAnsel = AnselToUnicode.ToDictionary(pair => pair.Value, pair => pair.Key);
            ExtraUnicodeToAnsel = ExtraAnselToUnicode.ToDictionary(pair => pair.Value, pair => pair.Key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillDistributedWrapper()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PushDistributedWrapper()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RunDistributedWrapper()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectDistributedWrapper(int id)
        {
            return Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte LogoutDistributedWrapper(char character)
        {
            return EncodeChar(character);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetDistributedWrapper(object stack)
        {
            // The argument must be a Stack<byte>, such as pendingBases; passing pendingMarks would
            // throw InvalidCastException.
            return ((Stack<byte>)stack).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char StartDistributedWrapper(byte code)
        {
            return DecodeByte(code);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResolveDistributedWrapper(object stack)
        {
            ((Stack<char>)stack).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int NewDistributedWrapper(object stack)
        {
            // Expects a Stack<char>, such as pendingMarks; the byte stack would fail the cast.
            return ((Stack<char>)stack).Count;
        }
    }
}

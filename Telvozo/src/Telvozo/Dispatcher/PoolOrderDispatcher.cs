/*
 * Converts Guid values to short text and back. One ProxySystemListener, created in the static
 * constructor, packs a Guid's 16 bytes into 22 characters of an alphabet loaded from a string
 * resource, and it can unpack them again. FindList decodes such text, reformats the Guid and can
 * append a checksum. LogoutList accepts 32-character text as a bare Guid, or 36-character text
 * whose last four characters must equal that checksum. CompareList re-encodes any accepted input
 * to the short form. Every literal string comes from GetString by numeric id.
 */
namespace Telvozo.Dispatcher
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.CompilerServices;

    using Telvozo.Stubs;

    internal static partial class PoolOrderDispatcher
    {
        /// <summary>
        /// This runs before the first use of any member, so the check has run and the single shared
        /// encoder exists before any method casts m_Encoder.
        /// </summary>
        static PoolOrderDispatcher()
        {
            ContextPublisherStub.VerifyFailureUtils();
            m_Encoder = new ProxySystemListener();
        }

        private static object m_Encoder;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string TestList()
        {
            // Encodes a new random Guid; its 16 bytes give 22 characters.
            return (string)((ProxySystemListener)m_Encoder).LoginClass();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ListList(Guid v)
        {
            return (string)((ProxySystemListener)m_Encoder).StopClass(v.ToByteArray());
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid DeleteList(object res)
        {
            // res must be StopClass output. 22 characters decode to the 16 bytes the Guid
            // constructor needs; other lengths give an array of another size, and the constructor
            // throws.
            return new Guid((byte[])((ProxySystemListener)m_Encoder).ResetClass((string)res));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string FindList(object spec, bool iscfg = true)
        {
            // The Guid is formatted with a format string from the resources and upper-cased before
            // Checksum reads the first 32 characters as 16 hex pairs.
            var code = DeleteList(spec).ToString(GetString(58828)).ToUpper();
            return code + (iscfg ? Checksum(code) : string.Empty);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string CompareList(object asset)
        {
            // Invalid input, including a 36-character text with a wrong checksum, returns an empty
            // string. A null argument still throws at the Replace call, and a non-string argument
            // still throws at the cast.
            if (!LogoutList(asset))
                return string.Empty;

            var text = ((string)asset).Replace(GetString(23056), string.Empty);
            if (text.Length == 32)
                return ListList(new Guid(text));
            if (text.Length == 36)
                return ListList(new Guid(text.Substring(0, 32)));
            return string.Empty;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LogoutList(object value)
        {
            Guid resg;
            // The text is stripped the same way as in CompareList, so both methods judge the same
            // length.
            var text = ((string)value).Replace(GetString(23056), string.Empty);
            if (text.Length == 32)
                return Guid.TryParse(text, out resg);
            if (text.Length != 36)
                return false;

            var res = text.Substring(0, 32);
            var sum = text.Substring(32, 4);

            if (!Guid.TryParse(res, out resg))
                return false;
            // The string comparison is ordinal and case-sensitive, so a match needs Checksum to
            // give exactly these four characters in the same case.
            return sum == Checksum(res);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string Checksum(object value)
        {
            // sum adds the 16 bytes, and res adds each running sum, so earlier bytes weigh more in
            // res. With every byte 0x01, sum ends at 16 and res at 1+2+...+16 = 136. The largest
            // totals, 4080 and 34680, fit in an int, and both are reduced modulo 256 before
            // formatting.
            int sum = 0, res = 0, i;
            for (i = 0; i < 16; i++)
            {
                sum += int.Parse(((string)value).Substring(i * 2, 2), NumberStyles.HexNumber);
                res += sum;
            }

            return string.Format(GetString(161684), sum % 256, res % 256);
        }

        private static string GetString(int id)
        {
            // Looks up a resource string by numeric id.
            return (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }

        public partial class ProxySystemListener
        {
            private readonly object m_ParamsRegistry;
            private readonly object _ConfigurationRegistry;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ProxySystemListener()
            {
                InvokeFailureHelper();
                CountFailureHelper(this);
                _ConfigurationRegistry = RevertFailureHelper(RegisterFailureHelper(217292));
                // The reverse index is built once per encoder from the same alphabet, so
                // ResetClass can map a character back to its position.
                m_ParamsRegistry = BuildIndex((IList<char>)_ConfigurationRegistry);
            }

            internal static void CountFailureHelper(object instance)
            {
            }

            /// <summary>A new guid as compact text.</summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object LoginClass()
            {
                return StopClass(Guid.NewGuid().ToByteArray());
            }

            /// <summary>
            /// Unpadded base64 over this encoder's alphabet: six bits a character, so 16 bytes give 22
            /// characters.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object StopClass(byte[] data)
            {
                var alphabet = (char[])_ConfigurationRegistry;
                var text = new System.Text.StringBuilder((data.Length * 4 + 2) / 3);
                int bits = 0, count = 0;
                foreach (byte b in data)
                {
                    // Only the low count bits are still unwritten. Older bits that shift out of
                    // the int are never read again, because each character is masked with 0x3f.
                    bits = (bits << 8) | b;
                    count += 8;
                    while (count >= 6)
                    {
                        count -= 6;
                        text.Append(alphabet[(bits >> count) & 0x3f]);
                    }
                }
                // The last character carries the leftover bits, padded with zero bits on the right.
                if (count > 0)
                {
                    // For 16 bytes, 21 characters use 126 bits and count is left at 2, so those
                    // two bits are shifted left by 4.
                    text.Append(alphabet[(bits << (6 - count)) & 0x3f]);
                }
                return text.ToString();
            }

            /// <summary>
            /// The bytes of text written by StopClass; the zero bits that padded its last character are
            /// dropped, so 22 characters give 16 bytes.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object ResetClass(string text)
            {
                var index = (byte[])m_ParamsRegistry;
                var bytes = new byte[text.Length * 6 / 8];
                int bits = 0, count = 0, n = 0;
                foreach (char c in text)
                {
                    // A character outside the alphabet with a code below 123 reads as position 0.
                    // A code of 123 or more lies outside the index array and throws.
                    bits = (bits << 6) | index[c];
                    count += 6;
                    if (count >= 8)
                    {
                        count -= 8;
                        // The cast keeps the top 8 pending bits, and the low count bits wait for
                        // the next character.
                        bytes[n++] = (byte)(bits >> count);
                    }
                }
                return bytes;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static byte[] BuildIndex(IList<char> alphabet)
            {
                // Characters need codes below 123 to fit this table. A repeated character keeps
                // the position of its last occurrence. The alphabet needs at least 64 characters,
                // because StopClass uses six-bit positions.
                byte[] index = new byte[123];
                for (byte b = 0; b < alphabet.Count; b++)
                {
                    index[alphabet[b]] = b;
                }
                return index;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InvokeFailureHelper()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object RegisterFailureHelper(int id)
            {
                return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object RevertFailureHelper(object a)
            {
                return ((string)a).ToCharArray();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ForgotFailureHelper()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CalculateFailureHelper()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AssetFailureSchema(object a)
            {
                return string.IsNullOrWhiteSpace((string)a);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object PrepareFailureSchema(object a)
            {
                return ((string)a).ToCharArray();
            }
        }
    }
}

using System;
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Encodes guids as compact base64 strings and converts them into normalized strings.
    /// </summary>
    internal static partial class GuidEncoder
    {
        /// <summary>
        /// Hex digits of a guid without separators: 16 bytes, two digits each.
        /// </summary>
        private const int LENGTH_OF_REGULAR_VERSION_4_GUID = 32;

        /// <summary>
        /// The 32 hex digits plus a four-character checksum from GetHashOfDigits.
        /// </summary>
        private const int LENGTH_OF_ENCODED_VERSION_4_GUID = 36;

        /// <summary>
        /// The separator a guid may be typed with; it is dropped before the digits are counted.
        /// </summary>
        private const string PARENT_GUID_NORMALIZED_ELEMENT_ID = "-";

        /// <summary>
        /// The two checksum sums as two hex digits each, giving the four checksum characters.
        /// </summary>
        private const string HASH_FORMAT = "{0:X2}{1:X2}";

        private static Base64Encoder guidEncoder = new Base64Encoder();

        /// <summary>
        /// Returns an empty guid string.
        /// </summary>
        internal static string EmptyGuidString()
        {
            return guidEncoder.EmptyGuid();
        }
        
        /// <summary>
        /// Returns the base64 encoded guid as a string
        /// </summary>
        /// <param name="guid">The guid to encode.</param>
        /// <returns>Base64 string of the guid.</returns>
        internal static string Encode(Guid guid)
        {
            return guidEncoder.Encode(guid.ToByteArray());
        }

        /// <summary>
        /// This gets the original value of the base64 encoded guid
        /// </summary>
        /// <param name="guidString">The base64 encoded guid.</param>
        /// <returns>Guid from base64 string.</returns>
        internal static Guid GetGuidStringFromBase64String(object guidString)
        {
            return new Guid(guidEncoder.GetBytes((string)guidString));
        }

        /// <summary>
        /// Decodes a base64 guid and returns its upper case string representation, optionally followed by a checksum.
        /// </summary>
        /// <param name="guidStringOrBase64GuidString">A base64 representation of a guid.</param>
        /// <param name="appendHash">True to append the checksum of the digits.</param>
        /// <returns>Normalized string representation of input.</returns>
        internal static string GetGuidNormalizedStringFromBase64String(object guidStringOrBase64GuidString, bool appendHash = true)
        {
            string guidString = GetGuidStringFromBase64String(guidStringOrBase64GuidString)
                .ToString(DataController.LITEDB_UUID_FORMAT).ToUpper();

            return guidString + (appendHash ? GetHashOfDigits(guidString) : string.Empty);
        }

        /// <summary>
        /// Converts a normalized guid string, with or without checksum, back into its base64 representation.
        /// </summary>
        /// <param name="normalizedGuidString">The normalized guid string.</param>
        /// <returns>Base64 string of the guid, or an empty string if the input is not valid.</returns>
        internal static string GetBase64StringFromNormalizedGuidString(object normalizedGuidString)
        {
            if (!IsBase64GuidString(normalizedGuidString))
            {
                return string.Empty;
            }

            // The separator id is removed first so both lengths below count only digits and
            // checksum.
            var guidString = ((string)normalizedGuidString).Replace(PARENT_GUID_NORMALIZED_ELEMENT_ID, string.Empty);

            // Plain form carries no checksum to strip.
            if (guidString.Length == LENGTH_OF_REGULAR_VERSION_4_GUID)
            {
                return Encode(new Guid(guidString));
            }

            if (guidString.Length == LENGTH_OF_ENCODED_VERSION_4_GUID)
            {
                // The checksum was already validated by IsBase64GuidString, so only the guid
                // digits are used.
                return Encode(new Guid(guidString.Substring(0, LENGTH_OF_REGULAR_VERSION_4_GUID)));
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns true if a string stores a normalized guid, either plain or followed by a valid checksum.
        /// </summary>
        /// <param name="input">The string to be checked.</param>
        /// <returns>True if string can be parsed into a Guid and, where present, its checksum matches.</returns>
        internal static bool IsBase64GuidString(object input)
        {
            // Throws on non-string input through the cast; returns false for any length other than
            // 32 or 36.
            var guidString = ((string)input).Replace(PARENT_GUID_NORMALIZED_ELEMENT_ID, string.Empty);
            int guidStringLength = guidString.Length;

            if (guidStringLength == LENGTH_OF_REGULAR_VERSION_4_GUID)
            {
                return Guid.TryParse(guidString, out _);
            }

            if (guidStringLength == LENGTH_OF_ENCODED_VERSION_4_GUID)
            {
                var guidPart = guidString.Substring(0, LENGTH_OF_REGULAR_VERSION_4_GUID);
                var storedSum = guidString.Substring(LENGTH_OF_REGULAR_VERSION_4_GUID, LENGTH_OF_ENCODED_VERSION_4_GUID - LENGTH_OF_REGULAR_VERSION_4_GUID);

                if (!Guid.TryParse(guidPart, out _))
                {
                    return false;
                }

                // A 36-character string with valid digits but a wrong checksum is rejected.
                return storedSum == GetHashOfDigits(guidPart);
            }

            return false;
        }

        #region Private mumbo jumbo

        /// <summary>
        /// Expects at least 32 hex characters; the first 16 byte pairs feed two running sums, both
        /// reduced modulo 256. E.g. bytes 01, 02 and zeros: hash ends at 3, runningSum is 1 + 3 +
        /// 14 * 3 = 46.
        /// </summary>
        private static string GetHashOfDigits(object value)
        {
            int hash = 0;
            int runningSum = 0;

            // Sixteen pairs cover exactly the 32 hex digits of a guid.
            for (int i = 0; i < 16; i++)
            {
                var digit = int.Parse(((string)value).Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                hash += digit;
                runningSum += hash;
            }

            return string.Format(HASH_FORMAT, hash % 256, runningSum % 256);
        }

        #endregion

        #region Base64 helpers
        /// <summary>
        /// Unpadded base64: a 16-byte guid encodes to 22 characters with no trailing '='.
        /// </summary>
        public class Base64Encoder
        {
            private readonly char[] characterMap = ("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0" +
                    "123456789+/").ToCharArray();

            private readonly byte[] base64Map;

            public Base64Encoder()
            {
                base64Map = AssignBase64CharacterMap(characterMap);
            }

            public string EmptyGuid()
            {
                return Encode(Guid.Empty.ToByteArray());
            }

            internal static byte[] AssignBase64CharacterMap(IList<char> characterMap)
            {
                // 123 covers up to 'z' (122), the highest character in the map; any character
                // outside this range throws during decoding.
                var base64Map = new byte[123];            //< Amount of characters neccessary.
                                                          // "for each character"
                for (byte i = 0; i < characterMap.Count; i++)
                {
                    // map the character to its base 64 value
                    base64Map[characterMap[i]] = i;
                }

                return base64Map;
            }

            public String Encode(Byte[] data)
            {
                int c;
                Int32 length = data.Length;
                Char[] outputCharacterArray;
                String output;

                // 'length / number of binary digits per alph = number of alph digits
                // rounded up, without padding
                Double base64Length = Math.Ceiling((length / 3.0) * 4.0);
                // For 16 bytes this is ceil(21.33) = 22, matching the characters written below.
                outputCharacterArray = new Char[(Int32)base64Length];
                // cursor
                Int32 j = 0;

                // step through each byte in the byte array
                for (Int32 i = 0; i < length; i += 3)
                {
                    // 4 6 2|4 4 4|2 6 4
                    // get the first 6 bits of the first octet
                    c = (data[i] >> 2) & 0x3f;
                    // Each 3-byte group yields up to 4 characters; a trailing group of 1 byte
                    // yields 2 and of 2 bytes yields 3.
                    outputCharacterArray[j++] = characterMap[c];

                    // convert 2nd octet;'mask off' bits already used; 
                    // shift to get the 2 msb
                    c = (data[i] & 0x03) << 4;

                    // convert only if not beyond the length of the data
                    if (length > i + 1)
                    {
                        // Only the upper 4 bits of the second byte belong to this character.
                        c |= (data[i + 1] >> 4) & 0x0f;
                    }
                    outputCharacterArray[j++] = characterMap[c];

                    // convert the second octet
                    if (length > i + 1)
                    {
                        c = (data[i + 1] & 0x0f) << 2;

                        // convert only if not beyond the length of the data
                        // taking into account the third octet in the sextet
                        if (length > i + 2)
                        {
                            // The top 2 bits of the third byte complete the third character.
                            c |= ((data[i + 2] >> 6) & 0x03);
                        }
                        outputCharacterArray[j++] = characterMap[c];

                        if (length > i + 2)
                        {
                            c = data[i + 2] & 0x3f;
                            outputCharacterArray[j++] = characterMap[c];
                        }
                    }
                }

                output = new String(outputCharacterArray);

                return output;
            }

            public Byte[] GetBytes(String data)
            {
                Int32 length = data.Length;
                Char[] codedCharacterArray = data.ToCharArray();
                // For 22 characters this is 16.5; the cast below truncates to 16 bytes, matching a
                // guid.
                var outputLength = PrepareBase64GuidDecode(length);
                int associatedBase64CharacterValue;
                var outputByteArray = DecodeBase64Guid(ref length, ref codedCharacterArray, ref outputLength, out associatedBase64CharacterValue);

                return outputByteArray;
            }

            private static Double PrepareBase64GuidDecode(int length)
            {
                // data length in multiples of 6 bits
                return ((Double)length / 4.0) * 3;
            }

            private byte[] DecodeBase64Guid(ref int length, ref char[] codedCharacterArray, ref double outputLength, out int associatedBase64CharacterValue)
            {
                byte[] outBytes = new Byte[(Int32)outputLength];
                associatedBase64CharacterValue = 0;

                for (Int32 position = 0; position < length; position += 4)
                {
                    // Characters not in the map decode as zero rather than failing, since the
                    // table defaults to 0.
                    associatedBase64CharacterValue = base64Map[codedCharacterArray[position]];
                    associatedBase64CharacterValue <<= 6;            //< Make space for character in other octet.
                    associatedBase64CharacterValue |= base64Map[codedCharacterArray[position + 1]];

                    // assign the array's first value for this base64 input octet
                    outBytes[position / 4 * 3] = (byte)((associatedBase64CharacterValue >> 4) & 0xff);

                    // Skipped when the input ends early, as in unpadded base64 where the last
                    // group has 2 or 3 characters.
                    if (position + 2 < length)
                    {
                        associatedBase64CharacterValue <<= 6;            //< Make space for character in other octet.
                        associatedBase64CharacterValue |= base64Map[codedCharacterArray[position + 2]];

                        // Three characters give 18 bits; bits 2 to 9 form the second byte.
                        outBytes[position / 4 * 3 + 1] = (byte)((associatedBase64CharacterValue >> 2) & 0xff);
                    }

                    if (position + 3 < length)
                    {
                        associatedBase64CharacterValue <<= 6;            //< Make space for character in other octet.
                        associatedBase64CharacterValue |= base64Map[codedCharacterArray[position + 3]];

                        // Four characters give 24 bits; the lowest 8 form the third byte.
                        outBytes[position / 4 * 3 + 2] = (byte)((associatedBase64CharacterValue >> 0) & 0xff);
                    }
                }
                return outBytes;
            }
        }
        #endregion
    }
}

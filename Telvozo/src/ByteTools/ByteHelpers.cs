/*
 * Byte-level helpers that take byte arrays passed as object and cast them to byte[] themselves:
 * one tests a single bit of a byte, one compares two arrays, one renders bytes as text, and one
 * checks a byte prefix.
 */
using System;
using System.Globalization;
using System.Text;
using Localization3;

namespace ByteTools
{
    internal static class ByteHelpers
    {
        /// <summary>
        /// Bits count from the most significant end, so bit 0 tests 0x80 and bit 7 tests 0x01; for
        /// example, 0x40 with bit 1 gives shift 6, mask 0x40 and true.
        /// </summary>
        internal static bool TestBit(this byte value, int bit)
        {
            if (bit < 0 || bit > 7)
            {
                throw new ArgumentOutOfRangeException(StringTable.cwao(169364), StringTable.cwao(169378));
            }

            int shift = 7 - bit;
            byte mask = (byte)(1 << shift);
            return (byte)(value & mask) != 0;
        }

        internal static bool ArrayEquals(object first, object second)
        {
            byte[] left = (byte[])first;
            byte[] right = (byte[])second;
            if (left.Length != right.Length)
            {
                return false;
            }

            int length = left.Length;
            int difference = 0;
            // Every byte is visited even after a mismatch. A nonzero difference such as 5 - 3 = 2
            // keeps difference nonzero, so the result is false.
            for (int index = 0; index < length; index++)
            {
                difference |= left[index] - right[index];
            }
            return difference == 0;
        }

        internal static string ToHexString(this object data)
        {
            byte[] bytes = (byte[])data;
            StringBuilder builder = new StringBuilder(bytes.Length * 4);
            for (int index = 0; index < bytes.Length; index++)
            {
                int value = bytes[index];
                builder.AppendFormat(CultureInfo.InvariantCulture, StringTable.cwao(169436), value);
            }
            // Trim strips whitespace from both ends of the text joined from the per-byte format.
            return builder.ToString().Trim();
        }

        internal static bool StartsWithBytes(this object data, object prefix)
        {
            byte[] bytes = (byte[])data;
            byte[] start = (byte[])prefix;
            if (bytes == null || start == null)
            {
                return false;
            }
            // An empty array or an empty prefix counts as no match.
            if (bytes.Length == 0 || start.Length == 0)
            {
                return false;
            }
            if (bytes.Length < start.Length)
            {
                return false;
            }

            for (int index = 0; index < start.Length; index++)
            {
                if (bytes[index] != start[index])
                {
                    return false;
                }
            }
            return true;
        }
    }
}

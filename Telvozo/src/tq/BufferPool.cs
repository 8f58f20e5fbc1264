using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace tq
{
    /// <summary>
    /// Byte helpers of the encryption code: text to key bytes, copies, wiping, constant-time
    /// comparison and big-endian counters.
    /// </summary>
    internal static class BufferPool
    {
        /// <summary>
        /// The text as UTF-16 (little-endian) bytes, two bytes a character.
        /// </summary>
        internal static object ToUnicodeBytes(object text)
        {
            return Encoding.Unicode.GetBytes((string)text);
        }

        /// <summary>
        /// The text as UTF-8 bytes.
        /// </summary>
        internal static object ToUtf8Bytes(object text)
        {
            return Encoding.UTF8.GetBytes((string)text);
        }

        /// <summary>
        /// The text as UTF-8 bytes; null stays null.
        /// </summary>
        internal static object ToUtf8BytesOrNull(string text)
        {
            return text == null ? null : Encoding.UTF8.GetBytes(text);
        }

        /// <summary>
        /// An independent copy of the bytes; null stays null.
        /// </summary>
        internal static byte[] CopyOrNull(object bytes)
        {
            return bytes == null ? null : (byte[])((byte[])bytes).Clone();
        }

        /// <summary>
        /// Overwrites the bytes with zeros so no key material stays in memory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static void ZeroFill(object bytes)
        {
            if (bytes != null)
                Array.Clear((byte[])bytes, 0, ((byte[])bytes).Length);
        }

        internal static void Release(object buffer)
        {
            ZeroFill(buffer);
        }

        /// <summary>
        /// True when both arrays hold the same bytes. Arrays of equal length are compared in full
        /// whatever they hold, so the time taken tells nothing of where they differ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        internal static bool ConstantTimeEquals(object leftBytes, object rightBytes)
        {
            byte[] left = (byte[])leftBytes;
            byte[] right = (byte[])rightBytes;
            if (left == null || right == null)
                return left == right;
            if (left.Length != right.Length)
                return false;
            int difference = 0;
            for (int index = 0; index < left.Length; index++)
                difference |= left[index] ^ right[index];
            return difference == 0;
        }

        /// <summary>
        /// Writes the value into four bytes at offset, most significant byte first.
        /// </summary>
        internal static void WriteUInt32BigEndian(uint value, byte[] buffer, int offset)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }
}

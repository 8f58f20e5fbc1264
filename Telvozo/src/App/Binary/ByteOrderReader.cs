/*
 * Decodes fixed-layout binary records from a byte array, with every reader finding its field at
 * offset + size * index so a caller can step through equal-sized records by passing the record
 * width and row number. Integers and doubles are built byte by byte in an order chosen by
 * BitConverter.IsLittleEndian. Strings are decoded and cut at the first NUL. GUIDs are rebuilt
 * from a byte order that differs from the one the Guid constructor reads, and timestamps are Int32
 * seconds added to Epoch. No bounds are checked, so a short array throws IndexOutOfRangeException.
 */
using System;
using System.Text;

namespace App.Binary
{
    internal static class ByteOrderReader
    {
        /// <summary>
        /// The DateTime kind is Unspecified, and AddSeconds keeps it, so every returned timestamp
        /// carries no time zone.
        /// </summary>
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1);
        private static readonly Encoding AsciiEncoding = Encoding.ASCII;
        private static readonly Encoding Utf8Encoding = Encoding.UTF8;
        private static readonly Encoding UnicodeEncoding = Encoding.Unicode;

        /// <summary>
        /// Here size is the record width and index the row number: with offset 10, index 2 and size
        /// 6, the byte read is data[22].
        /// </summary>
        internal static byte ReadByte(byte[] data, int offset, int index, int size = 1)
        {
            return data[offset + size * index];
        }

        internal static int ReadInt32(byte[] data, int offset, int index, int size = 1)
        {
            int position = offset + size * index;
            if (BitConverter.IsLittleEndian)
            {
                // The lowest address is the least significant byte here, so bytes 01 00 00 00 give
                // 1. Bytes FF FF FF FF put 0xFF000000 in the top position, and the sum wraps to
                // -1.
                return (data[position + 3] << 24) + (data[position + 2] << 16) + (data[position + 1] << 8) + data[position];
            }

            return (data[position] << 24) + (data[position + 1] << 16) + (data[position + 2] << 8) + data[position + 3];
        }

        internal static double ReadDouble(byte[] data, int offset, int index, int size = 1)
        {
            int position = offset + size * index;
            if (BitConverter.IsLittleEndian)
            {
                int low = (data[position + 3] << 24) + (data[position + 2] << 16) + (data[position + 1] << 8) + data[position];
                int high = (data[position + 7] << 24) + (data[position + 6] << 16) + (data[position + 5] << 8) + data[position + 4];
                // Going through uint stops the low half from sign-extending into the high half.
                // The result is this 64-bit pattern reinterpreted as a double.
                return BitConverter.Int64BitsToDouble((long)(uint)low | (long)high << 32);
            }

            int bigHigh = (data[position] << 24) + (data[position + 1] << 16) + (data[position + 2] << 8) + data[position + 3];
            int bigLow = (data[position + 4] << 24) + (data[position + 5] << 16) + (data[position + 6] << 8) + data[position + 7];
            return BitConverter.Int64BitsToDouble((long)(uint)bigLow | (long)bigHigh << 32);
        }

        internal static short ReadInt16(byte[] data, int offset, int index, int size = 1)
        {
            int position = offset + size * index;
            if (BitConverter.IsLittleEndian)
            {
                // Bytes 34 12 give 0x1234. The cast to short turns any value above 32767 negative,
                // so bytes FF FF give -1.
                return (short)((data[position + 1] << 8) + data[position]);
            }

            return (short)((data[position] << 8) + data[position + 1]);
        }

        internal static string ReadUtf8String(byte[] data, int offset, int length, int index, int size)
        {
            // Splitting on the NUL char keeps only the text before the first terminator, so a
            // padded field "Ann\0\0\0" becomes "Ann". The length is a byte count, not a character
            // count.
            return Utf8Encoding.GetString(data, offset + size * index, length).Split(new char[1])[0];
        }

        internal static string ReadAsciiString(byte[] data, int offset, int length, int index, int size)
        {
            return AsciiEncoding.GetString(data, offset + size * index, length).Split(new char[1])[0];
        }

        internal static string ReadUnicodeString(byte[] data, int offset, int length, int index, int size)
        {
            // Encoding.Unicode is UTF-16 and uses two bytes per character, so a 20-byte field
            // holds at most 10 characters before the NUL cut.
            return UnicodeEncoding.GetString(data, offset + size * index, length).Split(new char[1])[0];
        }

        internal static Guid ReadGuid(byte[] data, int offset, int index, int size)
        {
            int position = offset + size * index;
            // The Guid(byte[]) constructor reads its first three fields least-significant byte
            // first. Reversing bytes 0-3, 4-5 and 6-7 means the data stores those fields
            // most-significant byte first, while the last eight bytes are copied in order.
            return new Guid(new byte[]
            {
                data[position + 3], data[position + 2], data[position + 1], data[position],
                data[position + 5], data[position + 4],
                data[position + 7], data[position + 6],
                data[position + 8], data[position + 9], data[position + 10], data[position + 11],
                data[position + 12], data[position + 13], data[position + 14], data[position + 15]
            });
        }

        internal static DateTime ReadDateTime(byte[] data, int offset, int index, int size)
        {
            // The seconds value is signed, so a negative value gives a moment before Epoch, and
            // 86400 gives exactly one day after it.
            int seconds = ReadInt32(data, offset, index, size);
            return Epoch.AddSeconds(seconds);
        }
    }
}

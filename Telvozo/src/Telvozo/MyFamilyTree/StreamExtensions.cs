/*
 * Copies one stream into another with overlapping reads and writes, and compares two memory
 * streams byte for byte. CopyStreamTo keeps two 81920-byte buffers so the next read runs while the
 * previous chunk is being written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    internal static class StreamExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CopyStreamTo(this object source, object destination)
        {
            byte[] readBuffer, writeBuffer; int bytesRead; IAsyncResult pendingWrite;
            readBuffer = new byte[81920]; writeBuffer = new byte[81920];
            bytesRead = ReadStream(source, readBuffer, 0, 81920);
            while (bytesRead > 0) {
                // Swapping hands the filled buffer to the write and frees the other for the next
                // read, so a pending write never has its data overwritten.
                byte[] swap = writeBuffer; writeBuffer = readBuffer; readBuffer = swap;
                pendingWrite = (IAsyncResult)BeginWriteStream(destination, writeBuffer, 0, bytesRead, null, null);
                // Waiting on the write only after this read lets both run at once; a 200,000-byte
                // source is read as 81920, 81920 and 36160 bytes, then 0 ends the loop after three
                // writes.
                bytesRead = ReadStream(source, readBuffer, 0, 81920);
                EndWriteStream(destination, pendingWrite);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ContentEquals(this object first, object second)
        {
            object firstBytes; byte[] secondBytes;
            // Different lengths return false before any bytes are copied.
            if (GetLength(first) != GetLength(second)) return false;
            SetPosition(first, 0L);
            SetPosition(second, 0L);
            // ToByteArray casts to MemoryStream, so both arguments must be memory streams; the
            // position resets leave both at their start afterwards.
            firstBytes = ToByteArray(first);
            secondBytes = (byte[])ToByteArray(second);
            return Enumerable.SequenceEqual((IEnumerable<byte>)firstBytes, (IEnumerable<byte>)secondBytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static int ReadStream(object stream, object buffer, int offset, int count) { return ((Stream)stream).Read((byte[])buffer, offset, count); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object BeginWriteStream(object stream, object buffer, int offset, int count, object callback, object state) { return ((Stream)stream).BeginWrite((byte[])buffer, offset, count, (AsyncCallback)callback, state); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void EndWriteStream(object stream, object asyncResult) { ((Stream)stream).EndWrite((IAsyncResult)asyncResult); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static long GetLength(object stream) { return ((Stream)stream).Length; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPosition(object stream, long position) { ((Stream)stream).Position = position; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static object ToByteArray(object stream) { return ((MemoryStream)stream).ToArray(); }
    }
}

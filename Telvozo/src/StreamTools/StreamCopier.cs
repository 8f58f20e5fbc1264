/*
 * A copy loop overlaps each write with the next read, and an equality test compares two
 * MemoryStreams by length and then by content.
 */
using System;
using System.IO;
using System.Linq;

namespace StreamTools
{
    internal static class StreamCopier
    {
        public static void CopyStreamAsync(this object source, object destination)
        {
            Stream input = (Stream)source;
            Stream output = (Stream)destination;

            byte[] readBuffer = new byte[81920];
            byte[] writeBuffer = new byte[81920];
            // The first read is synchronous. Each pass then swaps the buffers, so the filled
            // buffer is written while the other receives the next chunk of up to 81920 bytes. A
            // read of 0 ends the copy.
            int bytesRead = input.Read(readBuffer, 0, 81920);

            while (bytesRead > 0)
            {
                byte[] swapBuffer = writeBuffer;
                writeBuffer = readBuffer;
                readBuffer = swapBuffer;

                IAsyncResult write = output.BeginWrite(writeBuffer, 0, bytesRead, null, null);
                IAsyncResult read = input.BeginRead(readBuffer, 0, 81920, null, null);

                // Both calls complete before the next swap, so neither buffer is reused while an
                // operation is still using it.
                output.EndWrite(write);
                bytesRead = input.EndRead(read);
            }
        }
        internal static bool StreamsEqual(this object first, object second) {
            // Lengths must match first. Both positions are then set to 0 and the full contents are
            // compared, which moves both streams.
            if (GetStreamLength(first) == GetStreamLength(second)) {
                SetStreamPosition(first, 0L);
                SetStreamPosition(second, 0L);

                var firstBytes = ((MemoryStream)first).ToArray();
                var secondBytes = ((MemoryStream)second).ToArray();
                return firstBytes.SequenceEqual(secondBytes);
            }
            return false;
        }
        internal static long GetStreamLength(object stream) {
            return ((Stream)stream).Length;
        }
        internal static void SetStreamPosition(object stream, long position) {
            ((Stream)stream).Position = position;
        }
    }
}

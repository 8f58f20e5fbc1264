using System;
using System.IO;
using tq;

namespace App.Headers
{
    internal abstract class HeaderReader
    {
        internal static object activeHandle;

        /// <summary>
        /// Reads the 32 bytes at offset 64 and returns 1 or 2 for a known signature, otherwise 0.
        /// </summary>
        internal static int ReadHeaderFromFile(object path)
        {
            FileStream stream = new FileStream((string)path, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                byte[] header = new byte[32];
                stream.Seek(64L, SeekOrigin.Begin);
                // A single Read may return fewer than 32 bytes, for instance on a short file; the
                // unread tail stays zero and goes to classification as is.
                stream.Read(header, 0, 32);
                return GetHeaderKind(header);
            }
            finally
            {
                if (stream != null)
                {
                    ((IDisposable)stream).Dispose();
                }
            }
        }

        internal static int ReadHeaderFromBuffer(object buffer)
        {
            byte[] header = new byte[32];
            // Array.Copy throws ArgumentException when the buffer holds fewer than 96 bytes, so
            // short buffers fail here rather than being classified.
            CopyBytes(buffer, 64, header, 0, 32);
            return GetHeaderKind(header);
        }

        private static int ClassifyHeader(object header)
        {
            // Order matters: the first signature is tested before the sentinel, so a header
            // matching both gets code 1.
            if (MatchesSignature(header, Encryption.Payload.PayloadCipher.LockObject))
            {
                return 1;
            }
            if (BufferPool.ConstantTimeEquals(header, App.Security.Keys.KeyDeriver.Sentinel))
            {
                return 2;
            }
            // 0 means the header matched neither signature.
            return 0;
        }

        internal static int GetHeaderKind(object header)
        {
            return ClassifyHeader(header);
        }

        internal static bool IsHandleEmpty()
        {
            return activeHandle == null;
        }

        internal static HeaderReader GetHandle()
        {
            return (HeaderReader)activeHandle;
        }

        internal static void CopyBytes(object source, int sourceIndex, object destination, int destinationIndex, int length)
        {
            Array.Copy((Array)source, sourceIndex, (Array)destination, destinationIndex, length);
        }

        internal static bool MatchesSignature(object header, object signature)
        {
            return BufferPool.ConstantTimeEquals(header, signature);
        }
    }
}

using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace App.Buffers
{
    /// <summary>
    /// Byte helpers of the AES file and store encryption: the password as UTF-8 key bytes,
    /// password-and-salt concatenation, copies and wiping.
    /// </summary>
    internal static class BufferPool
    {
        /// <summary>
        /// The password (a string or a SecureString) as UTF-8 bytes.
        /// </summary>
        internal static object UnwrapKey(object password)
        {
            var secure = password as SecureString;
            if (secure == null)
                return Encoding.UTF8.GetBytes((string)password);
            IntPtr text = Marshal.SecureStringToGlobalAllocUnicode(secure);
            try
            {
                return Encoding.UTF8.GetBytes(Marshal.PtrToStringUni(text, secure.Length));
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(text);
            }
        }

        /// <summary>
        /// The first bytes followed by the second.
        /// </summary>
        internal static object CombineKey(object first, object second)
        {
            byte[] a = (byte[])first;
            byte[] b = (byte[])second;
            byte[] result = new byte[a.Length + b.Length];
            Buffer.BlockCopy(a, 0, result, 0, a.Length);
            Buffer.BlockCopy(b, 0, result, a.Length, b.Length);
            return result;
        }

        /// <summary>
        /// An independent copy of the salt, so the stored one can be wiped on its own.
        /// </summary>
        internal static byte[] GetSaltFromHash(byte[] salt)
        {
            return (byte[])salt.Clone();
        }

        /// <summary>
        /// Overwrites the bytes with zeros.
        /// </summary>
        internal static void Clear(byte[] bytes)
        {
            Array.Clear(bytes, 0, bytes.Length);
        }
    }
}

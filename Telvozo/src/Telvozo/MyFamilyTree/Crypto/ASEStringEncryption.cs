/*
 * Encrypts a string and returns Base64 text whose bytes hold, in order, a keyed hash, a header, a
 * salt, an IV and the cipher text. EncryptString drives the whole path. It takes the cipher, the
 * hash, the header, salt and IV, and every field size from one options object, and disposes that
 * object whether the method returns or throws. Each of the small static helpers wraps one
 * framework call and casts its object arguments to the concrete type.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System;
namespace Telvozo.MyFamilyTree.Crypto
{
    internal static class ASEStringEncryption
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string EncryptString(object plainText, object key)
        {
            byte[] plainBytes = (byte[])GetBytes(GetUtf8Encoding(), plainText);
            // The second constructor argument is looked up by numeric id through GetString.
            // Because the options object is built before the try, a failing constructor leaves
            // nothing for the finally block to dispose.
            EncryptionOptionsV7 options = new EncryptionOptionsV7((byte[])key, (string)GetString(191158));
            try
            {
                MemoryStream output = new MemoryStream();
                try
                {
                    // Reserve options.HMACSize zero bytes at the start as a placeholder for the
                    // keyed hash. The hash can only be computed once the cipher text exists.
                    WriteToStream(output, new byte[options.HMACSize], 0, options.HMACSize);
                    WriteToStream(output, options.Header, 0, options.PrefixSize);
                    WriteToStream(output, options.Salt, 0, options.SaltSize);
                    WriteToStream(output, options.IV, 0, options.IVSize);
                    // The CryptoStream writes into output, so cipher bytes land right after the
                    // IV. Disposing it would also close output and break the seeks below, so only
                    // FlushFinalBlock is called on it.
                    CryptoStream cryptoStream = new CryptoStream(output, (ICryptoTransform)CreateEncryptor(options.Algorithm), CryptoStreamMode.Write);
                    WriteToStream(cryptoStream, plainBytes, 0, plainBytes.Length);
                    // Without this call, the last partial block and its padding would stay inside
                    // the transform and be missing from both the hash and the result.
                    FlushFinalBlock(cryptoStream);
                    // Hash everything after the placeholder: header, salt, IV and cipher text. The
                    // first options.HMACSize bytes are excluded, since they are the slot the hash
                    // goes into.
                    SeekStream(output, options.HMACSize, SeekOrigin.Begin);
                    // ComputeHash reads from the current position to the end of the stream, so the
                    // seek just above decides which bytes are covered.
                    byte[] hash = (byte[])ComputeHash(options.Hmac, output);
                    // The hash overwrites the zero placeholder. Only its first HMACSize bytes are
                    // written, so any longer output is cut to fit the slot.
                    SeekStream(output, 0, SeekOrigin.Begin);
                    WriteToStream(output, hash, 0, options.HMACSize);
                    FlushStream(output);
                    // ToArray copies the whole buffer no matter where the position is, so the
                    // result still starts with the hash even though the position now sits just
                    // past it.
                    return (string)ToBase64(ToArray(output));
                }
                finally
                {
                    if (output != null)
                    {
                        DisposeObject(output);
                    }
                }
            }
            finally
            {
                if (options != null)
                {
                    DisposeObject(options);
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUtf8Encoding()
        {
            return Encoding.UTF8;
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetBytes(object encoding, object text)
        {
            return ((Encoding)encoding).GetBytes((string)text);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetString(int id)
        {
            return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteToStream(object stream, object buffer, int offset, int count)
        {
            ((Stream)stream).Write((byte[])buffer, offset, count);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateEncryptor(object algorithm)
        {
            return ((SymmetricAlgorithm)algorithm).CreateEncryptor();
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FlushFinalBlock(object cryptoStream)
        {
            ((CryptoStream)cryptoStream).FlushFinalBlock();
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static long SeekStream(object stream, long offset, SeekOrigin origin)
        {
            return ((Stream)stream).Seek(offset, origin);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ComputeHash(object hashAlgorithm, object stream)
        {
            return ((HashAlgorithm)hashAlgorithm).ComputeHash((Stream)stream);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FlushStream(object stream)
        {
            ((Stream)stream).Flush();
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToArray(object stream)
        {
            return ((MemoryStream)stream).ToArray();
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToBase64(object bytes)
        {
            return System.Convert.ToBase64String((byte[])bytes);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }
    }
}

using System;
using System.Security.Cryptography;
using App.Security.Hmac;
using Encryption.Base;
using Hashing.Hmac;
using Localization3;
using tq;
using tr;

namespace App.Security.Keys
{
    internal sealed partial class KeyDeriver : PayloadCipherBase
    {
        /// <summary>
        /// The 32-byte header written at byte 64 of every payload this class encrypts; HeaderReader
        /// reads it back as format 2.
        /// Its value is lost from the decompiled code: a zeroed placeholder of its size stands in.
        /// </summary>
        internal static readonly byte[] Sentinel = new byte[32];

        /// <summary>
        /// Encrypting: a new salt and IV, AES and HMAC-SHA512 keys derived from the password.
        /// </summary>
        internal KeyDeriver(byte[] password, string context)
            : base(BufferPool.CopyOrNull(Sentinel), password, context, () => new AesCryptoServiceProvider(), HmacProvider.HmacSha512Factory, deriveBytesPbkdf2, deriveKey, deriveKeyWithSuffix)
        {
        }

        /// <summary>
        /// Decrypting: signature, header, salt and IV are read from the start of the file.
        /// </summary>
        internal KeyDeriver(byte[] password, string context, string path)
            : base(password, context, path, () => new AesCryptoServiceProvider(), HmacProvider.HmacSha512Factory, deriveBytesPbkdf2, deriveKey, deriveKeyWithSuffix)
        {
        }

        /// <summary>
        /// Both key functions use HMAC-SHA512 and differ only in the fixed string appended to the
        /// context, so the same master key and purpose yield unrelated keys from each.
        /// </summary>
        private static readonly Func<byte[], int, string, string, byte[]> deriveKey =
            (mk, size, purpose, context) => HmacKdf.DeriveWithHmac(HmacProvider.HmacSha512Factory, mk, size, purpose, context + StringTable.cwao(330550));

        private static readonly Func<byte[], int, string, string, byte[]> deriveKeyWithSuffix =
            (mk, size, purpose, context) => HmacKdf.DeriveWithHmac(HmacProvider.HmacSha512Factory, mk, size, purpose, context + StringTable.cwao(330584));

        /// <summary>
        /// PBKDF2 here uses HMAC-SHA256, unlike the HMAC-SHA512 key functions above.
        /// </summary>
        private static readonly Func<byte[], byte[], int, int, byte[]> deriveBytesPbkdf2 =
            (mk, salt, iterations, keyLength) =>
            {
                // The deriver is disposed as soon as the requested bytes are read.
                using (Pbkdf2Deriver pbkdf2 = new Pbkdf2Deriver(mk, salt, iterations, HmacProvider.HmacSha256Factory))
                {
                    return pbkdf2.GetBytes(keyLength);
                }
            };
    }
}

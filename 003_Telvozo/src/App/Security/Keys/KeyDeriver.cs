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
        /// </summary>
        internal static readonly byte[] Sentinel = { 0x50, 0x43, 0x42, 0x02, 0x3C, 0xE1, 0x77, 0x0A, 0xB4, 0x59, 0x26, 0xD3, 0x8F, 0x41, 0xCA, 0x16, 0x6B, 0xF0, 0x35, 0x9D, 0x02, 0xE8, 0x7B, 0x44, 0xA1, 0x1F, 0xC9, 0x58, 0x36, 0xBD, 0x90, 0x6E };

        /// <summary>
        /// Encrypting: a new salt and IV, AES and HMAC-SHA512 keys derived from the password.
        /// </summary>
        internal KeyDeriver(byte[] password, string context)
            : base(BufferPool.cvpj(Sentinel), password, context, () => new AesCryptoServiceProvider(), HmacProvider.HmacSha512Factory, deriveBytesPbkdf2, deriveKey, deriveKeyWithSuffix)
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

/*
 * Binds the base cipher to AES with HMAC-SHA512 and supplies the three key derivation steps
 * through a nested deriver. The static constructor captures that deriver's methods as delegates
 * once. The file-reading constructor then hands them, together with the algorithm factories, to
 * the base class, which calls them while it builds each instance.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using App.Security.Hmac;
using Encryption.Base;
using Hashing.Hmac;
using Localization3;
using tr;

namespace Encryption.Payload
{
    internal sealed partial class PayloadCipher : PayloadCipherBase
    {
        internal static readonly object LockObject;

        private static readonly Func<byte[], int, string, string, byte[]> EncryptionKeyFunc;

        private static readonly Func<byte[], int, string, string, byte[]> AuthenticationKeyFunc;

        private static readonly Func<byte[], byte[], int, int, byte[]> MasterKeyFunc;

        static PayloadCipher()
        {
            EncryptionKeyFunc = KeyDeriver.Default.DeriveEncryptionKey;
            AuthenticationKeyFunc = KeyDeriver.Default.DeriveAuthenticationKey;
            MasterKeyFunc = KeyDeriver.Default.DeriveMasterKey;
        }

        /// <summary>
        /// Decrypting: signature, header, salt and IV are read from the start of the file.
        /// </summary>
        internal PayloadCipher(byte[] password, string context, string path)
            : base(password, context, path, () => new AesCryptoServiceProvider(), HmacProvider.HmacSha512Factory, MasterKeyFunc, EncryptionKeyFunc, AuthenticationKeyFunc)
        {
        }

        [Serializable]
        private sealed class KeyDeriver
        {
            public static readonly KeyDeriver Default = new KeyDeriver();

            /// <summary>
            /// The encryption and authentication keys use the same HMAC-SHA512 derivation and the
            /// same purpose; only the fixed suffix appended to the context differs, and that suffix
            /// keeps the two keys apart.
            /// </summary>
            internal byte[] DeriveEncryptionKey(byte[] mk, int size, string purpose, string context)
            {
                return HmacKdf.DeriveWithHmac(HmacProvider.HmacSha512Factory, mk, size, purpose, context + StringTable.cwao(330550));
            }

            internal byte[] DeriveAuthenticationKey(byte[] mk, int size, string purpose, string context)
            {
                return HmacKdf.DeriveWithHmac(HmacProvider.HmacSha512Factory, mk, size, purpose, context + StringTable.cwao(330584));
            }

            /// <summary>
            /// The mk parameter receives the password from the base constructor, not a master key.
            /// </summary>
            internal byte[] DeriveMasterKey(byte[] mk, byte[] salt, int iterations, int keylength)
            {
                using (Pbkdf2Deriver deriver = new Pbkdf2Deriver(mk, salt, iterations, HmacProvider.HmacSha256Factory))
                {
                    // Requests keylength times 8, so the master key size 32 becomes 256.
                    return deriver.GetBytes(keylength * 8);
                }
            }
        }
    }
}

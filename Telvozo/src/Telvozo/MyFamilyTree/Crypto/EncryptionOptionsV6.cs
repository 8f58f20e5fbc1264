/*
 * Implements version 6 key setup. PBKDF2 stretches the password with the salt into a pseudorandom
 * key. KDF.DeriveKey then expands that key twice, with different strings appended to Context, into
 * the AES key and the HMAC-SHA512 key. The cipher setup methods then build the AES object and
 * HMACSHA512 from those keys. The only constructor takes a file name, so objects of this class are
 * built from an existing file's prefix.
 */
#region ' Optionsv6 '

using System;

using System.Runtime.CompilerServices;

using System.Security.Cryptography;

namespace Telvozo.MyFamilyTree.Crypto
{
    /// <summary>Encryption Options V6</summary>
    internal sealed class EncryptionOptionsV6 : EncryptionOptions
    {
        #region ' Constructors '

        /// <summary>
        /// Version 6 files are only read: hash, header, salt and IV come from the file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal EncryptionOptionsV6(byte[] password, string context, string filename)
            : base(password, context, filename)
        {
        }

        #endregion

        #region ' Methods '

        #region ' Overridables '

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Initialize(byte[] header)
        {
            byte[] prk = default(byte[]);

            // The parameter receives the password from the base constructor. PRF stretches it with
            // Salt into the key that both expansions start from.
            prk = CryptoExtensions.CloneBytes(PRF(header));
            DerivedKeyB = CryptoExtensions.CloneBytes(AESKDF(prk, Context));
            HMACKey = CryptoExtensions.CloneBytes(SHA256KDF(prk, Context));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override byte[] AESKDF(byte[] prk, String context)
        {
            // The output length equals prk's length. Only the string appended to Context separates
            // this key from the one SHA256KDF returns.
            return KDF.DeriveKey(prk, prk.Length, HashName, context + GetString(191088));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override byte[] SHA256KDF(byte[] prk, String context)
        {
            return KDF.DeriveKey(prk, prk.Length, HashName, context + GetString(191122));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override byte[] PRF(byte[] prk)
        {
            // Salt must already be set, either by the encrypting constructor or by the file read,
            // before this runs.
            PBKDF2 pbkdf2 = new PBKDF2(prk, Salt, DerivedKeyRounds);
            try
            {
                return pbkdf2.GetBytes(KeySize);
            }
            finally { if (pbkdf2 != null) ((IDisposable)pbkdf2).Dispose(); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void EncryptFileToHeader()
        {
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
            aes.BlockSize = BlockSize;
            aes.KeySize = KeySize;
            // DerivedKeyB must already be set by Initialize, which the base constructor calls
            // before this method.
            aes.Key = DerivedKeyB;
            Algorithm = aes;

            //IV
            Algorithm.GenerateIV();
            // Published through IV, the value the decrypting side later reads back from the file
            // prefix.
            IV = CryptoExtensions.CloneBytes(Algorithm.IV);

            Hmac = new HMACSHA512(HMACKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void DecryptHeaderToFile()
        {
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
            aes.BlockSize = BlockSize;
            aes.KeySize = KeySize;
            // This is the IV read from the file prefix, so decryption uses the same IV that
            // encryption generated.
            aes.IV = IV;
            aes.Key = DerivedKeyB;
            Algorithm = aes;

            Algorithm.CreateDecryptor();

            Hmac = new HMACSHA512(HMACKey);
        }

        #endregion

        #region ' Support '

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetString(int id)
        {
            // Looks up a localized value by id and casts it to string.
            return (string)MyFamilyTreeLocalization.Localization.Get(id);
        }

        #endregion

        #endregion
    }
}

#endregion

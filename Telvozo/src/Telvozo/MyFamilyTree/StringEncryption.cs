/*
 * Turns strings into Base64 text and back with DES. Encrypt takes UTF-8 bytes, encrypts them and
 * Base64-encodes the result. Decrypt reverses each step in the opposite order. Both use the same
 * static key and IV.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    static class StringEncryption
    {
        /// <summary>
        /// Text only round-trips while Encrypt and Decrypt share this key and IV. Changing either
        /// makes earlier ciphertext unreadable.
        /// </summary>
        static readonly byte[] Key = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        static readonly byte[] IV = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string Encrypt(string stringToEncrypt)
        {
            byte[] inputByteArray = null;
            DESCryptoServiceProvider des = null;
            try
            {
                inputByteArray = Encoding.UTF8.GetBytes(stringToEncrypt);
                des = new DESCryptoServiceProvider();
                using (MemoryStream ms = new MemoryStream())
                {
                    CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(Key, IV), CryptoStreamMode.Write);
                    cs.Write(inputByteArray, 0, inputByteArray.Length);
                    // This writes the final padded block. With the default PKCS7 padding, a 5-byte
                    // input becomes one 8-byte block, which is 12 Base64 characters. An 8-byte
                    // input gets a whole extra padding block, giving 16 bytes.
                    cs.FlushFinalBlock();
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
            finally
            {
                if (des != null)
                {
                    des.Dispose();
                }
            }
            
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string Decrypt(string stringToDecrypt)
        {
            byte[] inputByteArray = null;
            DESCryptoServiceProvider des = null;
            try
            {
                // Null input throws ArgumentNullException, and malformed Base64 throws
                // FormatException, before any decryption starts.
                inputByteArray = Convert.FromBase64String(stringToDecrypt);
                des = new DESCryptoServiceProvider();
                using (MemoryStream ms = new MemoryStream())
                {
                    CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(Key, IV), CryptoStreamMode.Write);
                    cs.Write(inputByteArray, 0, inputByteArray.Length);
                    // This checks and strips the padding. Ciphertext made with another key, or
                    // corrupted text, usually fails here with a CryptographicException.
                    cs.FlushFinalBlock();
                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            }
            finally
            {
                if (des != null)
                {
                    des.Dispose();
                }
            }
            
        }
    
    
    }
}

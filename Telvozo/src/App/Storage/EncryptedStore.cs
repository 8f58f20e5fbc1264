/*
 * Loads an object of type T from a file that was XML-serialised, deflate-compressed and then
 * AES-encrypted, using a PBKDF2 key built from the password given to the constructor. The
 * constructor fixes the password bytes, the optional salt text and the iteration count for every
 * later read. ReadEncryptedFile undoes the layers in turn: it decrypts, then inflates, then
 * deserialises. Dispose passes the stored password and salt arrays to BufferPool.Clear.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using App.Buffers;
using App.Configuration;
using Encryption.Aes;
using ErrorReporting;

namespace App.Storage
{
    internal class EncryptedStore<T> : IDisposable
    {
        #region Instance Variables
        private readonly XmlSerializer xmlSerialiser;

        /// <summary>
        /// UTF-8 bytes of the password, used as the PBKDF2 password input.
        /// </summary>
        private readonly byte[] unencryptedSalt;

        /// <summary>
        /// Null when saltText is null, empty or whitespace, in which case each file supplies its
        /// own salt in its header.
        /// </summary>
        private readonly byte[] encryptedSalt;

        /// <summary>
        /// PBKDF2 iteration count, taken from the constructor's iterations argument.
        /// </summary>
        private readonly int saltBytes;
        #endregion

        #region Constructors
        internal EncryptedStore(string password, string saltText, int iterations)
        {
            xmlSerialiser = new XmlSerializer(typeof(T));

            unencryptedSalt = Encoding.UTF8.GetBytes(password);

            if (!string.IsNullOrWhiteSpace(saltText)) encryptedSalt = Encoding.UTF8.GetBytes(saltText);

            saltBytes = iterations;
        }
        #endregion

        #region Methods
        internal T ReadEncryptedFile(string filePath)
        {
            try
            {
                // A missing file yields default(T), which is null for reference types, and nothing
                // is logged.
                if (!File.Exists(filePath)) return default;

                using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    byte[] unencryptedBytes = new byte[32];
                    byte[] encryptedBytes = new byte[32];

                    // Without a configured salt, bytes 32 to 63 of the file are the salt and the
                    // ciphertext starts at offset 64; otherwise the salt comes from
                    // BufferPool.GetSaltFromHash and the file is decrypted from offset 0.
                    if (encryptedSalt is null)
                    {
                        fileStream.Read(unencryptedBytes, 0, 32);

                        fileStream.Read(encryptedBytes, 0, 32);
                    }
                    else
                        encryptedBytes = BufferPool.GetSaltFromHash(encryptedSalt);

                    using (var aes = AesProvider.Factory.Invoke())
                    {
                        using (var rfc2898DeriveBytes = new Rfc2898DeriveBytes(unencryptedSalt, encryptedBytes, saltBytes))
                        {
                            aes.BlockSize = 128; //16 for  RijndaelManaged

                            aes.KeySize = 256; //Max

                            aes.Key = rfc2898DeriveBytes.GetBytes(aes.KeySize / 8); //32 for RijndaelManaged

                            aes.IV = rfc2898DeriveBytes.GetBytes(aes.BlockSize / 8); //16 for RijndaelManaged

                            using (var cryptoStream = new CryptoStream(fileStream, aes.CreateDecryptor(), CryptoStreamMode.Read))
                            {
                                // Inflation has to wrap the decrypting stream because the data was
                                // compressed before it was encrypted, and ConfigReader.TryToRead
                                // then deserialises from the inflated stream.
                                using (var cs = new DeflateStream(cryptoStream, CompressionMode.Decompress))
                                    return ConfigReader.TryToRead<T>(cs, xmlSerialiser);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while opening, decrypting, inflating or deserialising is
                // logged here, and the method then falls through to return default.
                ReportingService.SubmitLog(ex, true, null, null, null, null);
            }

            return default;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only managed byte arrays are held, so a call with disposing false does nothing.
            if (disposing)
            {
                if (unencryptedSalt != null) BufferPool.Clear(unencryptedSalt);

                if (encryptedSalt != null) BufferPool.Clear(encryptedSalt);
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
        #endregion
    }
}

/*
 * Loads a T from a file that holds AES-encrypted, deflate-compressed XML. It uses a password byte
 * array, an optional salt source and an iteration count kept on the instance. CompareAttr reads
 * and decrypts in one pass and turns any failure into default(T), and Dispose clears the password
 * and salt-source arrays.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Telvozo.Services;
using Telvozo.Stubs;
using MyFamilyTree.Classes;

namespace Telvozo.Maps
{
    internal class StructStubMap<T> : IDisposable
    {
        /// <summary>
        /// Serializer handed to XmlSerialization.DeserializeXml for the decrypted payload.
        /// </summary>
        private readonly System.Xml.Serialization.XmlSerializer _UtilsItem;
        /// <summary>
        /// Password bytes for PBKDF2, zeroed by Dispose(true).
        /// </summary>
        private byte[] m_QueueItem;
        /// <summary>
        /// When set, the salt is produced from it and the file is read with no 64-byte prefix; when
        /// null, the salt comes from the file.
        /// </summary>
        private byte[] stateItem;
        /// <summary>
        /// PBKDF2 iteration count.
        /// </summary>
        private readonly int paramsItem;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal T CompareAttr(string spec)
        {
            try
            {
                // A missing file returns default(T) without logging, the same value a failed read
                // returns after logging.
                if (!File.Exists(spec)) return default;
                using (Stream input = new FileStream(spec, FileMode.Open, FileAccess.Read))
                {
                    byte[] header = new byte[32];
                    byte[] salt = new byte[32];
                    if (stateItem is null)
                    {
                        input.Read(header, 0, 32);
                        input.Read(salt, 0, 32);
                    }
                    else
                    {
                        // In this branch the stream stays at offset 0, so the whole file is
                        // treated as ciphertext.
                        salt = PolicyPublisherStub.InterruptAttr(stateItem);
                    }
                    using Aes aes = RegItem.readerItem.Invoke();
                    using Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(m_QueueItem, salt, paramsItem);
                    aes.BlockSize = 128;
                    aes.KeySize = 256;
                    aes.Key = deriveBytes.GetBytes(aes.KeySize / 8);
                    aes.IV = deriveBytes.GetBytes(aes.BlockSize / 8);
                    // The layers unwrap from the outside in: the file bytes are decrypted, then
                    // inflated, then parsed as XML.
                    return XmlSerialization.DeserializeXml<T>(new DeflateStream(new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read), CompressionMode.Decompress), _UtilsItem);
                }
            }
            catch (Exception ex)
            {
                Telvozo.MyFamilyTree.Logger.Log(ex, true);
            }
            return default;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool setkey)
        {
            if (setkey)
            {
                // m_QueueItem is cleared without a null check, so it must be set before disposal;
                // stateItem is optional.
                Array.Clear(m_QueueItem, 0, m_QueueItem.Length);
                if (stateItem != null)
                {
                    Array.Clear(stateItem, 0, stateItem.Length);
                }
            }
        }
        ///<summary>Releases all resources used by this instance. This method is final.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DeleteFailureImporter() => true;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PatchFailureImporter() => false;
    }
}

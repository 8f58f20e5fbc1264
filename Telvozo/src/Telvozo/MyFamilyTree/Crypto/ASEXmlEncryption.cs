/*
 * Serializes a T to XML, deflate-compresses it, encrypts it and signs the result with an HMAC, and
 * reverses that path when reading. Both Read and Write build key material from the same password
 * bytes, held by the instance from construction until Dispose clears them. The file layout is an
 * HMAC slot, then header, salt and IV, then the ciphertext. Write fills the HMAC slot only after
 * the ciphertext is complete. Read checks that HMAC before it decrypts anything.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree.Crypto
{
    /// <summary>
    /// Reads and writes encrypted, compressed XML files.
    /// </summary>
    /// <typeparam name="T">The serialized type.</typeparam>
    internal sealed class ASEXmlEncryption<T> : IDisposable
    {
        private const string Context = "xml";

        private readonly XmlSerializer XmlEncryptionSerializer;
        /// <summary>
        /// Not readonly, but only its contents change. Dispose(true) zeroes the array in place, so
        /// calls made after Dispose no longer use the original password.
        /// </summary>
        private byte[] XmlEncryptionPassword;

        /// <summary>
        /// Keeps the password as UTF-16 bytes and a serializer for <typeparamref name="T"/>.
        /// </summary>
        /// <param name="key">The password.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ASEXmlEncryption(string key)
        {
            this.XmlEncryptionPassword = CryptoExtensions.ToUnicodeByteArray(key);
            this.XmlEncryptionSerializer = new XmlSerializer(typeof(T));
        }

        /// <summary>
        /// Reads and decrypts a file at location <paramref name="filename"/>.
        /// </summary>
        /// <param name="filename">The ASE file to read.</param>
        /// <param name="v">The key-derivation standard version to use.</param>
        /// <returns>The decrypted object.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal T Read(string filename, int? v = null)
        {
            EncryptionOptions options;

            // Checked before any options object is built, so a missing file returns default(T)
            // without deriving keys.
            if (!File.Exists(filename))
            {
                return default(T);
            }

            // Only an explicit 6 selects the V6 options. Null and every other value fall through
            // to V7, the only format Write produces.
            if (v.HasValue && v == 6)
            {
                options = new EncryptionOptionsV6(this.XmlEncryptionPassword, (string)MyFamilyTreeLocalization.Localization.Get(191484), filename);
            }
            else
            {
                options = new EncryptionOptionsV7(this.XmlEncryptionPassword, (string)MyFamilyTreeLocalization.Localization.Get(191484), filename);
            }

            try
            {
                using (FileStream src = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // A file shorter than the HMAC slot plus header, salt and IV cannot be a
                    // complete file, so it is rejected before hashing.
                    if (src.Length < options.EncryptionHeaderSize)
                    {
                        return default(T);
                    }

                    // Skips the stored HMAC so the hash covers everything after it, up to the end
                    // of the file. This is the same range that Write signs.
                    src.Seek(options.HMACSize, SeekOrigin.Begin);
                    byte[] hash = options.Hmac.ComputeHash(src);

                    if (!CryptoExtensions.ConstantTimeEquals(hash, options.DerivedKeyA))
                    {
                        return default(T);
                    }

                    src.Seek(options.EncryptionHeaderSize, SeekOrigin.Begin);
                    // Layers mirror Write in reverse order: the file bytes are decrypted first,
                    // then inflated, then handed to the serializer.
                    var encryptionStream = new DeflateStream(new CryptoStream(src, options.Algorithm.CreateDecryptor(), CryptoStreamMode.Read), CompressionMode.Decompress);

                    return SerializerHelper.DeserializeFromStream<T>(encryptionStream, this.XmlEncryptionSerializer);
                }
            }
            catch
            {
                // Every failure, including bad ciphertext or malformed XML, gives default(T). A
                // caller therefore sees the same result for a missing, tampered or corrupt file.
                return default(T);
            }
            finally
            {
                // The password stays with this instance and is cleared on Dispose.
                options?.Dispose();
            }
        }

        /// <summary>
        /// Writes encrypted <paramref name="data"/> to file location <paramref name="filename"/>.
        /// </summary>
        /// <param name="data">The data to write.</param>
        /// <param name="filename">The file to write.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool Write(T data, string filename)
        {
            // A root path yields null here, so no directory creation is attempted. CreateDirectory
            // does nothing when the directory already exists.
            string directory = Path.GetDirectoryName(filename);

            if (directory != null)
            {
                Directory.CreateDirectory(directory);
            }

            OneDriveFilesOnDemandHelper.ModifyOneDriveFilesOnDemandAttributes(filename);

            using (var options = new EncryptionOptionsV7(this.XmlEncryptionPassword, (string)MyFamilyTreeLocalization.Localization.Get(191484)))
            {
                CryptoStream encryptionStream = null;
                DeflateStream outputStream = null;
                FileStream dest = null;

                try
                {
                    dest = new FileStream(filename, FileMode.Create, FileAccess.Write);
                    // Zero bytes reserve room for the HMAC, which is computed and written over
                    // them once the file is complete.
                    dest.Write(new byte[options.HMACSize], 0, options.HMACSize);

                    dest.Write(options.Header, 0, options.PrefixSize);
                    dest.Write(options.Salt, 0, options.SaltSize);
                    dest.Write(options.IV, 0, options.IVSize);

                    encryptionStream = new CryptoStream(dest, options.Algorithm.CreateEncryptor(), CryptoStreamMode.Write);
                    // Data flows serializer → deflate → encryptor → file, so compression works on
                    // plaintext.
                    outputStream = new DeflateStream(encryptionStream, CompressionMode.Compress);

                    SerializerHelper.SerializeToStream<T>(outputStream, data, this.XmlEncryptionSerializer);
                }
                finally
                {
                    // Disposing the outermost stream that was created also disposes the ones
                    // beneath it. That flushes the compressor and writes the final padded cipher
                    // block, so the file must be closed here before the signing step.
                    if (outputStream != null)
                    {
                        outputStream.Dispose();
                    }
                    else if (encryptionStream != null)
                    {
                        encryptionStream.Dispose();
                    }
                    else if (dest != null)
                    {
                        dest.Dispose();
                    }
                }

                // Hashing starts at HMACSize and reads to the end of the file, covering header,
                // salt, IV and ciphertext. The hash is then written into the zeroed slot at offset
                // 0.
                using (FileStream signedFile = new FileStream(filename, FileMode.Open))
                {
                    signedFile.Seek(options.HMACSize, SeekOrigin.Begin);

                    byte[] hash = options.Hmac.ComputeHash(signedFile);

                    signedFile.Seek(0, SeekOrigin.Begin);
                    signedFile.Write(hash, 0, options.HMACSize);
                    signedFile.Flush();
                }

                // Write never returns false; any failure surfaces as an exception instead.
                return true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        ~ASEXmlEncryption()
        {
            // Passes false, so the finalizer path never clears the password bytes.
            this.Dispose(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose(bool disposing)
        {
            if (disposing)
            {
                Array.Clear(this.XmlEncryptionPassword, 0, this.XmlEncryptionPassword.Length);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

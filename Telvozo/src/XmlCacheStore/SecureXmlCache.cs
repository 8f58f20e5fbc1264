using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Xml.Serialization;
using App.Headers;
using App.OneDriveFiles;
using App.Security.Keys;
using Encryption.Base;
using Encryption.Payload;
using Localization3;
using pb;
using tq;

namespace XmlCacheStore;

/// <summary>
/// Saves and loads one serialized object as a compressed, encrypted, signed file. The file layout
/// matches FileProtector, with the plaintext deflated before encryption.
/// </summary>
internal sealed class SecureXmlCache<T> : IDisposable
{
    private const string Context = "xml";
    private readonly XmlSerializer serializer;
    private byte[] keyBytes;

    /// <summary>
    /// The key is the text's UTF-16 bytes, as FileProtector takes it.
    /// </summary>
    internal SecureXmlCache(string key)
    {
        keyBytes = (byte[])BufferPool.ToUnicodeBytes(key);
        serializer = new XmlSerializer(typeof(T));
    }

    internal T Load(string fileToUnSecureDelegate)
    {
        // Verify that the manifest file exists.
        if (!File.Exists(fileToUnSecureDelegate))
        {
            // A missing file gives default(T), the same result as a corrupt or tampered one, so
            // callers cannot tell these cases apart.
            return default;
        }

        int format = HeaderReader.ReadHeaderFromFile(fileToUnSecureDelegate);
        // Both formats use the same fixed password here, unlike FileProtector, which searches a
        // candidate list for format 1.
        PayloadCipherBase cipher = format == 1
            ? (PayloadCipherBase) new PayloadCipher(keyBytes, StringTable.cwao(324962), fileToUnSecureDelegate)
            : new KeyDeriver(keyBytes, StringTable.cwao(324962), fileToUnSecureDelegate);
        try
        {
            using (var fileStream = new FileStream(fileToUnSecureDelegate, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // If the file is shorter than the signature, header, salt and IV together,
                // then the manifest is definitely corrupt.
                if (fileStream.Length < cipher.GetTotalSize())
                {
                    return default;
                }

                // The hash is computed from the end of the signature to the end of the file.
                fileStream.Seek(cipher.GetSignatureSize(), SeekOrigin.Begin);
                // The hash is taken before the stream is repositioned for decryption. Both steps
                // share one stream, so the order matters.
                byte[] hash = cipher.GetMac().ComputeHash(fileStream);
                if (!BufferPool.ConstantTimeEquals(hash, cipher.GetSignature()))
                {
                    return default;
                }

                // Seek to the first encrypted byte in preparation for
                // decryption.
                fileStream.Seek(cipher.GetTotalSize(), SeekOrigin.Begin);
                // Open the file as a CryptoStream and pass crypto-service
                // provider data along with the file stream.
                using (CryptoStream cryptoStream = new CryptoStream(fileStream, cipher.GetCipher().CreateDecryptor(), CryptoStreamMode.Read))
                {
                    // Decryption happens before inflation, mirroring Save, which deflates and then
                    // encrypts.
                    using (var deflateStream = new DeflateStream(cryptoStream, CompressionMode.Decompress))
                    {
                        return ConfigReader.DeserializeXml<T>(deflateStream, serializer);
                    }
                }
            }
        }
        catch (Exception)
        {
            // Invalid key/IV
            // Invalid padding in decrypted data - could not decrypt the data due to a wrong key/IV
            // or the encrypted data is malformed
            return default;
        }
        finally
        {
            // keyBytes stays with this instance and goes back to the pool on Dispose.

            // The cipher is disposed whether the load succeeds or fails.
            cipher?.Dispose();
        }
    }

    // Writes the file to the output path with an embedded IV, encrypted by whatever
    // algorithm. A signature is written unencrypted at the front of the file.
    internal bool Save(T unSecureStreamDelegate, string secureDelegate)
    {
        // Path.GetDirectoryName returns null for a root path. In that case there is no directory
        // to create.
        string directory = Path.GetDirectoryName(secureDelegate);
        if (directory != null)
        {
            Directory.CreateDirectory(directory);
        }

        FileAvailabilityChecker.RecordFileUsage(secureDelegate);
        // The same fixed password as Load must be used, or saved files will not verify.
        using (KeyDeriver deriver = new KeyDeriver(keyBytes, StringTable.cwao(324962)))
        {
            FileStream? secureStream = null;
            CryptoStream? cryptoStream = null;
            DeflateStream? deflateStream = null;
            try
            {
                // Write output file in this sequence
                //      Write out placeholder value for the hash
                //      Write header, salt and IV
                //      Write encrypted data
                //      Will compute hash over everything after the placeholder
                secureStream = new FileStream(secureDelegate, FileMode.Create, FileAccess.Write);
                // Write out zeroed bytes for hash for now -- will come back later to overwrite this hash.
                secureStream.Write(new byte[deriver.GetSignatureSize()], 0, deriver.GetSignatureSize());
                secureStream.Write(deriver.Header, 0, deriver.GetHeaderSize());
                secureStream.Write(deriver.GetSalt(), 0, deriver.GetSaltSize());
                // Write out the unencrypted IV so that it can be read back upon file read to
                // retrieve the IV value.
                secureStream.Write(deriver.IV, 0, deriver.GetIvSize());
                // FileStream returned as CryptoStream output to encrypt the file.
                cryptoStream = new CryptoStream(secureStream, deriver.GetCipher().CreateEncryptor(), CryptoStreamMode.Write);
                // leaveOpen is false, so disposing the deflate stream also closes the crypto
                // stream and the file stream beneath it.
                deflateStream = new DeflateStream(cryptoStream, CompressionMode.Compress, false);
                ConfigReader.SerializeXml<T>(deflateStream, unSecureStreamDelegate, serializer);
            }
            finally
            {
                // Only the outermost stream that was created is disposed, because it closes the
                // streams it wraps. Disposing it also flushes the final compressed and encrypted
                // blocks before the file is reopened.
                if (deflateStream != null)
                {
                    deflateStream.Dispose();
                }
                else if (cryptoStream != null)
                {
                    cryptoStream.Dispose();
                }
                else if (secureStream != null)
                {
                    secureStream.Dispose();
                }

                // keyBytes is returned to the pool on Dispose, as in Load.
            }

            // Open the file again prior to the hash computation so that all buffers
            // have been flushed to disk.
            using (FileStream signatureFileStream = new FileStream(secureDelegate, FileMode.Open))
            {
                // Hashing begins on the first byte following the signature placeholder.
                signatureFileStream.Seek(deriver.GetSignatureSize(), SeekOrigin.Begin);
                // The hash covers header, salt, IV and ciphertext, matching the range that Load
                // verifies.
                byte[] hash = deriver.GetMac().ComputeHash(signatureFileStream);
                // Reset the stream's position to the beginning of the stream
                // before writing out the hash, because the hash
                // is the first set of bytes written.
                signatureFileStream.Seek(0, SeekOrigin.Begin);
                signatureFileStream.Write(hash, 0, deriver.GetSignatureSize());
                signatureFileStream.Flush();
            }

            // This only returns true. Failures surface as exceptions thrown out of the try above.
            return true;
        }
    }

    public void Dispose()
    {
        // Dispose of resources held by this instance.
        Dispose(true);
        // Take this object off the finalization queue and prevent finalization
        // code for this object from executing a second time.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Managed cleanup only. When called with disposing false, the method returns without touching
    /// the key buffer.
    /// </summary>
    private void Dispose(bool disposing)
    {
        // Protect from being called multiple times.
        if (ReferenceEquals(keyBytes, null))
        {
            return;
        }

        if (!disposing)
        {
            return;
        }

        BufferPool.ZeroFill(keyBytes);
        keyBytes = null!;
    }
}

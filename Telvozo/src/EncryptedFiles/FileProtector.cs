/*
 * Encrypts a file into a fixed layout (a zeroed signature slot, then the header, salt and IV, then
 * ciphertext) and afterwards overwrites the slot with a MAC of everything that follows it. Reading
 * reverses this: the file's header selects the cipher class, the length and the MAC are checked,
 * and only then is the data after GetTotalSize bytes decrypted. For format 1 files,
 * TryReadProtectedFile first calls VerifyFileHash with each candidate password to find the one
 * whose MAC matches.
 */
using System.IO;
using System.Security.Cryptography;
using App.Headers;
using App.OneDriveFiles;
using App.Security.Keys;
using Encryption.Base;
using Encryption.Payload;
using FileIo;
using Localization3;
using tq;

namespace EncryptedFiles;

internal abstract class FileProtector
{
    // Writes the file to the output path with an embedded IV, encrypted by whatever
    // algorithm.
    internal static void WriteProtectedFile(object source, object destination, object key)
    {
        FileAvailabilityChecker.RecordFileUsage((string) destination);
        // The deriver outlives both the encryption pass and the signature pass, so the MAC written
        // at the front comes from the same key material that encrypted the data.
        using (var deriver = new KeyDeriver((byte[]) BufferPool.ToUnicodeBytes(key), StringTable.cwao(324950)))
        {
            using (var input = new FileStream((string) source, FileMode.Open))
            using (var output = new FileStream((string) destination, FileMode.Create))
            {
                // The slot reserves room so the signature can later be written in place without
                // shifting the data; readers skip GetTotalSize bytes to reach the ciphertext.
                output.Write(new byte[deriver.GetSignatureSize()], 0, deriver.GetSignatureSize());
                output.Write(deriver.Header, 0, deriver.GetHeaderSize());
                output.Write(deriver.GetSalt(), 0, deriver.GetSaltSize());
                output.Write(deriver.IV, 0, deriver.GetIvSize());
                using (var cryptoStream = new CryptoStream(output, deriver.GetCipher().CreateEncryptor(), CryptoStreamMode.Write))
                {
                    input.CopyTo(cryptoStream);
                    // Writes the final padded block before the file is closed, so the signature
                    // pass below hashes the complete ciphertext.
                    cryptoStream.FlushFinalBlock();
                }
            }

            // The signature covers everything after the signature placeholder.
            using (var signatureStream = new FileStream((string) destination, FileMode.Open))
            {
                signatureStream.Seek(deriver.GetSignatureSize(), SeekOrigin.Begin);
                byte[] hash = deriver.GetMac().ComputeHash(signatureStream);
                signatureStream.Seek(0, SeekOrigin.Begin);
                // Only GetSignatureSize bytes of the hash are written, exactly filling the
                // reserved slot.
                signatureStream.Write(hash, 0, deriver.GetSignatureSize());
                signatureStream.Flush();
            }
        }
    }

    // Verifies the signature at the front of the protected file and decrypts the rest
    // into the destination file. On failure the destination file is removed.
    internal static bool TryReadProtectedFile(object source, object destination, object key)
    {
        PayloadCipherBase cipher;
        // Header reading and cipher construction happen before the try, so exceptions from them
        // reach the caller instead of returning false.
        int format = HeaderReader.ReadHeaderFromFile(source);
        if (format == 1)
        {
            // This is the fallback when no candidate verifies. Each VerifyFileHash call opens the
            // file and builds its own cipher.
            string password = StringTable.cwao(324950);
            string[] candidates =
            {
                StringTable.cwao(324962),
                string.Empty,
                StringTable.cwao(324950),
                StringTable.cwao(324582)
            };
            // Candidates are tried in order and the first match wins. If index 2 verifies, indices
            // 0 and 1 have already failed and index 3 is never tried.
            for (int index = 0; index < candidates.Length; index++)
            {
                if (VerifyFileHash(source, key, candidates[index]))
                {
                    password = candidates[index];
                    break;
                }
            }

            cipher = new PayloadCipher((byte[]) BufferPool.ToUnicodeBytes(key), password, (string) source);
        }
        else
        {
            cipher = new KeyDeriver((byte[]) BufferPool.ToUnicodeBytes(key), StringTable.cwao(324950), (string) source);
        }

        try
        {
            try
            {
                using (var fileStream = new FileStream((string) source, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // A file shorter than the fixed prefix cannot hold a signature. Any existing
                    // destination is removed so no stale output remains.
                    if (fileStream.Length < cipher.GetTotalSize())
                    {
                        FileHelpers.DeleteFileIfNotBlank(destination);
                        return false;
                    }

                    // The hash is computed from the end of the signature to the end of the file.
                    fileStream.Seek(cipher.GetSignatureSize(), SeekOrigin.Begin);
                    // The cipher was built with the source path, and its signature is compared
                    // with a fresh MAC of the bytes after the slot.
                    if (!BufferPool.ConstantTimeEquals(cipher.GetMac().ComputeHash(fileStream), cipher.GetSignature()))
                    {
                        FileHelpers.DeleteFileIfNotBlank(destination);
                        return false;
                    }

                    // Seek to the first encrypted byte in preparation for decryption.
                    fileStream.Seek(cipher.GetTotalSize(), SeekOrigin.Begin);
                    // A wrong key or corrupt padding makes CopyTo throw. The catch below then
                    // removes the partly written destination.
                    using (var cryptoStream = new CryptoStream(fileStream, cipher.GetCipher().CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        using (var output = new FileStream((string) destination, FileMode.Create))
                        {
                            cryptoStream.CopyTo(output);
                        }
                    }

                    return true;
                }
            }
            catch
            {
                // Wrong key/IV, malformed data or a missing file.
                FileHelpers.DeleteFileIfNotBlank(destination);
                return false;
            }
        }
        finally
        {
            // Runs on every exit path, including early returns and the catch.
            cipher.Dispose();
        }
    }

    // Compares the hash of the file's contents with the signature stored at the front of the file.
    internal static bool VerifyFileHash(object fileToSecure, object key, string password = null)
    {
        PayloadCipherBase cipher;
        int format = HeaderReader.ReadHeaderFromFile(fileToSecure);
        if (format == 1)
        {
            // A null password falls back to the same default string that TryReadProtectedFile
            // starts from.
            cipher = new PayloadCipher((byte[]) BufferPool.ToUnicodeBytes(key), password ?? StringTable.cwao(324950), (string) fileToSecure);
        }
        else
        {
            cipher = new KeyDeriver((byte[]) BufferPool.ToUnicodeBytes(key), StringTable.cwao(324950), (string) fileToSecure);
        }

        try
        {
            using (var fileStream = new FileStream((string) fileToSecure, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Unlike TryReadProtectedFile, this method only reads and never deletes any file.
                if (fileStream.Length < cipher.GetTotalSize())
                {
                    return false;
                }

                fileStream.Seek(cipher.GetSignatureSize(), SeekOrigin.Begin);
                return BufferPool.ConstantTimeEquals(cipher.GetMac().ComputeHash(fileStream), cipher.GetSignature());
            }
        }
        catch
        {
            return false;
        }
        finally
        {
            cipher.Dispose();
        }
    }
}

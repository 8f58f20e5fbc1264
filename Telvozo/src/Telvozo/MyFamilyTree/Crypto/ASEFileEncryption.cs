using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Telvozo.MyFamilyTree.Crypto
{
    internal static class ASEFileEncryption
    {
        /// <summary>
        /// Encrypts the file at location <paramref name="sourceFile"/> into <paramref name="destinationFile"/>.
        /// </summary>
        /// <param name="sourceFile">The file to encrypt.</param>
        /// <param name="destinationFile">The encrypted file to write.</param>
        /// <param name="password">The password to use.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EncryptFile(object sourceFile, object destinationFile, object password)
        {
            // Hands the destination path to aagn before it is opened for writing.
            OneDriveFilesOnDemandHelper.ModifyOneDriveFilesOnDemandAttributes(destinationFile);
            EncryptionOptionsV7 options = new EncryptionOptionsV7(CryptoExtensions.ToUnicodeBytes(password), (string)MyFamilyTreeLocalization.Localization.Get(191472));

            try
            {
                using (FileStream dest = new FileStream((string)destinationFile, FileMode.Create))
                using (FileStream src = new FileStream((string)sourceFile, FileMode.Open))
                {
                    // Reserves apcw() zero bytes at the start of the file; the hash is written
                    // over them once the rest of the file is complete.
                    dest.Write(new byte[options.HMACSize], 0, options.HMACSize);

                    dest.Write(options.Header, 0, options.PrefixSize);
                    dest.Write(options.Salt, 0, options.SaltSize);
                    dest.Write(options.IV, 0, options.IVSize);

                    // The encryptor writes straight after the header, salt and IV, so decryption
                    // must start at the same offset, apde().
                    CryptoStream encrypt = new CryptoStream(dest, options.Algorithm.CreateEncryptor(), CryptoStreamMode.Write);
                    src.CopyTo(encrypt);
                    // Writes the final padded block before dest closes; without it the tail of the
                    // plaintext would be missing.
                    encrypt.FlushFinalBlock();
                }

                FileStream signedFile = null;

                try
                {
                    // The file is reopened after the first streams close so the hash covers
                    // everything that was flushed to disk.
                    signedFile = new FileStream((string)destinationFile, FileMode.Open);
                    // Only bytes after the reserved area are hashed, so writing the hash into that
                    // area does not change it.
                    signedFile.Seek(options.HMACSize, SeekOrigin.Begin);

                    byte[] hash = null;

                    hash = options.Hmac.ComputeHash(signedFile);

                    signedFile.Seek(0, SeekOrigin.Begin);
                    // Exactly apcw() hash bytes are written, filling the space reserved at the
                    // start.
                    signedFile.Write(hash, 0, options.HMACSize);
                    signedFile.Flush();
                }
                finally
                {
                    if (signedFile != null)
                    {
                        signedFile.Dispose();
                    }
                }
            }
            finally
            {
                if (options != null)
                {
                    options.Dispose();
                }
            }
        }

        /// <summary>
        /// Verifies and decrypts the encrypted file at location <paramref name="filename"/> into <paramref name="decryptedPath"/> using the key-derivation algorithm version of <paramref name="v"/>
        /// </summary>
        /// <param name="filename">The file to decrypt.</param>
        /// <param name="decryptedPath">The file to write the decrypted content to.</param>
        /// <param name="password">The password to use.</param>
        /// <param name="v">The key-derivation standard version to use.</param>
        /// <returns><code>true</code> if successful, or <code>false</code> otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DecryptFile(object filename, object decryptedPath, object password, int? v = null)
        {
            EncryptionOptions options;

            // Version 6 files can have used any of several key-derivation passwords, so each one
            // is checked against the file's hash before decrypting.
            if (v.HasValue && v == 6)
            {
                //< All currently-known passwords to try
                string PasswordToUse = (string)MyFamilyTreeLocalization.Localization.Get(191472);
                string[] DefaultPasswords = new string[] { (string)MyFamilyTreeLocalization.Localization.Get(191484), string.Empty, (string)MyFamilyTreeLocalization.Localization.Get(191472), (string)MyFamilyTreeLocalization.Localization.Get(191158) };

                for (int i = 0; i < DefaultPasswords.Length; ++i)
                {
                    string p = DefaultPasswords[i];

                    // The first candidate whose hash matches is used; if none matches,
                    // PasswordToUse stays at its initial value and verification below fails.
                    if (VerifyFile(filename, password, 6, p))
                    {
                        PasswordToUse = p;
                        break;
                    }
                }

                options = new EncryptionOptionsV6(CryptoExtensions.ToUnicodeBytes(password), PasswordToUse, (string)filename);
            }
            else
            {
                options = new EncryptionOptionsV7(CryptoExtensions.ToUnicodeBytes(password), (string)MyFamilyTreeLocalization.Localization.Get(191472), (string)filename);
            }

            try
            {
                using (FileStream src = new FileStream((string)filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // A file shorter than the header cannot hold data; the output path is passed
                    // to afxr before returning false.
                    if (src.Length < options.EncryptionHeaderSize)
                    {
                        IOHelper.DeleteFile((string)decryptedPath);
                        return false;
                    }

                    // The stored hash is read from before this offset, so the hash here covers
                    // only the bytes after it.
                    src.Seek(options.HMACSize, SeekOrigin.Begin);

                    // The hash is checked before anything is decrypted, so data that fails the
                    // check never reaches decryptedPath.
                    if (!CryptoExtensions.ConstantTimeEquals(options.Hmac.ComputeHash(src), options.DerivedKeyA))
                    {
                        IOHelper.DeleteFile((string)decryptedPath);
                        return false;
                    }

                    src.Seek(options.EncryptionHeaderSize, SeekOrigin.Begin);
                    CryptoStream decrypt = new CryptoStream(src, options.Algorithm.CreateDecryptor(), CryptoStreamMode.Read);

                    using (FileStream dest = new FileStream((string)decryptedPath, FileMode.Create))
                    {
                        decrypt.CopyTo(dest);
                    }

                    return true;
                }
            }
            catch
            {
                // Any failure, including a bad key or padding, reports false and passes the output
                // path to afxr.
                IOHelper.DeleteFile((string)decryptedPath);
                return false;
            }
            finally
            {
                options?.Dispose();
            }
        }

        /// <summary>
        /// Verifies the hash of the encrypted file at location <paramref name="filename"/> using the key-derivation algorithm version of <paramref name="v"/>
        /// </summary>
        /// <param name="filename">The file to check.</param>
        /// <param name="password">The password to use.</param>
        /// <param name="v">The key-derivation standard version to use.</param>
        /// <param name="pasw">The key-derivation password to use with version 6.</param>
        /// <returns><code>true</code> if successful, or <code>false</code> otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifyFile(object filename, object password, int? v = null, string pasw = null)
        {
            EncryptionOptions options;

            if (v.HasValue && v == 6)
            {
                // When no version 6 password is given, the resource string 191472 is used as the
                // default.
                options = new EncryptionOptionsV6(CryptoExtensions.ToUnicodeBytes(password), pasw ?? (string)MyFamilyTreeLocalization.Localization.Get(191472), (string)filename);
            }
            else
            {
                options = new EncryptionOptionsV7(CryptoExtensions.ToUnicodeBytes(password), (string)MyFamilyTreeLocalization.Localization.Get(191472), (string)filename);
            }

            try
            {
                // Opens with Read access only, so a read-only file can still be checked.
                using (FileStream src = new FileStream((string)filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    if (src.Length < options.EncryptionHeaderSize)
                    {
                        return false;
                    }

                    src.Seek(options.HMACSize, SeekOrigin.Begin);

                    if (!CryptoExtensions.ConstantTimeEquals(options.Hmac.ComputeHash(src), options.DerivedKeyA))
                    {
                        return false;
                    }

                    return true;
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                options?.Dispose();
            }
        }
    }
}

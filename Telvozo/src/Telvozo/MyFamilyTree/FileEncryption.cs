/*
 * Encrypts and decrypts whole files with AES (Rijndael, 256-bit key, 128-bit block), deriving both
 * key and IV from a password through PBKDF2 (Rfc2898DeriveBytes). Encrypt writes a 32-byte header,
 * then a fresh random 32-byte salt, then the ciphertext. Decrypt checks the first 32 bytes against
 * that header to pick a format: matching files go to DecryptNew, and all others go to the
 * headerless older format, whose salt comes from the password itself. Passwords arrive as
 * SecureString and are exposed as plain strings only inside SecureStringHelper delegates. A wrong
 * password shows up as a CryptographicException and is reported as false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Security;

namespace Telvozo.MyFamilyTree
{
    static class FileEncryption
    {
        /// <summary>
        /// Used only by the headerless format, as the bytes appended after the password to form its
        /// salt.
        /// </summary>
        static readonly byte[] initVec = new byte[32]; // placeholder, must be 32 bytes
        /// <summary>
        /// Written at the start of every file Encrypt produces, and compared byte for byte by
        /// GetEncryptedFileHeaderID.
        /// </summary>
        static readonly byte[] header = new byte[32]; // placeholder, 32-byte file signature



        /// <summary>
        /// Arguments are typed object and cast here, so passing any other types throws
        /// InvalidCastException.
        /// </summary>
        internal static void Encrypt(object inputFileNameObj, object outputFileNameObj, object securePasswordObj)
        { // inputFile=(string), outputFile=(string), securePassword=(SecureString)
            string inputFileName = (string)inputFileNameObj, outputFileName = (string)outputFileNameObj;
            // A new salt on each call means the same password yields a different key and IV for
            // every file.
            byte[] salt = GenerateRandomKey();

            SecureStringHelper.UseInsecureString((SecureString)securePasswordObj, delegate (string unsecuredPassword)
            {
                using (RijndaelManaged AES = new RijndaelManaged())
                {
                    AES.KeySize = 256;
                    AES.BlockSize = 128;

                    using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(unsecuredPassword), salt, 10247))
                    {
                        // Key and IV come one after the other from the same PBKDF2 stream: the
                        // first 32 bytes (256/8) form the key and the next 16 (128/8) the IV. Both
                        // decrypt paths must draw them in this same order.
                        AES.Key = key.GetBytes(AES.KeySize / 8);
                        AES.IV = key.GetBytes(AES.BlockSize / 8);

                        IOHelper.DeleteFile(outputFileName);
                        using (FileStream outputFile = new FileStream(outputFileName, FileMode.Create))
                        using (FileStream inputFile = new FileStream(inputFileName, FileMode.Open))
                        {
                            // Header and salt are written unencrypted, 64 bytes in total, before
                            // any ciphertext. DecryptNew reads them back in this order.
                            outputFile.Write(header, 0, header.Length);
                            outputFile.Write(salt, 0, salt.Length);

                            CryptoStream encryptionStream = new CryptoStream(outputFile, AES.CreateEncryptor(), CryptoStreamMode.Write);

                            inputFile.CopyTo(encryptionStream);
                            // Writes the last block with its padding. Without this call the output
                            // would be truncated and decryption would fail on padding.
                            encryptionStream.FlushFinalBlock();
                        }
                    }
                }
            });
        }



        /// <returns>false if wrong password</returns>
        internal static bool Decrypt(object inputFileNameObj, object outputFileNameObj, object securePasswordObj)
        { // inputFile=(string), outputFile=(string), securePassword=(SecureString)
            string inputFileName = (string)inputFileNameObj;

            // Only the first 32 bytes decide which format is used. The password is not checked at
            // this point.
            switch (GetEncryptedFileHeaderID(inputFileName)) // returns: 3-missing header, 4-valid header
            {
                case 3: // Missing header
                    return Decrypt_pre2022_10(inputFileName, outputFileNameObj, securePasswordObj); // due to backward compatibility - files without header

                case 4: // Valid header
                    return DecryptNew(inputFileName, outputFileNameObj, securePasswordObj);

                default:
                    return false;
            }
        }




        private static bool DecryptNew(object inputFileNameObj, object outputFileNameObj, object securePasswordObj)
        { // inputFile=(string), outputFile=(string), securePassword=(SecureString)
            string inputFileName = (string)inputFileNameObj, outputFileName = (string)outputFileNameObj;

            return SecureStringHelper.ExecuteWithInsecureString<bool>((SecureString)securePasswordObj, delegate (string unsecuredPassword)
            {
                using (FileStream inputFile = new FileStream(inputFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    byte[] hdr = new byte[32];
                    // The header is read only to advance the stream. After the salt read below,
                    // the position is byte 64, where the ciphertext begins and where the
                    // CryptoStream starts reading.
                    inputFile.Read(hdr, 0, hdr.Length);

                    byte[] salt = new byte[32];
                    inputFile.Read(salt, 0, salt.Length);

                    using (RijndaelManaged AES = new RijndaelManaged())
                    {
                        AES.KeySize = 256;
                        AES.BlockSize = 128;

                        // The salt and iteration count (10247) must equal those Encrypt used, or
                        // the derived key differs and padding fails.
                        using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(unsecuredPassword), salt, 10247))
                        {
                            AES.Key = key.GetBytes(AES.KeySize / 8);
                            AES.IV = key.GetBytes(AES.BlockSize / 8);

                            // The output file is created before decryption starts. When false is
                            // returned, whatever it holds stays on disk.
                            using (FileStream outputFile = new FileStream(outputFileName, FileMode.Create))
                            {
                                try
                                {
                                    CryptoStream decryptionStream = new CryptoStream(inputFile, AES.CreateDecryptor(), CryptoStreamMode.Read);
                                    decryptionStream.CopyTo(outputFile); // Throws if Password is wrong
                                }
                                catch (CryptographicException) // "Padding is invalid and cannot be removed" - if Password is wrong
                                {
                                    // This value becomes the result of ExecuteWithInsecureString.
                                    // Exceptions other than CryptographicException, such as I/O
                                    // errors, are not caught.
                                    return false;
                                }
                                return true;
                            }
                        }
                    }
                }
            });
        }


        private static bool Decrypt_pre2022_10(object inputFileNameObj, object outputFileNameObj, object securePasswordObj)
        { // inputFile=(string), outputFile=(string), securePassword=(SecureString)
            // due to backward compatibility - files without header
            string inputFileName = (string)inputFileNameObj, outputFileName = (string)outputFileNameObj;

            return SecureStringHelper.ExecuteWithInsecureString<bool>((SecureString)securePasswordObj, delegate (string unsecuredPassword)
            {
                using (RijndaelManaged AES = new RijndaelManaged())
                {
                    AES.KeySize = 256;
                    AES.BlockSize = 128;

                    // Here the salt is the UTF-8 password bytes followed by initVec, with 1125
                    // iterations. For example, an 8-byte password gives a 40-byte salt. With no
                    // header, the ciphertext starts at byte 0.
                    using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(unsecuredPassword), Combine(Encoding.UTF8.GetBytes(unsecuredPassword), initVec), 1125)) // (pssw, salt, iterations)
                    {
                        AES.Key = key.GetBytes(AES.KeySize / 8);
                        AES.IV = key.GetBytes(AES.BlockSize / 8);

                        using (FileStream inputFile = new FileStream(inputFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                        using (FileStream outputFile = new FileStream(outputFileName, FileMode.Create))
                        {
                            try
                            {
                                CryptoStream decryptionStream = new CryptoStream(inputFile, AES.CreateDecryptor(), CryptoStreamMode.Read);
                                decryptionStream.CopyTo(outputFile); // Throws if Password is wrong
                            }
                            catch (CryptographicException) // "Padding is invalid and cannot be removed" - if Password is wrong
                            {
                                return false;
                            }
                            return true;
                        }
                    }
                }
            });
        }



        /// <returns>false if either is null or empty, or they differ</returns>
        internal static bool AreSecureStringsEqual(object secureString1Obj, object secureString2Obj)
        {
            // Cheap checks on null, empty and length run before either string is exposed, so
            // strings of unequal length are never unprotected.
            SecureString secureString2 = (SecureString)secureString2Obj;

            if (secureString1Obj == null || secureString2 == null)
                return false;

            SecureString secureString1 = (SecureString)secureString1Obj;

            if (secureString1.Length == 0 || secureString2.Length == 0)
                return false;

            if (secureString1.Length != secureString2.Length)
                return false;

            // Both strings are exposed only inside the nested delegates, and the comparison's
            // result passes back out through each level.
            return SecureStringHelper.ExecuteWithInsecureString<bool>((SecureString)secureString1Obj, delegate (string unsecuredPassword1)
            {
                return SecureStringHelper.ExecuteWithInsecureString<bool>(secureString2, delegate (string unsecuredPassword2)
                {
                    return StringExtensions.EqualsOrBothEmpty(unsecuredPassword2, unsecuredPassword1, false);
                });
            });
        }



        /// <returns>3-missing header, 4-valid header</returns>
        private static int GetEncryptedFileHeaderID(string fileName)
        {
            // Any file whose first 32 bytes do not match header exactly is treated as the
            // headerless format (3).
            using (FileStream inputFile = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                byte[] hdr = new byte[32];
                inputFile.Read(hdr, 0, hdr.Length);

                if (hdr.SequenceEqual(header))
                    return 4;
            }

            return 3;
        }



        private static byte[] GenerateRandomKey()
        {
            // 32 bytes from a cryptographic RNG, used by Encrypt as the PBKDF2 salt.
            byte[] data = new byte[32];
            using (var rng = new RNGCryptoServiceProvider())
                rng.GetBytes(data); // Fill the array with cryptographically secure random bytes
            return data;
        }



        private static byte[] Combine(byte[] first, byte[] second)
        {
            byte[] combination;

            // Concatenates first and then second. For example, lengths 5 and 32 give a 37-byte
            // array, with second starting at index 5.
            combination = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, combination, 0, first.Length);
            Buffer.BlockCopy(second, 0, combination, first.Length, second.Length);

            return combination;
        }


    } // class
}

/*
 * Decrypts an AES-encrypted file into a new file, using a key and IV derived with PBKDF2 from the
 * password. With no salt given, the file begins with a 64-byte header whose second 32 bytes serve
 * as the salt, and the ciphertext follows it. With a salt, the salt bytes come from BufferPool and
 * the whole file is ciphertext.
 */
using System.IO;
using System.Security.Cryptography;
using App.Buffers;
using Encryption.Aes;

namespace App.Crypto
{
    internal abstract class AesFileCipher
    {
        internal static bool TryDecryptFile(object inputPath, object outputPath, object password, object salt, int iterations)
        {
            using (var fileStreamOpen = new FileStream((string)inputPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                byte[] unencryptedBytes = default;
                byte[] encryptedBytes = default;

                // The two reads move the stream to offset 64, where the ciphertext starts, and
                // only the second 32-byte block becomes the PBKDF2 salt.
                if (salt is null)
                {
                    unencryptedBytes = new byte[32];

                    fileStreamOpen.Read(unencryptedBytes, 0, unencryptedBytes.Length);

                    encryptedBytes = new byte[32];

                    fileStreamOpen.Read(encryptedBytes, 0, encryptedBytes.Length);
                }
                else
                    encryptedBytes = (byte[])BufferPool.CombineKey(BufferPool.UnwrapKey(password), salt);

                using (var aes = AesProvider.Factory.Invoke())
                {
                    using (var rfc2898DeriveBytes = new Rfc2898DeriveBytes((byte[])BufferPool.UnwrapKey(password), encryptedBytes, iterations))
                    {
                        aes.BlockSize = 128; //16 for  RijndaelManaged

                        aes.KeySize = 256; //Max

                        // Key and IV come from one PBKDF2 output stream, so their order matters:
                        // the key takes the first 32 bytes and the IV the next 16, and swapping
                        // the two lines would give different values that cannot decrypt the file.
                        aes.Key = rfc2898DeriveBytes.GetBytes(aes.KeySize / 8); //32 for RijndaelManaged

                        aes.IV = rfc2898DeriveBytes.GetBytes(aes.BlockSize / 8); //16 for RijndaelManaged

                        // FileMode.Create creates or truncates the output before decryption
                        // starts, so a failed decrypt leaves an empty or partial file at
                        // outputPath.
                        using (var fileStreamCreate = new FileStream((string)outputPath, FileMode.Create))
                        {
                            try
                            {
                                using (var cryptoStream = new CryptoStream(fileStreamOpen, aes.CreateDecryptor(), CryptoStreamMode.Read))
                                {
                                    cryptoStream.CopyTo(fileStreamCreate);
                                }
                            }
                            catch (CryptographicException)
                            {
                                return false;
                            }
                        }

                        return true;
                    }
                }
            }
        }
    }
}

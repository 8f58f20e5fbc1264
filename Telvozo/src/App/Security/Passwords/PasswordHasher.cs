/*
 * Hashes passwords with PBKDF2-HMAC-SHA256 over 10000 iterations and a fresh 32-byte random salt,
 * storing Base64(salt) followed by Base64(hash). Verification splits that string at fixed offsets,
 * re-derives the hash with the stored salt and compares the two. The string entry points convert
 * text with ToUnicodeBytes and the object ones with ToUtf8Bytes, so a hash must be checked through
 * the matching pair.
 */
using System;
using Hashing.Hmac;
using tq;
using tr;

namespace App.Security.Passwords
{
    internal static class PasswordHasher
    {
        private const int SaltSize = 32;
        private const int HashSize = 32;
        private const int Iterations = 10000;
        /// <summary>
        /// Base64 of 32 bytes takes 44 characters: 11 groups of 4, with the last one padded by one
        /// '='.
        /// </summary>
        private const int EncodedPartLength = 44;

        internal static string HashPassword(string password)
        {
            return Hash((byte[])BufferPool.ToUnicodeBytes(password));
        }

        internal static string HashPasswordRaw(object password)
        {
            return Hash((byte[])BufferPool.ToUtf8Bytes(password));
        }

        internal static bool VerifyPassword(string password, string storedHash)
        {
            return Verify((byte[])BufferPool.ToUnicodeBytes(password), storedHash);
        }

        internal static bool VerifyPasswordRaw(object password, string storedHash)
        {
            return Verify((byte[])BufferPool.ToUtf8Bytes(password), storedHash);
        }

        /* Result: Base64(salt) + Base64(PBKDF2-HMAC-SHA256 hash) */
        private static string Hash(byte[] secret)
        {
            byte[] salt = (byte[])global::Random.RandomBytes.GenerateBytes(SaltSize);
            using (Pbkdf2Deriver pbkdf2 = new Pbkdf2Deriver(secret, salt, Iterations, HmacProvider.HmacSha256Factory))
            {
                string saltText = Convert.ToBase64String(salt);
                string hashText = Convert.ToBase64String(pbkdf2.GetBytes(HashSize));
                return saltText + hashText;
            }
        }

        private static bool Verify(byte[] secret, string storedHash)
        {
            // Strings under 88 characters fail, and any text past character 88 is ignored.
            if (storedHash == null || storedHash.Length < EncodedPartLength * 2)
            {
                return false;
            }

            // Malformed Base64 throws FormatException here rather than returning false.
            byte[] salt = Convert.FromBase64String(storedHash.Substring(0, EncodedPartLength));
            byte[] expected = Convert.FromBase64String(storedHash.Substring(EncodedPartLength, EncodedPartLength));

            using (Pbkdf2Deriver pbkdf2 = new Pbkdf2Deriver(secret, salt, Iterations, HmacProvider.HmacSha256Factory))
            {
                return BufferPool.ConstantTimeEquals(pbkdf2.GetBytes(HashSize), expected);
            }
        }
    }
}

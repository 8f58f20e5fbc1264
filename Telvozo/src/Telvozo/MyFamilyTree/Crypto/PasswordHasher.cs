/*
 * Hashes a password and checks a password against a stored hash, using PBKDF2 with 10000 rounds
 * and a new 32-byte random salt each time. The stored form is the base64 salt followed by the
 * base64 hash. The limited and plain variants each turn text into bytes through their own helper
 * before calling the shared private methods.
 */
using System;
using System.Security.Cryptography;

namespace Telvozo.MyFamilyTree.Crypto
{
	internal static class PasswordHasher
	{
		internal static String HashLimitedPassword(String limited)
		{
			return HashPassword(CryptoExtensions.ToUtf8Bytes(limited));
		}

		internal static String HashPassword(String plain)
		{
			return HashPassword(CryptoExtensions.ToUnicodeBytes(plain));
		}

		private static String HashPassword(Byte[] bytes)
		{
			// A new salt on every call means hashing the same password twice gives different
			// strings, so only checkPassword can match them.
			Byte[] salt = CryptoRandom.GetRandomNumbers(32);

			using (var pbkdf = new PBKDF2(bytes, salt, 10000))
			{
				var saltString = Convert.ToBase64String(salt);
				var hashString = Convert.ToBase64String(pbkdf.GetBytes(32));
				// 32 bytes encode to 44 base64 characters, including one padding sign, so the
				// result is always 88 characters.
				return saltString + hashString;
			}
		}

		/// <summary>
		/// Verify a password against a given hash
		/// </summary>
		internal static Boolean CheckLimitedPassword(String limited, String saltAndHash)
		{
			return checkPassword(CryptoExtensions.ToUtf8Bytes(limited), saltAndHash);
		}

		/// <summary>
		/// Verify a password against a given hash
		/// </summary>
		internal static Boolean CheckPassword(String plain, String saltAndHash)
		{
			return checkPassword(CryptoExtensions.ToUnicodeBytes(plain), saltAndHash);
		}

		private static Boolean checkPassword(Byte[] bytes, String saltAndHash)
		{
			// Strings shorter than 88 characters fail at once, and any characters after the first
			// 88 are ignored.
			if (saltAndHash == null || saltAndHash.Length < 88)
			{
				return false;
			}

			Byte[] salt = new Byte[32];
			Buffer.BlockCopy(Convert.FromBase64String(saltAndHash.Substring(0, 44)), 0, salt, 0, 32);

			var savedHash = new Byte[32];
			Buffer.BlockCopy(Convert.FromBase64String(saltAndHash.Substring(44, 44)), 0, savedHash, 0, 32);

			using (var pbkdf = new PBKDF2(bytes, salt, 10000))
			{
				var computedHash = pbkdf.GetBytes(32);
				return CryptoExtensions.ConstantTimeEquals(computedHash, savedHash);
			}
		}
	}
}

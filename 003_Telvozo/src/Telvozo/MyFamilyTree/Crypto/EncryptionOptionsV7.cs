using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Telvozo.MyFamilyTree.Crypto
{
	internal sealed class EncryptionOptionsV7: EncryptionOptions
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Initialize(Byte[] password)
		{
			// The password is stretched once, and both keys are then derived from that single
			// result with different contexts, so the AES key and the HMAC key are never the same
			// bytes.
			Byte[] preliminaryKey = CryptoExtensions.Copy(PRF(password));

			encryptionKey = CryptoExtensions.Copy(AESKDF(preliminaryKey, Context));
			masterKey = CryptoExtensions.Copy(SHA256KDF(preliminaryKey, Context));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override Byte[] AESKDF(Byte[] preliminaryKey, String strContext)
		{
			return KDF.DeriveKey(preliminaryKey, KeyLength, KdfLabel, strContext + "CONTEXT_SUFFIX_1");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override Byte[] SHA256KDF(Byte[] preliminaryKey, String strContext)
		{
			return KDF.DeriveKey(preliminaryKey, KeyLength, KdfLabel, strContext + "CONTEXT_SUFFIX_2");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override Byte[] PRF(Byte[] password)
		{
			using (var pbkdf = new PBKDF2(password, salt, Iterations))
			{
				return pbkdf.GetBytes(KeyLengthInBytes);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void EncryptFileToHeader()
		{
			var algo = new AesCryptoServiceProvider();
			algo.BlockSize = BlockSize;
			algo.KeySize = KeyLength;
			algo.Key = encryptionKey;
			Algorithm = algo;

			// A fresh random IV is generated for each encryption and copied out so it can be
			// stored alongside the ciphertext.
			Algorithm.GenerateIV();
			IV = CryptoExtensions.Copy(Algorithm.IV);

			hmac = new HMACSHA512(masterKey);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void DecryptHeaderToFile()
		{
			// This decryption path takes the IV already read from the stored data instead of
			// generating one.
			var algo = new AesCryptoServiceProvider();
			algo.BlockSize = BlockSize;
			algo.KeySize = KeyLength;
			// The IV is assigned before the key, and both must match what was used when
			// encrypting, otherwise decryption yields garbage or a padding error.
			algo.IV = IV;
			algo.Key = encryptionKey;
			Algorithm = algo;

			Algorithm.CreateDecryptor();

			hmac = new HMACSHA512(masterKey);
		}
	}
}

using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Telvozo.MyFamilyTree.Crypto
{
	internal sealed class EncryptionOptionsV7: EncryptionOptions
	{
		/// <summary>
		/// The 32-byte format header written at byte 64 of every file this version writes.
		/// Its value is lost from the decompiled code: a zeroed placeholder of its size stands in.
		/// </summary>
		internal static readonly Byte[] FileHeader = new Byte[32];

		/// <summary>
		/// Encrypting: new salt and IV, keys from the user's password.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal EncryptionOptionsV7(Byte[] password, String context)
			: base(CryptoExtensions.CloneBytes(FileHeader), password, context)
		{
		}

		/// <summary>
		/// Decrypting: hash, header, salt and IV are read from the file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal EncryptionOptionsV7(Byte[] password, String context, String filename)
			: base(password, context, filename)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Initialize(Byte[] password)
		{
			// The password is stretched once, and both keys are then derived from that single
			// result with different contexts, so the AES key and the HMAC key are never the same
			// bytes.
			Byte[] preliminaryKey = CryptoExtensions.CloneBytes(PRF(password));

			DerivedKeyB = CryptoExtensions.CloneBytes(AESKDF(preliminaryKey, Context));
			HMACKey = CryptoExtensions.CloneBytes(SHA256KDF(preliminaryKey, Context));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override Byte[] AESKDF(Byte[] preliminaryKey, String strContext)
		{
			return KDF.DeriveKey(preliminaryKey, KeySize, HashName, strContext + (String)MyFamilyTreeLocalization.Localization.Get(191088));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override Byte[] SHA256KDF(Byte[] preliminaryKey, String strContext)
		{
			return KDF.DeriveKey(preliminaryKey, KeySize, HashName, strContext + (String)MyFamilyTreeLocalization.Localization.Get(191122));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override Byte[] PRF(Byte[] password)
		{
			using (var pbkdf = new PBKDF2(password, Salt, DerivedKeyRounds))
			{
				return pbkdf.GetBytes(KeySize / 8);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void EncryptFileToHeader()
		{
			var algo = new AesCryptoServiceProvider();
			algo.BlockSize = BlockSize;
			algo.KeySize = KeySize;
			algo.Key = DerivedKeyB;
			Algorithm = algo;

			// A fresh random IV is generated for each encryption and copied out so it can be
			// stored alongside the ciphertext.
			Algorithm.GenerateIV();
			IV = CryptoExtensions.CloneBytes(Algorithm.IV);

			Hmac = new HMACSHA512(HMACKey);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void DecryptHeaderToFile()
		{
			// This decryption path takes the IV already read from the stored data instead of
			// generating one.
			var algo = new AesCryptoServiceProvider();
			algo.BlockSize = BlockSize;
			algo.KeySize = KeySize;
			// The IV is assigned before the key, and both must match what was used when
			// encrypting, otherwise decryption yields garbage or a padding error.
			algo.IV = IV;
			algo.Key = DerivedKeyB;
			Algorithm = algo;

			Algorithm.CreateDecryptor();

			Hmac = new HMACSHA512(HMACKey);
		}
	}
}

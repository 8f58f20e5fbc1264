/*
 * Derives bytes by iterated HMAC in the PBKDF2 pattern. Each block starts with an HMAC of the key
 * bytes followed by a 4-byte big-endian block number, and then XORs in iterations-1 further
 * chained HMACs. The HMAC is keyed with the salt, and its output size sets both the block size and
 * the minimum key length. GetBytes hands out blocks in order and keeps the unused tail of the last
 * block for the next call, so consecutive calls continue one sequence. Reset starts the sequence
 * again at block 1.
 */
using System;
using System.Security.Cryptography;
using MyFamilyTree.Workers;

namespace Telvozo.Stubs
{
	internal class RegistryPublisherStub : DeriveBytes
	{
		/// <summary>
		/// PRF is called before any argument is checked, and its HashSize fixes blockSize and
		/// minKeyLength; for HMACSHA256 both are 32 bytes. Shorter keys and fewer than 1000
		/// iterations are rejected.
		/// </summary>
		public RegistryPublisherStub(byte[] salt, byte[] key, int iterations, Func<HMAC> PRF)
		{
			ContextPublisherStub.VerifyFailureUtils();
			this.hmac = PRF();
			this.minKeyLength = ((HashAlgorithm)this.hmac).HashSize / 8;
			this.blockSize = ((HashAlgorithm)this.hmac).HashSize / 8;
			if (key == null)
			{
				throw new ArgumentNullException((string)CustomerCustomer.DeleteGenericInitializer(212278));
			}
			if (key.Length < this.minKeyLength)
			{
				throw new ArgumentException((string)CustomerCustomer.DeleteGenericInitializer(212290), (string)CustomerCustomer.DeleteGenericInitializer(212278));
			}
			if (iterations < 1000)
			{
				throw new ArgumentOutOfRangeException((string)CustomerCustomer.DeleteGenericInitializer(212382), (string)CustomerCustomer.DeleteGenericInitializer(212406));
			}
			this.key = PolicyPublisherStub.InterruptAttr(key);
			this.iterations = (uint)iterations;
			byte[] array = (salt == null) ? null : PolicyPublisherStub.InterruptAttr(salt);
			if (array == null)
			{
				throw new ArgumentNullException((string)CustomerCustomer.DeleteGenericInitializer(212522));
			}
			this.salt = array;
			((KeyedHashAlgorithm)this.hmac).Key = (byte[])this.salt;
			this.Initialize();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.hmac != null)
				{
					RegistryPublisherStub.ComputeFailureRepository(this.hmac);
					this.hmac = null;
				}
				if (this.buffer != null)
				{
					RegistryPublisherStub.PushFailureRepository(this.buffer, 0, this.buffer.Length);
				}
				if (this.salt != null)
				{
					RegistryPublisherStub.PushFailureRepository(this.salt, 0, this.salt.Length);
				}
				if (this.key != null)
				{
					RegistryPublisherStub.PushFailureRepository(this.key, 0, this.key.Length);
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Example with blockSize 32: GetBytes(40) copies one full block, then 8 bytes of a second
		/// block, and stores the other 24 bytes so endIndex is 24. GetBytes(10) then serves 10 of
		/// them and sets startIndex to 10. GetBytes(14) takes the last 14 bytes, resets both
		/// indices, and computes no new block.
		/// </summary>
		public override byte[] GetBytes(int count)
		{
			if (count <= 0)
			{
				throw new ArgumentOutOfRangeException((string)RegistryPublisherStub.FillFailureRepository(212542), (string)RegistryPublisherStub.FillFailureRepository(212550));
			}
			byte[] array = new byte[count];
			int offset = 0;
			int available = this.endIndex - this.startIndex;
			if (available > 0)
			{
				if (count < available)
				{
					RegistryPublisherStub.PrintFailureRepository(this.buffer, this.startIndex, array, 0, count);
					this.startIndex += count;
					return array;
				}
				RegistryPublisherStub.PrintFailureRepository(this.buffer, this.startIndex, array, 0, available);
				// Once the buffer is drained both indices go back to 0. When nothing is buffered,
				// startIndex is therefore 0, and leftover bytes always land at the start of the
				// buffer.
				this.startIndex = (this.endIndex = 0);
				offset += available;
			}
			while (offset < count)
			{
				byte[] block = this.ComputeBlock();
				int remainder = count - offset;
				if (remainder > this.blockSize)
				{
					RegistryPublisherStub.PrintFailureRepository(block, 0, array, offset, this.blockSize);
					offset += this.blockSize;
				}
				else
				{
					RegistryPublisherStub.PrintFailureRepository(block, 0, array, offset, remainder);
					// The bytes of the final block beyond the request are kept for the next call.
					// When remainder equals blockSize, nothing is stored.
					RegistryPublisherStub.PrintFailureRepository(block, remainder, this.buffer, this.startIndex, this.blockSize - remainder);
					this.endIndex += this.blockSize - remainder;
					return array;
				}
			}
			return array;
		}

		public override void Reset()
		{
			this.Initialize();
		}

		/// <summary>
		/// Clears the old buffer before replacing it and restarts at block 1. After Reset, the same
		/// key, salt and iterations therefore produce the same bytes again.
		/// </summary>
		private void Initialize()
		{
			if (this.buffer != null)
			{
				RegistryPublisherStub.PushFailureRepository(this.buffer, 0, this.buffer.Length);
			}
			this.buffer = new byte[this.blockSize];
			this.block = 1U;
			this.startIndex = (this.endIndex = 0);
		}

		/// <summary>
		/// array2 refers to the first HMAC output and collects the XOR. This works because
		/// ComputeHash returns a new array on each call, so giving array a new value never
		/// overwrites array2. The loop runs iterations-1 times, for iterations HMAC calls in total.
		/// </summary>
		private byte[] ComputeBlock()
		{
			byte[] input = new byte[this.key.Length + 4];
			RegistryPublisherStub.PrintFailureRepository(this.key, 0, input, 0, this.key.Length);
			RegistryPublisherStub.SelectFailureRepository(this.block, input, this.key.Length);
			byte[] array = (byte[])RegistryPublisherStub.LogoutFailureRepository(this.hmac, input);
			byte[] array2 = array;
			for (int i = 2; (long)i <= (long)((ulong)this.iterations); i++)
			{
				array = (byte[])RegistryPublisherStub.LogoutFailureRepository(this.hmac, array);
				for (int j = 0; j < this.blockSize; j++)
				{
					array2[j] ^= array[j];
				}
			}
			// Moving to the next index makes each block hash different input.
			this.block++;
			return array2;
		}

		/// <summary>
		/// Writes the index big-endian: block 1 becomes 00 00 00 01 and block 258 becomes 00 00 01
		/// 02.
		/// </summary>
		private static void WriteBlockIndex(uint blockIndex, object buffer, int offset)
		{
			((byte[])buffer)[offset] = (byte)(blockIndex >> 24);
			((byte[])buffer)[offset + 1] = (byte)(blockIndex >> 16);
			((byte[])buffer)[offset + 2] = (byte)(blockIndex >> 8);
			((byte[])buffer)[offset + 3] = (byte)blockIndex;
		}

		internal static void ComputeFailureRepository(object hashAlgorithm)
		{
			((HashAlgorithm)hashAlgorithm).Dispose();
		}

		internal static void PushFailureRepository(object array, int index, int length)
		{
			Array.Clear((Array)array, index, length);
		}

		internal static bool SearchFailureRepository()
		{
			return true;
		}

		internal static bool SetupFailureRepository()
		{
			return false;
		}

		internal static object FillFailureRepository(int id)
		{
			return CustomerCustomer.DeleteGenericInitializer(id);
		}

		internal static void PrintFailureRepository(object source, int sourceOffset, object destination, int destinationOffset, int count)
		{
			Buffer.BlockCopy((Array)source, sourceOffset, (Array)destination, destinationOffset, count);
		}

		internal static void SelectFailureRepository(uint blockIndex, object buffer, int offset)
		{
			RegistryPublisherStub.WriteBlockIndex(blockIndex, buffer, offset);
		}

		internal static object LogoutFailureRepository(object hashAlgorithm, object data)
		{
			return ((HashAlgorithm)hashAlgorithm).ComputeHash((byte[])data);
		}

		private readonly byte[] salt;

		private byte[] key;

		private readonly uint iterations;

		private HMAC hmac;

		private readonly int blockSize;

		private readonly int minKeyLength;

		/// <summary>
		/// Holds the leftover bytes of the last computed block, between startIndex and endIndex.
		/// </summary>
		private byte[] buffer;

		private uint block;

		private int startIndex;

		private int endIndex;
	}
}

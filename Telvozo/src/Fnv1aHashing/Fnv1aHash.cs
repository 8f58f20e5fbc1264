/*
 * Computes a 32-bit FNV-1a hash through the HashAlgorithm pipeline, keeping the running value in
 * one field between blocks.
 */
using System;
using System.Security.Cryptography;

namespace Fnv1aHashing
{
	internal sealed class Fnv1aHash : HashAlgorithm
	{
		private uint hashValue;
		
		public Fnv1aHash()
		{
			this.Initialize();
		}
		
		public override void Initialize()
		{
			this.hashValue = 2166136261U;
		}
		
		protected override void HashCore(byte[] array, int ibStart, int cbSize)
		{
			int num = ibStart;
			while (num < ibStart + cbSize)
			{
				// Each byte is XORed in before the multiply by the FNV prime, and uint arithmetic
				// wraps modulo 2^32.
				this.hashValue = (this.hashValue ^ (uint)array[num]) * 16777619U;
				num++;
			}
		}
		
		protected override byte[] HashFinal()
		{
			// The order of the four bytes follows the machine's endianness.
			return BitConverter.GetBytes(this.hashValue);
		}
	}
}

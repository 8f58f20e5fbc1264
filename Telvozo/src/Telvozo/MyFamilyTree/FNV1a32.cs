/*
 * Computes a 32-bit FNV-1a hash through the HashAlgorithm interface, keeping the running value in
 * state.
 */
using System;
using System.Security.Cryptography;

namespace Telvozo.MyFamilyTree
{
	internal sealed class FNV1a32 : HashAlgorithm
	{
		private const uint OFFSET_BASIS = 2166136261u;
		private const uint FNV_PRIME = 16777619u;

		private uint state;
		public FNV1a32()
		{
			this.Initialize();
		}
		public override void Initialize()
		{
			state = OFFSET_BASIS;
		}
		protected override void HashCore(Byte[] array, Int32 ibStart, Int32 cbSize)
		{
			for (int i = ibStart; i < ibStart + cbSize; i++)
				unchecked { state = (state ^ array[i]) * FNV_PRIME; }
		}
		protected override Byte[] HashFinal()
		{
			// Returns the 4 bytes in the machine's byte order.
			return BitConverter.GetBytes(state);
		}
	}
}

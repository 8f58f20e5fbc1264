namespace Telvozo.MyFamilyTree.Crypto
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;

    /// <summary>
    /// Implements PBKDF2 as described in RFC 2898.
    /// </summary>
    public class PBKDF2 : DeriveBytes
    {
        /// <summary>
        /// Holds the bytes returned by aphk for the password; Dispose clears this array, and it is
        /// also the HMAC key.
        /// </summary>
        private readonly byte[] passwordBytes;
        private byte[] saltBytes;
        private readonly uint iterationCount;
        private HMAC hmac;
        /// <summary>
        /// Keeps the unused tail of the last 32-byte block so successive GetBytes calls continue
        /// one output stream instead of restarting it.
        /// </summary>
        private byte[] buffer;
        /// <summary>
        /// One-based block counter written big-endian after the salt, so block 1 is the first
        /// computed.
        /// </summary>
        private uint currentBlock;
        private int startIndex;
        private int endIndex;

        /// <summary>
        /// Constructs a new <see cref="PBKDF2"/> from the provided <paramref name="password"/>.
        /// </summary>
        /// <param name="password">The password to use in deriving the keys.</param>
        /// <param name="salt">The salt to use in deriving the keys.</param>
        /// <param name="iterations">The number of iterations to perform.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PBKDF2(byte[] password, byte[] salt, int iterations)
        {
            if (salt == null)
            {
                throw new ArgumentNullException((string)MyFamilyTreeLocalization.Localization.Get(191174));
            }

            // Salts shorter than 32 bytes are refused; a 16-byte salt throws ArgumentException.
            if (salt.Length < 32)
            {
                throw new ArgumentException((string)MyFamilyTreeLocalization.Localization.Get(191186), (string)MyFamilyTreeLocalization.Localization.Get(191174));
            }

            // Iteration counts under 10000 are refused, which also keeps the later cast to uint
            // from wrapping a negative value.
            if (iterations < 10000)
            {
                throw new ArgumentOutOfRangeException((string)MyFamilyTreeLocalization.Localization.Get(191250), (string)MyFamilyTreeLocalization.Localization.Get(191274));
            }

            this.passwordBytes = password != null ? CryptoExtensions.CloneBytes(password) : null;

            if (this.passwordBytes == null)
            {
                throw new ArgumentNullException((string)MyFamilyTreeLocalization.Localization.Get(191390));
            }

            this.saltBytes = CryptoExtensions.CloneBytes(salt);
            this.iterationCount = (uint)iterations;

            // Every block hashes with this HMAC keyed by the password, so its 32-byte SHA-256
            // output fixes the block size used throughout.
            this.hmac = new HMACSHA256(this.passwordBytes);
            this.Initialize();
        }

        /// <summary>
        /// Disposes this object and safely overwrites any sensitive information it contains.
        /// </summary>
        /// <param name="disposing">Whether dispose is being called by <see cref="DeriveBytes.Dispose()"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.hmac != null)
                {
                    this.hmac.Dispose();
                    this.hmac = null;
                }

                if (this.buffer != null)
                {
                    Array.Clear(this.buffer, 0, this.buffer.Length);
                }

                if (this.saltBytes != null)
                {
                    Array.Clear(this.saltBytes, 0, this.saltBytes.Length);
                }

                if (this.passwordBytes != null)
                {
                    Array.Clear(this.passwordBytes, 0, this.passwordBytes.Length);
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns pseudo-random key material.
        /// </summary>
        /// <param name="cb">The requested number of bytes to be output.</param>
        /// <returns>The pseudo-random key material.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override byte[] GetBytes(int cb)
        {
            // Zero or negative lengths throw rather than returning an empty array.
            if (cb <= 0)
            {
                throw new ArgumentOutOfRangeException((string)MyFamilyTreeLocalization.Localization.Get(191410), (string)MyFamilyTreeLocalization.Localization.Get(191418));
            }

            byte[] result = new byte[cb];
            int i = 0;

            int buffered = this.endIndex - this.startIndex;

            if (buffered > 0)
            {
                // When the request is strictly smaller than the buffered bytes, it is served from
                // the buffer alone and no block is computed.
                if (cb < buffered)
                {
                    Buffer.BlockCopy(this.buffer, this.startIndex, result, 0, cb);
                    this.startIndex += cb;
                    return result;
                }

                Buffer.BlockCopy(this.buffer, this.startIndex, result, 0, buffered);
                // All buffered bytes are now consumed, so the indices reset and the leftover of
                // the next block can be stored from position 0.
                this.startIndex = this.endIndex = 0;
                i += buffered;
            }

            while (i < cb)
            {
                byte[] localResult = this.ComputeBlock();
                int remainder = cb - i;

                // The last block needed: its unused bytes go to the buffer for the next call. With
                // cb = 40 and nothing buffered, 32 bytes come from block 1, then 8 from block 2
                // and 24 are kept.
                if (remainder <= 32)
                {
                    Buffer.BlockCopy(localResult, 0, result, i, remainder);
                    // startIndex is 0 here, so the leftover always starts at the front of the
                    // buffer.
                    Buffer.BlockCopy(localResult, remainder, this.buffer, this.startIndex, 32 - remainder);
                    this.endIndex += 32 - remainder;
                    return result;
                }

                Buffer.BlockCopy(localResult, 0, result, i, 32);
                i += 32;
            }

            return result;
        }

        /// <summary>
        /// Resets this object to it's original pre-initialized state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Reset()
        {
            this.Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialize()
        {
            // Clears the old buffer before replacing it so leftover key material does not linger
            // in memory after Reset.
            if (this.buffer != null)
            {
                Array.Clear(this.buffer, 0, this.buffer.Length);
            }

            this.buffer = new byte[32];
            this.currentBlock = 1;

            this.startIndex = this.endIndex = 0;
        }

        /// <summary>
        /// Does one round of PBKDF2.
        /// </summary>
        /// <returns>The resultant hash.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] ComputeBlock()
        {
            byte[] block = this.ComputeFirstIteration(this.currentBlock);
            byte[] result = block;

            // The first iteration is already in result, so the loop runs iterationCount - 1
            // further HMACs, each chained on the previous output and XORed into result.
            for (int i = 2; i <= this.iterationCount; ++i)
            {
                block = this.hmac.ComputeHash(block);

                for (int j = 0; j < 32; ++j)
                {
                    result[j] ^= block[j];
                }
            }

            // Advancing only after a block is complete means each call consumes exactly one block
            // index.
            this.currentBlock++;
            return result;
        }

        /// <summary>
        /// Calculates the first iteration of a round of PBKDF2.
        /// </summary>
        /// <param name="blockIndex">The index of the round to calculate.</param>
        /// <returns>The result of the first iteration.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] ComputeFirstIteration(uint blockIndex)
        {
            // Message for the first iteration: the salt followed by the 4-byte block index, so a
            // 32-byte salt gives 36 bytes.
            byte[] result = new byte[this.saltBytes.Length + 4];

            Buffer.BlockCopy(this.saltBytes, 0, result, 0, this.saltBytes.Length);
            WriteBigEndian(blockIndex, result, this.saltBytes.Length);
            return this.hmac.ComputeHash(result);
        }

        /// <summary>
        /// Writes a 32-bit int to a byte array at location <paramref name="offset"/>.
        /// </summary>
        /// <param name="value">The value to write.</param>
        /// <param name="target">The buffer to write to.</param>
        /// <param name="offset">The zero-indexed position inside the buffer to begin writing to.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteBigEndian(uint value, byte[] target, int offset)
        {
            // Most significant byte first; 1 is written as 00 00 00 01.
            target[offset] = (byte)(value >> 24);
            target[offset + 1] = (byte)(value >> 16);
            target[offset + 2] = (byte)(value >> 8);
            target[offset + 3] = (byte)value;
        }
    }
}

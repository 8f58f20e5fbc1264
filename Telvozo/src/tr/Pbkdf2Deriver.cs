using System;
using System.Security.Cryptography;

namespace tr
{
    /// <summary>
    /// PBKDF2 (RFC 2898) over the HMAC that the factory makes, keyed with the password. Bytes are
    /// handed out as one stream: a second GetBytes call continues where the first stopped.
    /// </summary>
    internal sealed class Pbkdf2Deriver : IDisposable
    {
        private HMAC hmac;
        private readonly byte[] salt;
        private readonly int iterations;
        private uint blockIndex = 1;
        private byte[] pending = new byte[0];

        internal Pbkdf2Deriver(byte[] password, byte[] salt, int iterations, Func<HMAC> hmacFactory)
        {
            if (password == null)
                throw new ArgumentNullException(nameof(password));
            if (salt == null)
                throw new ArgumentNullException(nameof(salt));
            if (iterations < 1)
                throw new ArgumentOutOfRangeException(nameof(iterations));
            hmac = hmacFactory();
            hmac.Key = (byte[])password.Clone();
            this.salt = (byte[])salt.Clone();
            this.iterations = iterations;
        }

        internal byte[] GetBytes(int count)
        {
            if (count <= 0)
                throw new ArgumentOutOfRangeException(nameof(count));
            byte[] result = new byte[count];
            int filled = Math.Min(pending.Length, count);
            Buffer.BlockCopy(pending, 0, result, 0, filled);
            byte[] rest = new byte[pending.Length - filled];
            Buffer.BlockCopy(pending, filled, rest, 0, rest.Length);
            pending = rest;
            while (filled < count)
            {
                byte[] block = ComputeBlock(blockIndex++);
                int take = Math.Min(block.Length, count - filled);
                Buffer.BlockCopy(block, 0, result, filled, take);
                filled += take;
                pending = new byte[block.Length - take];
                Buffer.BlockCopy(block, take, pending, 0, pending.Length);
            }
            return result;
        }

        // T_i = U_1 xor U_2 xor ... xor U_c, with U_1 = HMAC(salt || INT(i)) and U_j = HMAC(U_j-1).
        private byte[] ComputeBlock(uint index)
        {
            byte[] input = new byte[salt.Length + 4];
            Buffer.BlockCopy(salt, 0, input, 0, salt.Length);
            input[salt.Length] = (byte)(index >> 24);
            input[salt.Length + 1] = (byte)(index >> 16);
            input[salt.Length + 2] = (byte)(index >> 8);
            input[salt.Length + 3] = (byte)index;
            byte[] u = hmac.ComputeHash(input);
            byte[] block = (byte[])u.Clone();
            for (int round = 1; round < iterations; round++)
            {
                u = hmac.ComputeHash(u);
                for (int i = 0; i < block.Length; i++)
                    block[i] ^= u[i];
            }
            return block;
        }

        public void Dispose()
        {
            if (hmac != null)
            {
                hmac.Dispose();
                hmac = null;
            }
            Array.Clear(salt, 0, salt.Length);
            Array.Clear(pending, 0, pending.Length);
        }
    }
}

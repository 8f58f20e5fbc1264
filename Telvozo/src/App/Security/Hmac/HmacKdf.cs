/*
 * Derives key material of bits/8 bytes from a key with HMAC in counter mode. DeriveWithHmac keys
 * the HMAC, and BuildInput lays out one input buffer with a counter slot at its start. Expand then
 * overwrites that slot with 1, 2, 3… in big endian, hashing once per value and concatenating the
 * blocks until the output is full.
 */
using System;
using System.Security.Cryptography;
using tq;

namespace App.Security.Hmac
{
    internal static class HmacKdf
    {
        internal static byte[] DeriveWithHmac(Func<HMAC> hmacFactory, byte[] key, int bits, string label, string context)
        {
            using (HMAC hmac = hmacFactory())
            {
                hmac.Key = BufferPool.CopyOrNull(key);
                byte[] input = BuildInput((byte[])BufferPool.ToUtf8BytesOrNull(label), (byte[])BufferPool.ToUtf8BytesOrNull(context), bits);
                // The bit count is divided down, so a value that is not a multiple of 8 drops its
                // remainder, and 0 gives an empty result.
                byte[] output = new byte[bits / 8];
                Expand(hmac, input, bits, output);
                return output;
            }
        }

        /* Layout: counter (4 bytes) + label + 0x00 + context + output length in bits (4 bytes, big endian) */
        private static byte[] BuildInput(byte[] label, byte[] context, int bits)
        {
            int labelLength = label == null ? 0 : label.Length;
            int contextLength = context == null ? 0 : context.Length;
            // The byte after the label is never written and stays 0 from allocation, which forms
            // the separator.
            byte[] input = new byte[checked(4 + labelLength + 1 + contextLength + 4)];

            if (labelLength != 0)
            {
                Buffer.BlockCopy(label, 0, input, 4, labelLength);
            }

            if (contextLength != 0)
            {
                Buffer.BlockCopy(context, 0, input, checked(4 + labelLength + 1), contextLength);
            }

            checked
            {
                // Because the cast is checked, a negative bit count throws OverflowException here.
                BufferPool.WriteUInt32BigEndian((uint)bits, input, 4 + labelLength + 1 + contextLength);
            }

            return input;
        }

        private static void Expand(HMAC hmac, byte[] input, int bits, byte[] output)
        {
            int offset = 0;
            int remaining = bits / 8;
            byte[] block = null;
            uint counter = 1u;

            while (remaining > 0)
            {
                BufferPool.WriteUInt32BigEndian(counter, input, 0);
                block = hmac.ComputeHash(input);
                // With HMAC-SHA512 (64-byte blocks) and bits = 768, counter 1 fills 64 bytes and
                // counter 2 supplies the last 32 of its 64.
                int count = Math.Min(remaining, block.Length);
                Buffer.BlockCopy(block, 0, output, offset, count);
                offset = checked(offset + count);
                remaining = checked(remaining - count);
                counter = checked(counter + 1u);
            }

            if (block != null)
            {
                BufferPool.ZeroFill(block);
            }
        }
    }
}

using System;
using System.Security.Cryptography;
using System.Text;

namespace Telvozo.MyFamilyTree.Crypto
{
    /// <summary>
    /// Derives keys from a key base using KDF in Counter Mode
    /// </summary>
    internal static class KDF
    {
        #region Private Fields

        /// <summary>
        /// The encoder throws on invalid characters instead of silently replacing them, so a
        /// malformed label or context fails rather than producing a different key.
        /// </summary>
        private static readonly Encoding encoding = new UTF8Encoding(false, true);

        #endregion Private Fields

        #region Internal Methods

        /// <summary>
        /// Derives a key from a key base using KDF in Counter Mode
        /// </summary>
        /// <param name="keyBase">The key base to generate the key from.</param>
        /// <param name="keyLength">The length of the derived key in bits.</param>
        /// <param name="label">An optional label, or null if not applicable.</param>
        /// <param name="context">An optional label to be used as context, or null if not applicable.</param>
        /// <returns>Returns the derived key.</returns>
        internal static Byte[] DeriveKey(Byte[] keyBase, Int32 keyLength, String label, String context)
        {
            using (var hmac = new HMACSHA512(keyBase))
            {
                // A blank or whitespace-only label or context counts as absent and contributes no
                // bytes.
                Byte[] lbls = String.IsNullOrWhiteSpace(label) ? null : encoding.GetBytes(label);
                Byte[] ctxts = String.IsNullOrWhiteSpace(context) ? null : encoding.GetBytes(context);

                return DeriveKey(hmac, lbls, ctxts, keyLength);
            }
        }

        #endregion Internal Methods

        #region Private Methods
        /// <summary>
        /// L is the key length in bits and is expected to be a multiple of 8; any remainder bits
        /// are dropped.
        /// </summary>
        private static Byte[] DeriveKey(HMACSHA512 hmac, Byte[] label, Byte[] context, Int32 L)
        {
            var labelLength = label == null ? 0 : label.Length;
            var contextLength = context == null ? 0 : context.Length;

            // [i] + Label + 0x00 + Context + [L]
            Byte[] data = new Byte[checked(9 + labelLength + contextLength)];

            if (labelLength != 0 && label != null)
            {
                Buffer.BlockCopy(label, 0, data, 4, labelLength);
            }

            if (contextLength != 0 && context != null)
            {
                // The context starts after the 4 counter bytes, the label and the separator, which
                // is why the offset is 5 plus the label length.
                Buffer.BlockCopy(context, 0, data, checked(5 + labelLength), contextLength);
            }

            checked
            {
                SetBytes_((UInt32)L, data, 5 + labelLength + contextLength);
            }

            var offset = 0;
            // Each HMAC-SHA512 round yields 64 bytes. For example, L = 256 needs 32 bytes and is
            // satisfied by one round, while L = 1024 needs two rounds.
            var remaining = L / 8;

            // Derived key
            Byte[] KO = new Byte[remaining];

            for (UInt32 i = 1u; remaining > 0; i = checked(i + 1u))
            {
                // Only the counter bytes change between rounds; the rest of the buffer stays
                // fixed.
                SetBytes_(i, data, 0);

                // Generate hash
                Byte[] K_in = hmac.ComputeHash(data);

                // The last round may contribute only part of its hash.
                var num = Math.Min(remaining, K_in.Length);
                Buffer.BlockCopy(K_in, 0, KO, offset, num);

                offset = checked(offset + num);
                remaining = checked(remaining - num);
            }

            return KO;
        }

        /// <summary>
        /// Writes a 32-bit unsigned integer as 4 big-endian bytes
        /// </summary>
        /// <param name="uint32">The 32-bit unsigned integer to convert</param>
        /// <param name="data">The byte array to copy to</param>
        /// <param name="iOffset">The offset in the array to copy to</param>
        private static void SetBytes_(UInt32 uint32, Byte[] data, Int32 iOffset)
        {
            data[iOffset] = (Byte)(uint32 >> 24);
            data[iOffset + 1] = (Byte)(uint32 >> 16);
            data[iOffset + 2] = (Byte)(uint32 >> 8);
            data[iOffset + 3] = (Byte)uint32;
        }
        #endregion Private Methods
    }
}

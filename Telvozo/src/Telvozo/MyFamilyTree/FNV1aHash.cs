/*
 * Computes an FNV1a32 digest of a stream and returns it as hex text, disposing the hasher even if
 * hashing throws.
 */
using System;
using System.IO;

namespace Telvozo.MyFamilyTree
{
    internal static class FNV1aHash
    {
        internal static string GetHashString(Stream stream)
        {
            FNV1a32 hash = new FNV1a32();
            try
            {
                // The string returned by appo(16292) is removed from the hex output.
                return BitConverter.ToString(hash.ComputeHash(stream)).Replace((string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(16292), string.Empty);
            }
            finally
            {
                if (hash != null) ((IDisposable)hash).Dispose();
            }
        }
    }
}

/*
 * Exposes a delegate that creates a new SHA-512 hash object per call.
 */
using System;
using System.Security.Cryptography;

namespace Hashing.Sha512
{
    internal abstract class Sha512Provider
    {
        public static readonly Func<SHA512> Factory = () => SHA512.Create();
    }
}

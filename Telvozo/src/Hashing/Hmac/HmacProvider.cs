/*
 * Holds shared factory delegates, each of which creates a new HMAC instance over SHA-256, SHA-384
 * or SHA-512.
 */
using System;
using System.Security.Cryptography;

namespace Hashing.Hmac
{
    internal abstract class HmacProvider
    {
        public static readonly Func<HMAC> HmacSha256Factory = () => new HMACSHA256();

        public static readonly Func<HMAC> HmacSha384Factory = () => new HMACSHA384();

        public static readonly Func<HMAC> HmacSha512Factory = () => new HMACSHA512();
    }
}

/*
 * Exposes a delegate that returns a new platform AES instance per call.
 */
using System;

namespace Encryption.Aes
{
    internal abstract class AesProvider
    {
        public static readonly Func<System.Security.Cryptography.Aes> Factory = () => System.Security.Cryptography.Aes.Create();
    }
}

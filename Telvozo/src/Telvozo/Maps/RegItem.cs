using System;
using System.Security.Cryptography;

namespace Telvozo.Maps
{
    /// <summary>
    /// Class which provides the AES algorithm.
    /// </summary>
    internal static class RegItem
    {
        /// <summary>
        /// Creates a new instance of the AES algorithm.
        /// </summary>
        public static readonly Func<Aes> readerItem;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static RegItem()
        {
            Stubs.ContextPublisherStub.VerifyFailureUtils();
            // Each call returns a new AES instance, which the caller owns and must dispose.
            readerItem = () => new AesCryptoServiceProvider();
        }
    }
}

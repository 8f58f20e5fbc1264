/*
 * Holds two factories for keyed hashers, both assigned once by the static constructor when the
 * class is first used.
 */
using System;
using System.Security.Cryptography;

namespace Telvozo.Authentication
{
    internal static class IndexerItem
    {
        public static readonly Func<HMAC> _ReponseItem;
        public static readonly Func<HMAC> m_ParserItem;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static IndexerItem()
        {
            Stubs.ContextPublisherStub.VerifyFailureUtils();
            // Each delegate call builds a new HMAC (SHA-256 here, SHA-512 below), which the caller
            // then owns.
            IndexerItem._ReponseItem = () => new HMACSHA256();
            IndexerItem.m_ParserItem = () => new HMACSHA512();
        }
    }
}

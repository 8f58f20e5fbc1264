/*
 * Hashes secrets with a random salt and checks secrets against stored hashes, with both results
 * stored as one string of Base64 salt followed by Base64 hash. PublishAttr and ExcludeAttr convert
 * the input to bytes in two different ways (PolicyPublisherStub.CalculateAttr and InstantiateAttr)
 * before SearchAttr hashes it. SortAttr and ManageAttr apply the same two conversions before
 * GetAttr checks the result. A stored value must therefore be checked with the partner of the
 * method that produced it: PublishAttr with SortAttr, and ExcludeAttr with ManageAttr.
 */
using System;
using Telvozo.Authentication;
using Telvozo.Listeners;
using Telvozo.Stubs;

namespace MyFamilyTree.Messages
{
    internal static class TagErrorMessage
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string PublishAttr(object input) { return (string)ResolveFailureMethod(StartFailureMethod(input)); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string ExcludeAttr(object input) { return (string)ResolveFailureMethod(NewFailureMethod(input)); }

        /// <summary>
        /// Builds a RegistryPublisherStub, used as a DeriveBytes, from the input bytes, a fresh
        /// salt, the value 10000 and IndexerItem._ReponseItem, takes 32 derived bytes and returns
        /// Base64(salt) followed by Base64(hash).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string SearchAttr(object ident)
        {
            // The salt comes from SchemaSystemListener.CheckPage(32); GetAttr reads exactly 32
            // salt bytes back from the first 44 characters, so these two must agree.
            byte[] ss = (byte[])ReadFailureMethod(32);
            RegistryPublisherStub pbk = new RegistryPublisherStub((byte[])ident, ss, 10000, IndexerItem._ReponseItem);
            try
            {
                object salt = MapFailureMethod(ss);
                // Thirty-two bytes encode to 44 Base64 characters (11 groups of 4, the last padded
                // with one '='), so a 32-byte salt plus the 32-byte hash makes an 88-character
                // string.
                string hash = (string)MapFailureMethod(ManageFailureMethod(pbk, 32));
                return (string)RemoveFailureMethod(salt, hash);
            }
            finally { if (pbk != null) VerifyFailureMethod(pbk); }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool SortAttr(object spec, object attr) { return LoginFailureMethod(StartFailureMethod(spec), attr); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ManageAttr(object input, object second) { return LoginFailureMethod(NewFailureMethod(input), second); }

        /// <summary>
        /// res is the converted input bytes and pol the stored string; the salt and expected hash
        /// are read back from the stored string, the hash is derived again with the same
        /// parameters, and the two are compared.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool GetAttr(object res, object pol)
        {
            if (pol == null)
            {
                return false;
            }
            // Anything shorter than the 88 characters SearchAttr produces is rejected, while
            // characters past the 88th are ignored.
            if (WriteFailureMethod(pol) < 88)
            {
                return false;
            }
            byte[] ss = new byte[32];
            // Characters 0 to 43 are the salt; if they are not valid Base64 a FormatException is
            // thrown, and if they decode to fewer than 32 bytes BlockCopy throws an
            // ArgumentException.
            InstantiateFailureMethod(RateFailureMethod(CheckFailureMethod(pol, 0, 44)), 0, ss, 0, 32);
            byte[] js = new byte[32];
            // Characters 44 to 87 hold the expected 32-byte hash.
            InstantiateFailureMethod(RateFailureMethod(CheckFailureMethod(pol, 44, 44)), 0, js, 0, 32);
            // The value 10000, IndexerItem._ReponseItem and the 32-byte length must match
            // SearchAttr exactly, or a correct input will no longer match its stored hash.
            RegistryPublisherStub pbk = new RegistryPublisherStub((byte[])res, ss, 10000, IndexerItem._ReponseItem);
            try
            {
                // The newly derived 32 bytes are compared with the stored hash through
                // PolicyPublisherStub.RemoveAttr, and its result is the method's answer.
                return ForgotFailureMethod(ManageFailureMethod(pbk, 32), js);
            }
            finally { if (pbk != null) VerifyFailureMethod(pbk); }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object StartFailureMethod(object value) { return PolicyPublisherStub.CalculateAttr(value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ResolveFailureMethod(object data) { return TagErrorMessage.SearchAttr(data); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool LogoutFailureMethod() { return true; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool SetFailureMethod() { return false; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object NewFailureMethod(object value) { return PolicyPublisherStub.InstantiateAttr(value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadFailureMethod(int instance_counter) { return SchemaSystemListener.CheckPage(instance_counter); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object MapFailureMethod(object data) { return Convert.ToBase64String((byte[])data); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ManageFailureMethod(object deriveBytes, int count) { return ((System.Security.Cryptography.DeriveBytes)deriveBytes).GetBytes(count); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RemoveFailureMethod(object first, object second) { return String.Concat((string)first, (string)second); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void VerifyFailureMethod(object disposable) { ((IDisposable)disposable).Dispose(); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool LoginFailureMethod(object data, object stored) { return TagErrorMessage.GetAttr(data, stored); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int WriteFailureMethod(object text) { return (int)((string)text).Length; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CheckFailureMethod(object text, int startIndex, int length) { return ((string)text).Substring(startIndex, length); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RateFailureMethod(object text) { return Convert.FromBase64String((string)text); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InstantiateFailureMethod(object source, int sourceOffset, object destination, int destinationOffset, int count) { Buffer.BlockCopy((Array)source, sourceOffset, (Array)destination, destinationOffset, count); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ForgotFailureMethod(object first, object second) { return PolicyPublisherStub.RemoveAttr(first, second); }
    }
}

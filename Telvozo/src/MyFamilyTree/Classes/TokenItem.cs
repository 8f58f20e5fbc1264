/*
 * Encrypts bytes with an RSA public key and checks RSA signatures, with the key given as a Base64
 * modulus and a Base64 exponent. CustomizeAttr and VerifyAttr each build a fresh
 * RSACryptoServiceProvider through CountFailureMethod and FlushAttr, use it once and dispose it
 * when their using block ends. The one-line helpers wrap single framework calls (Base64
 * conversion, Encrypt, VerifyData, ImportParameters) behind object-typed parameters, so a wrong
 * argument type only shows up as an InvalidCastException at run time.
 */
using System;
using Telvozo.Mocks;

using System.Security.Cryptography;

namespace MyFamilyTree.Classes
{
    internal static class TokenItem
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string CustomizeAttr(object last, object vis, object pool)
        {
            // vis is the Base64 modulus and pool the Base64 exponent; the provider returned here
            // belongs to this method, and the using block disposes it after the single encryption.
            using(var rsa = (RSACryptoServiceProvider)CountFailureMethod(vis, pool))
            {
                // The true flag selects OAEP padding, which on RSACryptoServiceProvider uses
                // SHA-1, so the plaintext can be at most the key size in bytes minus 42: with a
                // 2048-bit modulus, 256 - 42 = 214 bytes, and anything longer makes Encrypt throw
                // a CryptographicException; the ciphertext is returned as Base64.
                return (string)RevertFailureMethod(RegisterFailureMethod(rsa, last, true));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool VerifyAttr(object info, object caller, object third, object cfg2)
        {
            using (var rsa = (RSACryptoServiceProvider)CountFailureMethod(third, cfg2))
            {
                // caller must be a Base64 string, or FromBase64String throws a FormatException
                // before any verification happens.
                byte[] signature = (byte[])PrepareFailureRepository(caller);
                // info is the signed data as raw bytes; a signature that does not match gives
                // false rather than an exception, and the hash algorithm comes from
                // AdvisorAnnotationMock.ruleItem(), so it must be the one the signer used.
                return ChangeFailureRepository(rsa, info, AdvisorAnnotationMock.ruleItem(), signature);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static RSACryptoServiceProvider FlushAttr(object item, object attr)
        {
            // Only Modulus and Exponent are filled in, so the imported key is public only: it can
            // encrypt and verify, but decrypting or signing with it fails.
            var rsaKeyInfo = new RSAParameters();
            rsaKeyInfo.Modulus = (byte[])PrepareFailureRepository(item);
            rsaKeyInfo.Exponent = (byte[])PrepareFailureRepository(attr);
            var rsa = new RSACryptoServiceProvider();
            // ImportParameters replaces whatever key the new provider would otherwise hold with
            // the one given here.
            DefineFailureRepository(rsa, rsaKeyInfo);
            return rsa;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CountFailureMethod(object modulus, object exponent) { return FlushAttr(modulus, exponent); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RegisterFailureMethod(object rsa, object data, bool useOaep) { return ((RSACryptoServiceProvider)rsa).Encrypt((byte[])data, useOaep); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object RevertFailureMethod(object data) { return Convert.ToBase64String((byte[])data); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AssetFailureRepository(object disposable) { ((IDisposable)disposable).Dispose(); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CalculateFailureMethod() { return true; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InvokeFailureMethod() { return default(bool); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PrepareFailureRepository(object text) { return Convert.FromBase64String((string)text); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ChangeFailureRepository(object rsa, object data, object hashAlgorithm, object signature) { return ((RSACryptoServiceProvider)rsa).VerifyData((byte[])data, hashAlgorithm, (byte[])signature); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DefineFailureRepository(object rsa, RSAParameters parameters) { ((System.Security.Cryptography.RSA)rsa).ImportParameters(parameters); }
    }
}

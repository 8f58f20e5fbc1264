/*
 * Rebuilds an RSA public key from a Base64 modulus and exponent on every call. It then either
 * encrypts data with OAEP padding and returns Base64, or checks a Base64 signature over data with
 * SHA-512.
 */
using System;
using System.Security.Cryptography;
using Hashing.Sha512;

namespace App.Security.Rsa
{
    internal static class RsaCodec
    {
        internal static string EncryptWithRsa(byte[] data, string modulus, string exponent)
        {
            using (RSACryptoServiceProvider rsa = CreateRsaProvider(modulus, exponent))
            {
                // OAEP caps the input size: a 2048-bit key accepts at most 256 − 42 = 214 bytes,
                // and longer data throws CryptographicException.
                return Convert.ToBase64String(rsa.Encrypt(data, true));
            }
        }

        internal static bool VerifyRsaSignature(byte[] data, string signature, string modulus, string exponent)
        {
            using (RSACryptoServiceProvider rsa = CreateRsaProvider(modulus, exponent))
            {
                byte[] signatureBytes = Convert.FromBase64String(signature);
                using (SHA512 sha512 = Sha512Provider.Factory())
                {
                    return rsa.VerifyData(data, sha512, signatureBytes);
                }
            }
        }

        private static RSACryptoServiceProvider CreateRsaProvider(string modulus, string exponent)
        {
            RSAParameters parameters = default(RSAParameters);
            parameters.Modulus = Convert.FromBase64String(modulus);
            parameters.Exponent = Convert.FromBase64String(exponent);

            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            // Only the public parts are imported, so the provider can encrypt and verify but not
            // decrypt or sign; callers dispose it.
            rsa.ImportParameters(parameters);
            return rsa;
        }
    }
}

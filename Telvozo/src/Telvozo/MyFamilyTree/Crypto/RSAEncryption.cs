/*
 * Does RSA work with a public key only. A provider is built from a base64 modulus and exponent,
 * used once to encrypt data or check a signature, and disposed when the call ends.
 */
using System;
using System.Security.Cryptography;

namespace Telvozo.MyFamilyTree.Crypto
{
    internal static class RSAEncryption
    {
        #region Internal Methods
        internal static String Encrypt(Byte[] data, String modulus, String exponent)
        {
            using (var rsa = getProvider(modulus, exponent))
            {
                // true selects OAEP padding, and the ciphertext is returned as base64.
                return Convert.ToBase64String(rsa.Encrypt(data, true));
            }
        }

        internal static Boolean VerifyData(Byte[] data, String signature, String modulus, String exponent)
        {
            using (var rsa = getProvider(modulus, exponent))
            {
                var bytesSignature = Convert.FromBase64String(signature);
                return rsa.VerifyData(data, "HASH_ALGORITHM", bytesSignature);
            }
        }
        #endregion Internal Methods

        #region Private Methods
        private static RSACryptoServiceProvider getProvider(String modulus, String exponent)
        {
            // Only the modulus and exponent are imported, so the provider holds a public key: it
            // can encrypt and verify, but it cannot decrypt or sign.
            var p = new RSAParameters();
            p.Modulus = Convert.FromBase64String(modulus);
            p.Exponent = Convert.FromBase64String(exponent);

            var rsa = new RSACryptoServiceProvider();
            rsa.ImportParameters(p);

            return rsa;
        }
        #endregion Private Methods
    }
}

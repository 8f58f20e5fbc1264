/*
 * Decrypts one file into another with AES, deriving the key and IV by PBKDF2 from a password
 * object and a salt that is either read from the source file or produced from the caller's value.
 * LogoutAttr drives the whole path. Every other member is a one-line wrapper that casts its object
 * arguments to a stream, AES or key-derivation type and forwards to a single framework member, or
 * returns a constant. A decryption failure comes back as false, while I/O errors such as a missing
 * source file propagate to the caller.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Telvozo.Maps;
using Telvozo.Stubs;

namespace Telvozo.Listeners
{
    internal static class ConfigurationItem
    {
        /// <summary>
        /// Expects res and vis to be path strings and task3 to be the PBKDF2 iteration count;
        /// returns true once the whole decrypted stream has been copied to vis.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LogoutAttr(object res, object vis, object template, object setup2, int task3)
        {
            using Stream input = new FileStream((string)res, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] header;
            // With no salt supplied, the file is read as a 32-byte block that is then ignored,
            // followed by a 32-byte salt, so the ciphertext starts at offset 64.
            if (setup2 is null)
            {
                header = new byte[32];
                PostFailureImporter(input, header, 0, header.Length);
                setup2 = new byte[32];
                PostFailureImporter(input, setup2, 0, ((byte[])setup2).Length);
            }
            else
            {
                // When a salt source is given, nothing is read from the file here, so decryption
                // starts at offset 0.
                setup2 = CallFailureImporter(CompareFailureImporter(template), setup2);
            }
            using Aes aes = RegItem.readerItem.Invoke();
            using Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes((byte[])CompareFailureImporter(template), (byte[])setup2, task3);
            CreateFailureImporter(aes, 128);
            InterruptFailureImporter(aes, 256);
            // The sizes are set first so the derived lengths follow them: 256/8 = 32 key bytes and
            // 128/8 = 16 IV bytes. Successive GetBytes calls continue the same PBKDF2 output, so
            // the IV is the 16 bytes that follow the key.
            InsertFailureImporter(aes, AddFailureImporter(deriveBytes, PublishFailureImporter(aes) / 8));
            OrderFailureImporter(aes, AddFailureImporter(deriveBytes, CalcFailureImporter(aes) / 8));
            // FileMode.Create replaces any existing file at vis before any ciphertext is read.
            using var output = new FileStream((string)vis, FileMode.Create);
            try
            {
                CloneFailureImporter(new CryptoStream(input, (ICryptoTransform)CancelFailureImporter(aes), CryptoStreamMode.Read), output);
            }
            catch (CryptographicException)
            {
                // A CryptographicException raised while copying, such as a padding error from the
                // decryptor, yields false instead of propagating.
                return false;
            }
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PostFailureImporter(object a, object b, int c, int d) => ((Stream)a).Read((byte[])b, c, d);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CompareFailureImporter(object a) => PolicyPublisherStub.CollectAttr(a);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallFailureImporter(object a, object b) => PolicyPublisherStub.CheckAttr(a, b);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreateFailureImporter(object a, int b) => ((SymmetricAlgorithm)a).BlockSize = b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InterruptFailureImporter(object a, int b) => ((SymmetricAlgorithm)a).KeySize = b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PublishFailureImporter(object a) => ((SymmetricAlgorithm)a).KeySize;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddFailureImporter(object a, int b) => ((DeriveBytes)a).GetBytes(b);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertFailureImporter(object a, object b) => ((SymmetricAlgorithm)a).Key = (byte[])b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CalcFailureImporter(object a) => ((SymmetricAlgorithm)a).BlockSize;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OrderFailureImporter(object a, object b) => ((SymmetricAlgorithm)a).IV = (byte[])b;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CancelFailureImporter(object a) => ((SymmetricAlgorithm)a).CreateDecryptor();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloneFailureImporter(object a, object b) => ((Stream)a).CopyTo((Stream)b);
        /// <summary>
        /// Disposes any IDisposable passed as object; LogoutAttr releases its own streams and AES
        /// objects through using statements instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnableFailureImporter(object a) => ((IDisposable)a).Dispose();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StopFailureImporter() => true;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConcatFailureImporter() => false;
    }
}

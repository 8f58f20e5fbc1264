/*
 * Encrypts files through ASEFileEncryption and decrypts them by first reading the file header to
 * choose a routine. DetectFormat returns 4 when the first 32 bytes match LegacyHeader, 6 or 7 when
 * bytes 64 to 95 match one of the two AES headers, and 3 otherwise. DecryptFile maps that code to
 * ASEFileEncryption or FileEncryption with matching arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    internal static class FamilyxsHelper
    {
        private static readonly object LegacyKey;
        private static readonly object LegacyHeader;
        private static readonly object AesHeaderV6;
        /// <summary>
        /// Each header field is compared with SequenceEqual against a 32-byte buffer, so a match
        /// needs exactly 32 equal bytes.
        /// </summary>
        private static readonly object AesHeader;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EncryptFile(object sourcePath, object targetPath, object password) { Telvozo.MyFamilyTree.Crypto.ASEFileEncryption.EncryptFile(sourcePath, targetPath, password); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DecryptFile(object sourcePath, object targetPath, object password)
        {
            // Codes 7 and 6 use the AES routine with version null or 6; codes 4 and 3 use
            // FileEncryption, and only code 3 passes LegacyKey.
            switch (DetectFormat(sourcePath))
            {
                case 7: return Telvozo.MyFamilyTree.Crypto.ASEFileEncryption.DecryptFile(sourcePath, targetPath, password, null);
                case 6: return Telvozo.MyFamilyTree.Crypto.ASEFileEncryption.DecryptFile(sourcePath, targetPath, password, (int?)6);
                case 4: return Telvozo.MyFamilyTree.Crypto.FileEncryption.Decrypt(sourcePath, targetPath, password, null, 10247);
                case 3: return Telvozo.MyFamilyTree.Crypto.FileEncryption.Decrypt(sourcePath, targetPath, password, LegacyKey, 1125);
            }
            // Any other code yields false without touching the target path.
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int DetectFormat(object path)
        {
            // The file is opened read-only with shared read; a missing file throws out of
            // DecryptFile.
            using (FileStream stream = new FileStream((string)path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                byte[] header = new byte[32];
                ReadStream((Stream)stream, header, 0, header.Length);
                if (Enumerable.SequenceEqual(header, (IEnumerable<byte>)LegacyHeader)) return 4;

                // A fresh buffer keeps bytes from the first read from lingering into the second
                // comparison.
                header = new byte[32];
                SeekStream((Stream)stream, 64L, SeekOrigin.Begin);
                ReadStream((Stream)stream, header, 0, 32);
                if (Enumerable.SequenceEqual(header, (IEnumerable<byte>)AesHeaderV6)) return 6;
                if (Enumerable.SequenceEqual(header, (IEnumerable<byte>)AesHeader)) return 7;
            }
            return 3;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static int ReadStream(object stream, object buffer, int offset, int count) { return ((Stream)stream).Read((byte[])buffer, offset, count); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static long SeekStream(object stream, long offset, SeekOrigin origin) { return ((Stream)stream).Seek(offset, origin); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void Initialize() { cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb(); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void InitializeArray(object array, RuntimeFieldHandle fieldHandle) { RuntimeHelpers.InitializeArray((Array)array, fieldHandle); }
    }
}

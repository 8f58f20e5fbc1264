/*
 * Sniffs a file's header to choose a decryption routine, then tries to open the file into the
 * target with the password. GetFileFormat returns 3 when HeaderReader reports header 1 or 2,
 * returns 2 when the first 32 bytes match encryptedHeader, and returns 1 otherwise. VerifyFile
 * dispatches on that format.
 */
using System.IO;
using System.Linq;
using App.Crypto;
using App.Headers;
using EncryptedFiles;

namespace FileIntegrity
{
    internal abstract class FileVerifier
    {
        private static readonly object legacyKey;
        private static readonly byte[] encryptedHeader;

        internal static void ApplyRepeatedly(object path, object target, object password)
        {
            FileProtector.WriteProtectedFile(path, target, password);
        }

        internal static bool VerifyFile(object path, object target, object password)
        {
            int format = GetFileFormat(path);
            // Formats 1 and 2 both use AesFileCipher, with different key and numeric arguments.
            // Format 3 uses FileProtector, the same class that ApplyRepeatedly writes with.
            switch (format)
            {
                case 1:
                    return AesFileCipher.TryDecryptFile(path, target, password, legacyKey, 1125);
                case 2:
                    return AesFileCipher.TryDecryptFile(path, target, password, null, 10247);
                case 3:
                    return FileProtector.TryReadProtectedFile(path, target, password);
                default:
                    return false;
            }
        }

        private static int GetFileFormat(object path)
        {
            int header = HeaderReader.ReadHeaderFromFile(path);
            if (header == 1 || header == 2)
            {
                return 3;
            }

            using (FileStream stream = new FileStream((string)path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                byte[] buffer = new byte[32];
                // For a file shorter than 32 bytes, the rest of the buffer stays zero before the
                // comparison.
                stream.Read(buffer, 0, buffer.Length);
                if (buffer.SequenceEqual(encryptedHeader))
                {
                    return 2;
                }
            }
            return 1;
        }
    }
}

using System.IO;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Tells whether a file really is of a kind by its leading signature bytes, so a file whose
    /// name claims a package or a document but whose content is something else is turned away.
    /// </summary>
    public static class FileExtensionVerifier
    {
        public enum ExtensionKind
        {
            Archive,
            Pdf
        }

        /// <summary>
        /// True when the file exists and starts with the signature of the kind: a zip local file
        /// header for an archive, "%PDF" for a PDF document.
        /// </summary>
        public static bool IsOfKind(object path, ExtensionKind kind)
        {
            byte[] signature = kind == ExtensionKind.Archive
                ? new byte[] { 0x50, 0x4B, 0x03, 0x04 }
                : new byte[] { 0x25, 0x50, 0x44, 0x46 };
            string fileName = (string)path;
            if (!File.Exists(fileName))
            {
                return false;
            }
            using (FileStream stream = File.OpenRead(fileName))
            {
                for (int i = 0; i < signature.Length; i++)
                {
                    if (stream.ReadByte() != signature[i])
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}

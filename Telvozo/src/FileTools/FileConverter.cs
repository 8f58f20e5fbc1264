using System;
using System.IO;
using System.Text;
using Config;

namespace FileTools
{
    abstract partial class FileConverter
    {
        internal static bool ConvertFileEncoding(
            string text, string filePath,
            FormatOptions.BlobDecodeKind kind = FormatOptions.BlobDecodeKind.Default)
        {
            try
            {
                var builder = new StringBuilder(text);
                // Both table strings are removed from the text before encoding, in every layout.
                builder.Replace(Localization3.StringTable.cwao(20150), string.Empty);
                builder.Replace(Localization3.StringTable.cwao(20156), string.Empty);
                var content = builder.ToString();

                switch (kind)
                {
                    case FormatOptions.BlobDecodeKind.Default:
                        File.WriteAllBytes(filePath, ResourceTable.EncodeTextBytes(content));
                        break;
                    case FormatOptions.BlobDecodeKind.Padded:
                        // The padded layout drops up to three trailing 0xFF bytes.
                        File.WriteAllBytes(filePath, FilterPicturePlace(ResourceTable.EncodeTextBytes(content), 0xFF, 3));
                        break;
                    case FormatOptions.BlobDecodeKind.Alternate:
                        // The alternate layout drops up to two trailing zero bytes.
                        File.WriteAllBytes(filePath, FilterPicturePlace(ResourceTable.EncodeTextAlternate(content), 0, 2));
                        break;
                }

                return true;
            }
            catch
            {
                FileIo.FileHelpers.DeleteFileIfNotBlank(filePath);
                return false;
            }
        }

        internal static string ReadTextFile(
            string filePath,
            FormatOptions.BlobDecodeKind kind = FormatOptions.BlobDecodeKind.Default)
        {
            // A missing file reads as empty text.
            if (!File.Exists(filePath))
            {
                return string.Empty;
            }

            var bytes = File.ReadAllBytes(filePath);

            // Only the default layout is decoded. Other kinds return empty text after the file has
            // been read.
            if (kind != FormatOptions.BlobDecodeKind.Default)
            {
                return string.Empty;
            }

            return ResourceTable.DecodeBytes(bytes);
        }

        /// <summary>
        /// Trims at most `range` trailing bytes equal to fillValue. For example, with 10 bytes and
        /// range 3, pos is 6, so index stops no lower than 6 and at least 7 bytes are kept.
        /// </summary>
        private static byte[] FilterPicturePlace(byte[] bytes, byte fillValue, int range)
        {
            var pos = bytes.Length - 1 - range;
            var index = bytes.Length - 1;
            while (bytes[index] == fillValue && pos < index)
            {
                index--;
            }

            var num = new byte[index + 1];
            Array.Copy(bytes, num, index + 1);
            return num;
        }

        private abstract partial class ResourceTable
        {
            private static readonly byte[] charIndexTable;

            static ResourceTable()
            {
                charIndexTable = BuildCharIndexTable();
            }

            private static byte[] BuildCharIndexTable()
            {
                // Holds 123 entries, so characters up to 'z' (122) can be used as indexes.
                // Characters not in the alphabet map to 0.
                var table = new byte[123];
                var index = 0;
                var alphabet = Localization3.StringTable.cwao(328592);
                for (var position = 0; position < alphabet.Length; position++)
                {
                    // Each alphabet character maps to its position in the string.
                    table[alphabet[position]] = (byte)index++;
                }

                return table;
            }
        }
    }
}

/*
 * Turns a file path into the text at the start of that file, for display. Files with the app's own
 * extension are decoded using their byte order mark. GEDCOM files are decoded with the encoding
 * from GedcomFileInfo.Read. Both keep at most 15000 lines; any other path or a missing file gives
 * an empty string.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    public sealed class FileToTextConverter : ConverterMarkupExtension<FileToTextConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string filePath = value as string;
            // File.Exists returns false for null, so a non-string value returns here first.
            if (!File.Exists(filePath) || string.IsNullOrWhiteSpace(filePath)) return string.Empty;
            if (filePath.EndsWith(Constants.FileExtension))
            {
                // Slightly special-cased limit to prevent out-of-memory problems.
                const int lines_limit = 15000;

                // Can't use File.ReadAllLines: will crash on OutOfMemory.
                StringBuilder sb = new StringBuilder();
                using (TextReader reader = new StreamReader(filePath, true))
                {
                    int linesRead = 0;
                    // The loop stops at end of stream (Peek gives -1) and also when the next
                    // character is '\0'.
                    for (string line = null; (reader.Peek() > 0) && ((line = reader.ReadLine()) != null); )
                    {
                        sb.AppendLine(line);
                        // The pre-increment counts the line just appended, so exactly 15000 lines
                        // are kept.
                        if (++linesRead >= lines_limit) break;
                    }
                }
                return sb.ToString();
            }
            if (filePath.EndsWith(Constants.FileExtensionGedcom) && File.Exists(filePath))
            {
                try
                {
                    GedcomFileInfo gfi = GedcomFileInfo.Read(filePath, null);
                    // The trailing true lets a byte order mark override gfi.Encoding.
                    TextReader reader = new StreamReader(filePath, gfi.Encoding, true);
                    const int lines_limit = 15000;

                    // Can't use File.ReadAllLines: will crash on OutOfMemory.
                    StringBuilder sb = new StringBuilder();
                    using (reader)
                    {
                        int linesRead = 0;
                        for (string line = null; (reader.Peek() > 0) && ((line = reader.ReadLine()) != null); )
                        {
                            sb.AppendLine(line);
                            if (++linesRead >= lines_limit) break;
                        }
                    }
                    return sb.ToString();
                }
                catch { }
            }
            return string.Empty;
        }
    }
}

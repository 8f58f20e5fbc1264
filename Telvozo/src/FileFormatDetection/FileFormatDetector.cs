using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;
using Localization3;
using Telvozo.MyFamilyTree;

namespace FileFormatDetection
{
    /// <summary>
    /// Tells which import a file needs, from its first bytes where the format has a known
    /// signature, and otherwise from its name. Only the formats FileLoader has a reader for are
    /// recognised; anything else is Unknown.
    /// </summary>
    internal static class FileFormatDetector
    {
        private static readonly byte[] ZipSignature = { 0x50, 0x4B, 0x03, 0x04 };
        private static readonly byte[] CompoundFileSignature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };

        /// <summary>
        /// Finds the type of the file.
        /// </summary>
        /// <param name="fileName">The full path of the file.</param>
        /// <returns>The type, Unknown when no reader fits, or CannotAccess when the file cannot be read.</returns>
        internal static DatabaseFileType DetectFormat(string fileName)
        {
            byte[] head = new byte[4096];
            int count;
            try
            {
                using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    count = stream.Read(head, 0, head.Length);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is SecurityException || ex is ArgumentException || ex is NotSupportedException)
            {
                return DatabaseFileType.CannotAccess;
            }

            // An encrypted family file is told by its extension alone, the same one the package
            // loader decrypts.
            if (HasExtension(fileName, StringTable.cwao(66714)))
            {
                return DatabaseFileType.Familyxs;
            }

            if (StartsWith(head, count, ZipSignature))
            {
                return DetectZip(fileName);
            }

            // Family Tree Maker files are compound files, which the FTW reader opens.
            if (StartsWith(head, count, CompoundFileSignature))
            {
                return DatabaseFileType.FTW;
            }

            DatabaseFileType gedcom = DetectGedcom(fileName, head, count);
            if (gedcom != DatabaseFileType.Unknown)
            {
                return gedcom;
            }

            if (HasGaiaHeader(fileName))
            {
                return DatabaseFileType.Gaia;
            }

            if (IsFhsFile(fileName))
            {
                return DatabaseFileType.Fhs;
            }

            if (IsPaf2File(fileName))
            {
                return DatabaseFileType.Paf2;
            }

            // FileWorkflow.OpenFileByPath opens a Zedcom file by these two extensions only.
            if (HasExtension(fileName, StringTable.GetString(67014)) || HasExtension(fileName, StringTable.GetString(67000)))
            {
                return DatabaseFileType.Zedcom;
            }

            // The RootsMagic reader takes its older tables for this extension (CheckAccessWindow).
            if (HasExtension(fileName, StringTable.cwao(67062)))
            {
                return DatabaseFileType.RootsMagic4to7;
            }

            // The TMG reader (Accessors2.LoadDatabase) reads format 1.2 for the first extension,
            // 2 or 3 for the second.
            if (HasExtension(fileName, StringTable.cwao(67152)))
            {
                return DatabaseFileType.TMG1to4;
            }
            if (HasExtension(fileName, StringTable.cwao(67140)))
            {
                return DatabaseFileType.TMG5to9;
            }

            foreach (var filter in DialogFilters)
            {
                if (MatchesFilter(fileName, StringTable.cwao(filter.Patterns)))
                {
                    return filter.Type;
                }
            }

            return DatabaseFileType.Unknown;
        }

        /// <summary>
        /// The patterns of the open dialog's entry for a format (FileDialogHelper.PopulateFilters)
        /// and the type whose reader opens it. Left out: 305766, shared by PAF 2 and Ancestral
        /// Quest 1-2; TMG, told above; and the entries whose type ReadFile has no reader for.
        /// PAF 3-5 is one entry, so its files go to the PAF 5 reader; Ancestral Quest 3 and later
        /// is one entry and one reader, which reads no version.
        /// </summary>
        private static readonly (int Patterns, DatabaseFileType Type)[] DialogFilters =
        {
            (305780, DatabaseFileType.Aq3to11),
            (305806, DatabaseFileType.Aft9),
            (305834, DatabaseFileType.FamilyShow1to2),
            (305890, DatabaseFileType.FamilyOrigins4to7),
            (305904, DatabaseFileType.FamilyTreeBuilder8),
            // Named as GEDCOM but without a GEDCOM header.
            (305990, DatabaseFileType.GedcomInvalid),
            (306018, DatabaseFileType.Legacy),
            (306046, DatabaseFileType.Paf5),
            (306060, DatabaseFileType.RootsMagic8)
        };

        /// <summary>
        /// Whether the extension is one of the patterns, split as CompositeName splits them and
        /// compared as FileDialogHelper.OnSaveFileOk compares them (the wildcard, then the
        /// extension with its dot).
        /// </summary>
        private static bool MatchesFilter(string fileName, string patterns)
        {
            string pattern = StringTable.cwao(39066) + Path.GetExtension(fileName);
            return patterns.Split(new[] { StringTable.cwao(20702) }, StringSplitOptions.RemoveEmptyEntries)
                .Any(p => string.Equals(p.Trim(), pattern, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A GEDZIP archive is told by the extension the GEDCOM reader unpacks it by; a Family.Show
        /// 3 package holds the data file its importer extracts; any other package is a family file
        /// of this program.
        /// </summary>
        private static DatabaseFileType DetectZip(string fileName)
        {
            if (HasExtension(fileName, StringTable.GetString(51780)))
            {
                return DatabaseFileType.GedZip;
            }
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(fileName))
                {
                    if (archive.Entries.Any(e => e.FullName.Equals(StringTable.GetString(35150), StringComparison.Ordinal)))
                    {
                        return DatabaseFileType.FamilyShow3;
                    }
                    if (archive.Entries.Any(e => e.FullName.Equals("[Content_Types].xml", StringComparison.Ordinal)))
                    {
                        return DatabaseFileType.Familyx;
                    }
                }
            }
            catch (InvalidDataException)
            {
            }
            catch (IOException)
            {
                return DatabaseFileType.CannotAccess;
            }
            catch (UnauthorizedAccessException)
            {
                return DatabaseFileType.CannotAccess;
            }
            return DatabaseFileType.Unknown;
        }

        /// <summary>
        /// Reads the GEDCOM header: the version under 1 GEDC, and the 1 SOUR system. A file that
        /// does not end with the 0 TRLR record is incomplete. Unknown when the file does not begin
        /// with 0 HEAD.
        /// </summary>
        private static DatabaseFileType DetectGedcom(string fileName, byte[] head, int count)
        {
            Encoding encoding = Encoding.UTF8;
            int skip = 0;
            if (count >= 2 && head[0] == 0xFF && head[1] == 0xFE)
            {
                encoding = Encoding.Unicode;
                skip = 2;
            }
            else if (count >= 2 && head[0] == 0xFE && head[1] == 0xFF)
            {
                encoding = Encoding.BigEndianUnicode;
                skip = 2;
            }
            else if (count >= 3 && head[0] == 0xEF && head[1] == 0xBB && head[2] == 0xBF)
            {
                skip = 3;
            }

            string start = encoding.GetString(head, skip, count - skip).TrimStart();
            if (!start.StartsWith("0 HEAD", StringComparison.Ordinal))
            {
                return DatabaseFileType.Unknown;
            }

            string version = null;
            string source = null;
            string lastLine = null;
            try
            {
                using (StreamReader reader = new StreamReader(fileName, encoding, true))
                {
                    bool inHeader = true;
                    bool inGedc = false;
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        line = line.Trim();
                        if (line.Length == 0)
                        {
                            continue;
                        }
                        lastLine = line;
                        if (!inHeader)
                        {
                            continue;
                        }
                        if (line.StartsWith("0 ", StringComparison.Ordinal) && !line.StartsWith("0 HEAD", StringComparison.Ordinal))
                        {
                            inHeader = false;
                            continue;
                        }
                        if (line.StartsWith("1 ", StringComparison.Ordinal))
                        {
                            inGedc = line == "1 GEDC";
                            if (line.StartsWith("1 SOUR ", StringComparison.Ordinal))
                            {
                                source = line.Substring(7).Trim();
                            }
                        }
                        else if (inGedc && line.StartsWith("2 VERS ", StringComparison.Ordinal))
                        {
                            version = line.Substring(7).Trim();
                        }
                    }
                }
            }
            catch (IOException)
            {
                return DatabaseFileType.CannotAccess;
            }
            catch (UnauthorizedAccessException)
            {
                return DatabaseFileType.CannotAccess;
            }

            bool fromFtw = source != null && source.StartsWith("FTW", StringComparison.OrdinalIgnoreCase);
            if (lastLine != "0 TRLR")
            {
                return fromFtw ? DatabaseFileType.FTWTextIncomplete : DatabaseFileType.GedcomIncomplete;
            }

            // The source this program's GEDCOM export writes (GedcomExport.WriteHeader).
            if (source == "MyFamilyTree")
            {
                return DatabaseFileType.GedcomMyFamilyTree;
            }

            DatabaseFileType type = MapGedcomVersion(version);
            if (fromFtw && type != DatabaseFileType.Gedcom70 && type != DatabaseFileType.GedcomUnsupportedVersion)
            {
                return DatabaseFileType.FTWText;
            }
            return type;
        }

        /// <summary>
        /// Maps the header's GEDCOM version to the import type. A header without a readable
        /// version is GedcomUnknown; a version no reader handles is GedcomUnsupportedVersion.
        /// </summary>
        internal static DatabaseFileType MapGedcomVersion(string version)
        {
            if (string.IsNullOrWhiteSpace(version))
            {
                return DatabaseFileType.GedcomUnknown;
            }

            switch (version)
            {
                case "5.5":
                    return DatabaseFileType.Gedcom55;
                case "5.5.1":
                    return DatabaseFileType.Gedcom551;
                case "5.5.5":
                    return DatabaseFileType.Gedcom555;
                case "5.6":
                    return DatabaseFileType.Gedcom56;
            }

            string[] parts = version.Split('.');
            int major;
            int minor = 0;
            if (!int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out major)
                || (parts.Length > 1 && !int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out minor)))
            {
                return DatabaseFileType.GedcomUnknown;
            }

            if (major == 1)
            {
                return DatabaseFileType.Gedcom1;
            }
            if (major == 2 && minor == 0)
            {
                return DatabaseFileType.Gedcom2;
            }
            if ((major >= 2 && major <= 4) || (major == 5 && minor <= 4))
            {
                return DatabaseFileType.Gedcom21to54;
            }
            if (major == 7)
            {
                return DatabaseFileType.Gedcom70;
            }
            return DatabaseFileType.GedcomUnsupportedVersion;
        }

        /// <summary>
        /// The same check the Gaia importer makes: the first 64 characters begin with its header.
        /// </summary>
        private static bool HasGaiaHeader(string fileName)
        {
            char[] header = new char[64];
            try
            {
                using (TextReader reader = new StreamReader(fileName))
                {
                    reader.ReadBlock(header, 0, 64);
                }
            }
            catch (IOException)
            {
                return false;
            }
            return new string(header).StartsWith(StringTable.cwao(85696), StringComparison.Ordinal);
        }

        /// <summary>
        /// An FHS database is three files of one name with the extensions its reader opens; the
        /// chosen file is one of them and all three are present.
        /// </summary>
        private static bool IsFhsFile(string fileName)
        {
            string[] extensions = { StringTable.GetString(182784), StringTable.GetString(182796), StringTable.GetString(182808) };
            if (!extensions.Any(e => HasExtension(fileName, e)))
            {
                return false;
            }
            string directory = Path.GetDirectoryName(fileName);
            string name = Path.GetFileNameWithoutExtension(fileName);
            return directory != null && extensions.All(e => File.Exists(Path.Combine(directory, name + e)));
        }

        /// <summary>
        /// A PAF 2 database is five files of fixed names in one folder, the ones its reader opens;
        /// the chosen file is one of them and all five are present.
        /// </summary>
        private static bool IsPaf2File(string fileName)
        {
            string[] names =
            {
                global::Telvozo.Core.GetString(66666), global::Telvozo.Core.GetString(66688), global::Telvozo.Core.GetString(66712),
                global::Telvozo.Core.GetString(66738), global::Telvozo.Core.GetString(66760)
            };
            string chosen = Path.GetFileName(fileName);
            if (!names.Any(n => string.Equals(n, chosen, StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }
            string directory = Path.GetDirectoryName(fileName);
            return directory != null && names.All(n => File.Exists(Path.Combine(directory, n)));
        }

        private static bool HasExtension(string fileName, string extension)
        {
            return string.Equals(Path.GetExtension(fileName), extension, StringComparison.OrdinalIgnoreCase);
        }

        private static bool StartsWith(byte[] data, int count, byte[] signature)
        {
            if (count < signature.Length)
            {
                return false;
            }
            for (int i = 0; i < signature.Length; i++)
            {
                if (data[i] != signature[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}

/*
 * Chooses a file's text encoding by checking its first six bytes for a byte-order mark and reading
 * the character set and version its header declares, through GedcomTagHelper. DetectEncoding reads
 * the bytes and then reads the charset with no encoding. Where there is no mark, it reads the
 * charset again with the encoding the bytes suggest and matches it against strings that GetString
 * fetches by numeric id. It returns the chosen Encoding with a localized comment that flags either
 * a guess or a declared charset that differs from the one expected.
 */
namespace Telvozo.MyFamilyTree {
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;

    /// <summary>
    /// Works out a file's text encoding from its first six bytes and the character set and version
    /// declared in its header.
    /// </summary>
    internal static class GedcomEncodingHelper
    {
        /// <summary>
        /// Every path through the matching returns an encoding, and when nothing matches it falls
        /// back to Encoding.Default. Opening the file can still throw, since the stream uses
        /// FileMode.Open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static EncodingInformation DetectEncoding(string fileName) {
            // The code-page branches leave this empty, so for them the final comparison reports a
            // mismatch whenever the charset read from the header is non-empty.
            string expectedCharset = string.Empty;
            string comment = string.Empty;
            Encoding encoding = Encoding.Default;
            bool undetected = false;
            byte[] header = new byte[6];

            // FileShare.ReadWrite lets the header be read while another process still has the file
            // open for writing.
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                int remaining = 6;
                int offset = 0;
                // Stream.Read may return fewer bytes than asked, so reading loops until six bytes
                // arrive or the stream ends; a shorter file leaves the rest of the header as zero.
                while (remaining > 0) {
                    int read = stream.Read(header, offset, remaining);
                    if (read == 0) {
                        break;
                    }
                    offset += read;
                    remaining -= read;
                }
            }

            // This charset read passes no encoding; the branches without a byte-order mark read it
            // again with the encoding the raw bytes point to.
            string charset = GedcomTagHelper.GetGedcomLangTag(fileName, GetString(31946), null).ToUpperInvariant();

            // Byte-order marks are checked before the no-mark patterns, since their bytes decide
            // the encoding whatever the header declares.
            if (header[0] == 0xEF && header[1] == 0xBB && header[2] == 0xBF) {
                expectedCharset = GetString(31962);
                encoding = Encoding.UTF8;
            } else if (header[0] == 0xFF && header[1] == 0xFE) {
                expectedCharset = GetString(31976);
                encoding = Encoding.Unicode;
            } else if (header[0] == 0xFE && header[1] == 0xFF) {
                expectedCharset = GetString(31976);
                encoding = Encoding.BigEndianUnicode;
            } else if (header[0] == 0 && header[1] == '0' && header[2] == 0 && header[3] == ' ' && header[4] == 0 && header[5] == 'H') {
                charset = GedcomTagHelper.GetGedcomLangTag(fileName, GetString(31946), Encoding.BigEndianUnicode).ToUpperInvariant();
                expectedCharset = GetString(31976);
                encoding = Encoding.BigEndianUnicode;
            } else if (header[0] == '0' && header[1] == 0 && header[2] == ' ' && header[3] == 0 && header[4] == 'H' && header[5] == 0) {
                charset = GedcomTagHelper.GetGedcomLangTag(fileName, GetString(31946), Encoding.Unicode).ToUpperInvariant();
                expectedCharset = GetString(31976);
                encoding = Encoding.Unicode;
            } else if (header[0] == '0' && header[1] == ' ' && header[2] == 'H') {
                charset = GedcomTagHelper.GetGedcomLangTag(fileName, GetString(31946), Encoding.ASCII).ToUpperInvariant();
                // The version line is read only here, because it matters only when the declared
                // charset matches none of the entries.
                string version = GedcomTagHelper.GetCustomTagLine(fileName, GetString(31994), 1, Encoding.ASCII).ToUpperInvariant();

                if (charset == GetString(32006)) {
                    expectedCharset = GetString(32006);
                    encoding = new AnselEncoding();
                } else if (charset == GetString(31962)) {
                    expectedCharset = GetString(31962);
                    encoding = Encoding.UTF8;
                } else if (charset == GetString(32020)) {
                    expectedCharset = GetString(32020);
                    encoding = Encoding.ASCII;
                } else if (charset == GetString(32342)) {
                    // These charsets map to code pages 1250, 1251, 1252, 28591, 10000, 437 and
                    // 850, and none of these branches sets expectedCharset.
                    encoding = Encoding.GetEncoding(1250);
                } else if (charset == GetString(32370)) {
                    encoding = Encoding.GetEncoding(1251);
                } else if (charset == GetString(32132) || charset == GetString(32144) || charset == GetString(32162) || charset == GetString(32188)) {
                    encoding = Encoding.GetEncoding(1252);
                } else if (charset == GetString(32214) || charset == GetString(32238) || charset == GetString(32260) || charset == GetString(32278)) {
                    encoding = Encoding.GetEncoding(28591);
                } else if (charset == GetString(32294) || charset == GetString(32316)) {
                    encoding = Encoding.GetEncoding(10000);
                } else if (charset == GetString(32034) || charset == GetString(32048) || charset == GetString(32058) || charset == GetString(32074)) {
                    encoding = Encoding.GetEncoding(437);
                } else if (charset == GetString(32084) || charset == GetString(32098) || charset == GetString(32116)) {
                    encoding = Encoding.GetEncoding(850);
                } else if (version == GetString(32398) || version == GetString(32408) || version == GetString(32418) || version == GetString(32426)
                    || version == GetString(32436) || version == GetString(32448) || version == GetString(32458) || version == GetString(32468)) {
                    // Rewriting this charset to the expected name keeps the final comparison from
                    // flagging it. Any other charset reaching this branch still gets the mismatch
                    // warning.
                    if (charset == GetString(32488)) {
                        charset = GetString(32006);
                    }
                    expectedCharset = GetString(32006);
                    encoding = new AnselEncoding();
                } else if (version == GetString(32478)) {
                    undetected = true;
                    expectedCharset = GetString(32006);
                    encoding = new AnselEncoding();
                } else {
                    undetected = true;
                    encoding = Encoding.Default;
                }
            }

            // An undetected encoding takes priority over the non-standard-charset warning; when
            // neither applies the comment stays empty.
            if (undetected) {
                // The message is formatted with the UI culture and names the chosen encoding. An
                // empty Comment means there is no warning.
                comment = string.Format(Telvozo.MyFamilyTreeLocalization.LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.GedcomDialog_UnableToDetectEncoding, encoding.EncodingName);
            } else if (!string.Equals(charset, expectedCharset, StringComparison.OrdinalIgnoreCase)) {
                comment = string.Format(Telvozo.MyFamilyTreeLocalization.LocalizationManager.CurrentUICulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.GedcomDialog_IllegalEncoding, encoding.EncodingName);
            }

            return new EncodingInformation{DetectedEncoding = encoding, Comment = comment};
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetString(int id) {
            // Every charset, tag and version string compared above is fetched here by its numeric
            // id.
            return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.aepv(id);
        }
    }
}

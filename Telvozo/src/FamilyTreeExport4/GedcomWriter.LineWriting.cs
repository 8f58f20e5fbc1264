/*
 * Turns exported values into level-numbered tag lines on the shared logWriter, and builds and
 * registers multimedia sections for packaged files. Long or multi-line values are sanitized and
 * then cut into pieces. The first piece goes on the tag's own line and the rest go on continuation
 * lines one level deeper, with widths measured in Unicode code points. WrapTextElements and
 * SanitizeText share one thread-local StringBuilder, so they must run one after the other and
 * never nested. The constructor sets up the xref caches, the media map, the excluded-name list and
 * the option flags that AddPackagedFile and the writing code read.
 */
using Caching;
using Telvozo.MyFamilyTree;
using FileIo;
using Localization3;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace FamilyTreeExport4
{
    internal partial class GedcomWriter : IDisposable
    {
        /// <summary>
        /// Writes a bare level and tag with no value, using a format string from the string table
        /// and the invariant culture so the level number is written the same on every machine.
        /// </summary>
        private void WriteEntry(int level, string tag)
        {
            ((TextWriter)logWriter).WriteLine(string.Format((IFormatProvider)GetInvariantCulture(), StringTable.cwao(13630), level, tag));
        }

        /// <summary>
        /// Same as WriteEntry but passes a value as a third format argument, with no wrapping or
        /// sanitizing.
        /// </summary>
        private void WriteFormatted(int level, string tag, string value)
        {
            ((TextWriter)logWriter).WriteLine(string.Format(CultureInfo.InvariantCulture, StringTable.cwao(55422), level, tag, value));
        }

        private void WriteWrapped(int level, string tag, string value, int maxLength = 255, bool writeEmpty = false)
        {
            WriteWrappedBlock(level, tag, value, maxLength, writeEmpty);
        }

        private void WriteWrappedRepeat(int level, string tag, string value, int maxLength = 255, bool writeEmpty = false)
        {
            WriteWrappedBlock(level, tag, value, maxLength, writeEmpty);
        }

        /// <summary>
        /// Both wrappers above reach here, and all three pass an empty xref, so their first line is
        /// always written without one.
        /// </summary>
        private void WriteWrappedBlock(int level, string tag, string value, int maxLength = 255, bool writeEmpty = false)
        {
            WriteWrappedParagraphs(level, string.Empty, tag, value, maxLength, writeEmpty);
        }

        /// <summary>
        /// Writes a value that may be too long or may contain line breaks, keeping each output line
        /// within the widths worked out below. The width arithmetic uses the fixed 255; maxLength
        /// is passed in but not read.
        /// </summary>
        private void WriteWrappedParagraphs(int level, string xref, string tag, string value, int maxLength = 255, bool writeEmpty = false)
        {
            // Empty input writes nothing unless writeEmpty asks for a bare tag line, so callers
            // can still emit a placeholder tag.
            if (IsEmptyText(value))
            {
                if (writeEmpty)
                    WriteEntry(level, tag);
                return;
            }
            // Sanitizing runs before any widths are measured, so removed control characters and
            // dropped leading breaks are not counted.
            value = (string)RunSanitizeText(value);
            // Width of the level number plus its trailing space: one digit needs 2 characters and
            // two digits need 3.
            int levelWidth = level < 10 ? 2 : 3;
            // A blank xref reserves no room; otherwise its length plus 3 more characters are
            // reserved.
            int xrefWidth = IsBlankText(xref) ? 0 : ResolveLength(xref) + 3;
            int tagWidth = ResolveLength(tag) + 1;
            // Line-break characters are subtracted from the length because they become line
            // boundaries, not text.
            int lineBreaks = value.Count(ch => ch == '\n' || ch == '\r');
            int textLength = ResolveLength(value) - lineBreaks;
            // For example, level 1, no xref and a 4-character tag give 255 - 2 - 0 - 5 - 2 = 246
            // characters for the first line.
            int firstWidth = 255 - levelWidth - xrefWidth - tagWidth - 2;
            int nextLevelWidth = level + 1 < 10 ? 2 : 3;
            // Continuation lines sit one level deeper and reserve a fixed 5 characters in place of
            // a tag length. For level 1 this gives 255 - 2 - 5 - 2 = 246, and for level 9 it gives
            // 245 because level 10 needs one more digit.
            int nextWidth = 255 - nextLevelWidth - 5 - 2;
            // The test is strictly less than. A value exactly firstWidth long takes the wrapping
            // path, but it still comes out there as one field line.
            if (textLength < firstWidth && lineBreaks == 0)
            {
                WriteField(level, xref, tag, value);
                return;
            }
            // Each line break (CR, LF or a CRLF pair) starts a new paragraph. Every paragraph after
            // the first begins with a label line, and every wrapped piece after that begins with a
            // numbered item.
            string[] paragraphs = value.Replace("\r\n", "\n").Split(new char[] { '\n', '\r' });
            for (int paragraph = 0; paragraph < paragraphs.Length; ++paragraph)
            {
                // Only the first piece of the first paragraph shares a line with the tag, so only
                // it gets firstWidth. Every other piece is a continuation line and gets nextWidth.
                List<string> lines = WrapTextElements(paragraphs[paragraph], paragraph == 0 ? firstWidth : nextWidth, nextWidth).ToList();
                // An empty paragraph, such as the middle of "a\n\nb", gives no pieces, so an empty
                // label line is written to keep the blank line.
                if (!lines.Any())
                {
                    WriteLabelLine(level, string.Empty);
                    continue;
                }
                int lineIndex = 0;
                foreach (string line in lines)
                {
                    // The first piece overall goes on the tag line, with the xref if one is given.
                    // The first piece of each later paragraph goes on a label line, and every
                    // later piece goes on a numbered item.
                    if (paragraph == 0 && lineIndex == 0)
                        WriteField(level, xref, tag, line);
                    else if (lineIndex != 0)
                        WriteNumberedItem(level, line);
                    else
                        WriteLabelLine(level, line);
                    ++lineIndex;
                }
            }
        }

        /// <summary>
        /// Uses one of two format strings from the resources, depending on whether an xref is
        /// present. The xref variant takes four arguments.
        /// </summary>
        private void WriteField(int level, string xref, string tag, string value)
        {
            if (!IsBlankText(xref))
            {
                ((TextWriter)logWriter).WriteLine(string.Format((IFormatProvider)GetInvariantCulture(), (string)GetResource(55452), new object[] { level, xref, tag, value }));
                return;
            }
            ((TextWriter)logWriter).WriteLine(string.Format(CultureInfo.InvariantCulture, (string)GetResource(51198), level, tag, value));
        }

        /// <summary>
        /// Shares the plain field format with WriteField, but writes one level deeper with a fixed
        /// tag from the string table.
        /// </summary>
        private void WriteNumberedItem(int level, string text)
        {
            ((TextWriter)logWriter).WriteLine(string.Format((IFormatProvider)GetInvariantCulture(), StringTable.cwao(51198), (object)(level + 1), StringTable.cwao(46546), text));
        }

        /// <summary>
        /// Same layout as WriteNumberedItem but with a different fixed tag, which marks the start
        /// of a new paragraph.
        /// </summary>
        private void WriteLabelLine(int level, string text)
        {
            ((TextWriter)logWriter).WriteLine(string.Format((IFormatProvider)GetInvariantCulture(), (string)GetResource(51198), level + 1, (string)GetResource(46534), text));
        }

        /// <summary>
        /// Cuts text into lines at text-element (grapheme cluster) boundaries, so a cluster is
        /// never split. Empty text returns an empty sequence.
        /// </summary>
        private static IEnumerable<string> WrapTextElements(string text, int firstWidth, int nextWidth)
        {
            TextElementEnumerator elementEnumerator = StringInfo.GetTextElementEnumerator(text);
            List<string> list1 = new List<string>();
            List<int> list2 = new List<int>();
            List<int> list3 = new List<int>();
            int num = 0;
            while (elementEnumerator.MoveNext())
            {
                string textElement = elementEnumerator.GetTextElement();
                // Width is counted in code points, not UTF-16 chars, so a letter plus a combining
                // mark counts as 2.
                int rendererAdvanceFor = GetCodePointCount(textElement);
                num += rendererAdvanceFor;
                list1.Add(textElement);
                list2.Add(rendererAdvanceFor);
                // list3 holds running totals, so the difference between two entries is the
                // code-point width of the elements between them.
                list3.Add(num);
            }
            List<string> list4 = new List<string>();
            // This is the per-thread builder that SanitizeText also uses. It is cleared here and
            // read out with ToString before returning, so the caller's sanitized string is not
            // affected.
            StringBuilder stringBuilder = builderCache.Value;
            stringBuilder.Clear();
            int rendererLineLength = 0;
            for (int index = 0; index < list1.Count; ++index)
            {
                string str = list1[index];
                // Marks a preferred break position between the previous element and this one:
                // HasNoLeadingJoiner must hold for both of them.
                bool zeroWidthFollowing = index > 0 && HasNoLeadingJoiner(list1[index - 1]) && HasNoLeadingJoiner(str);
                int zeroWidthAhead = 0;
                // Looks ahead to the next preferred break position and measures the code points
                // from this element up to it. It stays 0 when there is none.
                for (int index2 = index + 1; index2 < list1.Count; ++index2)
                {
                    if (HasNoLeadingJoiner(list1[index2]) && HasNoLeadingJoiner(list1[index2 - 1]))
                    {
                        zeroWidthAhead = list3[index2] - list3[index];
                        break;
                    }
                }
                // Only the first output line gets firstWidth; every line after it gets nextWidth.
                int availableWidth = list4.Any() ? nextWidth : firstWidth;
                // At a preferred position, the line breaks early if the run up to the next such
                // position would not fit. For example, with width 246, a current length of 240 and
                // 7 ahead, 247 >= 246 ends the line here. Elsewhere the line breaks only once it
                // is exactly full.
                if (zeroWidthFollowing && rendererLineLength + zeroWidthAhead >= availableWidth || !zeroWidthFollowing && rendererLineLength == availableWidth)
                {
                    list4.Add(stringBuilder.ToString());
                    rendererLineLength = 0;
                    stringBuilder.Clear();
                }
                rendererLineLength += list2[index];
                stringBuilder.Append(str);
                // The last element always flushes the builder, so non-empty text yields at least
                // one line.
                if (index + 1 == list1.Count)
                {
                    list4.Add(stringBuilder.ToString());
                    rendererLineLength = 0;
                    stringBuilder.Clear();
                }
            }
            return list4.AsEnumerable();
        }

        /// <summary>
        /// Uses the UTF-32 byte count divided by 4, so a surrogate pair counts as one code point.
        /// </summary>
        private static int GetCodePointCount(string text)
        {
            return Encoding.UTF32.GetByteCount(text) / 4;
        }

        /// <summary>
        /// Trims the text, drops control characters, drops line breaks that come before any
        /// content, and then applies fixed string replacements.
        /// </summary>
        private static string SanitizeText(string text)
        {
            StringBuilder stringBuilder = builderCache.Value;
            stringBuilder.Clear();
            // Becomes false at the first kept character. Dropped control characters do not end the
            // leading stretch.
            bool atStart = true;
            string trimmed = (string)TrimWhitespace(text);
            for (int index = 0; index < trimmed.Length; ++index)
            {
                char ch = trimmed[index];
                switch (ch)
                {
                    // These control characters are removed. Tab is not listed, so it passes
                    // through the default branch.
                    case '\u0001':
                    case '\u0002':
                    case '\u0003':
                    case '\u0004':
                    case '\u0005':
                    case '\u0006':
                    case '\a':
                    case '\b':
                    case '\v':
                    case '\f':
                    case '\u000E':
                    case '\u000F':
                    case '\u0010':
                    case '\u0011':
                    case '\u0012':
                    case '\u0013':
                    case '\u0014':
                    case '\u0015':
                    case '\u0016':
                    case '\u0017':
                    case '\u0018':
                    case '\u0019':
                    case '\u001A':
                    case '\u001B':
                    case '\u001C':
                    case '\u001D':
                    case '\u001E':
                    case '\u001F':
                    case '\u007F':
                        break;
                    // Line breaks before the first kept character are dropped; after that they are
                    // kept for WriteWrappedParagraphs to split on.
                    case '\n':
                    case '\r':
                        if (!atStart)
                            stringBuilder.Append(ch);
                        break;
                    // A byte-order mark inside the text is replaced by U+2060 WORD JOINER and
                    // counts as content.
                    case '\uFEFF':
                        atStart = false;
                        stringBuilder.Append('\u2060');
                        break;
                    default:
                        atStart = false;
                        stringBuilder.Append(ch);
                        break;
                }
            }
            // Six replacements from the string table run in this order, so each one sees the
            // output of the ones before it.
            stringBuilder.Replace(StringTable.cwao(55490), StringTable.cwao(57794));
            stringBuilder.Replace(StringTable.cwao(276158), (string)GetResource(91518));
            stringBuilder.Replace(StringTable.cwao(276190), (string)GetResource(276224));
            stringBuilder.Replace(StringTable.cwao(276254), (string)GetResource(276282));
            stringBuilder.Replace((string)GetResource(276306), (string)GetResource(276334));
            stringBuilder.Replace(StringTable.cwao(20128), (string)GetResource(20156));
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Only the explicit dispose path closes logWriter; a null writer is skipped.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing || logWriter == null)
                return;
            ((TextWriter)logWriter).Dispose();
        }

        public void Dispose()
        {
            // Disposes managed resources and then tells the GC that no finalizer run is needed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public GedcomWriter()
        {
            // Six xref caches, each built with its own key string from the resources.
            personXrefs = new KeyedStringCache((string)GetResource(55496));
            sourceXrefs = new KeyedStringCache((string)GetResource(55502));
            repositoryXrefs = new KeyedStringCache((string)GetResource(55508));
            mediaXrefs = new KeyedStringCache((string)GetResource(37218));
            authorXrefs = new KeyedStringCache((string)GetResource(37230));
            taskXrefs = new KeyedStringCache(StringTable.cwao(55514));
            familyIndex = new FamilyIndex();

            // Filled by AddPackagedFile and keyed by the media reference's file name.
            mediaById = new Dictionary<string, ExportSection>();

            // Names from the string table, kept in a public list for other code to check against.
            ExcludedNames = new List<string>
            {
                StringTable.cwao(38004),
                StringTable.cwao(38064),
                (string)GetResource(276358),
                (string)GetResource(38084),
                (string)GetResource(276384),
                (string)GetResource(37972),
                (string)GetResource(37854),
                StringTable.cwao(37730),
                (string)GetResource(37586),
                StringTable.cwao(276410),
                (string)GetResource(38120),
                (string)GetResource(276432),
                (string)GetResource(37986),
                StringTable.cwao(37620),
                (string)GetResource(37636),
                StringTable.cwao(276450),
                (string)GetResource(37950),
                StringTable.cwao(276470),
                StringTable.cwao(38254),
                StringTable.cwao(37652),
                (string)GetResource(38140),
                StringTable.cwao(37870),
                (string)GetResource(276492),
                (string)GetResource(37832),
                StringTable.cwao(37894),
                StringTable.cwao(37688),
                (string)GetResource(38178),
                (string)GetResource(276508),
                (string)GetResource(38048),
                (string)GetResource(276532),
                (string)GetResource(37670),
                (string)GetResource(37910),
                StringTable.cwao(37758),
                (string)GetResource(276550),
                (string)GetResource(276566),
                (string)GetResource(38238),
                (string)GetResource(276584),
                (string)GetResource(276604),
                (string)GetResource(276624),
                (string)GetResource(276648),
                StringTable.cwao(276666),
                (string)GetResource(38198),
                (string)GetResource(276678),
                (string)GetResource(276696),
                (string)GetResource(276718),
                (string)GetResource(276748),
                (string)GetResource(276762),
                (string)GetResource(37744),
                (string)GetResource(276782),
                StringTable.cwao(37604),
                (string)GetResource(276802),
                (string)GetResource(38314),
                StringTable.cwao(276816),
                (string)GetResource(276834),
                (string)GetResource(276848),
                (string)GetResource(38334),
                (string)GetResource(276866),
                (string)GetResource(276882),
                StringTable.cwao(276892),
                (string)GetResource(276916),
                (string)GetResource(276936),
                StringTable.cwao(276958),
                (string)GetResource(276978),
                (string)GetResource(276998),
                (string)GetResource(277016),
                StringTable.cwao(277032),
                StringTable.cwao(277048),
                (string)GetResource(277062),
                (string)GetResource(277078),
                (string)GetResource(277090),
                StringTable.cwao(38278),
                (string)GetResource(277108),
                (string)GetResource(277126),
                (string)GetResource(277140),
                (string)GetResource(37712),
                StringTable.cwao(277164),
                (string)GetResource(277184),
                (string)GetResource(277196),
                (string)GetResource(277214),
                (string)GetResource(277228),
                (string)GetResource(277244),
                (string)GetResource(277256),
                (string)GetResource(37928),
                (string)GetResource(277274),
                StringTable.cwao(277286),
                (string)GetResource(37776),
            };

            // All six option flags, including cjul and cjun, start switched on.
            useXSexValue = true;
            useLongMultimediaLines = true;
            useFileExtensionsForMultimedia = true;
            cjul = true;
            useResiLineValue = true;
            cjun = true;
        }

        static GedcomWriter()
        {
            // Passing false for useUserOverride makes the culture ignore the current user's
            // regional overrides.
            culture = new CultureInfo((string)GetResource(55532), false);
            // Each thread gets its own builder, with a starting capacity of 512, created the first
            // time Value is read on that thread.
            builderCache = new ThreadLocal<StringBuilder>(() => new StringBuilder(512));
        }

        /// <summary>
        /// Builds an ExportSection from a packaged file's properties, copies the file when media is
        /// linked, and registers the section in mediaById.
        /// </summary>
        private void AddPackagedFile(PackagedFile file)
        {
            // When useFileExtensionsForMultimedia is off, a file with no resolved format is skipped entirely.
            string format = (string)ResolveFlagged(file, useFileExtensionsForMultimedia);
            if (!useFileExtensionsForMultimedia && IsBlankText(format))
                return;
            ExportSection child = new ExportSection
            {
                Id = (string)GetObjectId(file)
            };
            SetMultimediaReference(child, RunResolvePackagedFileName(file));
            SetMultimediaFormat(child, format);
            // A blank title is stored as null rather than as an empty string.
            object title = IsBlankText(GetPackagedFilePropertiesTitle(GetPackagedFileProperties(file))) ? null : GetPackagedFilePropertiesTitle(file.Properties);
            SetMultimediaTitle(child, title);
            SetMultimediaMultimediaType(child, FormatEnumName((Enum)GetPackagedFilePropertiesMultimediaType(GetPackagedFileProperties(file)), (string)GetPackagedFilePropertiesCustomMultimediaType(file.Properties), MultimediaType.Custom, MultimediaType.Blank, false, true));
            SetMultimediaLastSaved(child, file.LastSaved);
            child.Privacy = (Privacy)GetPackagedFilePrivacy(file);
            SetMultimediaDate(child, GetPackagedFilePropertiesDate(GetPackagedFileProperties(file)));
            child.Rating = file.Properties.Rating;
            SetMultimediaPlace(child, GetPlaceDescription(GetPackagedFilePropertiesPlaceDetails(GetPackagedFileProperties(file))));
            // A section with no reference is dropped here, before notes and citations are attached
            // and before any copying or registration.
            if (IsBlankText(GetMultimediaReference(child)))
                return;
            ((NoteCollection)GetMultimediaRecordNotes(child)).AddRange(file.Notes.Notes);
            child.Citations.AddRange((CitationCollection)GetPackagedFileCitations(file));
            ((NoteCollection)GetMultimediaRecordLastSavedNotes(child)).AddRange(file.LastSavedNotes.Notes);
            child.GetUniqueIds().AddRange(file.CustomIds);
            // In linked mode a resolved file with a name is copied into exportFolder, and the
            // reference is changed to point at the copy.
            if (multimediaOption == ExportMultimediaOption.Linked && file.IsResolved && !IsBlankText(GetFileName(file)))
            {
                string target = Path.Combine((string)exportFolder, (string)GetFileName(file));
                FileHelpers.CopyFileWithDirectories(GetPackagedFileFullyQualifiedPath(file), target, false);
                child.Reference = target;
            }
            // The file path is translated through the media xref cache, using the reference as it
            // stands after any copy.
            SetMultimediaFilePath(child, Translate(mediaXrefs, GetMultimediaReference(child)));
            string str = Path.GetFileName((string)GetMultimediaReference(child));
            // The key is only the file name, so the first file with a given name is stored and
            // later files with the same name from other folders are not added.
            if (!mediaById.ContainsKey(str))
                mediaById.Add(str, child);
        }
    }
}

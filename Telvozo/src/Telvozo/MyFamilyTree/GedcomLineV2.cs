/*
 * Splits one GEDCOM-style text line into a numeric level, an optional @-delimited cross-reference
 * id, a tag, and a remainder that is either a pointer or data. Parse copies the input into a
 * per-thread character buffer through Sanitize. Four scanners then advance one shared Parser
 * cursor in a fixed order (level, id, tag, rest), and each stores a raw slice in a ...String
 * property. The Set methods derive the trimmed or converted properties from those slices, and the
 * two flags are computed last. NotMatched empties every string and the level at the start, and
 * again whenever a step cannot match, which is why outputs end up empty rather than null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    public partial class GedcomLineV2
    {
        #region Init

        /// <summary>
        /// Construction only calls Startup.Bootstrapper.Initialize(); the character buffer is
        /// created later, by the first Parse on each thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GedcomLineV2()
        {
            Startup.Bootstrapper.Initialize();
        }
        #endregion Init

        // Defaults to String.Empty instead of null values if unable to parse

        #region Public Properties (output)

        public int? Level { get; set; }

        /// <summary>
        /// Raw level slice including its separating space, e.g. "0 " for "0 HEAD"; SetLevel
        /// converts it to Level.
        /// </summary>
        public string LevelString { get; private set; }

        #region Record Members

        public string Tag { get; private set; }

        public string TagString { get; private set; }

        /// <summary>
        /// Data is DataString with each "@@" collapsed to "@"; it is not trimmed, so spaces beyond
        /// the single separator after the tag remain.
        /// </summary>
        public string Data { get; private set; }

        public string DataString { get; private set; }

        #endregion Record Members

        #region Pointer members

        public string XRefId { get; private set; }

        public string XRefIdString { get; private set; }

        /// <summary>
        /// XRefPointer keeps its @ characters and any trailing '!' or '?' that TrimT skipped when
        /// testing the pointer shape.
        /// </summary>
        public string XRefPointer { get; private set; }

        public string XRefPointerString { get; private set; }

        /// <summary>
        /// Both flags are assigned only at the end of a Parse that does not throw; NotMatched does
        /// not reset them.
        /// </summary>
        public bool IsPointer { get; private set; }
        public bool IsRecord { get; private set; }
        #endregion Pointer members

        #endregion Public Properties (output)

        #region Public Methods

        /// <summary>
        /// Returns false only when an exception is caught. An unparseable level or an id running to
        /// the end of the line still returns true with Level null and empty strings, so callers
        /// check Level rather than the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Parse(string text)
        {
            // A [ThreadStatic] field starts out null on each thread, so every new thread allocates
            // its 4096-character buffer here on its first call.
            if (chars == null)
            {
                chars = new char[4096];
            }

            // The cursor is a struct passed by ref, so every scanner advances the same position
            // without allocating.
            Parser parser = default(Parser);
            try
            {
                // Clears output from any earlier call on this instance, so no value carries over
                // into this line.
                NotMatched();

                // maxIndex is the count of kept characters, not the input length. If Sanitize
                // throws, maxIndex stays 0.
                parser.maxIndex = Sanitize(text);
                parser.currentCharIndex = 0;
                parser.chars = chars;

                // level, optional xref id, tag, then pointer or data
                Lvl(ref parser);
                // Each scanner starts where the previous one stopped; XRefIdString_ rewinds when
                // no @ follows, so Tag_ still sees the tag.
                XRefIdString_(ref parser);
                Tag_(ref parser);
                DataString_(ref parser);

                // SetLevel runs first because its failure path calls NotMatched, which would
                // otherwise wipe values the later setters had already derived.
                SetLevel();
                SetTag();
                SetXRefIdString();
                SetXRefPointer();
                SetData();

                // For "0 @I1@ INDI" this gives Level 0, XRefId "@I1@" and Tag "INDI", so IsRecord
                // is true.
                IsRecord = Level == 0 && !string.IsNullOrEmpty(XRefId);
                IsPointer = !string.IsNullOrEmpty(XRefPointer);

                // Only the characters this call wrote are cleared, leaving none of the line's text
                // in the shared buffer.
                Array.Clear(chars, 0, parser.maxIndex);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(ex, true);

                // parsing may be interrupted in a state where it can't be reset;
                // the entire buffer is therefore cleared after an exception.
                Array.Clear(chars, 0, 4096);
                // Reset of all variables
                NotMatched();
                // A false result therefore comes with every string empty and Level null.
                return false;
            }
        }

        #endregion Public Methods

        #region Private implementation

        #region Private Methods

        /// <summary>
        /// One buffer per thread, shared by every instance and every call on that thread; input
        /// longer than 4096 kept characters makes Sanitize throw, which Parse turns into a false
        /// result.
        /// </summary>
        [ThreadStatic]
        private static char[] chars;

        /// <summary>
        /// Copies text into the shared buffer and returns how many characters were kept. A null
        /// input yields 0, which makes every scanner return at once and leaves Level null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int Sanitize(object text)
        {
            if (text == null)
            {
                return 0;
            }

            string value = ((string)text).TrimStart();
            int textLength = 0;
            for (int count = 0; count < value.Length; count++)
            {
                char @char = value[count];
                switch (@char)
                {
                    case (char)0x01:                    // SOH
                    case (char)0x02:                    // STX
                    case (char)0x03:                    // ETX
                    case (char)0x04:                    // EOT
                    case (char)0x05:                    // ENQ
                    case (char)0x06:                    // ACK
                    case (char)0x07:                    // BEL
                    case (char)0x08:                    // BS
                    case (char)0x0A:                    // LF
                    case (char)0x0B:                    // VT
                    case (char)0x0C:                    // FF
                    case (char)0x0D:                    // CR
                    case (char)0x0E:                    // SO
                    case (char)0x0F:                    // SI
                    case (char)0x10:                    // DLE
                    case (char)0x11:                    // DC1
                    case (char)0x12:                    // DC2
                    case (char)0x13:                    // DC3
                    case (char)0x14:                    // DC4
                    case (char)0x15:                    // NAK
                    case (char)0x16:                    // SYN
                    case (char)0x17:                    // ETB
                    case (char)0x18:                    // CAN
                    case (char)0x19:                    // EM
                    case (char)0x1A:                    // SUB
                    case (char)0x1B:                    // ESC
                    case (char)0x1C:                    // FS
                    case (char)0x1D:                    // GS
                    case (char)0x1E:                    // RS
                    case (char)0x1F:                    // US

                    case (char)0x7F:                    // DEL
                        continue;

                    // the byte order marker is kept as a word joiner
                    case (char)0xFEFF:                  // BOM
                        // The word joiner replaces the BOM one-for-one, so the kept length is the
                        // trimmed length minus the dropped characters.
                        chars[textLength++] = (char)0x2060;
                        break;

                    // Every character not listed above, tab included, is copied unchanged.
                    case (char)0x09:                    // HT is kept as white space
                    default:
                        chars[textLength++] = @char;
                        break;
                }
            }

            return textLength;
        }

        /// <summary>
        /// Sets Level to null and every string property to empty; IsPointer and IsRecord are left
        /// as they were.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NotMatched()
        {
            Level = null;
            XRefId = string.Empty;
            Tag = string.Empty;
            XRefPointer = string.Empty;
            Data = string.Empty;
            LevelString = string.Empty;
            XRefIdString = string.Empty;
            TagString = string.Empty;
            XRefPointerString = string.Empty;
            DataString = string.Empty;
        }

        // reads the level up to and including the separating space
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Lvl(ref Parser parser)
        {
            if (parser.currentCharIndex >= parser.maxIndex)
            {
                return;
            }

            // start is taken before the space skip, so leading spaces and the trailing separator
            // both land in LevelString; int.TryParse accepts that surrounding white space.
            int start = parser.currentCharIndex;
            char @char = parser.chars[parser.currentCharIndex];
            // The loops read the character at the cursor and then advance, so each loop exits with
            // the cursor one past the character that ended it.
            while (@char == ' ' && parser.currentCharIndex < parser.maxIndex)
            {
                @char = parser.chars[parser.currentCharIndex];
                parser.currentCharIndex++;
            }
            // Trace "12 HEAD": reads '1', '2' and ' ', then stops with the cursor at 3, giving "12
            // ". If no space follows, the loop ends at maxIndex.
            while (@char != ' ' && parser.currentCharIndex < parser.maxIndex)
            {
                @char = parser.chars[parser.currentCharIndex];
                parser.currentCharIndex++;
            }
            LevelString = new string(parser.chars, start, parser.currentCharIndex - start);
        }

        // an xref id is enclosed in @ characters; without a leading @ nothing is consumed
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void XRefIdString_(ref Parser parser)
        {
            if (parser.currentCharIndex >= parser.maxIndex)
            {
                return;
            }

            int start = parser.currentCharIndex;
            char @char = parser.chars[parser.currentCharIndex];
            while (@char == ' ' && parser.currentCharIndex < parser.maxIndex)
            {
                @char = parser.chars[parser.currentCharIndex];
                parser.currentCharIndex++;
            }

            if (@char != '@')
            {
                // Rewinding leaves the cursor on the tag, so Tag_ reads it as if no id were
                // present.
                parser.currentCharIndex = start;
                return;
            }

            // Steps past the opening @ and reads the first inner character, so the search for the
            // closing @ begins inside the id.
            parser.currentCharIndex++;
            @char = parser.chars[parser.currentCharIndex];
            parser.currentCharIndex++;
            while (@char != '@' && parser.currentCharIndex < parser.maxIndex)
            {
                @char = parser.chars[parser.currentCharIndex];
                parser.currentCharIndex++;
            }

            // Trace "0 @I1@ INDI" from index 2: the scan stops at 6, just past the closing @,
            // giving "@I1@". An id that reaches the end of the line, closed or not, leaves nothing
            // for a tag, so the line is treated as unmatched.
            if (parser.currentCharIndex != parser.maxIndex)
            {
                XRefIdString = new string(parser.chars, start, parser.currentCharIndex - start);
            }
            else
            {
                // NotMatched also empties LevelString, so SetLevel later fails and Level ends
                // null. The cursor sits at maxIndex, so Tag_ and DataString_ return at once.
                NotMatched();
            }
        }

        // reads the tag up to and including the separating space
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Tag_(ref Parser parser)
        {
            if (parser.currentCharIndex >= parser.maxIndex)
            {
                return;
            }

            int start = parser.currentCharIndex;
            char @char = parser.chars[parser.currentCharIndex];
            while (@char == ' ' && parser.currentCharIndex < parser.maxIndex)
            {
                @char = parser.chars[parser.currentCharIndex];
                parser.currentCharIndex++;
            }
            while (@char != ' ' && parser.currentCharIndex < parser.maxIndex)
            {
                @char = parser.chars[parser.currentCharIndex];
                parser.currentCharIndex++;
            }
            // Like the level, the slice keeps skipped spaces and the separator, e.g. " INDI" after
            // an id; SetTag trims them.
            TagString = new string(parser.chars, start, parser.currentCharIndex - start);
        }

        // the rest is a pointer if it is enclosed in @ characters with none in between, otherwise data
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DataString_(ref Parser parser)
        {
            if (parser.currentCharIndex >= parser.maxIndex)
            {
                return;
            }

            // TrimL and TrimT only bound the shape test and do not move the cursor; the stored
            // slice runs untrimmed from the cursor to maxIndex.
            int xrefstart = TrimL(ref parser);
            int xrefend = TrimT(ref parser);
            // Needs more than one position between the ends, so "@@" never counts as a pointer
            // while "@A@" with one inner character does; any inner @ makes the rest data.
            if (xrefend - xrefstart > 1
                && parser.chars[xrefstart] == '@'
                && parser.chars[xrefend] == '@'
                && StringExtensions.IndexOfWithEscape(parser.chars, xrefstart + 1, xrefend - 1, '@') == 0)
            {
                // For example, "1 FAMC @F1@" leaves "@F1@" here, and IsPointer then becomes true.
                XRefPointerString = new string(parser.chars, parser.currentCharIndex, parser.maxIndex - parser.currentCharIndex);
            }
            else
            {
                // For example, in "1 NOTE a@@b" the first non-space character is 'a', not '@', so
                // "a@@b" lands here and SetData turns it into "a@b".
                DataString = new string(parser.chars, parser.currentCharIndex, parser.maxIndex - parser.currentCharIndex);
            }
        }

        // index of the first non-space character, or the current index if there is none
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int TrimL(ref Parser parser)
        {
            int firstObjCharIdxTrim = parser.currentCharIndex;
            while (firstObjCharIdxTrim < parser.maxIndex)
            {
                if (parser.chars[firstObjCharIdxTrim] != ' ')
                {
                    return firstObjCharIdxTrim;
                }
                firstObjCharIdxTrim++;
            }
            // When only spaces remain, the current index is returned; it points at a space, so the
            // pointer test fails.
            return parser.currentCharIndex;
        }

        // index of the last character that is not a space, '!' or '?', or the last index if there is none
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int TrimT(ref Parser parser)
        {
            int lastObjCharIdxTrim = parser.maxIndex - 1;
            while (lastObjCharIdxTrim >= parser.currentCharIndex)
            {
                char @char = parser.chars[lastObjCharIdxTrim];
                // '!' and '?' are skipped along with spaces, so "@F1@?" still passes the pointer
                // test with the end on the closing @.
                if (@char != ' ' && @char != '!' && @char != '?')
                {
                    return lastObjCharIdxTrim;
                }
                lastObjCharIdxTrim--;
            }
            // That last character is a space, '!' or '?', never '@', so the caller's pointer test
            // fails.
            return parser.maxIndex - 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetLevel()
        {
            int parsedInt;
            // On failure the reset clears every slice scanned so far, so Tag, XRefId, XRefPointer
            // and Data also end up empty. A level outside the int range, such as "99999999999 ",
            // fails the same way.
            if (int.TryParse(LevelString, out parsedInt))
            {
                Level = parsedInt;
            }
            else
            {
                NotMatched();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetTag()
        {
            // Form C composes decomposed sequences, so a tag written as a base letter plus a
            // combining mark matches its precomposed form.
            Tag = TagString?.Trim()?.Normalize(NormalizationForm.FormC);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetXRefIdString()
        {
            XRefId = XRefIdString?.Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetXRefPointer()
        {
            XRefPointer = XRefPointerString?.Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetData()
        {
            // Only Data unescapes "@@"; XRefId and XRefPointer are trimmed but otherwise kept as
            // scanned.
            Data = DataString?.Replace("@@", "@");
        }
        #endregion Private Methods

        #region Private Members

        /// <summary>
        /// Lives only on the stack as Parse's cursor; Auto layout lets the runtime order its
        /// fields.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct Parser
        {
            /// <summary>
            /// Next position to read, moving from 0 toward maxIndex.
            /// </summary>
            public int currentCharIndex;
            /// <summary>
            /// Exclusive end of the sanitized text in chars.
            /// </summary>
            public int maxIndex;
            public char[] chars;
        }
        #endregion Private Members
        #endregion Private implementation
    }
}

/*
 * Splits one cleaned line of text into level, optional '@'-delimited pointer, tag and value, then
 * derives the item's Level, Tag, notes, URL and Data from those pieces. Parse first copies the
 * input into the static chars buffer through FillBuffer, which drops control characters and grows
 * the buffer when needed. The four Parse* steps then walk a shared Cursor2 over that buffer and
 * store raw slices through setters. The Apply* steps convert those slices. The buffer is static,
 * so every instance shares it, and it is zeroed after each parse.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using ErrorReporting;
using Localization3;
using Parsing2;
using Startup;
using StringExtensions;

namespace TagParsing
{
    internal class TagParser : ParsedItem
    {
        /// <summary>
        /// Shared scratch buffer that holds the cleaned characters of the line being parsed;
        /// FillBuffer replaces it with a larger copy when it fills.
        /// </summary>
        private static char[] chars;

        /// <summary>
        /// The buffer length is read from ParsedItem's revision value only after InitializeLibrary
        /// has run.
        /// </summary>
        static TagParser()
        {
            InitializeLibrary();
            chars = new char[GetBufferSize()];
        }

        public TagParser()
        {
            InitializeLibrary();
        }

        /// <summary>
        /// Returns true only when a numeric level was read and the tag is not blank. Any exception
        /// is logged, the whole buffer is zeroed and the item is cleared, so a failed parse leaves
        /// no partial fields behind.
        /// </summary>
        public override bool Parse(string str)
        {
            bool result = false;

            try
            {
                // Resets fields from an earlier parse, because each Parse* step sets only what it
                // finds.
                Clear();

                Cursor2 cursor = default(Cursor2);
                cursor.Length = CleanTextLength(str);
                cursor.Position = 0;
                cursor.Chars = chars;

                // Order matters: each step starts where the previous one left cursor.Position, and
                // each returns early once the cursor reaches Length.
                ParseLevel(ref cursor);
                ParsePointer(ref cursor);
                ParseTag(ref cursor);
                ParseValue(ref cursor);

                ApplyLevel();
                ApplyTag();
                ApplyNotes();
                ApplyUrl();
                ApplyData();

                // Visible only for level-0 lines that carry a pointer; a URL from an '@'-wrapped
                // value enables the item.
                SetIsVisible(Level == 0 && !IsEmptyText(GetNotes()));
                SetIsEnabled(!IsEmptyText(GetUrl()));

                // Wipes only the part that was filled, so the text of this line does not stay in
                // the shared buffer.
                ClearBuffer(chars, 0, cursor.Length);

                result = Level.HasValue && !IsBlankText(Tag);
            }
            catch (Exception ex)
            {
                ReportingService.SubmitLog(ex, true, null, null, null, null);
                ClearBuffer(chars, 0, ParsedItem.GetRevision());
                Clear();
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns the count of kept characters, or 0 for null. Leading whitespace goes first,
        /// because TrimStart with an empty array trims whitespace.
        /// </summary>
        private static int FillBuffer(object text)
        {
            text = text == null ? null : TrimLeft(text, Array.Empty<char>());
            if (text == null)
            {
                return 0;
            }

            int count = 0;
            string line = (string)text;
            for (int i = 0; i < line.Length; i++)
            {
                char current_char = CharAt(line, i);

                // The size check runs before each character, even one that is then skipped, so the
                // buffer can double one character early. For example, with a size of 4, reaching a
                // count of 4 copies the buffer into one of 8.
                if (count >= ParsedItem.GetRevision())
                {
                    char[] array = new char[GetBufferSize() * 2];
                    Array.Copy(chars, 0, array, 0, GetBufferSize());
                    SetLimit(GetBufferSize() * 2);
                    chars = array;
                }

                // Drops C0 control characters except tab, and DEL; kept characters shift left, so
                // count can be less than the input length.
                if (current_char >= '\u0001' && current_char <= '\u001f' && current_char != '\t')
                {
                    continue;
                }
                if (current_char == '\u007f')
                {
                    continue;
                }

                // U+FEFF is stored as U+2060 (word joiner), which keeps the no-break meaning
                // without a byte order mark.
                chars[count++] = current_char == '\ufeff' ? '\u2060' : current_char;
            }
            return count;
        }

        private void ParseLevel(ref Cursor2 cursor)
        {
            if (cursor.Position >= cursor.Length)
            {
                return;
            }

            int start = cursor.Position;
            char current_char = cursor.Chars[cursor.Position];
            while (current_char == ' ' && cursor.Position < cursor.Length)
            {
                current_char = cursor.Chars[cursor.Position];
                cursor.Position++;
            }
            // The level runs up to the first space, so a level of 10 or higher keeps all its digits.
            while (cursor.Position < cursor.Length && cursor.Chars[cursor.Position] != ' ')
            {
                cursor.Position++;
            }
            SetTitle(new string(cursor.Chars, start, cursor.Position - start));
        }

        /// <summary>
        /// Optional pointer section that starts with '@' and runs to the next '@'. If no '@'
        /// follows, the cursor goes back to start, so ParseTag reads the same text.
        /// </summary>
        private void ParsePointer(ref Cursor2 cursor)
        {
            if (cursor.Position >= cursor.Length)
            {
                return;
            }

            int start = cursor.Position;
            char current_char = cursor.Chars[cursor.Position];
            while (current_char == ' ' && cursor.Position < cursor.Length)
            {
                current_char = cursor.Chars[cursor.Position];
                cursor.Position++;
            }

            if (current_char != '@')
            {
                cursor.Position = start;
                return;
            }

            cursor.Position++;
            current_char = cursor.Chars[cursor.Position];
            cursor.Position++;
            while (current_char != '@' && cursor.Position < cursor.Length)
            {
                current_char = cursor.Chars[cursor.Position];
                cursor.Position++;
            }

            // Reaching the end without a second '@' counts as a broken line, and the item is
            // cleared.
            if (cursor.Length != cursor.Position)
            {
                SetPath(new string(cursor.Chars, start, cursor.Position - start));
            }
            else
            {
                Clear();
            }
        }

        private void ParseTag(ref Cursor2 cursor)
        {
            if (cursor.Position >= cursor.Length)
            {
                return;
            }

            int start = cursor.Position;
            char current_char = cursor.Chars[cursor.Position];
            while (current_char == ' ' && cursor.Position < cursor.Length)
            {
                current_char = cursor.Chars[cursor.Position];
                cursor.Position++;
            }
            // The loop stops after consuming the space, so the slice ends with that space;
            // ApplyTag trims it.
            while (current_char != ' ' && cursor.Position < cursor.Length)
            {
                current_char = cursor.Chars[cursor.Position];
                cursor.Position++;
            }

            SetSummary(new string(cursor.Chars, start, cursor.Position - start));
        }

        private void ParseValue(ref Cursor2 cursor)
        {
            if (cursor.Position >= cursor.Length)
            {
                return;
            }

            int first = FirstValueIndex(ref cursor);
            int last = LastValueIndex(ref cursor);

            if (last - first > 1
                && cursor.Chars[first] == '@'
                && cursor.Chars[last] == '@'
                && IndexOfChar(cursor.Chars, first + 1, last - 1, '@') == 0)
            {
                SetCode(new string(cursor.Chars, cursor.Position, cursor.Length - cursor.Position));

                // Scans the flags after the closing '@' from the end backwards, so the flag
                // nearest the '@' sets the description last and wins. For "@x@?*", the '*' is read
                // first and the '?' overrides it.
                for (int i = cursor.Length - 1; i > last; i--)
                {
                    char current_char = cursor.Chars[i];
                    if (current_char == '*')
                    {
                        SetDescription(StringTable.cwao(39066));
                    }
                    else if (current_char == '?')
                    {
                        SetDescription(StringTable.cwao(39620));
                    }
                }
                return;
            }

            // Any other value is kept whole as the group, which ApplyData turns into Data.
            SetGroup(new string(cursor.Chars, cursor.Position, cursor.Length - cursor.Position));
        }

        private static int FirstValueIndex(ref Cursor2 cursor)
        {
            for (int i = cursor.Position; i < cursor.Length; i++)
            {
                if (cursor.Chars[i] != ' ')
                {
                    return i;
                }
            }
            // An all-space remainder yields the cursor position itself.
            return cursor.Position;
        }

        private static int LastValueIndex(ref Cursor2 cursor)
        {
            for (int i = cursor.Length - 1; i >= cursor.Position; i--)
            {
                char current_char = cursor.Chars[i];
                if (current_char != ' ' && current_char != '!' && current_char != '*' && current_char != '?')
                {
                    return i;
                }
            }
            // When only spaces and flag characters remain, the last index is returned, so the '@'
            // test fails and the value is stored as a group.
            return cursor.Length - 1;
        }

        private void ApplyLevel()
        {
            byte level;
            // byte.TryParse rejects values above 255 and non-digits; on failure, fields set so far
            // are cleared.
            if (byte.TryParse(GetTitle(), out level))
            {
                Level = level;
            }
            else
            {
                Clear();
            }
        }

        private void ApplyTag()
        {
            string summary = GetSummary();
            // NFC normalization makes composed and decomposed forms of the same tag compare equal.
            Tag = summary == null ? null : summary.Trim().Normalize(NormalizationForm.FormC);
        }

        private void ApplyNotes()
        {
            string path = GetPath();
            SetNotes(path == null ? null : (string)TrimText(path));
        }

        private void ApplyUrl()
        {
            string code = GetCode();
            SetUrl(code == null ? null : (string)TrimText(code));
        }

        private void ApplyData()
        {
            string group = GetGroup();
            // Replaces every ordinal match of one string-table entry with another inside the group
            // text.
            Data = group == null
                ? null
                : (string)ReplaceText(group, StringTable.cwao(57794), ResolveResource(55490), StringComparison.Ordinal);
        }

        /// <summary>
        /// Has the side effect of overwriting the shared buffer.
        /// </summary>
        internal static int CleanTextLength(object text)
        {
            return FillBuffer(text);
        }

        internal static bool IsEmptyText(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        /// <summary>
        /// Expects a real Array; other objects fail the cast and throw.
        /// </summary>
        internal static void ClearBuffer(object buffer, int index, int length)
        {
            Array.Clear((Array)buffer, index, length);
        }

        internal static bool IsBlankText(object text)
        {
            return string.IsNullOrWhiteSpace((string)text);
        }

        internal static object TrimLeft(object text, object trimChars)
        {
            return ((string)text).TrimStart((char[])trimChars);
        }

        internal static char CharAt(object text, int index)
        {
            return ((string)text)[index];
        }

        internal static int GetBufferSize()
        {
            return ParsedItem.GetRevision();
        }

        internal static void SetLimit(int size)
        {
            ParsedItem.SetRevision(size);
        }

        internal static void InitializeLibrary()
        {
            Bootstrapper.cwdq();
        }

        internal static int IndexOfChar(object buffer, int start, int end, char value)
        {
            return StringHelpers.CountCharBetween((char[])buffer, start, end, value);
        }

        internal static object TrimText(object text)
        {
            return ((string)text).Trim();
        }

        internal static object ResolveResource(int id)
        {
            return StringTable.cwao(id);
        }

        internal static object ReplaceText(object text, object oldValue, object newValue, StringComparison comparison)
        {
            return StringHelpers.ReplaceWith((string)text, (string)oldValue, (string)newValue, comparison);
        }

        /// <summary>
        /// Carries the parse position, the cleaned length and the buffer reference through the
        /// Parse* steps by ref, so each step sees the position left by the one before.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct Cursor2
        {
            public int Position;
            public int Length;
            public char[] Chars;
        }
    }
}

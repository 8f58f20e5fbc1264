/*
 * Parses one GEDCOM-style text line into its level, optional cross-reference id, tag, and either a
 * pointer value or a data value. Parse copies the text into a static character buffer shared by
 * all instances, and a by-ref LineCursor walks that buffer through ParseLevel, ParseXRefId,
 * ParseTag and ParseValue in that order, each starting where the previous one stopped. The raw
 * "...String" fields are then trimmed, converted or normalized into Level, Tag, XRefId,
 * XRefPointer and Data. Because the buffer is static, calls to Parse on any instance must not
 * overlap.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Telvozo.MyFamilyTree
{
    public partial class GedcomLine
    {
        /// <summary>
        /// Compiled once in the static constructor and used by BuildData to split the data value
        /// for one tag.
        /// </summary>
        private static readonly Regex DataSplitRegex;
        /// <summary>
        /// Holds the filtered characters of the line being parsed; 0x1000 gives room for 4096
        /// characters.
        /// </summary>
        private static readonly char[] LineBuffer;
        public int? Level { get; set; }
        public string LevelString { get; private set; }
        public string Tag { get; private set; }
        public string TagString { get; private set; }
        public string Data { get; private set; }
        public string DataString { get; private set; }
        public string XRefId { get; private set; }
        public string XRefIdString { get; private set; }
        public string XRefPointer { get; private set; }
        public string XRefPointerString { get; private set; }
        public bool IsPointer { get; private set; }
        public bool IsRecord { get; private set; }
        /// <summary>
        /// Read only by BuildData, which puts a separator before the value for two of the tags.
        /// </summary>
        internal bool PrependSeparator { get; set; }

        /// <summary>
        /// Returns false only when an exception is thrown; a line whose level cannot be parsed
        /// still returns true with Level left null, so callers must check Level as well.
        /// </summary>
        public bool Parse(string text)
        {
            LineCursor cursor = default(LineCursor);
            try
            {
                // Clears the results of the previous line so that each step starts from empty
                // strings.
                Reset();

                cursor.maxIndex = FillBuffer(text);
                cursor.currentCharIndex = 0;
                cursor.chars = LineBuffer;

                ParseLevel(ref cursor);
                ParseXRefId(ref cursor);
                ParseTag(ref cursor);
                ParseValue(ref cursor);
                ConvertLevel();
                NormalizeTag();
                NormalizeXRefId();
                NormalizeXRefPointer();
                BuildData();

                IsRecord = Level == 0 && !string.IsNullOrEmpty(XRefId);
                IsPointer = !string.IsNullOrEmpty(XRefPointer);
                // Clears only the characters this line used, so no text carries over to the next
                // call.
                Array.Clear(LineBuffer, 0, cursor.maxIndex);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(ex, true);
                // The failure point is unknown here, so the whole buffer is cleared.
                Array.Clear(LineBuffer, 0, 0x1000);
                Reset();
                return false;
            }
        }

        /// <summary>
        /// Returns the count of characters written; a line with more than 4096 kept characters
        /// makes the write throw, and Parse then returns false.
        /// </summary>
        private static int FillBuffer(string text)
        {
            if (text == null)
                return 0;

            // An empty trim array makes TrimStart remove all leading whitespace.
            string trimmed = text.TrimStart(new char[0]);
            int result = 0;
            for (int i = 0; i < trimmed.Length; i++)
            {
                char itemChar = trimmed[i];
                if (itemChar == '\t')
                {
                    LineBuffer[result++] = itemChar;
                    continue;
                }
                // Drops the other C0 control characters and DEL, so a trailing CR or LF never
                // reaches the value.
                if ((itemChar >= '\u0001' && itemChar <= '\u001F') || itemChar == '\u007F')
                    continue;
                // U+FEFF is stored as U+2060.
                LineBuffer[result++] = itemChar == '\uFEFF' ? '\u2060' : itemChar;
            }
            return result;
        }

        private void Reset()
        {
            this.Level = null;
            this.LevelString = string.Empty;
            this.Tag = string.Empty;
            this.TagString = string.Empty;
            this.Data = string.Empty;
            this.DataString = string.Empty;
            this.XRefId = string.Empty;
            this.XRefIdString = string.Empty;
            this.XRefPointer = string.Empty;
            this.XRefPointerString = string.Empty;
        }

        public GedcomLine()
        {
            InitializeRuntime();
            afkw(this);
        }

        internal static void afkw(object instance)
        {
        }

        static GedcomLine()
        {
            InitializeRuntime();
            DataSplitRegex = new Regex(GetString(153146), RegexOptions.Compiled);
            LineBuffer = new char[0x1000];
        }

        /// <summary>
        /// The second loop stops one past the separating space, so "0 HEAD" gives LevelString "0 "
        /// and leaves the cursor on 'H'; int.TryParse accepts the trailing space.
        /// </summary>
        private void ParseLevel(ref LineCursor cursor)
        {
            if (cursor.currentCharIndex >= cursor.maxIndex)
                return;

            int start = cursor.currentCharIndex;
            char itemChar = cursor.chars[cursor.currentCharIndex];
            while (itemChar == ' ' && cursor.currentCharIndex < cursor.maxIndex)
                itemChar = cursor.chars[cursor.currentCharIndex++];
            while (itemChar != ' ' && cursor.currentCharIndex < cursor.maxIndex)
                itemChar = cursor.chars[cursor.currentCharIndex++];

            LevelString = new string(cursor.chars, start, cursor.currentCharIndex - start);
        }

        private void ParseXRefId(ref LineCursor cursor)
        {
            if (cursor.currentCharIndex >= cursor.maxIndex)
                return;

            int start = cursor.currentCharIndex;
            char itemChar = cursor.chars[cursor.currentCharIndex];
            while (itemChar == ' ' && cursor.currentCharIndex < cursor.maxIndex)
                itemChar = cursor.chars[cursor.currentCharIndex++];

            // Without a leading '@' the cursor is moved back, so the same characters are read
            // again as the tag.
            if (itemChar != '@')
            {
                cursor.currentCharIndex = start;
                return;
            }

            // For "@I1@ INDI" the loops run to the space after the closing '@', giving
            // XRefIdString "@I1@ " and leaving the cursor on 'I'.
            cursor.currentCharIndex++;
            itemChar = cursor.chars[cursor.currentCharIndex++];
            while (itemChar != '@' && cursor.currentCharIndex < cursor.maxIndex)
                itemChar = cursor.chars[cursor.currentCharIndex++];
            while (itemChar != ' ' && cursor.currentCharIndex < cursor.maxIndex)
                itemChar = cursor.chars[cursor.currentCharIndex++];

            // An id with nothing after it clears every field; the empty LevelString then fails in
            // ConvertLevel, so Level ends up null.
            if (cursor.currentCharIndex == cursor.maxIndex)
            {
                Reset();
                return;
            }

            XRefIdString = new string(cursor.chars, start, cursor.currentCharIndex - start);
        }

        private void ParseTag(ref LineCursor cursor)
        {
            if (cursor.currentCharIndex >= cursor.maxIndex)
                return;

            int start = cursor.currentCharIndex;
            char itemChar = cursor.chars[cursor.currentCharIndex];
            while (itemChar == ' ' && cursor.currentCharIndex < cursor.maxIndex)
                itemChar = cursor.chars[cursor.currentCharIndex++];
            while (itemChar != ' ' && cursor.currentCharIndex < cursor.maxIndex)
                itemChar = cursor.chars[cursor.currentCharIndex++];

            // Keeps the trailing space; NormalizeTag trims it.
            TagString = new string(cursor.chars, start, cursor.currentCharIndex - start);
        }

        private void ParseValue(ref LineCursor cursor)
        {
            if (cursor.currentCharIndex >= cursor.maxIndex)
                return;

            int first = FindFirstNonSpace(ref cursor);
            int last = FindLastNonSpace(ref cursor);

            // A value counts as a reference only if it is '@', at least one inner char, '@', with
            // no other '@' inside; "@I1@" qualifies, "@@" does not.
            if (last - first > 1
                && cursor.chars[first] == '@'
                && cursor.chars[last] == '@'
                && StringExtensions.IndexOfWithEscape(cursor.chars, first + 1, last - 1, '@') == 0)
            {
                // The stored text is the whole rest of the line, spaces included;
                // NormalizeXRefPointer trims it.
                XRefPointerString = new string(cursor.chars, cursor.currentCharIndex, cursor.maxIndex - cursor.currentCharIndex);
            }
            else
            {
                // Data keeps its spaces, as these may be part of the value.
                DataString = new string(cursor.chars, cursor.currentCharIndex, cursor.maxIndex - cursor.currentCharIndex);
            }
        }

        private static int FindFirstNonSpace(ref LineCursor cursor)
        {
            int index = cursor.currentCharIndex;
            while (index < cursor.maxIndex)
            {
                if (cursor.chars[index] != ' ')
                    return index;
                index++;
            }
            // On an all-space remainder this returns the start, so the '@' test in ParseValue
            // fails.
            return cursor.currentCharIndex;
        }

        private static int FindLastNonSpace(ref LineCursor cursor)
        {
            int index = cursor.maxIndex - 1;
            while (index >= cursor.currentCharIndex)
            {
                if (cursor.chars[index] != ' ')
                    return index;
                index--;
            }
            return cursor.maxIndex - 1;
        }

        /// <summary>
        /// A failed parse wipes every field, so a bad level also discards the tag and value.
        /// </summary>
        private void ConvertLevel()
        {
            int result;
            if (int.TryParse(LevelString, out result))
                Level = result;
            else
                Reset();
        }

        private void NormalizeTag()
        {
            string temp = this.TagString;
            if (temp != null)
            {
                // FormC normalization lets tags built from different Unicode sequences compare as
                // equal strings.
                Tag = temp.Trim().Normalize(NormalizationForm.FormC);
            }
            else
            {
                Tag = null;
            }
        }

        private void NormalizeXRefId()
        {
            string temp = this.XRefIdString;
            if (temp != null)
            {
                this.XRefId = temp.Trim();
            }
            else
            {
                this.XRefId = null;
            }
        }

        private void NormalizeXRefPointer()
        {
            string temp = this.XRefPointerString;
            if (temp != null)
            {
                XRefPointer = temp.Trim();
            }
            else
            {
                XRefPointer = null;
            }
        }

        /// <summary>
        /// The first branch splits DataString with DataSplitRegex and joins the pieces after
        /// applying the same replacement to each one.
        /// </summary>
        private void BuildData()
        {
            string itemString = Tag;

            if (itemString == GetString(47220))
            {
                string[] parts = DataSplitRegex.Split(this.DataString);
                for (int index = 0; index < parts.Length; index++)
                {
                    string item = parts[index];
                    this.Data = this.Data + item.Replace(GetString(64918), GetString(64926));
                }
                return;
            }

            if (itemString == GetString(150764) || itemString == GetString(51244))
            {
                // Reset left Data empty, so for these two tags Data becomes the optional separator
                // followed by the replaced value.
                if (PrependSeparator)
                    this.Data = this.Data + GetString(28424);

                string current = this.Data;
                string replaced = DataString == null ? null : DataString.Replace(GetString(64918), GetString(64926));
                this.Data = current + replaced;
                return;
            }

            // Every other tag gets DataString with the same replacement applied.
            this.Data = DataString == null ? null : DataString.Replace(GetString(64918), GetString(64926));
        }

        private static void InitializeRuntime()
        {
            cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
        }

        private static string GetString(int id)
        {
            return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
        }

        /// <summary>
        /// Passed by ref so that each parse step advances the one shared position instead of a
        /// copy.
        /// </summary>
        private struct LineCursor
        {
            public int currentCharIndex;
            public int maxIndex;
            public char[] chars;
        }
    }
}

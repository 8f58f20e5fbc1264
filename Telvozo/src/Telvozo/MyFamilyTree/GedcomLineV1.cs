/*
 * Splits one text line of a GEDCOM-style file into a numeric level, an optional cross-reference
 * id, a tag, and either a pointer or a free data value. Parse first copies the line, minus control
 * characters, into a static buffer. Four scanners then pass a cursor along that buffer in order,
 * each starting where the previous one stopped, and slice raw text into the *String properties.
 * The Parse* converters then trim, normalize or replace that raw text into the plain properties,
 * and IsRecord and IsPointer are derived last. Malformed pieces reset every text field through
 * Initialize, while exceptions are logged and make Parse return false.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    public partial class GedcomLineV1
    {
        /// <summary>
        /// Working buffer of 4096 chars that every instance shares, filled by SanitizeChars on each
        /// Parse; a line that keeps more characters than this throws, which Parse catches and turns
        /// into false.
        /// </summary>
        private static readonly char[] chars;

        /// <summary>
        /// Null until a level string parses as an integer.
        /// </summary>
        private int? mintLevel;
        /// <summary>
        /// The *_Text fields hold raw slices of the line; their siblings without the suffix hold
        /// the trimmed or converted values built from them.
        /// </summary>
        private string mintLevel_Text;
        private string mTag;
        private string mTag_Text;
        private string mstrData;
        private string mstrData_Text;
        private string mstrXRefId;
        private string mstrXRefId_Text;
        private string mstrXRefPointer;
        /// <summary>
        /// Set from the string table only when a '*' or '?' follows a pointer, and empty otherwise.
        /// </summary>
        private string mstrXRefPointerStatus;
        private string mstrXRefPointerString;
        private bool mblnIsPointer;
        private bool mblnIsRecord;

        /// <summary>
        /// Scan state passed by ref so each scanner advances the same cursor.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct ClassState
        {
            /// <summary>
            /// Next buffer position to read.
            /// </summary>
            public int intCurrentCharIndex;
            /// <summary>
            /// Exclusive end of the valid characters, as returned by SanitizeChars.
            /// </summary>
            public int intMaxIndex;
            public char[] chars;
        }

        public int? Level {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{ return this.mintLevel;}

            [MethodImpl(MethodImplOptions.NoInlining)]
            set{ this.mintLevel = value;}
        }

        public string LevelString {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{ return this.mintLevel_Text;}

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set{ this.mintLevel_Text = value;}
        }

        public string Tag {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{ return this.mTag;}

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set{ this.mTag = value;}
        }

        public string TagString {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{ return this.mTag_Text;}

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set{ this.mTag_Text = value;}
        }

        public string Data {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{ return this.mstrData;}

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set{ this.mstrData = value;}
        }

        public string DataString {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{ return this.mstrData_Text;}

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set{ this.mstrData_Text = value;}
        }

        public string XRefId {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{ return this.mstrXRefId;}

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set{ this.mstrXRefId = value;}
        }

        public string XRefIdString {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{ return this.mstrXRefId_Text;}

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set{ this.mstrXRefId_Text = value;}
        }

        public string XRefPointer {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{ return this.mstrXRefPointer;}

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set{ this.mstrXRefPointer = value;}
        }

        public string XRefPointerStatus {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{ return this.mstrXRefPointerStatus;}

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set{ this.mstrXRefPointerStatus = value;}
        }

        public string XRefPointerString {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{ return this.mstrXRefPointerString;}

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set{ this.mstrXRefPointerString = value;}
        }

        public bool IsPointer {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{ return this.mblnIsPointer;}

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set{ this.mblnIsPointer = value;}
        }

        public bool IsRecord {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{ return this.mblnIsRecord;}

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set{ this.mblnIsRecord = value;}
        }

        /// <summary>
        /// Returns true even when a piece is malformed, because malformed pieces only empty the
        /// fields; false comes only from an exception, after which all text fields are empty too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Parse(string text)
        {
            ClassState state = default(ClassState);
            try
            {
                // Resets every text field first, so values from a previous line never survive into
                // this one.
                Initialize();

                state.intMaxIndex = SanitizeChars(text);
                state.intCurrentCharIndex = 0;
                state.chars = chars;

                // The four scanners must run in this order, since each one starts from the cursor
                // left by the one before it.
                ParseLevelString(ref state);
                ParseXRefIdString(ref state);
                ParseTagString(ref state);
                ParseXRefPointerString(ref state);

                // The converters read only the *String properties, so they must run after all
                // scanning is done.
                ParseLevel();
                ParseTag();
                ParseXRefId();
                ParseXRefPointer();
                ParseData();

                // A line is a record only at level 0 with an id, e.g. "0 @I1@ INDI"; a pointer is
                // any non-empty XRefPointer.
                IsRecord = Level == 0 && !IsNothing(XRefId);
                IsPointer = !IsNothing(XRefPointer);

                // Wipes only the part of the shared buffer this line used.
                Array_Clear(chars, 0, state.intMaxIndex);
                return true;
            }
            catch(Exception ex)
            {
                Logger.Log(ex, true);
                // The failure point is unknown here, so the whole buffer is wiped.
                Array_Clear(chars, 0, chars.Length);
                Initialize();
                return false;
            }
        }

        /// <summary>
        /// Returns the count of kept characters, which becomes the scan end; a null input gives 0,
        /// so every scanner returns at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int SanitizeChars(object value)
        {
            // TrimStart with an empty char array strips leading white space, tabs included.
            if(value != null)
                value = String_TrimStart(value, new char[0]);
            if(value == null)
                return 0;

            // Write position in the buffer, lagging the read index by one for each dropped
            // character; "1 NAME\r\n" keeps 6 characters.
            int intIndex = 0;
            string text = (string) value;
            for(int index = 0; index < String_Len(text); index++)
            {
                char lchChar = String_AscW(text, index);

                // control characters other than tab are dropped
                if((lchChar >= '\u0001' && lchChar <= '\u001F' && lchChar != '\t') || lchChar == '\u007F')
                    continue;

                // a byte order mark becomes a word joiner
                if(lchChar == '\uFEFF')
                    chars[intIndex++] = '\u2060';
                else
                    chars[intIndex++] = lchChar;
            }
            // U+0000 is not in the dropped range and is kept.
            return intIndex;
        }

        /// <summary>
        /// Leaves IsRecord and IsPointer untouched; Parse sets those itself after a successful
        /// scan.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialize()
        {
            Level = default(int?);
            XRefId = string.Empty;
            Tag = string.Empty;
            XRefPointer = string.Empty;
            XRefPointerStatus = string.Empty;
            this.Data = string.Empty;
            LevelString = string.Empty;
            XRefIdString = string.Empty;
            TagString = string.Empty;
            XRefPointerString = string.Empty;
            DataString = string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GedcomLineV1()
        {
            DebugProtection();
            CheckForSequenceAttribute(this);
        }

        internal static void CheckForSequenceAttribute(object instance)
        {
        }

        /// <summary>
        /// Allocates the shared buffer once per process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static GedcomLineV1()
        {
            DebugProtection();
            chars = new char[4096];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseLevelString(ref ClassState state)
        {
            if(state.intCurrentCharIndex >= state.intMaxIndex)
                return;

            int start = state.intCurrentCharIndex;
            char currentChar = state.chars[state.intCurrentCharIndex];

            // Starting spaces stay inside the slice because start is not moved; int.TryParse
            // accepts leading and trailing white space, so ParseLevel still works.
            while(currentChar == ' ' && state.intCurrentCharIndex < state.intMaxIndex)
            {
                currentChar = state.chars[state.intCurrentCharIndex];
                state.intCurrentCharIndex++;
            }

            // The level runs up to the first space, and the cursor stops on that space.
            // For "0 @I1@ INDI" this gives LevelString "0" and leaves the cursor on the
            // space at index 1.
            while(state.intCurrentCharIndex < state.intMaxIndex && state.chars[state.intCurrentCharIndex] != ' ')
                state.intCurrentCharIndex++;
            LevelString = new string(state.chars, start, state.intCurrentCharIndex - start);
        }

        /// <summary>
        /// An id is optional: when the next non-space character is not '@', the cursor goes back to
        /// start so the tag scanner sees the same text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseXRefIdString(ref ClassState state)
        {
            if(state.intCurrentCharIndex >= state.intMaxIndex)
                return;

            int start = state.intCurrentCharIndex;
            char currentChar = state.chars[state.intCurrentCharIndex];

            while(currentChar == ' ' && state.intCurrentCharIndex < state.intMaxIndex)
            {
                currentChar = state.chars[state.intCurrentCharIndex];
                state.intCurrentCharIndex++;
            }

            if(currentChar != '@')
            {
                state.intCurrentCharIndex = start;
                return;
            }

            // Moves past the opening '@' and reads until an '@' has been read, leaving the cursor
            // just after it; for "0 @I1@ INDI" the slice is " @I1@" and the cursor stops at 6.
            state.intCurrentCharIndex++;
            currentChar = state.chars[state.intCurrentCharIndex];
            state.intCurrentCharIndex++;

            while(currentChar != '@' && state.intCurrentCharIndex < state.intMaxIndex)
            {
                currentChar = state.chars[state.intCurrentCharIndex];
                state.intCurrentCharIndex++;
            }

            // An id with nothing after it, or one never closed before the end, resets every field;
            // the later scanners then return at once because the cursor sits at the end.
            if(state.intMaxIndex == state.intCurrentCharIndex)
            {
                Initialize();
                return;
            }

            XRefIdString = new string(state.chars, start, state.intCurrentCharIndex - start);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseTagString(ref ClassState state)
        {
            if(state.intCurrentCharIndex >= state.intMaxIndex)
                return;

            int start = state.intCurrentCharIndex;
            char currentChar = state.chars[state.intCurrentCharIndex];

            while(currentChar == ' ' && state.intCurrentCharIndex < state.intMaxIndex)
            {
                currentChar = state.chars[state.intCurrentCharIndex];
                state.intCurrentCharIndex++;
            }

            // The loop reads before advancing, so the cursor ends one past the space after the
            // tag: "1 FAMC @F2@" gives TagString " FAMC " and leaves the cursor at 7, on '@'.
            while(currentChar != ' ' && state.intCurrentCharIndex < state.intMaxIndex)
            {
                currentChar = state.chars[state.intCurrentCharIndex];
                state.intCurrentCharIndex++;
            }

            TagString = new string(state.chars, start, state.intCurrentCharIndex - start);
        }

        /// <summary>
        /// Treats what remains as a pointer only if it is one '@'-delimited token, optionally
        /// followed by spaces and '*' or '?' markers; anything else becomes DataString.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseXRefPointerString(ref ClassState state)
        {
            if(state.intCurrentCharIndex >= state.intMaxIndex)
                return;

            int start = FindFirstNonSpaceIndex(ref state);
            int end = FindLastSignificantIndex(ref state);

            // A pointer needs at least "@x@" between start and end, '@' at both ends, and a helper
            // result of 0 for the inner range.
            if(end - start < 2
                || state.chars[start] != '@'
                || state.chars[end] != '@'
                || StringExtensions.IndexOfWithEscape(state.chars, start + 1, end - 1, '@') != 0)
            {
                // The data is the rest of the line from the cursor: "2 NAME John /Doe/" gives
                // "John /Doe/".
                DataString = new string(state.chars, state.intCurrentCharIndex, state.intMaxIndex - state.intCurrentCharIndex);
                return;
            }

            // The slice runs to the line end, so trailing spaces and markers remain part of
            // XRefPointerString; "1 FAMC @F2@" gives "@F2@".
            XRefPointerString = new string(state.chars, state.intCurrentCharIndex, state.intMaxIndex - state.intCurrentCharIndex);

            // Walks right to left over what follows the closing '@', so when several markers
            // appear, the one nearest the '@' is assigned last and sets the status.
            for(int index = state.intMaxIndex - 1; index > end; index--)
            {
                char currentChar = state.chars[index];
                if(currentChar == '*')
                    XRefPointerStatus = (string) ToWin32GedcomLiteral(46972);
                else if(currentChar == '?')
                    XRefPointerStatus = (string) ToWin32GedcomLiteral(44314);
            }
        }

        /// <summary>
        /// Falls back to the cursor when only spaces remain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int FindFirstNonSpaceIndex(ref ClassState state)
        {
            int index = state.intCurrentCharIndex;
            while(index < state.intMaxIndex)
            {
                if(state.chars[index] != ' ')
                    return index;
                index++;
            }
            return state.intCurrentCharIndex;
        }

        /// <summary>
        /// Skips trailing spaces and '*' and '?' markers to find the closing '@' candidate; it
        /// falls back to the last character when nothing else is found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int FindLastSignificantIndex(ref ClassState state)
        {
            int index = state.intMaxIndex - 1;
            while(index >= state.intCurrentCharIndex)
            {
                char currentChar = state.chars[index];
                if(currentChar != ' ' && currentChar != '*' && currentChar != '?')
                    return index;
                index--;
            }
            return state.intMaxIndex - 1;
        }

        /// <summary>
        /// A non-numeric level empties every text field and leaves Level null, so the later
        /// converters yield empty values and IsRecord is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseLevel()
        {
            int level;
            if(int.TryParse(LevelString, out level))
                Level = level;
            else
                Initialize();
        }

        /// <summary>
        /// Trims and applies Unicode normalization form C, so composed and decomposed spellings of
        /// a tag compare equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseTag()
        {
            string text = TagString;
            Tag = text == null ? null : (string) String_Normalize(String_Trim(text), NormalizationForm.FormC);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseXRefId()
        {
            string text = XRefIdString;
            XRefId = text == null ? null : (string) String_Trim(text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseXRefPointer()
        {
            string text = XRefPointerString;
            XRefPointer = text == null ? null : (string) String_Trim(text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseData()
        {
            string text = DataString;
            // Replaces every occurrence of one string-table text with another throughout the data.
            this.Data = text == null ? null : (string) String_Replace(text, ToWin32GedcomLiteral(64918), ToWin32GedcomLiteral(64926));
        }

        /// <summary>
        /// Casts to string, so only null or empty counts as nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNothing(object objValue)
        {
            return string.IsNullOrEmpty((string) objValue);
        }

        /// <summary>
        /// The String_* and Array_* helpers below are thin wrappers that cast object arguments and
        /// call the matching framework member.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Array_Clear(object Array, int Index, int Length)
        {
            System.Array.Clear((System.Array) Array, Index, Length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object String_TrimStart(object str, object TrimChars)
        {
            return ((string) str).TrimStart((char[]) TrimChars);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char String_AscW(object String, int CharIndex)
        {
            return ((string) String)[CharIndex];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int String_Len(object String)
        {
            return ((string) String).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DebugProtection()
        {
            Startup.Bootstrapper.Initialize();
        }

        /// <summary>
        /// Looks up a display string by numeric id in the program's string table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToWin32GedcomLiteral(int a)
        {
            return Localization3.StringTable.GetString(a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object String_Trim(object str)
        {
            return ((string) str).Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object String_Normalize(object String, NormalizationForm NormalizationForm)
        {
            return ((string) String).Normalize(NormalizationForm);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object String_Replace(object str, object Find, object Replacement)
        {
            return ((string) str).Replace((string) Find, (string) Replacement);
        }
    }
}

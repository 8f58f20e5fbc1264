/*
 * Splits one GEDCOM-style text line of the form "level [@xref@] tag [value]" into fields kept by
 * GedcomLineBase. Parse first copies the line into a static 4096-character buffer through
 * FillBuffer, which drops control characters. A ParseCursor then walks that buffer through
 * ParseLevel, ParseXRefId, ParseTag and ParseValue, in that order, and each step starts where the
 * previous one stopped. The raw tokens are then converted and trimmed by ConvertLevel,
 * NormalizeTag, NormalizeXRefId, NormalizeXRefPointer and BuildData. The buffer is static, so
 * every instance shares it, and Parse clears it after each line; on any exception Parse logs it
 * and returns false.
 */
namespace MyFamilyTree.Serialization
{
    using Telvozo.Authentication;
    using MyFamilyTree.Classes;
    using MyFamilyTree.Messages;
    using MyFamilyTree.Workers;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Telvozo.Stubs;

    internal class GedcomLineParser : GedcomLineBase
    {
        /// <summary>
        /// Holds the scan state: m_ClientGetter is the next index to read, m_CreatorGetter is the
        /// exclusive end (the count of characters FillBuffer kept) and poolGetter is the buffer. It
        /// is passed by ref, so each parse step moves the same position forward.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct ParseCursor
        {
            public int m_ClientGetter;
            public int m_CreatorGetter;
            public char[] poolGetter;
        }

        /// <summary>
        /// The 4096-character work buffer created by the static constructor. A line that keeps more
        /// characters than this makes FillBuffer throw an index exception, which Parse catches and
        /// turns into a false result.
        /// </summary>
        private static readonly object prototypeService;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Parse(string line)
        {
            ParseCursor filter = default;
            try
            {
                SetSchema();
                // The number of characters copied into the buffer becomes the exclusive end of the
                // scan.
                filter.m_CreatorGetter = RateSupportedMessage(line);
                filter.m_ClientGetter = 0;
                filter.poolGetter = (char[])prototypeService;
                ParseLevel(ref filter);
                ParseXRefId(ref filter);
                ParseTag(ref filter);
                ParseValue(ref filter);
                ConvertLevel();
                NormalizeTag();
                NormalizeXRefId();
                NormalizeXRefPointer();
                BuildData();
                int? level = Level;
                // `&` binds tighter than `&&`, so this is true only when Level has the value 0 and
                // DefineSchema returns a non-empty string.
                IncludeSchema(level.GetValueOrDefault() == 0 & level.HasValue && !InstantiateSupportedMessage(DefineSchema()));
                InstantiateSchema(!InstantiateSupportedMessage(ManageSchema()));
                // Wipes the characters this line wrote, so the shared buffer holds none of them
                // when the next line is parsed.
                ForgotSupportedMessage(prototypeService, 0, filter.m_CreatorGetter);
                return true;
            }
            catch (Exception ex)
            {
                global::Telvozo.MyFamilyTree.Logger.Log(ex, true);
                // The written length may be unknown after a failure, so the whole buffer is
                // cleared.
                ForgotSupportedMessage(prototypeService, 0, 4096);
                SetSchema();
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int FillBuffer(object key)
        {
            // TrimStart with an empty character array removes leading white space. A null line
            // yields length 0, so every parse step returns at once.
            key = key != null ? CalculateSupportedMessage(key, new char[0]) : null;
            if (key == null)
            {
                return 0;
            }

            // The `num` index counts only the characters kept. A U+FEFF character is stored as
            // U+2060 rather than dropped.
            int num = 0;
            string s = (string)key;
            for (int i = 0; i < CountSupportedMessage(s); i++)
            {
                char c = InvokeSupportedMessage(s, i);
                // Skips U+0001 to U+001F except tab, and also U+007F. U+0000 is kept.
                if ((c >= '\u0001' && c <= '\u001F' && c != '\t') || c == '\u007F')
                {
                    continue;
                }

                ((char[])prototypeService)[num++] = c == '\uFEFF' ? '\u2060' : c;
            }

            return num;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GedcomLineParser()
        {
            RegisterSupportedMessage();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static GedcomLineParser()
        {
            RegisterSupportedMessage();
            prototypeService = new char[4096];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseLevel(ref ParseCursor asset)
        {
            if (asset.m_ClientGetter >= asset.m_CreatorGetter)
            {
                return;
            }

            // Worked case for "0 HEAD": the first loop does not run because c is '0'. The second
            // loop reads index 0 and then index 1, which is a space, and stops with the cursor at
            // 2. The token is therefore "0 ", including the space; int.TryParse in ConvertLevel
            // accepts trailing white space.
            int num = asset.m_ClientGetter;
            char c = asset.poolGetter[asset.m_ClientGetter];
            while (c == ' ' && asset.m_ClientGetter < asset.m_CreatorGetter)
            {
                c = asset.poolGetter[asset.m_ClientGetter];
                asset.m_ClientGetter++;
            }

            while (c != ' ' && asset.m_ClientGetter < asset.m_CreatorGetter)
            {
                c = asset.poolGetter[asset.m_ClientGetter];
                asset.m_ClientGetter++;
            }

            ReflectSchema(new string(asset.poolGetter, num, asset.m_ClientGetter - num));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseXRefId(ref ParseCursor spec)
        {
            if (spec.m_ClientGetter >= spec.m_CreatorGetter)
            {
                return;
            }

            int num = spec.m_ClientGetter;
            char c = spec.poolGetter[spec.m_ClientGetter];
            while (c == ' ' && spec.m_ClientGetter < spec.m_CreatorGetter)
            {
                c = spec.poolGetter[spec.m_ClientGetter];
                spec.m_ClientGetter++;
            }

            // Without a leading '@' the cursor goes back to where this step began, so ParseTag
            // sees the same spaces again.
            if (c != '@')
            {
                spec.m_ClientGetter = num;
                return;
            }

            // Steps past the opening '@' and reads the first character of the id before searching
            // for the closing '@'.
            spec.m_ClientGetter++;
            c = spec.poolGetter[spec.m_ClientGetter];
            spec.m_ClientGetter++;
            while (c != '@' && spec.m_ClientGetter < spec.m_CreatorGetter)
            {
                c = spec.poolGetter[spec.m_ClientGetter];
                spec.m_ClientGetter++;
            }

            // If the search reached the end of the line without stopping early, no id is stored
            // and SetSchema is called instead.
            if (spec.m_CreatorGetter != spec.m_ClientGetter)
            {
                // For "0 @I1@ INDI" the scan starts at 2 and stops at 6, so "@I1@" is stored
                // together with both '@' characters.
                SearchSchema(new string(spec.poolGetter, num, spec.m_ClientGetter - num));
                return;
            }

            SetSchema();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseTag(ref ParseCursor res)
        {
            if (res.m_ClientGetter >= res.m_CreatorGetter)
            {
                return;
            }

            int num = res.m_ClientGetter;
            char c = res.poolGetter[res.m_ClientGetter];
            while (c == ' ' && res.m_ClientGetter < res.m_CreatorGetter)
            {
                c = res.poolGetter[res.m_ClientGetter];
                res.m_ClientGetter++;
            }

            while (c != ' ' && res.m_ClientGetter < res.m_CreatorGetter)
            {
                c = res.poolGetter[res.m_ClientGetter];
                res.m_ClientGetter++;
            }

            // In the same line the cursor starts on the space at 6, so the tag token is " INDI".
            // NormalizeTag trims it afterwards.
            ConnectSchema(new string(res.poolGetter, num, res.m_ClientGetter - num));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseValue(ref ParseCursor setup)
        {
            if (setup.m_ClientGetter >= setup.m_CreatorGetter)
            {
                return;
            }

            int num = FindFirstNonSpace(ref setup);
            int length = FindLastNonSpace(ref setup);
            // The value counts as a pointer only when the trimmed span is at least three
            // characters long, starts and ends with '@', and TextExtensions.ConcatList returns 0
            // for the inner span. For "1 FAMC @F1@", num is 7 and length is 10.
            if (length - num > 1
                && setup.poolGetter[num] == '@'
                && setup.poolGetter[length] == '@'
                && RevertSupportedMessage(setup.poolGetter, num + 1, length - 1, '@') == 0)
            {
                // Both branches store the whole remainder from the cursor, not the trimmed
                // num..length span.
                FillSchema(new string(setup.poolGetter, setup.m_ClientGetter, setup.m_CreatorGetter - setup.m_ClientGetter));
                return;
            }

            MoveSchema(new string(setup.poolGetter, setup.m_ClientGetter, setup.m_CreatorGetter - setup.m_ClientGetter));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int FindFirstNonSpace(ref ParseCursor item)
        {
            int location = item.m_ClientGetter;
            while (location < item.m_CreatorGetter)
            {
                if (item.poolGetter[location] != ' ')
                {
                    return location;
                }

                location++;
            }

            // If the rest of the line is all spaces, the cursor position itself is returned.
            return item.m_ClientGetter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int FindLastNonSpace(ref ParseCursor ident)
        {
            // Scans backwards and also skips '!' and '?', so "@F1@?" still ends on '@'. If nothing
            // qualifies, the last index of the line is returned.
            int num = ident.m_CreatorGetter - 1;
            while (num >= ident.m_ClientGetter)
            {
                char c = ident.poolGetter[num];
                if (c != ' ' && c != '!' && c != '?')
                {
                    return num;
                }

                num--;
            }

            return ident.m_CreatorGetter - 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertLevel()
        {
            int ast;
            // A level that is not an integer leaves Level unchanged and calls SetSchema. The
            // normalization steps after it still run.
            if (!int.TryParse(RunSchema(), out ast))
            {
                SetSchema();
                return;
            }

            Level = ast;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NormalizeTag()
        {
            var formitedfromvalueordefault = ResolveSchema();

            object otherone;
            if (formitedfromvalueordefault == null)
            {
                otherone = null;
            }
            else
            {
                object two = AssetSupportedCallback(formitedfromvalueordefault);
                if (two == null)
                {
                    otherone = null;
                }
                else
                {
                    // The tag is trimmed and then composed to Unicode form C. A null tag stays
                    // null.
                    otherone = PrepareSupportedCallback(two, System.Text.NormalizationForm.FormC);
                }
            }
            Tag = ((string)otherone);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NormalizeXRefId()
        {
            var formitedfromvalueordefault = ExcludeSchema();
            object otherone;
            if (formitedfromvalueordefault == null)
            {
                otherone = null;
            }
            else
            {
                otherone = AssetSupportedCallback(formitedfromvalueordefault);
            }
            // Only surrounding white space is removed. The '@' delimiters found by ParseXRefId
            // stay in place.
            RegisterSchema((string)otherone);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NormalizeXRefPointer()
        {
            var formitedfromvalueordefault = FlushSchema();
            object otherone;
            if (formitedfromvalueordefault == null)
            {
                otherone = null;
            }
            else
            {
                otherone = AssetSupportedCallback(formitedfromvalueordefault);
            }
            CustomizeSchema((string)otherone);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildData()
        {
            var formitedfromvalueordefault = NewSchema();
            object otherone;
            if (formitedfromvalueordefault == null)
            {
                otherone = null;
            }
            else
            {
                // Replaces every occurrence of one string, looked up by id through
                // ChangeSupportedCallback, with another one. A null data value skips the
                // replacement.
                otherone = DefineSupportedCallback(formitedfromvalueordefault, ChangeSupportedCallback(71616), ChangeSupportedCallback(71624));
            }
            Data = ((string)otherone);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RateSupportedMessage(object value)
        {
            return FillBuffer(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InstantiateSupportedMessage(object value)
        {
            return string.IsNullOrEmpty((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForgotSupportedMessage(object array, int index, int length)
        {
            // Sets the given range of the buffer to '\0'.
            Array.Clear((Array)array, index, length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool WriteSupportedMessage()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckSupportedMessage()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateSupportedMessage(object value, object trimChars)
        {
            return ((string)value).TrimStart((char[])trimChars);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char InvokeSupportedMessage(object value, int index)
        {
            return ((string)value)[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CountSupportedMessage(object value)
        {
            return ((string)value).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterSupportedMessage()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RevertSupportedMessage(object buffer, int start, int end, char marker)
        {
            return TextExtensions.ConcatList(buffer, start, end, marker);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AssetSupportedCallback(object value)
        {
            return ((string)value).Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrepareSupportedCallback(object value, System.Text.NormalizationForm form)
        {
            return ((string)value).Normalize(form);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChangeSupportedCallback(int id)
        {
            return CustomerCustomer.DeleteGenericInitializer(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DefineSupportedCallback(object value, object oldValue, object newValue)
        {
            return ((string)value).Replace((string)oldValue, (string)newValue);
        }
    }
}

#nullable disable
using System;
using System.Runtime.InteropServices;
using System.Text;
using ErrorReporting;
using Localization3;
using Parsing2;
using Startup;
using StringExtensions;

namespace Config.Parsing
{
    internal class TextSettingsParser : ParsedItem
    {
        /// <summary>
        /// Shared by every instance and resized in place, so two parses running at the same time
        /// would overwrite each other.
        /// </summary>
        private static object buffer;

        static TextSettingsParser()
        {
            Bootstrapper.Initialize();
            buffer = new char[ParsedItem.GetRevision()];
        }

        public TextSettingsParser()
        {
            InitializeLibrary();
        }

        public override bool Parse(string text)
        {
            try
            {
                Clear();
                var state = new ParseState();
                state.End = SanitizeText(text);
                state.Position = 0;
                state.Buffer = (char[])buffer;
                ReadTitle(ref state);
                ReadPath(ref state);
                ReadSummary(ref state);
                ReadValue(ref state);
                ApplyLevel();
                ApplyTag();
                ApplyNotes();
                ApplyUrl();
                ApplyData();
                // Marks a top-level record, level 0, that holds a reference.
                SetIsVisible(Level == 0 && !IsEmpty(GetNotes()));
                // Marks a line whose value is a pointer.
                SetIsEnabled(!IsEmpty(GetUrl()));
                // Clears only the part that was filled, so text from this line is not left in the
                // shared static buffer for the next call.
                ClearArray(buffer, 0, state.End);
                if (!Level.HasValue)
                {
                    return false;
                }

                // A line is accepted only when it has a level and a tag that is not blank.
                return !IsBlank(Tag);
            }
            catch (Exception ex)
            {
                ReportingService.SubmitLog(ex, true, null, null, null, null);
                // After a failure the whole buffer is cleared, because the position reached when
                // the exception was thrown is not known.
                Array.Clear((Array)buffer, 0, GetBufferSize());
                Clear();
                return false;
            }
        }

        private static int CopyToBuffer(object text)
        {
            if (text != null)
            {
                text = TrimStartChars(text, Array.Empty<char>());
            }

            if (text == null)
            {
                return 0;
            }

            int length = 0;
            string value = (string)text;
            for (int index = 0; index < GetLength(value); index++)
            {
                char current = value[index];
                // Grows the shared buffer to twice its size, copying what is already written and
                // keeping the stored size in step with the new array, so a line longer than the
                // buffer is never cut short.
                if (length >= GetBufferSize())
                {
                    var larger = new char[GetBufferSize() * 2];
                    Array.Copy((Array)buffer, 0, larger, 0, GetBufferSize());
                    ResizeBuffer(GetBufferSize() * 2);
                    buffer = larger;
                }

                if (current == '\t')
                {
                    ((char[])buffer)[length++] = current;
                }
                else if ((current >= '\u0001' && current <= '\u001F') || current == '\u007F')
                {
                    continue;
                }
                else if (current == '\uFEFF')
                {
                    ((char[])buffer)[length++] = '\u2060';
                }
                else
                {
                    ((char[])buffer)[length++] = current;
                }
            }

            return length;
        }

        private void ReadTitle(ref ParseState state)
        {
            if (state.Position >= state.End)
            {
                return;
            }

            int start = state.Position;
            char current = state.Buffer[state.Position];
            // The loop reads the character and then moves forward, so the position ends one past
            // the space or word that stopped it, and the slice taken below includes that
            // character.
            while (current == ' ' && state.Position < state.End)
            {
                current = state.Buffer[state.Position++];
            }

            while (current != ' ' && state.Position < state.End)
            {
                current = state.Buffer[state.Position++];
            }

            SetTitle(new string(state.Buffer, start, state.Position - start));
        }

        private void ReadPath(ref ParseState state)
        {
            if (state.Position >= state.End)
            {
                return;
            }

            int start = state.Position;
            char current = state.Buffer[state.Position];
            while (current == ' ' && state.Position < state.End)
            {
                current = state.Buffer[state.Position++];
            }

            // With no @ after the spaces the position goes back to where it was, so the following
            // read sees the same text and the reference stays unset.
            if (current != '@')
            {
                state.Position = start;
                return;
            }

            state.Position++;
            current = state.Buffer[state.Position++];
            while (current != '@' && state.Position < state.End)
            {
                current = state.Buffer[state.Position++];
            }

            // Reaching the end of the line without a closing @ clears everything parsed so far.
            if (state.End == state.Position)
            {
                Clear();
                return;
            }

            SetPath(new string(state.Buffer, start, state.Position - start));
        }

        private void ReadSummary(ref ParseState state)
        {
            if (state.Position >= state.End)
            {
                return;
            }

            int start = state.Position;
            char current = state.Buffer[state.Position];
            while (current == ' ' && state.Position < state.End)
            {
                current = state.Buffer[state.Position++];
            }

            while (current != ' ' && state.Position < state.End)
            {
                current = state.Buffer[state.Position++];
            }

            SetSummary(new string(state.Buffer, start, state.Position - start));
        }

        private void ReadValue(ref ParseState state)
        {
            if (state.Position >= state.End)
            {
                return;
            }

            int start = FindValueStart(ref state);
            int end = FindValueEnd(ref state);
            // Treated as a pointer only when the trimmed value begins and ends with @ and holds no
            // other @ between them; for example "@I12@" becomes a code and "@a@b@" stays a group.
            if (end - start > 1 && state.Buffer[start] == '@' && state.Buffer[end] == '@' && StringHelpers.CountCharBetween(state.Buffer, start + 1, end - 1, '@') == 0)
            {
                SetCode(new string(state.Buffer, state.Position, state.End - state.Position));
                return;
            }

            SetGroup(new string(state.Buffer, state.Position, state.End - state.Position));
        }

        private static int FindValueStart(ref ParseState state)
        {
            for (int index = state.Position; index < state.End; index++)
            {
                if (state.Buffer[index] != ' ')
                {
                    return index;
                }
            }

            return state.Position;
        }

        private static int FindValueEnd(ref ParseState state)
        {
            for (int index = state.End - 1; index >= state.Position; index--)
            {
                char current = state.Buffer[index];
                // Trailing !, * and ? are skipped along with spaces when looking for where the
                // value ends.
                if (current != ' ' && current != '!' && current != '*' && current != '?')
                {
                    return index;
                }
            }

            // An all-space value gives a start at the position and an end just before the end, so
            // the pointer test above fails.
            return state.End - 1;
        }

        private void ApplyLevel()
        {
            byte level;
            // The level must parse as a byte, 0 to 255; anything else, or no level at all, clears
            // the item and the line is rejected.
            if (byte.TryParse(GetTitle(), out level))
            {
                Level = level;
                return;
            }

            Clear();
        }

        private void ApplyTag()
        {
            string summary = GetSummary();
            // Normalized to form C so that tags which differ only in how their characters are
            // composed compare as equal.
            Tag = summary == null ? null : (string)NormalizeText(summary.Trim(), NormalizationForm.FormC);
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
            Data = group == null ? null : (string)ReplaceWith(group, GetResourceString(57794), GetResourceString(55490), StringComparison.Ordinal);
        }

        internal static int SanitizeText(object a)
        {
            return CopyToBuffer(a);
        }

        internal static bool IsEmpty(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }

        internal static void ClearArray(object a, int b, int c)
        {
            Array.Clear((Array)a, b, c);
        }

        internal static bool IsBlank(object a)
        {
            return string.IsNullOrWhiteSpace((string)a);
        }

        internal static int GetBufferSize()
        {
            return ParsedItem.GetRevision();
        }

        internal static object TrimStartChars(object a, object b)
        {
            return ((string)a).TrimStart((char[])b);
        }

        internal static void ResizeBuffer(int a)
        {
            ParsedItem.SetRevision(a);
        }

        internal static int GetLength(object a)
        {
            return ((string)a).Length;
        }

        internal static void InitializeLibrary()
        {
            Bootstrapper.Initialize();
        }

        internal static object NormalizeText(object a, NormalizationForm b)
        {
            return ((string)a).Normalize(b);
        }

        internal static object TrimText(object a)
        {
            return ((string)a).Trim();
        }

        internal static object GetResourceString(int a)
        {
            return StringTable.GetString(a);
        }

        internal static object ReplaceWith(object a, object b, object c, StringComparison d)
        {
            return StringHelpers.ReplaceWith((string)a, (string)b, (string)c, d);
        }

        [StructLayout(LayoutKind.Auto)]
        private struct ParseState
        {
            public int Position;
            public int End;
            public char[] Buffer;
        }
    }
}

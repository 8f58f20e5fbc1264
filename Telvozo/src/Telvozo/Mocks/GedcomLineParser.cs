/*
 * Splits a raw line into values held by GedcomLineBase. CleanLine filters the text into a static
 * 4096-char buffer shared by every instance. The Read methods then walk a LineCursor over that
 * buffer and hand each field's raw text to a base-class setter. Later steps read those values back
 * to parse the level, trim and NFC-compose the tag, trim two more values and build Data according
 * to the tag. The static constructor creates the split pattern and the buffer before any instance
 * uses them.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Telvozo.Mocks
{
    internal partial class GedcomLineParser : Telvozo.Authentication.GedcomLineBase
    {
        /// <summary>
        /// A compiled Regex built once from a keyed string; BuildData splits one tag's value with
        /// it.
        /// </summary>
        private static readonly object splitPattern;

        /// <summary>
        /// One char[4096] serves every instance; a cleaned line longer than that makes CleanLine
        /// throw IndexOutOfRangeException, which Parse catches.
        /// </summary>
        private static readonly object lineBuffer;

        /// <summary>
        /// Read through MapSetter; when it is true, BuildData appends a fixed string to Data before
        /// the value for two tags.
        /// </summary>
        private bool prefixAppendedText;

        private static int CleanLine(object instance)
        {
            if (instance != null)
            {
                instance = InstantiateDistributedMapping(instance, new char[0]);
            }
            if (instance == null)
            {
                return 0;
            }
            string text = (string)instance;
            char[] buffer = (char[])lineBuffer;
            int count = 0;
            for (int index = 0; index < CalculateDistributedMapping(text); index++)
            {
                char c = ForgotDistributedMapping(text, index);
                // Tab is tested first because it lies inside the control range that the next
                // branch drops.
                if (c == '\t')
                {
                    buffer[count++] = c;
                }
                else if ((c >= '\u0001' && c <= '\u001F') || c == '\u007F')
                {
                    // Other C0 control characters and DEL are skipped without being written, which
                    // shortens the count.
                    continue;
                }
                else if (c == '\uFEFF')
                {
                    // U+FEFF inside the line is written as U+2060 rather than being kept or
                    // dropped.
                    buffer[count++] = '\u2060';
                }
                else
                {
                    buffer[count++] = c;
                }
            }
            return count;
        }

        static GedcomLineParser()
        {
            InvokeDistributedMapping();
            splitPattern = new Regex((string)CountDistributedMapping(160186), RegexOptions.Compiled);
            lineBuffer = new char[0x1000];
        }

        public GedcomLineParser()
        {
            InvokeDistributedMapping();
        }

        /// <summary>
        /// For "0 HEAD" this stores "0 " and leaves Position at 2, including the separating space,
        /// which int.TryParse later accepts.
        /// </summary>
        private void ReadLevel(ref LineCursor value)
        {
            if (value.Position >= value.Length)
            {
                return;
            }
            int start = value.Position;
            char c = value.Buffer[value.Position];
            // The first pass re-reads the current char, so the two loops end with Position one
            // past the space that closes the token.
            while (c == ' ' && value.Position < value.Length)
            {
                c = value.Buffer[value.Position++];
            }
            while (c != ' ' && value.Position < value.Length)
            {
                c = value.Buffer[value.Position++];
            }
            ReflectSchema(new string(value.Buffer, start, value.Position - start));
        }

        private void ReadReference(ref LineCursor res)
        {
            if (res.Position >= res.Length)
            {
                return;
            }
            int start = res.Position;
            char c = res.Buffer[res.Position];
            while (c == ' ' && res.Position < res.Length)
            {
                c = res.Buffer[res.Position++];
            }
            if (c != '@')
            {
                // When there is no reference, Position is rewound so ReadTag reads the same text.
                res.Position = start;
                return;
            }
            res.Position++;
            c = res.Buffer[res.Position++];
            while (c != '@' && res.Position < res.Length)
            {
                c = res.Buffer[res.Position++];
            }
            while (c != ' ' && res.Position < res.Length)
            {
                c = res.Buffer[res.Position++];
            }
            // A line that ends right after the reference has no tag, so SetSchema is called
            // instead of storing the reference.
            if (res.Length == res.Position)
            {
                SetSchema();
                return;
            }
            SearchSchema(new string(res.Buffer, start, res.Position - start));
        }

        /// <summary>
        /// Uses the same scan as ReadLevel; at the end of the line the token has no trailing space,
        /// as in "INDI".
        /// </summary>
        private void ReadTag(ref LineCursor setup)
        {
            if (setup.Position >= setup.Length)
            {
                return;
            }
            int start = setup.Position;
            char c = setup.Buffer[setup.Position];
            while (c == ' ' && setup.Position < setup.Length)
            {
                c = setup.Buffer[setup.Position++];
            }
            while (c != ' ' && setup.Position < setup.Length)
            {
                c = setup.Buffer[setup.Position++];
            }
            ConnectSchema(new string(setup.Buffer, start, setup.Position - start));
        }

        /// <summary>
        /// first and last bound the value without its spaces, but the stored text runs from
        /// Position to the end; TrimExcluded and TrimFlushed trim it later.
        /// </summary>
        private void ReadValue(ref LineCursor info)
        {
            if (info.Position >= info.Length)
            {
                return;
            }
            int first = FindValueStart(ref info);
            int last = FindValueEnd(ref info);
            // Needs at least one char between two '@' ends, so "@F1@" can match while "@@" goes to
            // MoveSchema.
            if (last - first > 1
                && info.Buffer[first] == '@'
                && info.Buffer[last] == '@'
                && RegisterDistributedMapping(info.Buffer, first + 1, last - 1, '@') == 0)
            {
                FillSchema(new string(info.Buffer, info.Position, info.Length - info.Position));
            }
            else
            {
                MoveSchema(new string(info.Buffer, info.Position, info.Length - info.Position));
            }
        }

        /// <summary>
        /// Falls back to Position when only spaces remain.
        /// </summary>
        private static int FindValueStart(ref LineCursor asset)
        {
            int index = asset.Position;
            while (index < asset.Length)
            {
                if (asset.Buffer[index] != ' ')
                {
                    return index;
                }
                index++;
            }
            return asset.Position;
        }

        /// <summary>
        /// Scans from the end back to Position; if only spaces remain, the result is Length - 1.
        /// </summary>
        private static int FindValueEnd(ref LineCursor last)
        {
            int index = last.Length - 1;
            while (index >= last.Position)
            {
                if (last.Buffer[index] != ' ')
                {
                    return index;
                }
                index--;
            }
            return last.Length - 1;
        }

        /// <summary>
        /// int.TryParse allows surrounding white space, so "0 " parses to 0, while text such as "A"
        /// calls SetSchema instead of setting Level.
        /// </summary>
        private void ApplyLevel()
        {
            int level;
            if (int.TryParse(this.RunSchema(), out level))
            {
                this.Level = new int?(level);
            }
            else
            {
                this.SetSchema();
            }
        }

        /// <summary>
        /// Null stays null; any other tag is trimmed and NFC-composed so that BuildData's ordinal
        /// comparisons see a single form of it.
        /// </summary>
        private void NormalizeTag()
        {
            string text = this.ResolveSchema();
            object obj1;
            if (text == null)
            {
                obj1 = null;
            }
            else
            {
                obj1 = RevertDistributedMapping(text);
                if (obj1 != null)
                {
                    obj1 = AssetDistributedAccount(obj1, NormalizationForm.FormC);
                }
            }
            this.Tag = (string)obj1;
        }

        /// <summary>
        /// Null passes through; otherwise surrounding white space is trimmed before the value is
        /// stored back, and TrimFlushed does the same for its own value.
        /// </summary>
        private void TrimExcluded()
        {
            object obj1 = this.ExcludeSchema();
            if (obj1 == null)
            {
                obj1 = null;
            }
            else
            {
                obj1 = RevertDistributedMapping(obj1);
            }
            this.RegisterSchema((string)obj1);
        }

        private void TrimFlushed()
        {
            object obj1 = this.FlushSchema();
            if (obj1 == null)
            {
                obj1 = null;
            }
            else
            {
                obj1 = RevertDistributedMapping(obj1);
            }
            this.CustomizeSchema((string)obj1);
        }

        /// <summary>
        /// Chooses one of three cases by Tag: one tag splits the value and appends every part, two
        /// tags append the whole value, and any other tag overwrites Data.
        /// </summary>
        private void BuildData()
        {
            string tag = this.Tag;
            if (PrepareDistributedAccount(tag, CountDistributedMapping(54042)))
            {
                object value = this.NewSchema();
                // A null value yields no parts, which leaves Data unchanged.
                string[] parts = value == null ? new string[0] : (string[])ChangeDistributedAccount(splitPattern, value);
                for (int index = 0; index < parts.Length; index++)
                {
                    string part = parts[index];
                    // Parts are joined with no separator, and each one gets the same replacement
                    // used in the other branches.
                    this.Data = (string)DeleteDistributedAccount(this.Data, DefineDistributedAccount(part, CountDistributedMapping(71616), CountDistributedMapping(71624)));
                }
                return;
            }
            if (PrepareDistributedAccount(tag, CountDistributedMapping(157804)) || PrepareDistributedAccount(tag, CountDistributedMapping(57942)))
            {
                if (MapSetter())
                {
                    // The prefix is added only while the flag set through ForgotSetter is true.
                    this.Data = (string)DeleteDistributedAccount(this.Data, CountDistributedMapping(35294));
                }
                string text = this.Data;
                object obj2 = this.NewSchema();
                if (obj2 == null)
                {
                    obj2 = null;
                }
                else
                {
                    obj2 = PatchDistributedAccount(obj2, CountDistributedMapping(71616), CountDistributedMapping(71624));
                }
                // The value is appended after any existing Data rather than replacing it.
                this.Data = (string)DeleteDistributedAccount(text, obj2);
                return;
            }
            object obj3 = this.NewSchema();
            if (obj3 == null)
            {
                obj3 = null;
            }
            else
            {
                obj3 = PatchDistributedAccount(obj3, CountDistributedMapping(71616), CountDistributedMapping(71624));
            }
            // Data is replaced here, so any earlier Data is lost, and a null value sets Data to
            // null.
            this.Data = (string)obj3;
        }
    }
}

/*
 * Parses one text line made of a level, an optional @-delimited reference, a tag and a value. The
 * line is first cleaned into a shared static buffer, then read field by field with a cursor. The
 * fields are then turned into Level, Tag and Data, and two flags are set from the stored values.
 * MapSetter and ForgotSetter read and write the flag that BuildData checks before it adds a prefix
 * to Data.
 */
using System;
using Telvozo.Authentication;
using MyFamilyTree.Classes;

namespace Telvozo.Mocks
{
    internal partial class GedcomLineParser
    {
        internal bool MapSetter()
        {
            return this.prefixAppendedText;
        }

        internal void ForgotSetter(bool compareitem)
        {
            this.prefixAppendedText = compareitem;
        }

        public override bool Parse(string line)
        {
            LineCursor cursor = default(LineCursor);
            try
            {
                this.SetSchema();
                // Length counts only the characters CleanLine kept, which can be fewer than
                // line.Length because control characters are dropped.
                cursor.Length = WriteDistributedMapping(line);
                cursor.Position = 0;
                // The cursor reads the static buffer that CleanLine has just filled, so the
                // cleaning step must run before any Read step.
                cursor.Buffer = (char[])lineBuffer;
                // The order matters: each Read step starts at the Position the previous one left
                // behind.
                ReadLevel(ref cursor);
                ReadReference(ref cursor);
                ReadTag(ref cursor);
                ReadValue(ref cursor);
                // These steps run only after every field is read, and BuildData depends on the Tag
                // that NormalizeTag sets just before it.
                ApplyLevel();
                NormalizeTag();
                TrimExcluded();
                TrimFlushed();
                BuildData();
                int? level = this.Level;
                // A null Level makes level == 0 false, so only a level-0 line with a non-empty
                // DefineSchema value passes true.
                this.IncludeSchema(level == 0 && !CheckDistributedMapping(this.DefineSchema()));
                this.InstantiateSchema(!CheckDistributedMapping(this.ManageSchema()));
                // Only the characters written for this line are cleared, so the shared buffer
                // holds none of the line after Parse returns.
                RateDistributedMapping(lineBuffer, 0, cursor.Length);
                return true;
            }
            catch (Exception thrown)
            {
                Telvozo.MyFamilyTree.Logger.Log(thrown, true);
                // After an exception the used length may not be known, so the whole 4096-char
                // buffer is cleared.
                RateDistributedMapping(lineBuffer, 0, 4096);
                this.SetSchema();
                return false;
            }
        }
    }
}

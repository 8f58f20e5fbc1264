/*
 * Builds family-tree model objects from GEDCOM-style lines, reading the current line through the
 * shared m_ObjectSchema. ConnectFilter, RestartFilter, AddFilter and PrintFilter use only that one
 * line's value and leave the cursor where it is. NewFilter and MoveFilter walk the lines that
 * follow. They advance with NewSupportedExporter while ResolveSupportedExporter is true and
 * codeService is false, and stop once GetFilter returns true for a level taken from their starting
 * line, so the cursor ends on a later line. MoveFilter calls RestartFilter while positioned on a
 * child line, so RestartFilter reads whichever line the walk has reached.
 */
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telvozo.Watchers
{
    internal partial class MethodCodeWatcher
    {
        /// <summary>
        /// Reads the current line's value as a CustomDate. A value that passes the
        /// SelectSupportedPool check becomes a text-only date whose text comes from a fixed table.
        /// A value that scores below 8 in the size check returns an empty CustomDate. Otherwise a
        /// final 'A', 'B' or 'F' sets About, Before or After, and year, month and day are cut from
        /// fixed positions in one of two layouts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static CustomDate ConnectFilter()
        {
            CustomDate connect;

            connect = new CustomDate();
            if (SelectSupportedPool(CreateSupportedPool(m_ObjectSchema), MapSupportedExporter(58828)))
            {
                // The descriptor is set to TextOnly before the table is searched, so a value that
                // matches no key still returns a text-only date with no text set here.
                LogoutSupportedPool(connect, DateDescriptor.TextOnly);
                string kelly;

                kelly = (string)ValidateSupportedPool(CreateSupportedPool(m_ObjectSchema));
                // Each branch compares the value with one looked-up key and stores a different
                // looked-up text; only the first match applies.
                if (ManageSupportedExporter(kelly, MapSupportedExporter(70988)))
                {
                    SetSupportedPool(connect, MapSupportedExporter(71252));
                }
                else if (ManageSupportedExporter(kelly, MapSupportedExporter(71010)))
                {
                    SetSupportedPool(connect, MapSupportedExporter(71272));
                }
                else if (ManageSupportedExporter(kelly, MapSupportedExporter(71032)))
                {
                    SetSupportedPool(connect, MapSupportedExporter(71292));
                }
                else if (ManageSupportedExporter(kelly, MapSupportedExporter(71044)))
                {
                    SetSupportedPool(connect, MapSupportedExporter(71322));
                }
                else if (ManageSupportedExporter(kelly, MapSupportedExporter(71066)))
                {
                    SetSupportedPool(connect, MapSupportedExporter(71344));
                }
                else if (ManageSupportedExporter(kelly, MapSupportedExporter(71090)))
                {
                    SetSupportedPool(connect, MapSupportedExporter(71366));
                }
                else if (ManageSupportedExporter(kelly, MapSupportedExporter(71114)))
                {
                    SetSupportedPool(connect, MapSupportedExporter(71388));
                }
                else if (ManageSupportedExporter(kelly, MapSupportedExporter(71134)))
                {
                    SetSupportedPool(connect, MapSupportedExporter(71406));
                }
                else if (ManageSupportedExporter(kelly, MapSupportedExporter(71146)))
                {
                    SetSupportedPool(connect, MapSupportedExporter(71450));
                }
                else if (ManageSupportedExporter(kelly, MapSupportedExporter(71164)))
                {
                    SetSupportedPool(connect, MapSupportedExporter(29332));
                }
                else if (ManageSupportedExporter(kelly, MapSupportedExporter(71180)))
                {
                    SetSupportedPool(connect, MapSupportedExporter(71466));
                }
                else if (ManageSupportedExporter(kelly, MapSupportedExporter(71204)))
                {
                    SetSupportedPool(connect, MapSupportedExporter(71488));
                }
                else if (ManageSupportedExporter(kelly, MapSupportedExporter(71228)))
                {
                    SetSupportedPool(connect, MapSupportedExporter(71510));
                }
                return connect;
            }

            // Values that fail this size test return the new, empty CustomDate, so the
            // fixed-position reads below are never attempted on them.
            if (ResolveSupportedPool(StartSupportedPool(CreateSupportedPool(m_ObjectSchema), new char[0])) < 8)
            {
                return connect;
            }

            char val;

            // Only the final character is tested; any other final character leaves the descriptor
            // at its default.
            val = System.Linq.Enumerable.Last((IEnumerable<char>)StartSupportedPool(CreateSupportedPool(m_ObjectSchema), new char[0]));
            if (val.Equals('A'))
            {
                LogoutSupportedPool(connect, DateDescriptor.About);
            }
            else
            {
                if (val.Equals('B'))
                {
                    LogoutSupportedPool(connect, DateDescriptor.Before);
                }
                else
                {
                    if (val.Equals('F'))
                    {
                        LogoutSupportedPool(connect, DateDescriptor.After);
                    }
                }
            }

            string year, month, day;

            // This second layout reads four fields, at offset 1 for 4, 6 for 4, 10 for 2 and 12
            // for 2, instead of the three fields at 0, 4 and 6 used by the plain layout.
            if (SelectSupportedPool(CreateSupportedPool(m_ObjectSchema), MapSupportedExporter(71532)))
            {
                string tail;

                year = (string)NewSupportedPool(CreateSupportedPool(m_ObjectSchema), 1, 4);
                tail = (string)NewSupportedPool(CreateSupportedPool(m_ObjectSchema), 6, 4);
                month = (string)NewSupportedPool(CreateSupportedPool(m_ObjectSchema), 10, 2);
                day = (string)NewSupportedPool(CreateSupportedPool(m_ObjectSchema), 12, 2);
                // A parsed year of 0 or less is stored as null rather than as zero; the day
                // follows the same rule.
                connect.StartYear = ((int)ReadSupportedPool(year) > 0) ? ((int)ReadSupportedPool(year)) : default(int?);
                MapSupportedPool(connect, ReadSupportedPool(month));
                connect.StartDay = (int)ReadSupportedPool(day) > 0 ? (int)ReadSupportedPool(day) : default(int?);
                // The text is rebuilt from the date, a looked-up string and tail, and then from a
                // further formatting of the date, while the parsed fields are still set.
                SetSupportedPool(connect, DisableSupportedPool(ManageSupportedPool(connect), MapSupportedExporter(71538), tail));
                SetSupportedPool(connect, CheckSupportedPool(VerifySupportedPool(RemoveSupportedPool()), WriteSupportedPool(LoginSupportedPool(connect))));
                // The fields are cleared only after the text has been built from them; in the
                // other order the text would be built from an empty date. Marking the date
                // TextOnly means this layout returns text alone.
                connect.StartDay = null;
                MapSupportedPool(connect, 0);
                connect.StartYear = null;
                LogoutSupportedPool(connect, DateDescriptor.TextOnly);
                return connect;
            }

            // Plain layout: a year of length 4 from offset 0, then a month and a day of length 2
            // from offsets 4 and 6, with the same zero-to-null rule for year and day.
            year = (string)NewSupportedPool(CreateSupportedPool(m_ObjectSchema), 0, 4);
            month = (string)NewSupportedPool(CreateSupportedPool(m_ObjectSchema), 4, 2);
            day = (string)NewSupportedPool(CreateSupportedPool(m_ObjectSchema), 6, 2);
            connect.StartYear = ((int)ReadSupportedPool(year) > 0) ? ((int)ReadSupportedPool(year)) : default(int?);
            MapSupportedPool(connect, ReadSupportedPool(month));
            connect.StartDay = (int)ReadSupportedPool(day) > 0 ? (int)ReadSupportedPool(day) : default(int?);
            return connect;
        }

        /// <summary>
        /// Parses the current value as four digits, hours then minutes, and returns that time on 1
        /// January of year 1. It returns null when the value, after trailing whitespace is trimmed,
        /// is not four characters long. For "1430", hours 14 and minutes 30 give 0001-01-01 14:30.
        /// Int32.Parse throws FormatException on non-digits, and nothing here catches it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static DateTime? RestartFilter()
        {
            DateTime? createTimeZone = null;
            // Only trailing whitespace is ignored by this test; the substrings read the untrimmed
            // Data, so "0905 " still gives 09 and 05.
            if (((GedcomLineBase)m_ObjectSchema).Data.TrimEnd().Length != 4)
            {
                return null;
            }
            var hour = ((GedcomLineBase)m_ObjectSchema).Data.Substring(0, 2);
            var minute = ((GedcomLineBase)m_ObjectSchema).Data.Substring(2, 2);
            var time = new DateTime(1, 1, 1);
            // AddHours and AddMinutes accept values past 23 or 59, so "2575" gives 25 hours plus
            // 75 minutes, which is 0001-01-02 02:15.
            time = time.AddHours(Int32.Parse(hour));
            time = time.AddMinutes(Int32.Parse(minute));
            createTimeZone = time;
            return createTimeZone;
        }

        /// <summary>
        /// Takes the pieces returned for the ',' separator and appends each one, passed through
        /// ValidateSupportedPool, to the Place's text. Every piece except the last is followed by a
        /// looked-up separator, so for three pieces the separator follows only the first two. An
        /// empty array leaves the Place as it was created.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Place AddFilter()
        {
            Place addPlace;

            addPlace = new Place();
            string[] names;
            int length; int count = 0;
            names = (string[])RateSupportedPool(CreateSupportedPool(m_ObjectSchema), new char[] { ',' });
            length = names.Length;
            while (count < length)
            {
                // The break on the last piece ends the loop before count++, so no separator is
                // added after the final piece.
                if (count == length - 1)
                {
                    ForgotSupportedPool(addPlace, AssetSupportedPool(InstantiateSupportedPool(addPlace), ValidateSupportedPool(names[count])));
                    break;
                }
                else
                {
                    ForgotSupportedPool(addPlace, DisableSupportedPool(InstantiateSupportedPool(addPlace), ValidateSupportedPool(names[count]), MapSupportedExporter(38380)));
                }

                count++;
            }
            return addPlace;
        }

        /// <summary>
        /// Fills a new Name from the current value. CalculateSupportedPool is set to false while
        /// InvokeSupportedPool writes the Name and to true afterwards; the second call must stay
        /// after the fill so the Name is returned with the flag true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Name PrintFilter()
        {
            Name createName;

            createName = new Name();
            CalculateSupportedPool(createName, false);
            InvokeSupportedPool(CreateSupportedPool(m_ObjectSchema), createName);
            CalculateSupportedPool(createName, true);

            return createName;
        }

        /// <summary>
        /// Joins the current value and the values of the lines that follow into one Note. Each
        /// matching line adds a looked-up separator, one for the first tag and another for the
        /// other two tags, then the line's value. The walk ends on codeService, on GetFilter for
        /// the starting level minus one, or on a line whose tag passes all three
        /// DefineSupportedPool checks, in which case m_SystemService is set false first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Note NewFilter()
        {
            int? setLevel;
            StringBuilder coder;
            string tag;
            // Level is nullable, so setLevel - 1 stays null when the line has no level.
            setLevel = ((GedcomLineBase)m_ObjectSchema).Level;
            coder = new StringBuilder((string)CreateSupportedPool(m_ObjectSchema));
            while (ResolveSupportedExporter())
            {
                if (codeService)
                {
                    break;
                }
                // The cursor moves before any test, so each pass examines the line after the one
                // the previous pass saw.
                NewSupportedExporter();
                if (GetFilter(setLevel - 1))
                {
                    break;
                }
                // The three checks use the same looked-up tags handled below; this exit happens
                // before the line's value is added.
                if (DefineSupportedPool(ReadSupportedExporter(m_ObjectSchema), MapSupportedExporter(70904))
                    && DefineSupportedPool(ReadSupportedExporter(m_ObjectSchema), MapSupportedExporter(70892))
                    && DefineSupportedPool(ReadSupportedExporter(m_ObjectSchema), MapSupportedExporter(55426)))
                {
                    m_SystemService = false;
                    break;
                }
                tag = (string)ReadSupportedExporter(m_ObjectSchema);
                // The first tag and the other two tags add different looked-up separators before
                // the value.
                if (ManageSupportedExporter(tag, MapSupportedExporter(70904)))
                {
                    CountSupportedPool(coder, MapSupportedExporter(29346));
                    CountSupportedPool(coder, CreateSupportedPool(m_ObjectSchema));
                }
                else if (ManageSupportedExporter(tag, MapSupportedExporter(70892)) || ManageSupportedExporter(tag, MapSupportedExporter(55426)))
                {
                    CountSupportedPool(coder, MapSupportedExporter(57972));
                    CountSupportedPool(coder, CreateSupportedPool(m_ObjectSchema));
                }
            }
            Note createNote = new Note();
            RegisterSupportedPool(createNote, coder.ToString());
            return createNote;
        }

        /// <summary>
        /// Builds a Fact from the current line and its direct children. The tag is stored through
        /// RevertSupportedPool, with two tags replaced by fixed looked-up texts, and the line's
        /// value and setup are stored too. Each child exactly one level deeper is routed by tag to
        /// a date reader, the time on the fact's date, another reader, the note list or a text
        /// field. Any other tag goes to VerifyFilter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Fact MoveFilter(FactType setup)
        {
            Fact createFact;
            int? _level;
            string txt;

            createFact = new Fact();
            _level = ((GedcomLineBase)m_ObjectSchema).Level;
            txt = (string)ReadSupportedExporter(m_ObjectSchema);
            if (ManageSupportedExporter(txt, MapSupportedExporter(70752)))
            {
                RevertSupportedPool(createFact, MapSupportedExporter(53478));
            }
            else if (ManageSupportedExporter(txt, MapSupportedExporter(70856)))
            {
                RevertSupportedPool(createFact, MapSupportedExporter(29310));
            }
            else
            {
                RevertSupportedPool(createFact, ReadSupportedExporter(m_ObjectSchema));
            }
            AssetSupportedMessage(createFact, CreateSupportedPool(m_ObjectSchema));
            PrepareSupportedMessage(createFact, setup);

            while (ResolveSupportedExporter())
            {
                if (codeService)
                {
                    break;
                }
                NewSupportedExporter();
                // This walk ends at GetFilter(_level) itself, while NewFilter passes one level
                // lower.
                if (GetFilter(_level))
                {
                    break;
                }
                // Lines more than one level deeper are passed over without their tag being read.
                if (((GedcomLineBase)m_ObjectSchema).Level != _level + 1)
                {
                    continue;
                }
                txt = (string)ReadSupportedExporter(m_ObjectSchema);
                if (ManageSupportedExporter(txt, MapSupportedExporter(54042)))
                {
                    // The date reader's result is stored on the fact.
                    DefineSupportedMessage(createFact, ChangeSupportedMessage());
                }
                else if (ManageSupportedExporter(txt, MapSupportedExporter(55618)))
                {
                    ((CustomDate)DeleteSupportedMessage(createFact)).StartTime = RestartFilter();
                }
                else if (ManageSupportedExporter(txt, MapSupportedExporter(71544)))
                {
                    // The result of PatchSupportedMessage is stored on the fact.
                    StopSupportedMessage(createFact, PatchSupportedMessage());
                }
                else if (ManageSupportedExporter(txt, MapSupportedExporter(55426)))
                {
                    ((NoteCollection)CancelSupportedPool(createFact)).Notes.Add((Note)CloneSupportedPool());
                }
                else if (ManageSupportedExporter(txt, MapSupportedExporter(58006)))
                {
                    // The field is set to empty when the child's value matches what
                    // ConcatSupportedMessage returns for this fact, and to the child's value
                    // otherwise.
                    PostSupportedMessage(createFact, ManageSupportedExporter(ConcatSupportedMessage(createFact), CreateSupportedPool(m_ObjectSchema)) ? string.Empty : CreateSupportedPool(m_ObjectSchema));
                }
                else
                {
                    // Any other tag at this level is passed to VerifyFilter with an empty string
                    // and null.
                    VerifyFilter(@"", null);
                }
            }
            return createFact;
        }
    }
}

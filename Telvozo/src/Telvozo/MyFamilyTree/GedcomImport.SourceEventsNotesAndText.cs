/*
 * Reads subordinate GEDCOM structures for source records: event lists with their date and place,
 * notes with continuation text and citations, and multi-line text values. Each reader takes the
 * current line's level from aesc and advances with MoveToNextLine. It stops when lines run out,
 * when aesl is set, or when LevelAtMost reports a line no deeper than the start, so it consumes
 * only its own sub-lines. ReadText serves the other two for PLAC values and note bodies, and
 * builds long values in the shared aesq builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    internal partial class GedcomImport
    {
        #region Subordinate

        private static void ReadEvent(ICollection<SourceDataEvent> events)
        {
            int? level = aesc.Level;
            // A comma-separated list such as "BIRT,DEAT" gives two descriptors, and each later
            // becomes its own event.
            string[] descriptors = aesc.Data.Split(new char[] { ',' });
            CustomDate customDate = new CustomDate();
            string place = string.Empty;

            while (HasMoreLines() && !aesl)
            {
                MoveToNextLine();

                // A line at the starting level or shallower belongs to the next structure.
                // Starting at level 1, level-2 DATE and PLAC lines are read and the next level-1
                // line ends the loop.
                if (LevelAtMost(level)) { break; }

                switch (aesc.Tag)
                {
                    case "DATE":
                        customDate = GedcomTypeHelper.ParseGedcomDate(aesc.Data);
                        // The descriptor set by ParseGedcomDate is overwritten, so event dates are
                        // always marked as a span.
                        customDate.DateDescriptor = DateDescriptor.Span;
                        break;
                    case "PLAC":
                        place = ReadText();
                        break;
                    default:
                        WriteLog("", null);
                        break;
                }
            }

            // All events from one record share the same CustomDate instance and place string.
            // EventType.EVEN is passed as the fallback for descriptor text.
            foreach (string str in descriptors)
            {
                SourceDataEvent sourceDataEvent = new SourceDataEvent();
                sourceDataEvent.Descriptor = ParseEnum<EventType>(str, EventType.EVEN);
                sourceDataEvent.DatePeriod = customDate;
                sourceDataEvent.Place = place;
                events.Add(sourceDataEvent);
            }
        }

        private static void ReadNote(object obj, ObjectBaseWithNote objNote)
        {
            int? level = aesc.Level;
            Note note = new Note();
            // The pointer is read before ReadText moves on to later lines.
            string str = aesc.XRefPointer;
            // ReadText consumes the note's own value plus the CONT/CONC lines directly under it.
            StringBuilder stringBuilder = new StringBuilder(ReadText());

            while (HasMoreLines() && !aesl)
            {
                MoveToNextLine();

                if (LevelAtMost(level)) { break; }

                switch (aesc.Tag)
                {
                    case GedcomTags.Continuation:
                        stringBuilder.AppendLine();
                        stringBuilder.Append(aesc.Data);
                        break;
                    case GedcomTags.Concatonation:
                        stringBuilder.Append(aesc.Data);
                        break;
                    case GedcomTags.Citation:
                        note.Citations.Citations.Add(importCitation((DataCollection)obj));
                        break;
                    case GedcomTags.Type:
                        // The flag is true only when the TYPE data equals GedcomTags.NoteChart
                        // followed by " Chart", ignoring case.
                        note.IsChartNote = string.Equals(aesc.Data, GedcomTags.NoteChart + " Chart", StringComparison.InvariantCultureIgnoreCase);
                        break;
                    default:
                        WriteLog("", null);
                        break;
                }
            }

            // A nonempty cross-reference pointer replaces the collected text. A note with neither
            // is dropped rather than added.
            string text = string.IsNullOrEmpty(str) ? stringBuilder.ToString() : str;
            if (!string.IsNullOrEmpty(text))
            {
                note.Text = text;
                objNote.Notes.Notes.Add(note);
            }
        }

        private static string ReadText()
        {
            int? level = aesc.Level;
            string text = aesc.Data;
            bool isMultiLine = false;

            while (HasMoreLines() && !aesl)
            {
                MoveToNextLine();

                if (LevelAtMost(level)) { break; }

                switch (aesc.Tag)
                {
                    case GedcomTags.Continuation:
                        if (!isMultiLine)
                        {
                            // On the first CONT or CONC, aesq is cleared and seeded with the
                            // opening value, so content left from an earlier call is not carried
                            // in.
                            aesq.Clear();
                            aesq.Append(text);
                            isMultiLine = true;
                        }
                        // CONT starts a new line before its data, while CONC joins it directly.
                        // From "abc", CONC "def" gives "abcdef" and CONT "def" gives "abc", a
                        // newline, then "def".
                        aesq.AppendLine();
                        aesq.Append(aesc.Data);
                        break;
                    case GedcomTags.Concatonation:
                        if (!isMultiLine)
                        {
                            aesq.Clear();
                            aesq.Append(text);
                            isMultiLine = true;
                        }
                        aesq.Append(aesc.Data);
                        break;
                    default:
                        // Any other tag clears aesg, which ends the loop below.
                        aesg = false;
                        break;
                }

                if (!aesg) { break; }
            }

            // A single-line value returns the original data without using aesq.
            return isMultiLine ? aesq.ToString() : text;
        }

        #endregion

    }
}

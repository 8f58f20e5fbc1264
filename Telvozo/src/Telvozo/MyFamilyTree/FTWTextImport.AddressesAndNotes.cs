/*
 * Reads GEDCOM sub-records for addresses, repositories, event lists and notes into the import's
 * model objects. Each method starts on the line that opens the record and uses that line's level
 * as its bound. It then steps through the following lines with MoveToNextLine until
 * LevelAtMost(contactLevel) holds, no lines remain, or levelZeroReached is set. The methods share
 * the static parser state currentLine, lineNumber and levelZeroReached, so each one returns with
 * currentLine on the line that ended its loop, for the caller to handle next. Tags a method does
 * not handle only lead to a WriteLog call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    internal partial class FTWTextImport
    {

        /// <summary>
        /// Fills an Address from an address record: the opening line's text becomes Line1, and only
        /// PHON, FAX, EMAIL and WWW sub-lines are stored. A non-empty TextSummary on entry is
        /// logged as a repeated address, but Line1 is still overwritten and the contact fields are
        /// appended to.
        /// </summary>
        private static void ParseGedcomAddress(object address)
        {
            int? contactLevel = null;
            string tag = null;
            if (!string.IsNullOrEmpty(((Address)address).TextSummary))
                WriteLog(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_MultipleAddresses, lineNumber);
            contactLevel = ((GedcomLine)currentLine).Level;
            ((Address)address).Line1 = ReadText();

            while (HasMoreLines() && !levelZeroReached)
            {
                MoveToNextLine();
                // Contact tags never end the loop by level, so PHON or EMAIL lines at the same
                // level as the address are still collected. Any other tag ends the loop once
                // LevelAtMost(contactLevel) holds, and deeper unknown tags fall through to the
                // default branch.
                if (((GedcomLine)currentLine).Tag != "PHON" && ((GedcomLine)currentLine).Tag != "FAX" && ((GedcomLine)currentLine).Tag != "WWW" && ((GedcomLine)currentLine).Tag != "EMAIL"
                    && LevelAtMost(contactLevel)) break;

                tag = ((GedcomLine)currentLine).Tag;
                switch (tag)
                {
                    case "PHON":
                        // Repeated values are joined with ", ": PHON "555-1" followed by PHON
                        // "555-2" gives Phone "555-1, 555-2". A PHON line with empty data is
                        // skipped. FAX, EMAIL and WWW follow the same pattern.
                        if (!string.IsNullOrEmpty(((GedcomLine)currentLine).Data))
                            ((Address)address).Phone += ((string.IsNullOrEmpty(((Address)address).Phone)) ? string.Empty : ", ") + ((GedcomLine)currentLine).Data;
                        break;
                    case "FAX":
                        if (!string.IsNullOrEmpty(((GedcomLine)currentLine).Data))
                            ((Address)address).Fax += ((string.IsNullOrEmpty(((Address)address).Fax)) ? string.Empty : ", ") + ((GedcomLine)currentLine).Data;
                        break;
                    case "EMAIL":
                        if (!string.IsNullOrEmpty(((GedcomLine)currentLine).Data))
                            ((Address)address).Email += ((string.IsNullOrEmpty(((Address)address).Email)) ? string.Empty : ", ") + ((GedcomLine)currentLine).Data;
                        break;
                    case "WWW":
                        if (!string.IsNullOrEmpty(((GedcomLine)currentLine).Data))
                            ((Address)address).WWW += ((string.IsNullOrEmpty(((Address)address).WWW)) ? string.Empty : ", ") + ((GedcomLine)currentLine).Data;
                        break;
                    default:
                        WriteLog("", null);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills an Address from a repository record. Besides the contact tags, it reads the
        /// structured address tags and CONT continuations of the first line, then splits a joined
        /// Line1 into separate lines.
        /// </summary>
        private static void ParseGedcomRepository(object repository)
        {
            int? contactLevel = null;
            string tag = null;
            if (!string.IsNullOrEmpty(((Address)repository).TextSummary))
                WriteLog(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_MultipleAddresses, lineNumber);
            contactLevel = ((GedcomLine)currentLine).Level;
            ((Address)repository).Line1 = ReadText();

            while (HasMoreLines() && !levelZeroReached)
            {
                // The line is read first and then tested against the level, as in
                // ParseGedcomAddress: ReadText leaves the line after the address text current, so
                // the first call keeps it and the first pass handles it once.
                MoveToNextLine();
                if (((GedcomLine)currentLine).Tag != "PHON" && ((GedcomLine)currentLine).Tag != "FAX" && ((GedcomLine)currentLine).Tag != "WWW" && ((GedcomLine)currentLine).Tag != "EMAIL"
                    && LevelAtMost(contactLevel)) break;

                tag = ((GedcomLine)currentLine).Tag;
                switch (tag)
                {
                    // Continuation text is joined onto Line1 with ", ", which is the marker the
                    // split after the loop looks for: "1 Main St" with CONT "Springfield" becomes
                    // "1 Main St, Springfield". A later ADR1 replaces Line1, and the joined text
                    // is lost.
                    case "CONT":
                        ((Address)repository).Line1 += ", " + ((GedcomLine)currentLine).Data;
                        break;
                    case "ADR1":
                        ((Address)repository).Line1 = ReadText();
                        break;
                    case "ADR2":
                        ((Address)repository).Line2 = ReadText();
                        break;
                    case "ADR3":
                        ((Address)repository).Line3 = ReadText();
                        break;
                    case "CITY":
                        ((Address)repository).City = ReadText();
                        break;
                    case "STAE":
                        ((Address)repository).State = ReadText();
                        break;
                    case "POST":
                        ((Address)repository).PostalCode = ReadText();
                        break;
                    case "CTRY":
                        ((Address)repository).Country = ReadText();
                        break;
                    case "PHON":
                        if (!string.IsNullOrEmpty(((GedcomLine)currentLine).Data))
                            ((Address)repository).Phone += ((string.IsNullOrEmpty(((Address)repository).Phone)) ? string.Empty : ", ") + ((GedcomLine)currentLine).Data;
                        break;
                    case "EMAIL":
                        if (!string.IsNullOrEmpty(((GedcomLine)currentLine).Data))
                            ((Address)repository).Email += ((string.IsNullOrEmpty(((Address)repository).Email)) ? string.Empty : ", ") + ((GedcomLine)currentLine).Data;
                        break;
                    case "FAX":
                        if (!string.IsNullOrEmpty(((GedcomLine)currentLine).Data))
                            ((Address)repository).Fax += ((string.IsNullOrEmpty(((Address)repository).Fax)) ? string.Empty : ", ") + ((GedcomLine)currentLine).Data;
                        break;
                    case "WWW":
                        if (!string.IsNullOrEmpty(((GedcomLine)currentLine).Data))
                            ((Address)repository).WWW += ((string.IsNullOrEmpty(((Address)repository).WWW)) ? string.Empty : ", ") + ((GedcomLine)currentLine).Data;
                        break;
                    default:
                        WriteLog("", null);
                        break;
                }
            }

            // Splitting only runs when Line1 holds ", ", so a single-line address is left as it
            // was read. The split characters come from addressSeparators, and RemoveEmptyEntries
            // drops empty pieces between adjacent separators.
            if (((Address)repository).Line1.Contains(", "))
            {
                string[] parts = ((Address)repository).Line1.Split((char[])addressSeparators, StringSplitOptions.RemoveEmptyEntries);
                // When Line1 yields fewer than three pieces, the unused lines are set to empty
                // strings rather than left null.
                if (string.IsNullOrEmpty(((Address)repository).Line2) && string.IsNullOrEmpty(((Address)repository).Line3))
                {
                    ((Address)repository).Line1 = parts.Length > 0 ? parts[0] : string.Empty;
                    ((Address)repository).Line2 = parts.Length > 1 ? parts[1] : string.Empty;
                    ((Address)repository).Line3 = parts.Length > 2 ? parts[2] : string.Empty;
                    // Parts past the third are appended to Line3. When Line2 or Line3 were already
                    // set from ADR2 or ADR3, Line1 keeps the whole joined text and nothing is added.
                    for (int i = 3; i < parts.Length; i++)
                    {
                        ((Address)repository).Line3 += "\n" + parts[i];
                    }
                }
            }

        }

        /// <summary>
        /// Turns one event-list record into a SourceDataEvent for each comma-separated name in its
        /// data. All of these events share the DATE and PLAC read from the record's sub-lines.
        /// </summary>
        private static void ParseGedcomEventDetails(ICollection<SourceDataEvent> events)
        {
            int? contactLevel = ((GedcomLine)currentLine).Level;
            // Entries are not trimmed, so "BIRT, DEAT" passes " DEAT" to ReadSelection. Empty data
            // still yields one empty entry, and so one event.
            string[] dataDescriptors = ((GedcomLine)currentLine).Data.Split(new char[] { ',' });
            CustomDate sourceDate = new CustomDate();
            string sourcePlace = string.Empty;

            while (HasMoreLines() && !levelZeroReached)
            {
                MoveToNextLine();
                if (LevelAtMost(contactLevel)) break;

                switch (((GedcomLine)currentLine).Tag)
                {
                    case "DATE":
                        sourceDate = GedcomTypeHelper.ParseGedcomDate(((GedcomLine)currentLine).Data);
                        // The parsed date is marked as a span whatever form ParseGedcomDate
                        // returned.
                        sourceDate.DateDescriptor = DateDescriptor.Span;
                        break;
                    case "PLAC":
                        sourcePlace = ReadText();
                        break;
                    default:
                        WriteLog("", null);
                        break;
                }
            }

            // Events are built only after the loop, so each one gets the final DATE and PLAC; if
            // the record repeats DATE, the last one wins. Without DATE each event gets the default
            // new CustomDate, and without PLAC an empty place.
            foreach (string ed in dataDescriptors)
            {
                SourceDataEvent e = new SourceDataEvent();
                e.Descriptor = ReadSelection<EventType>(ed, EventType.EVEN);
                e.DatePeriod = sourceDate;
                e.Place = sourcePlace;
                events.Add(e);
            }

        }
        /// <summary>
        /// Builds a Note from a note record and attaches it to citationObject's notes. The citation
        /// argument is only passed on to ReadSourceCitation for SOUR sub-lines.
        /// </summary>
        private static void ParseGedcomNotes(object citation, object citationObject)
        {
            int? contactLevel = ((GedcomLine)currentLine).Level;
            // The text starts with the opening line's data. CONT adds a line break before its
            // data, while CONC joins directly: "Born at home" plus CONC "stead" plus CONT "later"
            // reads "Born at homestead", then "later" on the next line.
            StringBuilder citationText = new StringBuilder(((GedcomLine)currentLine).Data);
            Note note = new Note();
            string xRef1 = ((GedcomLine)currentLine).XRefPointer, xRef2, tag = null;
            while (HasMoreLines() && !levelZeroReached)
            {
                MoveToNextLine();
                if (LevelAtMost(contactLevel)) break;

                tag = ((GedcomLine)currentLine).Tag;
                switch (tag)
                {
                    case "CONT":
                        citationText.AppendLine();
                        citationText.Append(((GedcomLine)currentLine).Data);
                        break;
                    case "CONC":
                        citationText.Append(((GedcomLine)currentLine).Data);
                        break;
                    case "SOUR":
                        note.Citations.Citations.Add(ReadSourceCitation(citation));
                        break;
                    default:
                        WriteLog("", null);
                        break;
                }
            }
            // When the opening line has an XRefPointer, that pointer is stored as the note's text
            // and the gathered text is dropped. With neither pointer nor text, the method returns
            // early, and any citations read from SOUR lines are discarded as well.
            xRef2 = (string.IsNullOrEmpty(xRef1)) ? citationText.ToString() : xRef1;
            if (string.IsNullOrEmpty(xRef2)) return;
            note.Text = xRef2;
            ((ObjectBaseWithNote)citationObject).Notes.Notes.Add(note);
        }


    }
}

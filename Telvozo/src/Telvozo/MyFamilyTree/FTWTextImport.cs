/*
 * Builds Source and Fam objects from GEDCOM-style lines read through a shared static cursor,
 * currentLine. Each import method starts with the cursor on a record's header line and calls
 * MoveToNextLine repeatedly. It stops when levelZeroReached is set, when HasMoreLines returns
 * false, or when a line's level is at or above the header's level. Level-1 tags are sent to
 * helpers that read their own nested lines. Sources are added to the DataCollection's
 * SourceCollection; families go to familyRecords after some of their facts are flagged primary.
 * The xref maps sourceIds and authorIds persist across records.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    internal partial class FTWTextImport
    {
        /// <summary>
        /// Expects currentLine on the source header, and data must be a DataCollection because it
        /// is cast when the source is stored.
        /// </summary>
        static void ImportSource(object data)
        {
            var source = new Source();
            // Levels are nullable, so a null level makes "level <= recordLevel" false; such a line
            // then fails "level != 1" and is logged and skipped, not treated as the record's end.
            int? recordLevel = ((GedcomLine)currentLine).Level;
            while (HasMoreLines())
            {
                if (levelZeroReached)
                    break;
                // While the cursor sits on a level-0 line with this tag, the xref is tied to a
                // source Id. A known xref makes this source reuse the stored Id; an unknown one
                // registers the new source's Id, so later references resolve to it.
                if (StringEquals(((GedcomLine)currentLine).Tag, koo(47178)) && ((GedcomLine)currentLine).Level == 0)
                {
                    string xrefId = ((GedcomLine)currentLine).XRefId;
                    if (sourceIds.ContainsKey(xrefId))
                        source.Id = sourceIds[xrefId];
                    else
                        sourceIds.Add(xrefId, source.Id);
                }
                MoveToNextLine();
                int? level = ((GedcomLine)currentLine).Level;
                // Breaking here leaves the cursor on the next record's line, so the caller can
                // handle that line without reading it again.
                if (level <= recordLevel)
                    break;
                // Deeper lines that no level-1 helper consumed are logged and skipped.
                if (level != 1)
                {
                    WriteLog("", default(long?));
                    continue;
                }
                string line = ((GedcomLine)currentLine).Tag;
                if (StringEquals(line, koo(50838)))
                {
                    // Only the first repository citation gets the call number, and only if one was
                    // already read. If this tag comes before any repository citation, the value is
                    // dropped.
                    SourceRepositoryCitation repository = source.Repositories.FirstOrDefault();
                    if (repository != null)
                        repository.CallNumbers.Add(new CallNumber { Number = ((GedcomLine)currentLine).Data });
                }
                else if (StringEquals(line, koo(48740)))
                {
                    ReadMultimedia(data, source);
                }
                else if (StringEquals(line, koo(47166)) || StringEquals(line, koo(49778)))
                {
                    source.Title = ReadText();
                }
                else if (StringEquals(line, koo(50890)))
                {
                    source.Text = ReadText();
                }
                else if (StringEquals(line, koo(48756)))
                {
                    ReadRepositoryCitation(data, source);
                }
                else if (StringEquals(line, koo(48728)))
                {
                    ParseGedcomNotes(data, source);
                }
                else if (StringEquals(line, koo(50864)))
                {
                    source.Publisher = ReadText();
                }
                else if (StringEquals(line, koo(50162)) || StringEquals(line, koo(50140)))
                {
                    AddUserReferenceNumber(source, ((GedcomLine)currentLine).Data);
                }
                else if (StringEquals(line, koo(50902)))
                {
                    ReadSourceData(data, source);
                }
                else if (StringEquals(line, koo(50104)) || StringEquals(line, koo(50074)))
                {
                    source.RecordIdentifier = ((GedcomLine)currentLine).Data;
                }
                else if (StringEquals(line, koo(50794)))
                {
                    source.Author = ReadText();
                }
                else if (StringEquals(line, koo(50810)))
                {
                    source.Abbreviation = ReadText();
                }
                else if (StringEquals(line, koo(50020)))
                {
                    ReadEventDate(source);
                }
                else
                {
                    WriteLog("", default(long?));
                }
            }
            ((DataCollection)data).SourceCollection.Add(source);
        }

        /// <summary>
        /// Reads one family record in the same loop shape as ImportSource and appends it to
        /// familyRecords, not to the data collection.
        /// </summary>
        static void ImportFamily(object data)
        {
            var family = new Fam();
            // Facts, events and Privacy are created up front so the Add calls and the Privacy
            // replacement below have objects to act on.
            family.Facts = new FactCollection();
            family.SetEvents(new FactCollection());
            family.Privacy = new Privacy();
            int? recordLevel = ((GedcomLine)currentLine).Level;
            while (HasMoreLines())
            {
                if (levelZeroReached)
                    break;
                if (StringEquals(((GedcomLine)currentLine).Tag, koo(48712)) && ((GedcomLine)currentLine).Level == 0)
                    family.SetReference(((GedcomLine)currentLine).XRefId);
                MoveToNextLine();
                int? level = ((GedcomLine)currentLine).Level;
                if (level <= recordLevel)
                    break;
                if (level != 1)
                {
                    WriteLog("", default(long?));
                    continue;
                }
                string line = ((GedcomLine)currentLine).Tag;
                // Twelve tags all become facts through ReadEventFact, in the order they appear.
                if (StringEquals(line, koo(51128)) || StringEquals(line, koo(48360)) || StringEquals(line, koo(51040)) ||
                    StringEquals(line, koo(51070)) || StringEquals(line, koo(46564)) || StringEquals(line, koo(46514)) ||
                    StringEquals(line, koo(51100)) || StringEquals(line, koo(51016)) || StringEquals(line, koo(49708)) ||
                    StringEquals(line, koo(50946)) || StringEquals(line, koo(50968)) || StringEquals(line, koo(50998)))
                {
                    family.Facts.Add(ReadEventFact(data, null));
                }
                else if (StringEquals(line, koo(51162)))
                {
                    // Sealing entries go to the events collection, kept apart from Facts.
                    family.GetEvents().Add((Fact)ReadSpouseSealing(data, null));
                }
                else if (StringEquals(line, koo(48740)))
                {
                    ReadMultimedia(data, family);
                }
                else if (StringEquals(line, koo(49496)))
                {
                    int childCount;
                    // With NumberStyles.None the text must be bare digits. For example, "3" sets
                    // NumberOfChildren to 3, while " 3", "+3" or "-1" fail and are logged.
                    if (int.TryParse(((GedcomLine)currentLine).Data, NumberStyles.None, (IFormatProvider)GetInvariantCulture(), out childCount))
                        family.NumberOfChildren = childCount;
                    else
                        WriteLog("", default(long?));
                }
                else if (StringEquals(line, koo(50914)))
                {
                    family.SetHusband(((GedcomLine)currentLine).XRefPointer);
                }
                else if (StringEquals(line, koo(50932)))
                {
                    ReadInFam(family);
                }
                else if (StringEquals(line, koo(48728)))
                {
                    ParseGedcomNotes(data, family);
                }
                else if (StringEquals(line, koo(50162)) || StringEquals(line, koo(50140)))
                {
                    AddUserReferenceNumber(family, ((GedcomLine)currentLine).Data);
                }
                else if (StringEquals(line, koo(47178)))
                {
                    family.Citations.Citations.Add(ReadSourceCitation(data));
                }
                else if (StringEquals(line, koo(48948)))
                {
                    family.Privacy = GedcomTypeHelper.ParseGedcomRestrictionNotice(((GedcomLine)currentLine).Data);
                }
                else if (StringEquals(line, koo(46880)))
                {
                    family.SetWife(((GedcomLine)currentLine).XRefPointer);
                }
                else if (StringEquals(line, koo(50104)) || StringEquals(line, koo(50074)))
                {
                    family.RecordIdentifier = ((GedcomLine)currentLine).Data;
                }
                else if (StringEquals(line, koo(50020)))
                {
                    ReadEventDate(family);
                }
                else if (StringEquals(line, koo(48780)))
                {
                    string pointer = ((GedcomLine)currentLine).XRefPointer;
                    // authorIds is shared across records, so every family citing the same pointer
                    // gets the same encoded Guid; only the first sighting of a pointer creates
                    // one.
                    if (!authorIds.ContainsKey(pointer))
                        authorIds.Add(pointer, GuidEncoder.Encode(Guid.NewGuid()));
                    family.Authors.Add(authorIds[pointer]);
                }
                else
                {
                    WriteLog("", default(long?));
                }
            }
            // Runs only after all facts are read, so order in the input does not matter. For each
            // of four tags, the first matching fact is marked primary.
            MarkPrimaryFact(family.Facts, koo(46004));
            MarkPrimaryFact(family.Facts, koo(22440));
            MarkPrimaryFact(family.Facts, koo(22450));
            MarkPrimaryFact(family.Facts, koo(22428));
            familyRecords.Add(family);
        }

        /// <summary>
        /// Wraps the tag in a FactTagMatcher and uses its MatchesTag as the predicate. Only the
        /// first fact for which it returns true is flagged; later matches stay as they are, and
        /// with no match nothing changes.
        /// </summary>
        static void MarkPrimaryFact(IEnumerable<Fact> facts, object tag)
        {
            var match = new FTWTextImport.FactTagMatcher();
            match.tag = (string)tag;
            Fact fact = facts.FirstOrDefault(new Func<Fact, bool>(match.MatchesTag));
            if (fact != null)
                fact.IsPrimary = true;
        }
    }
}

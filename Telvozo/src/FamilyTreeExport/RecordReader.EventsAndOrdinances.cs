/*
 * Reads GEDCOM-style event and ordinance structures into Event and Ordinance objects, plus helpers
 * that turn the current line's value into a flag or a number. Both readers take their tag, when
 * none is passed, and their starting level from the current record, so the caller must have the
 * cursor on the event or ordinance line itself. Each reader then walks the lines below it, looks
 * each tag up in a table for the current level, dispatches to a field reader and stops when the
 * level check ends the structure. All position and value state is the importer's shared static
 * cursor, which every helper here reads and advances.
 */
using Telvozo.MyFamilyTreeLocalization.Properties;
using Core;
using Core.Contexts;
using DistanceCalculators;
using static Gedcom2.Gedcom5;
using Graph;
using Localization3;
using StringExtensions;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace FamilyTreeExport
{
  internal partial class RecordReader : GedcomImporter<SpacedTextParser>
  {
    #region Event helpers

    /// <summary>
    /// Builds one Event from the current line and its subordinate lines. A blank tag falls back to
    /// the current record's own tag, and a blank tag type is stored as an empty string.
    /// </summary>
    private static Event ReadEvent(bool isFamily, object tag, object tagType)
    {
      Event result = new Event();
      SetEventTag(result, IsBlankText(tag) ? GetHierarchyTag(GetCurrentRecord()) : tag);
      SetEventTagType(result, string.IsNullOrWhiteSpace((string) tagType) ? string.Empty : tagType);
      SetEventIsFamily(result, isFamily);
      // Captured before any reading moves the cursor, because the loop compares every later line
      // against the event's own level.
      byte? recordLevel = GetCurrentRecord().Level;
      string eventTag = (string) GetEventTag(result);
      // The line's value is read in one of three ways, chosen by the event tag: parsed as a year
      // for two tags, stored as a descriptor for three, or stored as the event value otherwise.
      if(AreStringsEqual(eventTag, CreateFromIndex(43462)) || eventTag == (string) CreateFromIndex(43472))
        result.SetYear(ParseIntegerValue());
      else if(AreStringsEqual(eventTag, StringTable.GetString(38572)) || AreStringsEqual(eventTag, StringTable.GetString(38584)) || eventTag == (string) CreateFromIndex(37314))
        result.SetDescriptor((string) ReadCurrentValue());
      else {
        string value = (string) ReadCurrentValue();
        // A blank value is dropped. So is a value whose label matches either of two table entries;
        // one of them is also a value that ReadPrivacyFlag reads as true.
        if(!IsBlankText(value) && (string) GetEventLabel(value) != (string) CreateFromIndex(38596) && AreStringsDifferent(GetEventLabel(value), CreateFromIndex(38602)))
          SetEventValue(result, value);
      }

      // Consumes lines until the level check or the parser state ends the event. Lines that belong
      // to the caller are left for it.
      while(HasPendingItems() && !HasActiveContext()) {
        FlushItem();
        int? level = recordLevel;
        if(IsLevelAtOrBelow(level))
          break;
        TagTables.TagDefinition<TagTables.EventTag> definition;
        // Tags not defined for this level are skipped together with their subtree, so unknown data
        // does not end the event.
        if(!IsInRangeForCurrentLevel<TagTables.EventTag>(TagTables.EventTags, level, out definition)) {
          ReadRecords();
          continue;
        }
        switch(definition.Kind) {
        case TagTables.EventTag.Type: {
          SetEventType(result, ReadNextValue());
          break;
        }
        case TagTables.EventTag.RelationshipType: {
          // For family events whose current tag is a fact tag, a matching relationship value
          // retags the event. Later tag checks in this loop must therefore re-read the tag.
          if(AreStringsEqual(ReadValue3(), CreateFromIndex(37218)) && isFamily && FactValidator.IsFactTag(GetEventTag(result)))
            SetEventTag(result, CreateFromIndex(43484));
          break;
        }
        case TagTables.EventTag.Date: {
          ReadDate(result.Date);
          break;
        }
        case TagTables.EventTag.Place: {
          RunReadPlace(GetEventPlace(result));
          break;
        }
        case TagTables.EventTag.ResponsibleAgency: {
          SetEventAgency(result, ReadNextValue());
          break;
        }
        case TagTables.EventTag.ReligiousAffiliation: {
          SetEventAffiliation(result, ReadNextValue());
          break;
        }
        case TagTables.EventTag.Cause: {
          SetEventCause(result, ReadNextValue());
          break;
        }
        case TagTables.EventTag.Note: {
          Note note = (Note) RunReadNote();
          result.Notes.Add(note);
          break;
        }
        case TagTables.EventTag.Source: {
          SourceCitation citation = (SourceCitation) RunReadCitation();
          result.Citations.Add(citation);
          break;
        }
        case TagTables.EventTag.Multimedia: {
          string media = ReadMultimediaLink();
          result.Multimedia.Add(media);
          break;
        }
        case TagTables.EventTag.Address: {
          ReadAddress(result.Address);
          break;
        }
        case TagTables.EventTag.Phone: {
          string phone = (string) RunBuildLabel();
          result.GetPhrases().Add(phone);
          break;
        }
        case TagTables.EventTag.Fax: {
          string fax = ReadValue();
          result.GetNoteTexts().Add(fax);
          break;
        }
        case TagTables.EventTag.Email: {
          string email = (string) ReadNextValue();
          result.GetSourceNames().Add(email);
          break;
        }
        case TagTables.EventTag.Website: {
          string website = (string) ReadNextValue();
          result.GetAgencies().Add(website);
          break;
        }
        case TagTables.EventTag.Age: {
          // Family events skip the age subtree. Only individual events record an age.
          if(isFamily)
            ReadRecords();
          else
            WriteRecord(result.Age);
          break;
        }
        case TagTables.EventTag.Association: {
          CollectAssociations(result.Associations);
          break;
        }
        case TagTables.EventTag.Husband: {
          if(isFamily)
            ReadSpouseAge(GetEventDisplayText(result));
          else
            ReadRecords();
          break;
        }
        case TagTables.EventTag.Wife: {
          if(isFamily)
            RunReadSpouseAge(GetEventSortKey(result));
          else
            ReadRecords();
          break;
        }
        case TagTables.EventTag.Child: {
          if(!isFamily) {
            // Re-read here rather than reusing the value from before the loop, because the
            // relationship branch may have changed the tag since then.
            eventTag = (string) GetEventTag(result);
            // Only individual events link to a family: two tags read the family reference
            // directly, one tag reads it as an adoption, and every other tag skips the line.
            if(eventTag == (string) CreateFromIndex(37236) || eventTag == (string) CreateFromIndex(39526))
              SetEventFamily(result, ReadTitle());
            else if((string) GetEventTag(result) == (string) CreateFromIndex(39584))
              RunReadAdoptionFamily(result);
            else
              ReadRecords();
          }
          else
            ReadRecords();
          break;
        }
        case TagTables.EventTag.Privacy: {
          WriteRecord(GetEventSummary(result));
          break;
        }
        case TagTables.EventTag.Private: {
          result.IsPrivate = ReadPrivacyFlag();
          break;
        }
        case TagTables.EventTag.Locked: {
          SetEventIsReadOnly(result, RunReadPrivacyFlag());
          break;
        }
        // Keeps an unmodelled line as an Extension with its tag, trimmed hierarchy path and raw
        // value. Extensions are appended in file order.
        case TagTables.EventTag.Custom: {
          List<Extension> extensions = result.GetExtensions();
          Extension extension = new Extension();
          SetExtensionTag(extension, GetHierarchyTag(GetCurrentRecord()));
          SetExtensionLevel(extension, ((string) GetHierarchyPath(GetCurrentRecord())).Trim());
          SetExtensionData(extension, ReadCurrentValue());
          extensions.Add(extension);
          break;
        }
        case TagTables.EventTag.Comment: {
          eventTag = (string) GetEventTag(result);
          // Only two event tags turn this line into a note, wrapped in a table format string with
          // the invariant culture. Under any other tag the line is skipped.
          if(AreStringsEqual(eventTag, CreateFromIndex(43558))) {
            Note note = new Note();
            SetNoteBody(note, string.Format((IFormatProvider) GetInvariantCulture(), (string) CreateFromIndex(43524), ReadValue()));
            result.Notes.Add(note);
          }
          else if(AreStringsEqual(eventTag, StringTable.GetString(43570))) {
            Note note = new Note();
            SetNoteBody(note, FormatWithProvider(GetInvariantCulture(), CreateFromIndex(43524), ReadNextValue()));
            result.Notes.Add(note);
          }
          else
            AdvanceCursor();
          break;
        }
        case TagTables.EventTag.Description: {
          SetEventValue(result, ReadFullValue());
          break;
        }
        case TagTables.EventTag.Time: {
          result.Date.Time = (string) ReadValue3();
          break;
        }
        case TagTables.EventTag.DatePhrase: {
          SetDateValue(GetEventDate(result), ReadValue3());
          break;
        }
        case TagTables.EventTag.DateDescriptor: {
          SetEventDateValue(GetEventDate(result), ReadSimpleValue());
          break;
        }
        // Unlike Comment, a memo becomes a note whatever the event tag, using the same format
        // entry.
        case TagTables.EventTag.Memo: {
          Note note = new Note();
          SetNoteBody(note, string.Format((IFormatProvider) GetInvariantCulture(), StringTable.GetString(43524), ReadNextValue()));
          result.Notes.Add(note);
          break;
        }
        case TagTables.EventTag.Primary: {
          // The flag is set by the tag's presence alone, and no value is read from the line.
          SetEventIsPrimary(result, true);
          break;
        }
        case TagTables.EventTag.ObjectLink: {
          ObjectLink link = (ObjectLink) RunReadObjectLink(CreateFromIndex(43368));
          result.GetObjectLinks().Add(link);
          break;
        }
        case TagTables.EventTag.MediaLink: {
          // Differs from ObjectLink only in the reader's argument and the link type set
          // afterwards.
          ObjectLink link = (ObjectLink) RunReadObjectLink(StringTable.GetString(38608));
          SetLinkType(link, StringTable.GetString(43326));
          result.GetObjectLinks().Add(link);
          break;
        }
        case TagTables.EventTag.DidNotHappen: {
          SetEventDidNotHappen(result, ReadPrivacyFlag());
          break;
        }
        default: {
          ReadRecords();
          break;
        }
        }
      }
      return result;
    }

    /// <summary>
    /// Builds one Ordinance in the same way ReadEvent builds an event, but it uses the NameTags
    /// table. Unmatched tags are skipped through the cursor rather than through ReadRecords.
    /// </summary>
    private static Ordinance ReadOrdinance(bool isFamily, object tag)
    {
      byte? recordLevel = GetCurrentRecord().Level;
      Ordinance result = new Ordinance();
      SetOrdinanceTag(result, IsBlankText(tag) ? GetHierarchyTag(GetCurrentRecord()) : tag);
      SetOrdinanceIsFamily(result, isFamily);

      // This loop's stop condition uses GetIsTopLevel, not the active-context check that ReadEvent
      // uses.
      while(HasPendingItems() && !GetIsTopLevel()) {
        ReadNextRecord();
        int? level = recordLevel;
        if(IsLevelAtOrBelow(level))
          break;
        TagTables.TagDefinition<TagTables.NameTag> definition;
        if(!IsInRangeForCurrentLevel<TagTables.NameTag>(TagTables.NameTags, level, out definition)) {
          ReadRecords();
          continue;
        }
        switch(definition.Kind) {
        case TagTables.NameTag.Date: {
          RunReadDate(GetOrdinanceDate(result));
          break;
        }
        case TagTables.NameTag.Place: {
          ReadPlace(GetOrdinancePlace(result));
          break;
        }
        case TagTables.NameTag.Note: {
          Note note = (Note) RunReadNote();
          result.Notes.Add(note);
          break;
        }
        case TagTables.NameTag.Source: {
          SourceCitation citation = ReadCitation();
          result.Citations.Add(citation);
          break;
        }
        case TagTables.NameTag.Temple: {
          SetOrdinanceTemple(result, ReadSimpleValue());
          break;
        }
        case TagTables.NameTag.DateStatus: {
          RunReadOrdinanceStatus(result);
          break;
        }
        case TagTables.NameTag.Child: {
          // A family reference is read only when the ordinance carries one specific tag. Under any
          // other tag the line is skipped.
          if(AreStringsEqual(GetOrdinanceTag(result), CreateFromIndex(43582)))
            SetOrdinanceFamily(result, ReadCurrentName());
          else
            AdvanceCursor();
          break;
        }
        case TagTables.NameTag.Privacy: {
          WriteRecord(GetOrdinanceSummary(result));
          break;
        }
        case TagTables.NameTag.Private: {
          result.IsPrivate = RunReadPrivacyFlag();
          break;
        }
        case TagTables.NameTag.Time: {
          SetDateTime(GetOrdinanceDate(result), ReadValue3());
          break;
        }
        case TagTables.NameTag.DatePhrase: {
          SetDateValue(GetOrdinanceDate(result), ReadValue3());
          break;
        }
        default: {
          AdvanceCursor();
          break;
        }
        }
      }
      return result;
    }

    /// <summary>
    /// Returns true only when the label of the current data equals one of three table entries. Any
    /// other label gives false, as does missing data (the label is then null).
    /// </summary>
    private static bool ReadPrivacyFlag()
    {
      string data = GetCurrentData();
      // Guards GetEventLabel against null data. The null then goes into the comparisons, so the
      // result rests on AreStringsEqual's handling of null.
      string value = data == null ? null : (string) GetEventLabel(data);
      return AreStringsEqual(value, CreateFromIndex(38596))
        || AreStringsEqual(value, CreateFromIndex(43594))
        || AreStringsEqual(value, CreateFromIndex(43604));
    }

    /// <summary>
    /// Parses the current value as a whole number, checks it with isValid, then scales it. For
    /// example, "1234" with divisor 100 gives 12.34. A null divisor yields null even for a valid
    /// number.
    /// </summary>
    private static double? ParseDecimalValue(Func<double, bool> isValid, double? divisor)
    {
      // Taken before the value is read, so the log entry points at the line that held the bad
      // value.
      long lineNumber = GetLineNumber();
      string raw = ReadSimpleValue();
      string text = raw == null ? null : StringHelpers.TrimUpper(raw);
      int value;
      // With AllowDecimalPoint, int.TryParse accepts a decimal point only if every fractional
      // digit is zero. So "45.00" gives 45 and "45.5" fails. isValid runs only after a successful
      // parse.
      if(int.TryParse(text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value) && isValid(value))
        return (double) value / divisor;
      // A null, unparsable or rejected value is logged as an invalid value and null is returned,
      // leaving the caller's field unset.
      LogInvalidValue(lineNumber, Resources.Gedcom_Value, text);
      return null;
    }

    /// <summary>
    /// Used for the event year. Null input, or anything but plain digits, is logged as an invalid
    /// number and returns null.
    /// </summary>
    private static int? ParseIntegerValue()
    {
      long lineNumber = GetLineNumber();
      string raw = ReadSimpleValue();
      string text = raw == null ? null : StringHelpers.TrimUpper(raw);
      int value;
      // NumberStyles.None allows digits only, so "1850" gives 1850 while "-5", "+5", "1,000" and
      // "12.0" all fail. Surrounding whitespace is already gone after TrimUpper.
      if(int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value))
        return value;
      LogInvalidValue(lineNumber, Resources.Gedcom_Number, text);
      return null;
    }
    #endregion
  }
}

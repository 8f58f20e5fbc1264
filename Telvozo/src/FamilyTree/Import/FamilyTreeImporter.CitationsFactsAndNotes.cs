/*
 * Turns record tables read from a family tree file into model objects: citations, facts, notes and
 * multimedia links. Records sit in static lists and point to each other by 1-based ids. Each
 * builder starts at one id, reads the record at index id - 1, then takes the next id from a field
 * of that record, and stops once the id falls outside 1..Count. The id maps such as SourceIds and
 * MediaIds must be filled before the builders run, because unmatched ids are skipped. The internal
 * helpers below are thin wrappers that cast object arguments to streams, collections or strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ByteTools;
using Telvozo.MyFamilyTree;
using Genealogy7;

namespace FamilyTree.Import
{
  internal partial class FamilyTreeImporter
  {
    #region Constructor

    /// <summary>
    /// Each new importer calls InvokeDataReset, but the tables it works on are static, so all
    /// instances share them.
    /// </summary>
    public FamilyTreeImporter()
    {
      InvokeDataReset();
    }

    static FamilyTreeImporter()
    {
      InvokeDataReset();

      // Every table and id map is created once per type, here, and later methods read them
      // directly without null checks.
      AuthorSource = new GedcomFile.PersonContact();
      individuals = new List<GedcomFile.Individual>();
      familyRecords = new List<GedcomFile.Family2>();
      linkRecords = new List<GedcomFile.LinkRecord>();
      blocksByOffset = new Dictionary<int, GedcomFile.TextLine>();
      childLinks = new List<GedcomFile.FamilyEvent>();
      citationRecords = new List<GedcomFile.CitationRecord>();
      Sources = new List<GedcomFile.SourceRecord>();
      Repositories = new List<GedcomFile.PlaceRecord>();
      eventRecords = new List<GedcomFile.EventRecord>();
      eventTypes = new List<GedcomFile.HeaderRecord>();
      addressRecords = new List<GedcomFile.ContactRecord>();
      PackagedFiles = new List<GedcomFile.MediaFile>();
      dnaRecords = new List<GedcomFile.ChangeLog>();
      Associations = new List<GedcomFile.AssociationRecord>();
      TaskRows = new List<GedcomFile.TaskRecord>();
      Categories = new List<GedcomFile.CategoryRecord>();
      // Keys pair a record number with a character, so the same number can map to different Guids
      // under different characters.
      guidIndex = new Dictionary<Tuple<int, char>, Guid>();
      offsetIndex = new Dictionary<int, int>();
      SourceIds = new Dictionary<int, string>();
      RepositoryIds = new Dictionary<int, string>();
      PersonIds = new Dictionary<int, string>();
      MediaIds = new Dictionary<int, string>();
      textBuffer = new StringBuilder();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Follows the citation chain through GetRank until the id leaves 1..citationRecords.Count. For
    /// example, an id of 3 whose record ranks 0 yields one citation, and an id of 0 yields an empty
    /// list.
    /// </summary>
    private static IEnumerable<Citation> BuildCitations(int citationId)
    {
      var citations = new List<Citation>();

      while (citationId >= 1 && citationId <= citationRecords.Count)
      {
        var citationBlock = citationRecords[citationId - 1];

        var citation = new Citation();
        citation.Page = GetNoteText(citationBlock.GetPage());
        citation.Quality = ToQuality(citationBlock.Quality);
        var myActualText = BuildText(citationBlock.ActualText);
        if (!string.IsNullOrWhiteSpace(myActualText))
        {
          citation.ActualTexts.Add(new FlatNote { Text = myActualText });
        }

        string mySource;
        // A source id with no entry in SourceIds leaves Source unset and does not stop the walk.
        if (SourceIds.TryGetValue(citationBlock.Source, out mySource))
        {
          citation.Source = mySource;
        }
        AttachMultimedia(citationBlock.Multimedia, citation);
        citation.CustomReference = GetNoteText(citationBlock.Reference);
        // A note is added even when Comments points at no text, so Notes always gains one entry
        // per citation.
        citation.Notes.Add(BuildNote(citationBlock.Comments));
        citation.Date = ParseCustomDate(citationBlock.Date);

        citations.Add(citation);

        citationId = citationBlock.GetRank();
      }

      return citations;
    }

    /// <summary>
    /// Walks the event chain through GetSequence. The first event whose type index is outside
    /// eventTypes ends the walk, and the facts gathered so far are returned.
    /// </summary>
    private static IEnumerable<Fact> BuildFacts(int eventId, bool isFamilyEvents)
    {
      var list = new List<Fact>();
      var lastEvent = eventRecords.Count;
      var eventTypeCount = eventTypes.Count;

      while (eventId >= 1 && eventId <= lastEvent)
      {
        var myEvent = eventRecords[eventId - 1];
        if (myEvent.EventType < 1 || myEvent.EventType > eventTypeCount)
        {
          break;
        }

        var myEventType = eventTypes[myEvent.EventType - 1];

        Fact fact;
        fact = new Fact { IsPrimary = true };
        fact.IsFamily = isFamilyEvents;
        fact.Tag = GetNoteText(myEventType.GetSerial());
        fact.TagType = GetNoteText(myEventType.Title);
        DistanceCalculators.FactValidator.UpdateForeignCustomEventTagType(fact, true);

        string factDetails = GetNoteText(myEvent.GetScore());
        string factDescription = GetNoteText(myEvent.GetCount());
        // Only the first place string becomes the fact's place description. The second one is used
        // only inside the note text.
        string factPlace = FormatPlaceWithNote(myEvent.GetScale(), myEvent.GetOffset(), myEvent.GetBound(), myEvent.GetLimit());
        string factPlace2 = FormatPlaceWithNote(myEvent.GetExtra(), myEvent.GetTally(), myEvent.GetTotal(), myEvent.GetWeight());

        // Fills format text 79200 with the description, the Date2 summary and the second place.
        fact.Notes.Add(new Note { Text = string.Format(CultureInfo.InvariantCulture, Localization3.StringTable.GetText(79200), factDescription, ParseCustomDate(myEvent.Date2).TextSummary, factPlace2) });

        // For this tag a new fact replaces the one built above, so that fact's note and TagType
        // are dropped. The new fact gets the same tag, religious affiliation text 38654 and a
        // temple read from the same field as the place.
        if (fact.Tag == Localization3.StringTable.GetText(57828))
        {
          var secondFact = new Fact { Tag = Localization3.StringTable.GetText(57828), ReligiousAffiliation = Localization3.StringTable.GetText(38654), IsPrimary = true };
          secondFact.PlaceDetails.Description = factPlace;
          secondFact.Temple = ReadTemple(myEvent.GetScale());
          secondFact.FactDate = ParseCustomDate(myEvent.Date1);
          // Privacy is set only when the Private field exactly equals text 38596.
          secondFact.Privacy.IsPrivate = myEvent.Private == Localization3.StringTable.GetText(38596);
          secondFact.Citations.AddRange(BuildCitations(myEvent.Citation));
          secondFact.Details = factDetails;
          list.Add(secondFact);
          eventId = myEvent.GetSequence();
        }
        else
        {
          fact.FactDate = ParseCustomDate(myEvent.Date1);
          fact.PlaceDetails.Description = factPlace;
          fact.Privacy.IsPrivate = myEvent.Private == Localization3.StringTable.GetText(38596);
          fact.Citations.AddRange(BuildCitations(myEvent.Citation));
          fact.Details = factDetails;
          list.Add(fact);
          eventId = myEvent.GetSequence();
        }
      }

      return list;
    }

    /// <summary>
    /// Follows the media chain through GetMediaFileField6. The target must implement IMultimedia
    /// once any id is found in MediaIds, or the cast throws. Ids missing from MediaIds are skipped,
    /// but the walk goes on.
    /// </summary>
    private static void AttachMultimedia(int multimediaId, object target)
    {
      var mediaCount = PackagedFiles.Count;
      while (multimediaId >= 1 && multimediaId <= mediaCount)
      {
        var multimediaLink = PackagedFiles[multimediaId - 1];

        string scrapbookPath;
        if (MediaIds.TryGetValue(multimediaId, out scrapbookPath))
        {
          ((IMultimedia)target).Multimedia.Add(scrapbookPath);

          PackagedFile packagedFile;
          // First throws if no packaged file carries this id, so MediaIds must point only at files
          // already added to the collection.
          packagedFile = ((DataCollection)dataCollection).PackagedFileCollection.First(p => p.Id == scrapbookPath);
          // A primary link sets the primary image only when the target is a Person and the file is
          // a Photo. Other primary links just add the path.
          if (multimediaLink.IsPrimary)
          {
            var person = target as Person;
            if (person != null && packagedFile is Photo)
            {
              SetPersonPrimaryImageId(person, scrapbookPath);
            }
          }
        }

        multimediaId = GetMediaFileField6(multimediaLink);
      }
    }

    /// <summary>
    /// Unlike BuildFlatNote, this one takes its text from ConvertIntToValue rather than from the
    /// text chain.
    /// </summary>
    private static Note BuildNote(int textId)
    {
      var note = new Note();
      SetFlatNoteText(note, ConvertIntToValue(textId));
      return note;
    }

    private static FlatNote BuildFlatNote(int textId)
    {
      var note = new FlatNote();
      SetFlatNoteText(note, BuildText(textId));
      return note;
    }

    /// <summary>
    /// Joins the text fragments along a chain of linkRecords in the shared textBuffer. The buffer
    /// is cleared first and copied out before returning, so an out-of-range id gives an empty
    /// string.
    /// </summary>
    private static string BuildText(int textId)
    {
      ClearStringBuilder(textBuffer);
      int recordCount = GetNoteRecordListCount(linkRecords);
      while (textId >= 1 && textId <= recordCount)
      {
        var textBlock = linkRecords[textId - 1];
        // The next id is read before the fragment is appended, so the loop moves on from the
        // record it has just used.
        textId = GetNoteRecordField1(textBlock);
        AppendToStringBuilder(textBuffer, GetNoteRecordField2(textBlock));
      }

      return textBuffer.ToString();
    }

    /// <summary>
    /// Checks in this order: a date year above 0, then any positive text id, then any non-blank
    /// string. Null or whitespace strings alone give false.
    /// </summary>
    private static bool HasAnyText(object date, int textId, params string[] text)
    {
      if (GetDateRecordYear(date) > 0)
      {
        return true;
      }

      if (textId > 0)
      {
        return true;
      }

      return text.Any(t => !string.IsNullOrWhiteSpace(t));
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Counts the offsetIndex entries whose value equals value, multiplies by 8192 and divides
    /// using integer division. For example, 3 matches with divisor 4096 gives 3 * 8192 / 4096 = 6.
    /// A divisor of 0 throws DivideByZeroException.
    /// </summary>
    internal static int CountSourceRecords(int value, int divisor)
    {
      return offsetIndex.Count(kvp => kvp.Value == value) * 8192 / divisor;
    }

    internal static void AddName(object person, object text, NameType nameType, object customName)
    {
      // Null or whitespace text adds nothing, and the cast throws if text is not a string.
      if (string.IsNullOrWhiteSpace((string)text))
      {
        return;
      }

      var name = new Name();
      SetNameFlagValue(name, false);
      name.Names = (string)text;
      SetNameNameType(name, nameType);
      // The custom name is kept only for NameType.Custom, and every other type stores an empty
      // string.
      SetCustomName(name, nameType == NameType.Custom ? customName : string.Empty);
      name.IsImported = true;

      ((NameCollection)GetNames(person)).Add(name);
    }

    /// <summary>
    /// These wrappers cast their object arguments directly, so a wrong type throws
    /// InvalidCastException.
    /// </summary>
    internal static long GetStreamLength(object stream)
    {
      return ((Stream)stream).Length;
    }

    internal static void ClearPageTexts(object texts)
    {
      ((Dictionary<int, string>)texts).Clear();
    }

    internal static void ClearPersons(object persons)
    {
      ((List<GedcomFile.Individual>)persons).Clear();
    }

    internal static void ClearFamilies(object families)
    {
      ((List<GedcomFile.Family2>)families).Clear();
    }

    internal static void ClearNoteRecords(object records)
    {
      ((List<GedcomFile.LinkRecord>)records).Clear();
    }

    internal static void ClearIdMap(object map)
    {
      ((Dictionary<Tuple<int, char>, Guid>)map).Clear();
    }

    internal static void DisposeStream(object stream)
    {
      ((Stream)stream).Dispose();
    }

    internal static long SeekStream(object stream, long offset, SeekOrigin origin)
    {
      return ((Stream)stream).Seek(offset, origin);
    }

    internal static int ReadStream(object stream, object buffer, int offset, int count)
    {
      return ((Stream)stream).Read((byte[])buffer, offset, count);
    }

    internal static bool IsBitSet(byte value, int bit)
    {
      return ByteHelpers.TestBit(value, bit);
    }

    internal static object GetConstantText(int id)
    {
      return Localization3.StringTable.GetText(id);
    }

    /// <summary>
    /// String == compares ordinally and treats two nulls as equal.
    /// </summary>
    internal static bool TextEquals(object first, object second)
    {
      return (string)first == (string)second;
    }

    internal static bool TextNotEquals(object first, object second)
    {
      return (string)first != (string)second;
    }

    #endregion
  }
}

/*
 * Reads research tasks, notes, citations, multimedia links and reference records from the shared
 * parser position into GedcomFile objects. Each reader saves the level of the line it starts on
 * and then advances one line at a time. It stops when a line's level is at or below that start
 * level, or when its loop condition fails. Each subordinate line is matched to a tag through
 * TryGetCachedRecord, and a switch on that tag decides how to handle it. Readers call one another
 * (a task or note reads citations, and a citation reads notes and multimedia links), so all of
 * them move the same cursor. LoadTaskRecord stores its task in PlacesById, while the others return
 * what they built to their caller.
 */
using System.Text;
using GedcomTags;
using Genealogy3;

namespace Gedcom.Export
{
   internal partial class GedcomImporter : Core.GedcomImporter<global::Core.Contexts.SpacedTextParser>
   {
      /// <summary>
      /// Builds one research task from the current record and its subordinate lines, and registers
      /// the task once the record has been fully read.
      /// </summary>
      private static void LoadTaskRecord()
      {
         // The starting level marks where the record ends. For a task line at level 0, its level 1
         // and level 2 lines are handled, and the next level 0 line ends the loop.
         System.Nullable<byte> level = GetCurrentRecord().Level;
         GedcomFile.ResearchTask task = new GedcomFile.ResearchTask();
         // The id is picked against PlacesById before any subordinate line is read, and the same
         // id is later used as the key at the end of the method.
         SetEventId(task, GetUniqueKeyOrDefault<GedcomFile.ResearchTask>(PlacesById));
         while (CanAdvance() && !HasNextItem())
         {
            SkipCurrent();
            // Level is a nullable byte, so if either side is null this lifted comparison is false.
            // In that case only the loop condition can end the record.
            if (GetCurrentRecord().Level <= level)
            {
               break;
            }

            GedcomTagRegistry.TaskTag tag;
            // The lookup is given the starting level. A line that does not map to a task tag is
            // logged and skipped, and the loop moves on to the next line.
            if (!TryGetCachedRecord<GedcomTagRegistry.TaskTag>(GedcomTagRegistry.GetTaskTags(), level, out tag))
            {
               LogUnsupportedLine();
               continue;
            }

            switch (tag)
            {
               case GedcomTagRegistry.TaskTag.Description:
                  SetEventDescription(task, ReadValue());
                  break;
               case GedcomTagRegistry.TaskTag.Title:
                  SetEventTitle(task, GetCurrentValue());
                  break;
               case GedcomTagRegistry.TaskTag.Comments:
                  SetEventComments(task, GetCurrentValue());
                  break;
               case GedcomTagRegistry.TaskTag.Results:
                  SetEventResults(task, ReadValue());
                  break;
               case GedcomTagRegistry.TaskTag.StartDate:
                  ReadGedcomDate(GetOpenDate(task));
                  break;
               case GedcomTagRegistry.TaskTag.ReviewDate:
                  RunReadGedcomDate(task.ReviewDate);
                  break;
               case GedcomTagRegistry.TaskTag.ClosedDate:
                  RunReadGedcomDate(GetClosedDate(task));
                  break;
               case GedcomTagRegistry.TaskTag.Location:
                  SetEventLocation(task, GetCurrentValue());
                  break;
               case GedcomTagRegistry.TaskTag.Category:
                  SetEventCategory(task, ReadValue());
                  break;
               case GedcomTagRegistry.TaskTag.Type:
                  SetEventType(task, GetCurrentValue());
                  break;
               case GedcomTagRegistry.TaskTag.Status:
                  // Status and Priority both go through SaveTask. They differ only in which part
                  // of the task they target: Status is read from the field directly, and Priority
                  // comes from GetPriority.
                  SaveTask(task.Status);
                  break;
               case GedcomTagRegistry.TaskTag.Priority:
                  SaveTask(GetPriority(task));
                  break;
               case GedcomTagRegistry.TaskTag.Multimedia:
                  SaveMedia(GetTaskLinks(task));
                  break;
               case GedcomTagRegistry.TaskTag.Citation:
                  SaveCitation(GetTaskRefs(task));
                  break;
               case GedcomTagRegistry.TaskTag.Reference:
                  // Reference, Individual and Family lines each produce a ReferenceRecord that is
                  // appended to BranchStatus, so their order in the file is kept. They differ only
                  // in the kind argument passed to the reader.
                  GedcomFile.ReferenceRecord reference = ReadEvent(LookupByIndex(43368));
                  task.BranchStatus.Add(reference);
                  break;
               case GedcomTagRegistry.TaskTag.Individual:
                  // The result of RunReadEvent is cast directly, so a return value that is not a
                  // ReferenceRecord throws an InvalidCastException.
                  GedcomFile.ReferenceRecord individual = (GedcomFile.ReferenceRecord)RunReadEvent(Localization3.StringTable.GetString(38608));
                  task.BranchStatus.Add(individual);
                  break;
               case GedcomTagRegistry.TaskTag.Family:
                  GedcomFile.ReferenceRecord family = (GedcomFile.ReferenceRecord)RunReadEvent(LookupByIndex(57720));
                  task.BranchStatus.Add(family);
                  break;
               default:
                  LogUnsupportedLine();
                  break;
            }
         }

         // The task is registered only after the loop ends, so it is not stored in PlacesById
         // while its lines are still being read.
         PlacesById[task.Id] = task;
      }

      /// <summary>
      /// Reads a note record and returns it; the caller decides where it goes. The note's text is
      /// collected across continuation lines and written once at the end.
      /// </summary>
      private static GedcomFile.Note ReadNote()
      {
         System.Nullable<byte> level = GetCurrentRecord().Level;
         GedcomFile.Note note = new GedcomFile.Note();
         // The builder starts with the data on the note's own line. Each continuation tag calls
         // AppendLine3 and then adds that line's content.
         StringBuilder text = new StringBuilder(GetCurrentData());
         while (HasMoreLines() && !HasNextItem())
         {
            ReadNextRecord();
            if (IsLevelAtOrBelow(level))
            {
               break;
            }

            GedcomTagRegistry.SourceLanguageTag tag;
            if (!TryGetCachedRecord<GedcomTagRegistry.SourceLanguageTag>(GedcomTagRegistry.GetSourceLanguageTags(), level, out tag))
            {
               LogUnsupportedLine();
               continue;
            }

            switch (tag)
            {
               case GedcomTagRegistry.SourceLanguageTag.Continuation:
                  AppendLine3(text);
                  text.Append((string)CreateBuilder());
                  break;
               case GedcomTagRegistry.SourceLanguageTag.Source:
                  // A citation under a note is read recursively. ReadCitation advances the cursor
                  // until its own level ends, and this loop then continues from the line where it
                  // stopped.
                  GedcomFile.Citation citation = ReadCitation();
                  note.Citations.Add(citation);
                  break;
               case GedcomTagRegistry.SourceLanguageTag.Link:
                  SetNoteLink(GetNoteValue(note), GetCurrentValue());
                  break;
               case GedcomTagRegistry.SourceLanguageTag.Language:
                  SetNoteLanguage(GetNoteValue(note), GetCurrentValue());
                  break;
               case GedcomTagRegistry.SourceLanguageTag.Text:
                  // Each Text tag creates a new TextBlock2, so several text blocks in one note are
                  // kept as separate entries in Langtext.
                  GedcomFile.TextBlock2 block = new GedcomFile.TextBlock2();
                  ReadNoteText(block);
                  note.Langtext.Add(block);
                  break;
               case GedcomTagRegistry.SourceLanguageTag.Reference:
                  SaveTask(GetNoteRefs(note));
                  break;
               default:
                  LogUnsupportedLine();
                  break;
            }
         }

         // The text is assigned after the loop, so it includes every continuation line, even ones
         // that came after citations or other tags.
         SetNoteText(GetNoteValue(note), text.ToString());
         return note;
      }

      /// <summary>
      /// Reads a citation whose id comes from the current line, along with its subordinate lines.
      /// It returns the citation to ReadNote or to whichever caller invoked it.
      /// </summary>
      private static GedcomFile.Citation ReadCitation()
      {
         System.Nullable<byte> level = GetCurrentRecord().Level;
         GedcomFile.Citation citation = new GedcomFile.Citation();
         // The id is taken before the loop starts, while the cursor is still on the citation's own
         // line.
         citation.Id = (string)RunReadCurrentName();
         while (CanAdvance() && !HasNextItem())
         {
            ReadNextRecord();
            if (IsLevelAtOrBelow(level))
            {
               break;
            }

            GedcomTagRegistry.PageTag tag;
            if (!TryGetCachedRecord<GedcomTagRegistry.PageTag>(GedcomTagRegistry.GetPageTags(), level, out tag))
            {
               LogUnsupportedLine();
               continue;
            }

            switch (tag)
            {
               case GedcomTagRegistry.PageTag.Page:
                  SetCitationPage(citation, GetCurrentValue());
                  break;
               case GedcomTagRegistry.PageTag.Note:
                  // Notes nested under a citation are read through RunReadNote and cast, so a
                  // citation and a note can nest inside each other to any depth the file contains.
                  GedcomFile.Note note = (GedcomFile.Note)RunReadNote();
                  citation.Notes.Add(note);
                  break;
               case GedcomTagRegistry.PageTag.Text:
                  ReadLink(citation.Attribution);
                  break;
               case GedcomTagRegistry.PageTag.Data:
                  ReadItemGroups(GetCitationData(citation));
                  break;
               case GedcomTagRegistry.PageTag.Quality:
                  WriteLevelPair(GetCitationQuality(citation));
                  break;
               case GedcomTagRegistry.PageTag.Multimedia:
                  citation.Multimedia.Add(ReadMultimedia());
                  break;
               case GedcomTagRegistry.PageTag.Event:
                  WriteAttributes(citation);
                  break;
               case GedcomTagRegistry.PageTag.Reference:
                  SetCitationReference(citation, ReadValue());
                  break;
               default:
                  // A line whose tag is recognized but not handled by the switch goes to
                  // ReadRecords instead of being logged.
                  ReadRecords();
                  break;
            }
         }

         return citation;
      }

      /// <summary>
      /// Reads a multimedia link whose Href comes from the current line. Unlike the task and
      /// citation readers, its loop stops on GetIsTopLevel rather than HasNextItem.
      /// </summary>
      private static GedcomFile.MultimediaLink ReadMultimedia()
      {
         System.Nullable<byte> level = GetCurrentRecord().Level;
         GedcomFile.MultimediaLink link = new GedcomFile.MultimediaLink();
         ((GedcomFile.Link)GetMultimediaItem(link)).Href = (string)RunReadCurrentName();
         while (CanAdvance() && !GetIsTopLevel())
         {
            SkipCurrent();
            if (IsLevelAtOrBelow(level))
            {
               break;
            }

            GedcomTagRegistry.TitleOnlyTag tag;
            if (!TryGetCachedRecord<GedcomTagRegistry.TitleOnlyTag>(GedcomTagRegistry.GetTitleOnlyTags(), level, out tag))
            {
               LogUnsupportedLine();
               continue;
            }

            switch (tag)
            {
               case GedcomTagRegistry.TitleOnlyTag.File:
                  // A File tag is handed to ReadWindowBounds with the whole link, and a Title tag
                  // sets the link's title from the current value.
                  ReadWindowBounds(link);
                  break;
               case GedcomTagRegistry.TitleOnlyTag.Title:
                  SetMultimediaTitle(link, GetCurrentValue());
                  break;
               case GedcomTagRegistry.TitleOnlyTag.Note:
                  SaveFacts(GetMultimediaLinks(link));
                  break;
               default:
                  ReadRecords();
                  break;
            }
         }

         return link;
      }

      /// <summary>
      /// Builds a ReferenceRecord whose id comes from the current value and whose kind comes from
      /// the caller. Only a Type line sets a field inside the loop; every other line, recognized or
      /// not, is passed to ReadRecords.
      /// </summary>
      private static GedcomFile.ReferenceRecord ReadEvent(object kind)
      {
         System.Nullable<byte> level = GetCurrentRecord().Level;
         GedcomFile.ReferenceRecord record = new GedcomFile.ReferenceRecord();
         SetMediaId(record, GetCurrentValue());
         // The same kind object is passed to both SetMediaKind and SetMediaType before any
         // subordinate line is read.
         SetMediaKind(record, kind);
         SetMediaType(record, kind);
         while (CanAdvance() && !GetIsTopLevel())
         {
            SkipCurrent();
            if (IsLevelAtOrBelow(level))
            {
               break;
            }

            GedcomTagRegistry.TypeTag tag;
            if (!TryGetCachedRecord<GedcomTagRegistry.TypeTag>(GedcomTagRegistry.GetTypeTags(), level, out tag))
            {
               ReadRecords();
               continue;
            }

            if (tag == GedcomTagRegistry.TypeTag.Type)
            {
               // A Type line read later assigns record.Type, replacing whatever value it held
               // before the loop.
               record.Type = ReadValue();
            }
            else
            {
               ReadRecords();
            }
         }

         return record;
      }
   }
}

/*
 * Reads nested blocks of a line-based GEDCOM stream into GedcomFile objects: name parts,
 * annotations, task records, DNA results and their markers, source data, events and repository
 * citations. Each method saves the level of the record it starts on, then loops: it advances to
 * the next line, stops when IsLevelAtOrBelow(level) is true or the input runs out, and maps the
 * line's tag through a GedcomTagRegistry table to an enum case. Nested blocks go to other readers
 * such as RunReadNote, ReadLink, ReadLocus and RunParseEvent. The only shared state is the
 * current-record position behind the static calls, so the order of advancing and reading matters.
 */
namespace Gedcom.Export
{
	using System.Collections.Generic;


	using GedcomTags;

	using Genealogy3;

	internal partial class GedcomImporter : global::Core.GedcomImporter<global::Core.Contexts.SpacedTextParser>
	{
		#region Methods

        /// <summary>
        /// Parses a name part with its name and optional type.
        /// </summary>
        /// <returns>A new instance of the name part.</returns>
        internal static GedcomFile.NamePart ReadNamePart()
        {
            // The level is read before the loop advances, so it belongs to the line that opened
            // this name part, and each child line is compared against it to find where the part
            // ends.
            byte? level = GetCurrentRecord().Level;
            GedcomFile.NamePart namePart = new GedcomFile.NamePart();
            // The opening line's value becomes the name, and a type child may add the type later.
            namePart.Name = ReadValue();

            // The loop also ends at the end of input or on a top-level line, even when no
            // lower-level line was seen.
            while (HasMoreLines() && !GetIsTopLevel())
            {
                SkipCurrent();

                // A line at or below the saved level belongs to the next sibling or parent, so the
                // loop stops there.
                if (IsLevelAtOrBelow(level))
                {
                    break;
                }

                // The table is fetched again for each child line, and TryGetCachedRecord uses it
                // with the saved level to turn the current tag into a TypeOnlyTag.
                Dictionary<string, GedcomTagRegistry.TypeOnlyTag> fieldDict =
                    GedcomTagRegistry.GetTypeOnlyTags();
                GedcomTagRegistry.TypeOnlyTag parsedEnum;

                // A tag missing from the type-only table is passed to LogUnsupportedLine and the loop
                // moves on, so an unknown tag never stops the name part from being read.
                if (!TryGetCachedRecord(fieldDict, level, out parsedEnum))
                {
                    LogUnsupportedLine();
                    continue;
                }

                // Type is the only tag that is handled; if it appears twice, the second value
                // overwrites the first.
                if (parsedEnum == GedcomTagRegistry.TypeOnlyTag.Type)
                {
                    namePart.Type = ReadValue();
                }
                else
                {
                    // Tags that the table knows but this method does not handle are logged the
                    // same way as unknown tags.
                    LogUnsupportedLine();
                }
            }

            // The part is returned even when no child lines were read, and Type then keeps its
            // default.
            return namePart;
        }

        /// <summary>
        /// Parses an annotation with its notes and links.
        /// </summary>
        /// <returns>A new instance of the annotation.</returns>
        internal static GedcomFile.Annotation ParseIndividual()
        {
            byte? level = GetCurrentRecord().Level;
            GedcomFile.Annotation annotation = new GedcomFile.Annotation();
            // The id is the current name from the opening line, cast to string; a non-string
            // result throws InvalidCastException, and a null result is kept as a null id.
            annotation.Id = (string)RunReadCurrentName();

            // Unlike ReadNamePart, this loop tests CanAdvance instead of HasMoreLines.
            while (CanAdvance() && !GetIsTopLevel())
            {
                SkipCurrent();

                if (IsLevelAtOrBelow(level))
                {
                    break;
                }

                Dictionary<string, GedcomTagRegistry.NoteOnlyTag> fieldDict =
                    GedcomTagRegistry.GetNoteOnlyTags();
                GedcomTagRegistry.NoteOnlyTag parsedEnum;

                // Unmatched tags go to LogUnsupportedLine and matched but unhandled tags go to
                // ReadRecords; both log the line as unsupported.
                if (!TryGetCachedRecord(fieldDict, level, out parsedEnum))
                {
                    LogUnsupportedLine();
                    continue;
                }

                switch (parsedEnum)
                {
                    case GedcomTagRegistry.NoteOnlyTag.Note:
                        // The cast assumes RunReadNote returns a note for a note tag; anything
                        // else throws an InvalidCastException here.
                        GedcomFile.Note note = (GedcomFile.Note)RunReadNote();
                        // Notes are appended in file order, and repeated notes are all kept.
                        annotation.Notes.Add(note);
                        break;

                    case GedcomTagRegistry.NoteOnlyTag.Multimedia:
                        // ReadLink fills the annotation's existing Attribution in place; it
                        // returns nothing that is stored here.
                        ReadLink(annotation.Attribution);
                        break;

                    default:
                        ReadRecords();
                        break;
                }
            }

            return annotation;
        }

        /// <summary>
        /// Parses a task record with its status, notes and links.
        /// </summary>
        /// <returns>A new instance of the task record.</returns>
        internal static GedcomFile.TaskRecord ParseAssertion()
        {
            byte? level = GetCurrentRecord().Level;
            GedcomFile.TaskRecord task = new GedcomFile.TaskRecord();
            // The opening line's current name goes through AddStatusValue into the task before any
            // child line is read.
            AddStatusValue(task, RunReadCurrentName());

            // This loop stops on HasNextItem instead of GetIsTopLevel, as do the loops in
            // ReadRecord, ParseEvent and ParseRepositoryCitation.
            while (CanAdvance() && !HasNextItem())
            {
                SkipCurrent();

                if (IsLevelAtOrBelow(level))
                {
                    break;
                }

                Dictionary<string, GedcomTagRegistry.StatusTag> fieldDict =
                    GedcomTagRegistry.GetStatusTags();
                GedcomTagRegistry.StatusTag parsedEnum;

                if (!TryGetCachedRecord(fieldDict, level, out parsedEnum))
                {
                    LogUnsupportedLine();
                    continue;
                }

                switch (parsedEnum)
                {
                    case GedcomTagRegistry.StatusTag.Value:
                        // Value and Status children both go through SaveTask, each with its own
                        // getter applied to the task.
                        SaveTask(GetStatusValue(task));
                        break;

                    case GedcomTagRegistry.StatusTag.Status:
                        SaveTask(GetStatusState(task));
                        break;

                    case GedcomTagRegistry.StatusTag.Note:
                        // Each note child adds one entry, cast the same way as in ParseIndividual.
                        GedcomFile.Note note = (GedcomFile.Note)RunReadNote();
                        task.Notes.Add(note);
                        break;

                    case GedcomTagRegistry.StatusTag.Multimedia:
                        ReadLink(task.Attribution);
                        break;

                    default:
                        // Known tags that have no case here are logged as unsupported, so they
                        // stay out of the task.
                        LogUnsupportedLine();
                        break;
                }
            }

            return task;
        }

        /// <summary>
        /// Parses a DNA result and adds it to the list.
        /// </summary>
        /// <param name="results">The list of DNA results.</param>
        internal static void ReadSequences(List<GedcomFile.DnaResult> results)
        {
            byte? level = GetCurrentRecord().Level;
            // The result starts empty and is added to the list after the loop even if no child
            // line matched, so each call adds exactly one entry.
            GedcomFile.DnaResult result = new GedcomFile.DnaResult();

            while (HasMoreLines() && !GetIsTopLevel())
            {
                // Here the loop advances with ReadNextRecord, not SkipCurrent, and unknown tags go
                // to ReadRecords directly.
                ReadNextRecord();

                if (IsLevelAtOrBelow(level))
                {
                    break;
                }

                Dictionary<string, GedcomTagRegistry.GeneticSampleTag> fieldDict =
                    GedcomTagRegistry.GetGeneticSampleTags();
                GedcomTagRegistry.GeneticSampleTag parsedEnum;

                if (!TryGetCachedRecord(fieldDict, level, out parsedEnum))
                {
                    ReadRecords();
                    continue;
                }

                switch (parsedEnum)
                {
                    case GedcomTagRegistry.GeneticSampleTag.Description:
                        // Each scalar field takes the child line's value, and a repeated tag
                        // overwrites the earlier value, so the last one wins.
                        result.Description = ReadValue();
                        break;

                    case GedcomTagRegistry.GeneticSampleTag.FullSequence:
                        result.FullSequence = ReadValue();
                        break;

                    case GedcomTagRegistry.GeneticSampleTag.Name:
                        result.Name = ReadValue();
                        break;

                    case GedcomTagRegistry.GeneticSampleTag.ReferenceSample:
                        result.ReferenceSample = ReadValue();
                        break;

                    case GedcomTagRegistry.GeneticSampleTag.Haplogroup:
                        result.Haplogroup = ReadValue();
                        break;

                    case GedcomTagRegistry.GeneticSampleTag.Note:
                        // The note is read inline with ReadNote instead of being taken from
                        // RunReadNote as the other parsers do.
                        GedcomFile.Note note = ReadNote();
                        result.Notes.Add(note);
                        break;

                    case GedcomTagRegistry.GeneticSampleTag.Snps:
                        // SNP and STR children each add one marker to their own list through
                        // ReadLocus, which reads that marker's nested lines; three SNP tags give
                        // three SNP markers.
                        ReadLocus(result.SNPs);
                        break;

                    case GedcomTagRegistry.GeneticSampleTag.Strs:
                        ReadLocus(result.STRs);
                        break;

                    default:
                        ReadRecords();
                        break;
                }
            }

            // The result is added only after the loop finishes; if a nested reader throws, the
            // caller's list never gets this result.
            results.Add(result);
        }

        /// <summary>
        /// Parses a DNA marker and adds it to the list.
        /// </summary>
        /// <param name="markers">The list of SNPs or STRs.</param>
        internal static void ReadLocus(List<GedcomFile.DnaMarker> markers)
        {
            // ReadSequences calls this while the current record is the SNP or STR tag line, so
            // that line's level bounds the marker's children.
            byte? level = GetCurrentRecord().Level;
            GedcomFile.DnaMarker marker = new GedcomFile.DnaMarker();

            while (HasMoreLines() && !GetIsTopLevel())
            {
                // Advances with ReadNextRecord as ReadSequences does, and sends both unknown and
                // unhandled tags to ReadRecords.
                ReadNextRecord();

                if (IsLevelAtOrBelow(level))
                {
                    break;
                }

                Dictionary<string, GedcomTagRegistry.GeneticMarkerTag> fieldDict =
                    GedcomTagRegistry.GetGeneticMarkerTags();
                GedcomTagRegistry.GeneticMarkerTag parsedEnum;

                if (!TryGetCachedRecord(fieldDict, level, out parsedEnum))
                {
                    ReadRecords();
                    continue;
                }

                switch (parsedEnum)
                {
                    case GedcomTagRegistry.GeneticMarkerTag.Marker:
                        // All marker fields are kept as the strings that were read, and values
                        // such as Repeats or Position are not turned into numbers here.
                        marker.Marker = ReadValue();
                        break;

                    case GedcomTagRegistry.GeneticMarkerTag.Repeats:
                        marker.Repeats = ReadValue();
                        break;

                    case GedcomTagRegistry.GeneticMarkerTag.Rsid:
                        marker.RSID = ReadValue();
                        break;

                    case GedcomTagRegistry.GeneticMarkerTag.Chromosome:
                        marker.Chromosome = ReadValue();
                        break;

                    case GedcomTagRegistry.GeneticMarkerTag.Difference:
                        marker.Difference = ReadValue();
                        break;

                    case GedcomTagRegistry.GeneticMarkerTag.Genotype:
                        marker.Genotype = ReadValue();
                        break;

                    case GedcomTagRegistry.GeneticMarkerTag.Position:
                        marker.Position = ReadValue();
                        break;

                    default:
                        ReadRecords();
                        break;
                }
            }

            // The marker is always added, even with every field unset, and the caller's list
            // decides whether it is an SNP or an STR.
            markers.Add(marker);
        }

        /// <summary>
        /// Parses the events, responsible agency, notes and links of the
        /// source data.
        /// </summary>
        /// <param name="record">The source data.</param>
        internal static void ReadRecord(object record)
        {
            // The record is typed as object, and each case that touches its lists casts it to
            // GedcomFile.SourceData, so a record of another type throws InvalidCastException only
            // when such a child line appears.
            byte? level = GetCurrentRecord().Level;

            while (CanAdvance() && !HasNextItem())
            {
                SkipCurrent();

                if (IsLevelAtOrBelow(level))
                {
                    break;
                }

                Dictionary<string, GedcomTagRegistry.EventAgencyTag> fieldDict =
                    GedcomTagRegistry.GetEventAgencyTags();
                GedcomTagRegistry.EventAgencyTag parsedEnum;

                if (!TryGetCachedRecord(fieldDict, level, out parsedEnum))
                {
                    LogUnsupportedLine();
                    continue;
                }

                switch (parsedEnum)
                {
                    case GedcomTagRegistry.EventAgencyTag.Event:
                        // The cast assumes RunParseEvent produces an event detail when the
                        // current tag is an event.
                        GedcomFile.EventDetail eventDetail =
                            (GedcomFile.EventDetail)RunParseEvent();
                        ((GedcomFile.SourceData)record).Events.Add(eventDetail);
                        break;

                    case GedcomTagRegistry.EventAgencyTag.ResponsibleAgency:
                        // A responsible-agency child passes the uncast record and the current
                        // line's value to SetEventAgencyName.
                        SetEventAgencyName(record, GetCurrentValue());
                        break;

                    case GedcomTagRegistry.EventAgencyTag.Note:
                        GedcomFile.Note note = (GedcomFile.Note)RunReadNote();
                        ((GedcomFile.SourceData)record).Notes.Add(note);
                        break;

                    case GedcomTagRegistry.EventAgencyTag.Multimedia:
                        // Links fill the source data's Attribution in place, as they do in the
                        // other parsers.
                        ReadLink(((GedcomFile.SourceData)record).Attribution);
                        break;

                    default:
                        // Known but unhandled tags are logged, so they are not read into the
                        // source data.
                        LogUnsupportedLine();
                        break;
                }
            }
        }

        /// <summary>
        /// Parses an event with its date and place.
        /// </summary>
        /// <returns>A new instance of the event detail.</returns>
        internal static GedcomFile.EventDetail ParseEvent()
        {
            byte? level = GetCurrentRecord().Level;
            GedcomFile.EventDetail eventDetail = new GedcomFile.EventDetail();
            // WriteNumberPair runs on eventDetail.Events while the cursor is still on the opening
            // line, before any child is read.
            WriteNumberPair(eventDetail.Events);

            while (CanAdvance() && !HasNextItem())
            {
                SkipCurrent();

                if (IsLevelAtOrBelow(level))
                {
                    break;
                }

                Dictionary<string, GedcomTagRegistry.DatePlaceTag> fieldDict =
                    GedcomTagRegistry.GetDatePlaceTags();
                GedcomTagRegistry.DatePlaceTag parsedEnum;

                if (!TryGetCachedRecord(fieldDict, level, out parsedEnum))
                {
                    LogUnsupportedLine();
                    continue;
                }

                switch (parsedEnum)
                {
                    case GedcomTagRegistry.DatePlaceTag.Date:
                        // The date reader fills the object that GetSourceEventDate returns for
                        // this event, and nothing is assigned to the event here.
                        ReadGedcomDate(GetSourceEventDate(eventDetail));
                        break;

                    case GedcomTagRegistry.DatePlaceTag.Place:
                        // A place child passes eventDetail.Place to ResetPlaceCache, and nothing
                        // is assigned here either.
                        ResetPlaceCache(eventDetail.Place);
                        break;

                    default:
                        LogUnsupportedLine();
                        break;
                }
            }

            // The event is returned even without date or place children, and only the work done by
            // WriteNumberPair is in it then.
            return eventDetail;
        }

        /// <summary>
        /// Parses the repository citation.
        /// </summary>
        /// <returns>A new instance of the repository citation.</returns>
        internal static GedcomFile.RepositoryCitation ParseRepositoryCitation()
        {
            byte? level = GetCurrentRecord().Level;
            GedcomFile.RepositoryCitation repositoryCitation =
                new GedcomFile.RepositoryCitation();
            // The id is the current name cast to string, as in ParseIndividual, with the same
            // exception on a non-string result.
            repositoryCitation.Id = (string)RunReadCurrentName();

            while (CanAdvance() && !HasNextItem())
            {
                // This parser advances with ReadNextRecord, like the DNA readers, but logs unknown
                // tags like the other parsers.
                ReadNextRecord();

                if (IsLevelAtOrBelow(level))
                {
                    break;
                }

                Dictionary<string, GedcomTagRegistry.CallNumberTag> fieldDict =
                    GedcomTagRegistry.GetCallNumberTags();
                GedcomTagRegistry.CallNumberTag parsedEnum;

                if (!TryGetCachedRecord(fieldDict, level, out parsedEnum))
                {
                    LogUnsupportedLine();
                    continue;
                }

                switch (parsedEnum)
                {
                    case GedcomTagRegistry.CallNumberTag.CallNumber:
                        // Each call-number child is read by RunReadRootNode and cast to
                        // CallNumberRecord; several are kept in file order.
                        GedcomFile.CallNumberRecord callNumber =
                            (GedcomFile.CallNumberRecord)RunReadRootNode();
                        repositoryCitation.CallNumbers.Add(callNumber);
                        break;

                    case GedcomTagRegistry.CallNumberTag.Note:
                        GedcomFile.Note note = (GedcomFile.Note)RunReadNote();
                        repositoryCitation.Notes.Add(note);
                        break;

                    case GedcomTagRegistry.CallNumberTag.Multimedia:
                        ReadLink(repositoryCitation.Attribution);
                        break;

                    default:
                        LogUnsupportedLine();
                        break;
                }
            }

            // The citation is returned with whatever children were found, and its lists stay empty
            // when none were found.
            return repositoryCitation;
        }

        #endregion
    }
}

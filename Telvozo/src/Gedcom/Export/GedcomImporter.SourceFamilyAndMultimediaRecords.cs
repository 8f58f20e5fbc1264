/*
 * Three static loaders each read one top-level record the same way. Each takes the level of the
 * current line, creates an empty record and gives it a key from GetUniqueKeyOrDefault over its
 * target dictionary (sources, families or TasksById). It then walks the following lines until the
 * input ends, HasNextItem is true, or a line at the same or a shallower level appears. Each line's
 * tag is resolved against a tag table and handed to a helper reader. The record is then stored in
 * the dictionary under the key read back from it.
 */
namespace Gedcom.Export
{
	using Core;
	using GedcomTags;
	using Genealogy3;

	internal partial class GedcomImporter : GedcomImporter<global::Core.Contexts.SpacedTextParser>
	{
		/// <summary>
		/// Reads a source record with its sub-tags and stores it by its key.
		/// </summary>
		private static void LoadSourceRecord()
		{
			// Lines deeper than this level belong to the record, and the first line at this level
			// or above ends it.
			byte? level = GetCurrentRecord().Level;
			var source = new GedcomFile.SourceRecord();
			// The key comes from the sources dictionary and is read back through GetFamilyKey when
			// the record is stored at the end.
			SetFamilyId(source, GetUniqueKeyOrDefault<GedcomFile.SourceRecord>(sources));
			while (HasMoreLines() && !HasNextItem())
			{
				// SkipCurrent runs before the level test, so the test and the tag lookup look at
				// the line reached after it, not the record's header line.
				SkipCurrent();
				// This is a lifted nullable comparison: if either Level is null the result is
				// false, so the loop does not break.
				if (GetCurrentRecord().Level <= level)
				{
					break;
				}

				GedcomTagRegistry.SourceTag tag;
				// The tag lookup also takes the record's level. A line it cannot match is logged
				// and skipped, and the loop goes on to the next line instead of ending the record.
				if (!TryGetCachedRecord<GedcomTagRegistry.SourceTag>(GedcomTagRegistry.GetSourceTags(), level, out tag))
				{
					LogUnsupportedLine();
					continue;
				}

				switch (tag)
				{
					case GedcomTagRegistry.SourceTag.Author:
						// Author, Title and Publisher are read with RunReadFullValue, while
						// Abbreviation below uses ReadValue.
						SetAuthor(source, RunReadFullValue());
						break;

					case GedcomTagRegistry.SourceTag.Title:
						SetSourceTitle(source, RunReadFullValue());
						break;

					case GedcomTagRegistry.SourceTag.Abbreviation:
						SetAbbreviation(source, ReadValue());
						break;

					case GedcomTagRegistry.SourceTag.Repository:
						// The result of each Run* reader is cast to the list's element type, so a
						// result of any other type throws InvalidCastException here.
						source.RepositoryCitations.Add((GedcomFile.RepositoryCitation)RunParseRepositoryCitation());
						break;

					case GedcomTagRegistry.SourceTag.CallNumber:
						// CallNumber is a known tag but is logged the same way as the default
						// case.
						LogUnsupportedLine();
						break;

					case GedcomTagRegistry.SourceTag.Publisher:
						SetPublisher(source, RunReadFullValue());
						break;

					case GedcomTagRegistry.SourceTag.Text:
						ReadNoteText(GetNoteText(source));
						break;

					case GedcomTagRegistry.SourceTag.Note:
						source.Notes.Add((GedcomFile.Note)RunReadNote());
						break;

					case GedcomTagRegistry.SourceTag.Reference:
						ReadLink(source.Attribution);
						break;

					case GedcomTagRegistry.SourceTag.Multimedia:
						source.Multimedia.Add((GedcomFile.MultimediaLink)RunReadMultimedia());
						break;

					case GedcomTagRegistry.SourceTag.Data:
						RunReadRecord(GetData(source));
						break;

					case GedcomTagRegistry.SourceTag.Change:
						SaveMedia(GetNoteLinks(source));
						break;

					case GedcomTagRegistry.SourceTag.Restriction:
						SaveCitation(GetNoteFlags(source));
						break;

					case GedcomTagRegistry.SourceTag.Uid:
						// Uid, ExternalId and RecordId all append to BranchStatus and differ only
						// in the value passed through LookupByIndex.
						source.BranchStatus.Add((GedcomFile.ReferenceRecord)RunReadEvent(LookupByIndex(38608)));
						break;

					case GedcomTagRegistry.SourceTag.ExternalId:
						source.BranchStatus.Add(ReadEvent(LookupByIndex(43368)));
						break;

					case GedcomTagRegistry.SourceTag.RecordId:
						source.BranchStatus.Add(ReadEvent(LookupByIndex(57720)));
						break;

					default:
						LogUnsupportedLine();
						break;
				}
			}

			// Because this uses the indexer and not Add, a later record with the same key replaces
			// the earlier one instead of throwing.
			sources[(string)GetFamilyKey(source)] = source;
		}

		/// <summary>
		/// Reads a family record with its sub-tags and stores it by its key.
		/// </summary>
		private static void LoadFamilyRecord()
		{
			byte? level = GetCurrentRecord().Level;
			var family = new GedcomFile.FamilyRecord();
			// As with sources, the key is chosen from the families dictionary before any sub-line
			// is read.
			SetFamilyKey(family, GetUniqueKeyOrDefault<GedcomFile.FamilyRecord>(families));
			while (HasMoreLines() && !HasNextItem())
			{
				SkipCurrent();
				if (GetCurrentRecord().Level <= level)
				{
					break;
				}

				GedcomTagRegistry.FamilyTag tag;
				// Unknown family sub-tags are logged by ReadRecords directly rather than through
				// LogUnsupportedLine as in the source loop.
				if (!TryGetCachedRecord<GedcomTagRegistry.FamilyTag>(GedcomTagRegistry.GetFamilyTags(), level, out tag))
				{
					// After ReadRecords handles the unmatched line, continue skips the switch.
					ReadRecords();
					continue;
				}

				switch (tag)
				{
					case GedcomTagRegistry.FamilyTag.Privacy:
						SaveFacts(GetFamilyChildren(family));
						break;

					case GedcomTagRegistry.FamilyTag.Husband:
						RunReadLinkBody(GetHusband(family));
						break;

					case GedcomTagRegistry.FamilyTag.Wife:
						RunReadLinkBody(GetWife(family));
						break;

					case GedcomTagRegistry.FamilyTag.Child:
						ReadLink(family.ParentAssociations);
						break;

					case GedcomTagRegistry.FamilyTag.Event:
					// Event and Fact share one case, so both are built with RunBuildEvent(true)
					// and end up in Facts.
					case GedcomTagRegistry.FamilyTag.Fact:
						family.Facts.Add((GedcomFile.Event)RunBuildEvent(true));
						break;

					case GedcomTagRegistry.FamilyTag.FamilyEvent:
						family.Children.Add((GedcomFile.FamilyEventRecord)RunBuildRecord(true));
						break;

					case GedcomTagRegistry.FamilyTag.Ordinance:
						family.Marriages.Add((GedcomFile.OrdinanceEvent)RunBuildFact(true));
						break;

					case GedcomTagRegistry.FamilyTag.Change:
						SaveMedia(GetFamilyEvents(family));
						break;

					case GedcomTagRegistry.FamilyTag.Restriction:
						SaveCitation(GetFamilyFacts(family));
						break;

					case GedcomTagRegistry.FamilyTag.Source:
						family.Citations.Add((GedcomFile.Citation)RunReadCitation());
						break;

					case GedcomTagRegistry.FamilyTag.Note:
						family.Notes.Add((GedcomFile.Note)RunReadNote());
						break;

					case GedcomTagRegistry.FamilyTag.Reference:
						ReadLink(family.Attribution);
						break;

					case GedcomTagRegistry.FamilyTag.Multimedia:
						family.Multimedia.Add((GedcomFile.MultimediaLink)RunReadMultimedia());
						break;

					case GedcomTagRegistry.FamilyTag.Uid:
						family.DissolvedMarriages.Add(ReadEvent(LookupByIndex(38608)));
						break;

					case GedcomTagRegistry.FamilyTag.ExternalId:
						family.DissolvedMarriages.Add((GedcomFile.ReferenceRecord)RunReadEvent(LookupByIndex(43368)));
						break;

					case GedcomTagRegistry.FamilyTag.RecordId:
						family.DissolvedMarriages.Add((GedcomFile.ReferenceRecord)RunReadEvent(LookupByIndex(57720)));
						break;

					case GedcomTagRegistry.FamilyTag.Submitter:
						// Each Submitter line creates a new Link holding the name read by
						// ReadCurrentName, so repeated lines add separate entries.
						var link = new GedcomFile.Link();
						SetLinkCode(link, ReadCurrentName());
						family.UserReferences.Add(link);
						break;

					case GedcomTagRegistry.FamilyTag.Association:
						family.Associations.Add((GedcomFile.Association)RunReadAssociation());
						break;

					case GedcomTagRegistry.FamilyTag.Custom:
						WriteTagged(family.Restriction);
						break;

					// Only tags the table resolves but the switch does not list reach this point.
					default:
						LogUnsupportedLine();
						break;
				}
			}

			// The family is stored under the value from GetFamilyIdValue and replaces any family
			// already held under that key.
			families[(string)GetFamilyIdValue(family)] = family;
		}

		/// <summary>
		/// Reads a repository record with its sub-tags and stores it by its key.
		/// </summary>
		private static void LoadMultimediaRecord()
		{
			byte? level = GetCurrentRecord().Level;
			GetLineNumber();
			var repository = new GedcomFile.RepositoryRecord();
			// The key is chosen from TasksById, the same dictionary the record is written to at
			// the end.
			repository.Id = GetUniqueKeyOrDefault<GedcomFile.RepositoryRecord>(TasksById);
			// This loop ends on CanAdvance rather than HasMoreLines, but otherwise follows the
			// same level-bounded walk.
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				if (GetCurrentRecord().Level <= level)
				{
					break;
				}

				GedcomTagRegistry.NoteTag tag;
				// Sub-tags here are resolved against the note tag table, so only tags it knows
				// reach the switch.
				if (!TryGetCachedRecord<GedcomTagRegistry.NoteTag>(GedcomTagRegistry.GetNoteTags(), level, out tag))
				{
					LogUnsupportedLine();
					continue;
				}

				switch (tag)
				{
					case GedcomTagRegistry.NoteTag.Name:
						RunReadMediaFile(repository);
						break;

					case GedcomTagRegistry.NoteTag.Privacy:
						SaveFacts(GetSourceLinks(repository));
						break;

					case GedcomTagRegistry.NoteTag.Change:
						SaveMedia(repository.Modified);
						break;

					case GedcomTagRegistry.NoteTag.Restriction:
						SaveCitation(repository.Submitter);
						break;

					case GedcomTagRegistry.NoteTag.Note:
						repository.Notes.Add((GedcomFile.Note)RunReadNote());
						break;

					case GedcomTagRegistry.NoteTag.Reference:
						ReadLink(repository.Sources);
						break;

					case GedcomTagRegistry.NoteTag.Source:
						repository.Citations.Add(ReadCitation());
						break;

					case GedcomTagRegistry.NoteTag.Uid:
						// As in the source loop, the three identifier tags all append to
						// BranchStatus and differ only in the LookupByIndex argument.
						repository.BranchStatus.Add((GedcomFile.ReferenceRecord)RunReadEvent(LookupByIndex(38608)));
						break;

					case GedcomTagRegistry.NoteTag.RecordId:
						repository.BranchStatus.Add((GedcomFile.ReferenceRecord)RunReadEvent(LookupByIndex(57720)));
						break;

					case GedcomTagRegistry.NoteTag.ExternalId:
						repository.BranchStatus.Add((GedcomFile.ReferenceRecord)RunReadEvent(LookupByIndex(43368)));
						break;

					default:
						// Unlike the source and family loops, an unlisted tag here goes to
						// ReadRecords instead of LogUnsupportedLine.
						ReadRecords();
						break;
				}
			}

			// The key is read back through GetSourceId, and the indexer replaces any record
			// already stored under it.
			TasksById[(string)GetSourceId(repository)] = repository;
		}
	}
}

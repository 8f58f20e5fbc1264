/*
 * Reads a GEDCOM-style file into typed records held in static dictionaries. TryImport clears the
 * shared static state, may first unpack an archive into a cache folder, opens the database, and
 * then reads, imports and logs in that order. ReadTopLevelRecords walks the top-level lines,
 * classifies each one through the tag registry and hands it to a per-kind reader until a trailer
 * appears. ReadHeader and LoadIndividualRecord use the same pattern: they note the level of their
 * opening line, consume deeper lines and dispatch on each line's tag. Because every field is
 * static and shared between calls, state is reset both before and after each import.
 */
using System;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using ErrorReporting;
using FileCaching;
using GedcomTags;
using Genealogy3;
using Localization3;
using PackagedFileHelpers;
using HeaderTag = GedcomTags.GedcomTagRegistry.HeaderTag;
using IndividualTag = GedcomTags.GedcomTagRegistry.IndividualTag;
using RecordKind = GedcomTags.GedcomTagRegistry.RecordKind;

namespace Gedcom.Export
{
	internal partial class GedcomImporter : global::Core.GedcomImporter<global::Core.Contexts.SpacedTextParser>
	{
		/// <summary>
		/// Set by TryImport from PackagedFileUtil.GetDirectoryCandidates, using the resolved path
		/// and the SkipUnknown flag.
		/// </summary>
		private static IEnumerable<string> PendingLines;
		private static object dataCollection;
		private static readonly Dictionary<string, string> personIdMap;
		private static readonly Dictionary<string, string> PersonTags;
		private static readonly Dictionary<string, string> FamilyTags;
		private static readonly Dictionary<string, string> AuthorLookup;
		private static readonly Dictionary<string, string> MediaLookup;
		private static readonly Dictionary<string, string> NoteTags;
		private static readonly Dictionary<string, string> PlaceTags;
		private static readonly Dictionary<string, string> EventTags;
		private static object CurrentRecord;
		/// <summary>
		/// True when the incoming path matched the looked-up value; in that case the input is
		/// treated as an archive and read from a cache copy.
		/// </summary>
		private static bool SkipUnknown;
		private static object CurrentNode;
		/// <summary>
		/// Filled at the end of LoadIndividualRecord, keyed by the string from GetPersonId;
		/// GetUniqueKeyOrDefault consults it when assigning a new person's Id.
		/// </summary>
		private static readonly Dictionary<string, GedcomFile.IndividualRecord> individualRecords;
		private static readonly Dictionary<string, GedcomFile.SourceRecord> sources;
		private static readonly Dictionary<string, GedcomFile.SubmitterRecord> RepositoriesById;
		private static readonly Dictionary<string, GedcomFile.AgentRecord> SourcesById;
		private static readonly Dictionary<string, GedcomFile.RepositoryRecord> TasksById;
		private static readonly Dictionary<string, GedcomFile.FamilyRecord> families;
		private static readonly Dictionary<string, GedcomFile.TextRecord> MultimediaById;
		private static readonly Dictionary<string, GedcomFile.ResearchTask> PlacesById;
		private static object CurrentParent;

		public static bool TryImport(object filePath, object context, object collection, string optionalCategory = "")
		{
			try
			{
				ResetState();
				// ResetState runs first so nothing from an earlier import leaks into the
				// comparison or into later reads.
				SkipUnknown = ValuesEqual(filePath, LookupByIndex(51780));
				if (SkipUnknown)
				{
					// Returning false here still runs the finally block, so state is reset even on
					// this early exit.
					if (!FileExtensionVerifier.IsOfKind(filePath, FileExtensionVerifier.ExtensionKind.Archive))
					{
						return false;
					}
					// The path is replaced with a location inside the cache entry, and
					// TryOpenDatabase opens that location rather than the caller's path.
					CurrentNode = AppStorage.ResolveCacheEntryPath(string.Empty, true);
					CopyValue(CurrentNode, filePath);
					filePath = CombinePath(CurrentNode, LookupByIndex(51792));
				}
				// The file type is always passed as GedcomUnknown, whichever branch produced the
				// path.
				if (!TryOpenDatabase(filePath, context, optionalCategory, DatabaseFileType.GedcomUnknown))
				{
					return false;
				}
				PendingLines = PackagedFileUtil.GetDirectoryCandidates(filePath, SkipUnknown);
				dataCollection = collection;
				// Records must be read before the import step runs, and the log is written last;
				// true is returned only if none of these steps throws.
				RunReadTopLevelRecords();
				RunImportDocument();
				WriteLog();
				return true;
			}
			catch (Exception ex)
			{
				// Every exception is reported and turned into false, so callers get no exception
				// from this method; the finally block still clears the state afterwards.
				ReportingService.SubmitLog(ex, true, null, null, null, null);
				return false;
			}
			finally
			{
				ResetState();
			}
		}

		private static void ReadTopLevelRecords()
		{
			// Moves once onto the first line before the loop, so each iteration starts on the line
			// it classifies.
			if (CanAdvance())
			{
				SkipCurrent();
			}
			while (HasMoreLines())
			{
				// The flag is cleared for every top-level record, so nothing set while reading one
				// record carries into the next.
				SetFlag(false);
				RecordKind kind;
				// Level -1 is passed at the top level. An unrecognised record is logged and
				// skipped one line at a time.
				if (!TryGetCachedRecord<RecordKind>(GedcomTagRegistry.GetRecordKinds(), -1, out kind))
				{
					LogUnsupportedLine();
					SkipCurrent();
					continue;
				}
				switch (kind)
				{
				case RecordKind.Header:
					ReadHeaderRecord();
					break;
				// A trailer ends the read even if more lines follow it.
				case RecordKind.Trailer:
					return;
				case RecordKind.Individual:
					LoadIndividualRecord();
					break;
				case RecordKind.Source:
					LoadSourceRecord();
					break;
				case RecordKind.Repository:
					LoadRepositoryRecord();
					break;
				case RecordKind.Multimedia:
					ReadMultimediaRecord();
					break;
				case RecordKind.Submitter:
					LoadSubmitterRecord();
					break;
				case RecordKind.Family:
					ReadFamilyRecord();
					break;
				case RecordKind.Note:
					ReadNoteRecord();
					break;
				case RecordKind.Task:
					LoadTaskRecord();
					break;
				default:
					// Unlisted kinds are consumed by ReadRecords and then ReadNextRecord.
					ReadRecords();
					ReadNextRecord();
					break;
				}
			}
		}

		private static void ReadHeader()
		{
			// The header's own level is the boundary. With the header at level 0, lines at level 1
			// or deeper are handled, and the next level-0 line ends the loop and is left current
			// for the caller.
			byte? headerLevel = GetCurrentRecord().Level;
			while (HasMoreLines() && !GetIsTopLevel())
			{
				SkipCurrent();
				byte? level = GetCurrentRecord().Level;
				// This is a lifted nullable comparison, so if either level is null it is false and
				// the line is treated as part of the header.
				if (level <= headerLevel)
				{
					return;
				}
				HeaderTag tag;
				if (!TryGetCachedRecord<HeaderTag>(GedcomTagRegistry.GetHeaderTags(), headerLevel, out tag))
				{
					// An unknown header tag is only logged, not consumed through ReadRecords,
					// which differs from the individual reader.
					LogUnsupportedLine();
					continue;
				}
				GedcomFile.FileHeader header;
				switch (tag)
				{
				case HeaderTag.GedcomVersion:
					ReadGedcomVersion();
					break;
				case HeaderTag.CharacterSet:
					ClearSelection();
					break;
				case HeaderTag.Source:
					ReadHeaderSource();
					break;
				case HeaderTag.Destination:
					((GedcomFile.FileHeader)CurrentRecord).Destination = (string)GetCurrentValue();
					break;
				case HeaderTag.Date:
					RunReadChangeStamp(GetDate(CurrentRecord));
					break;
				case HeaderTag.Submitter:
					SetMessage(CurrentRecord, ReadCurrentName());
					break;
				case HeaderTag.Copyright:
					((GedcomFile.FileHeader)CurrentRecord).Copyright = (string)GetCurrentValue();
					break;
				case HeaderTag.Language:
					SetLanguage(CurrentRecord, GetCurrentValue());
					break;
				case HeaderTag.Place:
					ReadHeaderPlace();
					break;
				case HeaderTag.Note:
					// Notes are appended to the header in the order they appear.
					GedcomFile.Note note = (GedcomFile.Note)RunReadNote();
					header = (GedcomFile.FileHeader)CurrentRecord;
					header.Notes.Add(note);
					break;
				case HeaderTag.Submission:
					header = (GedcomFile.FileHeader)CurrentRecord;
					ReadLink(header.Attribution);
					break;
				case HeaderTag.Title:
					SetTitle(CurrentRecord, GetCurrentValue());
					break;
				case HeaderTag.Schema:
				// Schema has no handling of its own and falls through to ReadRecords with unknown
				// tags.
				default:
					ReadRecords();
					break;
				}
			}
		}

		private static void LoadIndividualRecord()
		{
			byte? personLevel = GetCurrentRecord().Level;
			GedcomFile.IndividualRecord person = new GedcomFile.IndividualRecord();
			// The Id is assigned before any line is read, so sub-readers working on this person
			// see a value already set.
			person.Id = GetUniqueKeyOrDefault<GedcomFile.IndividualRecord>(individualRecords);
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				byte? level = GetCurrentRecord().Level;
				if (level <= personLevel)
				{
					// Break rather than return, so the finished person is still stored at the end
					// of the method.
					break;
				}
				IndividualTag tag;
				if (!TryGetCachedRecord<IndividualTag>(GedcomTagRegistry.GetIndividualTags(), personLevel, out tag))
				{
					// Unknown individual tags are consumed with ReadRecords instead of being
					// logged.
					ReadRecords();
					continue;
				}
				GedcomFile.Link link;
				switch (tag)
				{
				case IndividualTag.Privacy:
					SaveFacts(GetFactValue(person));
					break;
				case IndividualTag.Name:
					GedcomFile.NameRecord name = ReadIndividual();
					person.Names.Add(name);
					break;
				case IndividualTag.Sex:
					SaveStatus(GetSex(person));
					break;
				case IndividualTag.Death:
					// Colored is set before the event is built, so it is true even if building the
					// event later throws.
					person.Colored = true;
					GedcomFile.Event deathEvent = (GedcomFile.Event)RunBuildEvent(false);
					person.Facts.Add(deathEvent);
					break;
				case IndividualTag.Event:
				case IndividualTag.Attribute:
					GedcomFile.Event personEvent = BuildEvent(false);
					person.Facts.Add(personEvent);
					break;
				case IndividualTag.FamilyEvent:
					GedcomFile.FamilyEventRecord familyEvent = BuildRecord(false);
					person.Relationships.Add(familyEvent);
					break;
				case IndividualTag.Ordinance:
					GedcomFile.OrdinanceEvent ordinance = BuildFact(false);
					person.Living.Add(ordinance);
					break;
				case IndividualTag.ResearchTask:
					GedcomFile.TaskRecord task = (GedcomFile.TaskRecord)RunParseAssertion();
					person.Private.Add(task);
					break;
				case IndividualTag.Annotation:
					GedcomFile.Annotation annotation = (GedcomFile.Annotation)RunParseIndividual();
					person.ThoughtToBe.Add(annotation);
					break;
				case IndividualTag.Association:
					GedcomFile.Association association = (GedcomFile.Association)RunReadAssociation();
					person.Associations.Add(association);
					break;
				case IndividualTag.Multimedia:
					person.Multimedia.Add((GedcomFile.MultimediaLink)RunReadMultimedia());
					break;
				case IndividualTag.Note:
					GedcomFile.Note note = (GedcomFile.Note)RunReadNote();
					person.Notes.Add(note);
					break;
				case IndividualTag.Submitter:
					ReadLink(person.GroupMembership);
					break;
				case IndividualTag.Source:
					person.Citations.Add(ReadCitation());
					break;
				case IndividualTag.MediaReference:
					SaveMedia(GetMediaValue(person));
					break;
				case IndividualTag.CitationReference:
					SaveCitation(GetCitationValue(person));
					break;
				case IndividualTag.AncestorInterest:
					ReadLink(person.UserReferences);
					break;
				case IndividualTag.ChildFamily:
					link = new GedcomFile.Link();
					SetLinkCode(link, RunReadCurrentName());
					person.Bookmark.Add(link);
					break;
				case IndividualTag.SpouseFamily:
					link = new GedcomFile.Link();
					SetLinkCode(link, RunReadCurrentName());
					person.Conversation.Add(link);
					break;
				case IndividualTag.UserReference:
					// These three reference kinds differ only in the string passed to
					// RunReadEvent, and all of them land in BranchStatus.
					GedcomFile.ReferenceRecord userReference = (GedcomFile.ReferenceRecord)RunReadEvent(LookupByIndex(38608));
					person.BranchStatus.Add(userReference);
					break;
				case IndividualTag.UniqueId:
					GedcomFile.ReferenceRecord uniqueId = (GedcomFile.ReferenceRecord)RunReadEvent(StringTable.GetString(43368));
					person.BranchStatus.Add(uniqueId);
					break;
				case IndividualTag.ExternalId:
					GedcomFile.ReferenceRecord externalId = (GedcomFile.ReferenceRecord)RunReadEvent(StringTable.GetString(57720));
					person.BranchStatus.Add(externalId);
					break;
				case IndividualTag.Alias:
					// An alias link is kept only when IsEmptyEntry holds for the current line;
					// otherwise the line is logged as unsupported.
					if (IsEmptyEntry(GetCurrentRecord()))
					{
						link = new GedcomFile.Link();
						SetLinkCode(link, RunReadCurrentName());
						person.Attribution.Add(link);
					}
					else
					{
						LogUnsupportedLine();
					}
					break;
				case IndividualTag.Creation:
					ReadSequences(person.Changes);
					break;
				case IndividualTag.Change:
					ReadSequences(person.OnDemand);
					break;
				case IndividualTag.Custom:
					ReadSequences(person.VariationRequest);
					break;
				case IndividualTag.EndOfTree:
					// Some flags come from HasPendingQueue and others from IsValidGedcomValue;
					// each tag keeps the source shown here.
					SetEndOfTree(person, HasPendingQueue());
					break;
				case IndividualTag.NoDescendants:
					person.Lds = HasPendingQueue();
					break;
				case IndividualTag.Verified:
					person.IsOk = IsValidGedcomValue();
					break;
				case IndividualTag.HasChildren:
					SetHasChildren(person, HasPendingQueue());
					break;
				case IndividualTag.Living:
					person.IsOkToCombineIfSelected = IsValidGedcomValue();
					break;
				case IndividualTag.Disconnected:
					person.ShowMergeProposal = IsValidGedcomValue();
					break;
				case IndividualTag.HasSpouse:
					SetHasSpouse(person, HasPendingQueue());
					break;
				case IndividualTag.HasParents:
					SetHasParents(person, HasPendingQueue());
					break;
				case IndividualTag.Favorite:
					person.CanBeChanged = IsValidGedcomValue();
					break;
				case IndividualTag.PrivateFlag:
					SetIsPrivate(person, HasPendingQueue());
					break;
				// FamilyCrest is logged exactly like an unknown tag.
				case IndividualTag.FamilyCrest:
				default:
					LogUnsupportedLine();
					break;
				}
			}
			// The dictionary indexer overwrites, so a second person with the same id replaces the
			// first without an error.
			individualRecords[(string)GetPersonId(person)] = person;
		}
	} // class GedcomImporter
} // namespace

/*
 * Reads note text from GEDCOM lines and parses single numeric or comparison values, and it also
 * copies parsed GEDCOM records into the shared data collection. All members are static and share
 * state through static fields: the current line and record, the record dictionaries, the tag maps
 * and dataCollection. ImportDocument runs the steps in a fixed sequence. Each Import method walks
 * the values of one record dictionary, converts each record with a reader call, and adds the
 * result to a collection on dataCollection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Telvozo.MyFamilyTree;
using Core;
using DateParsing;
using GedcomTags;
using Genealogy3;
using StringExtensions;

namespace Gedcom.Export
{
	internal partial class GedcomImporter : Core.GedcomImporter<global::Core.Contexts.SpacedTextParser>
	{
		/// <summary>
		/// Starts the note text with the current line's data, then consumes the lines that follow
		/// until a line at or below the note's own level, a top-level line, or the end of input.
		/// Continuation lines extend the text, link and language tags set note properties, and
		/// other registry tags are logged as unsupported. Lines not found in the registry are
		/// handed to ReadRecords.
		/// </summary>
		private static void ReadNoteText(object note)
		{
			// The level is captured before advancing because each later line is compared against
			// the note's level, not its own.
			int? recordLevel = GetCurrentRecord().Level;
			StringBuilder text = new StringBuilder(GetCurrentData());
			while (CanAdvance() && !GetIsTopLevel())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(recordLevel))
				{
					break;
				}
				Dictionary<string, GedcomTagRegistry.LanguageOnlyTag> tags = GedcomTagRegistry.GetLanguageOnlyTags();
				if (TryGetCachedRecord(tags, recordLevel, out GedcomTagRegistry.LanguageOnlyTag tag))
				{
					switch (tag)
					{
					case GedcomTagRegistry.LanguageOnlyTag.Continuation:
						// A line break goes in before the continued text, so each continuation
						// begins on a new line of the note.
						AppendLine3(text);
						AppendText(text, CreateBuilder());
						break;
					case GedcomTagRegistry.LanguageOnlyTag.Link:
						SetNoteLink(note, GetCurrentValue());
						break;
					case GedcomTagRegistry.LanguageOnlyTag.Language:
						SetNoteLanguage(note, ReadValue());
						break;
					default:
						LogUnsupportedLine();
						break;
					}
				}
				else
				{
					ReadRecords();
				}
			}
			// The text is stored once, after the loop, so a note with no continuation lines still
			// gets its first line's data.
			SetNoteText(note, text.ToString());
		}

		/// <summary>
		/// The line number is taken before ReadValue so that a failure is logged against the line
		/// that held the value. NumberStyles.None allows no sign, whitespace or separators, so "-3"
		/// or "1,000" fail and yield null, as does a null value.
		/// </summary>
		private static int? ParseGedcomNumber()
		{
			long num = GetLineNumber();
			string text = ReadValue();
			if (int.TryParse((text != null) ? StringHelpers.TrimUpper(text) : null, NumberStyles.None, CultureInfo.InvariantCulture, out var result))
			{
				return result;
			}
			LogInvalidValue(num, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_Number, text);
			return null;
		}

		/// <summary>
		/// Trims and uppercases the value, then compares it with a string looked up by index; a
		/// null value is compared as null.
		/// </summary>
		private static bool IsValidGedcomValue()
		{
			string value = ReadValue();
			string text2 = null;
			if (value != null)
			{
				text2 = StringHelpers.TrimUpper(value);
			}
			return AreStringsEqual(text2, LookupByIndex(38596));
		}

		/// <summary>
		/// Builds the tag maps before any records are read and maps the header last.
		/// </summary>
		private static void ImportDocument()
		{
			RunBuildTagMaps();
			RunImportFiles();
			ImportRepositories();
			ImportSources();
			AddIndividuals();
			RunLinkFamilies();
			RunImportAuthors();
			RunImportTasks();
			MapHeader();
		}

		/// <summary>
		/// Each record dictionary is projected to a key-to-single-value dictionary and paired with
		/// one target map for AssignSourceIds.
		/// </summary>
		private static void BuildTagMaps()
		{
			AssignSourceIds(individualRecords.ToDictionary((KeyValuePair<string, GedcomFile.IndividualRecord> x) => x.Key, (KeyValuePair<string, GedcomFile.IndividualRecord> x) => x.Value.BranchStatus), personIdMap);
			AssignSourceIds(sources.ToDictionary((KeyValuePair<string, GedcomFile.SourceRecord> x) => x.Key, (KeyValuePair<string, GedcomFile.SourceRecord> x) => x.Value.BranchStatus), PersonTags);
			AssignSourceIds(families.ToDictionary((KeyValuePair<string, GedcomFile.FamilyRecord> x) => x.Key, (KeyValuePair<string, GedcomFile.FamilyRecord> x) => x.Value.DissolvedMarriages), NoteTags);
			AssignSourceIds(RepositoriesById.ToDictionary((KeyValuePair<string, GedcomFile.SubmitterRecord> x) => x.Key, (KeyValuePair<string, GedcomFile.SubmitterRecord> x) => x.Value.BranchStatus), FamilyTags);
			AssignSourceIds(MultimediaById.ToDictionary((KeyValuePair<string, GedcomFile.TextRecord> x) => x.Key, (KeyValuePair<string, GedcomFile.TextRecord> x) => x.Value.BranchStatus), PlaceTags);
			AssignSourceIds(TasksById.ToDictionary((KeyValuePair<string, GedcomFile.RepositoryRecord> x) => x.Key, (KeyValuePair<string, GedcomFile.RepositoryRecord> x) => x.Value.BranchStatus), MediaLookup);
			AssignSourceIds(SourcesById.ToDictionary((KeyValuePair<string, GedcomFile.AgentRecord> x) => x.Key, (KeyValuePair<string, GedcomFile.AgentRecord> x) => x.Value.BranchStatus), AuthorLookup);
			AssignSourceIds(PlacesById.ToDictionary((KeyValuePair<string, GedcomFile.ResearchTask> x) => x.Key, (KeyValuePair<string, GedcomFile.ResearchTask> x) => x.Value.BranchStatus), EventTags);
		}

		private static void MapHeader()
		{
			((FamilyProperties)GetFamilyProperties(dataCollection)).Title = (string)GetHeaderTitle(CurrentRecord);
			NoteCollection notes = new NoteCollection();
			ReadNotes(((GedcomFile.FileHeader)CurrentRecord).Notes, notes);
			ReadNotesByLink(((GedcomFile.FileHeader)CurrentRecord).Attribution, notes);
			// Only the first note collected from the header's notes and attribution becomes the
			// comment; with none, the comment is not set.
			if (notes.Notes.Any())
			{
				SetFamilyPropertiesComment(((DataCollection)dataCollection).FamilyProperties, notes.Notes.First());
			}
			((FamilyProperties)GetFamilyProperties(dataCollection)).Copyright = ((GedcomFile.FileHeader)CurrentRecord).Copyright;
			SetFamilyPropertiesLanguage(GetFamilyProperties(dataCollection), GetHeaderLanguage(CurrentRecord));
			SetFamilyPropertiesPlaceFormat(GetFamilyProperties(dataCollection), GetHeaderFormat(CurrentRecord));
			FileProperties fileProperties = ((DataCollection)dataCollection).FileProperties;
			DateTime? created = DateParser.ParseDateTime((Genealogy3.GedcomFile.ChangeStamp)GetDate(CurrentRecord));
			// A date that does not parse becomes default(DateTime) rather than null.
			SetFileCreatedDate(fileProperties, created.GetValueOrDefault());
		}

		/// <summary>
		/// Adds one Author per record in SourcesById, in dictionary enumeration order.
		/// </summary>
		private static void ImportAuthors()
		{
			foreach (GedcomFile.AgentRecord record in SourcesById.Values)
			{
				Author item = (Author)GetAuthorsByKey(record);
				((Collection<Author>)GetAuthorCollection(dataCollection)).Add(item);
			}
		}

		/// <summary>
		/// Adds one Task per record in PlacesById.
		/// </summary>
		private static void ImportTasks()
		{
			foreach (GedcomFile.ResearchTask record in PlacesById.Values)
			{
				Task item = (Task)RunReadTask(record);
				((DataCollection)dataCollection).TaskCollection.Add(item);
			}
		}

		/// <summary>
		/// A single record may yield several packaged files, and all of them are added.
		/// </summary>
		private static void ImportFiles()
		{
			foreach (GedcomFile.RepositoryRecord record in TasksById.Values)
			{
				foreach (PackagedFile item in ReadPackagedFiles(record))
				{
					((DataCollection)dataCollection).PackagedFileCollection.Add(item);
				}
			}
		}

		/// <summary>
		/// Adds one Repository per record in RepositoriesById.
		/// </summary>
		private static void ImportRepositories()
		{
			foreach (GedcomFile.SubmitterRecord record in RepositoriesById.Values)
			{
				Repository item = (Repository)RunReadRepository(record);
				((DataCollection)dataCollection).RepositoryCollection.Add(item);
			}
		}

		/// <summary>
		/// Adds one Source per record in sources.
		/// </summary>
		private static void ImportSources()
		{
			foreach (GedcomFile.SourceRecord record in sources.Values)
			{
				Source item = (Source)RunReadSource(record);
				((DataCollection)dataCollection).SourceCollection.Add(item);
			}
		}
	}
}

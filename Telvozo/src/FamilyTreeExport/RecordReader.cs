/*
 * Reads a GEDCOM file into static lookup tables and hands the result to a caller-supplied
 * collection. ImportGedcom loads the file through the base importer, then ProcessRecords walks the
 * top-level records and dispatches each kind to its own reader, with header lines handled by
 * ProcessHeader. FillDataCollection and WriteLog run only after all records are processed. All
 * state sits in static fields shared by these methods, and ResetCaches runs both before and after
 * every import.
 */
using Telvozo.MyFamilyTree;
using Core;
using Core.Contexts;
using ErrorReporting;
using Gedcom2;
using Graph;
using PackagedFileHelpers;
using System;
using System.Collections.Generic;

namespace FamilyTreeExport
{
	internal partial class RecordReader : GedcomImporter<SpacedTextParser>
	{
		/// <summary>
		/// Directory candidates derived from the input path, assigned only after the file has
		/// loaded.
		/// </summary>
		private static IEnumerable<string> SearchPaths;

		private static object dataCollection;

		/// <summary>
		/// Identifier maps from string to string, one per record kind, kept for the length of an
		/// import.
		/// </summary>
		private static readonly Dictionary<string, string> personIdMap = new Dictionary<string, string>();

		private static readonly Dictionary<string, string> sourceIdMap = new Dictionary<string, string>();

		private static readonly Dictionary<string, string> repositoryIdMap = new Dictionary<string, string>();

		private static readonly Dictionary<string, string> authorIdMap = new Dictionary<string, string>();

		private static readonly Dictionary<string, string> familyIdMap = new Dictionary<string, string>();

		private static readonly Dictionary<string, string> taskIdMap = new Dictionary<string, string>();

		private static object currentContext;

		private static object archive;

		/// <summary>
		/// Parsed records keyed by their identifier, one table per record kind.
		/// </summary>
		private static readonly Dictionary<string, Gedcom5.Individual> individualsById = new Dictionary<string, Gedcom5.Individual>();

		private static readonly Dictionary<string, Gedcom5.Source2> sourcesById = new Dictionary<string, Gedcom5.Source2>();

		private static readonly Dictionary<string, Gedcom5.Repository2> repositoriesById = new Dictionary<string, Gedcom5.Repository2>();

		private static readonly Dictionary<string, Gedcom5.Submitter> submittersById = new Dictionary<string, Gedcom5.Submitter>();

		private static readonly Dictionary<string, Gedcom5.MultimediaRecord> multimediaById = new Dictionary<string, Gedcom5.MultimediaRecord>();

		private static readonly Dictionary<string, Gedcom5.Family2> familiesById = new Dictionary<string, Gedcom5.Family2>();

		private static readonly Dictionary<string, Gedcom5.SharedNote> sharedNotesById = new Dictionary<string, Gedcom5.SharedNote>();

		private static readonly Dictionary<string, Gedcom5.ResearchTask> tasksById = new Dictionary<string, Gedcom5.ResearchTask>();

		/// <summary>
		/// Gedcom Import
		/// </summary>
		public static bool ImportGedcom(object a, object b, object c, string d = "")
		{
			try
			{
				// Runs here and again in finally, so ResetCaches has run even when loading or
				// parsing throws.
				ResetCaches();
				// The untyped arguments are cast here: a wrong type throws InvalidCastException,
				// which the catch below turns into a false result.
				if (!ImportFile((string)a, (System.Text.Encoding)b, d, DatabaseFileType.GedcomUnknown))
				{
					return false;
				}
				// Reached only after a successful load, so a failed load leaves these fields
				// untouched.
				SearchPaths = PackagedFileUtil.GetDirectoryCandidates(a, false);
				dataCollection = c;
				ProcessRecords();
				FillDataCollection();
				WriteLog();
				return true;
			}
			catch (Exception ex)
			{
				// Every exception is reported, and the caller sees only false.
				ReportingService.SubmitLog(ex, true, null, null, null, null);
				return false;
			}
			finally
			{
				ResetCaches();
			}
		}

		private static void ProcessRecords()
		{
			// The current record and the line parser get the same setting, so concatenated values
			// are joined the same way in both.
			GedcomImporter<SpacedTextParser>.GetCurrentRecord().FixConcatenationSpacing = Config.FormatOptions.FixConcatenationSpacing;
			GedcomImporter<SpacedTextParser>.GetLineParser().FixConcatenationSpacing = Config.FormatOptions.FixConcatenationSpacing;
			// Flushes the first pending item once before the loop starts.
			if (HasPendingItems())
			{
				FlushItem();
			}
			while (HasPendingItems())
			{
				GedcomImporter<SpacedTextParser>.SetIsTopLevel(false);
				TagTables.TagDefinition<TagTables.RecordKind> definition;
				// Tags are matched at level 0 only; an unmatched line is skipped and the next item
				// flushed, so unknown records never stop the walk.
				if (!IsInRangeForCurrentLevel<TagTables.RecordKind>(TagTables.RecordKindTags, new int?(0), out definition))
				{
					AdvanceCursor();
					FlushItem();
					continue;
				}
				switch (definition.Kind)
				{
				case TagTables.RecordKind.Header:
					ProcessHeader();
					break;
				case TagTables.RecordKind.Trailer:
					// Returning on the trailer leaves any lines after it unread.
					return;
				case TagTables.RecordKind.Individual:
					ReadIndividualRecord();
					break;
				case TagTables.RecordKind.Source:
					ReadSourceRecord();
					break;
				case TagTables.RecordKind.Repository:
					ReadRepositoryRecord();
					break;
				case TagTables.RecordKind.Note:
					ReadNoteRecord();
					break;
				case TagTables.RecordKind.Multimedia:
					ReadMultimediaRecord();
					break;
				case TagTables.RecordKind.Submitter:
					ReadSubmitterRecord();
					break;
				case TagTables.RecordKind.Submission:
					// Submission records are passed over and not stored.
					SkipSubmissionRecord();
					break;
				case TagTables.RecordKind.Family:
					ReadFamilyRecord();
					break;
				case TagTables.RecordKind.Task:
					ReadTaskRecord();
					break;
				case TagTables.RecordKind.SharedNote:
					ReadNotes();
					break;
				// Any other kind is stepped past and the next record is read.
				default:
					AdvanceCursor();
					GedcomImporter<SpacedTextParser>.ReadNextRecord();
					break;
				}
			}
		}

		private static void ProcessHeader()
		{
			// Level of the header line, which bounds how far ProcessHeader reads.
			byte? startLevel = GedcomImporter<SpacedTextParser>.GetCurrentRecord().Level;
			while (HasPendingItems() && !GedcomImporter<SpacedTextParser>.GetIsTopLevel())
			{
				FlushItem();
				int? currentLevel = GedcomImporter<SpacedTextParser>.GetCurrentRecord().Level;
				int? level = startLevel;
				// Stops at the first line at or above the header's level: for a header at level 0,
				// the next level-0 record ends the loop, and that line stays current for
				// ProcessRecords. If either level is null, the comparison is false and reading
				// continues.
				if (currentLevel <= level)
				{
					return;
				}
				TagTables.TagDefinition<TagTables.HeaderTag> definition;
				// An unrecognized header tag makes the importer read on and skips the switch.
				if (!IsInRangeForCurrentLevel<TagTables.HeaderTag>(TagTables.HeaderTags, level, out definition))
				{
					GedcomImporter<SpacedTextParser>.ReadRecords();
					continue;
				}
				switch (definition.Kind)
				{
				case TagTables.HeaderTag.Source:
					ReadHeaderSource();
					break;
				case TagTables.HeaderTag.Destination:
					SetDestination(currentContext, ReadNextValue());
					break;
				case TagTables.HeaderTag.Date:
					ReadTimeStamp(GetHeaderDate(currentContext));
					break;
				case TagTables.HeaderTag.Submitter:
					SetHeaderFirstValue(currentContext, ReadTitle());
					break;
				case TagTables.HeaderTag.Submission:
					((Gedcom5.Header2)currentContext).SetCompany((string)ReadTitle());
					break;
				case TagTables.HeaderTag.File:
					((Gedcom5.Header2)currentContext).SetProductName((string)ReadNextValue());
					break;
				case TagTables.HeaderTag.Copyright:
					SetCopyright(currentContext, ReadNextValue());
					break;
				case TagTables.HeaderTag.GedcomVersion:
					ReadGedcomVersion();
					break;
				case TagTables.HeaderTag.CharacterSet:
					ReadCharacterSet();
					break;
				case TagTables.HeaderTag.Language:
					SetLanguage(currentContext, ReadValue3());
					break;
				case TagTables.HeaderTag.Schema:
					ParseHeader();
					break;
				case TagTables.HeaderTag.Note:
					((Gedcom5.Header2)currentContext).Notes.Add((string)ReadCurrentValue());
					break;
				case TagTables.HeaderTag.Title:
					((Gedcom5.Header2)currentContext).Title = (string)ReadNextValue();
					break;
				case TagTables.HeaderTag.Statistics:
					ReadCategories();
					break;
				case TagTables.HeaderTag.PlaceForm:
					((Gedcom5.Header2)currentContext).SetPlaceForm((string)ReadTitle());
					break;
				// Ignored tags are accepted without any handling.
				case TagTables.HeaderTag.Ignored:
					break;
				default:
					// Tags found in the table but with no case here only advance the cursor.
					AdvanceCursor();
					break;
				}
			}
		}
	}
}

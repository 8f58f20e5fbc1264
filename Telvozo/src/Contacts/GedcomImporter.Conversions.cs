/*
 * Converts parsed GEDCOM records into the application's tasks, people, authors and packaged media
 * files. BuildLookups fills the id tables (IndividualIds, TaskIds and the others) from each record
 * set, and IndexLinks groups multimedia links under a source or repository key in ItemsByKey. The
 * Convert methods then read these shared static tables through LookupIdOrDefault and the
 * multimedia dictionaries, so a conversion only sees the ids and links that were already mapped
 * when it runs. Each Convert method takes an untyped record, casts it to the matching GedcomTree
 * type and returns a new object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTree;
using Config;
using DistanceCalculators;
using Localization;
using Localization3;
using GedcomTree = Gedcom3.GedcomTree;

namespace Contacts
{
	internal partial class GedcomImporter : Core.GedcomImporter<LocalizedTagParser>
	{
		/// <summary>
		/// Each record set is turned into a dictionary from record key to its associations, then
		/// mapped into its id table. ToDictionary throws if two records share a key.
		/// </summary>
		private static void BuildLookups()
		{
			MapPrimaryKeys(individualRecords.ToDictionary(DelegateCache.Instance.GetIndividualKey, DelegateCache.Instance.GetIndividualAssociations), IndividualIds);
			MapPrimaryKeys(sourceRecords.ToDictionary(DelegateCache.Instance.GetSourceKey, DelegateCache.Instance.GetSourceAssociations), SourceIds);
			MapPrimaryKeys(familyRecords.ToDictionary(DelegateCache.Instance.GetFamilyKey, DelegateCache.Instance.GetFamilyAssociations), FamilyIds);
			MapPrimaryKeys(repositoryRecords.ToDictionary(DelegateCache.Instance.GetRepositoryKey, DelegateCache.Instance.GetRepositoryAssociations), RepositoryIds);
			MapPrimaryKeys(taskRecords.ToDictionary(DelegateCache.Instance.GetTaskKey, DelegateCache.Instance.GetTaskAssociations), TaskIds);
		}

		private static void IndexLinks()
		{
			foreach (var multimedia in multimediaRecords.Values)
			{
				foreach (var link in multimedia.Links)
				{
					// A link is filed under its source links when they are not blank, otherwise
					// under its repository links, so one link lands in exactly one bucket.
					var key = (string) (!IsBlank(GetSourceLinks(link)) ? GetSourceLinks(link) : GetRepositoryLinks(link));
					// A missing key starts an empty list, so several links with the same key
					// accumulate in one list in the order they are met.
					if (!ItemsByKey.TryGetValue(key, out var links))
					{
						ItemsByKey[key] = new List<GedcomTree.Link2>();
					}
					ItemsByKey[key].Add(link);
				}
			}
		}

		/// <param name = "record">The record to import</param>
		/// <seealso cref = "AddPackagedFile"/>
		private static List<PackagedFile> PackageFiles(object record)
		{
			var ret = new List<PackagedFile>();
			// FileName is split on spaces and parts[0] to parts[2] are read below, so a name with
			// fewer than three parts throws IndexOutOfRangeException.
			var parts = ((GedcomTree.MultimediaRecord) record).FileName.Split(' ');
			// When either parts[1] or parts[2] differs from the table string, the four-argument
			// format with id, parts[1], parts[2] and parts[0] is used; otherwise a shorter format
			// takes only the id and parts[0]. Id "@M1@" is passed as "M1".
			var path = (parts[1] != StringTable.GetString(19392) || parts[2] != StringTable.GetString(19392)) ? string.Format(CultureInfo.InvariantCulture, StringTable.GetString(45164), ((GedcomTree.MultimediaRecord) record).Id.Trim('@'), parts[1], parts[2], parts[0]) : string.Format(CultureInfo.InvariantCulture, StringTable.GetString(45146), ((GedcomTree.MultimediaRecord) record).Id.Trim('@'), parts[0]);
			AddPackagedFile(ret, record, path);
			foreach (string keyword in ((GedcomTree.MultimediaRecord) record).GetKeywords())
			{
				// The fourth space-separated word of a keyword selects it, and a keyword with
				// fewer than four words throws. The break after the add means at most one extra
				// file is packaged, however many keywords match.
				if (keyword.Split(' ')[3] != StringTable.GetString(43604))
					continue;
				var extraPath = string.Format(CultureInfo.InvariantCulture, StringTable.GetString(45198), ((GedcomTree.MultimediaRecord) record).Id.Trim('@'), parts[1], parts[2], parts[0]);
				AddPackagedFile(ret, record, extraPath);
				break;
			}
			return ret;
		}

		/// <param name = "record">The record to import</param>
		private static Task ConvertTask(object record)
		{
			var ret = new Task();
			SetObjectId(ret, LookupIdOrDefault(GetTaskId(record), TaskIds));
			SetTaskRecordTitle(ret, GetTaskTitle(record));
			SetTaskLocation(ret, GetTaskLocation(record));
			SetTaskDescription(ret, GetTaskDescription(record));
			var status = (string) GetDateOriginal(GetTaskStatus(record));
			// The status is checked against each table value in turn. If none matches, Status
			// keeps whatever value the new Task starts with. Priority below behaves the same way.
			if (AreEqual(status, ConvertToObject(45240)))
				ret.Status = TaskStatus.NotStarted;
			else if (AreEqual(status, ConvertToObject(45266)))
				ret.Status = TaskStatus.Postponed;
			else if (AreEqual(status, ConvertToObject(45288)))
				ret.Status = TaskStatus.Canceled;
			else if (AreEqual(status, ConvertToObject(44814)))
				ret.Status = TaskStatus.Completed;
			else if (status == (string) ConvertToObject(45310))
				SetTaskStatus(ret, TaskStatus.InProgress);
			var priority = ((GedcomTree.Task2) record).Priority.GetValue();
			if (AreEqual(priority, ConvertToObject(45336)))
				SetTaskPriority(ret, TaskPriority.High);
			else if (AreEqual(priority, ConvertToObject(45348)))
				SetTaskPriority(ret, TaskPriority.Low);
			else if (AreEqual(priority, ConvertToObject(45358)))
				ret.Priority = TaskPriority.Normal;
			// Linked people are copied through IndividualIds, so they rely on BuildLookups having
			// mapped individual keys.
			CopyMatchingValues(((GedcomTree.Task2) record).People, ret.People, IndividualIds);
			CopyCustomIds(((GedcomTree.Task2) record).GetAssociations(), ret.CustomIds);
			return ret;
		}

		private static Person ConvertPerson(object record)
		{
			// The closure holds the individual so that its IsParentMatch can be passed as a
			// predicate to FirstOrDefault below.
			var closure = new ParentMatchClosure();
			closure.Parent = (GedcomTree.Individual) record;
			var ret = (Person) CreateUnnamedPerson();
			// The facts of the freshly created person are cleared so that only facts imported from
			// this record remain.
			ClearFacts(GetPersonFacts(ret));
			SetObjectId(ret, LookupIdOrDefault(GetIndividualId(closure.Parent), IndividualIds));
			ret.Biology.Sex = GetSex(GetIndividualSex(closure.Parent));
			SetPersonPrivacy(ret, ConvertPrivacy2(IsIndividualPrivate(closure.Parent)));
			AddPersonNames(closure.Parent.Names, ret);
			CopyNotes(closure.Parent.Notes, GetPersonNotes(ret));
			CopyCitations(closure.Parent.Citations, GetPersonCitations(ret));
			CopyCustomIds(closure.Parent.GetAssociations(), ret.CustomIds);
			SetDateProperty(GetIndividualName(closure.Parent), ret, (NoteCollection) GetPersonLastSavedNotes(ret));
			// When the blob flag is set, the first note is moved into the story import, with its
			// text and format, and removed from the notes, but only if its text is not whitespace.
			if (FormatOptions.GetBlobFlag() && ret.Notes.Notes.Any())
			{
				var note = ret.Notes.Notes[0];
				if (!string.IsNullOrWhiteSpace(note.Text))
				{
					SetFlatNoteText(GetStoryImport(GetPersonStory(ret)), GetFlatNoteText(note));
					((Story) GetPersonStory(ret)).Import.Format = (string) GetFlatNoteFormat(note);
					RemoveNote(GetPersonNotes(ret), note);
				}
			}
			CopyMultimediaFromReference(GetIndividualId(closure.Parent), ret.Multimedia);
			// Two lookups chain here: the individual's xref finds a reference record, and that
			// record's format finds the target record whose links are searched.
			if (multimediaRecords.TryGetValue((string) (GetIndividualXref(closure.Parent) ?? string.Empty), out var reference)
				&& multimediaRecords.TryGetValue(reference.GetFormat() ?? string.Empty, out var target))
			{
				var link = target.Links.FirstOrDefault(closure.IsParentMatch);
				if (link != null && ValueListsByKey.TryGetValue((string) (GetFileEntries(reference) ?? string.Empty), out var fileIds))
				{
					var match = new FileMatch();
					match.TargetId = fileIds.FirstOrDefault();
					// The primary image is set to the first file id even when no face box is built
					// below.
					SetPrimaryImageId(ret, match.TargetId);
					var file = ((DataCollection) cachedRoot).PackagedFileCollection.FirstOrDefault(match.IsTargetMatch);
					// A face box is built only for a resolved file with width > 0, height > 0,
					// left >= 0 and top >= 0. Width "120", height "80", left "0" and top "15"
					// parse into a box at (0, 15) of size 120 by 80, while a width of "0" or
					// non-numeric text skips it.
					if (file != null && file.IsResolved
						&& int.TryParse((string) GetAssociations(link), out var width) && width > 0
						&& int.TryParse((string) GetNoteLinks(link), out var height) && height > 0
						&& int.TryParse((string) GetEventLinks(link), out var left) && left >= 0
						&& int.TryParse(link.GetReference(), out var top) && top >= 0)
					{
						SetPersonHasFace(ret, true);
						var face = new FaceBox();
						SetFaceBoxX(face, left);
						SetFaceBoxY(face, top);
						SetFaceBoxHeight(face, height);
						SetFaceBoxWidth(face, width);
						ret.Face = face;
					}
				}
			}
			var facts = new List<Fact>();
			CopyEvents(closure.Parent.Facts, facts, null, null);
			// Address facts go straight into the person's facts, so they come before the event
			// facts appended at the end and are not passed to the validators.
			foreach (var address in closure.Parent.GetAddresses())
			{
				var converted = new Address();
				CopyAddress(address, closure.Parent.GetPhones(), closure.Parent.GetNicknames(), closure.Parent.GetOccupations(), closure.Parent.GetReligions(), converted);
				var fact = new Fact {Tag = (string) ConvertToObject(37260), Address = converted};
				((Collection<Fact>) GetPersonFacts(ret)).Add(fact);
			}
			FactValidator.ValidateFacts(facts, ConvertToObject(37236), true);
			FactValidator.ValidateFacts(facts, ConvertToObject(37248), true);
			FactValidator.ValidateTag(facts, ConvertToObject(13512));
			FactValidator.ValidateTag(facts, ConvertToObject(37260));
			CollectionUtilities.CollectionExtensions.AddRange(ret.Facts, facts);
			// IsLiving is overwritten only when the record states it, otherwise the value from
			// CreateUnnamedPerson stays.
			if (closure.Parent.IsLiving.HasValue)
			{
				ret.IsLiving = closure.Parent.IsLiving.Value;
			}
			return ret;
		}

		private static Author ConvertAuthor(object record)
		{
			var ret = new Author();
			// The author id is looked up in AliasNames, and the name comes from GetPlaceName.
			ret.Id = LookupIdOrDefault(GetPlaceId(record), AliasNames);
			SetAuthorName(ret, GetPlaceName(record));
			CopyAddress(((GedcomTree.Submitter) record).Address, ((GedcomTree.Submitter) record).GetPhones(), ((GedcomTree.Submitter) record).GetFaxes(), ((GedcomTree.Submitter) record).GetEmails(), ((GedcomTree.Submitter) record).GetWebsites(), GetAuthorAddress(ret));
			CopyCustomIds(((GedcomTree.Submitter) record).GetAssociations(), ret.CustomIds);
			// An author is marked primary only when its id string equals the value from
			// GetCharacterSet for contactSource; otherwise it is returned unflagged.
			if ((string) GetPlaceId(record) != (string) GetCharacterSet(contactSource))
			{
				return ret;
			}
			SetAuthorIsPrimary(ret, true);
			return ret;
		}
	}
}

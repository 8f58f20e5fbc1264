/*
 * Helpers for reading GEDCOM sub-records into GedcomFile objects, plus building ids, splitting
 * names and looking up people. ProcessLevelEntries, ProcessStatusEntries, ReadPlaceName and
 * ProcessPlaceLatitude share one loop: take the current record's level, read records forward, stop
 * when IsLevelAtOrBelow is true for that level, handle the single tag each method cares about, and
 * pass every other entry to ReadRecords. All of them share the base class's reader position and
 * top-level flag, so each one must be called while the parent record is the current record. Most
 * of the remaining static members are one-line forwarders that take object arguments, cast them to
 * concrete record types, and then read or write one property or call one base member.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Telvozo.MyFamilyTree;
using GedcomTags;
using Genealogy3;

namespace Gedcom.Export
{
	internal partial class GedcomImporter : Core.GedcomImporter<global::Core.Contexts.SpacedTextParser>
	{
		/// <summary>Reads the entries below the current level and writes the age entries.</summary>
		/// <param name="target">The target record.</param>
		internal static void ProcessLevelEntries(object target)
		{
			// Saves the parent's level before any read; the loop compares every later record
			// against it to tell children from siblings.
			byte? level = GetCurrentRecord().Level;

			// The loop also ends when the top-level flag is set. HasNextItem and SetFlag expose
			// that same flag.
			while (HasMoreLines() && !GetIsTopLevel())
			{
				ReadNextRecord();

				// A record for which IsLevelAtOrBelow is true is outside this parent's children,
				// so the method stops and does not consume anything further.
				if (IsLevelAtOrBelow(level))
				{
					return;
				}

				GedcomTagRegistry.AgeTag tag;

				// Only an entry that resolves to AgeTag.Age is written through WriteTagged. A
				// lookup that fails and a different age tag both go to ReadRecords.
				if (TryGetCachedRecord(GedcomTagRegistry.GetAgeTags(), level, out tag) && tag == GedcomTagRegistry.AgeTag.Age)
				{
					WriteTagged(target);
				}
				else
				{
					// ReadRecords consumes an entry that this method does not handle, so the loop
					// can go on to the next sibling.
					ReadRecords();
				}
			}
		}

		/// <summary>Writes the status of an ordinance and reads its date entries.</summary>
		/// <param name="ordinance">The ordinance.</param>
		internal static void ProcessStatusEntries(object ordinance)
		{
			// The level is saved before WriteLevelPair runs, so later records are compared with
			// the ordinance line itself.
			byte? level = GetCurrentRecord().Level;

			// The status is written before the loop, so it is written even when the ordinance has
			// no child entries.
			WriteLevelPair(((GedcomFile.OrdinanceEvent)ordinance).Status);

			while (HasMoreLines() && !GetIsTopLevel())
			{
				ReadNextRecord();

				if (IsLevelAtOrBelow(level))
				{
					return;
				}

				GedcomTagRegistry.DateTag tag;

				// Only DateTag.Date is handled here. Every other child is passed to ReadRecords.
				if (TryGetCachedRecord(GedcomTagRegistry.GetDateTags(), level, out tag) && tag == GedcomTagRegistry.DateTag.Date)
				{
					// The date is read into the object that GetPersonStatusDate returns for this
					// ordinance.
					ReadChangeStamp(GetPersonStatusDate(ordinance));
				}
				else
				{
					ReadRecords();
				}
			}
		}

		/// <summary>Builds a place name from the current value and its translation entries.</summary>
		internal static GedcomFile.PlaceName ReadPlaceName()
		{
			byte? level = GetCurrentRecord().Level;
			GedcomFile.PlaceName place = new GedcomFile.PlaceName();

			// The place name comes from the current line's value before any child is read. A place
			// with no children therefore has a name and no language.
			SetNameRecordName(place, ReadValue());

			while (HasMoreLines() && !GetIsTopLevel())
			{
				ReadNextRecord();

				if (IsLevelAtOrBelow(level))
				{
					// This uses break, not return, so the built place still reaches the caller
					// when a sibling ends the loop.
					break;
				}

				GedcomTagRegistry.TranslationTag tag;

				// Only TranslationTag.Language sets the language. If it appears twice, the later
				// value is the one kept.
				if (TryGetCachedRecord(GedcomTagRegistry.GetTranslationTags(), level, out tag) && tag == GedcomTagRegistry.TranslationTag.Language)
				{
					SetNameRecordLanguage(place, ReadValue());
				}
				else
				{
					ReadRecords();
				}
			}

			return place;
		}

		/// <summary>Reads the coordinates of a place.</summary>
		/// <param name="place">The place.</param>
		internal static void ProcessPlaceLatitude(object place)
		{
			// The level is saved so that a sibling of the coordinate block ends the loop.
			byte? level = GetCurrentRecord().Level;

			while (HasMoreLines() && !GetIsTopLevel())
			{
				ReadNextRecord();

				if (IsLevelAtOrBelow(level))
				{
					return;
				}

				GedcomTagRegistry.CoordinateTag tag;

				// Matched coordinate tags other than Longitude and Latitude are consumed by
				// ReadRecords in the same way as unmatched tags.
				if (TryGetCachedRecord(GedcomTagRegistry.GetCoordinateTags(), level, out tag))
				{
					// Longitude goes through SetPlaceLongitudeText. Latitude is stored as the raw
					// value read from the line.
					if (tag == GedcomTagRegistry.CoordinateTag.Longitude)
					{
						SetPlaceLongitudeText(place, ReadValue());
					}
					else if (tag == GedcomTagRegistry.CoordinateTag.Latitude)
					{
						((GedcomFile.Place)place).Latitude = ReadValue();
					}
					else
					{
						ReadRecords();
					}
				}
				else
				{
					ReadRecords();
				}
			}
		}

		/// <summary>Assigns an id to every key that has none yet.</summary>
		/// <param name="references">The references by key.</param>
		/// <param name="ids">The ids by key.</param>
		internal static void AssignSourceIds(Dictionary<string, List<GedcomFile.ReferenceRecord>> references, Dictionary<string, string> ids)
		{
			// Only keys with no entry in ids get a new id, so calling this again with the same
			// dictionaries keeps the ids already given.
			foreach (KeyValuePair<string, List<GedcomFile.ReferenceRecord>> entry in references)
			{
				if (!ids.ContainsKey(entry.Key))
				{
					// Only the first reference that satisfies IsSpecifiedKind is used. An empty
					// list, or one with no match, gives null and leads to a fresh GUID string
					// below.
					GedcomFile.ReferenceRecord reference = entry.Value.FirstOrDefault(AccessorCache.Instance.IsSpecifiedKind);
					string id = string.Empty;
					Guid guid;

					// For example, if the reference's Id parses as a GUID, the id becomes its
					// compact string form. If it does not parse, id stays empty.
					if (reference != null && AppEnvironment.GuidEncoder.TryParseGuid(reference.Id, out guid))
					{
						id = AppEnvironment.GuidEncoder.GuidToCompactString(guid);

						// ContainsValue only decides whether IsLiving is set. The parsed id is
						// added under this key either way, even if another key already holds it.
						if (!ids.ContainsValue(id))
						{
							reference.IsLiving = true;
						}
					}

					// This covers a null reference, an Id that does not parse, and a compact
					// string that is empty. Each of these gets a new GUID string.
					if (string.IsNullOrEmpty(id))
					{
						id = AppEnvironment.GuidEncoder.NewGuidString();
					}

					// Add cannot throw a duplicate-key exception here, because the ContainsKey
					// check above already excluded this key.
					ids.Add(entry.Key, id);
				}
			}
		}

		/// <summary>Determines whether a family holds any data.</summary>
		/// <param name="family">The family.</param>
		internal static bool HasLinkedData(object family)
		{
			GedcomFile.FamilyRecord record = (GedcomFile.FamilyRecord)family;

			// The conditions are checked in order and stop at the first true one.
			// GetFamilyChildren (the Identifiers property) is read twice: once through
			// GetMediaItems and once cast to DateText. Neither read happens if an earlier
			// collection is non-empty.
			return record.Facts.Any()
				|| record.Marriages.Any()
				|| record.Notes.Any()
				|| !IsBlankString(GetMediaItems(GetFamilyChildren(family)))
				|| !IsBlankString(((GedcomFile.DateText)GetFamilyChildren(family)).DateValue)
				|| record.Multimedia.Any()
				|| record.Attribution.Any()
				|| record.Citations.Any();
		}

		/// <summary>Finds the person imported under the given id.</summary>
		/// <param name="id">The id.</param>
		internal static Person FindPersonById(object id)
		{
			string personId;

			// Null, empty and whitespace ids return null before the map lookup. A non-string
			// argument throws InvalidCastException at this cast.
			if (string.IsNullOrWhiteSpace((string)id))
			{
				return null;
			}

			// personIdMap maps the imported id to the id used in the people collection. An
			// unmapped id gives null.
			if (!personIdMap.TryGetValue((string)id, out personId))
			{
				return null;
			}

			// The lookup uses the mapped id, not the id passed in.
			return ((DataCollection)dataCollection).PeopleCollection.Find(personId, null);
		}

		/// <summary>Joins the name parts.</summary>
		/// <param name="parts">The name parts.</param>
		internal static string JoinNames(List<GedcomFile.NamePart> parts)
		{
			// For example, parts named "Anna" and "Maria" give "Anna Maria". An empty list gives
			// an empty string.
			return string.Join(" ", parts.Select(AccessorCache.Instance.NameOfItem));
		}

		/// <summary>Splits the name parts of a person.</summary>
		/// <param name="parts">The name parts.</param>
		/// <param name="first">The first name.</param>
		/// <param name="middle">The middle name.</param>
		/// <param name="last">The last name.</param>
		internal static void SplitPersonNames(List<GedcomFile.NamePart> parts, out string first, out string middle, out string last)
		{
			// Each output joins, with spaces, the parts that pass one filter, using its own
			// selector. A part that passes no filter appears in none of the outputs.
			first = string.Join(" ", parts.Where(AccessorCache.Instance.IsTaggedAsPrimary).Select(AccessorCache.Instance.NameOfEntry));
			middle = string.Join(" ", parts.Where(AccessorCache.Instance.IsTaggedAsSecondary).Select(AccessorCache.Instance.GetNoteText));
			last = string.Join(" ", parts.Where(AccessorCache.Instance.IsTaggedAsTertiary).Select(AccessorCache.Instance.RunReadFlatNote));

			// All is true for an empty list, so an empty list also takes this branch. First and
			// middle are then replaced, while last keeps the value set above.
			if (parts.All(AccessorCache.Instance.IsBlankValue))
			{
				// Joining a one-element array turns a null Name into an empty string. With no
				// parts, first becomes "".
				first = string.Join(" ", new string[] { parts.FirstOrDefault()?.Name });
				// For example, with three blank-valued parts, first is the Name of part one and
				// middle joins parts two and three through GetPlaceText.
				middle = string.Join(" ", parts.Skip(1).Select(AccessorCache.Instance.GetPlaceText));
			}
		}

		/// <summary>Splits the name parts of an event.</summary>
		/// <param name="parts">The name parts.</param>
		/// <param name="first">The first part.</param>
		/// <param name="second">The second part.</param>
		/// <param name="third">The third part.</param>
		internal static void SplitEventNames(List<GedcomFile.NamePart> parts, out string first, out string second, out string third)
		{
			// The three outputs are independent filters over the same list, so one part can appear
			// in more than one output, or in none.
			first = string.Join(" ", parts.Where(AccessorCache.Instance.HasNonEmptyValue).Select(AccessorCache.Instance.GetDateText));
			second = string.Join(" ", parts.Where(AccessorCache.Instance.IsTypeMatch).Select(AccessorCache.Instance.GetCitationText));
			third = string.Join(" ", parts.Where(AccessorCache.Instance.IsKindMatch).Select(AccessorCache.Instance.GetRepositoryText));
		}

		/// <summary>
		/// Clears the caches through ResetCaches. The members below forward to base-class members
		/// or to record properties. Each casts its object arguments to a concrete type, so passing
		/// the wrong type throws InvalidCastException.
		/// </summary>
		internal static void ResetState()
		{
			ResetCaches();
		}

		/// <summary>
		/// Returns the localized string stored at this index in Localization3.StringTable.
		/// </summary>
		internal static object LookupByIndex(int index)
		{
			return Localization3.StringTable.GetString(index);
		}

		/// <summary>
		/// Equality here is whatever FileExtensionFilter.MatchesExtension decides. Object.Equals is
		/// not used.
		/// </summary>
		internal static bool ValuesEqual(object first, object second)
		{
			return FileExtensions.FileExtensionFilter.MatchesExtension(first, second);
		}

		internal static void CopyValue(object source, object target)
		{
			kg.ObjectCopier.Copy(source, target);
		}

		internal static object CombinePath(object first, object second)
		{
			// Path.Combine returns the second path alone when it is rooted. For example, "a" and
			// "/b" give "/b".
			return Path.Combine((string)first, (string)second);
		}

		/// <summary>
		/// Returns ImportFile's result, after casting path and name to string and encoding to
		/// Encoding.
		/// </summary>
		internal static bool TryOpenDatabase(object path, object encoding, object name, DatabaseFileType fileType)
		{
			return ImportFile((string)path, (Encoding)encoding, (string)name, fileType);
		}

		internal static void RunReadTopLevelRecords()
		{
			ReadTopLevelRecords();
		}

		internal static void RunImportDocument()
		{
			ImportDocument();
		}

		/// <summary>
		/// Reports the same condition that the reading loops above test before each read.
		/// </summary>
		internal static bool CanAdvance()
		{
			return HasMoreLines();
		}

		internal static void SkipCurrent()
		{
			ReadNextRecord();
		}

		/// <summary>
		/// Sets the top-level flag. While it is set, the reading loops above stop at their next
		/// check.
		/// </summary>
		internal static void SetFlag(bool value)
		{
			SetIsTopLevel(value);
		}

		internal static void ReadFamilyRecord()
		{
			LoadFamilyRecord();
		}

		internal static void ReadHeaderRecord()
		{
			ReadHeader();
		}

		internal static void ReadNoteRecord()
		{
			LoadNoteRecord();
		}

		internal static void ReadMultimediaRecord()
		{
			LoadMultimediaRecord();
		}

		/// <summary>
		/// Calls ReadRecords, the same call the loops above use for entries they do not handle.
		/// </summary>
		internal static void LogUnsupportedLine()
		{
			ReadRecords();
		}

		internal static object RunReadNote()
		{
			return ReadNote();
		}

		internal static object GetCurrentValue()
		{
			return ReadValue();
		}

		internal static object GetDate(object header)
		{
			return ((GedcomFile.FileHeader)header).Date;
		}

		internal static void RunReadChangeStamp(object value)
		{
			ReadChangeStamp(value);
		}

		/// <summary>
		/// Writes the header's Lang property. SetLanguage writes the separate Language property.
		/// </summary>
		internal static void SetMessage(object header, object value)
		{
			((GedcomFile.FileHeader)header).Lang = (string)value;
		}

		internal static void SetLanguage(object header, object value)
		{
			((GedcomFile.FileHeader)header).Language = (string)value;
		}

		internal static void ReadGedcomVersion()
		{
			LoadGedcomVersion();
		}

		internal static void ReadHeaderSource()
		{
			LoadHeaderSource();
		}

		internal static void ClearSelection()
		{
			WriteSourceFields();
		}

		internal static void ReadHeaderPlace()
		{
			LoadHeaderPlace();
		}

		internal static void SetTitle(object header, object value)
		{
			((GedcomFile.FileHeader)header).Title = (string)value;
		}

		/// <summary>
		/// Returns the individual's Identifiers collection.
		/// </summary>
		internal static object GetFactValue(object individual)
		{
			return ((GedcomFile.IndividualRecord)individual).Identifiers;
		}

		internal static void SaveFacts(object value)
		{
			WriteNumberPair(value);
		}

		internal static object GetSex(object individual)
		{
			return ((GedcomFile.IndividualRecord)individual).Sex;
		}

		internal static void SaveStatus(object value)
		{
			WriteLevelPair(value);
		}

		internal static object RunBuildEvent(bool value)
		{
			return BuildEvent(value);
		}

		internal static object RunParseAssertion()
		{
			return ParseAssertion();
		}

		internal static object RunParseIndividual()
		{
			return ParseIndividual();
		}

		internal static object RunReadMultimedia()
		{
			return ReadMultimedia();
		}

		internal static object GetMediaValue(object individual)
		{
			return ((GedcomFile.IndividualRecord)individual).Modified;
		}

		internal static void SaveMedia(object value)
		{
			WriteRecord(value);
		}

		internal static object GetCitationValue(object individual)
		{
			return ((GedcomFile.IndividualRecord)individual).Submitter;
		}

		internal static void SaveCitation(object value)
		{
			WriteKind(value);
		}

		internal static object RunReadAssociation()
		{
			return ReadAssociation();
		}

		internal static bool IsEmptyEntry(object item)
		{
			// Returns the item's GetIsEnabled result unchanged.
			return ((Parsing2.ParsedItem)item).GetIsEnabled();
		}

		internal static object RunReadCurrentName()
		{
			return ReadCurrentName();
		}

		internal static void SetLinkCode(object link, object value)
		{
			((GedcomFile.Link)link).Href = (string)value;
		}

		internal static object RunReadEvent(object value)
		{
			return ReadEvent(value);
		}

		internal static bool HasPendingQueue()
		{
			// Returns IsValidGedcomValue unchanged.
			return IsValidGedcomValue();
		}

		internal static void SetEndOfTree(object individual, bool value)
		{
			((GedcomFile.IndividualRecord)individual).IsEndOfTree = value;
		}

		/// <summary>
		/// Each of these setters writes the individual property shown in its body. For example,
		/// SetIsPrivate sets IsRoot and SetHasParents sets ProposeToMergeWithInview.
		/// </summary>
		internal static void SetHasChildren(object individual, bool value)
		{
			((GedcomFile.IndividualRecord)individual).IsOkToCombine = value;
		}

		internal static void SetHasSpouse(object individual, bool value)
		{
			((GedcomFile.IndividualRecord)individual).IsChangedAndNotSavedOnServer = value;
		}

		internal static void SetHasParents(object individual, bool value)
		{
			((GedcomFile.IndividualRecord)individual).ProposeToMergeWithInview = value;
		}

		internal static void SetIsPrivate(object individual, bool value)
		{
			((GedcomFile.IndividualRecord)individual).IsRoot = value;
		}

		/// <summary>
		/// Returns the same top-level flag that ends the reading loops above.
		/// </summary>
		internal static bool HasNextItem()
		{
			return GetIsTopLevel();
		}

		internal static object GetPersonId(object individual)
		{
			return ((GedcomFile.IndividualRecord)individual).Id;
		}

		internal static void SetFamilyId(object source, object value)
		{
			((GedcomFile.SourceRecord)source).Id = (string)value;
		}

		internal static object RunReadFullValue()
		{
			return ReadFullValue();
		}

		internal static void SetAuthor(object source, object value)
		{
			((GedcomFile.SourceRecord)source).Author = (string)value;
		}

		internal static void SetSourceTitle(object source, object value)
		{
			((GedcomFile.SourceRecord)source).Title = (string)value;
		}

		internal static void SetAbbreviation(object source, object value)
		{
			((GedcomFile.SourceRecord)source).Abbreviation = (string)value;
		}

		internal static object RunParseRepositoryCitation()
		{
			return ParseRepositoryCitation();
		}

		internal static void SetPublisher(object source, object value)
		{
			((GedcomFile.SourceRecord)source).Publisher = (string)value;
		}

		/// <summary>
		/// Returns the source record's Text property.
		/// </summary>
		internal static object GetNoteText(object source)
		{
			return ((GedcomFile.SourceRecord)source).Text;
		}

		internal static object GetData(object source)
		{
			return ((GedcomFile.SourceRecord)source).Data;
		}

		internal static void RunReadRecord(object value)
		{
			ReadRecord(value);
		}

		internal static object GetNoteLinks(object source)
		{
			return ((GedcomFile.SourceRecord)source).Attribution;
		}

		internal static object GetNoteFlags(object source)
		{
			return ((GedcomFile.SourceRecord)source).Submitter;
		}

		internal static object GetFamilyKey(object source)
		{
			return ((GedcomFile.SourceRecord)source).Id;
		}

		internal static void SetFamilyKey(object family, object value)
		{
			((GedcomFile.FamilyRecord)family).Id = (string)value;
		}

		internal static object GetHusband(object family)
		{
			return ((GedcomFile.FamilyRecord)family).Husband;
		}

		internal static void RunReadLinkBody(object value)
		{
			ReadLinkBody(value);
		}

		internal static object GetWife(object family)
		{
			return ((GedcomFile.FamilyRecord)family).Wife;
		}

		internal static object RunBuildRecord(bool value)
		{
			return BuildRecord(value);
		}

		internal static object RunBuildFact(bool value)
		{
			return BuildFact(value);
		}

		/// <summary>
		/// These family getters return the Modified, Submitter and Identifiers properties of the
		/// family record.
		/// </summary>
		internal static object GetFamilyEvents(object family)
		{
			return ((GedcomFile.FamilyRecord)family).Modified;
		}

		internal static object GetFamilyFacts(object family)
		{
			return ((GedcomFile.FamilyRecord)family).Submitter;
		}

		internal static object RunReadCitation()
		{
			return ReadCitation();
		}

		internal static object GetFamilyChildren(object family)
		{
			return ((GedcomFile.FamilyRecord)family).Identifiers;
		}

		internal static object GetFamilyIdValue(object family)
		{
			return ((GedcomFile.FamilyRecord)family).Id;
		}

		internal static void RunReadMediaFile(object value)
		{
			ReadMediaFile(value);
		}

		internal static object GetSourceLinks(object repository)
		{
			return ((GedcomFile.RepositoryRecord)repository).Identifiers;
		}

		internal static object GetSourceId(object repository)
		{
			return ((GedcomFile.RepositoryRecord)repository).Id;
		}

		internal static void SetRepoId(object submitter, object value)
		{
			((GedcomFile.SubmitterRecord)submitter).Id = (string)value;
		}

		internal static void SetRepoName(object submitter, object value)
		{
			((GedcomFile.SubmitterRecord)submitter).Name = (string)value;
		}

		internal static void RunReadAddress(object value)
		{
			ReadAddress(value);
		}

		internal static object GetRepoNotes(object submitter)
		{
			return ((GedcomFile.SubmitterRecord)submitter).Modified;
		}

		internal static object GetRepoLinks(object submitter)
		{
			return ((GedcomFile.SubmitterRecord)submitter).Submitter;
		}

		internal static void SetPlaceId(object agent, object value)
		{
			((GedcomFile.AgentRecord)agent).Id = (string)value;
		}

		internal static void SetPlaceName(object agent, object value)
		{
			((GedcomFile.AgentRecord)agent).Name = (string)value;
		}

		internal static object GetPlaceAddress(object agent)
		{
			return ((GedcomFile.AgentRecord)agent).Address;
		}

		internal static object GetPlaceLinks(object agent)
		{
			return ((GedcomFile.AgentRecord)agent).Attribution;
		}

		internal static void SetTextValue(object text, object value)
		{
			((GedcomFile.TextRecord)text).Text = (string)value;
		}

		internal static void SetTextLanguage(object text, object value)
		{
			((GedcomFile.TextRecord)text).Language = (string)value;
		}

		internal static void RunReadNoteText(object value)
		{
			ReadNoteText(value);
		}

		internal static object GetTextLinks(object text)
		{
			return ((GedcomFile.TextRecord)text).Modified;
		}

		internal static object GetTextRefs(object text)
		{
			return ((GedcomFile.TextRecord)text).Submitter;
		}

		internal static void SetEventId(object task, object value)
		{
			((GedcomFile.ResearchTask)task).Id = (string)value;
		}

		internal static void SetEventTitle(object task, object value)
		{
			((GedcomFile.ResearchTask)task).Title = (string)value;
		}

		internal static void SetEventDescription(object task, object value)
		{
			((GedcomFile.ResearchTask)task).Description = (string)value;
		}

		internal static void SetEventType(object task, object value)
		{
			((GedcomFile.ResearchTask)task).Type = (string)value;
		}

		internal static void SetEventCategory(object task, object value)
		{
			((GedcomFile.ResearchTask)task).Category = (string)value;
		}

		internal static void SetEventComments(object task, object value)
		{
			((GedcomFile.ResearchTask)task).Comments = (string)value;
		}

		internal static void SetEventResults(object task, object value)
		{
			((GedcomFile.ResearchTask)task).Results = (string)value;
		}

		internal static void SetEventLocation(object task, object value)
		{
			((GedcomFile.ResearchTask)task).Location = (string)value;
		}

		internal static object GetClosedDate(object task)
		{
			return ((GedcomFile.ResearchTask)task).ClosedDate;
		}

		internal static void RunReadGedcomDate(object value)
		{
			ReadGedcomDate(value);
		}

		internal static object GetOpenDate(object task)
		{
			return ((GedcomFile.ResearchTask)task).OpenDate;
		}

		internal static object GetPriority(object task)
		{
			return ((GedcomFile.ResearchTask)task).Priority;
		}

		internal static void SaveTask(object value)
		{
			WriteTagged(value);
		}

		internal static object GetTaskLinks(object task)
		{
			return ((GedcomFile.ResearchTask)task).Modified;
		}

		internal static object GetTaskRefs(object task)
		{
			return ((GedcomFile.ResearchTask)task).Submitter;
		}

		/// <summary>
		/// StringBuilder.AppendLine returns the same builder, so calls can be chained on the
		/// result.
		/// </summary>
		internal static object AppendLine3(object builder)
		{
			return ((StringBuilder)builder).AppendLine();
		}

		/// <summary>
		/// Returns GetCurrentData's result; no new builder is created.
		/// </summary>
		internal static object CreateBuilder()
		{
			return GetCurrentData();
		}

		internal static object GetNoteValue(object note)
		{
			return ((GedcomFile.Note)note).Text;
		}

		/// <summary>
		/// Writes the block's Lang property. SetNoteLanguage writes the separate Language property.
		/// </summary>
		internal static void SetNoteLink(object block, object value)
		{
			((GedcomFile.TextBlock2)block).Lang = (string)value;
		}

		internal static void SetNoteLanguage(object block, object value)
		{
			((GedcomFile.TextBlock2)block).Language = (string)value;
		}

		internal static object GetNoteRefs(object note)
		{
			return ((GedcomFile.Note)note).Restriction;
		}

		internal static void SetNoteText(object block, object value)
		{
			((GedcomFile.TextBlock2)block).Text = (string)value;
		}

		internal static void SetCitationPage(object citation, object value)
		{
			((GedcomFile.Citation)citation).Page = (string)value;
		}
	}
}

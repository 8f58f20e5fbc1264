/*
 * Reads nested sub-structures of a level-numbered record stream into model objects: crop edges,
 * associations, addresses, change records, timestamps, dates, places, roles, spouse ages, adoption
 * families and ordinance statuses. Each reader first stores the level of the line it starts on. It
 * then loops over the following lines until they run out, another context takes over, or
 * IsLevelAtOrBelow says the line has left that level. For each line it looks up the tag in a
 * TagTables dictionary for that level and passes the value to a setter or a nested reader. Tags it
 * does not know go to ReadRecords or AdvanceCursor, so the shared cursor keeps moving. Readers
 * call one another, for example ReadChangeRecord calls ReadTimeStamp, and each relies on the
 * cursor position the caller leaves behind.
 */
using System;
using System.Collections.Generic;
using AgeProcessing;
using Core;
using Core.Contexts;
using static Gedcom2.Gedcom5;
using Graph;
using Localization3;
using StringExtensions;

namespace FamilyTreeExport
{
	internal partial class RecordReader : GedcomImporter<SpacedTextParser>
	{
		/// <summary>
		/// Fills crop and size values of a MultimediaRecord from the child lines of the current
		/// line. A Type child sends the record's media type to WriteRecord instead of setting a
		/// number.
		/// </summary>
		private static void ReadCrop(object record)
		{
			// The starting level is captured once, before any child line is read, because every
			// later line is compared against it.
			byte? level = GetCurrentRecord().Level;
			while (HasMoreLines())
			{
				if (HasActiveContext())
				{
					break;
				}
				// The cursor moves to the next line before the level test, so the test sees the
				// child line and not the parent.
				FlushItem();
				int? currentLevel = level;
				if (IsLevelAtOrBelow(currentLevel))
				{
					break;
				}
				Dictionary<string, TagTables.TagDefinition<TagTables.Edge>> dictionary = TagTables.EdgeTags;
				byte? level2 = level;
				TagTables.TagDefinition<TagTables.Edge> value;
				// A tag missing from EdgeTags for this level is handed to ReadRecords, and the
				// loop carries on with the next line.
				if (!IsInRangeForCurrentLevel(dictionary, level2.HasValue ? ((int)level2.GetValueOrDefault()) : ((int?)null), out value))
				{
					ReadRecords();
					continue;
				}
				switch (value.Kind)
				{
				case TagTables.Edge.Top:
					((MultimediaRecord)record).SetWidth(ParseIntegerValue());
					break;
				case TagTables.Edge.Bottom:
					((MultimediaRecord)record).SetCropWidth(ParseIntegerValue());
					break;
				case TagTables.Edge.Left:
					((MultimediaRecord)record).SetHeight(ParseIntegerValue());
					break;
				case TagTables.Edge.Right:
					((MultimediaRecord)record).SetCropHeight(ParseIntegerValue());
					break;
				case TagTables.Edge.Type:
					WriteRecord(((MultimediaRecord)record).GetMediaType());
					break;
				default:
					ReadRecords();
					break;
				}
			}
		}

		/// <summary>
		/// Builds one association from the current line and its children and appends it, or several
		/// copies of it, to the list. When GetIsEnabled is true the line is read as a person
		/// reference through ReadCurrentName; otherwise its value is kept as a free-text name.
		/// </summary>
		private static void CollectAssociations(List<Association> associations)
		{
			byte? level = GetCurrentRecord().Level;
			string tag = GetCurrentRecord().Tag;
			bool isReference = GetCurrentRecord().GetIsEnabled();
			Association association = new Association();
			if (isReference)
			{
				association.Person = ReadCurrentName();
			}
			else
			{
				association.Name = ReadValue();
			}
			// Unlike the other readers, this loop ends at a top-level line rather than at an
			// active context.
			while (HasMoreLines() && !GetIsTopLevel())
			{
				ReadNextRecord();
				int? currentLevel = level;
				if (IsLevelAtOrBelow(currentLevel))
				{
					break;
				}
				Dictionary<string, TagTables.TagDefinition<TagTables.RoleKind>> dictionary = TagTables.RoleKindTags;
				byte? level2 = level;
				TagTables.TagDefinition<TagTables.RoleKind> value;
				if (!IsInRangeForCurrentLevel(dictionary, level2.HasValue ? ((int)level2.GetValueOrDefault()) : ((int?)null), out value))
				{
					ReadRecords();
					continue;
				}
				switch (value.Kind)
				{
				case TagTables.RoleKind.Role:
					WriteRole(association.Role);
					break;
				case TagTables.RoleKind.Note:
					association.Notes.Add(ReadNote());
					break;
				case TagTables.RoleKind.Source:
					association.Citations.Add(ReadCitation());
					break;
				default:
					ReadRecords();
					break;
				}
			}
			// For a free-text line with this particular tag, the role becomes a fixed text. This
			// replaces whatever role WriteRole filled in from the child lines.
			if (!isReference && tag == StringTable.GetString(43610))
			{
				TypedValue role = new TypedValue();
				role.SetText(StringTable.GetString(43624));
				association.Role = role;
			}
			// A free-text name containing commas is split into one association per part. For
			// example, "Ann, Bob" yields "Ann" and "Bob", and each part receives the role and all
			// collected notes and citations. Split keeps empty parts, so "Ann,,Bob" also yields an
			// entry with an empty name.
			if (!isReference && StringHelpers.Contains(association.Name, ',', StringComparison.Ordinal))
			{
				string[] array = association.Name.Split(',');
				for (int i = 0; i < array.Length; i++)
				{
					string name = array[i].Trim();
					Association item = new Association
					{
						Name = name,
						Role = association.Role
					};
					item.Notes.AddRange(association.Notes);
					item.Citations.AddRange(association.Citations);
					associations.Add(item);
				}
				// Returning here keeps the unsplit original out of the list.
				return;
			}
			associations.Add(association);
		}

		/// <summary>
		/// Stores the line's own value as the address details, then fills address fields from its
		/// child lines. City is read with ReadFullValue, while the other fields use
		/// ReadCurrentValue.
		/// </summary>
		private static void ReadAddress(object address)
		{
			byte? level = GetCurrentRecord().Level;
			SetAddressDetails(address, ReadCurrentValue());
			while (HasPendingItems())
			{
				if (HasActiveContext())
				{
					break;
				}
				FlushItem();
				int? currentLevel = level;
				if (IsLevelAtOrBelow(currentLevel))
				{
					break;
				}
				Dictionary<string, TagTables.TagDefinition<TagTables.AddressPart>> dictionary = TagTables.AddressPartTags;
				byte? level2 = level;
				TagTables.TagDefinition<TagTables.AddressPart> value;
				if (!IsInRangeForCurrentLevel(dictionary, level2.HasValue ? ((int)level2.GetValueOrDefault()) : ((int?)null), out value))
				{
					// Unknown address tags are passed over with AdvanceCursor rather than
					// ReadRecords.
					AdvanceCursor();
					continue;
				}
				switch (value.Kind)
				{
				case TagTables.AddressPart.Address1:
					((Address)address).Address1 = (string)ReadCurrentValue();
					break;
				case TagTables.AddressPart.Address2:
					SetAddressLine2(address, ReadCurrentValue());
					break;
				case TagTables.AddressPart.City:
					SetAddressCity(address, ReadFullValue());
					break;
				case TagTables.AddressPart.State:
					SetAddressState(address, ReadCurrentValue());
					break;
				case TagTables.AddressPart.PostalCode:
					SetAddressPostalCode(address, ReadCurrentValue());
					break;
				case TagTables.AddressPart.Country:
					SetAddressCountry(address, ReadCurrentValue());
					break;
				case TagTables.AddressPart.Phone:
					((Address)address).SetPhone((string)ReadCurrentValue());
					break;
				default:
					AdvanceCursor();
					break;
				}
			}
		}

		/// <summary>
		/// Reads a change record: the line's value goes in as a source date on the record's address
		/// summary. A Date child is parsed by ReadTimeStamp into the change time, and a Note child
		/// is added to the record's notes. The loop stops at the first top-level line.
		/// </summary>
		private static void ReadChangeRecord(object record)
		{
			byte? level = GetCurrentRecord().Level;
			SetSourceDate(GetAddressSummary(record), ReadSimpleValue());
			while (HasPendingItems())
			{
				if (GetIsTopLevel())
				{
					break;
				}
				FlushItem();
				int? currentLevel = level;
				if (IsLevelAtOrBelow(currentLevel))
				{
					break;
				}
				Dictionary<string, TagTables.TagDefinition<TagTables.ContentKind>> dictionary = TagTables.ContentKindTags;
				byte? level2 = level;
				TagTables.TagDefinition<TagTables.ContentKind> value;
				if (IsInRangeForCurrentLevel(dictionary, level2.HasValue ? ((int)level2.GetValueOrDefault()) : ((int?)null), out value))
				{
					TagTables.ContentKind kind = value.Kind;
					// Tags that are in the table but are neither Date nor Note are passed over
					// with AdvanceCursor.
					if (kind != TagTables.ContentKind.Date)
					{
						if (kind == TagTables.ContentKind.Note)
						{
							Gedcom2.Gedcom5.Note item = (Gedcom2.Gedcom5.Note)RunReadNote();
							((ChangeRecord)record).Notes.Add(item);
						}
						else
						{
							AdvanceCursor();
						}
					}
					else
					{
						ReadTimeStamp(((ChangeRecord)record).GetChangeTime());
					}
				}
				else
				{
					ReadRecords();
				}
			}
		}

		/// <summary>
		/// Reads a date-with-time structure. The record first takes the current store counter as
		/// its offset, then the line's value as its date. Time and Text children fill the remaining
		/// fields.
		/// </summary>
		private static void ReadTimeStamp(object record)
		{
			byte? level = GetCurrentRecord().Level;
			((TimeStamp)record).SetOffset(GetStoreCounter());
			SetSourceDate(record, ReadNextValue());
			while (HasMoreLines())
			{
				if (HasActiveContext())
				{
					break;
				}
				ReadNextRecord();
				int? currentLevel = level;
				if (IsLevelAtOrBelow(currentLevel))
				{
					break;
				}
				Dictionary<string, TagTables.TagDefinition<TagTables.EventDetail>> dictionary = TagTables.EventDetailTags;
				byte? level2 = level;
				TagTables.TagDefinition<TagTables.EventDetail> value;
				if (!IsInRangeForCurrentLevel(dictionary, level2.HasValue ? ((int)level2.GetValueOrDefault()) : ((int?)null), out value))
				{
					AdvanceCursor();
					continue;
				}
				switch (value.Kind)
				{
				case TagTables.EventDetail.Time:
					SetSourceTime(record, ReadNextValue());
					break;
				case TagTables.EventDetail.Text:
					SetSourceDateText(record, ReadNextValue());
					break;
				default:
					ReadRecords();
					break;
				}
			}
		}

		/// <summary>
		/// Records the current line number as the date's ticks and the line's value as its text.
		/// Calendar is the only child tag kept here; all others are passed over.
		/// </summary>
		private static void ReadDate(object date)
		{
			byte? level = GetCurrentRecord().Level;
			SetDateTicks(date, GetLineNumber());
			SetDateText(date, ReadNextValue());
			while (HasMoreLines())
			{
				if (HasActiveContext())
				{
					break;
				}
				ReadNextRecord();
				int? currentLevel = level;
				if (IsLevelAtOrBelow(currentLevel))
				{
					break;
				}
				Dictionary<string, TagTables.TagDefinition<TagTables.DateKind>> dictionary = TagTables.DateKindTags;
				byte? level2 = level;
				TagTables.TagDefinition<TagTables.DateKind> value;
				if (!IsInRangeForCurrentLevel(dictionary, level2.HasValue ? ((int)level2.GetValueOrDefault()) : ((int?)null), out value))
				{
					AdvanceCursor();
					continue;
				}
				switch (value.Kind)
				{
				default:
					AdvanceCursor();
					break;
				case TagTables.DateKind.Calendar:
					((Date)date).Calendar = (string)ReadNextValue();
					break;
				}
			}
		}

		/// <summary>
		/// Reads a place. The line's value becomes the place description, and child tags fill the
		/// romanized form, coordinates, notes and name. A Phonetic child clears the place's cache
		/// instead of storing a value.
		/// </summary>
		private static void ReadPlace(object place)
		{
			byte? level = GetCurrentRecord().Level;
			SetPlaceDescription(place, ReadValue());
			while (HasPendingItems())
			{
				if (HasActiveContext())
				{
					break;
				}
				ReadNextRecord();
				int? currentLevel = level;
				if (IsLevelAtOrBelow(currentLevel))
				{
					break;
				}
				Dictionary<string, TagTables.TagDefinition<TagTables.PlaceKind>> dictionary = TagTables.PlaceKindTags;
				byte? level2 = level;
				TagTables.TagDefinition<TagTables.PlaceKind> value;
				if (!IsInRangeForCurrentLevel(dictionary, level2.HasValue ? ((int)level2.GetValueOrDefault()) : ((int?)null), out value))
				{
					ReadRecords();
					continue;
				}
				switch (value.Kind)
				{
				// A Map child sets nothing on the place; the next pass of the loop reads on from
				// the following line.
				case TagTables.PlaceKind.Map:
					break;
				case TagTables.PlaceKind.Romanized:
					((Gedcom2.Gedcom5.Place)place).SetRomanized((string)ReadValue3());
					break;
				case TagTables.PlaceKind.Phonetic:
					ClearPlaceCache(place);
					break;
				case TagTables.PlaceKind.Latitude:
					SetPlaceLatitude(place, ReadValue3());
					break;
				case TagTables.PlaceKind.Longitude:
					SetPlaceLongitude(place, ReadValue3());
					break;
				case TagTables.PlaceKind.Note:
					((Gedcom2.Gedcom5.Place)place).Notes.Add((Gedcom2.Gedcom5.Note)RunReadNote());
					break;
				case TagTables.PlaceKind.Form:
					SetPlaceName(place, ReadValue3());
					break;
				default:
					AdvanceCursor();
					break;
				}
			}
		}

		/// <summary>
		/// Numbers the role with the current store counter, then stores the line's value as its
		/// asset path.
		/// </summary>
		private static void WriteRole(object role)
		{
			((TypedValue)role).SetNumber(GetStoreCounter());
			SetAssetPath(role, ReadValue3());
		}

		/// <summary>
		/// Every record kind is added first, so that marking non-living people runs on the
		/// finished collection.
		/// </summary>
		private static void FillDataCollection()
		{
			FillIdMaps();
			JoinMediaFragments();
			ReadPackagedFiles();
			AddRepositories();
			AddSources();
			AddPeople();
			AddFamilies();
			ReadAuthors();
			AddTasks();
			// Family properties are set only after people and families have been added, and after
			// authors and tasks.
			SetFamilyProperties();
			LivingStatusUpdater.MarkNonLiving(((Telvozo.MyFamilyTree.DataCollection)dataCollection).PeopleCollection);
		}

		/// <summary>
		/// Reads the husband or wife line of a family event; its age line goes into the given
		/// age value.
		/// </summary>
		private static void ReadSpouseAge(object age)
		{
			// Only an AgeAtEvent child is written into the given age value. Other tags in the
			// table are passed over, and the method returns as soon as a line leaves the starting
			// level.
			byte? level = GetCurrentRecord().Level;
			while (HasPendingItems() && !HasActiveContext())
			{
				FlushItem();
				if (IsLevelAtOrBelow(level))
					return;

				TagTables.TagDefinition<TagTables.NoteType> tag;
				if (!IsInRangeForCurrentLevel(TagTables.NoteTypeTags, level, out tag))
				{
					ReadRecords();
					continue;
				}

				if (tag.Kind == TagTables.NoteType.AgeAtEvent)
					WriteRecord(age);
				else
					AdvanceCursor();
			}
		}

		/// <summary>
		/// Reads the family link of an adoption event: the family it points to and, from its type
		/// line, which parents adopted.
		/// </summary>
		private static void ReadAdoptionFamily(object item)
		{
			byte? level = GetCurrentRecord().Level;
			// The family reference from the line's value is set on the event before any child line
			// is read. A Type child then stores which parents adopted.
			SetEventFamily(item, ReadTitle());
			while (HasPendingItems() && !HasActiveContext())
			{
				FlushItem();
				if (IsLevelAtOrBelow(level))
					return;

				TagTables.TagDefinition<TagTables.AttributeField> tag;
				if (!IsInRangeForCurrentLevel(TagTables.AttributeFieldTags, level, out tag))
				{
					ReadRecords();
					continue;
				}

				if (tag.Kind == TagTables.AttributeField.Type)
					((Gedcom2.Gedcom5.Event)item).SetFamilyPart((string)ReadValue3());
				else
					AdvanceCursor();
			}
		}

		/// <summary>
		/// Reads the status of an ordinance and the date of that status.
		/// </summary>
		private static void ReadOrdinanceStatus(object item)
		{
			var ordinance = (Gedcom2.Gedcom5.Ordinance)item;
			byte? level = GetCurrentRecord().Level;
			// The status comes from the ordinance line itself and is written before the loop. A
			// Date child below it is parsed by ReadTimeStamp into StatusDate, and other known tags
			// are passed over.
			WriteRecord(ordinance.Status);
			while (HasPendingItems() && !HasActiveContext())
			{
				FlushItem();
				if (IsLevelAtOrBelow(level))
					return;

				TagTables.TagDefinition<TagTables.CitationType> tag;
				if (!IsInRangeForCurrentLevel(TagTables.CitationTypeTags, level, out tag))
				{
					ReadRecords();
					continue;
				}

				if (tag.Kind == TagTables.CitationType.Date)
					ReadTimeStamp(ordinance.StatusDate);
				else
					AdvanceCursor();
			}
		}
	}
}

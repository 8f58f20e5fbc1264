/*
 * Reads the nested lines under one GEDCOM structure (associations, addresses, change stamps,
 * dates, tagged values and links) into the matching GedcomFile object. Most readers note the level
 * of the current line, then advance through the following lines until one sits at or above that
 * level or a new item begins. Each sub-line's tag is looked up in a reader-specific tag set, and
 * the reader dispatches on it. Unknown sub-lines are passed to LogUnsupportedLine, or to
 * ReadRecords in some readers. These readers share the parser's current-record position, so each
 * one leaves the cursor on the line that ended its structure, and the caller continues from there.
 */
using System.Collections.Generic;
using GedcomTags;
using Genealogy3;
using Localization3;

namespace Gedcom.Export
{
	internal partial class GedcomImporter : Core.GedcomImporter<global::Core.Contexts.SpacedTextParser>
	{
		/// <summary>
		/// The link body is read first, from the opening line and its own sub-lines. Only then does
		/// the loop look for ROLE, NOTE, attribution and SOURCE children, and each of those becomes
		/// part of the association.
		/// </summary>
		private static GedcomFile.Association ReadAssociation()
		{
			var level = GetCurrentRecord().Level;
			_ = GetCurrentRecord().Tag;
			var association = new GedcomFile.Association();
			RunReadLinkBody(GetAssociationPerson(association));
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				// The level test is what ends the structure: a line at the starting level or
				// shallower belongs to the parent. Without this check, a sibling line would be
				// taken as a child.
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				if (!TryGetCachedRecord(GedcomTagRegistry.GetRoleNoteTags(), level, out var tag))
				{
					LogUnsupportedLine();
					continue;
				}
				switch (tag)
				{
					case GedcomTagRegistry.RoleNoteTag.Role:
						SaveTask(GetAssociationRole(association));
						break;
					case GedcomTagRegistry.RoleNoteTag.Note:
						var note = (GedcomFile.Note)RunReadNote();
						association.Notes.Add(note);
						break;
					case GedcomTagRegistry.RoleNoteTag.NId:
						ReadLink(association.Attribution);
						break;
					case GedcomTagRegistry.RoleNoteTag.Source:
						var citation = ReadCitation();
						association.Citations.Add(citation);
						break;
					default:
						LogUnsupportedLine();
						break;
				}
			}
			return association;
		}

		private static void ReadAddress(object address)
		{
			var level = GetCurrentRecord().Level;
			// The full value of the opening line is stored before any sub-lines. That way an
			// address with no structured parts still keeps its text.
			SetAddressDetails(address, ReadFullValue());
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(level))
				{
					return;
				}
				if (!TryGetCachedRecord(GedcomTagRegistry.GetReferenceTags(), level, out var tag))
				{
					LogUnsupportedLine();
					continue;
				}
				switch (tag)
				{
					case GedcomTagRegistry.ReferenceTag.Address1:
						SetAddressLine1(address, GetCurrentValue());
						break;
					case GedcomTagRegistry.ReferenceTag.Address2:
						SetAddressLine2(address, GetCurrentValue());
						break;
					case GedcomTagRegistry.ReferenceTag.City:
						AddAddressCity(address, GetCurrentValue());
						break;
					case GedcomTagRegistry.ReferenceTag.Address3:
						((GedcomFile.Address)address).AddressType = (string)GetCurrentValue();
						break;
					case GedcomTagRegistry.ReferenceTag.State:
						AddAddressState(address, GetCurrentValue());
						break;
					case GedcomTagRegistry.ReferenceTag.Country:
						AddAddressCountry(address, ReadValue());
						break;
					case GedcomTagRegistry.ReferenceTag.Postal:
						AddAddressPostal(address, GetCurrentValue());
						break;
					// Unknown address tags go to ReadRecords directly, which LogUnsupportedLine also
					// calls.
					default:
						ReadRecords();
						break;
				}
			}
		}

		private static void WriteRecord(object record)
		{
			var level = GetCurrentRecord().Level;
			while (CanAdvance() && !HasNextItem())
			{
				// Unlike the readers above, this loop advances with ReadNextRecord instead of
				// SkipCurrent.
				ReadNextRecord();
				if (IsLevelAtOrBelow(level))
				{
					return;
				}
				if (!TryGetCachedRecord(GedcomTagRegistry.GetTimeTags(), level, out var tag))
				{
					LogUnsupportedLine();
					continue;
				}
				switch (tag)
				{
					case GedcomTagRegistry.TimeTag.Date:
						RunReadChangeStamp(GetRecordValue(record));
						break;
					// A time line under this structure is only logged; its value is not stored.
					case GedcomTagRegistry.TimeTag.Time:
						LogUnsupportedLine();
						break;
					case GedcomTagRegistry.TimeTag.Note:
						var note = (GedcomFile.Note)RunReadNote();
						((GedcomFile.LineageInfo)record).Notes.Add(note);
						break;
					case GedcomTagRegistry.TimeTag.OffsetToUTC:
						ReadLink(((GedcomFile.LineageInfo)record).Attribution);
						break;
					default:
						LogUnsupportedLine();
						break;
				}
			}
		}

		private static void WriteKind(object item)
		{
			var level = GetCurrentRecord().Level;
			// HasMoreLines is used here where the other loops use CanAdvance.
			while (HasMoreLines() && !HasNextItem())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(level))
				{
					return;
				}
				if (!TryGetCachedRecord(GedcomTagRegistry.GetDateOnlyTags(), level, out var tag))
				{
					LogUnsupportedLine();
					continue;
				}
				switch (tag)
				{
					case GedcomTagRegistry.DateOnlyTag.HighDate:
						ReadChangeStamp(GetSourceValue(item));
						break;
					default:
						LogUnsupportedLine();
						break;
				}
			}
		}

		private static void ReadChangeStamp(object stamp)
		{
			// The stamp's Date comes from the opening line's own value, before any sub-line is
			// read.
			var level = GetCurrentRecord().Level;
			((GedcomFile.ChangeStamp)stamp).Date = (string)GetCurrentValue();
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(level))
				{
					return;
				}
				if (!TryGetCachedRecord(GedcomTagRegistry.GetTimeOnlyTags(), level, out var tag))
				{
					ReadRecords();
					continue;
				}
				switch (tag)
				{
					case GedcomTagRegistry.TimeOnlyTag.Date:
						SetTimeValue(stamp, ReadValue());
						break;
					default:
						ReadRecords();
						break;
				}
			}
		}

		private static void ReadGedcomDate(object date)
		{
			var level = GetCurrentRecord().Level;
			// The current line number is stored together with the date text before the children
			// are read.
			SetTicksValue(date, GetLineNumber());
			((GedcomFile.GedcomDate)date).Date = (string)GetCurrentValue();
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(level))
				{
					return;
				}
				if (!TryGetCachedRecord(GedcomTagRegistry.GetClockTags(), level, out var tag))
				{
					LogUnsupportedLine();
					continue;
				}
				switch (tag)
				{
					case GedcomTagRegistry.ClockTag.Date:
						SetTextValue2(date, GetCurrentValue());
						break;
					case GedcomTagRegistry.ClockTag.Time:
						((GedcomFile.GedcomDate)date).Time = (string)GetCurrentValue();
						break;
					case GedcomTagRegistry.ClockTag.Calendar:
						((GedcomFile.GedcomDate)date).Timestamp = (string)GetCurrentValue();
						break;
					default:
						LogUnsupportedLine();
						break;
				}
			}
		}

		/// <summary>
		/// Count and key are taken from the opening line, before the loop moves the cursor.
		/// </summary>
		private static void WriteTagged(object item)
		{
			SetCountValue(item, GetLineNumber());
			SetItemKey(item, GetTaggedItemData(GetCurrentRecord()));
			var level = GetCurrentRecord().Level;
			while (HasMoreLines() && !HasNextItem())
			{
				ReadNextRecord();
				if (IsLevelAtOrBelow(level))
				{
					return;
				}
				// A sub-line whose tag matches the looked-up string supplies the item's value. Any
				// other tag clears the shared flag.
				if (!((string)GetTaggedItemTag(GetCurrentRecord()) == (string)LookupByIndex(53384)))
				{
					SetSharedFlag(false);
				}
				else
				{
					SetItemValue(item, GetCurrentValue());
				}
				// The loop runs only while GetContinuationPending reports true after each
				// sub-line, so one false result ends reading even at a deeper level.
				if (!GetContinuationPending())
				{
					return;
				}
			}
		}

		private static void WriteLevelPair(object node)
		{
			SetNodeTicks(node, GetSharedTicks());
			SetNodeText(node, GetTaggedItemData(GetCurrentRecord()));
		}

		private static void WriteNumberPair(object range)
		{
			SetRangeTicks(range, GetSharedTicks());
			SetRangeText(range, GetTaggedItemData(GetCurrentRecord()));
		}

		private static void ReadLinkBody(object link)
		{
			var level = GetCurrentRecord().Level;
			SetLinkCode(link, RunReadCurrentName());
			// Reading stops at a top-level line as well as at the level check below.
			while (CanAdvance() && !GetIsTopLevel())
			{
				ReadNextRecord();
				if (IsLevelAtOrBelow(level))
				{
					return;
				}
				if (AreStringsEqual(GetTaggedItemTag(GetCurrentRecord()), StringTable.cwao(53384)))
				{
					SetLinkUrl(link, GetCurrentValue());
				}
				else
				{
					SetSharedFlag(false);
				}
				// After each sub-line, reading goes on only if GetSharedFlag still reports true.
				if (!GetSharedFlag())
				{
					return;
				}
			}
		}

		private static void ReadLink(List<GedcomFile.Link> links)
		{
			var link = new GedcomFile.Link();
			ReadLinkBody(link);
			// The link is added even when no URL line follows, so the list gains exactly one entry
			// per call.
			links.Add(link);
		}
	}
}

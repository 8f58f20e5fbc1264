/*
 * Reads the header sub-blocks and name sub-blocks of a level-numbered tag stream into GedcomFile
 * objects. Every method records the level of the line it starts on and then steps through the
 * lines that follow. It stops once IsLevelAtOrBelow matches that starting level. Otherwise it maps
 * the line's tag through a GedcomTagRegistry table with TryGetCachedRecord and dispatches on it.
 * ReadRecords, LogUnsupportedLine or a nested reader take the lines these methods don't store
 * themselves.
 */
using GedcomTags;
using Genealogy3;

namespace Gedcom.Export
{
	internal partial class GedcomImporter : Core.GedcomImporter<global::Core.Contexts.SpacedTextParser>
	{
		/// <summary>
		/// Stores only Contributor lines, adding each value as a string to the header's
		/// Contributors, so repeated lines add repeated entries. Every other line is logged,
		/// including lines the table lookup rejects. CurrentRecord must be a GedcomFile.FileHeader,
		/// or the cast throws.
		/// </summary>
		internal static void WriteSourceFields()
		{
			byte? level = GetCurrentRecord().Level;
			while (CanAdvance() && !GetIsTopLevel())
			{
				SkipCurrent();
				// Returning here stops lines at or past the starting level, as IsLevelAtOrBelow
				// judges it, from being read as children of this block.
				if (IsLevelAtOrBelow(level))
					return;

				GedcomTagRegistry.TagTag tag;
				if (TryGetCachedRecord(GedcomTagRegistry.GetExtensionTags(), level, out tag) && tag == GedcomTagRegistry.TagTag.Contributor)
					((GedcomFile.FileHeader)CurrentRecord).Contributors.Add((string)GetCurrentValue());
				else
					LogUnsupportedLine();
			}
		}

		/// <summary>
		/// Sets the header source's note from the opening line's value before reading any children.
		/// Children are looked up in the name tag table.
		/// </summary>
		internal static void LoadHeaderSource()
		{
			byte? level = GetCurrentRecord().Level;
			SetNoteSource(GetHeaderSource(CurrentRecord), GetCurrentValue());
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(level))
					return;

				GedcomTagRegistry.NameTag tag;
				// A failed lookup is only logged here. Tags the table knows but the switch does
				// not list go to ReadRecords instead.
				if (!TryGetCachedRecord(GedcomTagRegistry.GetNameTags(), level, out tag))
				{
					LogUnsupportedLine();
					continue;
				}

				switch (tag)
				{
					case GedcomTagRegistry.NameTag.Version:
						((GedcomFile.Publication)GetHeaderSource(CurrentRecord)).Version = (string)GetCurrentValue();
						break;
					case GedcomTagRegistry.NameTag.Name:
						// Name reads through ReadValue, while Version on the line above uses
						// GetCurrentValue.
						SetNoteName(GetHeaderSource(CurrentRecord), ReadValue());
						break;
					case GedcomTagRegistry.NameTag.Corporation:
						ResetNoteCache();
						break;
					case GedcomTagRegistry.NameTag.Data:
						// ReadSourceData captures the Data line's level and runs its own loop.
						// This loop then carries on with the line at which that loop stopped.
						ReadSourceData();
						break;
					default:
						ReadRecords();
						break;
				}
			}
		}

		/// <summary>
		/// Starts by appending RunReadFullValue to the header Source's note text. Each later Phone,
		/// Fax, Email or Website line appends one string to a list, so duplicate lines are all
		/// kept.
		/// </summary>
		internal static void WriteContactFields()
		{
			byte? level = GetCurrentRecord().Level;
			AddNoteText(((GedcomFile.FileHeader)CurrentRecord).Source, RunReadFullValue());
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(level))
					return;

				GedcomTagRegistry.ContactTag tag;
				// Unlike LoadHeaderSource, a failed lookup here goes to ReadRecords rather than
				// being logged.
				if (!TryGetCachedRecord(GedcomTagRegistry.GetContactTags(), level, out tag))
				{
					ReadRecords();
					continue;
				}

				switch (tag)
				{
					case GedcomTagRegistry.ContactTag.Address:
						// The address is filled into the existing Address object of the header
						// source cast to Publication.
						RunReadAddress(((GedcomFile.Publication)GetHeaderSource(CurrentRecord)).Address);
						break;
					case GedcomTagRegistry.ContactTag.Phone:
						((GedcomFile.FileHeader)CurrentRecord).Source.Phones.Add((string)GetCurrentValue());
						break;
					case GedcomTagRegistry.ContactTag.Fax:
						((GedcomFile.Publication)GetHeaderSource(CurrentRecord)).Logos.Add((string)GetCurrentValue());
						break;
					case GedcomTagRegistry.ContactTag.Email:
						((GedcomFile.Publication)GetHeaderSource(CurrentRecord)).Emails.Add((string)GetCurrentValue());
						break;
					case GedcomTagRegistry.ContactTag.Website:
						((GedcomFile.FileHeader)CurrentRecord).Source.Websites.Add((string)GetCurrentValue());
						break;
					default:
						ReadRecords();
						break;
				}
			}
		}

		/// <summary>
		/// Reached from the Data case of LoadHeaderSource. Its loop ends on GetIsTopLevel rather
		/// than on HasNextItem.
		/// </summary>
		internal static void ReadSourceData()
		{
			byte? level = GetCurrentRecord().Level;
			SetNoteData(GetHeaderSource(CurrentRecord), ReadValue());
			while (CanAdvance() && !GetIsTopLevel())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(level))
					return;

				GedcomTagRegistry.DateCopyrightTag tag;
				if (!TryGetCachedRecord(GedcomTagRegistry.GetDateCopyrightTags(), level, out tag))
					LogUnsupportedLine();
				else if (tag == GedcomTagRegistry.DateCopyrightTag.Date)
					RunReadChangeStamp(GetNoteDate(GetHeaderSource(CurrentRecord)));
				else if (tag == GedcomTagRegistry.DateCopyrightTag.Copyright)
					SetNoteCopyright(GetHeaderSource(CurrentRecord), GetCurrentValue());
				else
					LogUnsupportedLine();
			}
		}

		/// <summary>
		/// Reads no value from the opening line itself. Only Entry children are stored, through
		/// AddHeaderEntry.
		/// </summary>
		internal static void LoadHeaderPlace()
		{
			byte? level = GetCurrentRecord().Level;
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(level))
					return;

				GedcomTagRegistry.ExtraTag tag;
				if (!TryGetCachedRecord(GedcomTagRegistry.GetExtraTags(), level, out tag))
					ReadRecords();
				else if (tag == GedcomTagRegistry.ExtraTag.Entry)
					AddHeaderEntry(CurrentRecord, GetCurrentValue());
				else
					LogUnsupportedLine();
			}
		}

		/// <summary>
		/// Builds a new NameRecord named from the opening line's value and fills its lists from
		/// child lines. If the block has no children, the record returns holding only that name.
		/// </summary>
		internal static GedcomFile.NameRecord ReadIndividual()
		{
			byte? level = GetCurrentRecord().Level;
			GedcomFile.NameRecord record = new GedcomFile.NameRecord();
			SetRecordName(record, GetCurrentValue());
			while (CanAdvance() && !GetIsTopLevel())
			{
				SkipCurrent();
				// This uses break rather than return so that the record built so far still reaches
				// the caller.
				if (IsLevelAtOrBelow(level))
					break;

				GedcomTagRegistry.NameDetailTag tag;
				if (!TryGetCachedRecord(GedcomTagRegistry.GetNameDetailTags(), level, out tag))
				{
					ReadRecords();
					continue;
				}

				switch (tag)
				{
					case GedcomTagRegistry.NameDetailTag.Note:
						record.Notes.Add((GedcomFile.Note)RunReadNote());
						break;
					case GedcomTagRegistry.NameDetailTag.SharedNote:
						ReadLink(record.Attribution);
						break;
					case GedcomTagRegistry.NameDetailTag.Source:
						record.Citations.Add((GedcomFile.Citation)RunReadCitation());
						break;
					case GedcomTagRegistry.NameDetailTag.Type:
						// Type and Privacy pass objects taken from the record to SaveTask and
						// SaveFacts, instead of assigning values directly.
						SaveTask(GetRecordType(record));
						break;
					case GedcomTagRegistry.NameDetailTag.Translation:
						record.Full.Add((GedcomFile.NameDetail)RunReadPersonName());
						break;
					case GedcomTagRegistry.NameDetailTag.Prefix:
						record.Prefixes.Add((GedcomFile.NamePart)RunReadNamePart());
						break;
					case GedcomTagRegistry.NameDetailTag.Given:
						// Given names call ReadNamePart directly; the other name parts go through
						// RunReadNamePart.
						record.Names.Add(ReadNamePart());
						break;
					case GedcomTagRegistry.NameDetailTag.Nickname:
						record.NickNames.Add((GedcomFile.NamePart)RunReadNamePart());
						break;
					case GedcomTagRegistry.NameDetailTag.SurnamePrefix:
						record.Proper.Add((GedcomFile.NamePart)RunReadNamePart());
						break;
					case GedcomTagRegistry.NameDetailTag.Surname:
						record.Structured.Add((GedcomFile.NamePart)RunReadNamePart());
						break;
					case GedcomTagRegistry.NameDetailTag.Suffix:
						record.Suffixes.Add((GedcomFile.NamePart)RunReadNamePart());
						break;
					case GedcomTagRegistry.NameDetailTag.Privacy:
						SaveFacts(GetRecordParts(record));
						break;
					default:
						ReadRecords();
						break;
				}
			}
			return record;
		}

		/// <summary>
		/// Follows the same shape as ReadIndividual, but it advances with ReadNextRecord, takes the
		/// name from ReadValue, and logs known tags the switch does not list.
		/// </summary>
		internal static GedcomFile.NameDetail ReadPersonName()
		{
			byte? level = GetCurrentRecord().Level;
			GedcomFile.NameDetail detail = new GedcomFile.NameDetail();
			SetAgentName(detail, ReadValue());
			while (CanAdvance() && !HasNextItem())
			{
				ReadNextRecord();
				if (IsLevelAtOrBelow(level))
					break;

				GedcomTagRegistry.NamePartTag tag;
				if (!TryGetCachedRecord(GedcomTagRegistry.GetNamePartTags(), level, out tag))
				{
					ReadRecords();
					continue;
				}

				switch (tag)
				{
					case GedcomTagRegistry.NamePartTag.Prefix:
						detail.Prefixes.Add((GedcomFile.NamePart)RunReadNamePart());
						break;
					case GedcomTagRegistry.NamePartTag.Given:
						detail.Names.Add(ReadNamePart());
						break;
					case GedcomTagRegistry.NamePartTag.Nickname:
						detail.NickNames.Add((GedcomFile.NamePart)RunReadNamePart());
						break;
					case GedcomTagRegistry.NamePartTag.SurnamePrefix:
						detail.Proper.Add((GedcomFile.NamePart)RunReadNamePart());
						break;
					case GedcomTagRegistry.NamePartTag.Surname:
						detail.Structured.Add((GedcomFile.NamePart)RunReadNamePart());
						break;
					case GedcomTagRegistry.NamePartTag.Suffix:
						// Suffix here calls ReadNamePart directly, as Given does. In
						// ReadIndividual, Suffix goes through RunReadNamePart.
						detail.Suffixes.Add(ReadNamePart());
						break;
					case GedcomTagRegistry.NamePartTag.Language:
						SetAgentLanguage(detail, GetCurrentValue());
						break;
					default:
						LogUnsupportedLine();
						break;
				}
			}
			return detail;
		}
	}
}

using System.Collections.Generic;

using GedcomTags;
using Genealogy3;

namespace Gedcom.Export
{
	internal partial class GedcomImporter
	{
		/// <summary>
		/// Reads one file line of a multimedia record into a new file entry of the record: the
		/// line value is the file reference, and the known children fill title, format, date,
		/// rating and location.
		/// </summary>
		private static void ReadMediaFile(object repository)
		{
			byte? level = GetCurrentRecord().Level;
			GedcomFile.MediaFile file = new GedcomFile.MediaFile();
			file.Id = (string)GetCurrentValue();
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				if (!TryGetCachedRecord(GedcomTagRegistry.GetMediaTags(), level, out GedcomTagRegistry.MediaTag tag))
				{
					ReadRecords();
					continue;
				}
				switch (tag)
				{
					case GedcomTagRegistry.MediaTag.Title:
						SetMediaTitleText(file, ReadValue());
						break;
					case GedcomTagRegistry.MediaTag.Format:
						ClearMediaLinks(file);
						break;
					case GedcomTagRegistry.MediaTag.Date:
						ReadGedcomDate(GetMediaDate(file));
						break;
					case GedcomTagRegistry.MediaTag.Rating:
						file.Rating = ParseGedcomNumber();
						break;
					case GedcomTagRegistry.MediaTag.Location:
						SetMediaLocation(file, ReadValue());
						break;
					default:
						LogUnsupportedLine();
						break;
				}
			}
			((GedcomFile.RepositoryRecord)repository).Files.Add(file);
		}

		/// <summary>
		/// Reads the format line of a file: its value is the format text and its child the
		/// media type.
		/// </summary>
		private static void WriteLevelInfo(object file)
		{
			byte? level = GetCurrentRecord().Level;
			((GedcomFile.MediaFile)file).DescriptionRef = (string)GetCurrentValue();
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				if (TryGetCachedRecord(GedcomTagRegistry.GetFormatTags(), level, out GedcomTagRegistry.FormatTag tag) && tag == GedcomTagRegistry.FormatTag.Format)
				{
					SaveTask(GetMediaMediaType(file));
				}
				else
				{
					LogUnsupportedLine();
				}
			}
		}

		/// <summary>
		/// Reads the format line of a file translation: its value is the format text and its child
		/// the media type.
		/// </summary>
		private static void WriteMediaType(object reference)
		{
			byte? level = GetCurrentRecord().Level;
			AddCitationNote(reference, GetCurrentValue());
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				if (TryGetCachedRecord(GedcomTagRegistry.GetFormatTags(), level, out GedcomTagRegistry.FormatTag tag) && tag == GedcomTagRegistry.FormatTag.Format)
				{
					SaveTask(((GedcomFile.MediaReference)reference).MediaType);
				}
				else
				{
					LogUnsupportedLine();
				}
			}
		}

		/// <summary>
		/// Reads one call number of a repository citation with its media type.
		/// </summary>
		private static object ReadRootNode()
		{
			byte? level = GetCurrentRecord().Level;
			GedcomFile.CallNumberRecord callNumber = new GedcomFile.CallNumberRecord();
			SetRepositoryCallNumber(callNumber, GetCurrentValue());
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				if (TryGetCachedRecord(GedcomTagRegistry.GetFormatTags(), level, out GedcomTagRegistry.FormatTag tag) && tag == GedcomTagRegistry.FormatTag.Format)
				{
					SaveTask(callNumber.Type);
				}
				else
				{
					LogUnsupportedLine();
				}
			}
			return callNumber;
		}

		/// <summary>
		/// Reads the family link of an adoption event: the pointer to the family and the adopting
		/// parent below it.
		/// </summary>
		private static void WriteEventInfo(object ev)
		{
			byte? level = GetCurrentRecord().Level;
			SetLinkCode(GetEventFamily(ev), RunReadCurrentName());
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				if (AreStringsEqual(GetTaggedItemTag(GetCurrentRecord()), LookupByIndex(39584)))
				{
					SaveTask(((GedcomFile.Event)ev).Child);
				}
				else
				{
					LogUnsupportedLine();
				}
			}
		}

		/// <summary>
		/// Reads the data block of a citation: its date and its texts.
		/// </summary>
		private static void ReadItemGroups(object data)
		{
			byte? level = GetCurrentRecord().Level;
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				if (!TryGetCachedRecord(GedcomTagRegistry.GetTextDateTags(), level, out GedcomTagRegistry.TextDateTag tag))
				{
					LogUnsupportedLine();
					continue;
				}
				switch (tag)
				{
					case GedcomTagRegistry.TextDateTag.Date:
						ReadGedcomDate(GetCitationDate(data));
						break;
					case GedcomTagRegistry.TextDateTag.Text:
						GedcomFile.TextBlock2 block = new GedcomFile.TextBlock2();
						ReadNoteText(block);
						((GedcomFile.DataRecord)data).Citations.Add(block);
						break;
					default:
						LogUnsupportedLine();
						break;
				}
			}
		}

		/// <summary>
		/// Reads the event a citation was made for, with the role below it.
		/// </summary>
		private static void WriteAttributes(object citation)
		{
			byte? level = GetCurrentRecord().Level;
			GedcomFile.Citation target = (GedcomFile.Citation)citation;
			SetCountValue(target.Event, GetLineNumber());
			SetItemKey(target.Event, GetTaggedItemData(GetCurrentRecord()));
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				if (AreStringsEqual(GetTaggedItemTag(GetCurrentRecord()), LookupByIndex(53384)))
				{
					SetItemValue(target.Event, GetCurrentValue());
				}
				else if (TryGetCachedRecord(GedcomTagRegistry.GetRoleTags(), level, out GedcomTagRegistry.RoleTag tag) && tag == GedcomTagRegistry.RoleTag.Role)
				{
					SaveTask(target.Role);
				}
				else
				{
					LogUnsupportedLine();
				}
			}
		}

		/// <summary>
		/// Reads the crop of a multimedia link: top, left, width and height.
		/// </summary>
		private static void ReadWindowBounds(object link)
		{
			byte? level = GetCurrentRecord().Level;
			GedcomFile.MultimediaLink target = (GedcomFile.MultimediaLink)link;
			while (CanAdvance() && !HasNextItem())
			{
				SkipCurrent();
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				if (!TryGetCachedRecord(GedcomTagRegistry.GetBoundsTags(), level, out GedcomTagRegistry.BoundsTag tag))
				{
					LogUnsupportedLine();
					continue;
				}
				switch (tag)
				{
					case GedcomTagRegistry.BoundsTag.Top:
						target.Top = ParseGedcomNumber();
						break;
					case GedcomTagRegistry.BoundsTag.Left:
						target.Left = ParseGedcomNumber();
						break;
					case GedcomTagRegistry.BoundsTag.Width:
						target.Width = ParseGedcomNumber();
						break;
					case GedcomTagRegistry.BoundsTag.Height:
						target.Height = ParseGedcomNumber();
						break;
					default:
						LogUnsupportedLine();
						break;
				}
			}
		}
	}
}

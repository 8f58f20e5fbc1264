/*
 * Reads the subordinate lines beneath one record into a DNA marker, source data, a source event, a
 * repository citation, a call number, a child link or an event detail, or builds a label from
 * them. Every reader follows the same pattern: it captures the current record's level, repeatedly
 * advances the reader, stops once a line returns to that level or above, and looks up each line's
 * tag in a per-type table from TagTables. Matching tags fill fields on the object, sometimes by
 * calling another reader in this class to consume a nested block. Lines whose tags are not in the
 * table are skipped with AdvanceCursor or ReadRecords.
 */
using Core;
using Core.Contexts;
using Graph;
using Localization3;
using StringExtensions;
using static Gedcom2.Gedcom5;
using static Graph.TagTables;
using EventDetail = Gedcom2.Gedcom5.EventDetail;

namespace FamilyTreeExport
{
	internal partial class RecordReader : GedcomImporter<SpacedTextParser>
	{
		/// <summary>
		/// The marker is added to the test's SNPs list only after the loop ends, so a marker is
		/// appended even when no recognised field lines follow. The cast to DnaTest happens only at
		/// that point, after the lines have already been consumed.
		/// </summary>
		internal static void ReadSnp(object dnaTest)
		{
			// The level is captured before advancing. The loop ends on the first line for which
			// IsLevelAtOrBelow reports true for it, which leaves that line for the caller.
			byte? level = GetCurrentRecord().Level;
			DnaMarker snp = new DnaMarker();
			while (HasPendingItems() && !HasActiveContext())
			{
				ReadNextRecord();
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				TagDefinition<SnpField2> tag;
				// A tag that is missing from the table for this level is stepped over without
				// touching the marker.
				if (!IsInRangeForCurrentLevel<SnpField2>(TagTables.SnpField2Tags, level, out tag))
				{
					AdvanceCursor();
					continue;
				}
				switch (tag.Kind)
				{
				case SnpField2.Rsid:
					SetDnaMarkerRsid(snp, ReadValue3());
					break;
				case SnpField2.Position:
					snp.Position = ReadSimpleValue();
					break;
				case SnpField2.Genotype:
					snp.Genotype = (string)ReadValue3();
					break;
				default:
					AdvanceCursor();
					break;
				}
			}
			((DnaTest)dnaTest).SNPs.Add(snp);
		}

		/// <summary>
		/// This loop returns directly rather than breaking, because there is no result to build.
		/// Unlisted tags here go to ReadRecords rather than AdvanceCursor.
		/// </summary>
		internal static void ReadSourceData(object sourceData)
		{
			byte? level = GetCurrentRecord().Level;
			while (HasMoreLines() && !HasActiveContext())
			{
				FlushItem();
				if (IsLevelAtOrBelow(level))
				{
					return;
				}
				TagDefinition<EntryKind2> tag;
				if (!IsInRangeForCurrentLevel<EntryKind2>(TagTables.EntryKind2Tags, level, out tag))
				{
					ReadRecords();
					continue;
				}
				switch (tag.Kind)
				{
				case EntryKind2.Event:
					// ReadSourceEvent consumes the event's own nested lines before control returns
					// to this loop.
					SourceEvent sourceEvent = ReadSourceEvent();
					((SourceData)sourceData).Events.Add(sourceEvent);
					break;
				case EntryKind2.ResponsibleAgency:
					((SourceData)sourceData).ResponsibleAgency = (string)ReadNextValue();
					break;
				case EntryKind2.Note:
					Note note = ReadNote();
					((SourceData)sourceData).Notes.Add(note);
					break;
				default:
					AdvanceCursor();
					break;
				}
			}
		}

		internal static SourceEvent ReadSourceEvent()
		{
			byte? level = GetCurrentRecord().Level;
			SourceEvent sourceEvent = new SourceEvent();
			// The event's Type is passed to WriteRole before any child line is read.
			WriteRole(sourceEvent.Type);
			while (HasPendingItems() && !HasActiveContext())
			{
				FlushItem();
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				TagDefinition<EventKind> tag;
				if (!IsInRangeForCurrentLevel<EventKind>(TagTables.EventKindTags, level, out tag))
				{
					AdvanceCursor();
					continue;
				}
				switch (tag.Kind)
				{
				case EventKind.Date:
					RunReadDate(sourceEvent.Date);
					break;
				case EventKind.Place:
					// Place is taken straight from the current record's Data, without a further
					// read call.
					sourceEvent.Place = GetCurrentRecord().Data;
					break;
				case EventKind.Age:
					// An Age tag is not kept in a field of its own: its value becomes the phrase
					// on the event's Date.
					sourceEvent.Date.SetPhrase((string)ReadValue3());
					break;
				default:
					ReadRecords();
					break;
				}
			}
			return sourceEvent;
		}

		internal static RepositoryCitation ReadRepositoryCitation()
		{
			byte? level = GetCurrentRecord().Level;
			RepositoryCitation result = new RepositoryCitation();
			// The citation's Id comes from the line that opened the block, before any child line
			// is read.
			result.Id = ReadCurrentName();
			while (HasMoreLines() && !HasActiveContext())
			{
				FlushItem();
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				TagDefinition<CitationKind> tag;
				if (!IsInRangeForCurrentLevel<CitationKind>(TagTables.CitationKindTags, level, out tag))
				{
					ReadRecords();
					continue;
				}
				CitationKind kind = tag.Kind;
				// Call numbers and notes each go to their own list, so repeated tags add repeated
				// entries.
				if (kind == CitationKind.CallNumber)
				{
					SourceCallNumber callNumber = ReadCallNumber();
					result.GetCallNumbers().Add(callNumber);
				}
				else if (kind == CitationKind.Note)
				{
					Note note = (Note)RunReadNote();
					result.Notes.Add(note);
				}
				else
				{
					AdvanceCursor();
				}
			}
			return result;
		}

		internal static SourceCallNumber ReadCallNumber()
		{
			byte? level = GetCurrentRecord().Level;
			SourceCallNumber result = new SourceCallNumber();
			// The value on the call-number line itself is stored through SetCallNumber before its
			// children are read.
			SetCallNumber(result, ReadNextValue());
			while (HasPendingItems() && !HasActiveContext())
			{
				FlushItem();
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				TagDefinition<SourceKind> tag;
				if (!IsInRangeForCurrentLevel<SourceKind>(TagTables.SourceKindTags, level, out tag))
				{
					AdvanceCursor();
					continue;
				}
				// Media is the only tag acted on here; every other matched tag is passed to
				// ReadRecords.
				if (tag.Kind == SourceKind.Media)
				{
					WriteRecord(result.Type);
				}
				else
				{
					ReadRecords();
				}
			}
			return result;
		}

		internal static ChildLink ReadChildLink()
		{
			byte? level = GetCurrentRecord().Level;
			ChildLink childLink = new ChildLink();
			// The child reference is read from the line that opened the link.
			childLink.Child = ReadCurrentName();
			while (HasPendingItems() && !HasActiveContext())
			{
				FlushItem();
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				TagDefinition<AssociationKind> tag;
				if (!IsInRangeForCurrentLevel<AssociationKind>(TagTables.AssociationKindTags, level, out tag))
				{
					AdvanceCursor();
					continue;
				}
				switch (tag.Kind)
				{
				case AssociationKind.Birth:
					childLink.SetBirthFlag(true);
					break;
				case AssociationKind.Father:
					// Father and Mother each pass a record to WriteRecord before setting their
					// flag, whereas Birth only sets a flag.
					WriteRecord(childLink.GetPedigreeType());
					childLink.SetNonBirthFlag(true);
					break;
				case AssociationKind.Mother:
					WriteRecord(GetChildRelation(childLink));
					childLink.SetPrimaryFlag(true);
					break;
				default:
					AdvanceCursor();
					break;
				}
			}
			return childLink;
		}

		internal static void ReadEventDetail(object eventDetail)
		{
			byte? level = GetCurrentRecord().Level;
			while (HasPendingItems() && !HasActiveContext())
			{
				FlushItem();
				if (IsLevelAtOrBelow(level))
				{
					return;
				}
				TagDefinition<NoteKind> tag;
				if (!IsInRangeForCurrentLevel<NoteKind>(TagTables.NoteKindTags, level, out tag))
				{
					AdvanceCursor();
					continue;
				}
				switch (tag.Kind)
				{
				case NoteKind.Text:
					// Each Text tag creates a new Note, so several Text lines produce several
					// notes.
					Note note = new Note
					{
						Text = (string)ReadCurrentValue()
					};
					((EventDetail)eventDetail).GetNoteList().Add(note);
					break;
				case NoteKind.Date:
					RunReadDate(((EventDetail)eventDetail).Date);
					break;
				case NoteKind.Value:
					SetDateValue(((EventDetail)eventDetail).Date, ReadValue3());
					break;
				case NoteKind.Time:
					((Date)((EventDetail)eventDetail).Date).Time = ReadSimpleValue();
					break;
				default:
					AdvanceCursor();
					break;
				}
			}
		}

		/// <summary>
		/// The line's own value is read first. Only a Type child changes the label, and when
		/// several Type lines appear the last one wins.
		/// </summary>
		internal static string BuildLabel()
		{
			byte? level = GetCurrentRecord().Level;
			string value = (string)ReadNextValue();
			string label = string.Empty;
			while (HasMoreLines() && !HasActiveContext())
			{
				ReadNextRecord();
				if (IsLevelAtOrBelow(level))
				{
					break;
				}
				TagDefinition<LabelKind> tag;
				if (IsInRangeForCurrentLevel<LabelKind>(TagTables.LabelKindTags, level, out tag) && tag.Kind == LabelKind.Type)
				{
					label = (string)ReadValue3();
				}
				else
				{
					AdvanceCursor();
				}
			}
			// The label comes before the value in the joined result, using a separator taken from
			// StringTable. With no Type child, the label stays string.Empty.
			return StringHelpers.JoinNonBlankValues(StringTable.cwao(37564), new string[]
			{
				label,
				value
			});
		}
	}
}

/*
 * Writes a person's facts, child and spouse family links, multimedia links, notes and source
 * citations as level-numbered entries, with each nested detail one level deeper than its parent.
 * Facts are sorted before writing, and notes are de-duplicated by text. Notes and citations nest
 * inside each other: a note writes its citations, and a citation writes its own notes. Family
 * links come from familyLinks and sources from dataCollection. Media are resolved through
 * formatterCache and source references through sourceXrefs.
 */
using Telvozo.MyFamilyTree;
using Core.Linq;
using DateFormatting;
using Localization3;
using StoryText;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DateFormatter = DateFormatting.DateFormatter;
namespace FamilyTreeExport2 {
	internal partial class GedcomWriter : IDisposable {
		private void WriteFacts(Person person) {
			/* Method level variables */;
			DeathAgeCalculator calculator;
			// The calculator holds the person so that its ComputeDistance method can serve as the
			// sort key.
			calculator = new GedcomWriter.DeathAgeCalculator();
			calculator.person = person;
			// Only facts passing HasDefaultTag are written. They are ordered by distance, then by
			// the primary-fact key, then by first date, and each fact writes its entry, event
			// details and ordinance data at level 1.
			foreach (var fact in calculator.person.Facts.Where(DelegateCache.Shared.HasDefaultTag)
				.OrderBy(calculator.ComputeDistance).ThenBy(DelegateCache.Shared.IsPrimaryFact).ThenBy(DelegateCache.Shared.GetFirstDateOrMax)) {
					WriteFactEntry(1, fact, calculator.person, null, false);
					WriteEventDetails(1, fact);
					WriteOrdinanceFact(1, fact);
				}
		}
		private void WriteChildFamilies(Person person) {
			/* Method level variables */;
			List<ChildRecord> records;

			// A person with no child links writes nothing here.
			if(familyLinks.GetChildLinks().TryGetValue(person.Id, out records))
				{
				foreach (var record in records) {
					WriteEntry(1, (string)LookupText(46020), (string)GetFamilyViewFamily(record));
					// The role is written only when the members value differs from one text, and
					// the relation sub-entry only when it equals another.
					if((string)GetFamilyViewMembers(record) != (string)LookupText(38934)) {
						WriteNamedValue(2, (string)LookupText(47162), record.GetRole(), false, null);
						if(AreStringsEqual(GetFamilyViewMembers(record), LookupText(39032))) {
							WriteNamedValue(3, (string)LookupText(53384), (string)GetFamilyViewRelations(record), false, null);
						}
					}
					// When the status differs from the compared text, both the status and the
					// custom status are written, with the custom status nested one level under it.
					if(AreStringsDifferent(GetFamilyViewStatus(record), StringTable.cwao(38934))) {
						WriteNamedValue(2, (string)LookupText(46624), (string)GetFamilyViewStatus(record), false, null);
						WriteNamedValue(3, (string)LookupText(53384), record.CustomStatus, false, null);
					}
					WriteNotes(2, record.Notes);
				}
			}
		}
		private void WriteSpouseFamilies(Person person) {
			/* Method level variables */;
			List<AttributeRecord> records;
			if(familyLinks.GetSpouseFamilyLinks().TryGetValue(person.Id, out records))
				{
				foreach (var record in records) {
					WriteEntry(1, (string)LookupText(46032), (string)GetFamilyHolderFamily(record));
					WriteNotes(2, record.Notes);
				}
			}
		}
		private void WriteMultimedia(Person person) {
			/* Method level variables */;
			string fileName;
			MediaEntry entry;
			MultimediaState state;
			foreach (var id in person.Multimedia) {
				// A new state object is created for each id because MatchesPackagedFile reads
				// TargetId.
				state = new GedcomWriter.MultimediaState();
				state.TargetId = id;
				fileName = (string)GetFamilyHolderValue(dataCollection.PackagedFileCollection.FirstOrDefault(state.MatchesPackagedFile));
				// Ids whose packaged file yields a blank name, or whose name has no formatterCache
				// entry, are skipped.
				if(IsBlank(fileName) || !formatterCache.TryGetValue(fileName, out entry))
					{
					continue;
				}
				WriteEntry(1, (string)LookupText(46198), (string)GetItemKey(entry));
				// The case where the medium is both primary image and crest is tested first, so it
				// gets the combined value instead of only one of the single-role values below.
				if(AreStringsEqual(state.TargetId, GetPersonPrimaryImageId(person)) && AreStringsEqual(state.TargetId, GetPersonFamilyCrestId(person))) {
					WriteNamedValue(2, (string)LookupText(53970), (string)LookupText(54006), false, null);
				}
				else if(AreStringsEqual(state.TargetId, person.PrimaryImageId)) {
					WriteNamedValue(2, StringTable.cwao(53970), (string)LookupText(54068), false, null);
				}
				else if(AreStringsEqual(state.TargetId, GetPersonFamilyCrestId(person))) {
					WriteNamedValue(2, (string)LookupText(53970), (string)LookupText(54100), false, null);
				}
				// Face coordinates are written only for the primary image, and only when the
				// person is flagged as having a face and the face object is non-null.
				if(AreStringsEqual(state.TargetId, GetPersonPrimaryImageId(person)) && person.HasFace && GetPersonFace(person) != null)
					{
					WriteIndentedLine(2, StringTable.cwao(54130));
					WriteNamedValue(3, StringTable.cwao(54142), GetFaceBoxX(GetPersonFace(person)).ToString((IFormatProvider)GetInvariantCulture()), false, null);
					WriteNamedValue(3, (string)LookupText(54154), GetFaceBoxY(GetPersonFace(person)).ToString((IFormatProvider)GetInvariantCulture()), false, null);
					// The invariant culture keeps the number format independent of the machine's
					// locale, so 0.5 is never written as 0,5.
					WriteNamedValue(3, (string)LookupText(54164), GetFaceBoxWidth(GetPersonFace(person)).ToString(CultureInfo.InvariantCulture), false, null);
					WriteNamedValue(3, (string)LookupText(41314), ((FaceBox)GetPersonFace(person)).Height.ToString((IFormatProvider)GetInvariantCulture()), false, null);
				}
			}
		}
		/// <summary>
		/// A null collection passes null on, and WriteNotes then returns without writing anything.
		/// </summary>
		private void WriteNoteCollection(int level, NoteCollection notes) {
			WriteNotes(level, notes?.Notes);
		}
		private void WriteNotes(int level, IEnumerable<Note> notes) {
			if(notes == null) {
				return;
			}
			// DistinctBy keeps the first note for each text, so repeated notes are written once.
			foreach (var note in SequenceExtensions.DistinctBy<Note, string>(notes, DelegateCache.Shared.ReadNoteText)) {
				// Whitespace-only notes are skipped together with their translations and
				// citations.
				if(!string.IsNullOrWhiteSpace(note.Text))
					{
					WriteFormattedText(level, note, StringTable.cwao(45926));
					if(note.IsChartNote) {
						WriteNamedValue(level + 1, StringTable.cwao(53436), StringTable.cwao(54178), false, null);
					}
					foreach (var translation in note.Translations) {
						WriteFormattedText(level + 1, translation, StringTable.cwao(53514));
					}
					// This call recurses, because citations write their own notes through
					// WriteNoteCollection, each time one level deeper.
					WriteCitations(level + 1, note.Citations);
				}
			}
		}
		private void WriteFlatNotes(int level, IEnumerable<FlatNote> notes) {
			if(notes == null) {
				return;
			}
			foreach (var note in SequenceExtensions.DistinctBy<FlatNote, string>(notes, DelegateCache.Shared.GetFlatNoteText)) {
				if(!string.IsNullOrWhiteSpace(note.Text))
					{
					WriteFormattedText(level, note, StringTable.cwao(46174));
				}
			}
		}
		private void WriteFormattedText(int level, IFormattedText formattedText, string tag) {
			/* Method level variables */;
			string text, format;

			(text, format)= SplitFormat(formattedText);
			if(IsBlank(text)) {
				return;
			}
			WriteOptionalValue(level, tag, text, false);
			WriteNamedValue(level + 1, StringTable.cwao(54194), format, false, null);
			WriteNonEmptyText(level + 1, (string)GetFormattedTextLanguage(formattedText));
		}
		private (string PART1, string FORMAT) SplitFormat(IFormattedText formattedText) {
			/* Method level variables */;
			string format = formattedText.Format;
			// Either of these two format values is normalised to the first one, with the text
			// extracted by StoryConverter. Any other format keeps the raw text and is labelled
			// with a third value.
			if(format == StringTable.cwao(19960) || format == StringTable.cwao(14098)) {
				return (StoryConverter.ExtractFormattedText(formattedText, StringTable.cwao(19960)), StringTable.cwao(19960));
			}
			return (formattedText.Text, StringTable.cwao(14472));
		}
		private void WriteCitations(int level, CitationCollection citations) {
			/* Method level variables */;
			string quality;
			Quality rating;

			foreach (var citation in citations.Citations) {
				string source = citation?.Source;
				// Citations that are null, have an empty source, or point to a source missing from
				// the collection are skipped.
				if(string.IsNullOrEmpty(source) || dataCollection.SourceCollection.Find((string)GetCitationSource(citation), null) == null) {
					continue;
				}
				WriteEntry(level, (string)LookupText(45892), (string)LookupKey(sourceXrefs, GetCitationSource(citation)));
				WriteNamedValue(level + 1, (string)LookupText(47126), (string)GetCitationPage(citation), false, null);
				WriteNamedValue(level + 1, StringTable.cwao(38572), GetCitationEvent(citation).ToString(), false, null);
				// The role is placed at level+2, under the event line just written.
				WriteRole(level + 2, GetCitationRole(citation), (string)GetCitationCustomRole(citation));
				// The date block is written when the date formats to non-blank text or any flat
				// note is filled. The non-short-circuit operator evaluates both sides.
				if(!IsBlank(DateFormatter.FormatCustomDate(citation.Date)) | citation.ActualTexts.FlatNotes.Any(DelegateCache.Shared.IsFlatNoteFilled)) {
					WriteIndentedLine(level + 1, (string)LookupText(46186));
					WriteCustomDate(level + 2, (CustomDate)GetCitationDate(citation), null);
					WriteFlatNotes(level + 2, ((FlatNoteCollection)GetCitationActualTexts(citation)).FlatNotes);
				}
				// A Blank quality writes no line. Any value outside the four cases writes an empty
				// string.
				if(GetCitationQuality(citation) != Quality.Blank) {
					quality = string.Empty;
					rating = GetCitationQuality(citation);
					switch (rating) {
						case Quality.Weak:
							quality = StringTable.cwao(19392);
							break;
						case Quality.Satisfactory:
							quality = StringTable.cwao(43604);
							break;
						case Quality.Good:
							quality = (string)LookupText(44226);
							break;
						case Quality.Excellent:
							quality = (string)LookupText(44232);
							break;
					}
					WriteNamedValue(level + 1, (string)LookupText(47138), quality, false, null);
				}
				WriteNamedValue(level + 1, (string)LookupText(54206), (string)GetCitationCustomReference(citation), false, null);
				WriteNoteCollection(level + 1, (NoteCollection)GetCitationNotes(citation));
				WriteMultimediaRefs(level + 1, citation.Multimedia);
			}
		}
		private void WriteMultimediaRefs(int level, ObservableHashSet<string> files) {
			/* Method level variables */;
			// The filter holds the set so that ContainsPackagedFile can be passed as the
			// predicate, selecting only packaged files listed in it.
			MultimediaFilter filter = new GedcomWriter.MultimediaFilter();
			filter.multimedia = files;
			foreach (var file in dataCollection.PackagedFileCollection.Where(filter.ContainsPackagedFile)) {
				string format = GetMediaFormat(file);
				// Files with a blank format or no formatterCache entry are skipped.
				if(!string.IsNullOrWhiteSpace(format) && formatterCache.TryGetValue(format, out var entry)) {
					WriteEntry(level, StringTable.cwao(46198), entry.GetName2());
				}
			}
		}
	}
}

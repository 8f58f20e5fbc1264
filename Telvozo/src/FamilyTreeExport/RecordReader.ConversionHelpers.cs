/*
 * Converts parsed GEDCOM structures into the family-tree model: unique ids, notes, citations,
 * events and ordinances as facts, places, addresses, DNA tests, names, privacy and sex. The
 * converters nest, so an event converts its place, associations, notes and citations, and each
 * citation converts its flat notes, media links and notes again. Cross-references resolve only
 * through the shared static maps (sharedNotesById, multimediaById, sourceIdMap, personIdMap,
 * familyIdMap), so unknown keys quietly drop the link. A check of the header's source against one
 * stored string switches how change dates are read and how events become facts. Items flagged
 * through GetFlagValue are skipped by some converters and used as fact details by another.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using AgeAtEventParsing;
using AppEnvironment;
using Telvozo.MyFamilyTree;
using Core;
using Core.Contexts;
using DateParsing2;
using DistanceCalculators;
using FactMerging;
using HtmlText;
using Localization2;
using StringExtensions;
using OpenGedcom = Gedcom2.Gedcom5;
using GuidEncoder = AppEnvironment.GuidEncoder;

namespace FamilyTreeExport
{
	internal partial class RecordReader : GedcomImporter<SpacedTextParser>
	{
		/// <summary>
		/// Flagged links are skipped; AssignIdentifiers flags a Guid link once it has become the
		/// record's own id, so that id is not copied again as a custom id.
		/// </summary>
		static void ConvertUniqueIds(List<OpenGedcom.ObjectLink> exts, ObservableCollection<CustomUniqueId> target)
		{
			foreach (var ext in exts)
			{
				if (ext.GetFlagValue())
					continue;

				IdKind uidType;
				// Kinds are compared as exact strings against four stored values; any other kind,
				// including null, falls through to IdKind.Uid.
				if (ext.Kind == (string)CreateFromIndex(39072))
					uidType = IdKind.AncestralFileNumber;
				else if (ext.Kind == (string)CreateFromIndex(43326))
					uidType = IdKind.AutomatedRecordId;
				else if (ext.Kind == (string)CreateFromIndex(38608))
					uidType = IdKind.UserReferenceNumber;
				else if (ext.Kind == (string)CreateFromIndex(43378))
					uidType = IdKind.PermanentRecordFileNumber;
				else
					uidType = IdKind.Uid;

				var uid = new CustomUniqueId
				{
					Id = ext.Id,
					Kind = uidType,
					Type = ext.Type
				};

				target.Add(uid);
			}
		}

		/// <summary>
		/// Returns at once on a null list; target must be a NoteCollection. Flagged notes are
		/// skipped, and a note whose text is blank after resolution is not added.
		/// </summary>
		static void ConvertNotes(IEnumerable<OpenGedcom.Note> notes, object target)
		{
			if (notes == null)
				return;

			foreach (var note in notes)
			{
				if (note.GetFlagValue())
					continue;

				var added = new Note();

				OpenGedcom.SharedNote xref;
				// A reference found in sharedNotesById takes text, change date, ids and citations
				// from the shared record but keeps its own chart flag; an Id missing from the map
				// falls back to the note's inline text.
				if (!string.IsNullOrWhiteSpace(note.Id) && sharedNotesById.TryGetValue(note.Id, out xref))
				{
					added.Text = xref.Text;
					added.IsChartNote = note.IsChartNote;

					// No notes collection is passed, so the shared record's change-date notes are
					// not copied into this note.
					ApplyRecordDate(xref.GetChangeRecord(), added, null);
					ConvertUniqueIds(xref.GetObjectLinks(), added.CustomIds);
					ConvertCitations(xref.Citations, added.Citations);
				}
				else
				{ 
					added.Text = note.Text;
					added.IsChartNote = note.IsChartNote;
					ConvertCitations(note.Citations, added.Citations);
				}

				// The format is resolved only for notes that are kept.
				if (!string.IsNullOrWhiteSpace(added.Text))
				{
					added.Format = ResolveNoteFormat(added.Text);
					((NoteCollection)target).Add(added);
				}
			}
		}

		/// <summary>
		/// The first flagged note's text, stripped of HTML, becomes the fact's Details and later
		/// notes are ignored; with no flagged note Details is left alone. ConvertNotes skips the
		/// same flagged notes, so the text does not also appear in the note list.
		/// </summary>
		static void ApplyNoteDetails(IEnumerable<OpenGedcom.Note> notes, object target)
		{
			foreach (var note in notes)
			{
				if (note.GetFlagValue())
				{
					((Fact)target).Details = HtmlToText.ToPlainText(note.Text);
					return;
				}
			}
		}

		/// <summary>
		/// Unlike ConvertNotes, flagged notes are not skipped, blank text is kept (just without a
		/// format), and no ids or citations are copied.
		/// </summary>
		static FlatNote ConvertFlatNote(object item)
		{
			var note = new FlatNote();

			{ // add notes
				OpenGedcom.SharedNote xref;
				if (!IsBlankText(((OpenGedcom.Note)item).Id) && sharedNotesById.TryGetValue(((OpenGedcom.Note)item).Id, out xref))
				{
					note.Text = (string)GetNoteText(xref);
					ApplyRecordDate(GetNoteFormatted(xref), note, null);
				}
				else
					note.Text = ((OpenGedcom.Note)item).Text;
			}

			if (!IsBlankText(note.Text))
				SetFlatNoteFormat(note, ResolveNoteFormat(note.Text));

			return note;
		}

		/// <summary>
		/// Every note is added, one flat note each, in source order.
		/// </summary>
		static void ConvertFlatNotes(IEnumerable<OpenGedcom.Note> notes, object target)
		{
            foreach (var note in notes)
			{
				var item = ConvertFlatNote(note);
				((FlatNoteCollection)target).Add(item);
			}
		}

		static string ResolveNoteFormat(object item)
		{
			return StoryText.StoryConverter.ResolveFormatName(item);
		}

		/// <summary>
		/// Each extension becomes one CustomTag in source order, with no filtering.
		/// </summary>
		static void ConvertExtensions(IEnumerable<OpenGedcom.Extension> exts, ObservableCollection<CustomTag> target)
		{
			foreach (var ext in exts)
			{
				var tag = new CustomTag
				{
					Tag = ext.Tag,
					Data = ext.Data,
					Level = Convert.ToInt32(ext.Level)
				};

				target.Add(tag);
			}
		}

		/// <summary>
		/// Media ids resolve through multimediaById; unknown ids and records without media names
		/// add nothing, and the target is a hash set of names.
		/// </summary>
		static void ConvertMultimediaLinks(IEnumerable<string> mms, ObservableHashSet<string> target)
		{
			foreach (var mm in mms)
			{
				OpenGedcom.MultimediaRecord map;
				if (multimediaById.TryGetValue(mm, out map) && ((IEnumerable<string>)map.GetMediaNames()).Any())
				{
                    CollectionUtilities.CollectionExtensions.AddRange<string>(target, map.GetMediaNames());
				}
			}
		}

		/// <summary>
		/// Each citation is converted in full, including its own nested notes and citations of
		/// notes; an unknown source id leaves Source null.
		/// </summary>
		static void ConvertCitations(IEnumerable<OpenGedcom.SourceCitation> cits, object target)
		{
			foreach (var cit in cits)
			{
				var item = new Citation();
				item.Source          = ResolveIdOrNull(cit.Id, sourceIdMap);
				item.Page            = cit.Page;
				(var role, var Role) = MapRole(cit.Role);
				item.Role            = role;
				item.CustomRole      = Role;
				item.Event           = MapEventType(cit.Event);
				item.Quality         = ComputeQuality(cit.Quality);
				ConvertFlatNotes(cit.Data.GetNoteList(), item.ActualTexts);
				item.Date            = ConvertDate(cit.Data.Date);
				item.CustomReference = cit.CustomReference;
				ConvertMultimediaLinks(cit.Multimedia, item.Multimedia);
				ConvertNotes(cit.Notes, item.Notes);

				((CitationCollection)target).Add(item);
			}
		}

		/// <summary>
		/// LastSaved falls back to default(DateTime) when the date does not parse. The notes
		/// argument is optional, and only the ordinary branch reads it.
		/// </summary>
		static void ApplyRecordDate(object record, object target, NoteCollection notes = null)
		{
			if (((OpenGedcom.Header2)currentContext).Source.Source == (string)CreateFromIndex(43438))
			{
				((ObjectBase)target).LastSaved = DateParser.ParseExactDate(((OpenGedcom.TimeStamp)GetAddressSummary(record)).Date).GetValueOrDefault();
				// This early return means the special header source never copies change-record
				// notes.
				return;
			}

			((ObjectBase)target).LastSaved = (ConvertChangeDate(((OpenGedcom.ChangeRecord)record).GetChangeTime()).GetValueOrDefault());

			if (notes != null)
				ConvertNotes(((OpenGedcom.ChangeRecord)record).Notes, notes);
		}

		/// <summary>
		/// The address lines are merged with JoinDistinct while each contact list is joined with
		/// JoinNonBlank, all using the same stored separator.
		/// </summary>
		static void ConvertAddress(object src, List<string> phones, List<string> faxes, List<string> emails, List<string> websites, object target)
		{
			var address = (OpenGedcom.Address)src;

			((Address)target).Details = StringHelpers.JoinDistinct((string)CreateFromIndex(20150), new string[] { address.Details, address.Address1, address.Address2, address.GetCity(), address.GetState(), address.GetPostalCode(), address.GetCountry(), address.GetPhone() });
			((Address)target).Phone   = StringHelpers.JoinNonBlank((string)CreateFromIndex(20150), phones);
			((Address)target).Fax     = StringHelpers.JoinNonBlank((string)CreateFromIndex(20150), faxes);
			((Address)target).Email   = StringHelpers.JoinNonBlank((string)CreateFromIndex(20150), emails);
			((Address)target).Website = StringHelpers.JoinNonBlank((string)CreateFromIndex(20150), websites);
		}

		/// <summary>
		/// Each event becomes one Fact that is validated before DidNotHappen is copied. For the
		/// special header source, flagged-note text becomes Details, one stored tag is split into
		/// several facts, another is merged into a shared primary fact, and any other tag is added
		/// unchanged.
		/// </summary>
		static void ConvertEvents(List<OpenGedcom.Event> src, List<Fact> fact, string personA = null, string personB = null)
		{
			bool isXmlDataStandard = ((OpenGedcom.Header2)currentContext).Source.Source == (string)CreateFromIndex(43438);
			// Accumulates merged facts and is added only at the end, and only if its Address is
			// not empty.
			var dest_fact = new Fact { Tag = (string)CreateFromIndex(37260), IsPrimary = true };

			// Passed unchanged to every MergeFact call.
			const int always_zero_for_now = 0;

			foreach (var item in src)
			{
				var dest = new Fact();
				dest.Tag = item.Tag;
				dest.IsFamily = item.IsFamily;

				if (item.IsFamily)
				{
					// The start age is tied to personA and the end age to personB; individual
					// events get a single AgeAtEvent instead.
					var yourAg = AgeAtEventParser.ParseAge(item.GetStartAge().GetText());
					yourAg.PersonId = personA;
					dest.Ages.Add(yourAg);

					var _wbsAg = AgeAtEventParser.ParseAge(item.GetEndAge().GetText());
					_wbsAg.PersonId = personB;
					dest.Ages.Add(_wbsAg);
				}
				else
					dest.AgeAtEvent = AgeAtEventParser.ParseAge(item.Age.GetText());

				// An explicit TagType wins; otherwise Type is used unless it equals Tag. For
				// example, Tag "EVEN" with Type "EVEN" gives an empty TagType, while Type
				// "Graduation" gives "Graduation".
				dest.TagType = !string.IsNullOrWhiteSpace(item.TagType) ? item.TagType : item.Tag == item.Type ? string.Empty : item.Type;

				dest.Details           = item.GetDescriptor();
				dest.NumberDetails     = item.GetYear();
				dest.FactDate          = ConvertDate(item.Date);
				dest.ResponsibleAgency = item.ResponsibleAgency;
				dest.ReligiousAffiliation = item.ReligiousAffiliation;
				dest.Cause             = item.Cause;
				dest.Privacy           = ConvertPrivacy(item.GetQualityType(), item.IsPrivate, item.IsReadOnly);
				ConvertUniqueIds(item.GetObjectLinks(), dest.CustomIds);

				ConvertPlace(item.Place, dest.PlaceDetails);
				ConvertAssociations(item.Associations, dest.Associations);
				ConvertFamilyLinks(item.Family, dest);
				ConvertMultimediaLinks(item.Multimedia, dest.Multimedia);
				ConvertNotes(item.Notes, dest.Notes);
				ConvertCitations(item.Citations, dest.Citations);
				ConvertAddress(item.Address, item.GetPhrases(), item.GetNoteTexts(), item.GetSourceNames(), item.GetAgencies(), dest.Address);
				// DidNotHappen is copied only when the validated fact permits it; otherwise the
				// source flag is dropped.
				FactValidator.Validate(dest, true);
				if (dest.CanSetAsDidNotHappen)
					dest.DidNotHappen = item.DidNotHappen;

				// Other header sources add every fact as it stands, with no splitting or merging.
				if (!isXmlDataStandard)
				{
					fact.Add(dest);
				}
				else
				{ 
					ApplyNoteDetails(item.Notes, dest);

					var tag = dest.Tag;
					if (tag == (string)CreateFromIndex(37302))
						FactMerger.AddSplitFacts(fact, dest);
					else if (tag == (string)CreateFromIndex(37314))
						FactMerger.MergeFact(fact, dest, dest_fact, always_zero_for_now);
					else
						fact.Add(dest);
				}
			}

			if (isXmlDataStandard)
				if (!dest_fact.Address.IsEmpty)
					fact.Add(dest_fact);
		}

		/// <summary>
		/// A blank or unmapped family reference leaves FamilyId unchanged.
		/// </summary>
		static void ConvertFamilyLinks(object familyRef, object target)
		{
			if (IsBlankText(familyRef))
				return;

			string fam;
			if (familyIdMap.TryGetValue((string)familyRef, out fam))
			{
				((Fact)target).FamilyId = fam;
			}
		}

		static void ConvertAssociations(List<OpenGedcom.Association> src, ObservableCollectionBase<Association> dest)
		{
			foreach (var item in src)
			{
				var xrf = new Association();

				// A person reference wins over a name; an unmapped reference leaves PersonId null
				// and the name is not used as a fallback.
				if (!string.IsNullOrWhiteSpace(item.Person))
					xrf.PersonId = ResolveIdOrNull(item.Person, personIdMap);
				else if (!string.IsNullOrWhiteSpace(item.Name))
					xrf.PersonName = item.Name;
				(var role, var Role) = MapRole(item.Role);
				xrf.Role       = role;
				xrf.CustomRole = Role;
				ConvertNotes(item.Notes, xrf.Notes);

				ConvertCitations(item.Citations, xrf.Citations);

				dest.Add(xrf);
			}
		}

		/// <summary>
		/// Each ordinance becomes a validated fact whose ReligiousAffiliation is one fixed stored
		/// string and whose StatusDate is default(DateTime) when unparsed.
		/// </summary>
		static void ConvertOrdinances(List<OpenGedcom.Ordinance> src, List<Fact> dest)
		{
			foreach (var item in src)
			{
				var fact = new Fact();
				fact.Tag = item.Tag;
				fact.IsFamily = item.IsFamily;
				fact.FactDate = ConvertDate(item.Date);

				// The temple code is trimmed and upper-cased before translation, so differences in
				// case or spacing in the file map to the same entry.
				fact.Temple = TextMap.Translate(item.Temple == null ? null : StringHelpers.TrimUpper(item.Temple));
				fact.ReligiousAffiliation = (string)CreateFromIndex(38654);
				fact.StatusDate = ConvertChangeDate(item.StatusDate).GetValueOrDefault();
				fact.DateStatus = ParseLdsDateStatus(item.Status);

				fact.Privacy = ConvertPrivacy(item.GetFamilyType(), item.IsPrivate, item.IsReadOnly);

				ConvertFamilyLinks(item.Family, fact);
				ConvertPlace(item.Place, fact.PlaceDetails);
				ConvertNotes(item.Notes, fact.Notes);
				ConvertCitations(item.Citations, fact.Citations);
				FactValidator.Validate(fact, true);

				dest.Add(fact);
			}
		}

		/// <summary>
		/// Unmapped ids are skipped; order and duplicates of mapped ids are kept.
		/// </summary>
		static void AddMappedIds(List<string> ids, List<string> target, Dictionary<string, string> map)
		{
			foreach (var id in ids)
			{
				string mapped;
				if (map.TryGetValue(id, out mapped))
					target.Add(mapped);
			}
		}

		/// <summary>
		/// Same lookup as AddMappedIds, writing into a Collection instead of a List.
		/// </summary>
		static void AddMappedIdsToCollection(List<string> ids, Collection<string> target, Dictionary<string, string> map)
		{
			foreach (var id in ids)
			{
				string mapped;
				if (map.TryGetValue(id, out mapped))
					target.Add(mapped);
			}
		}

		static void ConvertPlace(object src, object target)
		{
			var place = (OpenGedcom.Place)src;

			((Telvozo.MyFamilyTree.Place)target).Description = place.Description;
			((Telvozo.MyFamilyTree.Place)target).Latitude = place.Latitude;
			((Telvozo.MyFamilyTree.Place)target).Longitude = place.Longitude;
			((Telvozo.MyFamilyTree.Place)target).Format = place.GetForm();

			ConvertNotes(place.Notes, ((Telvozo.MyFamilyTree.Place)target).Notes);

			// The phonetic and language tags are added as a pair, only when the phonetic text is
			// not blank.
			if (!IsBlankText(place.Phonetic))
			{
				((ObjectBase)target).CustomTags.Add(new CustomTag { Tag = (string)CreateFromIndex(43966), Data = place.Phonetic });
				((ObjectBase)target).CustomTags.Add(new CustomTag { Tag = (string)CreateFromIndex(43988), Data = place.GetLanguage() });
			}

			// This return skips only the romanized and translation pair; the phonetic pair has
			// already been added.
			if (string.IsNullOrWhiteSpace(place.GetRomanized()))
				return;

			((ObjectBase)target).CustomTags.Add(new CustomTag { Tag = (string)CreateFromIndex(44020), Data = place.GetRomanized() });
			((ObjectBase)target).CustomTags.Add(new CustomTag { Tag = (string)CreateFromIndex(44042), Data = place.GetTranslation() });
		}

		/// <summary>
		/// The three lists fill the Biology target's YDNA, MtDNA and AtDNA lists in that order,
		/// regardless of parameter order.
		/// </summary>
		static void ConvertDnaTests(List<OpenGedcom.DnaTest> yDNAs, List<OpenGedcom.DnaTest> atDNAs, List<OpenGedcom.DnaTest> mtDNAs, object target)
		{
			foreach (var from in yDNAs)
			{
				var to = new YDNA();
				to.Description = from.Description;
				to.Name = from.Name;
				to.Haplogroup = from.Haplogroup;

				ConvertNotes(from.Notes, to.Notes);

				foreach (var snp in from.SNPs)
				{
					var x_snp = new YDNASNP();
					x_snp.RSID = snp.RSID;
					x_snp.Position = snp.Position;
					x_snp.Genotype = snp.Genotype;

					to.SNPs.Add(x_snp);
				}

				foreach (var str in from.STRs)
				{
					var x_str = new YDNASTR();
					x_str.Marker = str.Marker;
					x_str.Repeats = str.Repeats;

					to.STRs.Add(x_str);
				}

				((Biology)target).YDNA.Add(to);
			}

			foreach (var from in mtDNAs)
			{
				var to = new MtDNA();
				to.Description = from.Description;
				to.Name = from.Name;
				to.Haplogroup = from.Haplogroup;

				to.FullSequence = from.FullSequence;
				to.ReferenceSample = from.ReferenceSample;

				ConvertNotes(from.Notes, to.Notes);

				// Mitochondrial SNPs carry only the Difference value.
				foreach (var snp in from.SNPs)
				{
					var x_snp = new MtDNASNP();
					x_snp.Difference = snp.Difference;

					to.SNPs.Add(x_snp);
				}

				((Biology)target).MtDNA.Add(to);
			}

			foreach (var from in atDNAs)
			{
				var to = new AtDNA();
				to.Description = from.Description;
				to.Name = from.Name;

				ConvertNotes(from.Notes, to.Notes);

				foreach (var snp in from.SNPs)
				{
					var x_snp = new AtDNASNP();
					x_snp.RSID = snp.RSID;
					x_snp.Chromosome = snp.Chromosome;
					x_snp.Position = snp.Position;
					x_snp.Genotype = snp.Genotype;

					to.SNPs.Add(x_snp);
				}

				foreach (var str in from.STRs)
				{
					var x_str = new AtDNASTR();
					x_str.Marker = str.Marker;
					x_str.Repeats = str.Repeats;

					to.STRs.Add(x_str);
				}

				((Biology)target).AtDNA.Add(to);
			}
		}

		/// <summary>
		/// A null reference is looked up as an empty string. An unmapped one gets a new id that is
		/// not stored in the map, so a later call with the same reference does not get it back.
		/// </summary>
		static string ResolveIdOrDefault(object item, Dictionary<string, string> map)
		{
			string value;
			if (map.TryGetValue((string)(item ?? string.Empty), out value))
				return value;

			return AppEnvironment.GuidEncoder.NewGuidString();
		}

		/// <summary>
		/// Same lookup as ResolveIdOrDefault but returns null when unmapped.
		/// </summary>
		static string ResolveIdOrNull(object item, Dictionary<string, string> map)
		{
			string value;
			if (map.TryGetValue((string)(item ?? string.Empty), out value))
				return value;

			return null;
		}

		/// <summary>
		/// An unstructured date is reported but its parsed result is still returned.
		/// </summary>
		static CustomDate ConvertDate(object item)
		{
			bool isStructured;
			var date_Fix = DateParser.ParseDateText(((OpenGedcom.Date)item).GetDateText(), out isStructured);
			if (!isStructured)
				ReportInvalidDate(((OpenGedcom.Date)item).GetSerialDay(), ((OpenGedcom.Date)item).GetDateText());
			return date_Fix;
		}

		/// <summary>
		/// Only FromOnly, ToOnly and Span results pass; any other result, such as a single exact
		/// date, is reported and replaced by an empty CustomDate.
		/// </summary>
		static CustomDate ConvertDateOrEmpty(object item)
		{
			bool isStructured;
			var date_Fix = DateParser.ParseDateText(((OpenGedcom.Date)item).GetDateText(), out isStructured);
			switch (date_Fix.DateDescriptor)
			{
				case DateDescriptor.FromOnly:
				case DateDescriptor.ToOnly:
				case DateDescriptor.Span:
					break;

				default:
					ReportInvalidDatePeriod(((OpenGedcom.Date)item).GetSerialDay(), ((OpenGedcom.Date)item).GetDateText());
					return new CustomDate();
			}
			return date_Fix;
		}

		static DateTime? ConvertChangeDate(object item)
		{
			var stamp = (OpenGedcom.TimeStamp)item;

			// For the special header source, the date, time and zone are joined with a stored
			// separator and parsed as one exact value.
			if (((OpenGedcom.Header2)currentContext).Source.Source == (string)CreateFromIndex(43438))
			{
				string stuctured = $"{stamp.Date}{(string)CreateFromIndex(19724)}{stamp.Time}{(string)CreateFromIndex(19724)}{stamp.GetZone()}";

				return DateParser.ParseExactDate(stuctured);
			}

			bool isStructured, knowsTime;
			var theDate = DateParser.ParseDateTime(item, out isStructured, out knowsTime);
			// An unparsed date is reported at the stamp's offset; a parsed date without a time is
			// reported at the next offset.
			if (!isStructured)
			{
				ReportInvalidDate(stamp.GetOffset(), stamp.Date);
				return theDate;
			}
			if (!knowsTime)
				ReportInvalidTime(stamp.GetOffset() + 1L, stamp.Time);
			return theDate;
		}

		/// <summary>
		/// Three stored labels mean private, one means read-only, and two others return both at
		/// once, ignoring the flags. Any other label, including none, is reported and then the
		/// flags are applied. For example, the read-only label with isPrivate true gives both set.
		/// </summary>
		static Privacy ConvertPrivacy(object item, bool isPrivate, bool isReadOnly)
		{
			var privacy = new Privacy();

			var value = GetNameTypeValue(item);
			var level = (string)(value != null ? GetEventLabel(value) : null);

			if (level == (string)CreateFromIndex(44074) || level == (string)CreateFromIndex(44092) || level == (string)CreateFromIndex(44110))
			{
				privacy.IsPrivate = true;
			}
			else if (level == (string)CreateFromIndex(44138))
			{
				privacy.IsReadOnly = true;
			}
			else if (level == (string)CreateFromIndex(44154) || level == (string)CreateFromIndex(44190))
			{
				var locked = new Privacy();
				locked.IsPrivate = true;
				locked.IsReadOnly = true;

				return locked;
			}
			else
			{
				ReportInvalidEnumeration(((OpenGedcom.TypedValue)item).GetNumber(), GetNameTypeValue(item));
			}

			if (isPrivate)
				privacy.IsPrivate = true;

			if (isReadOnly)
				privacy.IsReadOnly = true;

			return privacy;
		}

		static Sex ConvertSex(object item)
		{
			var value = GetNameTypeValue(item);
			var label = value != null ? GetEventLabel(value) : null;
			// Only the label's first character counts and matching is case-sensitive, so "m" or an
			// empty label reaches the default case and gives NotYetKnown.
			char? code = label != null ? ((IEnumerable<char>)label).FirstOrDefault() : (char?)null;

			switch (code)
			{
				case 'M': 
					return Sex.Male;

				case 'F':
					return Sex.Female;

				case 'U':
					return Sex.Unknown;

				case 'N':
				case 'X':
					return Sex.Other;

				default:
					ReportInvalidEnumeration(GetNameTypeCode(item), GetNameTypeValue(item));
					return Sex.NotYetKnown;
			}
		}

		/// <summary>
		/// Gives every record key an id exactly once. A unique-id link whose text is a Guid lends
		/// its compact form to the record and is flagged, so it is not copied again as a custom
		/// id; other records get a new id.
		/// </summary>
		private static void AssignIdentifiers(Dictionary<string, List<OpenGedcom.ObjectLink>> linksByKey, Dictionary<string, string> ids)
		{
			foreach (KeyValuePair<string, List<OpenGedcom.ObjectLink>> pair in linksByKey)
			{
				// Keys that already have an id keep it, so calling this again does not reassign
				// anything.
				if (ids.ContainsKey(pair.Key))
					continue;

				OpenGedcom.ObjectLink link = pair.Value.FirstOrDefault(CachedDelegates.Instance.IsUniqueIdLink);
				string id = string.Empty;
				Guid guid;
				if (link != null && AppEnvironment.GuidEncoder.TryParseGuid(link.Id, out guid))
				{
					id = AppEnvironment.GuidEncoder.GuidToCompactString(guid);
					// If another key already took this compact Guid, it is discarded and the link
					// stays unflagged, so it is still copied as a custom id and the record gets a
					// new id.
					if (!ids.ContainsValue(id))
						link.SetFlagValue(true);
					else
						id = string.Empty;
				}

				if (string.IsNullOrEmpty(id))
					id = AppEnvironment.GuidEncoder.NewGuidString();

				ids.Add(pair.Key, id);
			}
		}

		/// <summary>
		/// Resolves a person reference of the file to a person already imported; null for a blank
		/// or unknown reference.
		/// </summary>
		private static Person FindPerson(object xref)
		{
			string id;
			if (!IsBlankText(xref) && personIdMap.TryGetValue((string)xref, out id))
				return ((DataCollection)dataCollection).PeopleCollection.Find(id, null);

			return null;
		}

		/// <summary>
		/// Whether a family holds anything of its own (facts, notes, a change date or citations),
		/// so that a missing spouse is worth a placeholder person.
		/// </summary>
		private static bool HasRecordContent(object item)
		{
			// The checks run in order and the first hit returns; a change record counts only when
			// its date text is not blank.
			var family = (OpenGedcom.Family2)item;

			if (family.Facts.Any())
				return true;
			if (family.Notes.Any())
				return true;
			if (!IsBlankText(family.GetChangeRecord().GetChangeTime().Date))
				return true;

			return family.Citations.Any();
		}

		/// <summary>
		/// Adds every name of the record to the person; names read as variants (flagged) come
		/// after the names of their own, and the first one added is the primary name. A person
		/// always ends up with at least one name.
		/// </summary>
		private static void CopyNames(List<OpenGedcom.Name> names, object target)
		{
			Person person = (Person)target;

			// OrderBy is stable, so names keep their file order within each group.
			foreach (OpenGedcom.Name source in names.OrderBy(n => n.GetPrimaryFlag()))
			{
				// IsInitialized stays false while the fields are filled and is set true just
				// before the name is added.
				Name name = new Name() { IsInitialized = false };
				string givenNames, surname, suffix, nickname;
				// The name line is split as a fallback; each part stored on its own line wins.
				NameParsing.NameParser.ParseFullName(source.Names, out givenNames, out surname, out suffix, out nickname);
				name.Names = source.FirstName ?? givenNames;
				name.Surname = source.Surname ?? surname;
				name.Suffix = source.Suffix ?? suffix;
				name.Nickname = source.Nickname ?? nickname;
				name.SurnamePrefix = source.SurnamePrefix;
				name.Prefix = source.Prefix;
				name.CallName = source.CallName;
				name.Patronymic = source.Patronymic;
				name.Matronymic = source.Matronymic;
				name.Privacy = ConvertPrivacy(source.GetRestriction(), source.IsPrivate, source.IsReadOnly);
				var (nameType, customNameType) = ParseNameType(source.Type);
				name.NameType = nameType;
				name.CustomNameType = customNameType;
				ConvertNotes(source.Notes, name.Notes);
				ConvertCitations(source.Citations, name.Citations);
				name.IsInitialized = true;
				person.Names.Add(name);
			}

			// A person with no names gets one empty placeholder name.
			if (!person.Names.Names.Any())
				person.Names.Add(new Name(string.Empty, string.Empty, false));

			// Only the first name is marked primary here; the others' IsPrimary is not changed.
			person.Names.Names.First().IsPrimary = true;
			person.RefreshNames();
		}
	}
}

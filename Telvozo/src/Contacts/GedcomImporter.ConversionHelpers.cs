/*
 * Converts parsed GEDCOM records (sources, repositories, notes, citations, events, custom IDs,
 * addresses, dates and enumerated values) into the target family-tree model objects. Every
 * conversion resolves cross-references through static dictionaries such as SourceIds,
 * RepositoryIds, noteRecords, ItemsByKey and ValueListsByKey, so ResetCaches must clear them
 * before an import and those indexes must be filled before any Build or Copy method runs. Nested
 * data flows downward: BuildSource and CopyEvents call CopyNotes and CopyCitations, and those two
 * call each other for citations attached to notes. Values that cannot be parsed are logged through
 * LogInvalidValue and replaced by a fallback rather than stopping the import.
 */
namespace Contacts
{

	/// <summary>
	/// This class is used to convert gedcom files to MyFamilyTree-Files
	/// </summary>
	partial class GedcomImporter : Core.GedcomImporter<Localization.LocalizedTagParser>
	{

		/// <summary>
		/// Converts a source
		/// </summary>
		private static Telvozo.MyFamilyTree.Source BuildSource(object record)
		{
			Telvozo.MyFamilyTree.Source source = new Telvozo.MyFamilyTree.Source();
			// The ID comes from SourceIds when the GEDCOM key was indexed, otherwise a fresh GUID
			// string, so citations resolved through the same map point at this object.
			source.Id = LookupIdOrDefault(GetSourceId(record), SourceIds);
			SetSourceRecordAbbreviation(source, GetSourceAbbreviation(record));
			source.Title = (string)GetSourceTitle(record);
			SetSourceRecordAuthor(source, ((Gedcom3.GedcomTree.Source2)(record)).Author);
			SetSourceRecordPublisher(source, GetSourcePublisher(record));
			SetSourceActualText(source, BuildFlatNote(GetSourceText(record)));
			source.ResponsibleAgency = (string)GetResponsibleAgency(((Gedcom3.GedcomTree.Source2)(record)).Data);

			// Each repository citation produces one target citation per call number; a repository
			// citation with no call numbers adds nothing, and an unindexed repository key leaves
			// the citation's repository null.
			foreach (Gedcom3.GedcomTree.RepositoryCitation repositoryCitation in ((Gedcom3.GedcomTree.Source2)(record)).RepositoryCitations)
			{
				foreach (string callNumber in repositoryCitation.GetCallNumbers())
				{
					Telvozo.MyFamilyTree.SourceRepositoryCitation citation = new Telvozo.MyFamilyTree.SourceRepositoryCitation();
					SetCitationRepository(citation, LookupIdOrNull(GetRepositoryCitationId(repositoryCitation), RepositoryIds));
					SetCitationCallNumber(citation, callNumber);
					source.Repositories.Add(citation);
				}
			}

			CopyNotes(((Gedcom3.GedcomTree.Source2)(record)).Notes, GetSourceNotes(source));
			CopyCustomIds(((Gedcom3.GedcomTree.Source2)(record)).GetAssociations(), source.CustomIds);
			// The last-saved date is taken only from the change date's Date part; the notes
			// argument does not influence the result.
			SetDateProperty(GetSourceCitations(record), source, (Telvozo.MyFamilyTree.NoteCollection)GetSourceLastSavedNotes(source));
			CopyMultimediaFromReference(GetSourceId(record), source.Multimedia);
			return source;
		}

		/// <summary>
		/// Converts a repository
		/// </summary>
		private static Telvozo.MyFamilyTree.Repository BuildRepository(object record)
		{
			Telvozo.MyFamilyTree.Repository repository = new Telvozo.MyFamilyTree.Repository();
			repository.Id = LookupIdOrDefault(GetRepositoryId(record), RepositoryIds);
			SetRepositoryTitle(repository, GetRepositoryName(record));
			CopyAddress(GetRepositoryAddress(record), ((Gedcom3.GedcomTree.Repository2)(record)).GetPhones(), ((Gedcom3.GedcomTree.Repository2)(record)).GetFaxes(), ((Gedcom3.GedcomTree.Repository2)(record)).GetEmails(), ((Gedcom3.GedcomTree.Repository2)(record)).GetWebsites(), GetRepositoryRecordAddress(repository));
			CopyNotes(((Gedcom3.GedcomTree.Repository2)(record)).Notes, GetRepositoryRecordNotes(repository));
			CopyCustomIds(((Gedcom3.GedcomTree.Repository2)(record)).GetAssociations(), repository.CustomIds);
			SetDateProperty(GetRepositoryNotes(record), repository, (Telvozo.MyFamilyTree.NoteCollection)GetRepositoryLastSavedNotes(repository));
			return repository;
		}

		/// <summary>
		/// Converts customUniqueIds
		/// </summary>
		private static void CopyCustomIds(System.Collections.Generic.List<Gedcom3.GedcomTree.Association2> associations, System.Collections.ObjectModel.ObservableCollection<Telvozo.MyFamilyTree.CustomUniqueId> customIds)
		{
			// Associations marked private are skipped, so they never reach the target collection.
			foreach (Gedcom3.GedcomTree.Association2 association in associations)
			{
				if (!association.GetIsPrivate())
				{
					Telvozo.MyFamilyTree.IdKind kind;
					string tag = association.Kind;
					// The tag is compared against string-table entries in order and the first
					// match wins; an unmatched tag falls back to Uid, the same kind as the last
					// explicit match.
					if (tag == Localization3.StringTable.GetString(39072))
						kind = Telvozo.MyFamilyTree.IdKind.AncestralFileNumber;
					else if (tag == Localization3.StringTable.GetString(43326))
						kind = Telvozo.MyFamilyTree.IdKind.AutomatedRecordId;
					else if (tag == Localization3.StringTable.GetString(38608))
						kind = Telvozo.MyFamilyTree.IdKind.UserReferenceNumber;
					else if (tag == Localization3.StringTable.GetString(43378))
						kind = Telvozo.MyFamilyTree.IdKind.PermanentRecordFileNumber;
					else if (tag == Localization3.StringTable.GetString(43368))
						kind = Telvozo.MyFamilyTree.IdKind.Uid;
					else
						kind = Telvozo.MyFamilyTree.IdKind.Uid;

					Telvozo.MyFamilyTree.CustomUniqueId customId = new Telvozo.MyFamilyTree.CustomUniqueId()
					{
						Id = association.Id,
						Kind = kind,
						Type = association.Type

					};

					customIds.Add(customId);
				}

			}
		}

		/// <summary>
		/// Converts notes
		/// </summary>
		private static void CopyNotes(System.Collections.Generic.IEnumerable<Gedcom3.GedcomTree.Note> notes, object target)
		{
			// A note with an ID found in noteRecords takes its text and citations from that shared
			// record, while a note without a resolvable ID uses its own inline text and citations.
			foreach (Gedcom3.GedcomTree.Note note in notes)
			{
				Telvozo.MyFamilyTree.Note converted = new Telvozo.MyFamilyTree.Note();
				Gedcom3.GedcomTree.Annotation annotation;
				if (!string.IsNullOrWhiteSpace(note.Id) && noteRecords.TryGetValue(note.Id, out annotation))
				{
					// A private shared record drops the note entirely, including its citations.
					if (annotation.GetIsPrivate())
						continue;
					converted.Text = HtmlText.HtmlToText.ToPlainText(annotation.Text);
					CopyCitations(annotation.Citations, converted.Citations);

				}
				else
				{
					converted.Text = HtmlText.HtmlToText.ToPlainText(note.Text);
					CopyCitations(note.Citations, converted.Citations);

				}

				// Text that is blank after HTML-to-plain-text conversion drops the note, together
				// with any citations already copied into it.
				if (!string.IsNullOrWhiteSpace(converted.Text))
				{
					((Telvozo.MyFamilyTree.NoteCollection)(target)).Add(converted);
				}

			}
		}

		/// <summary>
		/// Converts notes to fact details
		/// </summary>
		private static void ApplyNoteDetails(System.Collections.Generic.IEnumerable<Gedcom3.GedcomTree.Note> notes, object fact)
		{
			// Unlike CopyNotes, this only acts on notes that resolve to a private shared record:
			// the first such record's text becomes the fact's Details and the loop stops, and with
			// none found Details keeps its earlier value.
			foreach (Gedcom3.GedcomTree.Note note in notes)
			{
				Gedcom3.GedcomTree.Annotation annotation;
				if (!string.IsNullOrWhiteSpace(note.Id) && noteRecords.TryGetValue(note.Id, out annotation) && annotation.GetIsPrivate())
				{
					((Telvozo.MyFamilyTree.Fact)(fact)).Details = HtmlText.HtmlToText.ToPlainText(annotation.Text);
					return;
				}
			}
		}

		/// <summary>
		/// Converts notes
		/// </summary>
		private static void CopyFlatNotes(System.Collections.Generic.IEnumerable<Gedcom3.GedcomTree.Note> notes, object target)
		{
			// Follows the same resolution and skipping rules as CopyNotes, but builds flat notes
			// that carry no citations.
			foreach (Gedcom3.GedcomTree.Note note in notes)
			{
				Telvozo.MyFamilyTree.FlatNote converted = new Telvozo.MyFamilyTree.FlatNote();
				Gedcom3.GedcomTree.Annotation annotation;
				if (!string.IsNullOrWhiteSpace(note.Id) && noteRecords.TryGetValue(note.Id, out annotation))
				{
					if (annotation.GetIsPrivate())
						continue;
					converted.Text = HtmlText.HtmlToText.ToPlainText(annotation.Text);

				}
				else
				{
					converted.Text = HtmlText.HtmlToText.ToPlainText(note.Text);

				}

				if (!string.IsNullOrWhiteSpace(converted.Text))
				{
					((Telvozo.MyFamilyTree.FlatNoteCollection)(target)).Add(converted);
				}

			}
		}

		/// <summary>
		/// Note from Citation.data
		/// </summary>
		private static Telvozo.MyFamilyTree.FlatNote BuildFlatNote(object text)
		{
			Telvozo.MyFamilyTree.FlatNote note = new Telvozo.MyFamilyTree.FlatNote();
			// The text is passed through GetEncodedText before it is stored on the note.
			SetFlatNoteText(note, GetEncodedText(text));
			return note;
		}

		/// <summary>
		/// Converts citations
		/// </summary>
		private static void CopyCitations(System.Collections.Generic.IEnumerable<Gedcom3.GedcomTree.Citation2> citations, object target)
		{
			foreach (Gedcom3.GedcomTree.Citation2 citation in citations)
			{
				Telvozo.MyFamilyTree.Citation converted = new Telvozo.MyFamilyTree.Citation();
				// Source is null when the citation's ID is not in SourceIds, so an unindexed
				// source leaves the citation without a link.
				converted.Source = LookupIdOrNull(citation.Id, SourceIds);
				converted.Page = citation.Page;
				converted.Quality = ConvertQuality(citation.Quality);
				CopyFlatNotes(citation.Data.GetNotes(), converted.ActualTexts);
				converted.Date = ParseCustomDate(citation.Data.Date);
				CopyCustomIds(citation.GetAssociations(), converted.CustomIds);
				// CopyNotes can call back into CopyCitations, so citations nested inside notes are
				// converted recursively.
				CopyNotes(citation.Notes, converted.Notes);
				CopyMultimediaFromIdentifiers(citation.GetAssociations(), converted.Multimedia);

				((Telvozo.MyFamilyTree.CitationCollection)(target)).Add(converted);
			}
		}

		/// <summary>
		/// Copies the change date of a record into the target's last saved date.
		/// </summary>
		private static void SetDateProperty(object changeDate, object target, Telvozo.MyFamilyTree.NoteCollection notes = null)
		{
			// Only the Date part is parsed; ParseDateTime handles date plus time.
			System.Nullable<System.DateTime> date = DateParsing2.DateParser.ParseExactDate(((Gedcom3.GedcomTree.ChangeDate)(changeDate)).Date);
			// A date that fails to parse yields the default DateTime value rather than leaving the
			// property untouched.
			SetLastSaved(target, date.GetValueOrDefault());
		}

		/// <summary>
		/// Converts address data
		/// </summary>
		private static void CopyAddress(object address, System.Collections.Generic.List<Gedcom3.GedcomTree.Phone> phones, System.Collections.Generic.List<string> faxes, System.Collections.Generic.List<string> emails, System.Collections.Generic.List<string> websites, object target)
		{
			((Telvozo.MyFamilyTree.Address)(target)).Details = StringExtensions.StringHelpers.JoinDistinct(Localization3.StringTable.GetString(20150), new string[] {

                ((Gedcom3.GedcomTree.Address)(address)).Address1,

                ((Gedcom3.GedcomTree.Address)(address)).Address2,

                ((Gedcom3.GedcomTree.Address)(address)).GetCity(),

                ((Gedcom3.GedcomTree.Address)(address)).GetState(),

                ((Gedcom3.GedcomTree.Address)(address)).GetPostalCode(),

                ((Gedcom3.GedcomTree.Address)(address)).GetCountry()

            });
			((Telvozo.MyFamilyTree.Address)(target)).Phone = StringExtensions.StringHelpers.JoinNonBlank(Localization3.StringTable.GetString(20150), System.Linq.Enumerable.Select<Gedcom3.GedcomTree.Phone, string>(phones, DelegateCache.Instance.FormatPhone));
			((Telvozo.MyFamilyTree.Address)(target)).Fax = StringExtensions.StringHelpers.JoinNonBlank(Localization3.StringTable.GetString(20150), faxes);
			((Telvozo.MyFamilyTree.Address)(target)).Email = StringExtensions.StringHelpers.JoinNonBlank(Localization3.StringTable.GetString(20150), emails);
			((Telvozo.MyFamilyTree.Address)(target)).Website = StringExtensions.StringHelpers.JoinNonBlank(Localization3.StringTable.GetString(20150), websites);

		}

		/// <summary>
		/// Converts events; split and merged facts are handed to the fact merger
		/// </summary>
		private static void CopyEvents(System.Collections.Generic.List<Gedcom3.GedcomTree.Event> events, System.Collections.Generic.List<Telvozo.MyFamilyTree.Fact> facts, string ownerId = null, string ownerName = null)
		{
			// This placeholder fact collects data from merged events; it is added to the list only
			// if its address ends up non-empty.
			Telvozo.MyFamilyTree.Fact primaryFact = new Telvozo.MyFamilyTree.Fact()
			{
				Tag = Localization3.StringTable.GetString(37260),
				IsPrimary = true

			};
			int index = 0;
			foreach (Gedcom3.GedcomTree.Event gedcomEvent in events)
			{
				Telvozo.MyFamilyTree.Fact fact = new Telvozo.MyFamilyTree.Fact();
				fact.Tag = gedcomEvent.Tag;
				fact.IsFamily = gedcomEvent.IsFamily;
				if (!(gedcomEvent.IsFamily))
				{
					// Age at event is parsed only for individual events; family events leave
					// AgeAtEvent unset.
					fact.AgeAtEvent = AgeAtEventParsing.AgeAtEventParser.ParseAge(gedcomEvent.Age.GetValue());
				}

				// An explicit TagType wins; otherwise Type is used unless it equals Tag. For
				// example Tag "BIRT" with blank TagType and Type "BIRT" gives an empty string,
				// while Type "Civil" gives "Civil".
				fact.TagType = !string.IsNullOrWhiteSpace(gedcomEvent.TagType) ? gedcomEvent.TagType : gedcomEvent.Tag == gedcomEvent.Type ? string.Empty : gedcomEvent.Type;
				fact.Details = gedcomEvent.GetValue();
				fact.NumberDetails = gedcomEvent.GetSortOrder();
				fact.FactDate = ParseCustomDate(gedcomEvent.Date);
				fact.Cause = gedcomEvent.Cause;
				fact.Privacy = ConvertPrivacy(gedcomEvent.IsPrivate);
				CopyCustomIds(gedcomEvent.GetAssociations(), fact.CustomIds);
				CopyPlace(gedcomEvent.Place, fact.PlaceDetails);
				CopyNotes(gedcomEvent.Notes, fact.Notes);
				CopyCitations(gedcomEvent.Citations, fact.Citations);
				CopyAddress(gedcomEvent.Address, gedcomEvent.GetPhones(), gedcomEvent.GetFaxes(), gedcomEvent.GetEmails(), gedcomEvent.GetWebsites(), fact.Address);
				CopyMultimediaFromIdentifiers(gedcomEvent.GetAssociations(), fact.Multimedia);
				// Validation runs after all data is copied, and ApplyNoteDetails runs after it, so
				// Details from a private note replaces the event value.
				DistanceCalculators.FactValidator.Validate(fact, true);
				ApplyNoteDetails(gedcomEvent.Notes, fact);

				string tag = fact.Tag;
				// Two string-table tags route the fact to the merger, one splitting it and one
				// merging it into the primary fact; every other fact is appended as is.
				if (tag == Localization3.StringTable.GetString(37302))
				{
					FactMerging.FactMerger.AddSplitFacts(facts, fact);
				}
				else if (tag == Localization3.StringTable.GetString(37314))
				{
					FactMerging.FactMerger.MergeFact(facts, fact, primaryFact, index);
				}
				else
				{
					facts.Add(fact);
				}

			}

			// IsEmpty decides whether anything was merged into the primary fact's address.
			if (!primaryFact.Address.IsEmpty)
			{
				facts.Add(primaryFact);
			}

		}

		/// <summary>
		/// Converts pointers
		/// </summary>
		private static void CopyMatchingValues(System.Collections.Generic.List<string> keys, System.Collections.ObjectModel.Collection<string> target, System.Collections.Generic.Dictionary<string, string> map)
		{
			// Keys missing from the map are skipped silently, and matched values keep the order of
			// the keys.
			foreach (string key in keys)
			{
				string value;
				if (map.TryGetValue(key, out value))
				{
					target.Add(value);
				}

			}
		}

		/// <summary>
		/// Copies place data
		/// </summary>
		private static void CopyPlace(object place, object target)
		{
			SetPlaceDescription(target, place);
		}

		/// <summary>
		/// Converts a pointer
		/// </summary>
		private static string LookupIdOrDefault(object key, System.Collections.Generic.Dictionary<string, string> ids)
		{
			string id;
			// A null key is looked up as an empty string, so no ArgumentNullException is thrown.
			if (ids.TryGetValue((string)(key ?? string.Empty), out id))
			{
				return id;
			}

			// With no mapping a new GUID string is returned, giving an unreferenced record a
			// unique ID of its own.
			return AppEnvironment.GuidEncoder.NewGuidString();
		}

		/// <summary>
		/// Converts a pointer
		/// </summary>
		private static string LookupIdOrNull(object key, System.Collections.Generic.Dictionary<string, string> ids)
		{
			string id;
			if (ids.TryGetValue((string)(key ?? string.Empty), out id))
			{
				return id;
			}

			// Returns null instead of a new ID, because a reference to an unindexed record must
			// not point at a made-up object.
			return null;
		}

		/// <summary>
		/// Copies all multimedia data from object entries
		/// </summary>
		private static void CopyMultimediaFromIdentifiers(System.Collections.Generic.List<Gedcom3.GedcomTree.Association2> associations, Telvozo.MyFamilyTree.ObservableHashSet<string> multimedia)
		{
			foreach (Gedcom3.GedcomTree.Association2 association in associations)
			{
				System.Collections.Generic.List<Gedcom3.GedcomTree.Link2> links;
				// Only associations whose Type equals one string-table entry and that have a
				// non-blank ID are followed; each link found under that ID is resolved through its
				// source ID to a list of values.
				if (association.Type == Localization3.StringTable.GetString(43326) && !string.IsNullOrWhiteSpace(association.Id) && ItemsByKey.TryGetValue(association.Id, out links))
				{
					foreach (Gedcom3.GedcomTree.Link2 link in links)
					{
						System.Collections.Generic.List<string> values;

						if (ValueListsByKey.TryGetValue(link.GetSourceId(), out values))
						{
							// All values from every resolved link are added to the multimedia
							// collection.
							CollectionUtilities.CollectionExtensions.AddRange<string>(multimedia, values);
						}

					}
				}

			}
		}

		/// <summary>
		/// Copies all multimedia data from object collection
		/// </summary>
		private static void CopyMultimediaFromReference(object key, Telvozo.MyFamilyTree.ObservableHashSet<string> multimedia)
		{
			System.Collections.Generic.List<Gedcom3.GedcomTree.Link2> links;
			// A blank or unindexed key adds nothing; otherwise every link's value list is added,
			// as in CopyMultimediaFromIdentifiers.
			if (!string.IsNullOrWhiteSpace((string)(key)) && ItemsByKey.TryGetValue((string)(key), out links))
			{
				foreach (Gedcom3.GedcomTree.Link2 link in links)
				{
					System.Collections.Generic.List<string> values;

					if (ValueListsByKey.TryGetValue(link.GetSourceId(), out values))
					{
						CollectionUtilities.CollectionExtensions.AddRange<string>(multimedia, values);
					}

				}
			}

		}

		/// <summary>
		/// Converts a date
		/// </summary>
		private static Telvozo.MyFamilyTree.CustomDate ParseCustomDate(object date)
		{
			bool parsed;
			// The parsed date is returned even when parsing fails, and the failure is logged with
			// the value from GetDateTicks and the raw text.
			Telvozo.MyFamilyTree.CustomDate result = DateParsing2.DateParser.ParseDateText((string)GetDateText(date), out parsed);
			if (!parsed)
			{
				AddDateError(new System.Nullable<long>(GetDateTicks(date)), GetDateText(date));
			}

			return result;
		}

		/// <summary>
		/// Converts a date and time
		/// </summary>
		private static System.Nullable<System.DateTime> ParseDateTime(object changeDate)
		{
			// Date and time are joined with a string-table separator before exact parsing; a
			// failed parse returns a null value.
			return DateParsing2.DateParser.ParseExactDate(string.Concat(((Gedcom3.GedcomTree.ChangeDate)(changeDate)).Date, Localization3.StringTable.GetString(19724), ((Gedcom3.GedcomTree.ChangeDate)(changeDate)).Time));
		}

		/// <summary>
		/// Tries converting privacy
		/// </summary>
		private static Telvozo.MyFamilyTree.Privacy ConvertPrivacy(bool isPrivate)
		{
			// A new Privacy object is returned for each call, and IsPrivate is set only when the
			// input is true.
			Telvozo.MyFamilyTree.Privacy privacy = new Telvozo.MyFamilyTree.Privacy();
			if (isPrivate)
			{
				privacy.IsPrivate = true;
			}

			return privacy;
		}

		/// <summary>
		/// Searches for possible gender values, or sex-Tags. If there are inappropriate values, a warning will be shown when finish
		/// </summary>
		private static Telvozo.MyFamilyTree.Sex ConvertSex(object value)
		{
			object original = GetDateOriginal(value);
			object text = original != null ? GetEventSource(original) : null;
			// Only the first character matters and the match is case-sensitive; an empty string
			// gives the '\0' character, which matches nothing.
			System.Nullable<char> letter = text != null
				? new System.Nullable<char>(System.Linq.Enumerable.FirstOrDefault<char>((System.Collections.Generic.IEnumerable<char>)text))
				: default(System.Nullable<char>);

			if (letter.HasValue)
			{
				char sex = letter.GetValueOrDefault();
				if (sex == 'F')
				{
					return Telvozo.MyFamilyTree.Sex.Female;
				}

				if (sex == 'M')
				{
					return Telvozo.MyFamilyTree.Sex.Male;
				}

				if (sex == 'U')
				{
					return Telvozo.MyFamilyTree.Sex.Unknown;
				}
			}

			// A missing or unrecognised value is logged as an enumeration error and mapped to
			// NotYetKnown rather than Unknown.
			AddEnumerationError(new System.Nullable<long>(GetDateValue(value)), GetDateOriginal(value));
			return Telvozo.MyFamilyTree.Sex.NotYetKnown;
		}

		/// <summary>
		/// Converts a quality
		/// </summary>
		private static Telvozo.MyFamilyTree.Quality ConvertQuality(object value)
		{
			object original = GetDateOriginal(value);
			string text = (string)(original != null ? GetEventSource(original) : null);

			// Checks run in order from Blank to Excellent; the Good check uses direct string
			// equality while the others go through AreEqual.
			if (AreEqual(text, ConvertToObject(19392)))
			{
				return Telvozo.MyFamilyTree.Quality.Blank;
			}

			if (AreEqual(text, Localization3.StringTable.GetString(43604)))
			{
				return Telvozo.MyFamilyTree.Quality.Weak;
			}

			if (AreEqual(text, ConvertToObject(44226)))
			{
				return Telvozo.MyFamilyTree.Quality.Satisfactory;
			}

			if (text == (string)(ConvertToObject(44232)))
			{
				return Telvozo.MyFamilyTree.Quality.Good;
			}

			if (AreEqual(text, Localization3.StringTable.GetString(44238)))
			{
				return Telvozo.MyFamilyTree.Quality.Excellent;
			}

			// An unmatched quality is logged with the raw value and treated as Blank.
			AddEnumerationError(new System.Nullable<long>(GetDateValue(value)), ((Gedcom3.GedcomTree.GedcomValue)(value)).GetValue());
			return Telvozo.MyFamilyTree.Quality.Blank;
		}

		/// <summary>
		/// Converts a parent child relationship type
		/// </summary>
		private static (Telvozo.MyFamilyTree.ParentChildModifier, string) ParseParentChildModifier(object value)
		{
			// A missing value means a natural relationship, with no custom text.
			if (value == null)
			{
				return (Telvozo.MyFamilyTree.ParentChildModifier.Natural, (string)null);

			}

			string raw = ((Gedcom3.GedcomTree.GedcomValue)(value)).GetValue();
			string normalized;
			if (raw == null)
			{
				normalized = null;
			}
			else
			{
				// Trimming and upper-casing before the string-table comparisons makes these three
				// checks ignore surrounding spaces and letter case.
				normalized = StringExtensions.StringHelpers.TrimUpper(raw);
			}

			if (normalized == Localization3.StringTable.GetString(38916))
			{
				return (Telvozo.MyFamilyTree.ParentChildModifier.Natural, (string)null);
			}

			if (normalized == Localization3.StringTable.GetString(38948))
			{
				return (Telvozo.MyFamilyTree.ParentChildModifier.Adopted, (string)null);
			}

			if (normalized == Localization3.StringTable.GetString(44678))
			{
				return (Telvozo.MyFamilyTree.ParentChildModifier.Foster, (string)null);
			}

			Telvozo.MyFamilyTree.ParentChildModifier modifier;
			string customText;
			// Any other value goes to the generic parser with Natural as default and Custom as
			// fallback.
			TryParseEnumValue<Telvozo.MyFamilyTree.ParentChildModifier>(value, Telvozo.MyFamilyTree.ParentChildModifier.Natural, Telvozo.MyFamilyTree.ParentChildModifier.Custom, out modifier, out customText);
			return (modifier, customText);
		}

		/// <summary>
		/// Parses an enumeration value; unknown values yield the custom value together with the original text
		/// </summary>
		private static void TryParseEnumValue<TEnum>(object value, TEnum defaultValue, TEnum customValue, out TEnum result, out string customText) where TEnum : System.Enum
		{
			// Defaults are set first so every early return leaves valid outputs: blank input gives
			// the default and an empty customText, not null.
			result = defaultValue;
			customText = string.Empty;
			if (string.IsNullOrWhiteSpace(((Gedcom3.GedcomTree.GedcomValue)(value)).GetValue()))
			{
				return;
			}

			TEnum parsed;
			if (Enums.EnumLocalization.TryParseEnumValue<TEnum>(((Gedcom3.GedcomTree.GedcomValue)(value)).GetValue(), out parsed))
			{
				result = parsed;
				return;
			}

			// An unparseable value such as "Step" gives the custom member with "Step" kept as
			// customText.
			result = customValue;
			customText = ((Gedcom3.GedcomTree.GedcomValue)(value)).GetValue();
		}

		/// <summary>
		/// Writes a warning about an enumeration
		/// </summary>
		private static void AddEnumerationError(System.Nullable<long> line, object text)
		{
			Core.GedcomImporter<Localization.LocalizedTagParser>.LogInvalidValue(line, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_Enumeration, (string)(text));
		}

		/// <summary>
		/// Writes a warning about a date
		/// </summary>
		private static void AddDateError(System.Nullable<long> line, object text)
		{
			Core.GedcomImporter<Localization.LocalizedTagParser>.LogInvalidValue(line, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_Date, (string)(text));
		}

		/// <summary>
		/// Resets all caches before converting starts
		/// </summary>
		private static void ResetCaches()
		{
			// Every cross-reference map and record index is cleared here; without this step, IDs
			// from an earlier import would resolve in the next one.
			ClearXrefIndex(IndividualIds);
			ClearXrefIndex(SourceIds);
			ClearXrefIndex(RepositoryIds);
			ClearXrefIndex(FamilyIds);
			ClearXrefIndex(TaskIds);
			ClearStringListIndex(ValueListsByKey);
			ClearXrefIndex(AliasNames);
			ClearIndividualIndex(individualRecords);
			ClearSourceIndex(sourceRecords);
			ClearFileIndex(multimediaRecords);
			ClearRepositoryIndex(repositoryRecords);
			ClearFamilyIndex(familyRecords);
			ClearNoteIndex(noteRecords);
			ClearTaskIndex(taskRecords);
			submitterRecords.Clear();
			// The header is replaced with a new empty instance instead of being set to null.
			contactSource = new Gedcom3.GedcomTree.Header2();
			ignoredTags = null;
			cachedRoot = null;
			Core.GedcomImporter<Localization.LocalizedTagParser>.ResetImportState();
		}

		/// <summary>
		/// Checks for a dictionary-key, also includes subordinate keys to which the value should be valid
		/// </summary>
		private static bool HasMatchingLevel<TValue>(System.Collections.Generic.Dictionary<string, Gedcom.Schema.TagSchema.TagEntry<TValue>> entries, System.Nullable<int> baseLevel, out Gedcom.Schema.TagSchema.TagEntry<TValue> entry)
		{
			// The entry is chosen by the current record's tag, and a null tag is looked up as an
			// empty string.
			if (entries.TryGetValue(Core.GedcomImporter<Localization.LocalizedTagParser>.GetCurrentRecord().Tag ?? string.Empty, out entry))
			{
				// The record's level must lie within baseLevel plus the entry's min and max
				// offsets. For example baseLevel 1, min 1, max 2 accepts levels 2 and 3 and
				// rejects 4; a null baseLevel makes both comparisons false.
				System.Nullable<int> minLevel = baseLevel + entry.GetMinOccurs();
				System.Nullable<int> level = Core.GedcomImporter<Localization.LocalizedTagParser>.GetCurrentRecord().Level;
				if (minLevel <= level)
				{
					System.Nullable<int> maxLevel = baseLevel + entry.GetMaxOccurs();
					level = Core.GedcomImporter<Localization.LocalizedTagParser>.GetCurrentRecord().Level;
					return maxLevel >= level;
				}

			}

			return false;
		}


		/// <summary>
		/// This class is used to convert gedcom files to MyFamilyTree-Files
		/// </summary>
		public GedcomImporter()
		{
			// Counters are reset per instance, while the static caches are cleared separately by
			// ResetCaches.
			ResetCounters();
		}
	}

}

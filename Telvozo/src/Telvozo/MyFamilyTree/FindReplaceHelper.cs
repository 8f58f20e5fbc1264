/*
 * Finds every regular-expression match of a search pattern across the family data in
 * Data.Instance, and later writes replacement text back into the matched fields. DoFindReplace
 * stores the pattern, regex options and scope flags in static fields and clears the caller's list.
 * It then walks people, multimedia, sources, repositories, tasks, authors and family properties;
 * each Search method checks its scope flag and passes string fields to Match, which adds one
 * FindReplaceItem per hit. Stories are RTF files in the LiteDB stories database, loaded into a
 * hidden RichTextBox so matches are found in their plain text. FindReplaceList must run after
 * DoFindReplace, because replacing reruns the stored pattern and options; it sends each row to the
 * field named by the row's Type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	internal static class FindReplaceHelper
	{
		/// <summary>
		/// Tag values compared by HasSearchableDetails; a fact's Details field is searched and
		/// replaced only when its tag passes that test.
		/// </summary>
		private const string DetailsExcludedTag = "";
		private const string DetailsIncludedTag = "";
		/// <summary>
		/// Wraps the story excerpt stored as OriginalText; with a bare placeholder the excerpt is
		/// used as it is.
		/// </summary>
		private const string StoryExcerptFormat = "{0}";

		/// <summary>
		/// Search state set by DoFindReplace and read again while replacing, so a replace always
		/// reuses the pattern and options of the most recent search.
		/// </summary>
		private static RegexOptions _searchOptions;
		private static string _searchText;
		/// <summary>
		/// Set by FindReplaceList; starts empty, and both getReplaceText and DoReplace treat a null
		/// value as empty.
		/// </summary>
		private static string _replaceText = string.Empty;
		/// <summary>
		/// Scope flags; each Search method returns at once when its flag is off, which also skips
		/// everything nested under it.
		/// </summary>
		private static FindReplaceOptions _findReplaceOptions;
		/// <summary>
		/// One hidden RichTextBox shared by SearchStory and DoReplace to turn stored RTF into plain
		/// text; it is cleared after each use so one story's text does not carry into the next.
		/// </summary>
		private static readonly RichTextBox _storyBox = new RichTextBox();

		/// <summary>
		/// Clears the caller's collection before filling it, so the results reflect only this
		/// search. Persons and multimedia with read-only privacy are skipped completely, while
		/// sources, repositories, tasks and authors are searched with no privacy filter.
		/// </summary>
		internal static void DoFindReplace(object sender, ref ObservableCollectionBase<FindReplaceItem> list, string oldValue, RegexOptions search, FindReplaceOptions options)
		{
			_searchOptions = search;
			_searchText = oldValue;
			_findReplaceOptions = options;
			list.Clear();
			IEnumerable<Person> people = Data.Instance.People.Where(i => !i.Privacy.IsReadOnly);
			foreach (Person p in people)
			{
				FindReplaceHelper.SearchPerson(p, ref list);
			}
			IEnumerable<PackagedFile> multimedia = Data.Instance.Multimedia.Where(i => !i.Privacy.IsReadOnly);
			foreach (PackagedFile p in multimedia)
			{
				FindReplaceHelper.SearchMultimedia(p, ref list);
			}
			foreach (Source source in Data.Instance.Sources) { FindReplaceHelper.SearchSource(source, ref list); }
			foreach (Repository repository in Data.Instance.Repositories) { FindReplaceHelper.SearchRepository(repository, ref list); }
			foreach (Task task in Data.Instance.Tasks) { FindReplaceHelper.SearchTask(task, ref list); }
			foreach (Author author in Data.Instance.Family.AuthorCollection) { FindReplaceHelper.SearchAuthor(author, ref list); }
			FindReplaceHelper.SearchFamilyProperties(Data.Instance.Family.FamilyProperties, ref list);
		}

		/// <summary>
		/// Collects matches from every part of one person. Facts, the story, notes, DNA tests,
		/// citations and the contact address are recorded with the person as parent item. Name and
		/// association fields carry no parent, and relationship notes and citations use the
		/// relationship as parent.
		/// </summary>
		private static void SearchPerson(Person person, ref ObservableCollectionBase<FindReplaceItem> usages)
		{
			foreach (Fact fact in person.Facts)
			{
				FindReplaceHelper.SearchFact(fact, ref usages, person);
			}
			foreach (Name name in person.Names.Names)
			{
				FindReplaceHelper.SearchName(name, ref usages);
			}
			foreach (Association association in person.Associations)
			{
				FindReplaceHelper.SearchAssociation(association, ref usages);
			}
			// Stories are optional on a person; SearchStory applies its own scope and
			// empty-pattern checks after this.
			if (person.Story != null && person.Story.HasStory)
			{
				FindReplaceHelper.SearchStory(person.Story, ref usages, person);
			}
			foreach (Note note in person.Notes.Notes)
			{
				FindReplaceHelper.SearchNote(note, ref usages, person);
			}
			// Biology notes are attributed to the person, not to a biology object.
			foreach (Note note in person.Biology.Notes.Notes)
			{
				FindReplaceHelper.SearchNote(note, ref usages, person);
			}
			foreach (AtDNA atDNA in person.Biology.AtDNA)
			{
				FindReplaceHelper.SearchAtDNA(atDNA, ref usages, person);
				// The notes on each test go straight to SearchNote, so they depend only on the
				// notes option and are found even when biology is excluded.
				foreach (Note note in atDNA.Notes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, person); }
			}
			foreach (MtDNA mtDNA in person.Biology.MtDNA)
			{
				FindReplaceHelper.SearchMtDNA(mtDNA, ref usages, person);
				foreach (Note note in mtDNA.Notes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, person); }
			}
			foreach (YDNA yDNA in person.Biology.YDNA)
			{
				FindReplaceHelper.SearchYDNA(yDNA, ref usages, person);
				foreach (Note note in yDNA.Notes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, person); }
			}
			foreach (SpouseRelationship spouse in person.SpouseRelationships)
			{
				FindReplaceHelper.SearchSpouseRelationship(spouse, ref usages);
			}
			foreach (ParentRelationship parent in person.ParentRelationships)
			{
				FindReplaceHelper.SearchParentRelationship(parent, ref usages);
			}
			foreach (Citation citation in person.Citations.Citations)
			{
				FindReplaceHelper.SearchCitation(citation, ref usages, person);
			}
			FindReplaceHelper.SearchAddress(person.ContactAddress, ref usages, person);
		}

		/// <summary>
		/// Each value is recorded against the object that holds it (the test, an STR or an SNP)
		/// with the person as parent, so FindReplaceRow can write back to that exact object using
		/// the Type key.
		/// </summary>
		private static void SearchYDNA(YDNA test, ref ObservableCollectionBase<FindReplaceItem> usages, ObjectBase parent)
		{
			if (!_findReplaceOptions.IncludeBiology) { return; }
			// Name and Description use DNATest keys for all three test kinds; the MtDNA, YDNA and
			// AtDNA branches in FindReplaceRow compare against the same keys.
			Match(test.Name, ref usages, nameof(DNATest.Name), Resources.PersonDetails_TestName, test, parent);
			Match(test.Description, ref usages, nameof(DNATest.Description), Resources.PersonDetails_TestDescription, test, parent);
			Match(test.Haplogroup, ref usages, nameof(YDNA.Haplogroup), Resources.PersonDetails_Haplogroup, test, parent);
			foreach (YDNASTR str in test.STRs)
			{
				Match(str.Marker, ref usages, nameof(YDNASTR.Marker), Resources.PersonDetails_Marker, str, parent);
				Match(str.Repeats, ref usages, nameof(YDNASTR.Repeats), Resources.PersonDetails_Repeats, str, parent);
			}
			foreach (YDNASNP snp in test.SNPs)
			{
				Match(snp.RSID, ref usages, nameof(YDNASNP.RSID), Resources.PersonDetails_RSID, snp, parent);
				Match(snp.Position, ref usages, nameof(YDNASNP.Position), Resources.PersonDetails_Position, snp, parent);
				Match(snp.Genotype, ref usages, nameof(YDNASNP.Genotype), Resources.PersonDetails_Genotype, snp, parent);
			}
		}

		private static void SearchMtDNA(MtDNA test, ref ObservableCollectionBase<FindReplaceItem> usages, ObjectBase parent)
		{
			if (!_findReplaceOptions.IncludeBiology) { return; }
			Match(test.Name, ref usages, nameof(DNATest.Name), Resources.PersonDetails_TestName, test, parent);
			Match(test.Description, ref usages, nameof(DNATest.Description), Resources.PersonDetails_TestDescription, test, parent);
			Match(test.Haplogroup, ref usages, nameof(MtDNA.Haplogroup), Resources.PersonDetails_Haplogroup, test, parent);
			foreach (MtDNASNP snp in test.SNPs)
			{
				Match(snp.Difference, ref usages, nameof(MtDNASNP.Difference), Resources.PersonDetails_Value, snp, parent);
			}
		}

		private static void SearchAtDNA(AtDNA test, ref ObservableCollectionBase<FindReplaceItem> usages, ObjectBase parent)
		{
			if (!_findReplaceOptions.IncludeBiology) { return; }
			Match(test.Name, ref usages, nameof(DNATest.Name), Resources.PersonDetails_TestName, test, parent);
			Match(test.Description, ref usages, nameof(DNATest.Description), Resources.PersonDetails_TestDescription, test, parent);
			foreach (AtDNASTR str in test.STRs)
			{
				Match(str.Marker, ref usages, nameof(AtDNASTR.Marker), Resources.PersonDetails_Marker, str, parent);
				Match(str.Repeats, ref usages, nameof(AtDNASTR.Repeats), Resources.PersonDetails_Repeats, str, parent);
			}
			foreach (AtDNASNP snp in test.SNPs)
			{
				Match(snp.RSID, ref usages, nameof(AtDNASNP.RSID), Resources.PersonDetails_RSID, snp, parent);
				Match(snp.Chromosome, ref usages, nameof(AtDNASNP.Chromosome), Resources.PersonDetails_Chromosome, snp, parent);
				Match(snp.Position, ref usages, nameof(AtDNASNP.Position), Resources.PersonDetails_Position, snp, parent);
				Match(snp.Genotype, ref usages, nameof(AtDNASNP.Genotype), Resources.PersonDetails_Genotype, snp, parent);
			}
		}

		/// <summary>
		/// Author fields are top-level results with no parent; the author's notes and address use
		/// the author as parent.
		/// </summary>
		private static void SearchAuthor(Author author, ref ObservableCollectionBase<FindReplaceItem> usages)
		{
			if (!_findReplaceOptions.IncludeAuthors) { return; }
			Match(author.Name, ref usages, nameof(Author.Name), Resources.Authors_Name, author);
			foreach (Note note in author.Notes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, author); }
			Match(author.LanguagePreference, ref usages, nameof(Author.LanguagePreference), Resources.Authors_LanguagePreference, author);
			FindReplaceHelper.SearchAddress(author.FullAddress, ref usages, author);
		}

		/// <summary>
		/// No scope flag guards the association's Type field itself; its notes and citations still
		/// pass through their own flags.
		/// </summary>
		private static void SearchAssociation(Association association, ref ObservableCollectionBase<FindReplaceItem> usages)
		{
			Match(association.Type, ref usages, nameof(Association.Type), Resources.PersonDetails_Type, association);
			foreach (Note note in association.Notes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, association); }
			foreach (Citation citation in association.Citations.Citations) { FindReplaceHelper.SearchCitation(citation, ref usages, association); }
		}

		private static void SearchSpouseRelationship(SpouseRelationship spouse, ref ObservableCollectionBase<FindReplaceItem> usages)
		{
			if (!_findReplaceOptions.IncludeRelationships) { return; }
			foreach (Note note in spouse.Notes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, spouse); }
			foreach (Note note in spouse.LinkNotes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, spouse); }
			foreach (Citation citation in spouse.Citations.Citations) { FindReplaceHelper.SearchCitation(citation, ref usages, spouse); }
		}

		/// <summary>
		/// Only the link notes of a parent relationship are searched.
		/// </summary>
		private static void SearchParentRelationship(ParentRelationship parent, ref ObservableCollectionBase<FindReplaceItem> usages)
		{
			if (!_findReplaceOptions.IncludeRelationships) { return; }
			foreach (Note note in parent.LinkNotes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, parent); }
		}

		private static void SearchFamilyProperties(FamilyProperties properties, ref ObservableCollectionBase<FindReplaceItem> usages)
		{
			if (!_findReplaceOptions.IncludeFamilyProperties) { return; }
			Match(properties.Title, ref usages, nameof(FamilyProperties.Title), Resources.Properties_Title, properties);
			Match(properties.Description, ref usages, nameof(FamilyProperties.Description), Resources.Properties_Description, properties);
			Match(properties.Copyright, ref usages, nameof(FamilyProperties.Copyright), Resources.Properties_Copyright, properties);
			Match(properties.LanguageOfText, ref usages, nameof(FamilyProperties.LanguageOfText), Resources.Properties_LanguageOfText, properties);
			foreach (Note note in properties.Notes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, properties); }
		}

		/// <summary>
		/// Place has no flag of its own, so it is searched whenever facts are. Its notes use the
		/// place as parent, not the fact.
		/// </summary>
		private static void SearchPlace(Place place, ref ObservableCollectionBase<FindReplaceItem> usages, ObjectBase parent)
		{
			Match(place.Description, ref usages, nameof(Place.Description), Resources.Places_Description, place, parent);
			Match(place.Longitude, ref usages, nameof(Place.Longitude), Resources.Places_Longitude, place, parent);
			Match(place.Latitude, ref usages, nameof(Place.Latitude), Resources.Places_Latitude, place, parent);
			foreach (Note note in place.Notes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, place); }
		}

		/// <summary>
		/// The same address check applies whatever owns the address: person, author, repository or
		/// fact.
		/// </summary>
		private static void SearchAddress(Address address, ref ObservableCollectionBase<FindReplaceItem> usages, ObjectBase parent)
		{
			if (!_findReplaceOptions.IncludeAddresses) { return; }
			Match(address.ContactName, ref usages, nameof(Address.ContactName), Resources.Addresses_ContactName, address, parent);
			Match(address.Line1, ref usages, nameof(Address.Line1), Resources.Addresses_Line1, address, parent);
			Match(address.Line2, ref usages, nameof(Address.Line2), Resources.Addresses_Line2, address, parent);
			Match(address.Line3, ref usages, nameof(Address.Line3), Resources.Addresses_Line3, address, parent);
			Match(address.City, ref usages, nameof(Address.City), Resources.Addresses_City, address, parent);
			Match(address.State, ref usages, nameof(Address.State), Resources.Addresses_State, address, parent);
			Match(address.Country, ref usages, nameof(Address.Country), Resources.Addresses_Country, address, parent);
			Match(address.WWW, ref usages, nameof(Address.WWW), Resources.Addresses_Website, address, parent);
			Match(address.Phone, ref usages, nameof(Address.Phone), Resources.Addresses_Phone, address, parent);
			Match(address.Fax, ref usages, nameof(Address.Fax), Resources.Addresses_Fax, address, parent);
			Match(address.Email, ref usages, nameof(Address.Email), Resources.Addresses_Email, address, parent);
			Match(address.PostalCode, ref usages, nameof(Address.PostalCode), Resources.Addresses_PostalCode, address, parent);
		}

		/// <summary>
		/// Every note anywhere in the tree comes through here, so switching notes off removes note
		/// text everywhere, including notes on DNA tests, sources and citations.
		/// </summary>
		private static void SearchNote(Note note, ref ObservableCollectionBase<FindReplaceItem> usages, ObjectBase parent)
		{
			if (!_findReplaceOptions.IncludeNotes) { return; }
			Match(note.Text, ref usages, nameof(Note.Text), Resources.Notes_Text, note, parent);
		}

		private static void SearchTask(Task task, ref ObservableCollectionBase<FindReplaceItem> usages)
		{
			if (!_findReplaceOptions.IncludeTasks) { return; }
			Match(task.TaskDescription, ref usages, nameof(Task.TaskDescription), Resources.Tasks_Description, task);
			Match(task.TaskSummary, ref usages, nameof(Task.TaskSummary), Resources.Tasks_Summary, task);
		}

		private static void SearchRepository(Repository repository, ref ObservableCollectionBase<FindReplaceItem> usages)
		{
			if (!_findReplaceOptions.IncludeRepositories) { return; }
			Match(repository.Title, ref usages, nameof(Repository.Title), Resources.Sources_Title, repository);
			foreach (Note note in repository.Notes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, repository); }
			FindReplaceHelper.SearchAddress(repository.FullAddress, ref usages, repository);
		}

		/// <summary>
		/// Call numbers are recorded with their repository citation as parent. Notes on that
		/// citation are attributed to the source itself.
		/// </summary>
		private static void SearchSource(Source source, ref ObservableCollectionBase<FindReplaceItem> usages)
		{
			if (!_findReplaceOptions.IncludeSources) { return; }
			Match(source.Abbreviation, ref usages, nameof(Source.Abbreviation), Resources.Sources_ShortTitle, source);
			Match(source.Author, ref usages, nameof(Source.Author), Resources.Sources_Author, source);
			Match(source.Publisher, ref usages, nameof(Source.Publisher), Resources.Sources_Publisher, source);
			Match(source.Text, ref usages, nameof(Source.Text), Resources.Sources_Text, source);
			Match(source.Title, ref usages, nameof(Source.Title), Resources.Sources_Title, source);
			foreach (SourceRepositoryCitation citation in source.Repositories)
			{
				foreach (CallNumber number in citation.CallNumbers)
				{
					// The CallNumber branch of FindReplaceRow writes back through this Type key.
					Match(number.Number, ref usages, nameof(CallNumber.Number), Resources.Sources_CallNumber, number, citation);
				}
				foreach (Note note in citation.Notes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, source); }
			}
			foreach (Note note in source.DataNotes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, source); }
			foreach (Note note in source.Notes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, source); }
			foreach (SourceDataEvent dataEvent in source.DataEvents)
			{
				Match(dataEvent.Place, ref usages, nameof(SourceDataEvent.Place), Resources.Sources_Place, dataEvent, source);
			}
		}

		/// <summary>
		/// Each part of a name is a separate field with its own Type key, so a replace changes only
		/// the part where the match was found.
		/// </summary>
		private static void SearchName(Name name, ref ObservableCollectionBase<FindReplaceItem> usages)
		{
			if (!_findReplaceOptions.IncludeNames) { return; }
			Match(name.Names, ref usages, nameof(Name.Names), Resources.PersonDetails_Names, name);
			Match(name.Nickname, ref usages, nameof(Name.Nickname), Resources.PersonDetails_Nickname, name);
			Match(name.Prefix, ref usages, nameof(Name.Prefix), Resources.PersonDetails_Prefix, name);
			Match(name.Suffix, ref usages, nameof(Name.Suffix), Resources.PersonDetails_Suffix, name);
			Match(name.Surname, ref usages, nameof(Name.Surname), Resources.PersonDetails_Surname, name);
			Match(name.SurnamePrefix, ref usages, nameof(Name.SurnamePrefix), Resources.PersonDetails_SurnamePrefix, name);
			foreach (Note note in name.Notes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, name); }
			foreach (Citation citation in name.Citations.Citations) { FindReplaceHelper.SearchCitation(citation, ref usages, name); }
		}

		/// <summary>
		/// True for custom facts whose tag differs from DetailsExcludedTag, or for any fact whose
		/// tag equals DetailsIncludedTag. It is checked again in FindReplaceRow before Details is
		/// written, so a fact whose tag changed after the search is left untouched.
		/// </summary>
		private static bool HasSearchableDetails(Fact fact)
		{
			return (fact.FactType == FactType.Custom && fact.Tag != DetailsExcludedTag) || fact.Tag == DetailsIncludedTag;
		}

		/// <summary>
		/// Fact notes use the fact as parent, while the fact's own fields use the person.
		/// CustomFactTag shares the Details display label, but its distinct Type key keeps the
		/// write-back separate.
		/// </summary>
		private static void SearchFact(Fact fact, ref ObservableCollectionBase<FindReplaceItem> usages, ObjectBase parent)
		{
			if (!_findReplaceOptions.IncludeFacts) { return; }
			foreach (Note note in fact.Notes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, fact); }
			if (FindReplaceHelper.HasSearchableDetails(fact))
			{
				Match(fact.Details, ref usages, nameof(Fact.Details), Resources.PersonDetails_Details, fact, parent);
			}
			Match(fact.Cause, ref usages, nameof(Fact.Cause), Resources.PersonDetails_Cause, fact, parent);
			Match(fact.ReligiousAffiliation, ref usages, nameof(Fact.ReligiousAffiliation), Resources.PersonDetails_ReligiousAffiliation, fact, parent);
			Match(fact.CustomFactTag, ref usages, nameof(Fact.CustomFactTag), Resources.PersonDetails_Details, fact, parent);
			Match(fact.ResponsibleAgency, ref usages, nameof(Fact.ResponsibleAgency), Resources.PersonDetails_ResponsibleAgency, fact, parent);
			FindReplaceHelper.SearchPlace(fact.PlaceDetails, ref usages, fact);
			FindReplaceHelper.SearchAddress(fact.FullAddress, ref usages, fact);
			foreach (Citation citation in fact.Citations.Citations) { FindReplaceHelper.SearchCitation(citation, ref usages, fact); }
		}

		private static void SearchCitation(Citation citation, ref ObservableCollectionBase<FindReplaceItem> usages, ObjectBase parent)
		{
			if (!_findReplaceOptions.IncludeCitations) { return; }
			foreach (Note note in citation.Notes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, citation); }
			// A custom role is searched only when the role is Custom, so text left in CustomRole
			// under another role is ignored.
			if (citation.RoleInEvent == CitationRole.Custom)
			{
				Match(citation.CustomRole, ref usages, nameof(Citation.CustomRole), Resources.Citations_CustomRole, citation, parent);
			}
			Match(citation.Text, ref usages, nameof(Citation.Text), Resources.Citations_Text, citation, parent);
		}

		/// <summary>
		/// The Type keys come from FamilyProperties.Title, FamilyProperties.Description and
		/// SourceDataEvent.Place. They are just property-name strings, and the PackagedFile branch
		/// of FindReplaceRow compares against the same strings to set file.Properties.
		/// </summary>
		private static void SearchMultimedia(PackagedFile file, ref ObservableCollectionBase<FindReplaceItem> usages)
		{
			if (!_findReplaceOptions.IncludeMultimedia) { return; }
			Match(file.Properties.Title, ref usages, nameof(FamilyProperties.Title), Resources.Properties_Title, file);
			Match(file.Properties.Description, ref usages, nameof(FamilyProperties.Description), Resources.Properties_Description, file);
			Match(file.Properties.Place, ref usages, nameof(SourceDataEvent.Place), Resources.Properties_Place, file);
			foreach (Note note in file.Notes.Notes) { FindReplaceHelper.SearchNote(note, ref usages, file); }
			foreach (Citation citation in file.Citations.Citations) { FindReplaceHelper.SearchCitation(citation, ref usages, file); }
		}

		/// <summary>
		/// Searches a story's plain text and records an excerpt around each hit. Index and Length
		/// are positions in the whole plain text; StoryIndex is the hit's position within the
		/// excerpt.
		/// </summary>
		private static void SearchStory(Story story, ref ObservableCollectionBase<FindReplaceItem> usages, ObjectBase parent)
		{
			if (!_findReplaceOptions.IncludeStories) { return; }
			if (string.IsNullOrEmpty(_searchText)) { return; }
			// Any failure while fetching or loading the RTF clears the box and silently skips this
			// story.
			try {
				using (MemoryStream stream = new MemoryStream())
				{
					// With no database, no storage or no matching file, the null-conditional chain
					// leaves the stream empty instead of throwing here.
					LiteDB.LiteDatabase file = Data.Instance.StoriesDb;
					LiteDB.ILiteStorage<string> storage = file?.FileStorage;
					LiteDB.LiteFileInfo<string> op = storage?.FindById(story.FileId);
					if (op != null) { op.CopyTo(stream); }
					_storyBox.LoadFile(stream, RichTextBoxStreamType.RichText);
				}
			} catch {
				_storyBox.Clear();
				return;
			}
			// Matching runs on the box's Text, so the recorded offsets are plain-text positions,
			// the same ones DoReplace later passes to Select.
			foreach (Match searchMatch in Regex.Matches(_storyBox.Text, _searchText, _searchOptions))
			{
				// Worked example: a 500-character story, a 5-character pattern and a hit at 100
				// give start 75 and end min(500, 100 + 25 + 5) = 130. That is a 55-character
				// excerpt with StoryIndex 1 + 100 - 75 = 26. A hit at 10 clamps start to 0 and
				// gives StoryIndex 11.
				int start = Math.Max(0, searchMatch.Index - 25);
				int end = Math.Min(_storyBox.Text.Length, searchMatch.Index + 25 + _searchText.Length);
				usages.Add(new FindReplaceItem {
					Type = nameof(Story),
					DisplayType = Resources.Type_Story,
					OriginalText = string.Format(StoryExcerptFormat, _storyBox.Text.Substring(start, end - start)),
					OriginalItem = story,
					ParentItem = parent,
					Index = searchMatch.Index,
					Length = searchMatch.Length,
					StoryIndex = 1 + searchMatch.Index - start
				});
			}
			// Clear here as well, so the next story or a later DoReplace starts from an empty box.
			_storyBox.Clear();
		}

		/// <summary>
		/// Adds one row per regex hit. Every row holds the field's full text as OriginalText plus
		/// the hit's Index and Length, and the type key that FindReplaceRow uses to find the field
		/// again. An empty field or empty pattern adds nothing. An invalid pattern makes Regex
		/// throw ArgumentException, which nothing here catches.
		/// </summary>
		private static void Match(string searchString, ref ObservableCollectionBase<FindReplaceItem> results, string type, string displayType, ObjectBase item, ObjectBase parent = null)
		{
			if (string.IsNullOrEmpty(searchString) || string.IsNullOrEmpty(_searchText)) { return; }
			foreach (Match match in Regex.Matches(searchString, _searchText, _searchOptions)) {
				results.Add(new FindReplaceItem {
					Type = type,
					DisplayType = displayType,
					OriginalText = searchString,
					OriginalItem = item,
					ParentItem = parent,
					Index = match.Index,
					Length = match.Length
				});
			}
		}

		/// <summary>
		/// Rewrites OriginalText by replacing only the hit that starts at item.Index. The evaluator
		/// returns every other hit unchanged. Example: "a cat and cat" with pattern "cat",
		/// replacement "dog" and Index 10 becomes "a cat and dog". The updated text is stored back
		/// on the item and also returned.
		/// </summary>
		private static string getReplaceText(object match)
		{
			FindReplaceItem item = (FindReplaceItem)match;
			item.OriginalText = Regex.Replace(item.OriginalText, _searchText, (searchMatch) => {
				return getReplaceText(searchMatch, item.Index);
			}, _searchOptions);
			return item.OriginalText;
		}

		/// <summary>
		/// Replaces one hit inside a stored story. It reloads the RTF from storage instead of using
		/// the excerpt, selects the plain-text range Index..Index+Length, overwrites the selection
		/// so the RichTextBox keeps the surrounding formatting, and saves the RTF back to the same
		/// file id.
		/// </summary>
		private static void DoReplace(object match)
		{
			FindReplaceItem item = (FindReplaceItem)match;
			_storyBox.Clear();
			Story story = item.OriginalItem as Story;
			using (MemoryStream stream = new MemoryStream())
			{
				LiteDB.LiteDatabase file = Data.Instance.StoriesDb;
				LiteDB.ILiteStorage<string> storage = file?.FileStorage;
				LiteDB.LiteFileInfo<string> op = storage?.FindById(story?.FileId);
				if (op != null) { op.CopyTo(stream); }
				_storyBox.LoadFile(stream, RichTextBoxStreamType.RichText);
			}
			// Nothing loaded (no story, no file, or empty text) means nothing to replace and
			// nothing is written.
			if (string.IsNullOrEmpty(_storyBox.Text)) { return; }
			_storyBox.Select(item.Index, item.Length);
			_storyBox.SelectedText = _replaceText ?? string.Empty;
			LiteDB.LiteDatabase dataspace = Data.Instance.StoriesDb;
			LiteDB.ILiteStorage<string> targetStorage = dataspace?.FileStorage;
			LiteDB.LiteFileInfo<string> lfi = targetStorage?.FindById(story?.FileId);
			// If the file is not found, fileStream is null, nothing is saved, and the edit is
			// discarded when the box is cleared.
			LiteDB.LiteFileStream<string> fileStream = lfi?.OpenWrite();
			try {
				if (fileStream != null)
				{
					_storyBox.SaveFile(fileStream, RichTextBoxStreamType.RichText);
					fileStream.Flush();
				}
			} finally {
				if (fileStream != null) { fileStream.Dispose(); }
			}
			_storyBox.Clear();
		}

		/// <summary>
		/// Match evaluator: leaves every hit unchanged except the one whose Index equals the row's
		/// recorded index.
		/// </summary>
		private static string getReplaceText(Match match, int index) => match.Index != index ? match.Value : _replaceText ?? string.Empty;

		/// <summary>
		/// Applies one row. Story rows are handled entirely by DoReplace. Every other row first
		/// gets its OriginalText rewritten and is then routed by the runtime type of OriginalItem
		/// and its Type key to one property setter. A Type key with no matching branch changes the
		/// row's OriginalText but not the model.
		/// </summary>
		private static void FindReplaceRow(FindReplaceItem item)
		{
			// A row that holds a Story with any other Type key is dropped without a change.
			if (item.OriginalItem is Story)
			{
				if (item.Type == nameof(Story)) { DoReplace(item); }
				return;
			}
			// Computed before the null check, so OriginalText is updated even when the row has no
			// item to write to.
			string text = getReplaceText(item);
			ObjectBase original = item.OriginalItem;
			if (original == null) { return; }

			if (original is MtDNASNP mtSnp)
			{
				if (item.Type == nameof(MtDNASNP.Difference)) { mtSnp.Difference = text; }
			}
			else if (original is YDNASNP ySnp)
			{
				if (item.Type == nameof(YDNASNP.RSID)) { ySnp.RSID = text; }
				else if (item.Type == nameof(YDNASNP.Position)) { ySnp.Position = text; }
				else if (item.Type == nameof(YDNASNP.Genotype)) { ySnp.Genotype = text; }
			}
			else if (original is AtDNASNP atSnp)
			{
				if (item.Type == nameof(AtDNASNP.RSID)) { atSnp.RSID = text; }
				else if (item.Type == nameof(AtDNASNP.Chromosome)) { atSnp.Chromosome = text; }
				else if (item.Type == nameof(AtDNASNP.Position)) { atSnp.Position = text; }
				else if (item.Type == nameof(AtDNASNP.Genotype)) { atSnp.Genotype = text; }
			}
			else if (original is YDNASTR yStr)
			{
				if (item.Type == nameof(YDNASTR.Marker)) { yStr.Marker = text; }
				else if (item.Type == nameof(YDNASTR.Repeats)) { yStr.Repeats = text; }
			}
			else if (original is AtDNASTR atStr)
			{
				if (item.Type == nameof(AtDNASTR.Marker)) { atStr.Marker = text; }
				else if (item.Type == nameof(AtDNASTR.Repeats)) { atStr.Repeats = text; }
			}
			else if (original is MtDNA mtDNA)
			{
				if (item.Type == nameof(DNATest.Name)) { mtDNA.Name = text; }
				else if (item.Type == nameof(DNATest.Description)) { mtDNA.Description = text; }
				else if (item.Type == nameof(MtDNA.Haplogroup)) { mtDNA.Haplogroup = text; }
				else if (item.Type == nameof(MtDNA.ReferenceSample)) { mtDNA.ReferenceSample = text; }
				else if (item.Type == nameof(MtDNA.FullSequence)) { mtDNA.FullSequence = text; }
			}
			else if (original is YDNA yDNA)
			{
				if (item.Type == nameof(DNATest.Name)) { yDNA.Name = text; }
				else if (item.Type == nameof(DNATest.Description)) { yDNA.Description = text; }
				else if (item.Type == nameof(YDNA.Haplogroup)) { yDNA.Haplogroup = text; }
			}
			else if (original is AtDNA atDNA)
			{
				if (item.Type == nameof(DNATest.Name)) { atDNA.Name = text; }
				else if (item.Type == nameof(DNATest.Description)) { atDNA.Description = text; }
			}
			else if (original is Author author)
			{
				if (item.Type == nameof(Author.Name)) { author.Name = text; }
				else if (item.Type == nameof(Author.LanguagePreference)) { author.LanguagePreference = text; }
			}
			else if (original is Place place)
			{
				if (item.Type == nameof(Place.Latitude)) { place.Latitude = text; }
				else if (item.Type == nameof(Place.Longitude)) { place.Longitude = text; }
				else if (item.Type == nameof(Place.Description)) { place.Description = text; }
			}
			else if (original is Association association)
			{
				if (item.Type == nameof(Association.Type)) { association.Type = text; }
			}
			else if (original is Address address)
			{
				if (item.Type == nameof(Address.Line1)) { address.Line1 = text; }
				else if (item.Type == nameof(Address.Line2)) { address.Line2 = text; }
				else if (item.Type == nameof(Address.Line3)) { address.Line3 = text; }
				else if (item.Type == nameof(Address.City)) { address.City = text; }
				else if (item.Type == nameof(Address.State)) { address.State = text; }
				else if (item.Type == nameof(Address.PostalCode)) { address.PostalCode = text; }
				else if (item.Type == nameof(Address.Country)) { address.Country = text; }
				else if (item.Type == nameof(Address.ContactName)) { address.ContactName = text; }
				else if (item.Type == nameof(Address.Phone)) { address.Phone = text; }
				else if (item.Type == nameof(Address.Fax)) { address.Fax = text; }
				else if (item.Type == nameof(Address.Email)) { address.Email = text; }
				else if (item.Type == nameof(Address.WWW)) { address.WWW = text; }
			}
			else if (original is FamilyProperties properties)
			{
				if (item.Type == nameof(FamilyProperties.Title)) { properties.Title = text; }
				else if (item.Type == nameof(FamilyProperties.Description)) { properties.Description = text; }
				else if (item.Type == nameof(FamilyProperties.Copyright)) { properties.Copyright = text; }
				else if (item.Type == nameof(FamilyProperties.LanguageOfText)) { properties.LanguageOfText = text; }
			}
			else if (original is Name name)
			{
				if (item.Type == nameof(Name.Names)) { name.Names = text; }
				else if (item.Type == nameof(Name.Nickname)) { name.Nickname = text; }
				else if (item.Type == nameof(Name.Prefix)) { name.Prefix = text; }
				else if (item.Type == nameof(Name.Suffix)) { name.Suffix = text; }
				else if (item.Type == nameof(Name.Surname)) { name.Surname = text; }
				else if (item.Type == nameof(Name.SurnamePrefix)) { name.SurnamePrefix = text; }
			}
			else if (original is Note note)
			{
				if (item.Type == nameof(Note.Text)) { note.Text = text; }
			}
			else if (original is Citation citation)
			{
				if (item.Type == nameof(Citation.Page)) { citation.Page = text; }
				else if (item.Type == nameof(Citation.CustomRole)) { citation.CustomRole = text; }
				else if (item.Type == nameof(Citation.Text)) { citation.Text = text; }
			}
			else if (original is SourceDataEvent dataEvent)
			{
				if (item.Type == nameof(SourceDataEvent.Place)) { dataEvent.Place = text; }
			}
			else if (original is CallNumber number)
			{
				if (item.Type == nameof(CallNumber.Number)) { number.Number = text; }
			}
			else if (original is Source source)
			{
				if (item.Type == nameof(Source.Abbreviation)) { source.Abbreviation = text; }
				else if (item.Type == nameof(Source.Author)) { source.Author = text; }
				else if (item.Type == nameof(Source.Publisher)) { source.Publisher = text; }
				else if (item.Type == nameof(Source.Text)) { source.Text = text; }
				else if (item.Type == nameof(Source.Title)) { source.Title = text; }
			}
			else if (original is Fact fact)
			{
				// Details is written only while the fact still passes the same test used during
				// the search.
				if (item.Type == nameof(Fact.Details))
				{
					if (FindReplaceHelper.HasSearchableDetails(fact)) { fact.Details = text; }
				}
				else if (item.Type == nameof(Fact.Cause)) { fact.Cause = text; }
				else if (item.Type == nameof(Fact.CustomFactTag)) { fact.CustomFactTag = text; }
				else if (item.Type == nameof(Fact.ResponsibleAgency)) { fact.ResponsibleAgency = text; }
				else if (item.Type == nameof(Fact.ReligiousAffiliation)) { fact.ReligiousAffiliation = text; }
			}
			else if (original is Repository repository)
			{
				if (item.Type == nameof(Repository.Title)) { repository.Title = text; }
			}
			else if (original is Task task)
			{
				if (item.Type == nameof(Task.TaskDescription)) { task.TaskDescription = text; }
				else if (item.Type == nameof(Task.TaskSummary)) { task.TaskSummary = text; }
			}
			else if (original is PackagedFile file)
			{
				// These keys must match the ones SearchMultimedia records, even though they name
				// properties of other types.
				if (item.Type == nameof(SourceDataEvent.Place)) { file.Properties.Place = text; }
				else if (item.Type == nameof(FamilyProperties.Title)) { file.Properties.Title = text; }
				else if (item.Type == nameof(FamilyProperties.Description)) { file.Properties.Description = text; }
			}
		}

		/// <summary>
		/// Applies the replacement to every given row, later matches within a field first.
		/// </summary>
		internal static void FindReplaceList(IEnumerable<FindReplaceItem> list, object replaceWith)
		{
			// A non-string replaceWith throws InvalidCastException; null is stored and later
			// treated as empty text.
			_replaceText = (string)replaceWith;
			List<FindReplaceItem> rows = list.ToList();
			// Descending Index keeps earlier offsets valid after a replacement changes a field's
			// length. Example: in "a cat and cat", replacing "cat" with "kitten" at Index 2 first
			// would move the second hit from 10 to 13, so the row recorded at 10 would no longer
			// match. Taking 10 first and then 2 gives "a kitten and kitten". The sorted copy is
			// built before the loop because rows change while it runs.
			foreach (FindReplaceItem row in rows.OrderByDescending(r => r.Index).ToList())
			{
				FindReplaceRow(row);
				// Story rows keep their excerpt because DoReplace reloads the story from storage
				// each time, so there is no shared text to pass on.
				if (row.OriginalItem is Story) { continue; }
				foreach (FindReplaceItem other in rows)
				{
					// Other rows for the same item and field get the updated text, so their own
					// Regex.Replace runs on the current value; because their indices are lower,
					// the offsets still point at their hits.
					if (other != row && other.OriginalItem == row.OriginalItem && other.Type == row.Type) { other.OriginalText = row.OriginalText; }
				}
			}
		}
	}
}

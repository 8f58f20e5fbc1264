/*
 * Serializes the in-memory family tree as indented, level-numbered records, part of the partial
 * GedcomWriter class. WriteHeader emits a single level-1 line and then hands a long run of
 * looked-up texts to LogInfo. WritePeople, WriteFamilies and WriteMedia each walk one collection
 * (people, familyLinks, formatterCache) and emit one top-level record per item. Cross-references
 * are resolved through the shared personXrefs and authorXrefs lookups, so those must already hold
 * every id referenced here.
 */
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using Caching;
using Localization3;
using StoryText;

namespace FamilyTreeExport2
{
	internal partial class GedcomWriter : System.IDisposable
	{
		#region Implementation

		/// <summary>
		/// Writes the header section.
		/// </summary>
		private void WriteHeader()
		{
			// Only this line goes through WriteIndentedLine; everything after it in this method is
			// passed to LogInfo rather than written out.
			WriteIndentedLine(1, (string)LookupText(52094));
			LogInfo(StringTable.cwao(52108));
			LogInfo((string)LookupText(52122));
			LogInfo(StringTable.cwao(52154));
			LogInfo((string)LookupText(52168));
			LogInfo((string)LookupText(52184));
			LogInfo((string)LookupText(52202));
			LogInfo((string)LookupText(52226));
			LogInfo(StringTable.cwao(52250));
			LogInfo((string)LookupText(52276));
			LogInfo((string)LookupText(52318));
			LogInfo((string)LookupText(52338));
			LogInfo((string)LookupText(52352));
			LogInfo((string)LookupText(52366));
			LogInfo((string)LookupText(52400));
			LogInfo(StringTable.cwao(52430));
			LogInfo((string)LookupText(52458));
			LogInfo((string)LookupText(52480));
			LogInfo(StringTable.cwao(52506));
			LogInfo((string)LookupText(52530));
			LogInfo((string)LookupText(52562));
			LogInfo((string)LookupText(45962));
			LogInfo((string)LookupText(52588));
			LogInfo((string)LookupText(52624));
			LogInfo((string)LookupText(52648));
			LogInfo((string)LookupText(52676));
			LogInfo(StringTable.cwao(52702));
			LogInfo((string)LookupText(52732));
			LogInfo((string)LookupText(52766));
			LogInfo((string)LookupText(52802));
			LogInfo((string)LookupText(52838));
			LogInfo((string)LookupText(52864));
			LogInfo((string)LookupText(52894));
			LogInfo((string)LookupText(52924));
			LogInfo((string)LookupText(52946));
			LogInfo((string)LookupText(52960));
			LogInfo((string)LookupText(52974));
			LogInfo((string)LookupText(52988));
			LogInfo((string)LookupText(53008));
			LogInfo((string)LookupText(53042));
			LogInfo((string)LookupText(53074));
			LogInfo(StringTable.cwao(53102));
			LogInfo((string)LookupText(53146));
			LogInfo((string)LookupText(53164));
			LogInfo((string)LookupText(53196));
			LogInfo((string)LookupText(53216));
			LogInfo((string)LookupText(53244));
			LogInfo((string)LookupText(53272));
			LogInfo((string)LookupText(53304));
			LogInfo((string)LookupText(53322));
			LogInfo((string)LookupText(53346));
		}

		/// <summary>
		/// Writes all people.
		/// </summary>
		private void WritePeople()
		{
			IEnumerable<Person> people = dataCollection.PeopleCollection;
			// People are emitted in ascending order of the integer key from
			// DelegateCache.Shared.GetTreeNumber, so record order follows that number rather than
			// the collection's own order.
			foreach (Person person in people.OrderBy<Person, int>(DelegateCache.Shared.GetTreeNumber))
			{
				// Each person record is opened with the xref mapped from the person's object id,
				// which is the same key used when other records point to this person.
				WriteField(StringTable.cwao(45880), (string)LookupKey(personXrefs, GetObjectId(person)));
				WritePrivacy(1, person.Privacy, null);
				// The primary name is written first; the loop below skips whichever name has the
				// primary name's id, so it appears exactly once.
				WriteName((Name)GetPrimaryName(person), 1);
				foreach (Name name in person.Names.Names)
				{
					if (name.Id != (string)GetObjectId(GetPrimaryName(person)))
					{
						WriteName(name, 1);
					}
				}
				WriteSexLabel(person);
				WriteFacts(person);
				WriteFactsWithChildFamilies(person);
				WriteChildFamilies(person);
				WriteSpouseFamilies(person);
				foreach (string author in person.Authors)
				{
					WriteEntry(1, StringTable.cwao(45974), ((KeyedStringCache)authorXrefs).GetOrFormat(author));
				}
				foreach (Association association in person.Associations)
				{
					// With no linked person id, the association cannot point to a person record,
					// so fallbackText stands in for the xref and the associate's name is written
					// beneath it at level 2.
					if (IsBlank(GetAssociationPersonId(association)))
					{
						WriteEntry(1, (string)LookupText(53372), (string)fallbackText);
						WriteNamedValue(2, (string)LookupText(53384), (string)GetAssociationPersonName(association), false, null);
					}
					else
					{
						WriteEntry(1, StringTable.cwao(53372), (string)LookupKey(personXrefs, GetAssociationPersonId(association)));
					}
					// Role, notes and citations are written at level 2 in both branches, nesting
					// them under whichever level-1 entry was just written.
					WriteRole(2, GetAssociationRole(association), (string)GetCustomRole(association));
					WriteNoteCollection(2, (NoteCollection)GetAssociationNotes(association));
					WriteCitations(2, (CitationCollection)GetAssociationCitations(association));
				}
				foreach (string alias in person.Aliases)
				{
					WriteEntry(1, StringTable.cwao(53400), (string)LookupKey(personXrefs, alias));
				}
				foreach (string interest in person.AncestralInterests)
				{
					// Ancestral and descendant interests are resolved through authorXrefs, not
					// personXrefs.
					WriteEntry(1, (string)LookupText(53412), (string)LookupKey(authorXrefs, interest));
				}
				foreach (string interest in person.DescendantInterests)
				{
					WriteEntry(1, (string)LookupText(53424), (string)LookupKey(authorXrefs, interest));
				}
				WriteCustomIds(1, (string)GetObjectId(person), person.CustomIds, true, true, true);
				WriteDateWithNotes(1, GetLastSaved(person), (NoteCollection)GetLastSavedNotes(person));
				WriteDateIfPresent(1, GetCreated(person));
				// The story is combined with the value from LookupText(19960), and the same value
				// is later set as the note's format and passed when reading annotations.
				string story = (string)CombineValues(GetStory(person), LookupText(19960));
				if (!IsBlank(story))
				{
					// A single note holding the flattened story is written first, followed by a
					// level-2 marker value under it. The collection is then cleared and reused for
					// the annotations read back from the story, giving two separate note groups.
					NoteCollection notes = new NoteCollection();
					Note note = new Note();
					SetFlatNoteText(note, story);
					SetFlatNoteFormat(note, LookupText(19960));
					notes.Add(note);
					WriteNoteCollection(1, notes);
					WriteNamedValue(2, (string)LookupText(53436), (string)LookupText(53458), false, null);
					notes.Clear();
					IEnumerable<string> annotations = StoryConverter.ReadStoryAnnotations(GetStory(person), LookupText(19960));
					notes.AddRange(annotations.Select<string, Note>(DelegateCache.Shared.CreateNote));
					WriteNoteCollection(1, notes);
				}
				WriteNoteCollection(1, (NoteCollection)GetPersonNotes(person));
				WriteCitations(1, person.Citations);
				WriteMultimedia(person);
				WriteDnaSections(person);
				// When GetIsEndOfTree is false the value passed is null.
				WriteNamedValue(1, (string)LookupText(53474), GetIsEndOfTree(person) ? (string)LookupText(38596) : null, false, null);
			}
		}

		/// <summary>
		/// Writes all family units.
		/// </summary>
		private void WriteFamilies()
		{
			// Each family link becomes one record keyed by its own Id. Spouse and child links are
			// always written, but custom ids and the saved and created dates depend on the link
			// having a relationship object.
			foreach (FamilyLink familyLink in ((Dictionary<string, FamilyLink>)familyLinks).Values)
			{
				WriteField((string)LookupText(45916), familyLink.Id);
				if (GetRelationship(familyLink) != null)
				{
					// GetRelationship is cast to ObjectBase here and to SpouseLink further down,
					// so the relationship object is expected to be usable as both.
					WriteCustomIds(1, ((ObjectBase)GetRelationship(familyLink)).Id, ((ObjectBase)GetRelationship(familyLink)).CustomIds, true, true, true);
				}
				WriteSpouseRecord(familyLink);
				WriteChildLinks(familyLink);
				if (GetRelationship(familyLink) != null)
				{
					WriteDateWithNotes(1, GetRelationLastSaved(familyLink), ((SpouseLink)GetRelationship(familyLink)).LastSavedNotes);
					WriteDateIfPresent(1, GetRelationCreatedDate(familyLink));
				}
			}
		}

		/// <summary>
		/// Writes all independent multimedia objects.
		/// </summary>
		private void WriteMedia()
		{
			foreach (MediaEntry mediaEntry in formatterCache.Values)
			{
				// Levels rise from 1 to 4 across these lines, so each value is nested under the
				// previous one rather than all sitting under the record.
				WriteField((string)LookupText(46198), (string)GetItemKey(mediaEntry));
				WritePrivacy(1, (Privacy)GetPrivacy(mediaEntry), null);
				WriteNamedValue(1, (string)LookupText(46670), (string)GetItemTag(mediaEntry), false, null);
				WriteNamedValue(2, (string)LookupText(46658), mediaEntry.Format, false, null);
				WriteNamedValue(3, (string)LookupText(53502), (string)GetItemMultimediaType(mediaEntry), false, null);
				WriteNamedValue(4, StringTable.cwao(53384), (string)GetItemGroup(mediaEntry), false, null);
				// Every format entry repeats the same nested pattern one level deeper, starting at
				// level 2 with its caption.
				foreach (MediaRecord mediaRecord in mediaEntry.GetFormatEntries())
				{
					WriteNamedValue(2, StringTable.cwao(53514), mediaRecord.GetCaption(), false, null);
					WriteNamedValue(3, StringTable.cwao(46658), (string)GetFormat(mediaRecord), false, null);
					WriteNamedValue(4, (string)LookupText(53502), mediaRecord.MultimediaType, false, null);
					WriteNamedValue(5, (string)LookupText(53384), (string)GetFormatTag(mediaRecord), false, null);
				}
				WriteNamedValue(2, (string)LookupText(39646), (string)GetTitle(mediaEntry), false, null);
				WriteCustomDate(2, mediaEntry.Date, (string)LookupText(53526));
				double? rating = mediaEntry.Rating;
				// A null rating fails the > 0 comparison and yields null, as does zero or a
				// negative value. Otherwise the rating is scaled by 5, e.g. 0.6 gives 3 and 0.5
				// gives "2.5"; the text comes from the current culture's ToString.
				string ratingText = rating > 0d ? (rating * 5d).ToString() : null;
				WriteNamedValue(2, StringTable.cwao(53550), ratingText, false, null);
				WriteNamedValue(2, (string)LookupText(53578), (string)GetLocation(mediaEntry), false, null);
				WriteCustomIds(1, mediaEntry.Id, mediaEntry.GetUniqueIds(), true, true, true);
				WriteNoteCollection(1, (NoteCollection)GetNotes(mediaEntry));
				WriteCitations(1, (CitationCollection)GetCitations(mediaEntry));
				WriteDateWithNotes(1, GetCreatedTime(mediaEntry), (NoteCollection)GetMediaNotes(mediaEntry));
				WriteDateIfPresent(1, GetItemCreated(mediaEntry));
			}
		}
		#endregion
	}
}

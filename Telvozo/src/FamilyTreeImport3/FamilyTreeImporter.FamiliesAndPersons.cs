/*
 * Turns imported family and person records into the people and relationships held in pendingState.
 * LoadFamilies walks every family record, finds its father and mother through RecordKeys and the
 * people collection, creates placeholder parents when the family carries any data, then adds one
 * partnership and parent-child links for each child that can be found. CreatePerson builds a
 * single Person from a person record, covering sex, living flag, names, facts, story note, links,
 * citations and address facts. Parents and children are matched only when RecordKeys maps their
 * ids and the people collection already holds them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Values;
using Telvozo.MyFamilyTree;
using CollectionUtilities;
using DistanceCalculators;
using FileIo2;
using Localization3;
using ChildRecord = Records.DataContext.Child;
using FamilyRecord = Records.DataContext.Family;
using NameRecord = Records.DataContext.Name;
using PersonRecord = Records.DataContext.Person;
using CollectionExtensions = CollectionUtilities.CollectionExtensions;

namespace FamilyTreeImport3
{
	internal partial class FamilyTreeImporter
	{
		private static void LoadFamilies()
		{
			// Each family is handled on its own, with a new ChildContext bound to it so the child
			// filter below can test membership.
			foreach (KeyValuePair<long, FamilyRecord> entry in families)
			{
				var childContext = new ChildContext();
				childContext.Family = entry.Value;
				FamilyRecord family = childContext.Family;

				var facts = new List<Fact>();
				AddEventFacts(GetFamilyKey(family), 1L, facts);
				TextValue familyNote = GetFamilyNote(family);
				var note = (Note)GetRoleValue(familyNote.Value);

				// if the parents are unknown, look them up only when they exist
				Person father = null;
				string fatherKey;
				// A zero id means no father is recorded, and an id missing from RecordKeys or from
				// the collection leaves father null.
				if (family.FatherId != 0L && RecordKeys.TryGetValue(GetFamilyLinkId(family), out fatherKey))
				{
					father = ((DataCollection)pendingState).PeopleCollection.Find(fatherKey, null);
				}

				Person mother = null;
				string motherKey;
				if (GetFamilyCount(family) != 0L && RecordKeys.TryGetValue(GetFamilyCount(family), out motherKey))
				{
					mother = ((DataCollection)pendingState).PeopleCollection.Find(motherKey, null);
				}

				// Only child records accepted by IsChildInFamily for this family are kept.
				List<ChildRecord> children = FamilyTreeImporter.children.Values.Where(childContext.IsChildInFamily).ToList();

				var mediaFiles = new HashSet<string>();
				CollectMediaFileNames(GetFamilyKey(family), 1L, mediaFiles);

				var citations = new CitationCollection();
				SetRoleLink(GetFamilyKey(family), 1L, citations);

				// Each address found for the family becomes a family-level fact, tagged with the
				// same string that CreatePerson uses for address facts.
				foreach (Address address in FindAddressesInRange(family.FamilyId, 4L))
				{
					var addressFact = new Fact();
					addressFact.IsFamily = true;
					SetFactTag(addressFact, LookupString(37314));
					SetFactAddress(addressFact, address);
					facts.Add(addressFact);
				}

				// hasData controls whether missing parents are invented. For example, a family
				// with no parent ids but one child gets a male and a female placeholder, while a
				// family with nothing attached gets none.
				bool hasData = facts.Any() || children.Any() || mediaFiles.Any() || citations.Citations.Any() || !IsNullOrEmpty(GetFlatNoteText(note));

				if (father == null && hasData)
				{
					father = (Person)CreatePersonWithEmptyName();
					father.Biology.Sex = Sex.Male;
					((DataCollection)pendingState).PeopleCollection.AddWithoutUpdate(father);
				}

				if (mother == null && hasData)
				{
					mother = Person.NewPersonWithEmptyName();
					SetBiologySex(GetPersonBiology(mother), Sex.Female);
					((DataCollection)pendingState).PeopleCollection.AddWithoutUpdate(mother);
				}

				// With no data and a missing parent, the family is dropped without any partnership
				// or child links.
				if (mother == null || father == null)
					continue;

				SpouseRelationshipType relationshipType = SpouseRelationshipType.Marriage;
				SpouseRelationshipStatus status;
				// The partnership status is worked out from the family's facts.
				FamilyTreeWriter.GetRelationshipStatus(facts, false, false, null, out status);

				// Only the first matching fact gets its tag rewritten to the formatted Marriage
				// type.
				Fact marriageFact = facts.FirstOrDefault(DelegateCache.Instance.IsFactTagMatch);
				if (marriageFact != null)
				{
					marriageFact.Tag = (string)FormatSpouseRelationship(relationshipType);
				}

				ToDateTime(GetFamilyRatio(family));

				FamilyTreeWriter.AddPartnership(pendingState, father, mother, status, facts, mediaFiles, new Note[] { note }, citations.Citations, null, null, null, null, null, null, null, null, null, null);

				// Children are sorted by GetChildOwnerKey so their links are added in a fixed
				// order.
				foreach (ChildRecord child in children.OrderBy(DelegateCache.Instance.GetChildOwnerKey))
				{
					// Children with a zero id, no key, or no person in the collection are skipped
					// without error.
					if (child.ChildId == 0L)
						continue;

					string childKey;
					if (!RecordKeys.TryGetValue(child.ChildId, out childKey))
						continue;

					Person childPerson = ((DataCollection)pendingState).PeopleCollection.Find(childKey, null);
					if (childPerson == null)
						continue;

					// Each parent's modifier and label are parsed from that parent's own relation
					// field, while both links share the same start date.
					var (fatherModifier, fatherLabel) = ParseParentChildModifier(child.RelFather);
					var (motherModifier, motherLabel) = ParseParentChildModifier(GetChildId(child));
					DateTime startDate = ToDateTime(GetChildValue(child));

					FamilyTreeWriter.AddParentChild(pendingState, father, childPerson, fatherModifier, fatherLabel, startDate, null);
					FamilyTreeWriter.AddParentChild(pendingState, mother, childPerson, motherModifier, motherLabel, startDate, null);
				}
			}
		}

		private static Person CreatePerson(object record)
		{
			var personContext = new PersonContext();
			personContext.Person = (PersonRecord)record;

			var person = (Person)CreatePersonWithEmptyName();
			// The indexer throws if the person's id has no entry in RecordKeys, so the key map must be
			// filled before people are created.
			SetObjectId(person, RecordKeys[GetPersonId(personContext.Person)]);

			// Sex code 0 maps to male, 1 to female, and any other value to unknown.
			long sex = GetPersonSex(personContext.Person);
			if (sex == 0L)
			{
				SetBiologySex(person.Biology, Sex.Male);
			}
			else if (sex == 1L)
			{
				SetBiologySex(GetPersonBiology(person), Sex.Female);
			}
			else
			{
				((Biology)GetPersonBiology(person)).Sex = Sex.Unknown;
			}

			SetPersonIsLiving(person, GetPersonIsLiving(personContext.Person));

			List<KeyValuePair<long, NameRecord>> names = FamilyTreeImporter.names.Where(personContext.IsNameOfPerson).ToList();
			// If no name is primary, the default pair's Value is null, so primaryName is null.
			NameRecord primaryName = names.FirstOrDefault(DelegateCache.Instance.IsPrimaryName).Value;
			foreach (KeyValuePair<long, NameRecord> name in names)
			{
				// The primary name record fills the existing PrimaryName, and every other record
				// is appended as a new Name.
				if (GetNameKey(name.Value) == primaryName?.NameId)
				{
					MapNameRecord(name.Value, person.PrimaryName, person);
				}
				else
				{
					var otherName = new Name();
					AddRelation(name.Value, otherName, person);
					((NameCollection)GetPersonNames(person)).Add(otherName);
				}
			}

			var facts = new List<Fact>();
			AddEventFacts(GetPersonId(personContext.Person), 0L, facts);
			// Facts are consolidated for two tags and given default text before they replace the
			// person's fact list.
			FactValidator.ConsolidateFacts(facts, LookupString(37236), true);
			FactValidator.ConsolidateFacts(facts, LookupString(37248), true);
			FactValidator.ApplyDefaultText(facts, StringTable.GetString(13512));
			CollectionExtensions.ReplaceAll((ICollection<Fact>)GetPersonFacts(person), facts);
			ResetPersonState(person);

			TextValue note = GetPersonNote(personContext.Person);
			// A blank or whitespace note leaves the story untouched.
			if (!IsNullOrWhiteSpace(note.Value))
			{
				object storyImport = GetStoryImport(GetPersonStory(person));
				SetFlatNoteText(storyImport, LookupAbbreviation(note.Value));
				SetFlatNoteFormat(GetStoryImport(person.Story), StringTable.GetString(14098));
			}

			AddLink(GetPersonId(personContext.Person), 0L, person);
			SetRoleLink(GetPersonId(personContext.Person), 0L, GetPersonCitations(person));

			List<Address> addresses = FindAddressesInRange(GetPersonId(personContext.Person), 0L).ToList();
			int addressIndex = 0;
			// Only the first address fact is primary, so with three addresses the flags come out
			// true, false, false.
			if (addresses.Any())
			{
				foreach (Address address in addresses)
				{
					var addressFact = new Fact() { Tag = (string)LookupString(37314) };
					SetFactAddress(addressFact, address);
					addressFact.IsPrimary = addressIndex++ == 0;
					((ICollection<Fact>)GetPersonFacts(person)).Add(addressFact);
				}
			}

			// The last-saved time comes from the record's UtcModDate.
			SetLastSaved(person, ToDateTime(personContext.Person.UtcModDate));
			return person;
		}
	}
}

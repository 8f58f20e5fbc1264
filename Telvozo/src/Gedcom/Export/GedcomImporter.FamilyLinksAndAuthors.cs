/*
 * Turns parsed GEDCOM records into tree data: individual records become people, family records
 * become spouse and parent-child links, and agent records become authors. All methods read and
 * write shared static state (families, individualRecords, personIdMap, dataCollection).
 * LinkFamilies finds children through personIdMap and PeopleCollection and skips any it cannot
 * find, so individuals must be added before families are linked. CreateAuthor takes a plain object
 * and casts it to an agent record, so any other type makes that cast throw.
 */
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using FileIo2;
using Genealogy3;

namespace Gedcom.Export
{
	internal partial class GedcomImporter : global::Core.GedcomImporter<global::Core.Contexts.SpacedTextParser>
	{
		/// <summary>
		/// For each family, first resolves or fills in the two spouses, then builds a spouse link
		/// when both exist, then attaches every resolvable child to whichever parents are present.
		/// </summary>
		private static void LinkFamilies()
		{
			foreach (GedcomFile.FamilyRecord family in families.Values)
			{
				EventFilter filter = new EventFilter();
				filter.Family = family;

				// The same id names the spouse link and is passed to AddChildToParents later,
				// which ties each child to this couple's link.
				string spouseLinkId = LookupOrUnknown(family.Id, NoteTags);
				Person husband = (Person)GetNotesByKey(GetLinkOwner(GetHusband(family)));
				Person wife = (Person)GetNotesByKey(GetLinkOwner(GetWife(family)));

				// When exactly one spouse resolves and IsNotesEmpty holds, a nameless placeholder
				// of the other sex is created so the couple can still be linked. At most one of
				// these two branches runs, because the first one makes the husband non-null.
				if (husband == null && wife != null && IsNotesEmpty(family))
				{
					husband = (Person)CreateNamelessPerson();
					SetBiologySex(GetPersonBiology(husband), Sex.Male);
					((DataCollection)dataCollection).PeopleCollection.AddWithoutUpdate(husband);
				}

				if (wife == null && husband != null && IsNotesEmpty(family))
				{
					wife = (Person)CreateNamelessPerson();
					wife.Biology.Sex = Sex.Female;
					((DataCollection)dataCollection).PeopleCollection.AddWithoutUpdate(wife);
				}

				if (husband != null && wife != null)
				{
					SpouseLink spouseLink = new SpouseLink();
					SetObjectId(spouseLink, spouseLinkId);

					// Each spouse's notes come from the family-link annotation on that spouse's
					// own individual record. They are kept apart from the family's notes and
					// handed to AddSpouses separately.
					NoteCollection husbandNotes = new NoteCollection();
					if (!string.IsNullOrEmpty((string)GetLinkOwner(GetHusband(family)))
						&& individualRecords.TryGetValue(((GedcomFile.Link)GetHusband(family)).Href, out GedcomFile.IndividualRecord husbandRecord))
					{
						GedcomFile.Annotation husbandFamilyLink = husbandRecord.ThoughtToBe.FirstOrDefault(filter.MatchesRecordFamily);
						ReadNotes(husbandFamilyLink?.Notes, husbandNotes);
						ReadNotesByLink(husbandFamilyLink?.Attribution, husbandNotes);
					}

					NoteCollection wifeNotes = new NoteCollection();
					if (!string.IsNullOrEmpty((string)GetLinkOwner(GetWife(family)))
						&& individualRecords.TryGetValue((string)GetLinkOwner(GetWife(family)), out GedcomFile.IndividualRecord wifeRecord))
					{
						GedcomFile.Annotation wifeFamilyLink = wifeRecord.ThoughtToBe.FirstOrDefault(filter.MatchesRecordId);
						ReadNotes(wifeFamilyLink?.Notes, wifeNotes);
						ReadNotesByLink(wifeFamilyLink?.Attribution, wifeNotes);
					}

					// Events, negated events and ordinances are gathered in this local list and
					// then added to the link's facts. This has to happen before ImportFacts, which
					// derives the relationship status from spouseLink.Facts.
					List<Fact> facts = new List<Fact>();
					SetSpouseLinkPrivacy(spouseLink, RunImportPrivacy(GetFamilyChildren(family)));
					ReadCustomIds(family.DissolvedMarriages, spouseLink.CustomIds);
					ImportLinkIds(family.UserReferences, spouseLink.Authors, AuthorLookup);
					ImportAssociations(family.Associations, spouseLink.Associations);
					ImportCitations(family.Citations, GetSpouseLinkCitations(spouseLink));
					ReadNotes(family.Notes, GetRelationshipNotes(spouseLink));
					ReadNotesByLink(family.Attribution, GetRelationshipNotes(spouseLink));
					ImportMediaLinks(family.Multimedia, spouseLink.Multimedia, null);
					RunImportChangeRecord(GetFamilyEvents(family), spouseLink, GetSpouseLastSavedNotes(spouseLink));
					AddLinkEntry(GetFamilyFacts(family), spouseLink);
					ImportEvents(family.Facts, facts, (string)GetObjectId(husband), (string)GetObjectId(wife));
					ImportNegatedEvents(family.Children, facts, (string)GetObjectId(husband), (string)GetObjectId(wife));
					ImportOrdinances(family.Marriages, facts);
					CollectionUtilities.CollectionExtensions.AddRange<Fact>((ICollection<Fact>)GetSpouseLinkFacts(spouseLink), facts);

					FamilyTreeWriter.ImportFacts(spouseLink.Facts, false, false, GetNodeTags(GetIndexMun(family)), out SpouseRelationshipStatus relationshipStatus);
					FamilyTreeWriter.AddSpouses(dataCollection, husband, wife, relationshipStatus, spouseLink, husbandNotes.Notes, wifeNotes.Notes);
				}

				// Runs even when no spouse link was made, so single-parent families still get
				// their children attached.
				foreach (GedcomFile.Link childLink in family.ParentAssociations)
				{
					// A child is skipped silently when its id has no mapping or no person was
					// added for it.
					if (!personIdMap.TryGetValue((string)GetLinkOwner(childLink), out string childId))
						continue;

					Person child = ((DataCollection)dataCollection).PeopleCollection.Find(childId, null);
					if (child == null)
						continue;

					List<GedcomFile.Event> childEvents = null;
					GedcomFile.TaskRecord familyLink = null;
					if (individualRecords.TryGetValue((string)GetLinkOwner(childLink), out GedcomFile.IndividualRecord childRecord))
					{
						childEvents = childRecord.Facts.Where(filter.MatchesEventFamily2).ToList();
						familyLink = childRecord.Private.FirstOrDefault(filter.MatchesLinkId);
					}

					ParentChildLink parentChildLink = new ParentChildLink();
					ReadNotes(familyLink?.Notes, GetRelationshipNotes(parentChildLink));
					ReadNotesByLink(familyLink?.Attribution, GetRelationshipNotes(parentChildLink));

					// The status and modifier parsed from the child's family link start out the
					// same for both parents. Child events found by the filter may then override
					// them, with adoption checked first, then birth, then sealing.
					var (childStatus, childStatusText) = ParseFamilyChildStatus(familyLink?.Status);
					var (modifier, modifierText) = ParseParentChildModifier(familyLink?.Ref);
					ParentChildModifier motherModifier = modifier;
					string motherModifierText = modifierText;
					ParentChildModifier fatherModifier = modifier;
					string fatherModifierText = modifierText;

					bool hasAdoption = childEvents != null && childEvents.Any(filter.IsFamilyEvent);
					bool hasBirth = childEvents != null && childEvents.Any(filter.IsFamilyEventTag);
					bool hasSealing = childEvents != null && childEvents.Any(filter.IsLinkedFamily);

					if (hasAdoption)
					{
						// Only an adoption event that names who adopted can give each parent its
						// own modifier and text. Otherwise both parents become Adopted and keep
						// the parsed text.
						GedcomFile.TypeCode adoptedBy = childEvents.FirstOrDefault(filter.IsTaggedEvent)?.Child;
						if (adoptedBy != null)
						{
							(fatherModifier, motherModifier, fatherModifierText, motherModifierText) = ReadParentChildModifiers(adoptedBy);
						}
						else
						{
							motherModifier = ParentChildModifier.Adopted;
							fatherModifier = ParentChildModifier.Adopted;
						}
					}
					else if (hasBirth)
					{
						motherModifier = ParentChildModifier.Natural;
						fatherModifier = ParentChildModifier.Natural;
					}
					else if (hasSealing)
					{
						motherModifier = ParentChildModifier.Sealing;
						fatherModifier = ParentChildModifier.Sealing;
					}

					// Only the two-parent call carries the spouse link id, the child status and
					// the parent-child notes. The single-parent calls drop all three.
					if (wife != null && husband != null)
					{
						FamilyTreeWriter.AddChildToParents(
							dataCollection,
							spouseLinkId,
							husband,
							wife,
							child,
							fatherModifier,
							motherModifier,
							fatherModifierText,
							motherModifierText,
							null,
							null,
							childStatus,
							childStatusText,
							((NoteCollection)GetRelationshipNotes(parentChildLink)).Notes);
					}
					else if (wife != null)
					{
						FamilyTreeWriter.AddChildToParent(dataCollection, wife, child, motherModifier, motherModifierText, null, null);
					}
					else if (husband != null)
					{
						FamilyTreeWriter.AddChildToParent(dataCollection, husband, child, fatherModifier, fatherModifierText, null, null);
					}
				}
			}
		}

		/// <summary>
		/// Converts every individual record into a person and adds it with Add, unlike the
		/// placeholder spouses, which use AddWithoutUpdate.
		/// </summary>
		private static void AddIndividuals()
		{
			foreach (GedcomFile.IndividualRecord record in individualRecords.Values)
			{
				Person person = (Person)RunReadPerson(record);
				((DataCollection)dataCollection).PeopleCollection.Add(person);
			}
		}

		/// <summary>
		/// Builds an Author from an agent record: its id comes from AuthorLookup, followed by its
		/// name, languages, address, media, notes, custom ids and change record. The author is
		/// marked primary when the agent's id equals the Lang value of the current record, which
		/// must be a FileHeader or the cast throws.
		/// </summary>
		private static Author CreateAuthor(object agent)
		{
			GedcomFile.AgentRecord record = (GedcomFile.AgentRecord)agent;
			Author author = new Author();

			SetObjectId(author, LookupOrUnknown(record.Id, AuthorLookup));
			SetAuthorName(author, GetAuthorRecordName(agent));
			CollectionUtilities.CollectionExtensions.AddRange<string>(author.Languages, record.Languages);
			ImportAddress(record.Address, record.AlternateNames, record.Jurisdictions, record.SameAs, record.OrganizedNames, author.Address);
			ImportMediaLinks(record.Multimedia, author.Multimedia, null);
			ReadNotes(record.Notes, GetAuthorNotes(author));
			ReadNotesByLink(record.Attribution, GetAuthorNotes(author));
			ReadCustomIds(record.BranchStatus, author.CustomIds);
			AddLinkEntry(GetAuthorNdq(agent), author);
			RunImportChangeRecord(GetPlaceLinks(agent), author, GetAuthorLastSavedNotes(author));

			if (AreStringsEqual(GetAuthorRecordId(agent), ((GedcomFile.FileHeader)CurrentRecord).Lang))
				author.IsPrimary = true;

			return author;
		}
	}
}

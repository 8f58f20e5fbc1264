/*
 * Imports parsed genealogy records into the shared data collection, using static state (record
 * dictionaries, ID maps and the data collection) shared with the other parts of RecordReader.
 * ImportPeople maps every individual into a Person, and ImportFamilies later finds those people
 * again, so people must already be in the collection before families are read. For each family,
 * ImportFamilies makes sure both spouses exist, builds a SpouseLink with its notes, IDs,
 * citations, media and facts, and hands it to FamilyTreeWriter. It then links each resolvable
 * child to the spouses. Each parent's modifier comes from the child's own events or from the child
 * link.
 */
namespace FamilyTreeExport
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Telvozo.MyFamilyTree;
    using Gedcom5 = Gedcom2.Gedcom5;

    /// <summary>
    /// Reads the parsed family and person records into the data collection.
    /// </summary>
    internal partial class RecordReader : Core.GedcomImporter<Core.Contexts.SpacedTextParser>
    {
        // -------------------- READ DATA --------------------

        /// <summary>
        /// Read spouses, custom IDs, multimedia, facts, notes and children.
        /// </summary>
        private static void ImportFamilies()
        {
            // Each family is handled on its own, and nothing from one pass carries into the next.
            foreach (Gedcom5.Family2 family in familiesById.Values)
            {
                // A new filter per family, so its predicate methods below work with this family
                // set.
                EventFilterClosure filter = new EventFilterClosure();
                filter.Family = family;

                // The family ID goes through familyIdMap, and ResolveIdOrDefault decides the value
                // when there is no mapping.
                string familyId = ResolveIdOrDefault(GetFamilyId(family), familyIdMap);
                // Either spouse can come back null, and which of them is null picks the branch
                // below.
                Person husband = FindPerson(GetFamilyHusband(family));
                Person wife = FindPerson(GetFamilyWife(family));

                // Missing spouse
                if (husband == null && wife != null && HasRecordContent(family))
                {
                    // A placeholder is only made when exactly one spouse is known and the family
                    // has content. It gets the missing spouse's sex and is added with
                    // AddWithoutUpdate.
                    husband = (Person)CreateEmptyPerson();
                    ((Biology)GetPersonBiology(husband)).Sex = Sex.Male;
                    ((DataCollection)dataCollection).PeopleCollection.AddWithoutUpdate(husband);
                }
                else if (husband != null && wife == null && RunHasRecordContent(family))
                {
                    wife = (Person)CreateEmptyPerson();
                    SetBiologySex(wife.Biology, Sex.Female);
                    ((DataCollection)dataCollection).PeopleCollection.AddWithoutUpdate(wife);
                }

                // SpouseLink
                if (husband != null && wife != null)
                {
                    // The spouse link reuses the resolved family ID as its own ID.
                    SpouseLink spouseLink = new SpouseLink() { Id = familyId };

                    // Per-spouse notes come from the first alias of that spouse's individual
                    // record that the filter accepts. With no match, null notes are passed to
                    // ConvertNotes.
                    NoteCollection husbandNotes = new NoteCollection();
                    if (!IsEmptyText(family.Husband) && individualsById.TryGetValue((string)GetFamilyHusband(family), out Gedcom5.Individual husbandRecord))
                    {
                        Gedcom5.Alias husbandAlias = husbandRecord.GetAliases().FirstOrDefault(filter.MatchesSourceChangeId);
                        ConvertNotes(husbandAlias?.Notes, husbandNotes);
                    }

                    NoteCollection wifeNotes = new NoteCollection();
                    if (!IsEmptyText(GetFamilyWife(family)) && individualsById.TryGetValue((string)GetFamilyWife(family), out Gedcom5.Individual wifeRecord))
                    {
                        Gedcom5.Alias wifeAlias = wifeRecord.GetAliases().FirstOrDefault(filter.MatchesSourceChangeFamily);
                        ConvertNotes(wifeAlias?.Notes, wifeNotes);
                    }

                    // Privacy is built from the restriction value together with the private and
                    // read-only flags.
                    spouseLink.Privacy = ConvertPrivacy(family.GetRestriction(), GetFamilyIsPrivate(family), GetFamilyIsReadOnly(family));
                    ConvertUniqueIds(family.GetObjectLinks(), spouseLink.CustomIds);
                    AddMappedIdsToCollection(family.GetEventNames(), spouseLink.Authors, authorIdMap);
                    ConvertCitations(family.Citations, GetSpouseCitations(spouseLink));
                    ConvertNotes(family.Notes, GetRelationshipNotes(spouseLink));
                    ConvertMultimediaLinks(family.Multimedia, spouseLink.Multimedia);
                    ApplyRecordDate(GetFamilyUnitKey(family), spouseLink, spouseLink.LastSavedNotes);

                    // Facts
                    List<Fact> facts = new List<Fact>();
                    // Facts are gathered in a fixed order: converted events, then ordinances, then
                    // the marriage-year fact, then one fact per address.
                    ConvertEvents(family.Facts, facts, (string)GetObjectBaseId(husband), wife.Id);
                    ConvertOrdinances(family.GetOrdinances(), facts);
                    CollectionUtilities.CollectionExtensions.AddRange(spouseLink.Facts, facts);

                    // A marriage fact is only added when a year is present, and that year is
                    // stored in NumberDetails.
                    int? marriageYear = family.GetMarriageYear();
                    if (marriageYear.HasValue)
                    {
                        Fact marriageFact = new Fact();
                        SetFactTag(marriageFact, CreateFromIndex(43472));
                        SetFactIsFamily(marriageFact, true);
                        marriageFact.NumberDetails = family.GetMarriageYear();
                        ((Collection<Fact>)GetSpouseFacts(spouseLink)).Add(marriageFact);
                    }

                    // Addresses to Facts
                    foreach (Gedcom5.Address familyAddress in family.GetAddresses())
                    {
                        Address address = new Address();
                        // Each family address is wrapped in its own family fact, so two addresses
                        // give two facts.
                        ConvertAddress(familyAddress, null, null, null, null, address);
                        Fact addressFact = new Fact();
                        SetFactTag(addressFact, CreateFromIndex(37314));
                        SetFactIsFamily(addressFact, true);
                        addressFact.Address = address;
                        ((Collection<Fact>)GetSpouseFacts(spouseLink)).Add(addressFact);
                    }

                    // The status is resolved from the facts collected so far, so it has to run
                    // after every fact is added. The not-married flag and the family status also
                    // feed into it.
                    FileIo2.FamilyTreeWriter.ResolveSpouseStatus(spouseLink.Facts, GetFamilyNotMarried(family), false, GetFamilyStatus(family), out SpouseRelationshipStatus status);
                    // Both spouses' alias notes go to the writer along with the finished link.
                    FileIo2.FamilyTreeWriter.AddSpouseLink(dataCollection, husband, wife, status, spouseLink, husbandNotes.Notes, wifeNotes.Notes);
                }

                // Children
                foreach (Gedcom5.ChildLink childLink in family.GetChildLinks())
                {
                    // A child reference missing from personIdMap is skipped without error.
                    if (!personIdMap.TryGetValue((string)GetChildLink(childLink), out string personId))
                    {
                        continue;
                    }
                    // A child ID that maps but isn't in the people collection is also skipped.
                    Person child = ((DataCollection)dataCollection).PeopleCollection.Find(personId, null);
                    if (child == null)
                    {
                        continue;
                    }

                    // With no individual record for the child, these stay null. The three checks
                    // below are then false, and the child-link flags decide the modifiers.
                    List<Gedcom5.Event> childEvents = null;
                    Gedcom5.FamilyLink familyLink = null;
                    if (individualsById.TryGetValue((string)GetChildLink(childLink), out Gedcom5.Individual childRecord))
                    {
                        childEvents = childRecord.Facts.Where(filter.MatchesEventFamily).ToList();
                        familyLink = childRecord.GetFamilyLinks().FirstOrDefault(filter.MatchesStatusFamily);
                    }

                    ParentChildLink parentChildLink = new ParentChildLink();
                    ConvertNotes(familyLink?.Notes, parentChildLink.Notes);
                    (FamilyChildStatus childStatus, string statusNote) = GetChildStatus(familyLink?.Status);
                    (ParentChildModifier husbandModifier, string husbandSource) = ParseParentChildModifier(familyLink?.GetRelationType());
                    // Both parents start with the modifier and source parsed from the family
                    // link's relation type, and the branches below may override them.
                    ParentChildModifier wifeModifier = husbandModifier;
                    string wifeSource = husbandSource;

                    // Precedence is adoption event, then birth event, then sealing event, then the
                    // child-link flags. For example, a child with both an adoption event and a
                    // birth event gets the adoption handling.
                    bool hasAdoptionEvent = childEvents != null && childEvents.Any(filter.MatchesEventFamilyAndTag);
                    bool hasBirthEvent = childEvents != null && childEvents.Any(filter.MatchesEventId);
                    bool hasSealingEvent = childEvents != null && childEvents.Any(filter.MatchesEventTagAndFamily);
                    bool isChildLinked = IsChildLinked(childLink);
                    bool isChildAdopted = IsChildAdopted(childLink);

                    if (hasAdoptionEvent)
                    {
                        string adoptedBy = childEvents?.FirstOrDefault(filter.MatchesEventTag)?.GetFamilyPart();
                        // One recognised value marks only the wife side as adopted and the other
                        // marks only the husband side. Any other value, including null, marks both
                        // as adopted.
                        if (AreStringsEqual(adoptedBy, CreateFromIndex(43646)))
                        {
                            husbandModifier = ParentChildModifier.Natural;
                            wifeModifier = ParentChildModifier.Adopted;
                        }
                        else if (AreStringsEqual(adoptedBy, CreateFromIndex(43658)))
                        {
                            husbandModifier = ParentChildModifier.Adopted;
                            wifeModifier = ParentChildModifier.Natural;
                        }
                        else
                        {
                            wifeModifier = ParentChildModifier.Adopted;
                            husbandModifier = ParentChildModifier.Adopted;
                        }
                    }
                    else if (hasBirthEvent)
                    {
                        wifeModifier = ParentChildModifier.Natural;
                        husbandModifier = ParentChildModifier.Natural;
                    }
                    else if (hasSealingEvent)
                    {
                        wifeModifier = ParentChildModifier.Sealing;
                        husbandModifier = ParentChildModifier.Sealing;
                    }
                    else
                    {
                        // In this fallback, the adopted flag re-parses only the husband side and
                        // the linked flag only the wife side, both from the child link's relation.
                        if (isChildAdopted)
                        {
                            (husbandModifier, husbandSource) = ParseParentChildModifier(GetChildRelation(childLink));
                        }
                        if (isChildLinked)
                        {
                            (wifeModifier, wifeSource) = ParseParentChildModifier(GetChildRelation(childLink));
                        }
                    }

                    // A full child link needs both spouses. With one spouse only a single parent
                    // link is made, and with none the child gets no link from this family.
                    if (husband != null && wife != null)
                    {
                        FileIo2.FamilyTreeWriter.AddChildLink(dataCollection, familyId, husband, wife, child, husbandModifier, wifeModifier, husbandSource, wifeSource, null, null, childStatus, statusNote, ((NoteCollection)GetRelationshipNotes(parentChildLink)).Notes);
                    }
                    else if (wife != null)
                    {
                        FileIo2.FamilyTreeWriter.AddParentChildLink(dataCollection, wife, child, wifeModifier, wifeSource, null, null);
                    }
                    else if (husband != null)
                    {
                        FileIo2.FamilyTreeWriter.AddParentChildLink(dataCollection, husband, child, husbandModifier, husbandSource, null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Add the read people to the data collection.
        /// </summary>
        private static void ImportPeople()
        {
            // Every individual becomes exactly one person, in dictionary order.
            foreach (Gedcom5.Individual individual in individualsById.Values)
            {
                // RunMapPerson's result is cast and added with Add, unlike the AddWithoutUpdate
                // used for placeholder spouses.
                Person person = (Person)RunMapPerson(individual);
                ((DataCollection)dataCollection).PeopleCollection.Add(person);
            }
        }
    }
}

/*
 * Converts each family record selected from FamilyByAddress into a spouse relationship between two
 * people in DataCollection, then links the family's children to both parents. For each family it
 * gathers child links, a correspondence record and a certification record, builds a fact list, and
 * reads attachments into one note and a set of media paths. Spouses are resolved through
 * NotesByAddress, and placeholder people are added when a spouse is missing but the family carries
 * data. Bit fields in the family status pick the relationship type and status, and bit fields on
 * each child's individual or union record pick the parent-child modifiers. Everything is written
 * through FileIo2.FamilyTreeWriter, with AddRelationship called before the AddChild calls for that
 * couple.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Genealogy;
using Telvozo.MyFamilyTree;

namespace FamilyTree.Storage
{
    internal partial class FamilyTreeBuilder
    {
        private static void BuildFamilyFacts()
        {
            // The filter delegate is created once and cached in DelegateCache, and ToList takes a
            // snapshot of the matching entries before the loop starts adding people and
            // relationships.
            foreach (KeyValuePair<uint, FamilyTree2.Submitter> pair in FamilyByAddress.Where(DelegateCache.Kind115Filter ?? (DelegateCache.Kind115Filter = DelegateCache.Instance.IsKind115)).ToList())
            {
                // A fresh MarriageFilter per family keeps Entry, and the Matcher cached on it
                // later, tied to this family only.
                MarriageFilter filter = new MarriageFilter();
                filter.Entry = pair;
                FamilyTree2.Family2 family = (FamilyTree2.Family2)ReadRecord<FamilyTree2.Family2>(filter.Entry.Key);
                // Children beyond the four fixed slots are stored separately and are appended
                // after them when the deserialized list is not null.
                List<FamilyTree2.ChildLink> extraChildren = (List<FamilyTree2.ChildLink>)Deserialize<FamilyTree2.ChildLink>(family.Field11());
                FamilyTree2.ChildLink first = new FamilyTree2.ChildLink();
                // The four fixed slots come from GetFamilyChildren; empty slots still produce
                // links here, and links with a zero address are skipped in the child loop at the
                // end.
                SetChildLink(first, ((uint[])GetFamilyChildren(family))[0]);
                FamilyTree2.ChildLink second = new FamilyTree2.ChildLink();
                SetChildLink(second, ((uint[])GetFamilyChildren(family))[1]);
                FamilyTree2.ChildLink third = new FamilyTree2.ChildLink();
                SetChildLink(third, ((uint[])GetFamilyChildren(family))[2]);
                FamilyTree2.ChildLink fourth = new FamilyTree2.ChildLink();
                SetChildLink(fourth, ((uint[])GetFamilyChildren(family))[3]);
                List<FamilyTree2.ChildLink> children = new List<FamilyTree2.ChildLink>
                {
                    first,
                    second,
                    third,
                    fourth
                };
                if (extraChildren != null)
                {
                    children.AddRange(extraChildren);
                }

                FamilyTree2.Correspondence correspondence = (FamilyTree2.Correspondence)ReadRecord<FamilyTree2.Correspondence>(family.Field10());
                // With no correspondence record the bank is 0, so the certification key is just
                // the family status code.
                int bank = correspondence?.Field10() ?? 0;
                // The certification key packs the bank into the upper 16 bits and adds the status
                // code, so bank 2 with status code 5 gives 2 * 65536 + 5 = 131077.
                FamilyTree2.Certification certification = (FamilyTree2.Certification)ReadRecord<FamilyTree2.Certification>((uint)((bank << 16) + GetFamilyStatusCode(family)));
                // The low four bits select the relationship kind and bits 4 to 7 select the
                // status; a status byte of 0x53 gives kind 3 and status code 5.
                int kind = GetFamilyStatus(family) & 15;
                int statusCode = (family.Status & 240) >> 4;
                if (correspondence?.Field5() != null)
                {
                    ReadString(correspondence?.Field5(), 0, null);
                }

                List<FamilyTree2.Fact> facts = ReadFacts(certification?.Facts);
                // The start, end and extra facts are built from family and correspondence fields
                // and appended after any facts read from the certification record.
                FamilyTree2.Fact startFact = CreateFact(family.Field4(), correspondence?.Field1(), GetFamilyStamp(family), correspondence?.Field3(), 14348, true);
                FamilyTree2.Fact endFact = CreateFact(family.Field5(), correspondence?.Field2(), family.Field7(), correspondence?.Field4(), 14444, true);
                FamilyTree2.Fact extraFact = CreateFact(GetFamilyOrder(family), correspondence?.Field7(), correspondence?.Field8(), correspondence?.Field9(), 88, false);
                facts.Add(startFact);
                facts.Add(endFact);
                facts.Add(extraFact);

                List<FamilyTree2.Media2> attachments = ReadCitations(GetAttachments(family));
                // A family with no husband and no wife address is dropped before any people are
                // looked up or created.
                if (GetHusband(family) == 0u && GetWife(family) == 0u)
                {
                    continue;
                }

                Person husband = null;
                if (family.Husband != 0u && NotesByAddress.TryGetValue(GetHusband(family), out string husbandId))
                {
                    husband = ((DataCollection)DataCollection).PeopleCollection.Find(husbandId, null);
                }

                Person wife = null;
                if (GetWife(family) != 0u && NotesByAddress.TryGetValue(GetWife(family), out string wifeId))
                {
                    wife = ((DataCollection)DataCollection).PeopleCollection.Find(wifeId, null);
                }

                List<Fact> relationshipFacts = new List<Fact>();
                if (facts != null)
                {
                    foreach (FamilyTree2.Fact fact in facts)
                    {
                        // Each record fact is converted with a localized text argument, and
                        // conversions that return null are left out of relationshipFacts.
                        Fact converted = CreateFact(GetFactFirstKey(fact), GetFactSecondKey(fact), GetFactPlace(fact), GetFactSource(fact), GetFactKind(fact), fact.Field6(), IsPrimaryFact(fact), Localization3.StringTable.GetText(37218));
                        if (converted != null)
                        {
                            relationshipFacts.Add(converted);
                        }
                    }
                }

                // The note stays an empty Note unless the first attachment can be read, so
                // AddRelationship always receives exactly one note.
                Note note = new Note();
                if (attachments != null && GetSourceCount(attachments) > 0)
                {
                    note = ReadNote(attachments[0]);
                }

                // The set drops duplicate paths, and blank paths are never added.
                HashSet<string> mediaPaths = new HashSet<string>();
                if (attachments != null)
                {
                    foreach (FamilyTree2.Media2 attachment in attachments)
                    {
                        string path = (string)ExtractMediaPath(attachment);
                        if (!IsBlankString(path))
                        {
                            mediaPaths.Add(path);
                        }
                    }
                }

                // Placeholder spouses are created only when the family has facts, children or
                // attachments.
                bool hasData = relationshipFacts.Any() || children.Any() || (attachments != null && attachments.Count > 0);
                if (husband == null & hasData)
                {
                    husband = (Person)CreateEmptyPerson();
                    ((Biology)GetPersonBiology(husband)).Sex = Sex.Male;
                    ((DataCollection)DataCollection).PeopleCollection.AddWithoutUpdate(husband);
                }

                if (wife == null & hasData)
                {
                    wife = (Person)CreateEmptyPerson();
                    ((Biology)GetPersonBiology(wife)).Sex = Sex.Female;
                    ((DataCollection)DataCollection).PeopleCollection.AddWithoutUpdate(wife);
                }

                // A couple is only written when both spouses exist, either found in
                // PeopleCollection or added as placeholders above.
                if (wife == null || husband == null)
                {
                    continue;
                }

                SpouseRelationshipType relationshipType = SpouseRelationshipType.Marriage;
                string typeDescription = string.Empty;
                // Kinds 0 and 2 map to Marriage, and kinds 8 to 15 keep the Marriage default with
                // no description; kinds 3, 5 and 7 also get a looked-up description, while kind 6
                // gets OtherRelationship without one.
                switch (kind)
                {
                    case 0:
                    case 2:
                        relationshipType = SpouseRelationshipType.Marriage;
                        break;
                    case 1:
                        relationshipType = SpouseRelationshipType.UnknownRelationship;
                        break;
                    case 3:
                        relationshipType = SpouseRelationshipType.OtherRelationship;
                        typeDescription = (string)LookupString(37100);
                        break;
                    case 4:
                        relationshipType = SpouseRelationshipType.Partnership;
                        break;
                    case 5:
                        relationshipType = SpouseRelationshipType.OtherRelationship;
                        typeDescription = (string)LookupString(86342);
                        break;
                    case 6:
                        relationshipType = SpouseRelationshipType.OtherRelationship;
                        break;
                    case 7:
                        relationshipType = SpouseRelationshipType.OtherRelationship;
                        typeDescription = (string)LookupString(86298);
                        break;
                }

                // DetermineStatus derives a status from the facts; the switch below overrides it
                // only for the listed status codes.
                FileIo2.FamilyTreeWriter.DetermineStatus(relationshipFacts, false, false, null, out SpouseRelationshipStatus status);
                // Only the first fact that HasTag accepts receives the spouse type tag, plus the
                // description when the type is OtherRelationship.
                Fact relationshipFact = relationshipFacts.FirstOrDefault(DelegateCache.TaggedFactFilter ?? (DelegateCache.TaggedFactFilter = DelegateCache.Instance.HasTag));
                if (relationshipFact != null)
                {
                    SetFactTag(relationshipFact, MapSpouseType(relationshipType));
                    if (relationshipType == SpouseRelationshipType.OtherRelationship && !IsBlankString(typeDescription))
                    {
                        SetFactTagType(relationshipFact, typeDescription);
                    }
                }

                // Status codes 5 and 7 to 15 match no case, so the status from DetermineStatus is
                // kept; with status code 5 in the example above, that status is used unchanged.
                switch (statusCode)
                {
                    case 0:
                        status = SpouseRelationshipStatus.Annulled;
                        break;
                    case 1:
                        status = SpouseRelationshipStatus.Deceased;
                        break;
                    case 2:
                        status = SpouseRelationshipStatus.Divorced;
                        break;
                    case 3:
                    case 4:
                        status = SpouseRelationshipStatus.Current;
                        break;
                    case 6:
                        status = SpouseRelationshipStatus.Separated;
                        break;
                }

                // The relationship is added before the children, so each AddChild below attaches a
                // child to a parent who is already in this couple.
                FileIo2.FamilyTreeWriter.AddRelationship(DataCollection, husband, wife, status, relationshipFacts, mediaPaths, new Note[] { note }, null, null, null, null, default(DateTime?), null, default(DateTime?), null, null, null, null);

                foreach (FamilyTree2.ChildLink link in children)
                {
                    // Child links with a zero address or no entry in NotesByAddress are skipped,
                    // as are children not found in PeopleCollection.
                    if (GetChildLink(link) == 0u || !NotesByAddress.TryGetValue(GetChildLink(link), out string childId))
                    {
                        continue;
                    }

                    Person child = ((DataCollection)DataCollection).PeopleCollection.Find(childId, null);
                    if (child == null)
                    {
                        continue;
                    }

                    // Both modifiers default to Natural with an empty note when no individual
                    // record or matching union supplies codes.
                    ParentChildModifier fatherModifier = ParentChildModifier.Natural;
                    string fatherNote = string.Empty;
                    ParentChildModifier motherModifier = ParentChildModifier.Natural;
                    string motherNote = string.Empty;
                    if (IndividualsByAddress.TryGetValue(GetChildLink(link), out FamilyTree2.Repository2 individual))
                    {
                        // When the child's own record points back to this family, the codes come
                        // from the record itself: bits 7 to 9 give the father code and bits 10 to
                        // 12 give the mother code.
                        if (filter.Entry.Key == individual.Field17())
                        {
                            int fatherCode = (GetIndividualKind(individual) & 896) >> 7;
                            int motherCode = (individual.Field18() & 7168) >> 10;
                            (fatherModifier, fatherNote) = GetParentChildModifier(fatherCode);
                            (motherModifier, motherNote) = GetParentChildModifier(motherCode);
                        }
                        else
                        {
                            // Otherwise the child's union list is read through its alias record,
                            // and the first union accepted by the filter carrying this family's
                            // entry supplies the codes.
                            FamilyTree2.Alias alias = (FamilyTree2.Alias)ReadRecord<FamilyTree2.Alias>(GetIndividualField(individual));
                            List<FamilyTree2.Union2> unions = (List<FamilyTree2.Union2>)Deserialize<FamilyTree2.Union2>(alias?.Field1());
                            FamilyTree2.Union2 union = unions?.FirstOrDefault(filter.Matcher ?? (filter.Matcher = filter.MatchesMarriage));
                            if (union != null)
                            {
                                // In the union flag, bits 1 to 3 give the father code and bits 5
                                // to 7 give the mother code; a flag of 0x26 gives father 3 and
                                // mother 1.
                                int fatherCode = (GetNoteFlag(union) & 14) >> 1;
                                int motherCode = (GetNoteFlag(union) & 224) >> 5;
                                (fatherModifier, fatherNote) = GetParentChildModifier(fatherCode);
                                (motherModifier, motherNote) = GetParentChildModifier(motherCode);
                            }
                        }
                    }

                    // The child is added once to each parent, and each call uses that parent's own
                    // modifier and note.
                    FileIo2.FamilyTreeWriter.AddChild(DataCollection, husband, child, fatherModifier, fatherNote, default(DateTime?), default(DateTime?));
                    FileIo2.FamilyTreeWriter.AddChild(DataCollection, wife, child, motherModifier, motherNote, default(DateTime?), default(DateTime?));
                }
            }
        }
    }
}

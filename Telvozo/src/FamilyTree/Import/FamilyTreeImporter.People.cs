/*
 * Turns each parsed individual record into a Person and adds it to dataCollection. For each record
 * it sets the sex, custom ids, names, birth and death, optional extra facts, notes, media,
 * address, citations and DNA tests. It works from shared static state: individuals, eventTypes,
 * guidIndex, dnaRecords, PersonIds and dataCollection. A running record number held in the cursor
 * ties together the automated id, the guid lookup and the PersonIds key, so every one of those
 * steps must read the same number for a given record.
 */
namespace FamilyTree.Import {
    internal partial class FamilyTreeImporter {
        private static void ImportPeople() {
            // The cursor carries the running record number through the loop and also supplies the
            // Matches predicate used in the DNA lookup further down.
            FamilyTreeImporter.ImportCursor cursor = new FamilyTreeImporter.ImportCursor();
            cursor.PersonNumber = 0;
            foreach (Genealogy7.GedcomFile.Individual individual in individuals) {
                Telvozo.MyFamilyTree.Person person = (Telvozo.MyFamilyTree.Person) CreatePersonWithNoName();
                // The number is raised before the sex check, so a record skipped below still uses
                // up its number. If record 5 is skipped, the next accepted record gets 6, which
                // keeps numbers equal to 1-based positions in individuals.
                int previousNumber = cursor.PersonNumber;
                cursor.PersonNumber = previousNumber + 1;

                // Only three sex codes are accepted. Any other value, including blank, hits the
                // continue, and the record produces no person and no PersonIds entry.
                string sex = (string) GetPersonRecordSex(individual);
                if (TextEquals(sex, GetConstantText(37218))) {
                    SetBiologySex(GetPersonBiology(person), Telvozo.MyFamilyTree.Sex.Male);
                } else if (TextEquals(sex, GetConstantText(37224))) {
                    person.Biology.Sex = Telvozo.MyFamilyTree.Sex.Female;
                } else if (TextEquals(sex, GetConstantText(37230))) {
                    SetBiologySex(GetPersonBiology(person), Telvozo.MyFamilyTree.Sex.NotYetKnown);
                } else {
                    continue;
                }

                // The record id becomes a custom id only when it holds non-blank text. No kind is
                // set on it here, unlike the reference id and the AFN below.
                string recordId = (string) BoxIntValue(GetPersonRecordId(individual));
                if (!IsBlankString(recordId)) {
                    Telvozo.MyFamilyTree.CustomUniqueId recordUniqueId = new Telvozo.MyFamilyTree.CustomUniqueId {
                        Id = recordId
                    };
                    SetUniqueIdType(recordUniqueId, GetConstantText(78870));
                    person.CustomIds.Add(recordUniqueId);
                }

                // A non-blank reference value is stored as a second custom id and marked with the
                // ExternalReferenceId kind.
                string referenceId = (string) BoxIntValue(GetPersonRecordField1(individual));
                if (!IsBlankString(referenceId)) {
                    Telvozo.MyFamilyTree.CustomUniqueId referenceUniqueId = new Telvozo.MyFamilyTree.CustomUniqueId();
                    SetUniqueId(referenceUniqueId, referenceId);
                    referenceUniqueId.Type = Localization3.StringTable.GetString(78892);
                    SetUniqueIdKind(referenceUniqueId, Telvozo.MyFamilyTree.IdKind.ExternalReferenceId);
                    person.CustomIds.Add(referenceUniqueId);
                }

                // The AFN id is added only when the AFN text is non-blank. It is tagged with the
                // AncestralFileNumber kind.
                if (!IsBlankString(individual.AFN)) {
                    Telvozo.MyFamilyTree.CustomUniqueId afnUniqueId = new Telvozo.MyFamilyTree.CustomUniqueId {
                        Id = (string) GetPersonRecordAfn(individual)
                    };
                    SetUniqueIdType(afnUniqueId, GetConstantText(39072));
                    SetUniqueIdKind(afnUniqueId, Telvozo.MyFamilyTree.IdKind.AncestralFileNumber);
                    person.CustomIds.Add(afnUniqueId);
                }

                // Every accepted person gets an automated id: the running number written with
                // invariant culture, so the third record gives "3". It does not depend on the
                // optional ids above.
                Telvozo.MyFamilyTree.CustomUniqueId automatedUniqueId = new Telvozo.MyFamilyTree.CustomUniqueId();
                SetUniqueId(automatedUniqueId, cursor.PersonNumber.ToString((System.IFormatProvider) GetInvariantCulture()));
                SetUniqueIdType(automatedUniqueId, Localization3.StringTable.GetString(43326));
                SetUniqueIdKind(automatedUniqueId, Telvozo.MyFamilyTree.IdKind.AutomatedRecordId);
                person.CustomIds.Add(automatedUniqueId);

                System.Guid guid;
                // The guid index is keyed by the record number paired with 'I'. When a guid is
                // found, its compact string becomes the person's object id, which PersonIds stores
                // at the end.
                if (guidIndex.TryGetValue(System.Tuple.Create<int, char>(cursor.PersonNumber, 'I'), out guid)) {
                    SetObjectId(person, AppEnvironment.GuidEncoder.GuidToCompactString(guid));
                }

                Telvozo.MyFamilyTree.Name name = new Telvozo.MyFamilyTree.Name();
                // The flag is cleared before the name parts are assigned and set again after the
                // last one, so every part assignment falls between the two calls.
                SetNameFlagValue(name, false);
                SetNameIsPrimary(name, true);
                // The given-name text is composed from two record fields plus the record's rating
                // value, then stored as the primary name's names.
                SetNameNames(name, ComposeName(GetPersonRecordField2(individual), GetPersonRecordField3(individual), individual.GetRating()));
                SetNameSuffix(name, GetNoteText(GetPersonRecordSuffix(individual)));
                name.Prefix = (string) BoxIntValue(GetPersonRecordPrefix(individual));
                SetNameNickname(name, GetNoteText(individual.Nickname));
                SetNameSurname(name, GetNoteText(GetPersonRecordSurname(individual)));
                SetNameFlagValue(name, true);
                person.Names.Add(name);

                // Four optional alternate names follow: married, aka, and two custom types that
                // each carry their own label text.
                CreateNameWithParts(person, BoxIntValue(individual.GetLength()), Telvozo.MyFamilyTree.NameType.Married, null);
                CreateNameWithParts(person, BoxIntValue(individual.GetLimit()), Telvozo.MyFamilyTree.NameType.Aka, null);
                CreateNameWithParts(person, BoxIntValue(individual.GetKind()), Telvozo.MyFamilyTree.NameType.Custom, GetConstantText(45090));
                CreateNameWithParts(person, BoxIntValue(GetPersonRecordField4(individual)), Telvozo.MyFamilyTree.NameType.Custom, GetConstantText(45070));
                // The record's date value is stored as the person's last-saved value.
                SetLastSaved(person, GetPersonRecordDate(individual));

                // Non-blank text here becomes a primary fact with a fixed tag, holding that text
                // as its details.
                string details = (string) BoxIntValue(GetPersonRecordField5(individual));
                if (!IsBlankString(details)) {
                    Telvozo.MyFamilyTree.Fact detailsFact = new Telvozo.MyFamilyTree.Fact();
                    SetFactTag(detailsFact, GetConstantText(37302));
                    SetFactIsPrimary(detailsFact, true);
                    SetFactDetails(detailsFact, details);
                    ((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Fact>) GetPersonFacts(person)).Add(detailsFact);
                }

                // All place strings are built up front, each from four record values, because they
                // feed both the fact-creation conditions and the facts themselves. Birth and
                // burial go through FormatPlaceWithNote; death and the extra event go through
                // FormatPlaceParts.
                string birthPlace = FormatPlaceWithNote(GetPersonRecordField6(individual), individual.GetSerial(), individual.GetRevision(), individual.GetAge());
                string deathPlace = (string) FormatPlaceParts(GetPersonRecordField7(individual), GetPersonRecordField8(individual), individual.GetMark(), individual.GetLabel());
                string eventPlace = (string) FormatPlaceParts(individual.GetOrdinal(), GetPersonRecordField9(individual), GetPersonRecordField10(individual), GetPersonRecordField11(individual));
                string burialPlace = FormatPlaceWithNote(individual.GetFlags(), GetPersonRecordField12(individual), GetPersonRecordField13(individual), GetPersonRecordField14(individual));
                string baptismTemple = (string) BoxIntValue(GetPersonRecordField15(individual));
                string templeName = (string) BoxIntValue(GetPersonRecordField16(individual));
                string deathCause = (string) BoxIntValue(individual.GetTotal());

                ((Telvozo.MyFamilyTree.Fact) GetPersonBirth(person)).FactDate = ParseCustomDate(GetPersonRecordBirthDate(individual));
                // The birth fact is always filled in, even when its date, place and citations are
                // empty. The extra facts further down are created only when they hold data.
                person.Birth.PlaceDetails.Description = birthPlace;
                ((Telvozo.MyFamilyTree.CitationCollection) GetFactCitations(GetPersonBirth(person))).AddCitations(BuildCitations(GetPersonRecordField17(individual)));

                // The death date uses WrapValue instead of ParseCustomDate, unlike the birth date.
                // The death fact is likewise always filled in, place and cause included.
                SetFactDate(GetPersonDeath(person), WrapValue(GetPersonRecordDeathDate(individual)));
                SetPlaceDescription(((Telvozo.MyFamilyTree.Fact) GetPersonDeath(person)).PlaceDetails, deathPlace);
                ((Telvozo.MyFamilyTree.CitationCollection) GetFactCitations(GetPersonDeath(person))).AddCitations(BuildCitations(GetPersonRecordField18(individual)));
                SetFactCause(GetPersonDeath(person), deathCause);

                // Any text in the death date, death citation source, death place or cause, or in
                // the burial date, burial citation source or burial place, marks the person as not
                // living. With none of these, IsLiving is left unchanged.
                if (HasAnyText(GetPersonRecordDeathDate(individual), GetPersonRecordField18(individual), new string[] {
                    deathPlace,
                    deathCause}) || HasAnyText(GetPersonRecordField19(individual), GetPersonRecordField20(individual), new string[] {
                    burialPlace})) {
                    SetPersonIsLiving(person, false);
                }

                // An extra event fact is created only when its date, its second value or its place
                // holds text.
                if (HasAnyText(GetPersonRecordField21(individual), GetPersonRecordField22(individual), new string[] {
                    eventPlace})) {
                    Telvozo.MyFamilyTree.Fact eventFact = new Telvozo.MyFamilyTree.Fact();
                    SetFactIsPrimary(eventFact, true);
                    // The event-type reference is 1-based and zero or less means none. A value of
                    // 3 reads eventTypes[2], while 0 falls back to the fixed tag on the next line.
                    Genealogy7.GedcomFile.HeaderRecord eventType = GetPersonRecordEventType(individual) > 0 ? eventTypes[GetPersonRecordEventType(individual) - 1] : null;
                    if (eventType == null) {
                        SetFactTag(eventFact, GetConstantText(39526));
                    } else {
                        // A typed event takes its tag and tag type from the header record and is
                        // then validated. Untyped events skip validation.
                        SetFactTag(eventFact, BoxIntValue(GetEventRecordField(eventType)));
                        SetFactTagType(eventFact, BoxIntValue(eventType.Title));
                        DistanceCalculators.FactValidator.Validate(eventFact, true);
                    }

                    SetFactDate(eventFact, ParseCustomDate(GetPersonRecordField21(individual)));
                    SetPlaceDescription(eventFact.PlaceDetails, eventPlace);
                    // The event's citations come from a separate record value, built by the same
                    // BuildCitations path as every other fact.
                    eventFact.Citations.AddCitations(BuildCitations(individual.GetGap()));
                    ((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Fact>) GetPersonFacts(person)).Add(eventFact);
                }

                // The condition tests the update date, the pivot value and the burial place. The
                // fact itself takes its date and citations from the same two fields used for
                // burial in the not-living test above.
                if (HasAnyText(individual.GetUpdateDate(), individual.GetPivot(), new string[] {
                    burialPlace})) {
                    Telvozo.MyFamilyTree.Fact burialFact = new Telvozo.MyFamilyTree.Fact();
                    SetFactTag(burialFact, Localization3.StringTable.GetString(39608));
                    SetFactIsPrimary(burialFact, true);
                    SetFactDate(burialFact, WrapValue(GetPersonRecordField19(individual)));
                    SetPlaceDescription(GetFactPlaceDetails(burialFact), burialPlace);
                    ((Telvozo.MyFamilyTree.CitationCollection) GetFactCitations(burialFact)).AddCitations(BuildCitations(GetPersonRecordField20(individual)));
                    ((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Fact>) GetPersonFacts(person)).Add(burialFact);
                }

                // A temple fact is created when its date, its citation source or the temple name
                // has text. Its temple is read from the same field that produced templeName.
                if (HasAnyText(GetPersonRecordField23(individual), GetPersonRecordField24(individual), new string[] {
                    templeName})) {
                    Telvozo.MyFamilyTree.Fact templeFact = new Telvozo.MyFamilyTree.Fact();
                    SetFactTag(templeFact, GetConstantText(57840));
                    templeFact.ReligiousAffiliation = (string) GetConstantText(38654);
                    SetFactIsPrimary(templeFact, true);
                    templeFact.FactDate = (Telvozo.MyFamilyTree.CustomDate) WrapValue(GetPersonRecordField23(individual));
                    // The temple comes from ConvertIntToPlaceObject, while the baptism fact below
                    // uses ReadTemple on a different field.
                    templeFact.Temple = (string) ConvertIntToPlaceObject(GetPersonRecordField16(individual));
                    templeFact.Citations.AddCitations(BuildCitations(GetPersonRecordField24(individual)));
                    ((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Fact>) GetPersonFacts(person)).Add(templeFact);
                }

                // A second temple fact shares the religious affiliation text with the one above.
                // It is created when its own date field, its citation source or the baptism temple
                // has text.
                if (HasAnyText(GetPersonRecordField25(individual), individual.GetMargin(), new string[] {
                    baptismTemple})) {
                    Telvozo.MyFamilyTree.Fact baptismFact = new Telvozo.MyFamilyTree.Fact();
                    SetFactTag(baptismFact, GetConstantText(57816));
                    SetFactReligiousAffiliation(baptismFact, GetConstantText(38654));
                    SetFactIsPrimary(baptismFact, true);
                    // The date comes from GetFirstSeen, whereas the condition above tests a
                    // different field.
                    SetFactDate(baptismFact, WrapValue(individual.GetFirstSeen()));
                    SetFactTemple(baptismFact, ReadTemple(GetPersonRecordField15(individual)));
                    ((Telvozo.MyFamilyTree.CitationCollection) GetFactCitations(baptismFact)).AddCitations(BuildCitations(individual.GetMargin()));
                    ((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Fact>) GetPersonFacts(person)).Add(baptismFact);
                }

                // The record's remaining events are turned into facts and appended after all the
                // primary facts built above.
                System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Fact> eventFacts = BuildFacts(individual.Event, false);
                CollectionUtilities.CollectionExtensions.AddRange<Telvozo.MyFamilyTree.Fact>((System.Collections.Generic.ICollection<Telvozo.MyFamilyTree.Fact>) GetPersonFacts(person), eventFacts);

                // Notes from the record are flattened into the story's import text, and a fixed
                // format text is recorded alongside them.
                SetFlatNoteText(person.Story.Import, GetFlatNoteText(CreateNoteCollection(GetPersonRecordNote(individual))));
                ((Telvozo.MyFamilyTree.Story) GetPersonStory(person)).Import.Format = (string) GetConstantText(14472);
                // Multimedia links on the record are attached to the person directly.
                AttachMultimedia(individual.Multimedia, person);

                // An address fact is added only when the parsed address is not empty. It is marked
                // primary and not a family fact.
                Telvozo.MyFamilyTree.Address address = ReadAddress(GetPersonRecordField26(individual));
                if (!IsAddressEmpty(address)) {
                    Telvozo.MyFamilyTree.Fact addressFact = new Telvozo.MyFamilyTree.Fact();
                    SetFactTag(addressFact, GetConstantText(37260));
                    addressFact.IsFamily = false;
                    SetFactAddress(addressFact, address);
                    addressFact.IsPrimary = true;
                    ((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Fact>) GetPersonFacts(person)).Add(addressFact);
                }

                ((Telvozo.MyFamilyTree.CitationCollection) GetPersonCitations(person)).AddCitations(BuildCitations(GetPersonRecordField27(individual)));

                // Only the first DNA record accepted by the cursor's Matches predicate is used.
                // When none matches, no Y-DNA or mtDNA tests are added.
                Genealogy7.GedcomFile.ChangeLog dnaRecord = System.Linq.Enumerable.FirstOrDefault<Genealogy7.GedcomFile.ChangeLog>(dnaRecords, cursor.Matches);
                if (dnaRecord != null) {
                    Telvozo.MyFamilyTree.YDNA yDna = new Telvozo.MyFamilyTree.YDNA();
                    // A test date is appended only when the timestamp is later than 1 January
                    // 1970. Otherwise the empty string leaves the test name as the bare text.
                    string yDnaTestDate = IsLaterThan(dnaRecord.GetTimestamp(), new System.DateTime(1970, 1, 1))
                        ? GetDnaRecordDate(dnaRecord).ToString((string) GetConstantText(78976), System.Globalization.CultureInfo.InvariantCulture)
                        : string.Empty;
                    // When a DNA record is found, a Y-DNA test and an mtDNA test are both always
                    // added, even if their fields are blank.
                    SetYdnaHaplogroup(yDna, BoxIntValue(GetDnaRecordField1(dnaRecord)));
                    yDna.Name = string.Concat((string) BoxIntValue(GetDnaRecordField2(dnaRecord)), yDnaTestDate);
                    AddNoteToCollection(GetDnaTestNotes(yDna), CreateNoteCollection(GetDnaRecordField3(dnaRecord)));
                    yDna.Description = (string) BoxIntValue(dnaRecord.GetCount());
                    // STR entries come from the record's pairs, filtered by the cached
                    // IsPositiveFirst predicate and mapped by ToYDnaRecord.
                    CollectionUtilities.CollectionExtensions.AddRange<Telvozo.MyFamilyTree.YDNASTR>(yDna.STRs, System.Linq.Enumerable.Select<System.Tuple<int, short>, Telvozo.MyFamilyTree.YDNASTR>(System.Linq.Enumerable.Where<System.Tuple<int, short>>(dnaRecord.GetPairs(), FamilyTreeImporter.CachedDelegates.SelectorFactory.IsPositiveFirst), FamilyTreeImporter.CachedDelegates.SelectorFactory.ToYDnaRecord));
                    ((Telvozo.MyFamilyTree.Biology) GetPersonBiology(person)).YDNA.Add(yDna);

                    Telvozo.MyFamilyTree.MtDNA mtDna = new Telvozo.MyFamilyTree.MtDNA();
                    // The mtDNA test date follows the same 1970 cutoff and format text, but reads
                    // the record's second date.
                    string mtDnaTestDate = GetDnaRecordSecondDate(dnaRecord) > new System.DateTime(1970, 1, 1)
                        ? GetDnaRecordSecondDate(dnaRecord).ToString((string) GetConstantText(78976), (System.IFormatProvider) GetInvariantCulture())
                        : string.Empty;
                    SetMtDnaHaplogroup(mtDna, BoxIntValue(GetDnaRecordField4(dnaRecord)));
                    SetDnaTestName(mtDna, ConcatStrings(GetNoteText(GetDnaRecordField5(dnaRecord)), mtDnaTestDate));
                    AddNoteToCollection(GetDnaTestNotes(mtDna), CreateNoteCollection(GetDnaRecordField6(dnaRecord)));
                    SetDnaTestDescription(mtDna, BoxIntValue(GetDnaRecordField7(dnaRecord)));
                    // SNP entries come from the record's numbers, filtered by the cached
                    // IsPositive predicate and mapped by ToMtDnaRecord.
                    CollectionUtilities.CollectionExtensions.AddRange<Telvozo.MyFamilyTree.MtDNASNP>(mtDna.SNPs, System.Linq.Enumerable.Select<int, Telvozo.MyFamilyTree.MtDNASNP>(System.Linq.Enumerable.Where<int>(dnaRecord.GetNumbers(), FamilyTreeImporter.CachedDelegates.SelectorFactory.IsPositive), FamilyTreeImporter.CachedDelegates.SelectorFactory.ToMtDnaRecord));
                    ((Telvozo.MyFamilyTree.Biology) GetPersonBiology(person)).MtDNA.Add(mtDna);
                }

                // The record number keys the person's object id here, the same number used for the
                // automated id and the guid lookup. The person is then added to the people
                // collection through AddWithoutUpdate.
                PersonIds.Add(cursor.PersonNumber, (string) GetObjectId(person));
                ((Telvozo.MyFamilyTree.DataCollection) dataCollection).PeopleCollection.AddWithoutUpdate(person);
            }
        }
    }
}

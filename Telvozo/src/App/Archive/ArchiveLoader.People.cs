/*
 * Turns each individual in aabs into a Person with names, identifiers, facts, notes, media,
 * citations and optional DNA tests, then stores it in the people collection. ImportRecords walks
 * the individuals in order. The ExpectedCount of an AveCountFilter serves as a running record
 * number, and that number keys guidIndex, the automated record ID, the DNA lookup and the
 * idsByIndex map. Each person is filled in completely before AddWithoutUpdate stores it. Its
 * idsByIndex entry is written just before that.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTree;
using CollectionUtilities;
using DistanceCalculators;
using Localization3;

namespace App.Archive
{
    internal partial class ArchiveLoader
    {
        #region methods

        /// <summary>
        /// Builds one Person per accepted individual in a fixed order: identifiers, names, birth
        /// and death, conditional facts, parsed events, story note, media, address, citations and
        /// DNA. The person is stored only at the end.
        /// </summary>
        private static void ImportRecords()
        {
            // The filter also counts records, and its ExpectedCount is the state that
            // filter.Matches is later called with when the DNA entry is chosen.
            var filter = new AveCountFilter();
            // Starting at zero gives the first individual record number 1 after the increment
            // below.
            filter.ExpectedCount = 0;
            foreach (var individual in aabs)
            {
                var person = (Person)CreateUnnamedPerson();
                var index = filter.ExpectedCount;
                // The counter advances before the sex check, so a skipped individual still uses up
                // a number. For example, if the second individual is skipped, the third still gets
                // record number 3, which keeps numbers in line with positions in aabs.
                filter.ExpectedCount = index + 1;

                var sex = (string)GetSex(individual);
                // The sex text is compared with three localized resource strings, and the one that
                // matches sets Sex on the person's Biology.
                if (AreStringsEqual(sex, GetResourceString(37218)))
                {
                    SetBiologySex(person.Biology, Sex.Male);
                }
                else if (AreStringsEqual(sex, StringTable.GetString(37224)))
                {
                    SetBiologySex(GetPersonBiology(person), Sex.Female);
                }
                else if (AreStringsEqual(sex, GetResourceString(37230)))
                {
                    SetBiologySex(GetPersonBiology(person), Sex.NotYetKnown);
                }
                else
                {
                    // Any other sex value drops the individual completely. No person is stored and
                    // no idsByIndex entry is made, although its record number has already been
                    // used.
                    continue;
                }

                // A nonblank ID becomes a custom unique ID whose type text comes from the resource
                // table, and a blank ID adds nothing.
                var idText = GetText(individual.ID);
                if (!IsBlankText(idText))
                {
                    var idEntry = new CustomUniqueId();
                    SetUniqueIdValue(idEntry, idText);
                    SetUniqueIdType(idEntry, GetResourceString(78870));
                    person.CustomIds.Add(idEntry);
                }

                // The external reference ID is resolved through CreateRecordByCode and is kept
                // only when the result is not blank.
                var externalId = (string)CreateRecordByCode(GetSexCode(individual));
                if (!IsBlankText(externalId))
                {
                    var externalEntry = new CustomUniqueId { Id = externalId };
                    SetUniqueIdType(externalEntry, GetResourceString(78892));
                    SetUniqueIdKind(externalEntry, IdKind.ExternalReferenceId);
                    person.CustomIds.Add(externalEntry);
                }

                // The AFN handle is read twice, once for the blank test and once for the stored
                // value.
                if (!IsBlankText(GetAfnHandle(individual)))
                {
                    var afnEntry = new CustomUniqueId();
                    SetUniqueIdValue(afnEntry, GetAfnHandle(individual));
                    SetUniqueIdType(afnEntry, GetResourceString(39072));
                    SetUniqueIdKind(afnEntry, IdKind.AncestralFileNumber);
                    person.CustomIds.Add(afnEntry);
                }

                // Every accepted person gets an automated record ID equal to its record number. It
                // is formatted with the invariant culture so it reads the same under any system
                // locale, for example "12".
                var recordEntry = new CustomUniqueId { Id = filter.ExpectedCount.ToString((IFormatProvider)GetInvariantCulture()) };
                SetUniqueIdType(recordEntry, StringTable.GetString(43326));
                recordEntry.Kind = IdKind.AutomatedRecordId;
                person.CustomIds.Add(recordEntry);

                Guid guid;
                // guidIndex is keyed by the record number paired with the character 'I'. When a
                // GUID is found it replaces the person's object ID, and otherwise the ID from
                // CreateUnnamedPerson stays.
                if (guidIndex.TryGetValue(Tuple.Create(filter.ExpectedCount, 'I'), out guid))
                {
                    SetObjectId(person, CreateFromGuid(guid));
                }

                var name = new Name();
                // The flag is cleared before the name parts are assigned and set again once they
                // are all in place.
                SetNameFlag(name, false);
                name.IsPrimary = true;
                SetNameNames(name, BuildNameFromParts(individual.GetChangeYear(), GetNameCodeA(individual), GetNameCodeB(individual)));
                SetNameSuffix(name, CreateRecordByCode(individual.Suffix));
                SetNamePrefix(name, GetText(GetPrefixCode(individual)));
                SetNameNickname(name, CreateRecordByCode(GetNicknameCode(individual)));
                SetNameSurname(name, CreateRecordByCode(individual.Surname));
                SetNameFlag(name, true);
                ((NameCollection)GetPersonNames(person)).Add(name);
                // After the primary name, the married, aka and two custom names are added through
                // helpers, each taking its text from its own field of the individual. The custom
                // names carry a resource string as their label.
                AddNameEntry(person, CreateRecordByCode(GetNameCodeC(individual)), NameType.Married, null);
                AddNameEntry(person, CreateRecordByCode(GetNameCodeD(individual)), NameType.Aka, null);
                AddAlternateName(person, CreateRecordByCode(individual.GetNaturalizationYear()), NameType.Custom, GetResourceString(45090));
                AddNameEntry(person, GetText(individual.GetReligionYear()), NameType.Custom, GetResourceString(45070));
                // The last-saved time is copied from the individual's created date.
                SetLastSaved(person, individual.GetCreatedDate());

                var details = (string)CreateRecordByCode(individual.GetResidenceYear());
                // The detail fact is added only when its text holds something other than
                // whitespace.
                if (!string.IsNullOrWhiteSpace(details))
                {
                    var detailFact = new Fact();
                    SetFactTag(detailFact, GetResourceString(37302));
                    SetFactPrimary(detailFact, true);
                    SetFactDetails(detailFact, details);
                    ((Collection<Fact>)GetPersonFacts(person)).Add(detailFact);
                }

                // The place and text strings are computed up front because several are used twice:
                // once as fact content and once in the HasAnyData checks that decide whether a
                // fact is created or the living flag is cleared.
                var birthPlace = FormatFullName(GetFactCodeA(individual), individual.GetParentId(), GetFactCodeB(individual), GetFactCodeC(individual), GetFactCodeD(individual));
                var deathPlace = (string)CreateDateFromParts(individual.GetDeathAge(), GetFactCodeE(individual), GetFactCodeF(individual), GetFactCodeG(individual), individual.GetSealingYear());
                var eventPlace = (string)CreateDateFromParts(GetFactCodeH(individual), GetFactCodeI(individual), GetFactCodeJ(individual), GetFactCodeK(individual), individual.GetEmigrationYear());
                var christeningPlace = (string)CreateDateFromParts(individual.GetConfirmationYear(), GetFactCodeL(individual), GetFactCodeM(individual), individual.GetImmigrationYear(), individual.GetCensusYear());
                var familyText = (string)CreateRecordByCode(GetFactCodeN(individual));
                var spouseText = (string)CreateRecordByCode(GetFactCodeO(individual));
                var parentText = (string)CreateRecordByCode(individual.GetParentOrder());
                var sealingText = (string)CreateRecordByCode(GetFactCodeP(individual));
                var deathCause = GetText(GetFactCodeQ(individual));

                // Birth and death are facts the person already has, so their dates, places and
                // citations are written every time, even when the values are empty.
                SetFactDate(person.Birth, ParseDate(GetBirthDate(individual)));
                SetPlaceDescription(GetFactPlaceDetails(GetPersonBirth(person)), birthPlace);
                ((Fact)GetPersonBirth(person)).Citations.AddCitations(CreateCitations(GetFactCodeR(individual)));

                SetFactDate(GetPersonDeath(person), GetTaskDateBoxed(GetDeathDate(individual)));
                SetPlaceDescription(GetFactPlaceDetails(GetPersonDeath(person)), deathPlace);
                ((CitationCollection)GetFactCitations(GetPersonDeath(person))).AddCitations(CreateCitations(GetFactCodeS(individual)));
                SetFactCause(GetPersonDeath(person), deathCause);

                // The person is marked not living when there is any death data (date, citation
                // code, place or cause), or any data in the ordinance date, citation code T or
                // christening place. Otherwise the living flag keeps the value the new person
                // started with.
                if (HasAnyData(GetDeathDate(individual), GetFactCodeS(individual), new string[] { deathPlace, deathCause })
                    || HasAnyData(individual.GetOrdinanceDate(), GetFactCodeT(individual), new string[] { christeningPlace }))
                {
                    SetPersonIsLiving(person, false);
                }

                // The event fact is created only when its date, citation code or place holds data.
                if (HasAnyData(individual.GetBaptismDate(), GetFactCodeU(individual), new string[] { eventPlace }))
                {
                    var eventFact = new Fact();
                    SetFactPrimary(eventFact, true);
                    // EventType is a one-based index into addressEntries, so type 3 selects
                    // addressEntries[2]. Zero or a negative value falls back to a generic resource
                    // tag.
                    var record = individual.EventType > 0 ? addressEntries[GetEventType(individual) - 1] : null;
                    if (record == null)
                    {
                        SetFactTag(eventFact, GetResourceString(39526));
                    }
                    else
                    {
                        SetFactTag(eventFact, CreateRecordByCode(GetRecordCodeA(record)));
                        SetFactTagType(eventFact, CreateRecordByCode(GetRecordTitle(record)));
                        // Only event facts built from an addressEntries record are passed to
                        // FactValidator.
                        FactValidator.Validate(eventFact, true);
                    }
                    eventFact.FactDate = ParseDate(GetFactCodeV(individual));
                    SetPlaceDescription(GetFactPlaceDetails(eventFact), eventPlace);
                    eventFact.Citations.AddCitations(CreateCitations(individual.GetCauseYear()));
                    ((Collection<Fact>)GetPersonFacts(person)).Add(eventFact);
                }

                // The christening fact depends on the FactCodeW date, the citations from code T
                // and the christening place. Code T also feeds the not-living check above.
                if (HasAnyData(GetFactCodeW(individual), GetFactCodeT(individual), new string[] { christeningPlace }))
                {
                    var christening = new Fact();
                    SetFactTag(christening, StringTable.GetString(39608));
                    SetFactPrimary(christening, true);
                    SetFactDate(christening, GetTaskDateBoxed(GetFactCodeW(individual)));
                    christening.PlaceDetails.Description = christeningPlace;
                    ((CitationCollection)GetFactCitations(christening)).AddCitations(CreateCitations(GetFactCodeT(individual)));
                    ((Collection<Fact>)GetPersonFacts(person)).Add(christening);
                }

                // This block and the three after it each add a fact with the same religious
                // affiliation resource string, plus a date, a temple and citations. Each fact is
                // added only when HasAnyData finds its date, citation code or text nonempty.
                if (HasAnyData(individual.GetSpouseRef(), GetFactCodeX(individual), new string[] { spouseText }))
                {
                    var spouseFact = new Fact();
                    SetFactTag(spouseFact, StringTable.GetString(57840));
                    SetFactReligiousAffiliation(spouseFact, GetResourceString(38654));
                    spouseFact.IsPrimary = true;
                    spouseFact.FactDate = (CustomDate)GetTaskDateBoxed(GetFactCodeY(individual));
                    SetFactTemple(spouseFact, CreateBoxedFact(GetFactCodeO(individual)));
                    ((CitationCollection)GetFactCitations(spouseFact)).AddCitations(CreateCitations(GetFactCodeX(individual)));
                    person.Facts.Add(spouseFact);
                }

                if (HasAnyData(GetFactCodeZ(individual), GetFactCodeAa(individual), new string[] { sealingText }))
                {
                    var sealingFact = new Fact();
                    SetFactTag(sealingFact, GetResourceString(78964));
                    SetFactReligiousAffiliation(sealingFact, GetResourceString(38654));
                    SetFactPrimary(sealingFact, true);
                    SetFactDate(sealingFact, GetTaskDateBoxed(GetFactCodeZ(individual)));
                    sealingFact.Temple = (string)CreateBoxedFact(GetFactCodeP(individual));
                    ((CitationCollection)GetFactCitations(sealingFact)).AddCitations(CreateCitations(GetFactCodeAa(individual)));
                    ((Collection<Fact>)GetPersonFacts(person)).Add(sealingFact);
                }

                if (HasAnyData(GetFactCodeAb(individual), GetFactCodeAc(individual), new string[] { parentText }))
                {
                    var parentFact = new Fact();
                    SetFactTag(parentFact, StringTable.GetString(57828));
                    SetFactReligiousAffiliation(parentFact, GetResourceString(38654));
                    parentFact.IsPrimary = true;
                    SetFactDate(parentFact, GetTaskDateBoxed(individual.GetParentRef()));
                    SetFactTemple(parentFact, GetTempleName(GetFactCodeAd(individual)));
                    ((CitationCollection)GetFactCitations(parentFact)).AddCitations(CreateCitations(GetFactCodeAc(individual)));
                    ((Collection<Fact>)GetPersonFacts(person)).Add(parentFact);
                }

                if (HasAnyData(GetFactCodeAe(individual), GetFactCodeAf(individual), new string[] { familyText }))
                {
                    var familyFact = new Fact();
                    SetFactTag(familyFact, StringTable.GetString(57816));
                    SetFactReligiousAffiliation(familyFact, GetResourceString(38654));
                    SetFactPrimary(familyFact, true);
                    SetFactDate(familyFact, GetTaskDateBoxed(individual.GetFamilyRef()));
                    familyFact.Temple = (string)CreateBoxedFact(individual.GetFamilyOrder());
                    ((CitationCollection)GetFactCitations(familyFact)).AddCitations(CreateCitations(GetFactCodeAf(individual)));
                    ((Collection<Fact>)GetPersonFacts(person)).Add(familyFact);
                }

                // Events parsed from the event code are appended unless IsNotFamily rejects them,
                // so the person receives only events that pass that test.
                IEnumerable<Fact> events = ParseEvents(GetEventCode(individual), false);
                CollectionExtensions.AddRange<Fact>((ICollection<Fact>)GetPersonFacts(person), events.Where(DelegateCache.SharedInstance.IsNotFamily));

                // The note text and its format are both written to the Import object of the
                // person's story, and the format comes from a resource string.
                SetFlatNoteText(GetStoryImport(GetPersonStory(person)), GetFlatNoteText(CreateBoxedAddress(GetNoteCodeA(individual))));
                SetFlatNoteFormat(((Story)GetPersonStory(person)).Import, GetResourceString(14472));
                // Multimedia is imported only after the story note has been set up.
                ImportMultimedia(individual.Multimedia, person);

                var address = (Address)CreateBoxedPlace(GetFactCodeAg(individual));
                // The address fact is added only when IsAddressEmpty reports that the parsed
                // address has content.
                if (!IsAddressEmpty(address))
                {
                    var addressFact = new Fact();
                    SetFactTag(addressFact, StringTable.GetString(37260));
                    addressFact.Address = address;
                    SetFactPrimary(addressFact, true);
                    ((Collection<Fact>)GetPersonFacts(person)).Add(addressFact);
                }

                ((CitationCollection)GetPersonCitations(person)).AddCitations(CreateCitations(GetFactCodeAh(individual)));

                // DNA data comes from the first aace entry that filter.Matches accepts while
                // ExpectedCount holds this record number. With no match, the person gets no DNA
                // tests at all.
                var dna = aace.FirstOrDefault(filter.Matches);
                if (dna != null)
                {
                    var ydna = new YDNA();
                    // The Y test name gets a date suffix only when GetDnaDate is after 1 January
                    // 1970. Earlier or default dates give an empty suffix, and the format string
                    // comes from the resource table and uses the invariant culture.
                    var testDate = IsFirstDateAfter(GetDnaDate(dna), new DateTime(1970, 1, 1))
                        ? dna.GetTimestamp().ToString((string)GetResourceString(78976), CultureInfo.InvariantCulture)
                        : string.Empty;
                    SetYdnaHaplogroup(ydna, CreateRecordByCode(GetDnaCodeA(dna)));
                    ydna.Name = (string)ConcatStrings(GetText(dna.GetOrder2()), testDate);
                    AddNoteToCollection(GetDnaTestNotes(ydna), CreateBoxedAddress(GetDnaCodeB(dna)));
                    SetDnaTestDescription(ydna, CreateRecordByCode(GetDnaCodeC(dna)));
                    // Only marker pairs that pass HasPositiveCount become STR entries on the Y
                    // test.
                    CollectionExtensions.AddRange<YDNASTR>(ydna.STRs, ((IEnumerable<Tuple<int, short>>)dna.GetPairs())
                        .Where(DelegateCache.SharedInstance.HasPositiveCount)
                        .Select(DelegateCache.SharedInstance.ToYdnaStr));
                    ((Biology)GetPersonBiology(person)).YDNA.Add(ydna);

                    var mtdna = new MtDNA();
                    // The mtDNA name follows the same rule as the Y test: the date is appended
                    // only when it is after 1 January 1970.
                    var mtDate = GetDnaDateB(dna) > new DateTime(1970, 1, 1)
                        ? GetDnaDateB(dna).ToString((string)GetResourceString(78976), (IFormatProvider)GetInvariantCulture())
                        : string.Empty;
                    SetMtDnaHaplogroup(mtdna, CreateRecordByCode(GetDnaCodeD(dna)));
                    SetDnaTestName(mtdna, ConcatStrings(CreateRecordByCode(GetDnaCodeE(dna)), mtDate));
                    AddNoteToCollection(GetDnaTestNotes(mtdna), CreateNote(GetDnaCodeF(dna)));
                    SetDnaTestDescription(mtdna, CreateRecordByCode(GetDnaCodeG(dna)));
                    // Only indexes that pass IsPositive become SNP entries on the mtDNA test.
                    CollectionExtensions.AddRange<MtDNASNP>(mtdna.SNPs, ((IEnumerable<int>)dna.GetIndexes())
                        .Where(DelegateCache.SharedInstance.IsPositive)
                        .Select(DelegateCache.SharedInstance.ToMtDnaSnp));
                    ((Biology)GetPersonBiology(person)).MtDNA.Add(mtdna);
                }

                // The record-number-to-ID mapping is recorded before the person is stored. It uses
                // the person's final ID, which may be the GUID-based one set earlier.
                idsByIndex.Add(filter.ExpectedCount, person.Id);
                ((DataCollection)dataCollection).PeopleCollection.AddWithoutUpdate(person);
            }
        }

        #endregion // methods
    }
}

/*
 * Converts each parsed person record into a Person, adds it to the data collection, and then sets
 * the family's home person. The sex field decides whether a record is imported at all. The
 * addresses entry at the same position supplies extra name parts, facts, media and an address. A
 * running count ties each record to that entry, to its automated record ID and to its key in
 * notesByCode, which is later used to resolve the home person's id. The method reads
 * personRecords, addresses, notesByCode, dataCollection and currentRecord as shared static state.
 */
using Telvozo.MyFamilyTree;
using CollectionUtilities;
using Localization3;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CollectionExtensions = CollectionUtilities.CollectionExtensions;

namespace FamilyTreeImport4
{
    internal partial class Accessors2
    {
        private static void ImportPeople()
        {
            int count = 0;
            foreach (PersonRecord record in personRecords)
            {
                Person person = Person.NewPersonWithNoName();

                // count is incremented before the sex check, so a skipped record still uses up a
                // position. The addresses index, the automated ID numbers and the notesByCode keys
                // therefore follow the record's place in personRecords, not the number of people
                // imported.
                count++;

                // Parse demographics
                string sex = record.Sex;
                // Sex is mapped to Male, Female or NotYetKnown by comparing it with three
                // localized texts. Any other value reaches the continue below, so no Person is
                // added for that record.
                if (sex == (string)GetText(37218))
                {
                    SetBiologySex(person.Biology, Sex.Male);
                }
                else if (StringEquals(sex, GetText(37224)))
                {
                    SetBiologySex(GetPersonBiology(person), Sex.Female);
                }
                else if (StringEquals(sex, GetText(37230)))
                {
                    SetBiologySex(GetPersonBiology(person), Sex.NotYetKnown);
                }
                else
                {
                    continue;
                }

                EventRecord2 extra = null;
                // extra is the addresses entry at index count - 1. For example, the third record
                // (count 3) takes addresses[2] only when the list holds at least three items.
                // Otherwise extra stays null, and every extra?. call below passes null along.
                if (GetTypedValueListCount(addresses) > count - 1)
                {
                    extra = addresses[count - 1];
                }

                Name name = new Name();
                // The Cxlb flag is set to false before the name parts are assigned and set back to
                // true only once they are all in place.
                SetNameFlagCxlb(name, false);
                SetNameIsPrimary(name, true);
                // The given names are combined from three record fields, while the surname and
                // suffix are looked up as text by index.
                SetNameNames(name, GetName(GetNameFieldA(record), GetNameFieldB(record), GetNameFieldC(record)));
                SetNameSurname(name, GetText((int?)GetNameSurnameIndex(record)));
                name.Prefix = GetText(extra?.GetLevel());
                SetNameSuffix(name, GetText((int?)GetNameFieldD(record)));
                SetNameNickname(name, GetText(extra?.Nickname));
                SetNameFlagCxlb(name, true);
                ((CitationCollection)GetNameCitations(name)).AddRange(BuildCitations(record.GetSortKey()));
                AddNameToCollection(person.Names, name);

                // The married and aka names come only from extra, so with no extra entry both
                // calls receive whatever GetText returns for null.
                AddNameOfType(person, GetText(extra?.GetMask()), NameType.Married, null);
                AddNameOfType(person, GetText(extra?.GetRank()), NameType.Aka, null);
                SetObjectBaseLastSaved(person, record.GetUpdatedAt());

                // Assign custom IDs
                if (!string.IsNullOrWhiteSpace((string)GetNameFieldE(record)))
                {
                    // Up to three custom IDs are attached. The record's own ID and the ancestral
                    // file number are added only when their fields are not blank. The automated
                    // record ID is added for every imported record.
                    CustomUniqueId recordId = new CustomUniqueId { Id = (string)GetNameFieldE(record) };
                    SetCustomUniqueIdType(recordId, GetText(78870));
                    person.CustomIds.Add(recordId);
                }
                if (!IsBlankText(GetNameFieldF(record)))
                {
                    CustomUniqueId fileNumber = new CustomUniqueId();
                    SetCustomUniqueIdId(fileNumber, GetNameFieldF(record));
                    fileNumber.Type = (string)GetText(39072);
                    SetCustomUniqueIdKind(fileNumber, IdKind.AncestralFileNumber);
                    person.CustomIds.Add(fileNumber);
                }
                // The automated ID is count formatted with the invariant culture, so the fifth
                // record always gets "5" whatever the current culture is.
                CustomUniqueId automatedId = new CustomUniqueId { Id = count.ToString((IFormatProvider)GetInvariantCulture()) };
                SetCustomUniqueIdType(automatedId, GetText(43326));
                SetCustomUniqueIdKind(automatedId, IdKind.AutomatedRecordId);
                person.CustomIds.Add(automatedId);

                // The description fact is created only when the mode text from extra is not null,
                // empty or whitespace. GetText is called again for the details.
                if (!string.IsNullOrWhiteSpace(GetText(extra?.GetMode())))
                {
                    Fact descriptionFact = new Fact();
                    SetFactTag(descriptionFact, StringTable.GetString(37302));
                    SetFactIsPrimary(descriptionFact, true);
                    SetFactDetails(descriptionFact, GetText(extra?.GetMode()));
                    ((Collection<Fact>)GetPersonFacts(person)).Add(descriptionFact);
                }

                // Parse events
                string birthPlace = ComposeNames(GetPersonDeathMonth(record), GetPersonDeathDay(record), GetPersonMarriageYear(record), GetPersonMarriageMonth(record));
                // Each place string is composed from four fields by ComposeNames.
                // secondOrdinancePlace draws only on extra, so it is built from null inputs when
                // no entry exists.
                string deathPlace = ComposeNames(GetPersonEmigrationYear(record), GetPersonEmigrationMonth(record), GetPersonImmigrationYear(record), record.GetImmigrationMonth());
                string eventPlace = ComposeNames(GetPersonBurialYear(record), GetPersonBurialMonth(record), GetPersonBurialDay(record), GetPersonResidenceYear(record));
                string marriagePlace = ComposeNames(record.GetCensusYear(), GetPersonCensusMonth(record), record.GetCensusDay(), record.GetProbateYear());
                string secondOrdinancePlace = ComposeNames(extra?.GetPriority(), extra?.GetStatus(), extra?.GetCount(), extra?.GetScore());
                string secondTemple = GetText((int?)GetPersonProbateDay(record));
                string firstTemple = GetText((int?)GetPersonGeneration(record));
                string deathCause = GetText(extra?.GetFlags());

                // Birth and death are always dated and given a place and citations. The other
                // events below become facts only when ShouldKeepFact accepts them.
                SetFactDate(GetPersonBirth(person), ParseRecordDate(record.BirthDate));
                ((Place)GetFactPlaceDetails(GetPersonBirth(person))).Description = birthPlace;
                ((CitationCollection)GetFactCitations(GetPersonBirth(person))).AddRange(BuildCitations(GetPersonMarriageDay(record)));

                SetFactDate(GetPersonDeath(person), ParseRecordDate(record.DeathDate));
                ((Place)GetFactPlaceDetails(GetPersonDeath(person))).Description = deathPlace;
                ((CitationCollection)GetFactCitations(person.Death)).AddRange(BuildCitations(GetPersonImmigrationDay(record)));
                SetFactCause(GetPersonDeath(person), deathCause);
                // ShouldKeepFact gets the date, the citation source and the related texts. Here it
                // decides only the living status, because the death fact has already been filled
                // in.
                if (ShouldKeepFact(record.DeathDate, GetPersonImmigrationDay(record), new string[] { deathPlace, deathCause }))
                {
                    SetPersonIsLiving(person, false);
                }

                // ShouldKeepFact is given the baptism date, the residence month and the event
                // place.
                if (ShouldKeepFact(GetPersonBaptismDate(record), GetPersonResidenceMonth(record), new string[] { eventPlace }))
                {
                    Fact eventFact = new Fact();
                    SetFactTag(eventFact, GetText(39526));
                    SetFactIsPrimary(eventFact, true);
                    SetFactDate(eventFact, ParseRecordDate(GetPersonBaptismDate(record)));
                    SetPlaceDescription(GetFactPlaceDetails(eventFact), eventPlace);
                    ((CitationCollection)GetFactCitations(eventFact)).AddRange(BuildCitations(GetPersonResidenceMonth(record)));
                    ((Collection<Fact>)GetPersonFacts(person)).Add(eventFact);
                }

                if (ShouldKeepFact(record.GetMarriageDate(), GetPersonProbateMonth(record), new string[] { marriagePlace }))
                {
                    Fact marriageFact = new Fact();
                    SetFactTag(marriageFact, StringTable.GetString(39608));
                    marriageFact.IsPrimary = true;
                    SetFactDate(marriageFact, ParseRecordDate(record.GetMarriageDate()));
                    ((Place)GetFactPlaceDetails(marriageFact)).Description = marriagePlace;
                    ((CitationCollection)GetFactCitations(marriageFact)).AddRange(BuildCitations(GetPersonProbateMonth(record)));
                    ((Collection<Fact>)GetPersonFacts(person)).Add(marriageFact);
                    // A kept marriage fact also marks the person as not living, just as a kept
                    // death does.
                    SetPersonIsLiving(person, false);
                }

                if (ShouldKeepFact(record.GetEvents(), GetPersonBirthYear2(record), new string[] { firstTemple }))
                {
                    Fact firstOrdinance = new Fact();
                    SetFactTag(firstOrdinance, GetText(57840));
                    SetFactReligiousAffiliation(firstOrdinance, GetText(38654));
                    SetFactIsPrimary(firstOrdinance, true);
                    // This date goes through ParseDate, while every other fact here uses
                    // ParseRecordDate.
                    SetFactDate(firstOrdinance, ParseDate(GetPersonEvents(record)));
                    // The temple is looked up with the same generation field that produced
                    // firstTemple. That text is otherwise used only in the ShouldKeepFact test
                    // above.
                    SetFactTemple(firstOrdinance, GetPlaceByIndex(GetPersonGeneration(record)));
                    ((CitationCollection)GetFactCitations(firstOrdinance)).AddRange(BuildCitations(GetPersonBirthYear2(record)));
                    ((Collection<Fact>)GetPersonFacts(person)).Add(firstOrdinance);
                }

                if (ShouldKeepFact(GetPersonProbateDate(record), GetPersonRecordNumber(record), new string[] { secondTemple, secondOrdinancePlace }))
                {
                    Fact secondOrdinance = new Fact();
                    SetFactTag(secondOrdinance, GetText(57816));
                    secondOrdinance.ReligiousAffiliation = StringTable.GetString(38654);
                    SetFactIsPrimary(secondOrdinance, true);
                    SetFactDate(secondOrdinance, ParseRecordDate(GetPersonProbateDate(record)));
                    SetPlaceDescription(GetFactPlaceDetails(secondOrdinance), secondOrdinancePlace);
                    // The temple comes from the probate day field, the same source as secondTemple
                    // in the keep test.
                    SetFactTemple(secondOrdinance, GetPlaceByIndex(GetPersonProbateDay(record)));
                    ((CitationCollection)GetFactCitations(secondOrdinance)).AddRange(BuildCitations(GetPersonRecordNumber(record)));
                    person.Facts.Add(secondOrdinance);
                }

                // When extra is null, 0 is passed here and to AttachMedia and LogAddresses below.
                IEnumerable<Fact> facts = BuildFacts(extra != null ? extra.Event : 0, false);
                CollectionExtensions.AddRange((ICollection<Fact>)GetPersonFacts(person), facts);

                // The story's note text is built from the record's note value, and its format is
                // set separately on the same story import.
                SetFlatNoteText(GetStoryImport(GetPersonStory(person)), BuildNameText(GetFlatNoteValue(record)));
                SetFlatNoteFormat(GetStoryImport(GetPersonStory(person)), GetText(14472));

                AttachMedia(extra != null ? extra.Multimedia : 0, person);

                Address address = LogAddresses(extra != null ? extra.GetSequence() : 0);
                // An address fact is added only when LogAddresses returns an address that
                // IsAddressEmpty does not report as empty.
                if (!IsAddressEmpty(address))
                {
                    Fact addressFact = new Fact();
                    SetFactTag(addressFact, GetText(37260));
                    SetFactAddress(addressFact, address);
                    SetFactIsPrimary(addressFact, true);
                    ((Collection<Fact>)GetPersonFacts(person)).Add(addressFact);
                }

                // The person's id is stored under count, so a later lookup by record number finds
                // the Person built from that position. The person is then added with
                // AddWithoutUpdate.
                notesByCode.Add(count, (string)GetObjectBaseId(person));
                ((DataCollection)dataCollection).PeopleCollection.AddWithoutUpdate(person);
            }

            string homePersonId;
            // The home person is found by currentRecord's root home person number. If that number
            // has no entry, for example because its record was skipped for an unknown sex, the
            // family properties are left unchanged. Otherwise both the last-saved person and the
            // home person get the same id.
            if (notesByCode.TryGetValue(GetRootHomePersonNumber(currentRecord), out homePersonId))
            {
                SetFamilyLastSavedPersonId(GetFamilyProperties(dataCollection), homePersonId);
                SetFamilyHomePersonId(GetFamilyProperties(dataCollection), homePersonId);
            }
        }
    }
}

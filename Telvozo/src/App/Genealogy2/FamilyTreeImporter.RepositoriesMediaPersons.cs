/*
 * Copies three source lists into the tree's data collections: repositories, media files and
 * individuals, each walked in order by one static method of this partial class. Each method counts
 * records from 1 and, for each record it keeps, adds a position-to-new-id entry to RepositoryIds,
 * MediaIds or PersonIds and adds the new object to TreeData. Text fields go through LookupText,
 * dates through ConvertDate or ConvertDateToObject, and citation lists through ConvertCitations.
 * ImportPersons indexes the shared titles list to tag a person's event fact, so titles has to be
 * filled before it runs.
 */
namespace App.Genealogy2 {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using Telvozo.MyFamilyTree;

    internal partial class FamilyTreeImporter
    {
        private static void ImportRepositories()
        {
            // Index is the 1-based position in repositories. It is bumped before the primary
            // check, so skipped records still use up a number and later entries keep their source
            // position. For example, if the second record is primary, the third record maps under
            // key 3.
            int index = 0;
            foreach (Genealogy5.Registry2.RepositoryRecord record in repositories)
            {
                Repository repository = new Repository();
                index++;
                // A primary record gets no id entry and nothing in RepositoryCollection; the
                // Repository built above for it is dropped.
                if (record.GetIsPrimary())
                {
                    continue;
                }
                // The id is recorded before any field is filled and is read from the new object,
                // so it does not depend on the title or address.
                RepositoryIds.Add(index, (string)GetObjectBaseId(repository));
                repository.Title = LookupText(GetRepositoryNameCode(record));
                ((Address)GetRepositoryAddress(repository)).Details = global::StringExtensions.StringHelpers.JoinNonBlankValues(GetString(20150),
                new string[] {
                    LookupText(record.Address1),
                    LookupText(record.Address2),
                    LookupText(record.GetOrdinal()),
                    LookupText(GetRepositorySlotK(record))});
                // The four address parts above are joined with a separator taken from the string
                // table, and JoinNonBlankValues leaves out blank values. The phone then goes on
                // the same Address object.
                SetAddressPhone(GetRepositoryAddress(repository), LookupText(record.Phone));
                // The record's note is built and attached before the repository is added to the
                // collection.
                AddNoteToCollection(repository.Notes, BuildNote(record.Note));
                ((DataCollection)TreeData).RepositoryCollection.Add(repository);
            }
        }

        private static void ImportMediaObjects()
        {
            // As with repositories, index counts every media file, including ones that yield no
            // file, so MediaIds keys match source positions.
            int index = 0;
            foreach (Genealogy5.Registry2.MediaFile media in mediaFiles)
            {
                index++;
                // CreatePackagedFile works from the looked-up file name, TreeData and MediaPaths.
                // When it returns null, the media gets no id entry and nothing is added to the
                // collection.
                PackagedFile file = PackagedFileHelpers.PackagedFileUtil.CreatePackagedFile(LookupText(GetMediaFileName(media)), TreeData, MediaPaths, null, null);
                if (file != null)
                {
                    // The caption becomes the title, and the description is copied into the same
                    // properties object.
                    SetPackagedFileTitle(GetPackagedFileProperties(file), LookupText(GetMediaCaption(media)));
                    ((PackagedFileProperties)GetPackagedFileProperties(file)).Description = LookupText(GetMediaDescription(media));
                    MediaIds.Add(index, (string)GetObjectBaseId(file));
                    ((DataCollection)TreeData).PackagedFileCollection.Add(file);
                }
                // Only files that are Photo instances get the extra fields stored. A null file
                // also fails this cast, so nothing is stored for it.
                Photo photo = file as Photo;
                if (photo != null)
                {
                    StoreRecord(photo, GetMediaSlotM(media), GetMediaSlotQ(media), GetMediaSlotK(media), media.GetCitation(), GetMediaFlagE(media), GetMediaFlagG(media), GetMediaSlotI(media));
                }
            }
        }

        private static void ImportPersons()
        {
            // Index is the 1-based position in individuals and is bumped before the sex check, so
            // a skipped individual leaves a gap in PersonIds and in the automated record ids.
            int index = 0;
            foreach (Genealogy5.Registry2.Individual individual in individuals)
            {
                Person person = (Person)CreateNamelessPerson();
                index++;
                string sex = (string)GetPersonSex(individual);
                // Sex is matched against three string-table entries; the first comparison uses
                // StringEquals and the other two use plain equality. Any other value skips the
                // individual: no person is added and no id entry is made.
                if (StringEquals(sex, GetString(37218)))
                {
                    SetBiologySex(person.Biology, Sex.Male);
                }
                else if (sex == (string)GetString(37224))
                {
                    SetBiologySex(GetPersonBiology(person), Sex.Female);
                }
                else if (sex == (string)GetString(37230))
                {
                    SetBiologySex(GetPersonBiology(person), Sex.NotYetKnown);
                }
                else
                {
                    continue;
                }

                // Each optional id is added only when its looked-up text is not blank. The
                // reference number gets a type but no explicit kind.
                string referenceNumber = LookupText(GetPersonSlotP(individual));
                if (!IsBlank(referenceNumber))
                {
                    CustomUniqueId referenceId = new CustomUniqueId();
                    SetUniqueIdValue(referenceId, referenceNumber);
                    SetUniqueIdType(referenceId, GetString(78870));
                    person.CustomIds.Add(referenceId);
                }

                string externalReference = LookupText(GetPersonSlotL(individual));
                if (!IsBlank(externalReference))
                {
                    CustomUniqueId externalId = new CustomUniqueId();
                    SetUniqueIdValue(externalId, externalReference);
                    SetUniqueIdType(externalId, GetString(78892));
                    SetUniqueIdKind(externalId, IdKind.ExternalReferenceId);
                    person.CustomIds.Add(externalId);
                }

                // The ancestral file number is tested for null or whitespace on its raw value, not
                // through LookupText.
                if (!string.IsNullOrWhiteSpace((string)GetPersonAfn(individual)))
                {
                    CustomUniqueId afnId = new CustomUniqueId();
                    afnId.Id = (string)GetPersonAfn(individual);
                    afnId.Type = (string)GetString(39072);
                    SetUniqueIdKind(afnId, IdKind.AncestralFileNumber);
                    person.CustomIds.Add(afnId);
                }

                // Every kept person gets an automated record id holding its source position in
                // invariant culture. For example, the fourth individual gets "4", even if earlier
                // ones were skipped.
                CustomUniqueId recordId = new CustomUniqueId();
                SetUniqueIdValue(recordId, index.ToString(CultureInfo.InvariantCulture));
                SetUniqueIdType(recordId, GetString(43326));
                SetUniqueIdKind(recordId, IdKind.AutomatedRecordId);
                person.CustomIds.Add(recordId);

                Name name = new Name();
                // The primary name is flagged uninitialized while its given names, suffix, prefix,
                // nickname and surname are set. It is flagged initialized only after all of these
                // are assigned and before it joins the person's names.
                SetNameIsInitialized(name, false);
                SetNameIsPrimary(name, true);
                SetNameNames(name, GetName(GetPersonSlotX(individual), GetPersonSlotZ(individual), GetPersonSlotAb(individual)));
                SetNameSuffix(name, LookupText(GetPersonSuffixCode(individual)));
                name.Prefix = LookupText(GetPersonPrefixCode(individual));
                SetNameNickname(name, LookupText(GetPersonNicknameCode(individual)));
                SetNameSurname(name, LookupText(GetPersonSurnameCode(individual)));
                SetNameIsInitialized(name, true);
                AddNameToCollection(GetPersonNames(person), name);
                // Married, also-known-as and custom names are added after the primary name; the
                // custom one carries a label from the string table.
                AddNameTo(person, LookupText(GetPersonSlotD(individual)), NameType.Married, null);
                AddNameTo(person, LookupText(GetPersonSlotN(individual)), NameType.Aka, null);
                AddName(person, LookupText(GetPersonSlotR(individual)), NameType.Custom, GetString(45090));
                // The source record's modified date becomes the person's last-saved value.
                SetObjectBaseLastSaved(person, individual.GetModifiedDate());

                string details = LookupText(GetPersonSlotB(individual));
                // A details fact is made only for non-blank text. It is the first fact added,
                // ahead of the event facts below.
                if (!IsBlank(details))
                {
                    Fact detailsFact = new Fact();
                    SetFactTag(detailsFact, Localization3.StringTable.GetString(37302));
                    detailsFact.IsPrimary = true;
                    SetFactDetails(detailsFact, details);
                    ((Collection<Fact>)GetPersonFacts(person)).Add(detailsFact);
                }

                // The four place strings are built once and reused. deathPlace and otherPlace both
                // feed the living check, and each place also becomes the place description of its
                // fact.
                string birthPlace = FormatKey(GetPersonSlotEp(individual), GetPersonSlotEr(individual), GetPersonSlotEt(individual), GetPersonSlotEv(individual));
                string deathPlace = BuildKey(GetPersonSlotFj(individual), GetPersonSlotFl(individual), individual.GetDeathNote(), individual.GetDeathCitation());
                string eventPlace = FormatKey(individual.GetBirthCount(), individual.GetDeathOrdinal(), GetPersonSlotFd(individual), GetPersonSlotFf(individual));
                string otherPlace = BuildKey(GetPersonSlotFt(individual), GetPersonSlotFv(individual), GetPersonSlotFx(individual), individual.GetDeathIsTextAlt());
                string firstTemple = LookupText(GetPersonSlotHh(individual));
                string secondTemple = LookupText(individual.GetSurnameNote());
                string cause = LookupText(GetPersonSlotGf(individual));

                ((Fact)GetPersonBirth(person)).FactDate = (CustomDate)ConvertDateToObject(GetPersonBirthDate(individual));
                SetPlaceDescription(person.Birth.PlaceDetails, birthPlace);
                ((CitationCollection)GetFactCitations(GetPersonBirth(person))).AddCitations(ConvertCitations(individual.GetSurnameFormat()));
                // Birth and death are filled unconditionally, unlike the facts below, which are
                // added only when HasEventData reports something.
                SetFactDate(GetPersonDeath(person), ConvertDate(individual.DeathDate));
                SetPlaceDescription(GetFactPlaceDetails(GetPersonDeath(person)), deathPlace);
                ((CitationCollection)GetFactCitations(GetPersonDeath(person))).AddCitations(ConvertCitations(GetPersonSlotHv(individual)));
                SetFactCause(GetPersonDeath(person), cause);
                // The person is marked not living when HasEventData finds data either in the death
                // fields (date, citations, place, cause) or in the other-event fields. Otherwise
                // the living flag stays as CreateNamelessPerson left it.
                if (HasEventData(GetPersonDeathDate(individual), individual.GetSurnameQuality(), new string[] {
                    deathPlace,
                    cause}
                ) || HasEventData(individual.GetDeathPlace(), individual.GetSurnameCitation(), new string[] {
                    otherPlace}
                ))
                {
                    SetPersonIsLiving(person, false);
                }

                // The event fact is added only when HasEventData finds data in its date, its
                // citations or eventPlace.
                if (HasEventData(individual.GetBirthPlaceDate(), individual.GetSurnameIsRange(), new string[] {
                    eventPlace}
                ))
                {
                    Fact eventFact = new Fact();
                    eventFact.IsPrimary = true;
                    Genealogy5.Registry2.TitleRecord title = null;
                    // EventType is 1-based into titles; zero or less means no title, and the generic
                    // tag is used.
                    if (GetPersonEventType(individual) > 0)
                    {
                        title = titles[individual.EventType - 1];
                    }
                    // A null title, whether from EventType zero or below or from a null entry in
                    // titles, falls back to a generic tag. A found title supplies both tag and tag
                    // type, and then the fact is validated.
                    if (title == null)
                    {
                        SetFactTag(eventFact, GetString(39526));
                    }
                    else
                    {
                        SetFactTag(eventFact, GetCitationSlotWs(title));
                        eventFact.TagType = LookupText(title.Title);
                        DistanceCalculators.FactValidator.Validate(eventFact, true);
                    }
                    eventFact.FactDate = (CustomDate)ConvertDateToObject(GetPersonSlotEx(individual));
                    SetPlaceDescription(eventFact.PlaceDetails, eventPlace);
                    ((CitationCollection)GetFactCitations(eventFact)).AddCitations(ConvertCitations(GetPersonSlotHt(individual)));
                    ((Collection<Fact>)GetPersonFacts(person)).Add(eventFact);
                }

                // This fact and the two temple facts below follow the same pattern: test date,
                // citations and place text with HasEventData, then build a primary fact with a
                // fixed tag.
                if (HasEventData(GetPersonSlotFr(individual), GetPersonSlotHx(individual), new string[] {
                    otherPlace}
                ))
                {
                    Fact otherFact = new Fact();
                    otherFact.Tag = (string)GetString(39608);
                    otherFact.IsPrimary = true;
                    SetFactDate(otherFact, ConvertDateToObject(GetPersonSlotFr(individual)));
                    SetPlaceDescription(GetFactPlaceDetails(otherFact), otherPlace);
                    ((CitationCollection)GetFactCitations(otherFact)).AddCitations(ConvertCitations(GetPersonSlotHx(individual)));
                    person.Facts.Add(otherFact);
                }

                // The second temple fact is added before the first one, so it comes earlier in the
                // person's facts. Both facts take their religious affiliation from the same
                // string-table entry.
                if (HasEventData(GetPersonSlotHj(individual), GetPersonSlotIb(individual), new string[] {
                    secondTemple}
                ))
                {
                    Fact secondTempleFact = new Fact();
                    secondTempleFact.Tag = (string)GetString(57840);
                    SetFactReligiousAffiliation(secondTempleFact, GetString(38654));
                    SetFactIsPrimary(secondTempleFact, true);
                    SetFactDate(secondTempleFact, ConvertDate(individual.GetSurnameAltDate()));
                    // The temple is translated from the raw source field, not from the looked-up
                    // text used in the HasEventData check.
                    SetFactTemple(secondTempleFact, TranslateTemple(individual.GetSurnameNote()));
                    ((CitationCollection)GetFactCitations(secondTempleFact)).AddCitations(ConvertCitations(GetPersonSlotIb(individual)));
                    ((Collection<Fact>)GetPersonFacts(person)).Add(secondTempleFact);
                }

                if (HasEventData(GetPersonSlotHf(individual), GetPersonSlotHz(individual), new string[] {
                    firstTemple}
                ))
                {
                    Fact firstTempleFact = new Fact();
                    SetFactTag(firstTempleFact, GetString(57816));
                    SetFactReligiousAffiliation(firstTempleFact, Localization3.StringTable.GetString(38654));
                    firstTempleFact.IsPrimary = true;
                    SetFactDate(firstTempleFact, ConvertDateToObject(GetPersonSlotHf(individual)));
                    firstTempleFact.Temple = TranslateTemple(GetPersonSlotHh(individual));
                    ((CitationCollection)GetFactCitations(firstTempleFact)).AddCitations(ConvertCitations(individual.GetSurnameSource()));
                    ((Collection<Fact>)GetPersonFacts(person)).Add(firstTempleFact);
                }

                // Converted events are appended after all the facts built above, so they follow
                // them in the collection.
                IEnumerable<Fact> events = ConvertEvents(GetPersonEvent(individual), false);
                CollectionUtilities.CollectionExtensions.AddRange<Fact>((ICollection<Fact>)GetPersonFacts(person), events);
                ((FlatNote)GetStoryImport(GetPersonStory(person))).Text = (string)GetFlatNoteText(BuildNote(GetPersonNote(individual)));
                // The person's note is copied as plain text into the story's import note, and the
                // note's format is set from the string table.
                SetFlatNoteFormat(((Story)GetPersonStory(person)).Import, GetString(14472));
                AttachMedia(GetPersonMultimedia(individual), person);

                // The address fact is added last, and only when BuildAddress yields a non-empty
                // address.
                Address address = BuildAddress(individual.GetEventOrdinal());
                if (!IsAddressEmpty(address))
                {
                    Fact addressFact = new Fact();
                    SetFactTag(addressFact, GetString(37260));
                    addressFact.Address = address;
                    SetFactIsPrimary(addressFact, true);
                    person.Facts.Add(addressFact);
                }

                person.Citations.AddCitations(ConvertCitations(GetPersonSlotIp(individual)));
                // People go in through AddWithoutUpdate, while repositories and media files use
                // Add.
                PersonIds.Add(index, (string)GetObjectBaseId(person));
                ((DataCollection)TreeData).PeopleCollection.AddWithoutUpdate(person);
            }
        }
    }
}

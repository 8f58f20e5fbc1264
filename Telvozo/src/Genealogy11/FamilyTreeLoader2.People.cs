/*
 * Turns each loaded record into a Person, adds it to the data collection, then chooses the home
 * person. For each record, ImportPeople reads sex, ids, names, events, ordinances, notes, address
 * and citations. It takes these from the record's accessors and from index-based lookups through
 * GetFormattedItem and GetFactText. Optional facts are created only when HasUsableDate accepts
 * their date, citation source and text. A running index ties each record to its lookup row, its
 * automated record id and its entry in personIdsByIndex. That map is read at the end to resolve
 * the home person from currentRecord.
 */
namespace Genealogy11;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telvozo.MyFamilyTree;
using NameParsing;
using Localization3;

#nullable disable

internal partial class FamilyTreeLoader2
{
  /// <summary>
  /// Converts the loaded records into people of the data collection.
  /// </summary>
  private static void ImportPeople()
  {
    // Incremented before first use, so the first record gets index 1. The same value keys the
    // lookups, the record id and personIdsByIndex.
    int index = 0;

    foreach (EventRecord record in entries)
    {
      Person person = (Person)CreateNewPerson();
      index++;

      // Only three sex values are accepted. Any other value skips the record through continue. The
      // index has already advanced, so later records keep their positions, and the skipped one
      // never enters personIdsByIndex.
      string sex = (string)GetFactSex(record);
      if (AreStringsEqual(sex, GetCalendarItem(37218)))
        SetBiologySex(person.Biology, Sex.Male);
      else if (sex == StringTable.cwao(37224))
        SetBiologySex(GetPersonBiology(person), Sex.Female);
      else if (AreStringsEqual(sex, StringTable.cwao(37230)))
        person.Biology.Sex = Sex.NotYetKnown;
      else
        continue;

      // Column 11 of the current row becomes an extra id only when it holds non-blank text.
      string customIdValue = (string)GetFormattedItem(index, 11);
      if (!string.IsNullOrWhiteSpace(customIdValue))
      {
        CustomUniqueId customId = new CustomUniqueId();
        SetUniqueIdValue(customId, customIdValue);
        SetUniqueIdType(customId, GetCalendarItem(78870));
        person.CustomIds.Add(customId);
      }

      // Column 10 is added as an id marked IdKind.AncestralFileNumber only when it is not
      // whitespace.
      string ancestralFileNumber = (string)GetFormattedItem(index, 10);
      if (!IsWhiteSpaceOnly(ancestralFileNumber))
      {
        CustomUniqueId ancestralFileId = new CustomUniqueId();
        SetUniqueIdValue(ancestralFileId, ancestralFileNumber);
        SetUniqueIdType(ancestralFileId, GetCalendarItem(39072));
        SetUniqueIdKind(ancestralFileId, IdKind.AncestralFileNumber);
        person.CustomIds.Add(ancestralFileId);
      }

      // Every imported person gets this id. It is the running index formatted with the invariant
      // culture, so the text does not change with the machine's locale.
      CustomUniqueId recordId = new CustomUniqueId { Id = index.ToString((IFormatProvider)GetInvariantCulture()) };
      SetUniqueIdType(recordId, GetCalendarItem(43326));
      SetUniqueIdKind(recordId, IdKind.AutomatedRecordId);
      person.CustomIds.Add(recordId);

      // The person's Id comes from the record's GUID rather than from the index.
      person.Id = (string)GetGuidObject(GetFactGuid(record));

      // The primary name takes its nickname and prefix from columns 7 and 4. Given names, surname
      // and suffix are split out of the text in column 1.
      Name name = new Name();
      SetNameFlag(name, false);
      SetNameIsPrimary(name, true);
      SetNameNickname(name, GetFormattedItem(index, 7));
      SetNamePrefix(name, GetFormattedItem(index, 4));

      string givenNames;
      string surname;
      string suffix;
      // The sex variable is reused here as an out target. The sex branch above has already been
      // decided, so this does not change Biology.
      NameParser.ParseFullName(GetFactText(index, 1), out givenNames, out surname, out suffix, out sex);
      SetNameGivenNames(name, givenNames);
      SetNameSurname(name, surname);
      SetNameSuffix(name, suffix);
      name.IsInitialized = true;
      ((NameCollection)GetPersonNames(person)).Add(name);

      // Columns 5, 6, 3 and 2 supply extra names: married, also-known-as, and two custom-typed
      // names with their own labels.
      SetNameOfType(person, GetFormattedItem(index, 5), NameType.Married, null);
      SetNameOfType(person, GetFormattedItem(index, 6), NameType.Aka, null);
      SetNameOfType(person, GetFormattedItem(index, 3), NameType.Custom, StringTable.cwao(45090));
      AddPersonName(person, GetFormattedItem(index, 2), NameType.Custom, GetCalendarItem(45070));
      SetLastSaved(person, record.GetDateValue());

      // Column 8 becomes a primary fact only when it contains non-whitespace text.
      string details = GetFactText(index, 8);
      if (!IsWhiteSpaceOnly(details))
      {
        Fact detailsFact = new Fact();
        SetFactTag(detailsFact, GetCalendarItem(37302));
        SetFactIsPrimary(detailsFact, true);
        SetFactDetails(detailsFact, details);
        person.Facts.Add(detailsFact);
      }

      // All place texts and the cause of death are resolved up front. The later HasUsableDate
      // checks test them alongside the dates. One code, GetFactRankValue, is read twice, with 1
      // and 2, for the first ordinance's two texts.
      string birthPlace = (string)GetNameForOwner(GetFactPlaceCount(record), 2);
      string deathPlace = (string)GetNameForOwner(GetFactSlot(record), 2);
      string extraEventPlace = (string)GetNameForOwner(record.GetBirthPlaceCode(), 2);
      string otherEventPlace = GetName(GetFactOrderValue(record), 2);
      string firstTempleName = (string)GetNameForOwner(GetFactRankValue(record), 1);
      string firstTemplePlace = (string)GetNameForOwner(GetFactRankValue(record), 2);
      string secondTempleName = GetName(record.GetBurialPlaceCode(), 1);
      string secondTemplePlace = (string)GetNameForOwner(GetFactLevelValue(record), 2);
      string deathCause = (string)GetFormattedItem(index, 9);

      // Birth date, place and citations are written for every person, even when empty.
      SetFactDateObject(GetPersonBirth(person), RunBuildDate(GetFactBirthDate(record)));
      ((Place)GetFactPlaceDetails(person.Birth)).Description = birthPlace;
      person.Birth.Citations.AddRange(LoadCitations(GetFactPlaceValue(record)));

      ((Fact)GetPersonDeath(person)).FactDate = BuildDate(record.DeathDate);
      ((Place)GetFactPlaceDetails(GetPersonDeath(person))).Description = deathPlace;
      ((CitationCollection)GetFactCitations(person.Death)).AddRange(LoadCitations(GetFactSlotValue(record)));
      // Death is filled the same way, with no usability check, and also gets the cause of death
      // from column 9.
      SetFactCause(GetPersonDeath(person), deathCause);

      // IsLiving is cleared only when the death data or the other event's data passes
      // HasUsableDate. Otherwise the person keeps the value CreateNewPerson gave it.
      if (HasUsableDate(GetFactDeathDate(record), GetFactSlotValue(record), new string[] { deathPlace, deathCause })
          || HasUsableDate(GetFactValueObject(record), GetFactLengthValue(record), new string[] { otherEventPlace }))
        SetPersonIsLiving(person, false);

      // The extra event fact is created only when its date, citation source or place is usable.
      if (HasUsableDate(GetFactNameValue(record), GetFactWeightValue(record), new string[] { extraEventPlace }))
      {
        Fact extraEventFact = new Fact { Tag = (string)GetCalendarItem(39526) };
        SetFactIsPrimary(extraEventFact, true);
        SetFactDateObject(extraEventFact, RunBuildDate(GetFactNameValue(record)));
        SetPlaceDescription(GetFactPlaceDetails(extraEventFact), extraEventPlace);
        ((CitationCollection)GetFactCitations(extraEventFact)).AddRange(LoadCitations(GetFactWeightValue(record)));
        ((Collection<Fact>)GetPersonFacts(person)).Add(extraEventFact);
      }

      // Unlike the living check above, this test uses GetDeathPlaceSubCode as the citation source.
      // The fact's date comes from GetDeathPlaceRecord.
      if (HasUsableDate(GetFactValueObject(record), record.GetDeathPlaceSubCode(), new string[] { otherEventPlace }))
      {
        Fact otherEventFact = new Fact();
        SetFactTag(otherEventFact, GetCalendarItem(39608));
        SetFactIsPrimary(otherEventFact, true);
        otherEventFact.FactDate = (CustomDate)RunBuildDate(record.GetDeathPlaceRecord());
        SetPlaceDescription(GetFactPlaceDetails(otherEventFact), otherEventPlace);
        otherEventFact.Citations.AddRange(LoadCitations(GetFactLengthValue(record)));
        person.Facts.Add(otherEventFact);
      }

      // This ordinance fact uses the second temple name and place. Its temple is looked up from
      // the same level code used for the place.
      if (HasUsableDate(record.GetBurialPlaceRecord(), GetFactStatusValue(record), new string[] { secondTempleName, secondTemplePlace }))
      {
        Fact secondOrdinanceFact = new Fact { Tag = (string)GetCalendarItem(57840) };
        SetFactReligiousAffiliation(secondOrdinanceFact, StringTable.cwao(38654));
        SetFactIsPrimary(secondOrdinanceFact, true);
        SetFactDateObject(secondOrdinanceFact, BuildDate(GetFactTypeObject(record)));
        SetPlaceDescription(GetFactPlaceDetails(secondOrdinanceFact), secondTemplePlace);
        secondOrdinanceFact.Temple = GetTemple(GetFactLevelValue(record));
        ((CitationCollection)GetFactCitations(secondOrdinanceFact)).AddRange(LoadCitations(GetFactStatusValue(record)));
        ((Collection<Fact>)GetPersonFacts(person)).Add(secondOrdinanceFact);
      }

      // This ordinance fact uses the first temple texts. Its temple comes from GetFactByIndex on
      // the rank code.
      if (HasUsableDate(record.GetBurialRecord(), GetFactWidthValue(record), new string[] { firstTempleName, firstTemplePlace }))
      {
        Fact firstOrdinanceFact = new Fact();
        SetFactTag(firstOrdinanceFact, GetCalendarItem(57816));
        SetFactReligiousAffiliation(firstOrdinanceFact, StringTable.cwao(38654));
        SetFactIsPrimary(firstOrdinanceFact, true);
        SetFactDateObject(firstOrdinanceFact, RunBuildDate(GetFactRefObject(record)));
        firstOrdinanceFact.PlaceDetails.Description = firstTemplePlace;
        SetFactTemple(firstOrdinanceFact, GetFactByIndex(GetFactRankValue(record)));
        ((CitationCollection)GetFactCitations(firstOrdinanceFact)).AddRange(LoadCitations(GetFactWidthValue(record)));
        ((Collection<Fact>)GetPersonFacts(person)).Add(firstOrdinanceFact);
      }

      // Event facts from the record are appended after the fixed facts, so the fixed facts keep
      // their earlier positions in the list.
      IEnumerable<Fact> eventFacts = LoadFacts(GetFactEvent(record), false);
      CollectionUtilities.CollectionExtensions.AddRange<Fact>((ICollection<Fact>)GetPersonFacts(person), eventFacts);

      // The record's note is flattened into the story import text, and its format is then set.
      // Both calls go through the same story import object.
      SetFlatNoteText(GetStoryImport(GetPersonStory(person)), GetFlatNoteText(RunLoadNote(GetFactNote(record))));
      SetFlatNoteFormat(GetStoryImport(GetPersonStory(person)), GetCalendarItem(14472));
      SetGlobalValue(record.Multimedia, person);

      // The address becomes a fact only when IsAddressEmpty reports content.
      Address address = (Address)RunBuildAddress(GetFactRefValue(record));
      if (!IsAddressEmpty(address))
      {
        Fact addressFact = new Fact();
        SetFactTag(addressFact, StringTable.cwao(37260));
        SetFactAddress(addressFact, address);
        addressFact.IsPrimary = true;
        ((Collection<Fact>)GetPersonFacts(person)).Add(addressFact);
      }

      // Person-level citations are attached last, just before the person is registered.
      person.Citations.AddRange(LoadCitations(GetFactCitation(record)));
      // Only people that passed the sex check are mapped, so lookups by index fail for skipped
      // records.
      personIdsByIndex.Add(index, (string)GetObjectId(person));
      ((DataCollection)dataCollection).PeopleCollection.AddWithoutUpdate(person);
    }

    // The home person is set only when currentRecord's index maps to an imported person. If it
    // does not, the family properties are left unchanged.
    string homePersonId;
    if (personIdsByIndex.TryGetValue(GetAddressIndex(currentRecord), out homePersonId))
    {
      // The id is written twice, once through the setter and once through the property, on the
      // family properties of the same collection.
      SetFamilyPropertiesPersonId(((DataCollection)dataCollection).FamilyProperties, homePersonId);
      ((FamilyProperties)GetFamilyProperties(dataCollection)).HomePersonId = homePersonId;
    }
  }
}

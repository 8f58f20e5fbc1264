/*
 * Converts the loaded family records into relationships in the shared data collection.
 * ImportFamilies walks each family in citations and resolves husband and wife through
 * personIdsByIndex and PeopleCollection. It builds the facts described by the family's date and
 * place fields, links the two spouses, and then links every matching child to both parents, giving
 * a child its own sealing fact when one is recorded. The import relies on personIdsByIndex and the
 * people collection being filled first; otherwise each spouse becomes a placeholder and each child
 * is skipped. ParseParentChildTag, GetEventName, GetTemple and BuildAddress turn stored tags, ids
 * and contact rows into model values.
 */
using Telvozo.MyFamilyTree;
using FileIo2;
using Localization2;
using Localization3;
using StringExtensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Genealogy11
{
    internal partial class FamilyTreeLoader2
    {
        private static void ImportFamilies()
        {
            // The counter goes up before any skip, so after the nth family it holds n even when
            // earlier families were skipped. The child filter further down reads it through
            // state.MatchesMarriage.
            var state = new ImportState();
            state.expectedMarriage = 0;
            foreach (var family in citations)
            {
                state.expectedMarriage++;

                Person father;
                // A family with neither husband nor wife index (both 0) is dropped completely. It
                // adds no relationship and no children.
                if (GetFamilyHusband(family) == 0)
                {
                    if (GetFamilyWife(family) == 0)
                    {
                        continue;
                    }
                    father = null;
                }
                else if (personIdsByIndex.TryGetValue(GetFamilyHusband(family), out string fidq))
                {
                    father = ((DataCollection)dataCollection).PeopleCollection.Find(fidq, null);
                }
                else
                {
                    father = null;
                }

                Person wife = null;
                if (GetFamilyWife(family) != 0 && personIdsByIndex.TryGetValue(family.Wife, out string sidq))
                {
                    wife = ((DataCollection)dataCollection).PeopleCollection.Find(sidq, null);
                }

                var facts = new List<Fact>();
                // Field 2 of the owner entry gives the place text and field 1 gives the code. The
                // marriage and sealing lookups read different entries.
                string marriagePlace = (string)GetNameForOwner(GetFamilyMarriagePlace(family), 2);
                string sealingCode = (string)GetNameForOwner(GetFamilyMarriageCode(family), 1);
                string sealingPlace = (string)GetNameForOwner(GetFamilyMarriageCode(family), 2);

                // The fact is built only when HasUsableDate accepts the date, the value and the
                // place strings together.
                if (HasUsableDate(family.MarriageDate, GetFamilyMarriageValue(family), new string[] { marriagePlace }))
                {
                    var marriageFact = new Fact { IsFamily = true };
                    SetFactTag(marriageFact, GetCalendarItem(39118));
                    SetFactIsPrimary(marriageFact, true);
                    SetFactDateObject(marriageFact, RunBuildDate(GetFamilyMarriageDate(family)));
                    SetPlaceDescription(GetFactPlaceDetails(marriageFact), marriagePlace);
                    ((CitationCollection)GetFactCitations(marriageFact)).AddCitations(LoadCitations(GetFamilyMarriageValue(family)));
                    facts.Add(marriageFact);
                }

                // The second fact is built the same way from the alternate date, number, code and
                // place fields. It also carries a religious affiliation and the temple text from
                // GetTemple.
                if (HasUsableDate(GetFamilyMarriageDateObject(family), GetFamilyMarriageNumber(family), new string[] { sealingCode, sealingPlace }))
                {
                    var sealingFact = new Fact();
                    SetFactIsFamily(sealingFact, true);
                    SetFactTag(sealingFact, GetCalendarItem(57978));
                    SetFactReligiousAffiliation(sealingFact, GetCalendarItem(38654));
                    SetFactIsPrimary(sealingFact, true);
                    sealingFact.FactDate = (CustomDate)RunBuildDate(GetFamilyMarriageDateObject(family));
                    SetPlaceDescription(GetFactPlaceDetails(sealingFact), sealingPlace);
                    sealingFact.Temple = GetTemple(GetFamilyMarriageCode(family));
                    ((CitationCollection)GetFactCitations(sealingFact)).AddCitations(LoadCitations(family.GetNoteCode()));
                    facts.Add(sealingFact);
                }

                facts.AddRange(LoadFacts(GetFamilyEvent(family), true));
                LoadCitations(GetFamilyCitation(family));
                LoadNote(GetFamilyNote(family));

                // Missing spouses are filled with blank people whose sex is set (male here, female
                // for the wife). AddWithoutUpdate stores them, so the spouse relationship always
                // has two endpoints.
                if (father == null)
                {
                    father = (Person)CreateEmptyPerson();
                    ((Biology)GetPersonBiology(father)).Sex = Sex.Male;
                    ((DataCollection)dataCollection).PeopleCollection.AddWithoutUpdate(father);
                }

                if (wife == null)
                {
                    wife = Person.NewPersonWithEmptyName();
                    SetBiologySex(GetPersonBiology(wife), Sex.Female);
                    ((DataCollection)dataCollection).PeopleCollection.AddWithoutUpdate(wife);
                }

                // The status is worked out from the facts gathered above and from whether the
                // Divorced text equals a given calendar item. It is passed straight on to
                // AddSpouseRelationship.
                FamilyTreeWriter.GetSpouseStatus(facts, false, AreStringsEqual(family.Divorced, GetCalendarItem(38596)), null, out SpouseRelationshipStatus status);
                FamilyTreeWriter.AddSpouseRelationship(dataCollection, father, wife, status, facts, null, null, null, null, null, null, default(DateTime?), null, default(DateTime?), null, null, null, null);

                // ToList takes a fixed snapshot of the matching children before the loop adds
                // relationships and facts.
                foreach (var child in Individuals.Where(state.MatchesMarriage).ToList())
                {
                    // A child is skipped when it is text-only, has no entry in personIdsByIndex,
                    // or cannot be found in PeopleCollection.
                    if (IsTextOnly(child))
                    {
                        continue;
                    }
                    if (!personIdsByIndex.TryGetValue(GetChildRef(child), out string cidq))
                    {
                        continue;
                    }
                    Person childPerson = ((DataCollection)dataCollection).PeopleCollection.Find(cidq, null);
                    if (childPerson == null)
                    {
                        continue;
                    }

                    // One tag decides the modifier for both parents, so father and mother get
                    // identical parent-child links.
                    var (modifier, customText) = ParseParentChildTag(GetChildObject(child));
                    FamilyTreeWriter.AddParentChildRelationship(dataCollection, father, childPerson, modifier, customText, default(DateTime?), default(DateTime?));
                    FamilyTreeWriter.AddParentChildRelationship(dataCollection, wife, childPerson, modifier, customText, default(DateTime?), default(DateTime?));

                    string childSealingCode = GetName(GetNoteIndex(child), 1);
                    string childSealingPlace = (string)GetNameForOwner(GetNoteIndex(child), 2);
                    // With no usable sealing data the child still keeps both parent links. Only
                    // the extra fact is left out.
                    if (!HasUsableDate(GetNoteObject(child), GetNoteCount(child), new string[] { childSealingCode, childSealingPlace }))
                    {
                        continue;
                    }

                    var childSealing = new Fact();
                    SetFactTag(childSealing, GetCalendarItem(43582));
                    SetFactReligiousAffiliation(childSealing, GetCalendarItem(38654));
                    childSealing.FactDate = (CustomDate)RunBuildDate(GetNoteObject(child));
                    SetPlaceDescription(GetFactPlaceDetails(childSealing), childSealingPlace);
                    childSealing.Temple = (string)GetFactByIndex(GetNoteIndex(child));
                    childSealing.Citations.AddCitations(LoadCitations(GetNoteCount(child)));
                    ((Collection<Fact>)GetPersonFacts(childPerson)).Add(childSealing);
                }
            }
        }

        /// <summary>
        /// The tag is compared in turn with string-table entries. Two of them give Custom with
        /// their own display text, and anything unmatched, including null, gives Natural with null
        /// text. Casting a non-string value throws InvalidCastException.
        /// </summary>
        private static (ParentChildModifier, string) ParseParentChildTag(object mod)
        {
            string tag = (string)mod;
            if (tag == StringTable.GetString(17728))
            {
                return (ParentChildModifier.Natural, null);
            }
            if (tag == StringTable.GetString(18090))
            {
                return (ParentChildModifier.Adopted, null);
            }
            if (tag == StringTable.GetString(79026))
            {
                return (ParentChildModifier.Guardian, null);
            }
            if (tag == StringTable.GetString(17764))
            {
                return (ParentChildModifier.Sealing, null);
            }
            if (tag == StringTable.GetString(79020))
            {
                return (ParentChildModifier.Custom, StringTable.GetString(106042));
            }
            if (tag == StringTable.GetString(79014))
            {
                return (ParentChildModifier.Custom, StringTable.GetString(106066));
            }
            return (ParentChildModifier.Natural, null);
        }

        /// <summary>
        /// Ids 1 to 16 each return one fixed string from the calendar or string table. Any other
        /// id, such as 0 or 17, returns an empty string.
        /// </summary>
        private static string GetEventName(int citTypeID)
        {
            switch (citTypeID)
            {
                case 1:
                    return (string)GetCalendarItem(44742);
                case 2:
                    return StringTable.GetString(79038);
                case 3:
                    return (string)GetCalendarItem(9492);
                case 4:
                    return StringTable.GetString(79060);
                case 5:
                    return (string)GetCalendarItem(79078);
                case 6:
                    return (string)GetCalendarItem(195438);
                case 7:
                    return (string)GetCalendarItem(195450);
                case 8:
                    return StringTable.GetString(195470);
                case 9:
                    return (string)GetCalendarItem(44856);
                case 10:
                    return (string)GetCalendarItem(44866);
                case 11:
                    return (string)GetCalendarItem(79100);
                case 12:
                    return (string)GetCalendarItem(195482);
                case 13:
                    return (string)GetCalendarItem(79116);
                case 14:
                    return (string)GetCalendarItem(79134);
                case 15:
                    return StringTable.GetString(79156);
                case 16:
                    return (string)GetCalendarItem(79178);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The temple text is field 1 of the owner entry for tplID, passed through
        /// TextMap.Translate.
        /// </summary>
        private static string GetTemple(int tplID) => TextMap.Translate(GetNameForOwner(tplID, 1));

        /// <summary>
        /// The address id is 1-based. For example, addrid 1 reads Contacts[0].
        /// </summary>
        private static Address BuildAddress(int addrid)
        {
            var addr = new Address();
            int totalRecs = GetEmailListCount(Contacts);
            // Ids below 1 or above the record count return an empty Address rather than throwing.
            if (addrid > totalRecs || addrid < 1)
            {
                return addr;
            }

            var record = Contacts[addrid - 1];
            string add = GetTextValue(record.Code);
            string postalCode = (string)GetGlobalItem(record.Zip);
            string city = (string)GetGlobalItem(GetEmailOrder(record));
            string state = (string)GetGlobalItem(GetEmailIndex(record));
            string coun = (string)GetGlobalItem(GetEmailCount(record));
            string county = (string)GetGlobalItem(GetEmailRef(record));
            string locality = GetTextValue(GetEmailSlot(record));
            // Blank parts are dropped and the rest are joined with the calendar-item separator.
            // The order is street, postal code, city, state, country, locality, county.
            addr.Details = StringHelpers.JoinNonBlankValues((string)GetCalendarItem(20150), new string[] { add, postalCode, city, state, coun, locality, county });
            SetAddressEmail(addr, GetGlobalItem(record.Email));
            SetAddressPhone(addr, GetTextValue(record.Phone));
            addr.Website = (string)GetGlobalItem(GetEmailValue(record));
            return addr;
        }
    }
}

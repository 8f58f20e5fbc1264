/*
 * Imports family records into the data collection. For each family it finds or creates a father
 * and mother, builds marriage and sealing facts plus event facts, and records the marriage. It
 * then attaches children from the event records whose Marriage value equals the family's position.
 * The helpers map a relationship remark to a parent-child modifier, map a type code to text, build
 * an Address from an addressParts entry, and merge two dates into a span or a text date.
 * ImportContext holds the current family position, which the loop and the link filter share.
 */
using Telvozo.MyFamilyTree;
using FileIo2;
using Localization3;
using StringExtensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace FamilyTreeImport4
{
    internal partial class Accessors2
    {
        /// <summary>
        /// Families are walked in stored order, and each one's position is what ties event records
        /// back to it. Reordering or filtering families before the loop would change which children
        /// attach to which couple.
        /// </summary>
        static void ImportFamilies()
        {
            ImportContext context = new ImportContext();
            // Starting at zero makes the first family position 1, which MatchesMarriage compares
            // with each link's Marriage value.
            context.TargetMarriage = 0;

            foreach (FamilyRecord family in families)
            {
                // TargetMarriage is incremented before the skip below, so it stays a 1-based
                // position in families even when a family without both spouses is passed over.
                context.TargetMarriage++;

                if (GetMarriageHusband(family) == 0 && family.Wife == 0)
                    continue;

                Person father = null;
                Person mother = null;

                // A parent stays null when the code is zero, the code is not in notesByCode, or
                // Find returns null. A null parent is replaced by a placeholder person further
                // down.
                if (GetMarriageHusband(family) != 0 && notesByCode.TryGetValue(GetMarriageHusband(family), out string fatherName))
                {
                    father = ((DataCollection)dataCollection).PeopleCollection.Find(fatherName, null);
                }

                if (GetMarriageWife(family) != 0 && notesByCode.TryGetValue(GetMarriageWife(family), out string motherName))
                {
                    mother = ((DataCollection)dataCollection).PeopleCollection.Find(motherName, null);
                }

                List<Fact> familyFacts = new List<Fact>();

                string marriagePlace = ComposeNames(family.GetChildCount(), GetFamilyPartnerCount(family), GetFamilyPageNumber(family), family.GetStartDay());
                string sealingPlace = GetText((int?)family.GetEndMonth());

                // The marriage fact is added only when ShouldKeepFact accepts its date, citation
                // value and place. When it is rejected the marriage itself is still recorded
                // below, just without this fact.
                if (ShouldKeepFact(GetMarriageDate(family), GetFamilyEndDay(family), new string[] { marriagePlace }))
                {
                    Fact marriageFact = new Fact();
                    SetFactIsFamily(marriageFact, true);
                    marriageFact.Tag = (string)GetText(39118);
                    marriageFact.IsPrimary = true;
                    marriageFact.FactDate = ParseDate(GetMarriageDate(family));
                    SetPlaceDescription(GetFactPlaceDetails(marriageFact), marriagePlace);
                    marriageFact.Citations.AddRange(BuildCitations(GetFamilyEndDay(family)));
                    familyFacts.Add(marriageFact);
                }

                // The sealing fact follows the same keep rule but reads its date through
                // ParseRecordDate, and it sets a temple from LogL instead of a place description.
                if (ShouldKeepFact(family.GetLocation(), GetFamilyChangeCount(family), new string[] { sealingPlace }))
                {
                    Fact sealingFact = new Fact();
                    SetFactIsFamily(sealingFact, true);
                    sealingFact.Tag = (string)GetText(57978);
                    sealingFact.ReligiousAffiliation = (string)GetText(38654);
                    sealingFact.IsPrimary = true;
                    sealingFact.FactDate = (CustomDate)ParseRecordDate(GetFamilyLocation(family));
                    SetFactTemple(sealingFact, LogL(GetFamilyEndMonth(family)));
                    sealingFact.Citations.AddRange(BuildCitations(family.GetChangeCount()));
                    familyFacts.Add(sealingFact);
                }

                // Event facts are appended after the marriage and sealing facts, so those two come
                // first in the list passed on.
                familyFacts.AddRange(BuildFacts(GetFamilyEvent(family), true));

                // Missing spouses become unnamed placeholders of the matching sex, so AddMarriage
                // always receives two people. For example, a family with only a known wife still
                // gets a new male person as father.
                if (father == null)
                {
                    father = (Person)NewPersonWithEmptyName();
                    father.Biology.Sex = Sex.Male;

                    ((DataCollection)dataCollection).PeopleCollection.AddWithoutUpdate(father);
                }

                if (mother == null)
                {
                    mother = (Person)NewPersonWithEmptyName();
                    mother.Biology.Sex = Sex.Female;

                    ((DataCollection)dataCollection).PeopleCollection.AddWithoutUpdate(mother);
                }

                // The divorce flag passed in is true only when family.Divorced equals the
                // localized text. The status comes back through the out parameter and goes into
                // AddMarriage.
                FamilyTreeWriter.CalcRelationshipStatus(familyFacts, false, StringEquals(family.Divorced, GetText(38596)), null, out SpouseRelationshipStatus status);
                FamilyTreeWriter.AddMarriage(dataCollection, father, mother, status, familyFacts, null, null, null, null, null, null, null, null, null, null, null, null, null);

                // ToList runs the filter while TargetMarriage holds this family's position. Links
                // marked primary, links whose child code is not in notesByCode, and children that
                // Find cannot locate are all skipped.
                foreach (EventRecord link in eventRecords.Where(context.MatchesMarriage).ToList())
                {
                    if (GetEventIsPrimary(link))
                        continue;

                    if (!notesByCode.TryGetValue(GetLinkChild(link), out string childName))
                        continue;

                    Person child = ((DataCollection)dataCollection).PeopleCollection.Find(childName, null);
                    if (child == null)
                        continue;

                    (ParentChildModifier modifier, string specifyRole) = LogPCM(GetEventRemark(link));

                    // Both parents, placeholders included, get the same modifier and role for this
                    // child.
                    FamilyTreeWriter.AddParentChild(dataCollection, father, child, modifier, specifyRole, null, null);
                    FamilyTreeWriter.AddParentChild(dataCollection, mother, child, modifier, specifyRole, null, null);

                    string childTemple = GetText((int?)GetEventRelationCode(link));
                    // The parent-child links above are already added before this check, so a
                    // rejected sealing fact only drops the fact, not the relationship.
                    if (!ShouldKeepFact(GetEventParent(link), link.GetSortIndex(), new string[] { childTemple }))
                        continue;

                    Fact childSealingFact = new Fact();
                    childSealingFact.Tag = (string)GetText(43582);
                    childSealingFact.ReligiousAffiliation = (string)GetText(38654);
                    childSealingFact.FactDate = (CustomDate)ParseRecordDate(link.GetParent());
                    SetFactTemple(childSealingFact, GetPlaceByIndex(GetEventRelationCode(link)));
                    childSealingFact.Citations.AddRange(BuildCitations(GetEventSortIndex(link)));

                    // The child sealing fact goes on the child's own facts, not on familyFacts of
                    // the marriage.
                    child.Facts.Add(childSealingFact);
                }
            }
        }

        /// <summary>
        /// Compares the remark with string-table texts in a fixed order, and the first match wins.
        /// Two of the texts map to Custom along with a role text. Any remark that matches none
        /// falls back to Natural with no role. The cast requires x to be a string or null.
        /// </summary>
        static (ParentChildModifier, string) LogPCM(object x)
        {
            string relationship = (string)x;

            if (relationship == StringTable.GetString(17728))
                return (ParentChildModifier.Natural, null);
            if (relationship == StringTable.GetString(18090))
                return (ParentChildModifier.Adopted, null);
            if (relationship == StringTable.GetString(79026))
                return (ParentChildModifier.Guardian, null);
            if (relationship == StringTable.GetString(17764))
                return (ParentChildModifier.Sealing, null);
            if (relationship == StringTable.GetString(79020))
                return (ParentChildModifier.Custom, StringTable.GetString(106042));
            if (relationship == StringTable.GetString(79014))
                return (ParentChildModifier.Custom, StringTable.GetString(106066));

            return (ParentChildModifier.Natural, null);
        }

        /// <summary>
        /// Only codes 14 through 25 produce text; every other code gives an empty string.
        /// </summary>
        static string LogType(int loc)
        {
            switch (loc)
            {
                case 14: return (string)GetText(79156);
                case 15: return (string)GetText(79060);
                case 16: return (string)GetText(79178);
                case 17: return (string)GetText(79078);
                case 18: return (string)GetText(79038);
                case 19: return StringTable.GetString(79134);
                case 20: return StringTable.GetString(79100);
                case 21: return (string)GetText(195556);
                case 22: return (string)GetText(44856);
                case 23: return (string)GetText(44742);
                case 24: return (string)GetText(9492);
                case 25: return (string)GetText(79116);
                default: return string.Empty;
            }
        }

        /// <summary>
        /// The code is first turned into text with GetText, and that text is then passed to
        /// GetLocalizedValue.
        /// </summary>
        static string LogL(int a)
        {
            return (string)GetLocalizedValue(GetText((int?)a));
        }

        /// <summary>
        /// index is 1-based: 1 reads addressParts[0] and count reads the last entry. Zero, negative
        /// values or values above count return an Address with nothing set.
        /// </summary>
        static Address LogAddresses(int index)
        {
            Address address = new Address();
            int count = GetContactListCount(addressParts);

            if (index > count || index < 1)
                return address;

            AddressRecord location = addressParts[index - 1];

            string loc0 = GetText((int?)GetContactInfoCount(location));
            string loc1 = GetText((int?)GetAddressRecordSortKey(location));
            string loc2 = GetText((int?)GetAddressRecordWeight(location));
            string loc3 = GetText((int?)GetAddressRecordTier(location));
            string loc4 = GetText((int?)GetAddressRecordSlot(location));
            string loc6 = GetText((int?)GetAddressRecordRegion(location));
            string loc5 = GetText((int?)GetAddressRecordBucket(location));

            // The parts are joined in array order loc0 to loc5 and then loc6, whatever order they
            // were declared in, using a separator taken from the string table.
            SetAddressDetails(address, StringHelpers.JoinNonBlankValues(StringTable.GetString(20150), new string[] { loc0, loc1, loc2, loc3, loc4, loc5, loc6 }));
            SetAddressEmail(address, GetText((int?)GetContactEmailValue(location)));
            SetAddressPhone(address, GetText((int?)GetContactPhoneValue(location)));
            SetAddressWebsite(address, GetText((int?)GetAddressRecordMarker(location)));

            return address;
        }

        /// <summary>
        /// With no second value the parsed first date is returned unchanged.
        /// </summary>
        static CustomDate LogDate(object literalX, object date2)
        {
            CustomDate date = ParseDate(literalX);
            if (date2 == null)
                return date;

            CustomDate endDate = (CustomDate)ParseRecordDate(date2);

            // When both dates are real dates the first becomes a span whose end fields copy the
            // second date's start fields. For example, starts of 1900 and 1905 give a span from
            // 1900 to 1905, with the second date's start era as the end era.
            if (endDate.DateDescriptor != DateDescriptor.TextOnly && date.DateDescriptor != DateDescriptor.TextOnly)
            {
                SetCustomDateDescriptor(date, DateDescriptor.Span);
                date.EndYear = endDate.StartYear;
                SetCustomDateEndMonth(date, endDate.StartMonth);
                date.EndDay = endDate.StartDay;
                SetCustomDateEndEra(date, GetCustomDateStartEra(endDate));
                return date;
            }

            // Otherwise each side is rendered as its text if it is text-only, or as its formatted
            // date if not. The result is always TextOnly.
            string literalDate = date.DateDescriptor != DateDescriptor.TextOnly ? (string)GetFormattedDate(date) : date.Text;
            string date2Date = endDate.DateDescriptor == DateDescriptor.TextOnly ? endDate.Text : (string)GetFormattedDate(endDate);

            SetCustomDateDescriptor(date, DateDescriptor.TextOnly);

            // Trimming and lower-casing before ToTitleCase matters because ToTitleCase leaves
            // words that are entirely upper case unchanged. Lower-casing first lets those words be
            // recased too.
            string dateX = ((string)JoinStrings(GetText(19724), new string[] { literalDate, date2Date })).Trim().ToLowerInvariant();
            SetCustomDateText(date, ((TextInfo)GetCultureTextInfo(GetCurrentCulture())).ToTitleCase(dateX));

            return date;
        }

        /// <summary>
        /// Holds the 1-based position of the family being imported, so the child links of that
        /// family can be picked out of all links.
        /// </summary>
        private class ImportContext
        {
            public int TargetMarriage;

            /// <summary>
            /// Used as the Where predicate, it reads TargetMarriage when each link is tested, so it
            /// gives the current family's links only if it runs after the increment.
            /// </summary>
            public bool MatchesMarriage(EventRecord link)
            {
                return link.Marriage == TargetMarriage;
            }
        }
    }
}

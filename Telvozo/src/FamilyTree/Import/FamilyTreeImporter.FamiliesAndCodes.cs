/*
 * Converts the loaded family records into family tree families, placeholder spouses, facts and
 * child links, and holds the value parsers that this conversion uses. ImportFamilies walks
 * familyRecords in order, resolves each spouse through PersonIds and the data collection's people,
 * builds marriage and sealing facts, registers the family through FileIo2.FamilyTreeWriter, and
 * then attaches the matching entries of childLinks to it. It only links people that PersonIds maps
 * and the people collection can find. The smaller methods turn stored codes and records into
 * parent modifiers, child statuses, temple text, addresses and CustomDate values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using Genealogy7;
using StringExtensions;

namespace FamilyTree.Import
{
    /// <summary>
    /// Helper methods for importing legacy files and converting their records to family tree objects.
    /// </summary>
    partial class FamilyTreeImporter
    {
        static private void ImportFamilies()
        {
            // One state object serves the whole loop: TargetMarriage counts family records, and
            // its cached predicate is built once and reused for every family.
            ImportState state = new ImportState();
            state.TargetMarriage = 0;

            foreach (GedcomFile.Family2 family in familyRecords)
            {
                // The counter advances before the empty-family check, so it follows each record's
                // position in familyRecords, skipped records included. For example, the third
                // record gets 3 even if the first was skipped.
                state.TargetMarriage = state.TargetMarriage + 1;

                // A record with neither spouse set produces no family, no facts and no child
                // links.
                if (family.Husband == 0 && GetFamilyWife(family) == 0)
                {
                    continue;
                }

                string familyId = (string) CreateDefaultValue();

                Person husband = null;
                string husbandId;
                // A spouse code that is zero, or that PersonIds does not map, leaves the spouse
                // null here, and a placeholder is created for it further down.
                if (GetFamilyHusband(family) != 0 && PersonIds.TryGetValue(GetFamilyHusband(family), out husbandId))
                {
                    husband = ((DataCollection) dataCollection).PeopleCollection.Find(husbandId, null);
                }

                Person wife = null;
                string wifeId;
                if (GetFamilyWife(family) != 0 && PersonIds.TryGetValue(GetFamilyWife(family), out wifeId))
                {
                    wife = ((DataCollection) dataCollection).PeopleCollection.Find(wifeId, null);
                }

                List<Fact> facts = new List<Fact>();
                string marriagePlace = (string) FormatPlaceParts(GetFamilyField1(family), family.GetSeal(),
                    GetFamilyField2(family), GetFamilyField3(family));
                string templeText = GetNoteText(GetFamilyField4(family));

                // The marriage fact is created only when at least one of the date, the citation
                // field or the formatted place has text, so records without marriage data add no
                // empty fact.
                if (HasAnyText(GetFamilyMarriageDate(family), GetFamilyField5(family), new string[] {marriagePlace}))
                {
                    Fact marriage = new Fact();
                    SetFactIsFamily(marriage, true);
                    SetFactTag(marriage, GetConstantText(39118));
                    SetFactIsPrimary(marriage, true);
                    SetFactDate(marriage, WrapValue(GetFamilyMarriageDate(family)));
                    ((Place) GetFactPlaceDetails(marriage)).Description = marriagePlace;
                    marriage.Citations.AddCitations(BuildCitations(GetFamilyField5(family)));
                    facts.Add(marriage);
                }

                // The sealing fact follows the same rule, using its date field, its citation field
                // and the temple note text.
                if (HasAnyText(GetFamilyField6(family), GetFamilyField7(family), new string[] {templeText}))
                {
                    Fact sealing = new Fact() {IsFamily = true};
                    SetFactTag(sealing, Localization3.StringTable.GetString(57978));
                    sealing.ReligiousAffiliation = (string) GetConstantText(38654);
                    SetFactDate(sealing, ParseCustomDate(GetFamilyField6(family)));
                    sealing.Temple = ReadTemple(GetFamilyField4(family));
                    ((CitationCollection) GetFactCitations(sealing)).AddCitations(BuildCitations(GetFamilyField7(family)));
                    facts.Add(sealing);
                }

                // Events on the record are appended after the marriage and sealing facts, so those
                // two come first in the list handed to AddFamily.
                facts.AddRange(BuildFacts(family.Event, true));
                IEnumerable<Citation> citations = BuildCitations(family.Citation);
                Note note = (Note) CreateNoteCollection(GetFamilyNote(family));

                // AddFamily always receives two people: a missing husband is replaced by a new
                // person with an empty name and male sex, added to the collection without an
                // update.
                if (husband == null)
                {
                    husband = (Person) CreatePersonWithEmptyName();
                    ((Biology) GetPersonBiology(husband)).Sex = Sex.Male;
                    ((DataCollection) dataCollection).PeopleCollection.AddWithoutUpdate(husband);
                }

                if (wife == null)
                {
                    wife = Person.NewPersonWithEmptyName();
                    ((Biology) GetPersonBiology(wife)).Sex = Sex.Female;
                    ((DataCollection) dataCollection).PeopleCollection.AddWithoutUpdate(wife);
                }

                // The private flag on the record carries over to the family through this Privacy
                // object.
                Privacy privacy = new Privacy();
                SetPrivacyIsPrivate(privacy, family.Private);

                SpouseRelationshipStatus status;
                // The spouse status comes from the built facts together with two flags, each set
                // when the record's status text equals one of two constant texts.
                FileIo2.FamilyTreeWriter.GetSpouseStatus(facts,
                    TextEquals(GetFamilyStatus(family), GetConstantText(38602)),
                    TextEquals(GetFamilyStatus(family), GetConstantText(79008)), null, out status);
                // The returned family's Id replaces the default value, and the child links below
                // are attached under it.
                familyId = FileIo2.FamilyTreeWriter.AddFamily(dataCollection, husband, wife, status, facts, null, new[] {note}, citations, null,
                    null, privacy, default(DateTime?), null, default(DateTime?), null, null, null, null).Id;

                // state.Matches is bound to the same state whose TargetMarriage was just advanced,
                // so the cached delegate always checks against the current family's counter.
                Func<GedcomFile.FamilyEvent, bool> predicate = state.CachedMatchPredicate;
                if (predicate == null)
                {
                    predicate = new Func<GedcomFile.FamilyEvent, bool>(state.Matches);
                    state.CachedMatchPredicate = predicate;
                }

                // ToList takes a snapshot of the matching links before any child is added, so
                // adding children does not affect this loop.
                foreach (GedcomFile.FamilyEvent childLink in childLinks.Where(predicate).ToList())
                {
                    // A link is skipped when its flag is set, when PersonIds has no entry for the
                    // child, or when the people collection cannot find that person.
                    if (IsChildLinkFlagSet(childLink))
                    {
                        continue;
                    }

                    string childId;
                    if (!PersonIds.TryGetValue(childLink.Child, out childId))
                    {
                        continue;
                    }

                    Person child = ((DataCollection) dataCollection).PeopleCollection.Find(childId, null);
                    if (child == null)
                    {
                        continue;
                    }

                    // Father and mother modifiers are parsed from separate fields of the link;
                    // unknown text yields Natural for either.
                    ParentChildModifier fatherModifier = ParseParentChildModifier(GetChildLinkField1(childLink));
                    ParentChildModifier motherModifier = ParseParentChildModifier(childLink.GetCause());
                    FamilyChildStatus childStatus = ResolveChildStatus(GetChildStatusText(childLink));
                    FileIo2.FamilyTreeWriter.AddChild(dataCollection, familyId, husband, wife, child, fatherModifier,
                        motherModifier, null, null, default(DateTime?), default(DateTime?), childStatus, null, null);

                    string childSealingText = GetNoteText(childLink.GetSerial());
                    // A child sealing fact is added to the child's own facts only when any of the
                    // date, citation or temple note inputs has text.
                    if (HasAnyText(childLink.GetEventDate(), GetChildLinkField2(childLink), new string[] {childSealingText}))
                    {
                        Fact childSealing = new Fact();
                        SetFactTag(childSealing, GetConstantText(43582));
                        SetFactReligiousAffiliation(childSealing, GetConstantText(38654));
                        SetFactDate(childSealing, ParseCustomDate(GetChildLinkField3(childLink)));
                        childSealing.Temple = ReadTemple(GetChildLinkField4(childLink));
                        childSealing.Citations.AddCitations(BuildCitations(childLink.GetOrder()));
                        child.Facts.Add(childSealing);
                    }
                }
            }
        }

        /// <summary>
        /// Checks the two localized texts in order and returns Proven for any value matching
        /// neither, so unknown or empty status text counts as Proven.
        /// </summary>
        static private FamilyChildStatus ParseChildStatus(object value)
        {
            if (TextEquals(value, Localization3.StringTable.GetString(79014)))
            {
                return FamilyChildStatus.Disproven;
            }

            if (TextEquals(value, Localization3.StringTable.GetString(79020)))
            {
                return FamilyChildStatus.Challenged;
            }

            return FamilyChildStatus.Proven;
        }

        /// <summary>
        /// Tests each modifier text in turn and returns the first match. Some checks use TextEquals
        /// and others compare the strings with ==. A value matching none falls back to Natural, the
        /// same as the first case.
        /// </summary>
        static private ParentChildModifier ParseParentChildModifier(object value)
        {
            if (TextEquals(value, Localization3.StringTable.GetString(17728)))
            {
                return ParentChildModifier.Natural;
            }

            if ((string) value == (string) GetConstantText(18090))
            {
                return ParentChildModifier.Adopted;
            }

            if (TextEquals(value, GetConstantText(79026)))
            {
                return ParentChildModifier.Guardian;
            }

            if ((string) value == Localization3.StringTable.GetString(79032))
            {
                return ParentChildModifier.Foster;
            }

            if (TextEquals(value, GetConstantText(18108)))
            {
                return ParentChildModifier.Step;
            }

            if (TextEquals(value, GetConstantText(17764)))
            {
                return ParentChildModifier.Sealing;
            }

            return ParentChildModifier.Natural;
        }

        /// <summary>
        /// Maps a fixed set of integer codes, from 104 to 232, to constant or localized text. Any
        /// code outside the listed cases, for example 144, returns an empty string.
        /// </summary>
        static private string ResolveCodeName(int code)
        {
            switch (code)
            {
                case 104:
                    return (string) GetConstantText(44742);
                case 112:
                    return (string) GetConstantText(79038);
                case 120:
                    return (string) GetConstantText(9492);
                case 128:
                    return Localization3.StringTable.GetString(79060);
                case 136:
                    return (string) GetConstantText(79078);
                case 168:
                    return (string) GetConstantText(44856);
                case 176:
                    return (string) GetConstantText(44866);
                case 184:
                    return (string) GetConstantText(79100);
                case 200:
                    return (string) GetConstantText(79116);
                case 208:
                    return Localization3.StringTable.GetString(79134);
                case 216:
                    return (string) GetConstantText(79178);
                case 232:
                    return (string) GetConstantText(79156);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The code is boxed, passed through the translator and the result cast to string; no range
        /// check is made here.
        /// </summary>
        static private string ReadTemple(int code)
        {
            return (string) ProcessThroughTranslator(BoxIntValue(code));
        }

        /// <summary>
        /// The index is one-based. An index below 1 or above the list count returns a blank
        /// Address. With three records, index 3 reads addressRecords[2], while 0 or 4 return a
        /// blank address.
        /// </summary>
        static private Address ReadAddress(int index)
        {
            Address address = new Address();
            int count = GetContactListCount(addressRecords);
            if (index > count || index < 1)
            {
                return address;
            }

            GedcomFile.ContactRecord contact = addressRecords[index - 1];
            string field1 = (string) BoxIntValue(GetContactField1(contact));
            string priority = (string) BoxIntValue(contact.GetPriority());
            string rank = (string) BoxIntValue(contact.GetRank());
            string field2 = (string) BoxIntValue(GetContactField2(contact));
            string field3 = (string) BoxIntValue(GetContactField3(contact));
            string field4 = (string) BoxIntValue(GetContactField4(contact));
            string field5 = (string) BoxIntValue(GetContactField5(contact));
            // Only non-blank parts are joined, with a constant separator. field5 comes before
            // field4, so the order here is not the field numbering.
            SetAddressDetails(address, StringHelpers.JoinNonBlankValues((string)GetConstantText(20150),
                new string[] {field1, priority, rank, field2, field3, field5, field4}));
            SetAddressEmail(address, GetNoteText(GetContactEmail(contact)));
            SetAddressPhone(address, GetNoteText(GetContactPhone(contact)));
            address.Website = (string) BoxIntValue(GetContactField6(contact));
            return address;
        }

        /// <summary>
        /// The checks run in a fixed order. Text stored for the first field wins and becomes a
        /// text-only date. A positive first field without text gives an empty date, as do an
        /// all-zero year, month and day. A record flagged as text gives an empty text-only date.
        /// Only after all these is a Gregorian date built.
        /// </summary>
        static private CustomDate ParseCustomDate(object record)
        {
            string text = (string) ConvertIntToDateObject(GetDateRecordField1(record));
            if (!string.IsNullOrEmpty(text))
            {
                CustomDate textDate = new CustomDate() {Text = text};
                SetCustomDateDescriptor(textDate, DateDescriptor.TextOnly);
                return textDate;
            }

            if (GetDateRecordField1(record) > 0)
            {
                return new CustomDate();
            }

            // The same record object is cast here, so callers must pass a GedcomFile.GedcomDate
            // for the steps below.
            GedcomFile.GedcomDate gedcomDate = (GedcomFile.GedcomDate) record;
            if (gedcomDate.Year == 0 && gedcomDate.Month == 0 && GetDateRecordDay(record) == 0)
            {
                return new CustomDate();
            }

            if (GetDateRecordIsText(record))
            {
                CustomDate emptyDate = new CustomDate();
                SetCustomDateText(emptyDate, string.Empty);
                SetCustomDateDescriptor(emptyDate, DateDescriptor.TextOnly);
                return emptyDate;
            }

            CustomDate date = (CustomDate) ResolveCalendarDate(CalendarDescriptor.GregorianCalendar,
                new CalendarDate(GetDateRecordYear(record), gedcomDate.Month, GetDateRecordDay(record),
                    default(int?), default(bool?), default(bool?)));

            // Types 1 to 7 set the descriptor. Any other type keeps whatever descriptor
            // ResolveCalendarDate produced.
            switch (GetDateRecordType(record))
            {
                case 1:
                    SetCustomDateDescriptor(date, DateDescriptor.After);
                    break;
                case 2:
                    date.DateDescriptor = DateDescriptor.Before;
                    break;
                case 3:
                    SetCustomDateDescriptor(date, DateDescriptor.About);
                    break;
                case 4:
                    date.DateDescriptor = DateDescriptor.Calculated;
                    break;
                case 5:
                    SetCustomDateDescriptor(date, DateDescriptor.Exact);
                    break;
                case 6:
                    SetCustomDateDescriptor(date, DateDescriptor.Estimated);
                    break;
                case 7:
                    SetCustomDateDescriptor(date, DateDescriptor.Span);
                    // A span ends a given number of years after its start. A start year of 1850
                    // with 10 span years gives an end year of 1860, and with no start year the end
                    // year stays null.
                    int? startYear = date.StartYear;
                    int spanYears = GetDateField4(record);
                    date.EndYear = startYear.HasValue
                        ? new int?(startYear.GetValueOrDefault() + spanYears)
                        : default(int?);
                    break;
            }

            return date;
        }
    }
}

/*
 * Builds the tag lookup tables that classify tag strings in seven contexts: top-level records,
 * individuals, families, family links, contacts, events and places. The static constructor calls
 * InitializeLibrary first. It then fills one Dictionary per context, fetching each key string from
 * Localization3.StringTable.cwao by numeric id and pairing it with a TagDefinition that holds a
 * member of that context's enum. Some entries also carry a Tag or Text string, and that string is
 * what separates entries sharing an enum value such as Fact or Description. The Get methods hand
 * out those same dictionary instances, and the object-typed helpers cast and set fields on
 * definitions during the build.
 */
using System.Collections.Generic;

namespace Gedcom4
{
    /// <summary>
    /// Keeps all lookup data in static fields; instances have no fields of their own, so
    /// constructing one only repeats the InitializeLibrary call.
    /// </summary>
    internal class GedcomSchema
    {
        /// <summary>
        /// Maps a record-level tag string to its RecordKind. Every entry here has level 0 and rank
        /// 0 instead of the default 1 that TagDefinition sets. Like the other six tables it is
        /// assigned once in the static constructor; readonly fixes only the reference, not the
        /// contents.
        /// </summary>
        private static readonly Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.RecordKind>> recordTags;

        /// <summary>
        /// Five keys in this table map to Fact and are told apart only by Tag, and for two of them
        /// also by Text.
        /// </summary>
        private static readonly Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>> individualTags;

        /// <summary>
        /// Holds one Fact entry, whose Tag comes from id 37314, the same id used by an individual
        /// Fact entry.
        /// </summary>
        private static readonly Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>> familyTags;

        /// <summary>
        /// Two distinct keys, from ids 97046 and 97324, both map to Note here.
        /// </summary>
        private static readonly Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag>> familyLinkTags;

        /// <summary>
        /// Shares six key ids with the place table (84922, 97380, 97388, 97396, 83014, 75108), so
        /// the same strings resolve to ContactTag here and PlaceTag there.
        /// </summary>
        private static readonly Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.ContactTag>> contactTags;

        /// <summary>
        /// Each of the eight keys maps to a distinct EventTag member; only the Property entry
        /// carries Text.
        /// </summary>
        private static readonly Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.EventTag>> eventTags;

        /// <summary>
        /// Six keys map to Description and differ only by Text; the address-style keys match those
        /// of the contact table.
        /// </summary>
        private static readonly Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>> placeTags;

        /// <summary>
        /// Returns the shared table itself, not a copy, so an entry a caller adds or removes is
        /// seen by every later caller. The same holds for the six getters below.
        /// </summary>
        internal static Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.RecordKind>> GetRecordTags()
        {
            return GedcomSchema.recordTags;
        }

        internal static Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>> GetIndividualTags()
        {
            return GedcomSchema.individualTags;
        }

        internal static Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>> GetFamilyTags()
        {
            return GedcomSchema.familyTags;
        }

        internal static Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag>> GetFamilyLinkTags()
        {
            return GedcomSchema.familyLinkTags;
        }

        internal static Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.ContactTag>> GetContactTags()
        {
            return GedcomSchema.contactTags;
        }

        internal static Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.EventTag>> GetEventTags()
        {
            return GedcomSchema.eventTags;
        }

        internal static Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>> GetPlaceTags()
        {
            return GedcomSchema.placeTags;
        }

        /// <summary>
        /// Runs InitializeLibrary again for each instance. The static constructor has already
        /// completed before this body runs, so the tables exist before any instance does.
        /// </summary>
        public GedcomSchema()
        {
            GedcomSchema.InitializeLibrary();
        }

        /// <summary>
        /// Runs once, before the first static member access or the first instance. Each table is
        /// built in a local and assigned to its field only when complete. Dictionary.Add throws on
        /// a duplicate key, so if two ids within one section resolved to the same string, the type
        /// initializer would fail and every later use of GedcomSchema would throw
        /// TypeInitializationException. The same id may appear in different sections without
        /// conflict: 97046 supplies the Note key and 93080 an Ignored key in six tables each.
        /// </summary>
        static GedcomSchema()
        {
            // Placed before every cwao lookup below, so Startup.Bootstrapper.cwdq has run by the
            // time the first key string is fetched.
            GedcomSchema.InitializeLibrary();

            // Record tags
            Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.RecordKind>> records = new Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.RecordKind>>();

            // Keys come either from cwao directly or from LookupString. Both reach the same cwao
            // call; LookupString only returns the result as object, which is why its results are
            // cast to string.
            string key = Localization3.StringTable.cwao(97006);
            GedcomSchema.TagDefinition<GedcomSchema.RecordKind> record = new GedcomSchema.TagDefinition<GedcomSchema.RecordKind>();
            record.SetValue(GedcomSchema.RecordKind.Submitter);
            // Record entries replace the constructor defaults of level 1 and rank 1 with 0.
            GedcomSchema.SetTagLevel(record, 0);
            GedcomSchema.SetTagRank(record, 0);
            records.Add(key, record);

            key = (string)GedcomSchema.LookupString(97014);
            record = new GedcomSchema.TagDefinition<GedcomSchema.RecordKind>();
            record.SetValue(GedcomSchema.RecordKind.Family);
            // Calling SetLevel directly has the same effect as the SetTagLevel helper used for the
            // other three record entries.
            record.SetLevel(0);
            GedcomSchema.SetTagRank(record, 0);
            records.Add(key, record);

            key = (string)GedcomSchema.LookupString(97022);
            record = new GedcomSchema.TagDefinition<GedcomSchema.RecordKind>();
            record.SetValue(GedcomSchema.RecordKind.Header);
            GedcomSchema.SetTagLevel(record, 0);
            GedcomSchema.SetTagRank(record, 0);
            records.Add(key, record);

            key = (string)GedcomSchema.LookupString(75214);
            record = new GedcomSchema.TagDefinition<GedcomSchema.RecordKind>();
            record.SetValue(GedcomSchema.RecordKind.Individual);
            GedcomSchema.SetTagLevel(record, 0);
            GedcomSchema.SetTagRank(record, 0);
            records.Add(key, record);

            // Reached only after all four Add calls succeed, so the field never holds a partly
            // filled table.
            GedcomSchema.recordTags = records;

            // Individual tags
            Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>> individuals = new Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>>();

            // Individual entries keep level 1 and rank 1, because no level or rank setter is
            // called on them; the same holds for every table after the record one.
            key = (string)GedcomSchema.LookupString(75066);
            GedcomSchema.TagDefinition<GedcomSchema.IndividualTag> individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Reference);
            individuals.Add(key, individual);

            key = (string)GedcomSchema.LookupString(97030);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Sex);
            individuals.Add(key, individual);

            key = Localization3.StringTable.cwao(97038);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Name);
            individuals.Add(key, individual);

            key = (string)GedcomSchema.LookupString(97046);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Note);
            individuals.Add(key, individual);

            key = (string)GedcomSchema.LookupString(97054);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.BirthDate);
            individuals.Add(key, individual);

            key = (string)GedcomSchema.LookupString(97062);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.BirthPlace);
            individuals.Add(key, individual);

            key = (string)GedcomSchema.LookupString(97070);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Baptism);
            individuals.Add(key, individual);

            key = (string)GedcomSchema.LookupString(97078);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.DeathDate);
            individuals.Add(key, individual);

            key = Localization3.StringTable.cwao(97086);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.DeathPlace);
            individuals.Add(key, individual);

            key = Localization3.StringTable.cwao(97094);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Burial);
            individuals.Add(key, individual);

            key = Localization3.StringTable.cwao(75058);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Event);
            individuals.Add(key, individual);

            key = (string)GedcomSchema.LookupString(97102);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Fact);
            // The first of five Fact keys. Tag is set through the property here, while the next
            // ones go through SetTag, which makes the same assignment after casting from object.
            individual.Tag = (string)GedcomSchema.LookupString(44500);
            individuals.Add(key, individual);

            key = (string)GedcomSchema.LookupString(97110);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Fact);
            GedcomSchema.SetTag(individual, GedcomSchema.LookupString(13512));
            individuals.Add(key, individual);

            key = (string)GedcomSchema.LookupString(97118);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Fact);
            GedcomSchema.SetTag(individual, GedcomSchema.LookupString(38584));
            // This entry and the next share Tag id 38584 and differ only in Text (97126 here,
            // 97154 next), so Text is the only field that tells them apart.
            GedcomSchema.SetTagText(individual, GedcomSchema.LookupString(97126));
            individuals.Add(key, individual);

            key = (string)GedcomSchema.LookupString(97146);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Fact);
            GedcomSchema.SetTag(individual, GedcomSchema.LookupString(38584));
            GedcomSchema.SetTagText(individual, GedcomSchema.LookupString(97154));
            individuals.Add(key, individual);

            key = Localization3.StringTable.cwao(97172);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Fact);
            // Key id 97172 and Tag id 37314 also form the family table's Fact entry, and 97172 is
            // the place table's Address key as well.
            GedcomSchema.SetTag(individual, GedcomSchema.LookupString(37314));
            individuals.Add(key, individual);

            key = (string)GedcomSchema.LookupString(97180);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.FamilyLink);
            individuals.Add(key, individual);

            key = (string)GedcomSchema.LookupString(40386);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Media);
            individuals.Add(key, individual);

            // Six keys map to Ignored: ids 97188 through 97220 in steps of 8, plus 93080. None of
            // them carry Tag or Text.
            key = (string)GedcomSchema.LookupString(97188);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Ignored);
            individuals.Add(key, individual);

            key = (string)GedcomSchema.LookupString(97196);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Ignored);
            individuals.Add(key, individual);

            key = (string)GedcomSchema.LookupString(97204);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Ignored);
            individuals.Add(key, individual);

            key = (string)GedcomSchema.LookupString(97212);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Ignored);
            individuals.Add(key, individual);

            key = Localization3.StringTable.cwao(97220);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Ignored);
            individuals.Add(key, individual);

            key = (string)GedcomSchema.LookupString(93080);
            individual = new GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>();
            individual.SetValue(GedcomSchema.IndividualTag.Ignored);
            individuals.Add(key, individual);

            GedcomSchema.individualTags = individuals;

            // Family tags
            Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>> families = new Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>>();

            // The family table has thirteen keys; only its Fact entry sets a Tag.
            key = Localization3.StringTable.cwao(97228);
            GedcomSchema.TagDefinition<GedcomSchema.FamilyTag> family = new GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>();
            family.SetValue(GedcomSchema.FamilyTag.Husband);
            families.Add(key, family);

            key = (string)GedcomSchema.LookupString(97236);
            family = new GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>();
            family.SetValue(GedcomSchema.FamilyTag.Wife);
            families.Add(key, family);

            key = (string)GedcomSchema.LookupString(97244);
            family = new GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>();
            family.SetValue(GedcomSchema.FamilyTag.Child);
            families.Add(key, family);

            key = (string)GedcomSchema.LookupString(92622);
            family = new GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>();
            family.SetValue(GedcomSchema.FamilyTag.MarriageDate);
            families.Add(key, family);

            key = (string)GedcomSchema.LookupString(97252);
            family = new GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>();
            family.SetValue(GedcomSchema.FamilyTag.MarriagePlace);
            families.Add(key, family);

            key = (string)GedcomSchema.LookupString(97260);
            family = new GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>();
            family.SetValue(GedcomSchema.FamilyTag.Status);
            families.Add(key, family);

            key = (string)GedcomSchema.LookupString(97268);
            family = new GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>();
            family.SetValue(GedcomSchema.FamilyTag.DivorceDate);
            families.Add(key, family);

            key = (string)GedcomSchema.LookupString(97276);
            family = new GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>();
            family.SetValue(GedcomSchema.FamilyTag.DivorcePlace);
            families.Add(key, family);

            // Ids 97284, 97292 and 93080 all map to FamilyTag.Ignored.
            key = (string)GedcomSchema.LookupString(97284);
            family = new GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>();
            family.SetValue(GedcomSchema.FamilyTag.Ignored);
            families.Add(key, family);

            key = (string)GedcomSchema.LookupString(97292);
            family = new GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>();
            family.SetValue(GedcomSchema.FamilyTag.Ignored);
            families.Add(key, family);

            // Reuses key id 97046, which maps to the Note member of each table's own enum.
            key = (string)GedcomSchema.LookupString(97046);
            family = new GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>();
            family.SetValue(GedcomSchema.FamilyTag.Note);
            families.Add(key, family);

            key = (string)GedcomSchema.LookupString(93080);
            family = new GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>();
            family.SetValue(GedcomSchema.FamilyTag.Ignored);
            families.Add(key, family);

            key = Localization3.StringTable.cwao(97172);
            family = new GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>();
            family.SetValue(GedcomSchema.FamilyTag.Fact);
            // SetFamilyTag is the family counterpart of SetTag. Passing this definition to SetTag
            // would throw InvalidCastException, because SetTag casts to
            // TagDefinition<IndividualTag>.
            GedcomSchema.SetFamilyTag(family, GedcomSchema.LookupString(37314));
            families.Add(key, family);

            GedcomSchema.familyTags = families;

            // Family link tags
            Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag>> links = new Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag>>();

            // In the family-link table, Family and Pedigree each get one key, while Note gets two.
            key = Localization3.StringTable.cwao(97300);
            GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag> link = new GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag>();
            link.SetValue(GedcomSchema.FamilyLinkTag.Family);
            links.Add(key, link);

            key = (string)GedcomSchema.LookupString(97308);
            link = new GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag>();
            link.SetValue(GedcomSchema.FamilyLinkTag.Pedigree);
            links.Add(key, link);

            key = (string)GedcomSchema.LookupString(97316);
            link = new GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag>();
            link.SetValue(GedcomSchema.FamilyLinkTag.Status);
            links.Add(key, link);

            key = (string)GedcomSchema.LookupString(97046);
            link = new GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag>();
            link.SetValue(GedcomSchema.FamilyLinkTag.Note);
            links.Add(key, link);

            // A second key, from id 97324, that also resolves to FamilyLinkTag.Note, so either
            // string yields the same classification.
            key = (string)GedcomSchema.LookupString(97324);
            link = new GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag>();
            link.SetValue(GedcomSchema.FamilyLinkTag.Note);
            links.Add(key, link);

            // Seven keys map to Ignored here: ids 97332 through 97372 in steps of 8, plus 93080.
            key = (string)GedcomSchema.LookupString(97332);
            link = new GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag>();
            link.SetValue(GedcomSchema.FamilyLinkTag.Ignored);
            links.Add(key, link);

            key = Localization3.StringTable.cwao(97340);
            link = new GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag>();
            link.SetValue(GedcomSchema.FamilyLinkTag.Ignored);
            links.Add(key, link);

            key = (string)GedcomSchema.LookupString(97348);
            link = new GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag>();
            link.SetValue(GedcomSchema.FamilyLinkTag.Ignored);
            links.Add(key, link);

            key = (string)GedcomSchema.LookupString(97356);
            link = new GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag>();
            link.SetValue(GedcomSchema.FamilyLinkTag.Ignored);
            links.Add(key, link);

            key = (string)GedcomSchema.LookupString(97364);
            link = new GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag>();
            link.SetValue(GedcomSchema.FamilyLinkTag.Ignored);
            links.Add(key, link);

            key = (string)GedcomSchema.LookupString(97372);
            link = new GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag>();
            link.SetValue(GedcomSchema.FamilyLinkTag.Ignored);
            links.Add(key, link);

            key = Localization3.StringTable.cwao(93080);
            link = new GedcomSchema.TagDefinition<GedcomSchema.FamilyLinkTag>();
            link.SetValue(GedcomSchema.FamilyLinkTag.Ignored);
            links.Add(key, link);

            GedcomSchema.familyLinkTags = links;

            // Contact tags
            Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.ContactTag>> contacts = new Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.ContactTag>>();

            // The address-style ids used here (84922, 97380, 97388, 97396, 83014, 75108) reappear
            // in the same order of meaning in the place table, mapped to the matching PlaceTag
            // members.
            key = (string)GedcomSchema.LookupString(84922);
            GedcomSchema.TagDefinition<GedcomSchema.ContactTag> contact = new GedcomSchema.TagDefinition<GedcomSchema.ContactTag>();
            contact.SetValue(GedcomSchema.ContactTag.AddressLine);
            contacts.Add(key, contact);

            key = Localization3.StringTable.cwao(93080);
            contact = new GedcomSchema.TagDefinition<GedcomSchema.ContactTag>();
            contact.SetValue(GedcomSchema.ContactTag.Ignored);
            contacts.Add(key, contact);

            key = (string)GedcomSchema.LookupString(97380);
            contact = new GedcomSchema.TagDefinition<GedcomSchema.ContactTag>();
            contact.SetValue(GedcomSchema.ContactTag.City);
            contacts.Add(key, contact);

            key = (string)GedcomSchema.LookupString(97388);
            contact = new GedcomSchema.TagDefinition<GedcomSchema.ContactTag>();
            contact.SetValue(GedcomSchema.ContactTag.State);
            contacts.Add(key, contact);

            key = (string)GedcomSchema.LookupString(97396);
            contact = new GedcomSchema.TagDefinition<GedcomSchema.ContactTag>();
            contact.SetValue(GedcomSchema.ContactTag.PostalCode);
            contacts.Add(key, contact);

            key = (string)GedcomSchema.LookupString(83014);
            contact = new GedcomSchema.TagDefinition<GedcomSchema.ContactTag>();
            contact.SetValue(GedcomSchema.ContactTag.Country);
            contacts.Add(key, contact);

            key = Localization3.StringTable.cwao(75108);
            contact = new GedcomSchema.TagDefinition<GedcomSchema.ContactTag>();
            contact.SetValue(GedcomSchema.ContactTag.Phone);
            contacts.Add(key, contact);

            key = (string)GedcomSchema.LookupString(97046);
            contact = new GedcomSchema.TagDefinition<GedcomSchema.ContactTag>();
            contact.SetValue(GedcomSchema.ContactTag.Note);
            contacts.Add(key, contact);

            // Ids 97404 and 97268 also serve as the StartDate and EndDate keys of the place table,
            // and 97268 is the family table's DivorceDate key.
            key = Localization3.StringTable.cwao(97404);
            contact = new GedcomSchema.TagDefinition<GedcomSchema.ContactTag>();
            contact.SetValue(GedcomSchema.ContactTag.StartDate);
            contacts.Add(key, contact);

            key = (string)GedcomSchema.LookupString(97268);
            contact = new GedcomSchema.TagDefinition<GedcomSchema.ContactTag>();
            contact.SetValue(GedcomSchema.ContactTag.EndDate);
            contacts.Add(key, contact);

            GedcomSchema.contactTags = contacts;

            // Event tags
            Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.EventTag>> events = new Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.EventTag>>();

            // Event keys map one-to-one onto distinct EventTag members; none of them repeats a
            // value.
            key = (string)GedcomSchema.LookupString(97412);
            GedcomSchema.TagDefinition<GedcomSchema.EventTag> eventTag = new GedcomSchema.TagDefinition<GedcomSchema.EventTag>();
            eventTag.SetValue(GedcomSchema.EventTag.Type);
            events.Add(key, eventTag);

            key = Localization3.StringTable.cwao(75182);
            eventTag = new GedcomSchema.TagDefinition<GedcomSchema.EventTag>();
            eventTag.SetValue(GedcomSchema.EventTag.Date);
            events.Add(key, eventTag);

            key = (string)GedcomSchema.LookupString(97420);
            eventTag = new GedcomSchema.TagDefinition<GedcomSchema.EventTag>();
            eventTag.SetValue(GedcomSchema.EventTag.Place);
            events.Add(key, eventTag);

            key = (string)GedcomSchema.LookupString(97428);
            eventTag = new GedcomSchema.TagDefinition<GedcomSchema.EventTag>();
            eventTag.SetValue(GedcomSchema.EventTag.Time);
            events.Add(key, eventTag);

            key = Localization3.StringTable.cwao(97046);
            eventTag = new GedcomSchema.TagDefinition<GedcomSchema.EventTag>();
            eventTag.SetValue(GedcomSchema.EventTag.Note);
            events.Add(key, eventTag);

            key = (string)GedcomSchema.LookupString(93080);
            eventTag = new GedcomSchema.TagDefinition<GedcomSchema.EventTag>();
            eventTag.SetValue(GedcomSchema.EventTag.Ignored);
            events.Add(key, eventTag);

            key = Localization3.StringTable.cwao(97436);
            eventTag = new GedcomSchema.TagDefinition<GedcomSchema.EventTag>();
            eventTag.SetValue(GedcomSchema.EventTag.Property);
            // Property is the only event entry with Text, taken from id 97444.
            GedcomSchema.SetEventText(eventTag, GedcomSchema.LookupString(97444));
            events.Add(key, eventTag);

            key = (string)GedcomSchema.LookupString(97468);
            eventTag = new GedcomSchema.TagDefinition<GedcomSchema.EventTag>();
            eventTag.SetValue(GedcomSchema.EventTag.DateDescriptor);
            events.Add(key, eventTag);

            GedcomSchema.eventTags = events;

            // Place tags
            Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>> places = new Dictionary<string, GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>>();

            // In the place table, Details and each address field get one key, while six keys (ids
            // 97484, 97504, 97534, 97602, 97628, 97260) map to Description.
            key = (string)GedcomSchema.LookupString(97476);
            GedcomSchema.TagDefinition<GedcomSchema.PlaceTag> place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.Details);
            places.Add(key, place);

            key = (string)GedcomSchema.LookupString(97484);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.Description);
            // Text is set through SetText directly here and through SetPlaceText in the next
            // entry. Both end in the same assignment; SetPlaceText only adds the cast from object.
            place.SetText((string)GedcomSchema.LookupString(97492));
            places.Add(key, place);

            key = (string)GedcomSchema.LookupString(97504);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.Description);
            GedcomSchema.SetPlaceText(place, GedcomSchema.LookupString(97512));
            places.Add(key, place);

            key = (string)GedcomSchema.LookupString(97534);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.Description);
            GedcomSchema.SetPlaceText(place, Localization3.StringTable.cwao(97542));
            places.Add(key, place);

            key = (string)GedcomSchema.LookupString(97602);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.Description);
            GedcomSchema.SetPlaceText(place, Localization3.StringTable.cwao(97610));
            places.Add(key, place);

            key = Localization3.StringTable.cwao(97628);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.Description);
            place.SetText((string)GedcomSchema.LookupString(97636));
            places.Add(key, place);

            // Key id 97260 is the family table's Status key; here it maps to Description with Text
            // from id 97670.
            key = (string)GedcomSchema.LookupString(97260);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.Description);
            GedcomSchema.SetPlaceText(place, GedcomSchema.LookupString(97670));
            places.Add(key, place);

            key = (string)GedcomSchema.LookupString(97404);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.StartDate);
            places.Add(key, place);

            key = Localization3.StringTable.cwao(97268);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.EndDate);
            places.Add(key, place);

            key = (string)GedcomSchema.LookupString(97046);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.Note);
            places.Add(key, place);

            key = (string)GedcomSchema.LookupString(93080);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.Ignored);
            places.Add(key, place);

            // Id 97172 maps to Address here, while the individual and family tables map it to
            // Fact.
            key = (string)GedcomSchema.LookupString(97172);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.Address);
            places.Add(key, place);

            key = (string)GedcomSchema.LookupString(84922);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.AddressLine);
            places.Add(key, place);

            key = Localization3.StringTable.cwao(97380);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.City);
            places.Add(key, place);

            key = Localization3.StringTable.cwao(97388);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.State);
            places.Add(key, place);

            key = (string)GedcomSchema.LookupString(97396);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.PostalCode);
            places.Add(key, place);

            key = Localization3.StringTable.cwao(83014);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.Country);
            places.Add(key, place);

            key = (string)GedcomSchema.LookupString(75108);
            place = new GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>();
            place.SetValue(GedcomSchema.PlaceTag.Phone);
            places.Add(key, place);

            // If the constructor reaches this point, all seven fields are set. A throw before it
            // leaves the whole type unusable rather than partly filled.
            GedcomSchema.placeTags = places;
        }

        /// <summary>
        /// Delegates to Startup.Bootstrapper.cwdq. Both constructors and every TagDefinition
        /// constructor call it, so it runs once at the start of the static build and again for each
        /// definition created.
        /// </summary>
        internal static void InitializeLibrary()
        {
            Startup.Bootstrapper.cwdq();
        }

        /// <summary>
        /// Casts to TagDefinition&lt;RecordKind&gt;, so it accepts only record definitions. Any
        /// other T throws InvalidCastException, and a null argument throws NullReferenceException
        /// on the SetLevel call.
        /// </summary>
        internal static void SetTagLevel(object definition, int level)
        {
            ((GedcomSchema.TagDefinition<GedcomSchema.RecordKind>)definition).SetLevel(level);
        }

        /// <summary>
        /// Has the same cast rules as SetTagLevel; it writes rank instead of level.
        /// </summary>
        internal static void SetTagRank(object definition, int rank)
        {
            ((GedcomSchema.TagDefinition<GedcomSchema.RecordKind>)definition).SetRank(rank);
        }

        /// <summary>
        /// Returns cwao's string typed as object. Callers cast it back to string or pass it to the
        /// object-typed setters below.
        /// </summary>
        internal static object LookupString(int id)
        {
            return Localization3.StringTable.cwao(id);
        }

        /// <summary>
        /// Works only on individual definitions. A null tag passes the string cast and leaves Tag
        /// null, while a non-string object throws InvalidCastException.
        /// </summary>
        internal static void SetTag(object definition, object tag)
        {
            ((GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>)definition).Tag = (string)tag;
        }

        /// <summary>
        /// Individual counterpart of SetEventText and SetPlaceText, with the same cast rules as
        /// SetTag.
        /// </summary>
        internal static void SetTagText(object definition, object text)
        {
            ((GedcomSchema.TagDefinition<GedcomSchema.IndividualTag>)definition).SetText((string)text);
        }

        /// <summary>
        /// Family counterpart of SetTag; the definition must be a TagDefinition&lt;FamilyTag&gt;.
        /// </summary>
        internal static void SetFamilyTag(object definition, object tag)
        {
            ((GedcomSchema.TagDefinition<GedcomSchema.FamilyTag>)definition).Tag = (string)tag;
        }

        /// <summary>
        /// The definition must be a TagDefinition&lt;EventTag&gt;; the text must be a string or
        /// null.
        /// </summary>
        internal static void SetEventText(object definition, object text)
        {
            ((GedcomSchema.TagDefinition<GedcomSchema.EventTag>)definition).SetText((string)text);
        }

        /// <summary>
        /// The definition must be a TagDefinition&lt;PlaceTag&gt;. The builder uses it for five of
        /// the six Description entries and plain SetText for the others.
        /// </summary>
        internal static void SetPlaceText(object definition, object text)
        {
            ((GedcomSchema.TagDefinition<GedcomSchema.PlaceTag>)definition).SetText((string)text);
        }

        /// <summary>
        /// One table entry: the enum value that classifies a tag, optional Tag and Text strings,
        /// and a level and rank. The accessors store whatever they are given without checks,
        /// including null strings.
        /// </summary>
        internal class TagDefinition<T>
        {
            /// <summary>
            /// Defaults to the enum's zero member, for example RecordKind.Header, until SetValue is
            /// called.
            /// </summary>
            private T value;

            /// <summary>
            /// Null unless set; only Fact entries in the individual and family tables give it a
            /// value.
            /// </summary>
            private string tag;

            /// <summary>
            /// Null unless set; only two individual Fact entries, the event Property entry and the
            /// six place Description entries set it.
            /// </summary>
            private string text;

            /// <summary>
            /// Starts at 1 from the constructor; only the record table changes it, to 0.
            /// </summary>
            private int level;

            /// <summary>
            /// Follows the same rule as level: 1 by default and 0 for record entries.
            /// </summary>
            private int rank;

            internal T GetValue()
            {
                return value;
            }

            internal void SetValue(T newValue)
            {
                value = newValue;
            }

            /// <summary>
            /// Tag is the only member exposed as a property; the others use Get/Set method pairs.
            /// </summary>
            internal string Tag
            {
                get
                {
                    return tag;
                }
                set
                {
                    tag = value;
                }
            }

            internal string GetText()
            {
                return text;
            }

            internal void SetText(string newText)
            {
                text = newText;
            }

            internal int GetLevel()
            {
                return level;
            }

            internal void SetLevel(int newLevel)
            {
                level = newLevel;
            }

            internal int GetRank()
            {
                return rank;
            }

            internal void SetRank(int newRank)
            {
                rank = newRank;
            }

            /// <summary>
            /// Calls cwdq before assigning defaults. Level and rank start at 1 rather than the int
            /// default 0, so an entry reads 0 only after SetLevel or SetRank was called with 0, as
            /// the record entries do.
            /// </summary>
            public TagDefinition()
            {
                Startup.Bootstrapper.cwdq();
                level = 1;
                rank = 1;
            }
        }

        /// <summary>
        /// Header has value 0, so a TagDefinition&lt;RecordKind&gt; whose SetValue was never called
        /// reports Header.
        /// </summary>
        internal enum RecordKind
        {
            Header = 0,
            Individual = 1,
            Submitter = 2,
            Family = 3,
            Trailer = 4
        }

        /// <summary>
        /// Reference has value 0 and is therefore what an unset TagDefinition&lt;IndividualTag&gt;
        /// reports.
        /// </summary>
        internal enum IndividualTag
        {
            Reference = 0,
            Name = 1,
            Sex = 2,
            BirthDate = 3,
            BirthPlace = 4,
            Baptism = 5,
            DeathDate = 6,
            DeathPlace = 7,
            Burial = 8,
            Event = 9,
            Fact = 10,
            FamilyLink = 11,
            Media = 12,
            Note = 13,
            Ignored = 14,
            FileNumber = 15,
            BirthTime = 16,
            DeathTime = 17,
            Father = 18,
            Mother = 19,
            Source = 20
        }

        /// <summary>
        /// Fact and Note have values 8 and 9 here but 10 and 13 in IndividualTag, so values from
        /// different enums cannot be compared as integers.
        /// </summary>
        internal enum FamilyTag
        {
            Husband = 0,
            Wife = 1,
            Child = 2,
            Status = 3,
            MarriageDate = 4,
            MarriagePlace = 5,
            DivorceDate = 6,
            DivorcePlace = 7,
            Fact = 8,
            Note = 9,
            Ignored = 10,
            MarriageType = 11,
            DivorceType = 12
        }

        /// <summary>
        /// The family-link table maps keys only to Family, Pedigree, Status, Note and Ignored.
        /// </summary>
        internal enum FamilyLinkTag
        {
            Family = 0,
            Pedigree = 1,
            Status = 2,
            Note = 3,
            Ignored = 4,
            Name = 5,
            Address = 6,
            Phone = 7,
            Version = 8
        }

        /// <summary>
        /// Ignored has value 9 here, so it is not interchangeable with the Ignored members of the
        /// other enums.
        /// </summary>
        internal enum ContactTag
        {
            AddressLine = 0,
            City = 1,
            State = 2,
            PostalCode = 3,
            Country = 4,
            Phone = 5,
            Note = 6,
            StartDate = 7,
            EndDate = 8,
            Ignored = 9,
            Street = 10,
            Region = 11,
            Date = 12,
            Source = 13
        }

        /// <summary>
        /// Ignored has value 7 here and Note 4; compare members only within this enum.
        /// </summary>
        internal enum EventTag
        {
            Type = 0,
            Date = 1,
            Time = 2,
            Place = 3,
            Note = 4,
            Property = 5,
            DateDescriptor = 6,
            Ignored = 7,
            Source = 8
        }

        /// <summary>
        /// Details has value 0, so an unset TagDefinition&lt;PlaceTag&gt; reports Details.
        /// </summary>
        internal enum PlaceTag
        {
            Details = 0,
            Description = 1,
            StartDate = 2,
            EndDate = 3,
            Note = 4,
            Address = 5,
            AddressLine = 6,
            City = 7,
            State = 8,
            PostalCode = 9,
            Country = 10,
            Phone = 11,
            Ignored = 12,
            Date = 13,
            Address2 = 14,
            Region = 15,
            Source = 16
        }
    }
}

/*
 * Imports a family tree stored as five fixed-length binary record files that sit in one folder,
 * whose names come from Core.GetString, into a DataCollection. The Read methods parse each file
 * into static lists, and the Create methods then turn those lists into authors, people, families
 * and relationships. Name and note lists must be filled before the individual and marriage files
 * are parsed, because text fields in those records are stored as 1-based indexes that GetValue
 * resolves against them. All working state is static and is cleared when an import ends, so
 * imports must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Stateless apart from its static fields: ImportPaf2 fills them, its helpers read them, and
    /// its finally block empties them again.
    /// </summary>
    internal class Paf2
    {
        /// <summary>
        /// Record sizes in bytes for each file. Each Read method also skips exactly one record of
        /// this size at the start of its file before parsing records.
        /// </summary>
        private const int _nameRecordLength = 21;
        private const int _noteRecordLength = 256;
        private const int _addressRecordLength = 224;
        private const int _marriageRecordLength = 28;
        private const int _individualRecordLength = 92;

        /// <summary>
        /// Parsed records in file order. A record's list position plus one is the id that other
        /// records use to point at it.
        /// </summary>
        private static List<NameRecord> _nameRecords = new List<NameRecord>();
        private static List<IndividualRecord> _individualRecords = new List<IndividualRecord>();
        private static List<NoteRecord> _noteRecords = new List<NoteRecord>();
        private static List<MarriageRecord> _marriageRecords = new List<MarriageRecord>();
        private static List<AddressRecord> _addressRecords = new List<AddressRecord>();
        /// <summary>
        /// Maps an individual record's zero-based list position to the Id of the Person created for
        /// it, so 1-based links in marriage and sibling fields can be turned into people.
        /// </summary>
        private static Dictionary<int, string> _individualDictionary = new Dictionary<int, string>();
        /// <summary>
        /// Target database for the current import; it is null outside ImportPaf2.
        /// </summary>
        private static DataCollection _cellDataCollection;
        /// <summary>
        /// Single-byte encoding used both for the readers and for decoding text fields byte by
        /// byte.
        /// </summary>
        private static Encoding _enc = Encoding.ASCII;
        /// <summary>
        /// Carriage return and line feed, trimmed from the start of joined note text in GetValue.
        /// </summary>
        private static readonly char[] _lines = { '\r', '\n' };

        /// <summary>
        /// Imports a PAF v2 data set into the family tree database
        /// </summary>
        /// <param name="fileName">A file in the PAF2 data folder</param>
        /// <param name="dataCollection">The target database</param>
        /// <returns>True if the import succeeded</returns>
        public static bool ImportPaf2(object fileName, object dataCollection)
        {
            // Any exception from reading or building is logged and turned into a false result; the
            // finally block clears the shared state on every path.
            try
            {
                // The chosen file only identifies the folder; the five data files are looked up
                // beside it by fixed names.
                var directory = System.IO.Path.GetDirectoryName((string) fileName);
                if (directory == null)
                {
                    return false;
                }

                // Five sibling files: names, notes, addresses, marriages and individuals, in that
                // order.
                var nameFileName = Path.Combine(directory, Core.GetString(66666));
                var noteFileName = Path.Combine(directory, Core.GetString(66688));
                var addressFileName = Path.Combine(directory, Core.GetString(66712));
                var marriageFileName = Path.Combine(directory, Core.GetString(66738));
                var individualFileName = Path.Combine(directory, Core.GetString(66760));

                // Each file must have its OneDrive on-demand attribute removed before it is
                // opened. The || chain stops at the first failure, so files after that one are not
                // tried, and the import returns false.
                if (!OneDriveFilesOnDemandHelper.TryRemoveOneDriveFilesOnDemandAttribute(nameFileName) || !OneDriveFilesOnDemandHelper.TryRemoveOneDriveFilesOnDemandAttribute(noteFileName) || !OneDriveFilesOnDemandHelper.TryRemoveOneDriveFilesOnDemandAttribute(addressFileName) || !OneDriveFilesOnDemandHelper.TryRemoveOneDriveFilesOnDemandAttribute(marriageFileName) || !OneDriveFilesOnDemandHelper.TryRemoveOneDriveFilesOnDemandAttribute(individualFileName))
                {
                    return false;
                }
                // The cast throws for a wrong argument type, which the catch below turns into
                // false.
                _cellDataCollection = (DataCollection) dataCollection;
                _enc = Encoding.ASCII;
                // Order matters: names and notes must be loaded first because GetValue resolves
                // name and note indexes while individuals and marriages are parsed.
                ReadNames(nameFileName);
                ReadNotes(noteFileName);
                ReadAddresses(addressFileName);
                ReadMarriages(marriageFileName);
                ReadIndividuals(individualFileName);

                // Persons must exist before CreateFamilies, which looks them up through
                // _individualDictionary.
                CreateAuthorRecords();
                CreatePersons();
                CreateFamilies();
            }
            catch (System.Exception ex)
            {
                Logger.Log(ex, true);
                return false;
            }
            finally
            {
                // Clearing here runs after success too, so nothing from one import leaks into the
                // next.
                _nameRecords.Clear();
                _noteRecords.Clear();
                _addressRecords.Clear();
                _marriageRecords.Clear();
                _individualRecords.Clear();
                _individualDictionary.Clear();
                _cellDataCollection = null;
            }
            return true;
        }

        /// <summary>
        /// Each address record becomes an Author marked primary, so several address records give
        /// several primary authors. State and PostalCode are not copied.
        /// </summary>
        private static void CreateAuthorRecords()
        {
            foreach (var addressRecord in _addressRecords)
            {
                var author = new Author();
                author.IsPrimary = true;
                author.Name = addressRecord.Name;
                author.FullAddress.Line1 = addressRecord.Line1;
                author.FullAddress.Line2 = addressRecord.Line2;
                author.FullAddress.Line3 = addressRecord.Line3;
                author.FullAddress.Phone = addressRecord.Phone;
                _cellDataCollection.AuthorCollection.Add(author);
            }
        }

        /// <summary>
        /// Builds one Person per individual record and fills _individualDictionary with their Ids
        /// in record order. It then sets the home and current person.
        /// </summary>
        private static void CreatePersons()
        {
            // Rebuilt for every import; the capacity is four times the record count.
            _individualDictionary = new Dictionary<int, string>(_individualRecords.Count * 4);
            var id = 0;
            foreach (var individualRecord in _individualRecords)
            {
                var skipPerson = false;
                var person = new Person(string.Empty, string.Empty);
                // The entry is added before any skip decision, so every record keeps its
                // position-based key even if its person is never added to the collection. This
                // keeps the 1-based marriage and sibling links aligned with the keys.
                _individualDictionary.Add(id, person.Id);
                id++;
                person.Story = new Story();
                person.Biology = new Biology();

                // A non-blank cross-reference is kept as a custom id whose type string comes from
                // Core.GetString(66784).
                if (!string.IsNullOrWhiteSpace(individualRecord.CrossReference))
                {
                    person.CustomIds.Add(new CustomUniqueId
                    {
                        Id = individualRecord.CrossReference,
                        Type = Core.GetString(66784)
                    });
                }

                person.PrimaryName.Surname = individualRecord.Surname;
                // Forename, middle name and nickname are joined with one separator string and
                // trimmed at the ends only, so blank middle parts still leave separators between
                // them.
                person.PrimaryName.Names = string.Join(Core.GetString(28424), individualRecord.Forename,
                    individualRecord.MiddleName, individualRecord.Nickname).Trim();
                person.PrimaryName.Prefix = individualRecord.Title;

                // Sex is a single-character field compared to three strings. The third one marks
                // the record to be skipped, and anything else, including blank, gives NotYetKnown.
                var sex = individualRecord.Sex;
                if (sex == Core.GetString(18682))
                {
                    person.Biology.Gender = Gender.Male;
                }
                else if (sex == Core.GetString(35984))
                {
                    person.Biology.Gender = Gender.Female;
                }
                else if (sex == Core.GetString(64834))
                {
                    // The person is still built in full below but is left out of PeopleCollection
                    // at the end of the loop.
                    skipPerson = true;
                }
                else
                {
                    person.Biology.Gender = Gender.NotYetKnown;
                }

                person.Birth.FactDate = GetCustomDate(individualRecord.BirthDate);
                // Place parts are joined with a separator string, and commas and spaces are then
                // trimmed from both ends, so blank leading or trailing parts add no stray commas
                // at the edges.
                person.Birth.PlaceDetails.Description = string.Join(Core.GetString(31510),
                    individualRecord.BirthTownVillage, individualRecord.BirthTownVillage2,
                    individualRecord.BirthCountyOrState, individualRecord.BirthCountry).Trim(',', ' ');

                person.Death.FactDate = GetCustomDate(individualRecord.DeathDate);
                person.Death.PlaceDetails.Description = string.Join(Core.GetString(31510),
                    individualRecord.DeathTownVillage, individualRecord.DeathTownVillage2,
                    individualRecord.DeathCountyOrState, individualRecord.DeathCountry).Trim(',', ' ');

                // Any death or burial date or place marks the person as not living.
                if (HasDateOrPlace(individualRecord.DeathDate, individualRecord.DeathTownVillage, individualRecord.DeathTownVillage2,
                        individualRecord.DeathCountyOrState, individualRecord.DeathCountry) ||
                    HasDateOrPlace(individualRecord.InterrmentDate, individualRecord.InterrmentTownVillage, individualRecord.InterrmentTownVillage2,
                        individualRecord.InterrmentCountyOrState, individualRecord.InterrmentCountry))
                {
                    person.IsLiving = false;
                }

                // Christening and burial become individual facts only if a date or place part is
                // present. Burial data also marks the person as not living above.
                if (HasDateOrPlace(individualRecord.ChristenedDate, individualRecord.ChristenedTownVillage, individualRecord.ChristenedTownVillage2,
                    individualRecord.ChristenedCountyOrState, individualRecord.ChristenedCountry))
                {
                    var chr = new Fact
                    {
                        FactType = FactType.Individual,
                        Tag = Core.GetString(46644),
                        IsPrimary = true
                    };
                    chr.FactDate = GetCustomDate(individualRecord.ChristenedDate);
                    chr.PlaceDetails.Description = string.Join(Core.GetString(31510), individualRecord.ChristenedTownVillage, individualRecord.ChristenedTownVillage2,
                        individualRecord.ChristenedCountyOrState, individualRecord.ChristenedCountry).Trim(',', ' ');
                    person.Facts.Add(chr);
                }

                if (HasDateOrPlace(individualRecord.InterrmentDate, individualRecord.InterrmentTownVillage, individualRecord.InterrmentTownVillage2,
                    individualRecord.InterrmentCountyOrState, individualRecord.InterrmentCountry))
                {
                    var buri = new Fact
                    {
                        FactType = FactType.Individual,
                        Tag = Core.GetString(46726),
                        IsPrimary = true
                    };
                    buri.FactDate = GetCustomDate(individualRecord.InterrmentDate);
                    buri.PlaceDetails.Description = string.Join(Core.GetString(31510), individualRecord.InterrmentTownVillage, individualRecord.InterrmentTownVillage2,
                        individualRecord.InterrmentCountyOrState, individualRecord.InterrmentCountry).Trim(',', ' ');
                    person.Facts.Add(buri);
                }

                // LDS facts take their temple from GetLDS, which parses the temple text as an enum
                // name. Their status comes from the date's month field, because month codes 14 to
                // 24 hold a status rather than a month.
                if (HasDateOrPlace(individualRecord.EndowedDate, individualRecord.EndowedTemple))
                {
                    var endowmentFact = new LDSEndowmentFact
                    {
                        FactType = FactType.LDS,
                        Tag = Core.GetString(52486),
                        IsPrimary = true,
                        FactDate = GetCustomDate(individualRecord.EndowedDate),
                        TempleCode = GetLDS(individualRecord.EndowedTemple, LDSTempleCode.BLANK),
                        EndowmentDateStatus = (LDSEndowmentDateStatus) GetStatus(individualRecord.EndowedDate.Month, LDSEndowmentDateStatus.Blank)
                    };
                    person.LDSFacts.Add(endowmentFact);
                }

                if (HasDateOrPlace(individualRecord.BaptisedDate, individualRecord.BaptisedTemple))
                {
                    var baptismFact = new LDSBaptismFact
                    {
                        FactType = FactType.LDS,
                        Tag = Core.GetString(52442),
                        IsPrimary = true,
                        FactDate = GetCustomDate(individualRecord.BaptisedDate),
                        TempleCode = GetLDS(individualRecord.BaptisedTemple, LDSTempleCode.BLANK),
                        BaptismDateStatus = (LDSBaptismDateStatus) GetStatus(individualRecord.BaptisedDate.Month, LDSBaptismDateStatus.Blank)
                    };
                    person.LDSFacts.Add(baptismFact);
                }

                if (HasDateOrPlace(individualRecord.TempleChildSealedDate, individualRecord.TempleChildSealedTemple))
                {
                    var childSealingFact = new LDSChildSealingFact
                    {
                        FactType = FactType.LDS,
                        Tag = Core.GetString(52498),
                        IsPrimary = true,
                        FactDate = GetCustomDate(individualRecord.TempleChildSealedDate),
                        TempleCode = GetLDS(individualRecord.TempleChildSealedTemple, LDSTempleCode.BLANK),
                        ChildSealingDateStatus = (LDSChildSealingDateStatus) GetStatus(individualRecord.TempleChildSealedDate.Month, LDSChildSealingDateStatus.Blank)
                    };
                    person.LDSFacts.Add(childSealingFact);
                }

                // StoryLines already holds the whole joined note chain that GetValue built while
                // the record was read.
                person.Story.ImportText = individualRecord.StoryLines;

                // Skipped persons are dropped here, after their dictionary entry and all their
                // facts were made.
                if (skipPerson)
                {
                    continue;
                }
                _cellDataCollection.PeopleCollection.Add(person);
            }

            // Set the HomePersonId to the first person in the dictionary

            _cellDataCollection.FamilyProperties.HomePersonId = _individualDictionary.FirstOrDefault().Value;
            // Home person is the Value of the first dictionary entry enumerated, which is the
            // first individual record's Id even if that person was skipped. With no records the
            // default entry gives a null Id.
            _cellDataCollection.FamilyProperties.CurrentPersonId = _cellDataCollection.FamilyProperties.HomePersonId;
        }

        /// <summary>
        /// Turns each marriage record into spouse relationships and parent-child links. Missing
        /// partners are filled in with blank placeholder persons.
        /// </summary>
        private static void CreateFamilies()
        {
            foreach (var marriageRecord in _marriageRecords)
            {
                // Partner ids are 1-based indexes into the individual records, with 0 meaning no
                // partner, so a record with neither partner is ignored.
                if (marriageRecord.Partner1Id == 0 && marriageRecord.Partner2Id == 0)
                {
                    continue;
                }

                // An id of N looks up dictionary key N-1. For example, Partner1Id 5 maps to the
                // sixth individual record. The id != 0 check keeps key -1 from being tried.
                var husband = _individualDictionary.ContainsKey(marriageRecord.Partner1Id - 1) && marriageRecord.Partner1Id != 0
                    ? _cellDataCollection.PeopleCollection.Find(_individualDictionary[marriageRecord.Partner1Id - 1], null)
                    : null;
                var wife = _individualDictionary.ContainsKey(marriageRecord.Partner2Id - 1) && marriageRecord.Partner2Id != 0
                    ? _cellDataCollection.PeopleCollection.Find(_individualDictionary[marriageRecord.Partner2Id - 1], null)
                    : null;
                // Both lists are shared by the two AddSpouseRelationship calls below, so each
                // spouse relationship gets the same Fact objects.
                var commonFacts = new List<Fact>();
                var commonLDSFacts = new List<LDSFact>();
                if (HasDateOrPlace(marriageRecord.MarriageDate, marriageRecord.MarriageTownVillage, marriageRecord.MarriageTownVillage2,
                    marriageRecord.MarriageCountyOrState, marriageRecord.MarriageCountry))
                {
                    var marriage = new Fact
                    {
                        FactType = FactType.Family,
                        Tag = Core.GetString(46004),
                        IsPrimary = true
                    };
                    marriage.FactDate = GetCustomDate(marriageRecord.MarriageDate);
                    marriage.PlaceDetails.Description = string.Join(Core.GetString(31510),
                        marriageRecord.MarriageTownVillage, marriageRecord.MarriageTownVillage2,
                        marriageRecord.MarriageCountyOrState, marriageRecord.MarriageCountry).Trim(',', ' ');
                    commonFacts.Add(marriage);
                }

                // Spouse sealing uses GetLDSTemple, which matches temple aliases and names, unlike
                // the per-person LDS facts. Its status comes from the sealing date's month code
                // through GetStatus.
                if (HasDateOrPlace(marriageRecord.SealedDate, marriageRecord.SealedTemple))
                {
                    var sealing = new LDSSpouseSealingFact
                    {
                        FactType = FactType.FamilyLDS,
                        Tag = Core.GetString(22404),
                        FactDate = GetCustomDate(marriageRecord.SealedDate),
                        TempleCode = GetLDSTemple(marriageRecord.SealedTemple),
                        SpouseSealingDateStatus = (LDSSpouseSealingDateStatus) GetStatus(marriageRecord.SealedDate.Month,
                            LDSSpouseSealingDateStatus.Blank)
                    };
                    commonLDSFacts.Add(sealing);
                }

                // A missing husband or wife is replaced by a new unnamed person of the matching
                // gender, and the record is flagged. That flag makes the relationship CommonLaw
                // unless the status below overrides it.
                if (husband == null)
                {
                    husband = new Person(string.Empty, string.Empty);
                    husband.Biology.Gender = Gender.Male;
                    _cellDataCollection.PeopleCollection.Add(husband);
                    marriageRecord.IsMissingPartnerRecord = true;
                }
                if (wife == null)
                {
                    wife = new Person(string.Empty, string.Empty);
                    wife.Biology.Gender = Gender.Female;
                    _cellDataCollection.PeopleCollection.Add(wife);
                    marriageRecord.IsMissingPartnerRecord = true;
                }
                // Now create the spousal relationships

                var spouseType = marriageRecord.IsMissingPartnerRecord ? SpouseModifier.CommonLaw : SpouseModifier.Married;
                // A status equal to Core.GetString(44380) forces Divorced, whether or not a
                // partner was missing.
                if (marriageRecord.Status == Core.GetString(44380))
                {
                    spouseType = SpouseModifier.Divorced;
                }

                // Called once in each direction so that both persons hold a SpouseRelationship to
                // the other. Each call also adds that person's age entry to the shared family
                // facts.
                AddSpouseRelationship(husband, wife, commonFacts, commonLDSFacts, spouseType, Core.GetString(46868));
                AddSpouseRelationship(wife, husband, commonFacts, commonLDSFacts, spouseType, Core.GetString(46880));

                // Now create the parent-child relationships

                var childrenIds = new List<Person>();
                // Children form a linked list: FirstChildIndex is a 1-based individual record
                // index, and each child's SiblingIndex points to the next child. For example, 3,
                // then record 3's SiblingIndex 7, then record 7's SiblingIndex 0 gives records 3
                // and 7.
                var childId = marriageRecord.FirstChildIndex;
                var visitedChildIds = new HashSet<int>();

                // The walk stops at 0, at an index past the record count, or at an index already
                // seen, so a looping chain ends after one pass.
                while (childId > 0 && childId <= _individualRecords.Count && visitedChildIds.Add(childId))
                {
                    childrenIds.Add(_cellDataCollection.PeopleCollection.Find(_individualDictionary[childId - 1], null));
                    childId = _individualRecords[childId - 1].SiblingIndex;
                }
                // Each child is linked as natural child to both partners, including placeholder
                // partners.
                foreach (var personId in childrenIds)
                {
                    CreateChildRelationship(husband, personId, ParentChildModifier.Natural);
                    CreateChildRelationship(wife, personId, ParentChildModifier.Natural);
                }
            }
        }

        /// <summary>
        /// Gives each family fact an age entry for obj, then adds a spouse relationship from obj to
        /// target carrying all facts and LDS facts. The relationship is not added if obj already
        /// has one to target.
        /// </summary>
        private static void AddSpouseRelationship(object obj, object target, IEnumerable<Fact> facts, IEnumerable<Fact> ldsFacts, SpouseModifier spouseType, object partnerId)
        {
            var partner = (string) partnerId;
            var factsArray = facts as Fact[] ?? facts.ToArray();
            // Only Family facts get age entries; other fact types are attached without ages.
            foreach (var fact in factsArray.Where(i => i.FactType == FactType.Family))
            {
                // If an age entry still holds the partnerId string, that entry is reused for obj's
                // Id; otherwise a new entry is added. Two calls with different partnerId strings
                // give each fact two entries, one per spouse.
                var age = fact.Ages.FirstOrDefault(a => a.PersonId == partner);
                if (age != null && age.PersonId == partner)
                {
                    age.PersonId = ((Person) obj).Id;
                }
                else
                {
                    fact.Ages.Add(new AgeAtEvent { PersonId = ((Person) obj).Id });
                }
            }
            // This check comes after the age update, so ages are still changed even when no new
            // relationship is added.
            if (((Person) obj).GetSpousalRelationship((Person) target) != null)
            {
                return;
            }
            var marriedTo = new SpouseRelationship((Person) target, spouseType);
            ((Person) obj).Relationships.Add(marriedTo);
            // The same fact instances are added to both spouses' relationships, so editing one
            // changes the other.
            marriedTo.Facts.AddRange(factsArray);
            marriedTo.LDSFacts.AddRange(ldsFacts);
        }

        /// <summary>
        /// Links a parent and a child in both directions with the same modifier. Nothing is linked
        /// if either is null or both are the same person.
        /// </summary>
        private static void CreateChildRelationship(object obj, object target, ParentChildModifier modifier)
        {
            // The same-person guard stops a record from being linked as its own parent when a
            // child chain points back at a partner.
            if(obj == null || target == null || obj == target)
                return;
            ((Person) obj).Relationships.Add(new ChildRelationship((Person) target, modifier));
            var relationship = new ParentRelationship((Person) obj, modifier);
            ((Person) target).Relationships.Add(relationship);
        }

        /// <summary>
        /// Turns a date's month code into an LDS status enum. Codes 14 to 24 select a status name
        /// string, and any other code leaves it empty, which fails to parse and gives Blank.
        /// </summary>
        private static Enum GetStatus(int id, object defaultStatus)
        {
            var status = string.Empty;
            // Codes 1 to 12 are real months and fall through with an empty status, so a dated
            // ordinance gets Blank status.
            switch (id)
            {
                case 14:
                    status = Core.GetString(64812);
                    break;
                case 15:
                    status = Core.GetString(64690);
                    break;
                case 16:
                    status = Core.GetString(64668);
                    break;
                case 17:
                    status = Core.GetString(64646);
                    break;
                case 18:
                    status = Core.GetString(64790);
                    break;
                case 19:
                    status = Core.GetString(64768);
                    break;
                case 20:
                    status = Core.GetString(64752);
                    break;
                case 21:
                    status = Core.GetString(66650);
                    break;
                case 22:
                    status = Core.GetString(66466);
                    break;
                case 23:
                    status = Core.GetString(66456);
                    break;
                case 24:
                    status = Core.GetString(22462);
                    break;
            }

            // The runtime type of defaultStatus picks which enum the name is parsed into. The
            // caller casts the boxed result back to that enum, and an unknown default type gives
            // LDSBaptismDateStatus.Blank.
            if (defaultStatus is LDSBaptismDateStatus)
            {
                return GetLDS(status, LDSBaptismDateStatus.Blank);
            }
            if (defaultStatus is LDSEndowmentDateStatus)
            {
                return GetLDS(status, LDSEndowmentDateStatus.Blank);
            }
            if (defaultStatus is LDSChildSealingDateStatus)
            {
                return GetLDS(status, LDSChildSealingDateStatus.Blank);
            }
            if (defaultStatus is LDSSpouseSealingDateStatus)
            {
                return GetLDS(status, LDSSpouseSealingDateStatus.Blank);
            }
            return LDSBaptismDateStatus.Blank;
        }

        /// <summary>
        /// True if any place string is non-blank or the date has a month or year. A day alone does
        /// not count, while a status month code of 14 or more does, so a status-only ordinance
        /// still creates a fact.
        /// </summary>
        private static bool HasDateOrPlace(DateRecord date, params string[] strings)
        {
            if (strings.Any(str => !string.IsNullOrWhiteSpace(str)))
            {
                return true;
            }
            // Month is tested before Year, so a status code with year 0 still counts as present.
            if (date.Month > 0)
            {
                return true;
            }
            return date.Year > 0;
        }

        /// <summary>
        /// Case-insensitive parse of the text as a name of enum T; empty or unknown text returns
        /// defaultStatus.
        /// </summary>
        private static T GetLDS<T>(object id, T defaultStatus) where T : struct
        {
            if (Enum.TryParse((string) id, true, out T statusEnum))
            {
                return statusEnum;
            }
            return defaultStatus;
        }

        /// <summary>
        /// Maps temple text to a temple code: first by an exact alias match on the trimmed,
        /// upper-cased text, then by the first temple name that starts with it.
        /// </summary>
        private static LDSTempleCode GetLDSTemple(string str)
        {
            var code = str.Trim().ToUpperInvariant();
            if (Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases().ContainsKey(code))
            {
                return Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases()[code];
            }

            // Text of five characters or fewer that is not an alias gives BLANK without trying a
            // name prefix match. Only longer text is tried as the start of a full name.
            if (code.Length <= 5)
            {
                return LDSTempleCode.BLANK;
            }
            // The name match ignores case and takes whichever matching key is enumerated first, so
            // an ambiguous prefix resolves to one temple without a warning.
            var key = Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleCodesByName().Keys.FirstOrDefault(k => k.StartsWith(code, StringComparison.OrdinalIgnoreCase));
            return string.IsNullOrWhiteSpace(key) ? LDSTempleCode.BLANK : Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleCodesByName()[key];
        }

        /// <summary>
        /// Builds a CustomDate from an unpacked DateRecord. A zero year or day becomes null, and a
        /// status month code gives an empty date.
        /// </summary>
        private static CustomDate GetCustomDate(DateRecord dateRecord)
        {
            var result = new CustomDate();
            result.StartYear = dateRecord.Year > 0 ? dateRecord.Year : (int?) null;
            result.StartDay = dateRecord.Day > 0 ? dateRecord.Day : (int?) null;
            // Months 13 and up are LDS status codes, not months, so the date is dropped and a
            // fresh empty CustomDate is returned.
            if (dateRecord.Month >= 13)
            {
                return new CustomDate();
            }
            result.StartMonth = dateRecord.Month;
            // Descriptor 0 maps to Before, 1 to About and 3 to After. Value 2 leaves the
            // CustomDate default descriptor.
            switch (dateRecord.Descriptor)
            {
                case 0:
                    result.DateDescriptor = DateDescriptor.Before;
                    break;
                case 1:
                    result.DateDescriptor = DateDescriptor.About;
                    break;
                case 3:
                    result.DateDescriptor = DateDescriptor.After;
                    break;
            }
            // A year span is stored in the fourth byte of a 4-byte date. 3-byte LDS dates never
            // set it, so they always return here.
            if (dateRecord.YearFrom <= 0)
            {
                return result;
            }
            // End year is the start year plus the span. For example, StartYear 1850 with YearFrom
            // 5 gives 1855. With no start year the end is null, which adds nothing to the text.
            int? yearTo = result.StartYear.HasValue ? result.StartYear + dateRecord.YearFrom : null;
            // The range is written as the GEDCOM form of the start date, then a separator string,
            // then the end year. The whole text is lower-cased and then title-cased in the current
            // UI culture.
            result.Text = GedcomDateWriter.Write(result) + Core.GetString(64840) + yearTo;
            result.Text = LocalizationManager.CurrentUICulture.TextInfo.ToTitleCase(result.Text.ToLowerInvariant());
            // Structured parts are cleared once the text is built, so the date is carried only by
            // Text with TextOnly.
            result.StartDay = null;
            result.StartMonth = 0;
            result.StartYear = null;
            result.DateDescriptor = DateDescriptor.TextOnly;
            return result;
        }

        /// <summary>
        /// Reads 28-byte marriage records. Partner, child and temple fields are little-endian
        /// 16-bit values, dates are packed, and place fields are name table indexes, so ReadNames
        /// must run first.
        /// </summary>
        private static void ReadMarriages(object fileName)
        {
            var fileInfo = new FileInfo((string)fileName);

            using (var br = new BinaryReader(File.Open((string)fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), _enc))
            {
                // The first record-sized block is skipped before parsing starts.
                br.BaseStream.Seek(_marriageRecordLength, SeekOrigin.Begin);
                // Capacity is the whole file size divided by the record length, so it includes the
                // skipped first block.
                _marriageRecords = new List<MarriageRecord>((int) fileInfo.Length / _marriageRecordLength);

                // Parsing continues until the stream reaches the file length taken before opening.
                while (br.BaseStream.Position < fileInfo.Length)
                {
                    var bytes = br.ReadBytes(_marriageRecordLength);

                    // Field offsets: partners 0 and 2, first child 4, marriage date 6 to 9, four
                    // place indexes 10 to 17, sealed date 18 to 20, sealed temple 21, 23, 25 and a
                    // one-byte status at 27. Trim(new char[1]) strips NUL padding after
                    // whitespace.
                    var marriageRecord = new MarriageRecord
                    {
                        Partner1Id = (int) GetValue(bytes, 0),
                        Partner2Id = (int) GetValue(bytes, 2),
                        FirstChildIndex = (int) GetValue(bytes, 4),
                        MarriageDate = GetDate(bytes, 6, 4),
                        MarriageTownVillage = (string) GetValue(bytes, 10, 1),
                        MarriageTownVillage2 = (string) GetValue(bytes, 12, 1),
                        MarriageCountyOrState = (string) GetValue(bytes, 14, 1),
                        MarriageCountry = (string) GetValue(bytes, 16, 1),
                        SealedDate = GetDate(bytes, 18, 3),
                        SealedTemple = (string) GetValue(bytes, 21, 1),
                        MarriageTemple = (int) GetValue(bytes, 23),
                        LinkIndex = (int) GetValue(bytes, 25),
                        Status = _enc.GetString(bytes, 27, 1).Trim().Trim(new char[1])
                    };
                    _marriageRecords.Add(marriageRecord);
                }
            }
        }

        /// <summary>
        /// Reads 224-byte address records made only of fixed-width text fields; these records later
        /// become authors.
        /// </summary>
        private static void ReadAddresses(object fileName)
        {
            var fileInfo = new FileInfo((string)fileName);
            using (var br = new BinaryReader(File.Open((string) fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), _enc))
            {
                br.BaseStream.Seek(_addressRecordLength, SeekOrigin.Begin);
                _addressRecords = new List<AddressRecord>((int) fileInfo.Length / _addressRecordLength);
                while (br.BaseStream.Position < fileInfo.Length)
                {
                    var bytes = br.ReadBytes(_addressRecordLength);
                    // Widths 41, 41, 41, 41, 26, 26 and 8 add up to exactly 224. Each field is
                    // trimmed of whitespace and then of NUL padding.
                    var addressRecord = new AddressRecord
                    {
                        Name = _enc.GetString(bytes, 0, 41).Trim().Trim(new char[1]),
                        Line1 = _enc.GetString(bytes, 41, 41).Trim().Trim(new char[1]),
                        Line2 = _enc.GetString(bytes, 82, 41).Trim().Trim(new char[1]),
                        Line3 = _enc.GetString(bytes, 123, 41).Trim().Trim(new char[1]),
                        Phone = _enc.GetString(bytes, 164, 26).Trim().Trim(new char[1]),
                        State = _enc.GetString(bytes, 190, 26).Trim().Trim(new char[1]),
                        PostalCode = _enc.GetString(bytes, 216, 8).Trim().Trim(new char[1])
                    };
                    _addressRecords.Add(addressRecord);
                }
            }
        }

        /// <summary>
        /// Reads 256-byte note records. Each one holds a 1-based link to the next record in its
        /// chain and a block of text.
        /// </summary>
        private static void ReadNotes(object fileName)
        {
            var fileInfo = new FileInfo((string) fileName);
            using (var br = new BinaryReader(File.Open((string) fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), _enc))
            {
                br.BaseStream.Seek(_noteRecordLength, SeekOrigin.Begin);
                _noteRecords = new List<NoteRecord>((int) fileInfo.Length / _noteRecordLength);
                while (br.BaseStream.Position < fileInfo.Length)
                {
                    var bytes = br.ReadBytes(_noteRecordLength);
                    // NextId is the little-endian value of bytes 0 and 1; GetValue follows it to
                    // join continued notes.
                    var noteRecord = new NoteRecord
                    {
                        NextId = (int) GetValue(bytes, 0)
                    };

                    // Text is taken from bytes 2 to 253; the last two bytes of each record are not
                    // read.
                    for (var i = 2; i < 254; i++)
                    {
                        var chr = bytes[i];
                        if (chr == 0)
                        {
                            continue;
                        }
                        // NUL bytes are dropped, and byte 1 is replaced with the string from
                        // Core.GetString(51274). Every other byte is decoded as one character.
                        if (chr == 1)
                        {
                            noteRecord.Text += Core.GetString(51274);
                        }
                        else
                        {
                            noteRecord.Text += _enc.GetString(bytes, i, 1);
                        }
                    }
                    _noteRecords.Add(noteRecord);
                }
            }
        }

        /// <summary>
        /// Reads 21-byte name records. Their 1-based list position is the index that name fields in
        /// other files use.
        /// </summary>
        private static void ReadNames(object fileName)
        {
            var fileInfo = new FileInfo((string)fileName);
            using (var br = new BinaryReader(File.Open((string)fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), _enc))
            {
                br.BaseStream.Seek(_nameRecordLength, SeekOrigin.Begin);
                _nameRecords = new List<NameRecord>((int) fileInfo.Length / _nameRecordLength);
                while (br.BaseStream.Position < fileInfo.Length)
                {
                    var bytes = br.ReadBytes(_nameRecordLength);
                    // Layout: 16-bit Id at 0, 17 bytes of text at 2 to 18, and 16-bit RelatedId at
                    // 19 and 20, for 21 bytes in all.
                    var nameRecord = new NameRecord
                    {
                        Id = (int) GetValue(bytes, 0),
                        RelatedId = (int) GetValue(bytes, 19),
                        Name = _enc.GetString(bytes, 2, 17).Trim().Trim(new char[1])
                    };
                    _nameRecords.Add(nameRecord);
                }
            }
        }

        /// <summary>
        /// Reads 92-byte individual records. Name and place fields are 2-byte name table indexes,
        /// StoryLines is a note chain start, and the last three numeric fields are 1-based record
        /// links.
        /// </summary>
        private static void ReadIndividuals(object fileName)
        {
            var fileInfo = new FileInfo((string)fileName);
            using (var br = new BinaryReader(File.Open((string) fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), _enc))
            {
                br.BaseStream.Seek(_individualRecordLength, SeekOrigin.Begin);
                _individualRecords = new List<IndividualRecord>((int) fileInfo.Length / _individualRecordLength);
                while (br.BaseStream.Position < fileInfo.Length)
                {
                    var bytes = br.ReadBytes(_individualRecordLength);
                    // Event dates take 4 bytes because they carry a year span, LDS dates take 3,
                    // and temple fields are name indexes. Sex is one raw byte at 10, and
                    // CrossReference is 10 raw bytes at 80.
                    var individualRecord = new IndividualRecord
                    {
                        Surname = (string) GetValue(bytes, 0, 1),
                        Forename = (string) GetValue(bytes, 2, 1),
                        MiddleName = (string) GetValue(bytes, 4, 1),
                        Nickname = (string) GetValue(bytes, 6, 1),
                        Title = (string) GetValue(bytes, 8, 1),
                        Sex = _enc.GetString(bytes, 10, 1).Trim().Trim(new char[1]),
                        BirthDate = GetDate(bytes, 11, 4),
                        BirthTownVillage = (string) GetValue(bytes, 15, 1),
                        BirthTownVillage2 = (string) GetValue(bytes, 17, 1),
                        BirthCountyOrState = (string) GetValue(bytes, 19, 1),
                        BirthCountry = (string) GetValue(bytes, 21, 1),
                        ChristenedDate = GetDate(bytes, 23, 4),
                        ChristenedTownVillage = (string) GetValue(bytes, 27, 1),
                        ChristenedTownVillage2 = (string) GetValue(bytes, 29, 1),
                        ChristenedCountyOrState = (string) GetValue(bytes, 31, 1),
                        ChristenedCountry = (string) GetValue(bytes, 33, 1),
                        DeathDate = GetDate(bytes, 35, 4),
                        DeathTownVillage = (string) GetValue(bytes, 39, 1),
                        DeathTownVillage2 = (string) GetValue(bytes, 41, 1),
                        DeathCountyOrState = (string) GetValue(bytes, 43, 1),
                        DeathCountry = (string) GetValue(bytes, 45, 1),
                        InterrmentDate = GetDate(bytes, 47, 4),
                        InterrmentTownVillage = (string) GetValue(bytes, 51, 1),
                        InterrmentTownVillage2 = (string) GetValue(bytes, 53, 1),
                        InterrmentCountyOrState = (string) GetValue(bytes, 55, 1),
                        InterrmentCountry = (string) GetValue(bytes, 57, 1),
                        BaptisedDate = GetDate(bytes, 59, 3),
                        BaptisedTemple = (string) GetValue(bytes, 62, 1),
                        EndowedDate = GetDate(bytes, 64, 3),
                        EndowedTemple = (string) GetValue(bytes, 67, 1),
                        TempleChildSealedDate = GetDate(bytes, 69, 3),
                        TempleChildSealedTemple = (string) GetValue(bytes, 72, 1),
                        SiblingIndex = (int) GetValue(bytes, 74),
                        MarriageIndex = (int) GetValue(bytes, 76),
                        ParentMarriageIndex = (int) GetValue(bytes, 78),
                        CrossReference = _enc.GetString(bytes, 80, 10).Trim().Trim(new char[1]),
                        StoryLines = (string) GetValue(bytes, 90, 2)
                    };
                    _individualRecords.Add(individualRecord);
                }
            }
        }

        /// <summary>
        /// Unpacks a date. The year is 12 bits taken from byte 0 and the top half of byte 1, the
        /// month 5 bits from the bottom half of byte 1 plus the top bit of byte 2, and the day bits
        /// 2 to 6 of byte 2.
        /// </summary>
        private static DateRecord GetDate(IList<byte> bytes, int offset, int length)
        {
            // Worked example with bytes 0x7C, 0x63, 0x3D: year 124*16+6 = 1990, month 3*2+0 = 6,
            // day 0x3C>>2 = 15, and descriptor 0x3D&3 = 1, which GetCustomDate reads as About.
            var result = new DateRecord
            {
                Year = (bytes[offset] << 4) + ((bytes[offset + 1] & 240) >> 4),
                Month = ((bytes[offset + 1] & 15) << 1) + ((bytes[offset + 2] & 128) >> 7),
                Day = (bytes[offset + 2] & 124) >> 2
            };
            int descriptor;
            // The two low bits are the descriptor only; YearFrom stays 0 unless a fourth byte
            // sets it.
            descriptor = bytes[offset + 2] & 3;
            result.Descriptor = descriptor;
            // Only 4-byte dates have a fourth byte, which holds the year span that GetCustomDate
            // turns into a range.
            if (length == 4)
            {
                result.YearFrom = bytes[offset + 3];
            }
            return result;
        }

        /// <summary>
        /// Reads a little-endian 16-bit value at offset. Kind 0 returns it as an int, kind 1
        /// resolves it as a 1-based name index, and kind 2 resolves it as the start of a note
        /// chain; any other kind gives null.
        /// </summary>
        private static object GetValue(byte[] bytes, int offset, int kind = 0)
        {
            // For example, bytes 0x05 and 0x01 give 1*256+5 = 261.
            var id = (bytes[offset + 1] << 8) + bytes[offset];
            switch (kind)
            {
                case 0:
                    return id;
                case 1:
                    // Index 0 or one past the table means no name and gives an empty string, not
                    // an exception.
                    if (id < 1 || id > _nameRecords.Count)
                    {
                        return string.Empty;
                    }
                    return _nameRecords[id - 1].Name;
                // Note text needs the notes list to be filled already, which ImportPaf2's read
                // order ensures.
                case 2:
                    if (id < 1 || id > _noteRecords.Count)
                    {
                        return string.Empty;
                    }
                    var noteRecord = _noteRecords[id - 1];
                    var str = noteRecord.Text;
                    var nextId = noteRecord.NextId;
                    // The start id is recorded as visited so a chain that points back to it stops
                    // instead of repeating.
                    var visitedNoteIds = new HashSet<int> { id };
                    // The chain ends at a NextId of 0 or 1, at an id past the table, or at an id
                    // already used, so each note record is added at most once.
                    while (nextId > 1 && nextId <= _noteRecords.Count && visitedNoteIds.Add(nextId))
                    {
                        noteRecord = _noteRecords[nextId - 1];
                        str += noteRecord.Text;
                        nextId = noteRecord.NextId;
                    }
                    // Leading and trailing whitespace is removed from the joined text.
                    return str.Trim().TrimStart(_lines);
                default:
                    return null;
            }
        }

        /// <summary>
        /// One row of the name table; only Name is used when resolving indexes.
        /// </summary>
        private class NameRecord
        {
            public int Id { get; set; }
            public int RelatedId { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// A date as unpacked by GetDate. Month may hold 14 to 24 as an LDS status code instead of
        /// a month, and YearFrom is 0 unless the date had a fourth byte.
        /// </summary>
        private class DateRecord
        {
            public int Year { get; set; }
            public int Month { get; set; }
            public int Day { get; set; }
            public int Descriptor { get; internal set; }
            public int YearFrom { get; set; }
        }

        /// <summary>
        /// One marriage row as read from the file; only CreateFamilies sets IsMissingPartnerRecord.
        /// </summary>
        private class MarriageRecord
        {
            public int Partner1Id { get; set; }
            public int Partner2Id { get; set; }
            public int FirstChildIndex { get; set; }
            public DateRecord MarriageDate { get; set; }
            public string MarriageTownVillage { get; set; }
            public string MarriageTownVillage2 { get; set; }
            public string MarriageCountyOrState { get; set; }
            public string MarriageCountry { get; set; }
            public DateRecord SealedDate { get; set; }
            public string SealedTemple { get; set; }
            public int MarriageTemple { get; set; }
            public int LinkIndex { get; set; }
            public string Status { get; set; }
            /// <summary>
            /// Set when either partner had to be replaced by a placeholder person, which makes the
            /// spouse type CommonLaw unless the status gives Divorced.
            /// </summary>
            public bool IsMissingPartnerRecord { get; internal set; }
        }

        /// <summary>
        /// One person row. Text fields already hold resolved names and note text, while
        /// SiblingIndex and the two marriage indexes stay raw 1-based record numbers.
        /// </summary>
        private class IndividualRecord
        {
            public string Surname { get; set; }
            public string Forename { get; set; }
            public string MiddleName { get; set; }
            public string Nickname { get; set; }
            public string Title { get; set; }
            public string Sex { get; set; }
            public DateRecord BirthDate { get; set; }
            public string BirthTownVillage { get; set; }
            public string BirthTownVillage2 { get; set; }
            public string BirthCountyOrState { get; set; }
            public string BirthCountry { get; set; }
            public DateRecord ChristenedDate { get; set; }
            public string ChristenedTownVillage { get; set; }
            public string ChristenedTownVillage2 { get; set; }
            public string ChristenedCountyOrState { get; set; }
            public string ChristenedCountry { get; set; }
            public DateRecord DeathDate { get; set; }
            public string DeathTownVillage { get; set; }
            public string DeathTownVillage2 { get; set; }
            public string DeathCountyOrState { get; set; }
            public string DeathCountry { get; set; }
            public DateRecord InterrmentDate { get; set; }
            public string InterrmentTownVillage { get; set; }
            public string InterrmentTownVillage2 { get; set; }
            public string InterrmentCountyOrState { get; set; }
            public string InterrmentCountry { get; set; }
            public DateRecord BaptisedDate { get; set; }
            public string BaptisedTemple { get; set; }
            public DateRecord EndowedDate { get; set; }
            public string EndowedTemple { get; set; }
            public DateRecord TempleChildSealedDate { get; set; }
            public string TempleChildSealedTemple { get; set; }
            public int SiblingIndex { get; set; }
            public int MarriageIndex { get; set; }
            public int ParentMarriageIndex { get; set; }
            public string CrossReference { get; set; }
            public string StoryLines { get; set; }
        }

        /// <summary>
        /// One note block; Text is null until a non-NUL byte is added.
        /// </summary>
        private class NoteRecord
        {
            public int NextId { get; set; }
            public string Text { get; set; }
        }

        /// <summary>
        /// One address row, used to build author entries.
        /// </summary>
        private class AddressRecord
        {
            public string Name { get; set; }
            public string Line1 { get; set; }
            public string Line2 { get; set; }
            public string Line3 { get; set; }
            public string Phone { get; set; }
            public string State { get; set; }
            public string PostalCode { get; set; }
        }
    }
}

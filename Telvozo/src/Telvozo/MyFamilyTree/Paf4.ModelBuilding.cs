/*
 * Builds the application's family data model from PAF record lists and adds each new object to the
 * shared DataCollection held in mpiData. Each loader walks its record list, skips records it
 * cannot use, and stores a map from 1-based record number to new object id in a static dictionary
 * (mpiPfm, mpiPfs, mpiPfp, mpiPfx). mpiPfe instead maps a fact id to the event's type plus id.
 * Later steps read the maps of earlier ones, so the order is repositories, sources, multimedia,
 * facts, individuals, then families. The mapping helpers at the end turn PAF dates, citations,
 * note chains, media chains, contacts, temple names and status codes into model values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyFamilyTree;
using static Telvozo.MyFamilyTree.Data;

namespace Telvozo.MyFamilyTree
{
    internal partial class Paf4
    {
        #region Load

        #region Load Sources
        /// <summary>
        /// Turns each source record that is not archived into a Source and fills mpiPfs with record
        /// number to source id. MapCitation resolves a citation's source number through mpiPfs, so
        /// this must run before LoadFacts, LoadIndividuals and LoadFamilies, which all map
        /// citations.
        /// </summary>
        private static void LoadSources()
        {
            var i = 0;
            // The counter advances before archived records are skipped, so each key stays the
            // record's 1-based position in mpiSources. For example, if the third record is archived, the
            // keys are 1, 2 and 4, and later lookups by source number still land on the right
            // source.
            mpiPfs = new Dictionary<int, string>(mpiSources.Count * 4);
            foreach (SourceRecord record in mpiSources)
            {
                // The Source is built before the archive check, so an archived record also creates
                // an object, which is then dropped.
                var source = new Source();
                ++i;
                if (record.Archived)
                    continue;

                mpiPfs.Add(i, source.Id);
                source.Title = record.Title;
                source.Publisher = record.Publishing;
                source.Author = record.Author;
                // This needs mpiPfm to be filled already, so LoadRepositories has to run before
                // LoadSources. A repository number that was archived or never loaded simply leaves
                // the source without a repository citation.
                if (mpiPfm.ContainsKey(record.Repository))
                {
                    var citation = new SourceRepositoryCitation();
                    citation.Repository = mpiPfm[record.Repository];
                    // A blank or whitespace call number adds no CallNumber, so the citation keeps
                    // only the repository id.
                    if (!string.IsNullOrWhiteSpace(record.CallNumber))
                    {
                        var callNumber = new CallNumber
                        {
                            Number = record.CallNumber
                        };
                        citation.CallNumbers.Add(callNumber);
                    }

                    source.Repositories.Add(citation);
                }

                ((DataCollection)mpiData).SourceCollection.Add(source);
            }
        }
        #endregion

        #region Load Repositories
        /// <summary>
        /// Builds a Repository for each record that is not archived and fills mpiPfm with 1-based
        /// record number to repository id. Archived records still use up a number: with record 2
        /// archived, the keys are 1 and 3, which match the repository numbers that source records
        /// carry. LoadSources reads this map.
        /// </summary>
        private static void LoadRepositories()
        {
            var i = 0;
            mpiPfm = new Dictionary<int, string>(mpiRepositories.Count * 4);
            foreach (RepositoryRecord record in mpiRepositories)
            {
                var repository = new Repository();
                ++i;
                if (record.Archived)
                    continue;

                mpiPfm.Add(i, repository.Id);
                repository.Title = record.Name;
                // Only the name, three address lines, city and phone are copied. Every other
                // address field keeps the value a new Repository gives it.
                repository.FullAddress.Line1 = record.Line1;
                repository.FullAddress.Line2 = record.Line2;
                repository.FullAddress.Line3 = record.Line3;
                repository.FullAddress.City = record.City;
                repository.FullAddress.Phone = record.Phone;
                ((DataCollection)mpiData).RepositoryCollection.Add(repository);
            }
        }
        #endregion

        #region Load Multimedia
        /// <summary>
        /// Creates a packaged file for each media record whose file passes the extension filter and
        /// the path check, and maps the record number to the file id in mpiPfp. MapMultimedia reads
        /// this map, so this must run before any citation, fact or person is mapped.
        /// </summary>
        private static void LoadMultimedia()
        {
            var i = 0;
            mpiPfp = new Dictionary<int, string>(mpiMultimedias.Count * 4);
            foreach (MultimediaRecord record in mpiMultimedias)
            {
                // The counter advances for every record, including those skipped below, so mpiPfp
                // keys stay equal to the multimedia record's position.
                ++i;
                string filePath = record.FileName;
                // ValidateFilePath takes filePath by ref against the directory of mpiPath and may
                // return a different path. Every check and constructor below uses that returned
                // path rather than record.FileName. A record that fails either test is skipped and
                // its number stays unmapped.
                if (!FileExtensions.FileExtensionFilter.IsNotExcludedExtension(record.FileName) || !IOHelper.ValidateFilePath(ref filePath, System.IO.Path.GetDirectoryName((string)mpiPath)))
                    continue;

                bool isPhoto = PackagedFile.IsValidPhoto(filePath);
                bool isAudioVideo = FileExtensions.FileExtensionFilter.IsSecondaryExtension(filePath);
                bool isAttachment = FileExtensions.FileExtensionFilter.IsNotExcludedExtension(filePath);
                PackagedFile file = null;
                // If creating or adding the file throws, that record is dropped and gets no mpiPfp
                // entry. Links to it are then unresolved.
                try
                {
                    // The kinds are tried in order, so a file that is both a valid photo and a
                    // secondary extension becomes a Photo.
                    if (isPhoto)
                        file = new Photo(filePath, (DataCollection)mpiData);
                    else if (isAudioVideo)
                        file = new AudioVideo(filePath, (DataCollection)mpiData);
                    else if (isAttachment)
                        file = new Attachment(filePath, (DataCollection)mpiData);

                    ((DataCollection)mpiData).PackagedFileCollection.Add(file);
                }
                catch
                {
                    continue;
                }

                // This is null when the file is none of the three kinds. Such records get no
                // caption and no mpiPfp entry.
                if (file != null)
                {
                    file.Properties.Title = record.Caption;
                    file.Properties.Description = record.Description;
                    mpiPfp.Add(i, file.Id);
                }
            }
        }
        #endregion

        #region Load Facts
        /// <summary>
        /// Converts every other-event record into a Fact, appends it to facts, and records fact id
        /// to event Type plus event Id in mpiPfe. LoadIndividuals and LoadFamilies later pull their
        /// facts back out of the same list by matching that string, for example "I12" for the
        /// twelfth individual. This must therefore run before both.
        /// </summary>
        private static void LoadFacts(ICollection<Fact> facts)
        {
            mpiPfe = new Dictionary<string, string>(mpiOtherEvents.Count * 4);
            foreach (var eventRecord in mpiOtherEvents)
            {
                // mpiFacts is indexed by Number - 1, so event numbers are 1-based. A Number of 0, or
                // one larger than mpiFacts, throws.
                var fact = new Fact
                {
                    Tag = mpiFacts[eventRecord.Number - 1].EventType,
                    IsPrimary = true
                };
                // An event whose definition tag is the LDS baptism becomes an LDSBaptismFact, and
                // its place text is mapped to a temple. Every other event takes the general
                // branch.
                if (fact.Tag == "Baptism (LDS)")
                {
                    var ldsFact = new LDSBaptismFact("Baptism (LDS)")
                    {
                        FactType = FactType.LDS,
                        IsPrimary = true
                    };
                    ldsFact.TempleCode = MapTempleCode(eventRecord.Place);
                    // The place text is kept as the place description only when it mapped to no
                    // known temple (a zero code).
                    if (ldsFact.TempleCode == 0)
                        ldsFact.PlaceDetails.Description = eventRecord.Place;

                    // This branch always passes both start and end dates, whatever DateType the
                    // event definition has.
                    ldsFact.FactDate = MapFactDate(eventRecord.Date, eventRecord.EndDate);
                    ldsFact.Privacy.IsPrivate = eventRecord.DateModifier == "Private";
                    ldsFact.Citations.Citations.Add(MapCitation(eventRecord.Citation));
                    ldsFact.Details = eventRecord.Description;
                    // In this branch the description does not count. The event is kept only if it
                    // has a year or a text date, a positive citation, or a non-blank place. For
                    // example, an event with no date, place "", citation 0 and description "notes"
                    // is dropped here but would be kept by the general branch.
                    if (HasEventData(eventRecord.Date, eventRecord.Place, eventRecord.Citation))
                    {
                        mpiPfe.Add(ldsFact.Id, eventRecord.Type + eventRecord.Id);
                        facts.Add(ldsFact);
                    }
                }
                else
                {
                    // Only these two event types set FactType. Any other type keeps the FactType a
                    // new Fact starts with.
                    switch (eventRecord.Type)
                    {
                        case "Husband/Wife":
                            // A spouse event becomes an Attribute when its tag is listed in mxr or
                            // its description is blank. Otherwise it becomes Custom.
                            fact.FactType = ((IEnumerable<string>)mxr).Contains(fact.Tag) || string.IsNullOrWhiteSpace(eventRecord.Description) ? FactType.Attribute : FactType.Custom;
                            break;
                        case "Marriage":
                            fact.FactType = FactType.Family;
                            break;
                    }

                    // An event definition with no tag falls back to the generic "Custom" tag, and
                    // the definition's title is kept as the custom tag name.
                    if (string.IsNullOrWhiteSpace(fact.Tag))
                    {
                        fact.CustomFactTag = mpiFacts[eventRecord.Number - 1].Title;
                        fact.Tag = "Custom";
                    }

                    // DateType 1 reads a single date and 2 reads a start and end date. Any other
                    // value leaves FactDate at its default, so the event's dates are not carried
                    // over.
                    switch (mpiFacts[eventRecord.Number - 1].DateType)
                    {
                        case 1:
                            fact.FactDate = MapFactDate(eventRecord.Date);
                            break;
                        case 2:
                            fact.FactDate = MapFactDate(eventRecord.Date, eventRecord.EndDate);
                            break;
                    }

                    fact.PlaceDetails.Description = eventRecord.Place;
                    fact.Privacy.IsPrivate = eventRecord.DateModifier == "Private";
                    fact.Citations.Citations.Add(MapCitation(eventRecord.Citation));
                    fact.Details = eventRecord.Description;
                    // Unlike the LDS branch, the description counts here, so an event that has
                    // only a description is still kept.
                    if (HasEventData(eventRecord.Date, eventRecord.Place, eventRecord.Citation, eventRecord.Description))
                    {
                        mpiPfe.Add(fact.Id, eventRecord.Type + eventRecord.Id);
                        facts.Add(fact);
                    }
                }
            }
        }
        #endregion

        #region Load Individuals
        /// <summary>
        /// Converts each individual with a recognised sex code into a Person and fills mpiPfx with
        /// record number to person id. LoadFamilies uses mpiPfx to find spouses and children.
        /// Citations, notes, media and the event facts passed in through facts must already be
        /// loaded.
        /// </summary>
        private static void LoadIndividuals(List<Fact> facts)
        {
            var i = 0;
            mpiPfx = new Dictionary<int, string>(mpiIndividuals.Count * 4);
            foreach (IndividualRecord individualRecord in mpiIndividuals)
            {
                // This advances before the sex check, so a skipped record still uses up its
                // number. That keeps mpiIndividualData[i - 1] aligned and leaves no mpiPfx entry for the skipped
                // person.
                ++i;
                Person person = new Person();
                // Only "M", "F" and "I" produce a person. Any other value, including empty, skips
                // the record, so it gets no Person and no mpiPfx entry. Later spouse or child
                // references to that number then find nothing.
                switch (individualRecord.Sex)
                {
                    case "M":
                        person.Biology.Gender = Gender.Male;
                        break;
                    case "F":
                        person.Biology.Gender = Gender.Female;
                        break;
                    case "I":
                        person.Biology.Gender = Gender.NotYetKnown;
                        break;
                    default:
                        continue;
                }

                // mpiIndividualData is parallel to mpiIndividuals by position, so it must hold at least as many records.
                IndividualDataRecord dataRecord = mpiIndividualData[i - 1];
                Name name = new Name
                {
                    IsNameOverrideSet = false,
                    Names = individualRecord.Given,
                    Surname = individualRecord.Surname,
                    Prefix = dataRecord.TitlePrefix,
                    Suffix = individualRecord.Suffix,
                    Nickname = dataRecord.Nickname,
                    IsPrimary = true
                };
                // The flag is set only after the initializer has assigned every name part, so the
                // Name ends with it true.
                name.IsNameOverrideSet = true;
                name.Citations.Citations.Add(MapCitation(individualRecord.NameCitation));
                person.Names.Names.Add(name);
                // Married and AKA names are added only when they are not blank, and each is added
                // after the primary name.
                if (!string.IsNullOrWhiteSpace(dataRecord.MarriedName))
                {
                    Name marriedName = new Name
                    {
                        IsNameOverrideSet = false,
                        Names = dataRecord.MarriedName,
                        NameType = NameType.Married
                    };
                    marriedName.IsNameOverrideSet = true;
                    person.Names.Names.Add(marriedName);
                }

                if (!string.IsNullOrWhiteSpace(dataRecord.Aka))
                {
                    Name akaName = new Name
                    {
                        IsNameOverrideSet = false,
                        Names = dataRecord.Aka,
                        NameType = NameType.Aka
                    };
                    akaName.IsNameOverrideSet = true;
                    person.Names.Names.Add(akaName);
                }

                person.LastSaved = individualRecord.LastEdited;
                // A non-blank custom id is stored with an empty type string.
                if (!string.IsNullOrWhiteSpace(individualRecord.CustomId))
                {
                    person.CustomIds.Add(new CustomUniqueId
                    {
                        Id = individualRecord.CustomId,
                        Type = ""
                    });
                }

                person.AncestralFileNumber = individualRecord.PermanentRecordNumber;
                // The record identifier is the 1-based position, the same number used as the mpiPfx
                // key and in the "I" + i fact lookup.
                person.RecordIdentifier = i.ToString();
                // The physical description becomes an Attribute fact tagged "Physical
                // Description", with the text in Details.
                if (!string.IsNullOrWhiteSpace(dataRecord.PhysicalDescription))
                {
                    Fact fact = new Fact
                    {
                        FactType = FactType.Attribute,
                        Tag = "Physical Description",
                        IsPrimary = true
                    };
                    fact.Details = dataRecord.PhysicalDescription;
                    person.Facts.Add(fact);
                }

                // Birth and death are filled even when the record has no data. MapFactDate returns
                // an empty date and MapCitation an empty citation for id 0, so each gets one
                // citation entry either way.
                person.Birth.FactDate = MapFactDate(individualRecord.BirthDate);
                person.Birth.PlaceDetails.Description = individualRecord.BirthPlace;
                person.Birth.Citations.Citations.Add(MapCitation(individualRecord.BirthCitation));
                person.Death.FactDate = MapFactDate(individualRecord.DeathDate);
                person.Death.PlaceDetails.Description = individualRecord.DeathPlace;
                person.Death.Citations.Citations.Add(MapCitation(individualRecord.DeathCitation));
                person.Death.Cause = dataRecord.CauseOfDeath;
                // IsLiving is only ever set to false, when there is death or burial data.
                // Otherwise it keeps the value a new Person starts with.
                if (HasEventData(individualRecord.DeathDate, individualRecord.DeathPlace, individualRecord.DeathCitation) || HasEventData(individualRecord.BurialDate, individualRecord.BurialPlace, individualRecord.BurialCitation))
                    person.IsLiving = false;
                // Christening and burial become Individual facts only when HasEventData finds a
                // year, text date, place or citation for them.
                if (HasEventData(individualRecord.ChristenedDate, individualRecord.ChristenedPlace, individualRecord.ChristenedCitation))
                {
                    var fact1 = new Fact
                    {
                        FactType = FactType.Individual,
                        Tag = "Christening",
                        IsPrimary = true
                    };
                    fact1.FactDate = MapFactDate(individualRecord.ChristenedDate);
                    fact1.PlaceDetails.Description = individualRecord.ChristenedPlace;
                    fact1.Citations.Citations.Add(MapCitation(individualRecord.ChristenedCitation));
                    person.Facts.Add(fact1);
                }

                if (HasEventData(individualRecord.BurialDate, individualRecord.BurialPlace, individualRecord.BurialCitation))
                {
                    Fact fact2 = new Fact
                    {
                        FactType = FactType.Individual,
                        Tag = "Burial",
                        IsPrimary = true
                    };
                    fact2.FactDate = MapFactDate(individualRecord.BurialDate);
                    fact2.PlaceDetails.Description = individualRecord.BurialPlace;
                    fact2.Citations.Citations.Add(MapCitation(individualRecord.BurialCitation));
                    person.Facts.Add(fact2);
                }

                if (HasEventData(individualRecord.LDSEndowmentDate, individualRecord.LDSEndowmentTemple, individualRecord.LDSEndowmentCitation))
                {
                    var endowmentFact = new LDSEndowmentFact
                    {
                        FactType = FactType.LDS,
                        Tag = "Endowment (LDS)",
                        IsPrimary = true
                    };
                    endowmentFact.FactDate = MapFactDate(individualRecord.LDSEndowmentDate);
                    endowmentFact.TempleCode = MapTempleCode(individualRecord.LDSEndowmentTemple);
                    // The status comes from the month field of the endowment date, with Blank as
                    // the fallback. The cast works because the helper returns a value of the
                    // fallback's enum type. For example, month 6 has no case, gives empty text,
                    // and so yields LDSEndowmentDateStatus.Blank.
                    endowmentFact.EndowmentDateStatus = (LDSEndowmentDateStatus)ApproximateDateModifierAsEnumeratedValue(individualRecord.LDSEndowmentDate.Month, LDSEndowmentDateStatus.Blank);
                    endowmentFact.Citations.Citations.Add(MapCitation(individualRecord.LDSEndowmentCitation));
                    person.LDSFacts.Add(endowmentFact);
                }

                if (HasEventData(individualRecord.LDSBaptismDate, individualRecord.LDSBaptismTemple, individualRecord.LDSBaptismCitation))
                {
                    var baptismFact = new LDSBaptismFact
                    {
                        FactType = FactType.LDS,
                        Tag = "Baptism (LDS)",
                        IsPrimary = true
                    };
                    baptismFact.FactDate = MapFactDate(individualRecord.LDSBaptismDate);
                    baptismFact.TempleCode = MapTempleCode(individualRecord.LDSBaptismTemple);
                    // Unlike the endowment, the baptism also keeps the data record's place text
                    // alongside the mapped temple code.
                    baptismFact.PlaceDetails.Description = dataRecord.BaptismPlace;
                    baptismFact.BaptismDateStatus = (LDSBaptismDateStatus)ApproximateDateModifierAsEnumeratedValue(individualRecord.LDSBaptismDate.Month, LDSBaptismDateStatus.Blank);
                    baptismFact.Citations.Citations.Add(MapCitation(individualRecord.LDSBaptismCitation));
                    person.LDSFacts.Add(baptismFact);
                }

                // Facts from LoadFacts are attached by matching the mpiPfe value "I" + i, so
                // LoadFacts must run first.
                var list = mpiPfe.Where(k => k.Value == "I" + i).Select(k => k.Key).ToList();
                person.Facts.AddRange(list.SelectMany(e => facts.Where(k => k.Id == e)));
                person.LDSFacts.AddRange(list.SelectMany(e => facts.OfType<LDSFact>().Where(k => k.Id == e)));
                // The story text is the joined note chain starting at the record's note id. A note
                // id of 0 gives an empty string.
                person.Story = new Story();
                person.Story.ImportText = MapNote(individualRecord.Note);
                // Links each imported media file in the chain to this person and tags each file
                // with the person's id.
                MapMultimedia(dataRecord.Multimedia, person);
                // A contact id outside the list gives an empty Address rather than null, so every
                // person gets a ContactAddress.
                person.ContactAddress = MapContact(dataRecord.Contact);
                mpiPfx.Add(i, person.Id);
                ((DataCollection)mpiData).PeopleCollection.Add(person);
            }

            // NextIDNumber from the header is used as an individual number. If a person has that
            // number, it becomes the home person. Otherwise the first entry the dictionary
            // enumerates is used, and with no people at all the default entry gives a null id. The
            // current person starts as the home person.
            var header = (HeaderRecord)mpiRecord;
            ((DataCollection)mpiData).FamilyProperties.HomePersonId = mpiPfx.ContainsKey(header.NextIDNumber) ? mpiPfx[header.NextIDNumber] : mpiPfx.FirstOrDefault().Value;
            ((DataCollection)mpiData).FamilyProperties.CurrentPersonId = ((DataCollection)mpiData).FamilyProperties.HomePersonId;
        }
        #endregion

        #region Load Families
        /// <summary>
        /// Builds spouse relationships and parent-child links from marriage records. It finds
        /// people through mpiPfx and family facts through mpiPfe, so LoadIndividuals and LoadFacts
        /// must have run first. Missing spouses are replaced with blank people, so every family
        /// kept has two parents to link children to.
        /// </summary>
        private static void LoadFamilies(List<Fact> facts)
        {
            var i = 0;
            foreach (MarriageRecord marriageRecord in mpiMarriages)
            {
                // A record with neither spouse is skipped before i advances, so i counts only the
                // families that are kept. Both the "M" + i fact lookup and the FamilyNumber child
                // match use this count. For example, if record 2 of 3 has no spouses, record 3 is
                // handled as family 2.
                if (marriageRecord.Spouse1Number == 0 && marriageRecord.Spouse2Number == 0)
                    continue;

                ++i;
                // A spouse number of 0 or one with no mpiPfx entry, such as an archived or unsexed
                // person, yields null. A blank placeholder is created for it below.
                Person person1 = !mpiPfx.ContainsKey(marriageRecord.Spouse1Number) || marriageRecord.Spouse1Number == 0 ? null : ((DataCollection)mpiData).PeopleCollection.Find(mpiPfx[marriageRecord.Spouse1Number]);
                Person person2 = !mpiPfx.ContainsKey(marriageRecord.Spouse2Number) || marriageRecord.Spouse2Number == 0 ? null : ((DataCollection)mpiData).PeopleCollection.Find(mpiPfx[marriageRecord.Spouse2Number]);
                // facts1 gathers the ordinary family facts (the marriage event plus any matched
                // facts from LoadFacts), and list holds the sealing fact. Both spouse
                // relationships receive the same two lists.
                var facts1 = new List<Fact>();
                var list = new List<LDSFact>();
                if (HasEventData(marriageRecord.MarriageDate, marriageRecord.MarriagePlace, marriageRecord.MarriageCitation))
                {
                    Fact fact = new Fact
                    {
                        FactType = FactType.Family,
                        Tag = "Marriage",
                        IsPrimary = true
                    };
                    fact.FactDate = MapFactDate(marriageRecord.MarriageDate);
                    fact.PlaceDetails.Description = marriageRecord.MarriagePlace;
                    fact.Citations.Citations.Add(MapCitation(marriageRecord.MarriageCitation));
                    facts1.Add(fact);
                }

                if (HasEventData(marriageRecord.LDSSealingDate, marriageRecord.LDSSealingTemple, marriageRecord.LDSSealingCitation))
                {
                    LDSSpouseSealingFact sealingFact = new LDSSpouseSealingFact
                    {
                        FactType = FactType.FamilyLDS,
                        Tag = "Sealing (LDS)"
                    };
                    sealingFact.FactDate = MapFactDate(marriageRecord.LDSSealingDate);
                    sealingFact.TempleCode = MapTempleCode(marriageRecord.LDSSealingTemple);
                    sealingFact.SpouseSealingDateStatus = (LDSSpouseSealingDateStatus)ApproximateDateModifierAsEnumeratedValue(marriageRecord.LDSSealingDate.Month, LDSSpouseSealingDateStatus.Blank);
                    sealingFact.Citations.Citations.Add(MapCitation(marriageRecord.LDSSealingCitation));
                    list.Add(sealingFact);
                }

                var list1 = mpiPfe.Where(k => k.Value == "M" + i).Select(k => k.Key).ToList();
                facts1.AddRange(list1.SelectMany(e => facts.Where(k => k.Id == e)));
                // A missing first spouse becomes a blank male Person and a missing second spouse a
                // blank female one, each added to the collection.
                if (person1 == null)
                {
                    person1 = new Person(string.Empty, string.Empty);
                    person1.Biology.Gender = Gender.Male;
                    ((DataCollection)mpiData).PeopleCollection.Add(person1);
                }

                if (person2 == null)
                {
                    person2 = new Person(string.Empty, string.Empty);
                    person2.Biology.Gender = Gender.Female;
                    ((DataCollection)mpiData).PeopleCollection.Add(person2);
                }

                // The status is decided in this order. No facts gives Unmarried. Any fact with a
                // complete coverage or quality end date, or record type "Divorced", gives
                // Divorced. Any "Annulment" tag gives Annulled. If no tag starts with "Marriage",
                // the result is Engaged; otherwise it stays Current. Only facts1 is checked, so a
                // couple with a sealing fact but no other facts counts as Unmarried.
                var spouseModifier = SpouseModifier.Current;
                if (!facts1.Any())
                    spouseModifier = SpouseModifier.Unmarried;
                else if (facts1.Any(k => k.CoverageEndDate.IsComplete || k.QualityEndDate.IsComplete) || marriageRecord.Type == "Divorced")
                    spouseModifier = SpouseModifier.Divorced;
                else if (facts1.Any(k => k.Tag == "Annulment"))
                    spouseModifier = SpouseModifier.Annulled;
                else if (facts1.Any())
                {
                    if (facts1.All(k => !k.Tag.StartsWith("Marriage")))
                        spouseModifier = SpouseModifier.Engaged;
                }

                // Called once in each direction with the tags "Husband" and "Wife", so each spouse
                // gets a relationship to the other and each dated fact gets an age entry for both.
                SetSpouseRelationship(person1, person2, facts1, list, spouseModifier, "Husband");
                SetSpouseRelationship(person2, person1, facts1, list, spouseModifier, "Wife");
                // Children are the links whose FamilyNumber equals the kept-family count i. ToList
                // takes the matches before the loop runs.
                foreach (ChildFamilyLink familyLink in mpiChildLinks.Where(k => k.FamilyNumber == i).ToList())
                {
                    // A zero, negative or unmapped child number, such as a person skipped for an
                    // unknown sex, drops the link.
                    if (familyLink.ChildNumber <= 0 || !mpiPfx.ContainsKey(familyLink.ChildNumber))
                        continue;

                    Person relation = ((DataCollection)mpiData).PeopleCollection.Find(mpiPfx[familyLink.ChildNumber]);
                    if (relation == null)
                        continue;

                    ParentChildModifier modifier = ParentChildModifier.Natural;
                    // Only Adopted and Guardian change the modifier. Foster, Step, N/A and any
                    // unlisted type stay Natural.
                    switch (familyLink.Type)
                    {
                        case "Natural":
                            modifier = ParentChildModifier.Natural;
                            break;
                        case "Adopted":
                            modifier = ParentChildModifier.Adopted;
                            break;
                        case "Guardian":
                            modifier = ParentChildModifier.Guardian;
                            break;
                        case "Foster":
                        case "Step":
                        case "N/A":
                            modifier = ParentChildModifier.Natural;
                            break;
                    }

                    // Both parents are linked to the child, including any blank placeholder
                    // created above.
                    SetParentPersonRelation(person1, relation, modifier);
                    SetParentPersonRelation(person2, relation, modifier);
                    // The sealing-to-parents fact goes on the child's LDSFacts, not on the family,
                    // and no citation is mapped for it.
                    if (HasEventData(familyLink.SealedToParentsDate, familyLink.SealedToParentsTemple, familyLink.SealedToParentsCitation))
                    {
                        var childSealingFact = new LDSChildSealingFact
                        {
                            FactType = FactType.LDS,
                            Tag = "Sealing to Parents (LDS)",
                            IsPrimary = true
                        };
                        childSealingFact.FactDate = MapFactDate(familyLink.SealedToParentsDate);
                        childSealingFact.TempleCode = MapTempleCode(familyLink.SealedToParentsTemple);
                        childSealingFact.ChildSealingDateStatus = (LDSChildSealingDateStatus)ApproximateDateModifierAsEnumeratedValue(familyLink.SealedToParentsDate.Month, LDSChildSealingDateStatus.Blank);
                        relation.LDSFacts.Add(childSealingFact);
                    }
                }
            }
        }
        #endregion

        #region Set Relationships
        /// <summary>
        /// Gives each dated fact an age entry for mainPerson, then adds a spouse relationship from
        /// mainPerson to relation that holds all the facts and LDS facts, unless such a
        /// relationship already exists. The List&lt;LDSFact&gt; passed for ldsFacts fits the
        /// IEnumerable&lt;Fact&gt; parameter through covariance.
        /// </summary>
        private static void SetSpouseRelationship(Person mainPerson, Person relation, IEnumerable<Fact> facts, IEnumerable<Fact> ldsFacts, SpouseModifier relationshipModifier, string tag)
        {
            // The sequence is read twice, once by the loop and once by AddRange, so it is turned
            // into an array once here.
            var array = facts as Fact[] ?? facts.ToArray();
            // Only facts with a populated coverage or quality start date get an age entry.
            foreach (var fact in array.Where(k => k.CoverageDate.IsPopulated || k.QualityDate.IsPopulated))
            {
                // An age entry whose PersonId still holds the role tag is claimed for this person.
                // Otherwise a new AgeAtEvent is added, so the two calls for a couple each leave an
                // entry on every dated fact.
                var age = fact.Ages.FirstOrDefault(k => k.PersonId == tag);
                if (age != null && age.PersonId == tag)
                {
                    age.PersonId = mainPerson.Id;
                }
                else
                {
                    fact.Ages.Add(new AgeAtEvent
                    {
                        PersonId = mainPerson.Id
                    });
                }
            }

            // If mainPerson already has a spouse relationship to relation, for example from an
            // earlier record for the same pair, nothing is added and this record's facts stay
            // unattached. The age entries above are still written.
            if (mainPerson.GetSpouseRelationshipTo(relation) == null)
            {
                var relationship = new SpouseRelationship(relation, relationshipModifier);
                mainPerson.Relationships.Add(relationship);
                relationship.Facts.AddRange(array);
                relationship.LDSFacts.AddRange(ldsFacts);
            }
        }
        #endregion


        #region Map
        // Maps a PAF date to the app's date model. A text date keeps its text. Otherwise year,
        // month and day are copied (zero means not given) and the year's qualifier (0 exact,
        // 1 about, 2 after, 3 before, 4 estimated, 5 calculated) becomes the descriptor. A given
        // end date makes the result a span.
        private static CustomDate MapFactDate(DateRecord date, DateRecord endDate = null)
        {
            // A null date or one with year, month and day all zero gives this empty CustomDate.
            CustomDate result = new CustomDate();
            if (date == null)
                return result;
            if (date.IsText)
            {
                if (!string.IsNullOrWhiteSpace(date.Text))
                {
                    result.DateDescriptor = DateDescriptor.TextOnly;
                    result.Text = date.Text;
                }
                return result;
            }
            if (date.Year == 0 && date.Month == 0 && date.Day == 0)
                return result;
            // For example, year 1850, month 3, day 0 and qualifier 1 give StartYear 1850,
            // StartMonth 3, no StartDay and About. The month is copied as is, including zero.
            result.StartYear = date.Year > 0 ? date.Year : default(int?);
            result.StartMonth = date.Month;
            result.StartDay = date.Day > 0 ? date.Day : default(int?);
            switch (date.QualYear)
            {
                case 1:
                    result.DateDescriptor = DateDescriptor.About;
                    break;
                case 2:
                    result.DateDescriptor = DateDescriptor.After;
                    break;
                case 3:
                    result.DateDescriptor = DateDescriptor.Before;
                    break;
                case 4:
                    result.DateDescriptor = DateDescriptor.Estimated;
                    break;
                case 5:
                    result.DateDescriptor = DateDescriptor.Calculated;
                    break;
                default:
                    result.DateDescriptor = DateDescriptor.Exact;
                    break;
            }
            // An end date that is text or has year 0 is ignored. A usable end date replaces any
            // qualifier such as About with Span.
            if (endDate != null && !endDate.IsText && endDate.Year > 0)
            {
                result.DateDescriptor = DateDescriptor.Span;
                result.EndYear = endDate.Year;
                result.EndMonth = endDate.Month;
                result.EndDay = endDate.Day > 0 ? endDate.Day : default(int?);
            }
            return result;
        }

        // True when the event carries anything worth keeping: a dated year or a text date, a
        // citation, or a place or description that is not blank.
        private static bool HasEventData(DateRecord date, string place, int citation, string description = null)
        {
            // For example, year 0 with no text, citation 0, place "  " and a null description give
            // false, while year 1900 alone gives true.
            if (date != null && (date.Year > 0 || (date.IsText && !string.IsNullOrWhiteSpace(date.Text))))
                return true;
            if (citation > 0)
                return true;
            return !string.IsNullOrWhiteSpace(place) || !string.IsNullOrWhiteSpace(description);
        }

        // The citation record at the 1-based id, with its source, detail, text, date, note and
        // media. An id outside the list gives an empty citation.
        private static Citation MapCitation(int id)
        {
            // Callers add the result without checking it, so an empty Citation is returned rather
            // than null.
            Citation citation = new Citation();
            if (id < 1 || id > mpiCitations.Count)
                return citation;
            CitationRecord record = mpiCitations[id - 1];
            citation.Page = record.Detail;
            if (!string.IsNullOrWhiteSpace(record.Text))
                citation.ActualTexts.Add(new FlatNote { Text = record.Text });
            string source;
            // The source number is resolved through mpiPfs. An archived or unknown source leaves
            // Source unset.
            if (mpiPfs.TryGetValue(record.Source, out source))
                citation.Source = source;
            // This reads mpiPfp, so LoadMultimedia must have run before any citation is mapped.
            MapMultimedia(record.Multimedia, citation);
            string note = MapNote(record.NoteId);
            if (!string.IsNullOrWhiteSpace(note))
                citation.Notes.Add(new Note { Text = note });
            citation.Date = MapFactDate(record.Date);
            return citation;
        }

        // Joins the parts of the note starting at the 1-based id; each part links to the next.
        private static string MapNote(int id)
        {
            var text = new System.Text.StringBuilder();
            // The chain ends when a part's LastPart falls outside 1..Count. For example, id 5
            // whose LastPart is 8, with part 8's LastPart 0, gives part 5's text followed by part
            // 8's, with no separator.
            while (id >= 1 && id <= mpiNotes.Count)
            {
                NoteRecord record = mpiNotes[id - 1];
                text.Append(record.Text);
                id = record.LastPart;
            }
            return text.ToString();
        }

        // Links each imported media file of the chain starting at the 1-based id to the target
        // and tags the file with the target's id.
        private static void MapMultimedia(int id, object target)
        {
            // The walk follows each record's Link and stops at a link outside 1..Count, such as 0.
            // The target must be both an ObjectWithMultimediaItemBase and an ObjectBase for the
            // casts inside to succeed.
            while (id >= 1 && id <= mpiMultimedias.Count)
            {
                MultimediaRecord record = mpiMultimedias[id - 1];
                string fileId;
                // A record whose file was rejected in LoadMultimedia has no mpiPfp entry. It adds
                // nothing, but its Link is still followed.
                if (mpiPfp.TryGetValue(id, out fileId))
                {
                    ((ObjectWithMultimediaItemBase)target).Multimedia.Add(fileId);
                    ((DataCollection)mpiData).PackagedFileCollection.First(f => f.Id == fileId).Properties.Tags.Add(((ObjectBase)target).Id);
                }
                id = record.Link;
            }
        }

        // The contact record at the 1-based id as an address; an id outside the list gives an
        // empty address.
        private static Address MapContact(int id)
        {
            Address address = new Address();
            if (id < 1 || id > mpiContacts.Count)
                return address;
            ContactRecord contact = mpiContacts[id - 1];
            address.ContactName = contact.ContactName;
            address.Line1 = contact.Address;
            address.Line2 = contact.AddressLine2;
            address.City = contact.City;
            address.State = contact.State;
            address.PostalCode = contact.PostalCode;
            address.Country = contact.Country;
            address.Phone = contact.Phone;
            address.Email = contact.Email;
            return address;
        }

        // The temple of the code text: an exact match first, then one that differs only in case.
        private static LDSTempleCode MapTempleCode(string temple)
        {
            // Null becomes empty, and surrounding whitespace is trimmed before either lookup.
            string code = (temple ?? string.Empty).Trim();
            // The alias dictionary is checked first, using that dictionary's own key comparison.
            if (Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases().ContainsKey(code))
                return Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleAliases()[code];
            // Next the temple names are searched ignoring case. No match, or a blank key, gives
            // BLANK.
            string key = Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleCodesByName().Keys.FirstOrDefault(k => string.Compare(code, k, StringComparison.OrdinalIgnoreCase) == 0);
            if (string.IsNullOrWhiteSpace(key))
                return LDSTempleCode.BLANK;
            return Telvozo.Dispatcher.FamilySearchTempleCodes.GetTempleCodesByName()[key];
        }

        // The LDS date status of a PAF status code, as a value of the fallback's enum type.
        // Unknown codes give the fallback's Blank.
        private static Enum ApproximateDateModifierAsEnumeratedValue(int status, Enum fallback)
        {
            string text;
            // Codes 6, 7, 8 and 12, and anything below 1 or above 16, fall to empty text.
            switch (status)
            {
                case 1: text = nai(66456); break;
                case 2: text = nai(64790); break;
                case 3: text = nai(22462); break;
                case 4: text = nai(64690); break;
                case 5: text = nai(64646); break;
                case 9: text = nai(66466); break;
                case 10: text = nai(66476); break;
                case 11: text = nai(64752); break;
                case 13: text = nai(66494); break;
                case 14: text = nai(64768); break;
                case 15: text = nai(64812); break;
                case 16: text = nai(64668); break;
                default: text = string.Empty; break;
            }
            try
            {
                // The text is parsed ignoring case against the fallback's enum type. Empty text,
                // or a name that is not in that enum, throws ArgumentException, which is caught
                // below. Other exception types are not caught.
                return (Enum)Enum.Parse(fallback.GetType(), text, true);
            }
            catch (ArgumentException)
            {
                return fallback;
            }
        }

        // Links parent and child both ways. Null and self links are ignored.
        private static void SetParentPersonRelation(Person parent, Person child, ParentChildModifier modifier)
        {
            if (parent == null || child == null || parent == child)
                return;
            // Each call adds a new pair of relationships without checking for an existing one, so
            // linking the same parent and child twice gives two of each.
            parent.Relationships.Add(new ChildRelationship(child, modifier));
            child.Relationships.Add(new ParentRelationship(parent, modifier));
        }
        #endregion

        #endregion
    }
}

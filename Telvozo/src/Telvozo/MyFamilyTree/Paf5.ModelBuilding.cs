/*
 * Turns the parsed record lists into model objects in the shared DataCollection: repositories,
 * sources, media files, event facts and people. The loaders talk to each other through static
 * dictionaries keyed by a record's 1-based list position: stringLookup2 for repositories,
 * stringLookup1 for sources, stringLookup4 for media and stringLookup3 for people. stringMap links
 * each new event fact Id to its type text plus owner id. The order of calls matters:
 * LoadRepositories before LoadSources, and LoadFactTypes before LoadIndividuals. Each loader
 * replaces its dictionary on entry, so a second run drops the earlier mappings.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    internal partial class Paf5
    {
        /// <summary>
        /// Turns each source record into a Source. Repository ids must already be in stringLookup2, so
        /// LoadRepositories has to run before this method.
        /// </summary>
        private static void LoadSources()
        {
            // i counts every record, skipped ones included, so after each bump it holds the
            // record's 1-based position in sources.
            int                           i;
            Source                        newSource;
            SourceRepositoryCitation      newSourceRepositoryCitation;
            CallNumber                    newCallNumber;
            List<SourceRecord>.Enumerator sourceRecordsListEnumerator;
            SourceRecord                  tempSourceRecord;

            // The for header creates a fresh stringLookup1, resets i and takes the enumerator. It
            // has no increment clause, because MoveNext in the condition advances the loop. The
            // capacity is four times the source count, which is more than the at most Count
            // entries it can hold.
            for (stringLookup1 = new Dictionary<int, string>(sources.Count * 4), i = 0,
                 sourceRecordsListEnumerator = sources.GetEnumerator();
                 sourceRecordsListEnumerator.MoveNext();)
            {
                // Current is read only after MoveNext has returned true, so it is always a real
                // record.
                tempSourceRecord = sourceRecordsListEnumerator.Current;
                // The Source is built before the privacy check because its Id is what gets mapped;
                // for a private record it is simply discarded.
                newSource = new Source();
                // i is bumped before the skip, so in a list of public, private, public the third
                // record still maps as 3 and position 2 has no key.
                i += 1;

                if (tempSourceRecord.IsPrivate)
                    continue;

                // Dictionary.Add throws on a duplicate key, but i rises by one on every pass, so
                // keys are unique within a run.
                stringLookup1.Add(i, newSource.Id);
                newSource.Author    = tempSourceRecord.Author;
                newSource.Title     = tempSourceRecord.Title;
                newSource.Publisher = tempSourceRecord.Publication;

                // Repository is read as a 1-based repository position. If that repository was
                // private or missing, no key exists, and both the citation and its call number are
                // left out.
                if (stringLookup2.ContainsKey(tempSourceRecord.Repository))
                {
                    newSourceRepositoryCitation            = new SourceRepositoryCitation();
                    newSourceRepositoryCitation.Repository = stringLookup2[tempSourceRecord.Repository];
                    // A CallNumber is attached only when lzv returns false for the record's call
                    // number; otherwise the citation carries the repository alone.
                    if (!lzv(tempSourceRecord.CallNumber))
                    {
                        newCallNumber = new CallNumber();
                        {
                            var withBlock = newCallNumber;
                            withBlock.Number = tempSourceRecord.CallNumber;
                        }

                        // The citation holds at most one call number here.
                        newSourceRepositoryCitation.CallNumbers.Add(newCallNumber);
                    }

                    newSource.Repositories.Add(newSourceRepositoryCitation);
                }

                // Two notes are read per source: the record's Note goes into Notes, and Text comes
                // from the note mapped from the record's own Id.
                MapMultimedia(tempSourceRecord.Multimedia, newSource);
                newSource.Notes.AddNote(MapNote(tempSourceRecord.Note));
                newSource.Text = MapNote(tempSourceRecord.Id).Text;
                ((DataCollection)dataCollection).SourceCollection.Add(newSource);
            }
        }

        /// <summary>
        /// Builds stringLookup2, which maps each 1-based repository record position to the new Repository Id.
        /// LoadSources reads this map.
        /// </summary>
        private static void LoadRepositories()
        {
            int                               i;
            Repository                        newRepository;
            List<RepositoryRecord>.Enumerator repositoryRecordsListEnumerator;
            RepositoryRecord                  repositoryRecord;
            // The map is rebuilt on every call, so LoadSources can only resolve repositories from
            // this run.
            stringLookup2 = new Dictionary<int, string>(repositories.Count * 4);
            i = 0;
            repositoryRecordsListEnumerator = repositories.GetEnumerator();
            while (repositoryRecordsListEnumerator.MoveNext())
            {
                repositoryRecord = repositoryRecordsListEnumerator.Current;
                newRepository = new Repository();
                // The position is counted before the privacy skip. With records public, private,
                // public the map holds keys 1 and 3, and a source that points at 2 gets no
                // citation.
                i += 1;

                if (repositoryRecord.IsPrivate)
                    continue;

                // Only the Id goes into the map; the Repository object itself is stored in
                // RepositoryCollection below.
                stringLookup2.Add(i, newRepository.Id);
                newRepository.Title = repositoryRecord.Name;
                {
                    var withBlock = newRepository.FullAddress;
                    withBlock.Line1 = repositoryRecord.Address;
                    withBlock.Line2 = repositoryRecord.City;
                    withBlock.Line3 = repositoryRecord.State;
                    withBlock.City  = repositoryRecord.PostalCode;
                    withBlock.Phone = repositoryRecord.Phone;
                }

                ((DataCollection)dataCollection).RepositoryCollection.Add(newRepository);
            }
        }

        /// <summary>
        /// Loads media files found on disk and fills stringLookup4, which maps each 1-based record position
        /// to the new file Id.
        /// </summary>
        private static void LoadMultimedia()
        {
            int      multimediaID;
            string   resolvedFilename;
            List<MultimediaRecord>.Enumerator multimediaRecordsListEnumerator;
            MultimediaRecord                  multimediaRecord;
            bool                              hasPhotoFileExtension,
                                              hasAudioFileExtension,
                                              hasAttachmentFileExtension;
            // multimediaID starts at 0 and is bumped for every record, even ones later dropped by
            // the extension check, a missing file or an exception. It therefore equals the 1-based
            // position, e.g. 5 for the fifth record.
            for (multimediaID = 0, stringLookup4 = new Dictionary<int, string>(multimedia.Count * 4),
                 multimediaRecordsListEnumerator = multimedia.GetEnumerator();
                 multimediaRecordsListEnumerator.MoveNext();)
            {
                multimediaRecord = multimediaRecordsListEnumerator.Current;
                multimediaID     = multimediaID + 1;

                // There are two gates. The stored name must pass the extension filter, and a file
                // must then be found under filePath. resolvedFilename, not the stored name, is
                // used from here on.
                if (FileExtensions.FileExtensionFilter.IsNotExcludedExtension(multimediaRecord.FileName))
                    if (TryResolveFilePath(multimediaRecord.FileName, filePath, out resolvedFilename))
                    {
                        // The flags are tested in order photo, secondary extension, attachment, so
                        // a name that passes more than one test becomes a Photo.
                        hasPhotoFileExtension      = PackagedFile.IsPhotoFile(resolvedFilename);
                        hasAudioFileExtension      = FileExtensions.FileExtensionFilter.IsSecondaryExtension(resolvedFilename);
                        hasAttachmentFileExtension = FileExtensions.FileExtensionFilter.IsNotExcludedExtension(resolvedFilename);

                        // The variable starts null and stays null when no flag is set; the null
                        // check below then decides whether the record is captioned and mapped.
                        PackagedFile newPackagedFile = null;
                        try
                        {
                            if (hasPhotoFileExtension)
                                newPackagedFile = new Photo(resolvedFilename, (DataCollection)dataCollection);
                            else if (hasAudioFileExtension)
                                newPackagedFile = new AudioVideo(resolvedFilename, (DataCollection)dataCollection);
                            else if (hasAttachmentFileExtension)
                                newPackagedFile = new Attachment(resolvedFilename, (DataCollection)dataCollection);

                            ((DataCollection)dataCollection).PackagedFileCollection.Add(newPackagedFile);
                        }
                        catch
                        {
                            // An exception from a constructor or from Add skips just this record.
                            // Its position stays unmapped and the loop moves on.
                            continue;
                        }

                        // Only files that produced an object are captioned and mapped, so lookups
                        // into stringLookup4 must allow for missing positions.
                        if (newPackagedFile != null)
                        {
                            // The record's Caption becomes the file's Title, and its Description
                            // carries over as the Description.
                            newPackagedFile.Properties.Title = multimediaRecord.Caption;
                            newPackagedFile.Properties.Description = multimediaRecord.Description;
                            // The key cannot repeat within a run, because multimediaID rises on
                            // every pass.
                            stringLookup4.Add(multimediaID, newPackagedFile.Id);
                        }
                    }
            }
        }

        /// <summary>
        /// Builds facts from the other-event records. It also fills stringMap, which maps each new fact
        /// Id to the event Type text joined to the owner Id. LoadIndividuals later matches on that
        /// string.
        /// </summary>
        private static void LoadFactTypes(ICollection<Fact> facts)
        {
            // Only stringMap is recreated here; the facts collection passed in is appended to,
            // never cleared.
            stringMap = new Dictionary<string, string>(otherEvents.Count * 4);
            foreach (OtherEventRecord otherEventRecord in otherEvents)
            {
                // GetFactId is 1-based, so it is reduced by one to index facts. A fact id of 1 reads
                // facts[0].
                var newFact = new Fact
                    {
                        Tag = Paf5.facts[otherEventRecord.Individual - 1].Description,
                        IsPrimary = true
                    };
                // When the description tag equals the LDS baptism tag, a separate LDSBaptismFact
                // is built and newFact is unused. Privacy is set only when Note is exactly "P";
                // any other value leaves the fact public.
                if (newFact.Tag == OtherEventRecord.LDS_BAPTISM_GEDCOM_TAG)
                {
                    var newLDSBaptismFact = new LDSBaptismFact(OtherEventRecord.LDS_BAPTISM_GEDCOM_TAG)
                        {
                            FactType = FactType.LDS,
                            IsPrimary = true,
                            TempleCode = GetLDSTemple(otherEventRecord.Place),
                            FactDate = MapFactDate(otherEventRecord.Date),
                            Privacy =
                            {
                                IsPrivate =
                                    otherEventRecord.Note == "P"
                            }
                        };
                    // The raw place text is kept as the place description only when it did not
                    // convert to a known temple code.
                    if (newLDSBaptismFact.TempleCode == LDSTempleCode.BLANK)
                        newLDSBaptismFact.PlaceDetails.Description = otherEventRecord.Place;
                    // Citations and the description are copied as in the ordinary branch, so both
                    // kinds of fact carry them.
                    newLDSBaptismFact.Citations.AddRange(MapCitations(otherEventRecord.Citation));
                    newLDSBaptismFact.Details = otherEventRecord.Description;
                    // Events with no date, no place and no citation are built but then dropped.
                    // They are neither stored in stringMap nor returned.
                    if (HasEventData(otherEventRecord.Date, otherEventRecord.Place,
                                      otherEventRecord.Citation))
                    {
                        // The value is the Type text followed by the record Id. For an Id of 12 it
                        // is Type + "12", so LoadIndividuals attaches the fact to the person whose
                        // position matches.
                        stringMap.Add(newLDSBaptismFact.Id,
                                otherEventRecord.Type + otherEventRecord.Id);
                        facts.Add(newLDSBaptismFact);
                    }
                }
                else
                {
                    // The type texts are hidden strings, so they are compared in turn rather than
                    // switched on.
                    if (otherEventRecord.Type == OtherEventRecord.INDIVIDUALFACT)
                    {
                        // An individual event counts as a standard individual fact only when its
                        // tag is in tag. Otherwise it is treated as custom.
                        newFact.FactType = ((IEnumerable<string>) tag).Contains(newFact.Tag)
                            ? FactType.Individual
                            : FactType.Custom;
                    }
                    else if (otherEventRecord.Type == OtherEventRecord.HUSBANDWIFEFACT)
                    {
                        // Husband-wife events become Family facts. Their stringMap values start
                        // with HUSBANDWIFEFACT, which LoadIndividuals never looks for. A type that
                        // matches neither constant keeps the FactType that Fact has by default.
                        newFact.FactType = FactType.Family;
                    }

                    // When the looked-up description is blank, that fact's Title becomes the
                    // custom tag, and Tag is replaced by the value of lzh(29286).
                    if (string.IsNullOrWhiteSpace(newFact.Tag))
                    {
                        newFact.CustomFactTag =
                            Paf5.facts[otherEventRecord.Individual - 1].Title;
                        newFact.Tag = lzh(29286);
                    }

                    // Unlike the LDS branch, the raw place text is always kept as the place
                    // description here.
                    newFact.FactDate = MapFactDate(otherEventRecord.Date);
                    newFact.PlaceDetails.Description = otherEventRecord.Place;
                    newFact.Privacy.IsPrivate = otherEventRecord.Note == "P";
                    newFact.Citations.AddRange(MapCitations(otherEventRecord.Citation));
                    newFact.Details = otherEventRecord.Description;
                    // Facts without date, place or citation are dropped the same way as in the LDS
                    // branch.
                    if (HasEventData(otherEventRecord.Date, otherEventRecord.Place,
                                      otherEventRecord.Citation))
                    {
                        stringMap.Add(newFact.Id, otherEventRecord.Type + otherEventRecord.Id);
                        facts.Add(newFact);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a Person for each individual record and attaches the event facts from
        /// LoadFactTypes. It then picks the home person. LoadFactTypes must run first so that stringMap
        /// is filled.
        /// </summary>
        private static void LoadIndividuals(List<Fact> facts)
        {
            // individualID is the record's 1-based position and is used as the first half of every
            // names key.
            int individualID = 0;

            // The capacity is four times the individual count. At most one entry per record is
            // ever added.
            stringLookup3 = new Dictionary<int, string>(individuals.Count * 4);
            foreach (IndividualRecord individualRecord in individuals)
            {
                // The Person is created before the gender test, so a skipped record's object is
                // just dropped.
                var newPerson = new Person();
                // The id is bumped before any skip below, so it always equals the record's 1-based
                // position. It keys both names lookups and stringLookup3.
                individualID += 1;

                // The record's Name field decides the gender. A value that matches none of the
                // compared values skips the record through continue, so it gets no mapping or
                // facts.
                var gender = individualRecord.Name;
                if (gender == OtherEventRecord.HUSBANDWIFEFACT)
                    newPerson.Biology.Gender = Gender.Male;
                else if (gender == "")
                    newPerson.Biology.Gender = Gender.Female;
                else if (gender == "")
                    newPerson.Biology.Gender = Gender.NotYetKnown;
                else
                    continue;

                // Name records are read by (position, code). Code 11 gives a custom id, 10 the
                // AFN, 1 the primary name, 4 the prefix, 7 the nickname, 5, 6, 3 and 2 extra
                // names, 8 an attribute and 9 the death cause.
                var customId = getNameRecordKeyValueLine(individualID, 11);
                if (!string.IsNullOrWhiteSpace(customId))
                    newPerson.CustomIds.Add(new CustomUniqueId { Id = customId, Type = "" });
                newPerson.AncestralFileNumber = getNameRecordKeyValueLine(individualID, 10);
                // RecordIdentifier is the position as text, e.g. "7" for the seventh record.
                newPerson.RecordIdentifier = individualID.ToString();
                // The Id is replaced only when the mfw value passes the Base64 GUID check;
                // otherwise the Person keeps the Id it already has.
                if (GuidEncoder.IsBase64GuidString(individualRecord.mfw()))
                    newPerson.Id = GuidEncoder.GetBase64StringFromNormalizedGuidString(individualRecord.mfw());

                // Each Name is filled while IsInitialized is false and then flagged true. The
                // primary name is parsed from code 1 and then gets its prefix and nickname.
                var primaryName = new Name { IsInitialized = false, IsPrimary = true };
                GedcomTypeHelper.ParseGedcomName(getNameRecordKeyValueLine(individualID, 1), primaryName);
                primaryName.Prefix = getNameRecordKeyValueLine(individualID, 4);
                primaryName.Nickname = getNameRecordKeyValueLine(individualID, 7);
                primaryName.IsInitialized = true;
                newPerson.Names.Names.Add(primaryName);

                // Extra names are added only when non-blank, in the order married, aka, code 3,
                // code 2, so the list order after the primary name is fixed.
                var marriedName = getNameRecordKeyValueLine(individualID, 5);
                if (!string.IsNullOrWhiteSpace(marriedName))
                {
                    var newName = new Name { IsInitialized = false, Names = marriedName, NameType = NameType.Married };
                    newName.IsInitialized = true;
                    newPerson.Names.Names.Add(newName);
                }

                var akaName = getNameRecordKeyValueLine(individualID, 6);
                if (!string.IsNullOrWhiteSpace(akaName))
                {
                    var newName = new Name { IsInitialized = false, Names = akaName, NameType = NameType.Aka };
                    newName.IsInitialized = true;
                    newPerson.Names.Names.Add(newName);
                }

                var customName = getNameRecordKeyValueLine(individualID, 3);
                if (!string.IsNullOrWhiteSpace(customName))
                {
                    var newName = new Name { IsInitialized = false, Names = customName, NameType = NameType.Custom, CustomNameType = "" };
                    newName.IsInitialized = true;
                    newPerson.Names.Names.Add(newName);
                }

                var secondCustomName = getNameRecordKeyValueLine(individualID, 2);
                if (!string.IsNullOrWhiteSpace(secondCustomName))
                {
                    var newName = new Name { IsInitialized = false, Names = secondCustomName, NameType = NameType.Custom, CustomNameType = "" };
                    newName.IsInitialized = true;
                    newPerson.Names.Names.Add(newName);
                }

                newPerson.LastSaved = individualRecord.mgg();

                // A non-blank code 8 line becomes an Attribute fact with its text in Details.
                var attributeDetails = getNameRecordKeyValueLine(individualID, 8);
                if (!string.IsNullOrWhiteSpace(attributeDetails))
                {
                    var attributeFact = new Fact { FactType = FactType.Attribute, Tag = "", IsPrimary = true };
                    attributeFact.Details = attributeDetails;
                    newPerson.Facts.Add(attributeFact);
                }

                // Birth and death are always filled, even from empty fields. Christening, burial
                // and the LDS facts below are added only when HasEventData passes.
                newPerson.Birth.FactDate = MapFactDate(individualRecord.BirthDate);
                newPerson.Birth.PlaceDetails.Description = individualRecord.BirthPlace;
                newPerson.Birth.Citations.AddRange(MapCitations(individualRecord.BirthPlaceId));
                newPerson.Death.FactDate = MapFactDate(individualRecord.DeathDate);
                newPerson.Death.PlaceDetails.Description = individualRecord.DeathPlace;
                newPerson.Death.Citations.AddRange(MapCitations(individualRecord.DeathPlaceId));
                newPerson.Death.Cause = getNameRecordKeyValueLine(individualID, 9);

                // Death or burial data marks the person as not living; without either, IsLiving
                // keeps whatever value Person already has.
                if (HasEventData(individualRecord.DeathDate, individualRecord.DeathPlace, individualRecord.DeathPlaceId) ||
                    HasEventData(individualRecord.BurialDate, individualRecord.BurialPlace, individualRecord.BurialPlaceId))
                    newPerson.IsLiving = false;

                if (HasEventData(individualRecord.ChristeningDate, individualRecord.ChristeningPlace, individualRecord.ChristeningPlaceId))
                {
                    var christeningFact = new Fact { FactType = FactType.Individual, Tag = "", IsPrimary = true };
                    christeningFact.FactDate = MapFactDate(individualRecord.ChristeningDate);
                    christeningFact.PlaceDetails.Description = individualRecord.ChristeningPlace;
                    christeningFact.Citations.AddRange(MapCitations(individualRecord.ChristeningPlaceId));
                    newPerson.Facts.Add(christeningFact);
                }

                if (HasEventData(individualRecord.BurialDate, individualRecord.BurialPlace, individualRecord.BurialPlaceId))
                {
                    var burialFact = new Fact { FactType = FactType.Individual, Tag = "", IsPrimary = true };
                    burialFact.FactDate = MapFactDate(individualRecord.BurialDate);
                    burialFact.PlaceDetails.Description = individualRecord.BurialPlace;
                    burialFact.Citations.AddRange(MapCitations(individualRecord.BurialPlaceId));
                    newPerson.Facts.Add(burialFact);
                }

                // The endowment uses the Other date and place and the mfq citations. Its status is
                // parsed from the date qualifier, with Blank as the fallback.
                if (HasEventData(individualRecord.OtherDate, individualRecord.OtherPlace, individualRecord.mfq()))
                {
                    var endowmentFact = new LDSEndowmentFact { FactType = FactType.LDS, Tag = "", IsPrimary = true };
                    endowmentFact.FactDate = MapFactDate(individualRecord.OtherDate);
                    endowmentFact.TempleCode = GetLDSTemple(individualRecord.OtherPlace);
                    endowmentFact.EndowmentDateStatus = (LDSEndowmentDateStatus) ParseDateStatus(individualRecord.OtherDate.Qualifier, LDSEndowmentDateStatus.Blank);
                    endowmentFact.Citations.AddRange(MapCitations(individualRecord.mfq()));
                    newPerson.LDSFacts.Add(endowmentFact);
                }

                if (HasEventData(individualRecord.BaptismDate, individualRecord.BaptismPlace, individualRecord.BaptismPlaceId))
                {
                    var baptismFact = new LDSBaptismFact { FactType = FactType.LDS, Tag = "", IsPrimary = true };
                    baptismFact.FactDate = MapFactDate(individualRecord.BaptismDate);
                    baptismFact.TempleCode = GetLDSTemple(individualRecord.BaptismPlace);
                    // For a private record the place text is blanked and the status is parsed from
                    // the qualifier; for any other record the place is kept and the status is
                    // Completed.
                    baptismFact.PlaceDetails.Description = !individualRecord.IsPrivate ? individualRecord.BaptismPlace : string.Empty;
                    baptismFact.BaptismDateStatus = individualRecord.IsPrivate
                        ? (LDSBaptismDateStatus) ParseDateStatus(individualRecord.BaptismDate.Qualifier, LDSBaptismDateStatus.Blank)
                        : LDSBaptismDateStatus.Completed;
                    baptismFact.Citations.AddRange(MapCitations(individualRecord.BaptismPlaceId));
                    newPerson.LDSFacts.Add(baptismFact);
                }

                // This scans all of stringMap for each person, so the work grows with people times
                // events. For position 4 it keeps keys whose value equals INDIVIDUALFACT text +
                // "4". The match is exact, so "41" does not match.
                var factIds = stringMap.Where(pair => pair.Value == OtherEventRecord.INDIVIDUALFACT + individualID)
                                 .Select(pair => pair.Key)
                                 .ToList();
                // Facts of the picked Ids are split: non-LDS facts go to Facts and LDS facts go to
                // LDSFacts, so none lands in both.
                newPerson.Facts.AddRange(factIds.SelectMany(factId => facts.Where(fact => fact.Id == factId && fact.FactType != FactType.LDS)));
                newPerson.LDSFacts.AddRange(factIds.SelectMany(factId => facts.Where(fact => fact.Id == factId && fact.FactType == FactType.LDS)));

                newPerson.Story = new Story();
                // The story's import text comes from the note mapped from the record's Note field.
                newPerson.Story.ImportText = MapNote(individualRecord.Note).Text;
                MapMultimedia(individualRecord.Multimedia, newPerson);
                newPerson.ContactAddress = ConvertAddress(individualRecord.mgc());
                // Record-level citations are added after all the fact-level ones.
                newPerson.Citations.AddRange(MapCitations(individualRecord.Citation));
                // The person is mapped only after every skip, so people dropped by the gender
                // check are never in stringLookup3.
                stringLookup3.Add(individualID, newPerson.Id);
                ((DataCollection)dataCollection).PeopleCollection.Add(newPerson);
            }

            ((DataCollection)dataCollection).FamilyProperties.HomePersonId = stringLookup3.ContainsKey(((HeaderRecord)header).Version)
                                                              ? stringLookup3[((HeaderRecord)header).Version]
                                                              : stringLookup3.FirstOrDefault().Value;
            ((DataCollection)dataCollection).FamilyProperties.CurrentPersonId = ((DataCollection)dataCollection).FamilyProperties.HomePersonId;
        }

        /// <summary>
        /// This returns the Name of the name record stored under (individualId, nameRecordId). If
        /// there is no such record it returns null, which some callers check with
        /// IsNullOrWhiteSpace and others assign straight through.
        /// </summary>
        private static string getNameRecordKeyValueLine(int individualId, int nameRecordId)
        {
            // On a miss TryGetValue leaves nameRecord at its default, and the null-conditional
            // access then yields null instead of throwing.
            names.TryGetValue(System.Tuple.Create(individualId, nameRecordId), out var nameRecord);
            return nameRecord?.Name;
        }
    }
}

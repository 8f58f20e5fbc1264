using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    internal partial class Paf5
    {
        /// <summary>
        /// Turns each source record into a Source. Repository ids must already be in lwa, so
        /// LoadRepositories has to run before this method.
        /// </summary>
        private static void LoadSources()
        {
            int                           i;
            Source                        newSource;
            SourceRepositoryCitation      newSourceRepositoryCitation;
            CallNumber                    newCallNumber;
            List<SourceRecord>.Enumerator sourceRecordsListEnumerator;
            SourceRecord                  tempSourceRecord;

            // The capacity is four times the record count. Keys are 1-based record positions, so
            // the first record is key 1.
            for (lvz = new Dictionary<int, string>(lvs.Count * 4), i = 0,
                 sourceRecordsListEnumerator = lvs.GetEnumerator();
                 sourceRecordsListEnumerator.MoveNext();)
            {
                tempSourceRecord = sourceRecordsListEnumerator.Current;
                newSource = new Source();
                // The counter is bumped before the empty check, so an empty record still uses up
                // its position. Later records keep the key that matches their place in the list,
                // and empty ones get no entry.
                i += 1;

                if (tempSourceRecord.IsEmpty())
                    continue;

                lvz.Add(i, newSource.Id);
                newSource.Author    = tempSourceRecord.Author;
                newSource.Title     = tempSourceRecord.Title;
                newSource.Publisher = tempSourceRecord.GetPublisher();

                // A source whose repository number was never mapped, because it was empty or out
                // of range, gets no repository citation at all.
                if (lwa.ContainsKey(tempSourceRecord.Repository))
                {
                    newSourceRepositoryCitation            = new SourceRepositoryCitation();
                    newSourceRepositoryCitation.Repository = lwa[tempSourceRecord.Repository];
                    // A call number is attached only when it has a value, so an empty call number
                    // never leaves a blank entry.
                    if (!IsEmptyValue(tempSourceRecord.CallNumber))
                    {
                        newCallNumber = new CallNumber();
                        {
                            var withBlock = newCallNumber;
                            withBlock.Number = tempSourceRecord.CallNumber;
                        }

                        newSourceRepositoryCitation.CallNumbers.Add(newCallNumber);
                    }

                    newSource.Repositories.Add(newSourceRepositoryCitation);
                }

                AddMultimediaToObject(tempSourceRecord.Multimedia, newSource);
                newSource.Notes.AddNote(PrepareNote(tempSourceRecord.GetNote()));
                newSource.Text = PrepareNote(tempSourceRecord.GetText()).Text;
                ((DataCollection)lwf).SourceCollection.Add(newSource);
            }
        }

        /// <summary>
        /// Builds lwa, which maps each 1-based repository record position to the new Repository Id.
        /// LoadSources reads this map.
        /// </summary>
        private static void LoadRepositories()
        {
            int                               i;
            Repository                        newRepository;
            List<RepositoryRecord>.Enumerator repositoryRecordsListEnumerator;
            RepositoryRecord                  repositoryRecord;
            lwa = new Dictionary<int, string>(lvt.Count * 4);
            i = 0;
            repositoryRecordsListEnumerator = lvt.GetEnumerator();
            while (repositoryRecordsListEnumerator.MoveNext())
            {
                repositoryRecord = repositoryRecordsListEnumerator.Current;
                newRepository = new Repository();
                // The counter is bumped before the empty check so the keys stay positional: the
                // third record is key 3 even if the second was empty.
                i += 1;

                if (repositoryRecord.IsEmpty())
                    continue;

                lwa.Add(i, newRepository.Id);
                newRepository.Title = repositoryRecord.Name;
                {
                    var withBlock = newRepository.FullAddress;
                    withBlock.Line1 = repositoryRecord.GetAddressLine1();
                    withBlock.Line2 = repositoryRecord.GetAddressLine2();
                    withBlock.Line3 = repositoryRecord.GetAddressLine3();
                    withBlock.City  = repositoryRecord.GetCity();
                    withBlock.Phone = repositoryRecord.Phone;
                }

                ((DataCollection)lwf).RepositoryCollection.Add(newRepository);
            }
        }

        /// <summary>
        /// Loads media files found on disk and fills lwc, which maps each 1-based record position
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
            for (multimediaID = 0, lwc = new Dictionary<int, string>(lvx.Count * 4),
                 multimediaRecordsListEnumerator = lvx.GetEnumerator();
                 multimediaRecordsListEnumerator.MoveNext();)
            {
                multimediaRecord = multimediaRecordsListEnumerator.Current;
                // The counter advances for every record, including unsupported or missing files,
                // so the keys stay aligned with record positions.
                multimediaID     = multimediaID + 1;

                // The name is checked before resolving and checked again after. A record whose
                // file cannot be found on disk gets no map entry.
                if (FileExtensions.FileExtensionFilter.IsNotExcludedExtension(multimediaRecord.FileName))
                    if (IOHelper.TryResolveFilePath(multimediaRecord.FileName, lwe, out resolvedFilename))
                    {
                        hasPhotoFileExtension      = PackagedFile.IsPhotoFile(resolvedFilename);
                        hasAudioFileExtension      = FileExtensions.FileExtensionFilter.IsSecondaryExtension(resolvedFilename);
                        hasAttachmentFileExtension = FileExtensions.FileExtensionFilter.IsNotExcludedExtension(resolvedFilename);

                        PackagedFile newPackagedFile = null;
                        // Constructing the file object can throw, for example on a file that
                        // cannot be read. The catch drops that record and leaves no map entry.
                        try
                        {
                            if (hasPhotoFileExtension)
                                newPackagedFile = new Photo(resolvedFilename, (DataCollection)lwf);
                            else if (hasAudioFileExtension)
                                newPackagedFile = new AudioVideo(resolvedFilename, (DataCollection)lwf);
                            else if (hasAttachmentFileExtension)
                                newPackagedFile = new Attachment(resolvedFilename, (DataCollection)lwf);

                            ((DataCollection)lwf).PackagedFileCollection.Add(newPackagedFile);
                        }
                        catch
                        {
                            continue;
                        }

                        // Only files that produced an object are captioned and mapped, so lookups
                        // into lwc must allow for missing positions.
                        if (newPackagedFile != null)
                        {
                            newPackagedFile.Properties.Title = multimediaRecord.Caption;
                            newPackagedFile.Properties.Description = multimediaRecord.Description;
                            lwc.Add(multimediaID, newPackagedFile.Id);
                        }
                    }
            }
        }

        /// <summary>
        /// Builds facts from the other-event records. It also fills lwd, which maps each new fact
        /// Id to the event Type text joined to the owner Id. LoadIndividuals later matches on that
        /// string.
        /// </summary>
        private static void LoadFactTypes(ICollection<Fact> facts)
        {
            lwd = new Dictionary<string, string>(lvu.Count * 4);
            foreach (OtherEventRecord otherEventRecord in lvu)
            {
                // GetFactId is 1-based, so it is reduced by one to index lvv. A fact id of 1 reads
                // lvv[0].
                var newFact = new Fact
                    {
                        Tag = lvv[otherEventRecord.GetFactId() - 1].GetGedcomFactTag(),
                        IsPrimary = true
                    };
                // LDS baptism events become LDSBaptismFact with temple, date and privacy taken
                // from the event. Every other tag takes the generic path below.
                if (newFact.Tag == OtherEventRecord.LDS_BAPTISM_GEDCOM_TAG)
                {
                    var newLDSBaptismFact = new LDSBaptismFact(OtherEventRecord.LDS_BAPTISM_GEDCOM_TAG)
                        {
                            FactType = FactType.LDS,
                            IsPrimary = true,
                            TempleCode = ConvertTempleCode(otherEventRecord.Place),
                            FactDate = ProcessDateIntoFactDate(otherEventRecord.Date),
                            Privacy =
                            {
                                IsPrivate =
                                    otherEventRecord.GetPrivacyFlag() == "P"
                            }
                        };
                    // The raw place text is copied into the place description only when it
                    // converted to a known temple code.
                    if (newLDSBaptismFact.TempleCode != LDSTempleCode.Undefined)
                        newLDSBaptismFact.PlaceDetails.Description = otherEventRecord.Place;
                    newLDSBaptismFact.Citations.Citations.Add(ProcessCitations(otherEventRecord.Citation));
                    newLDSBaptismFact.Details = otherEventRecord.Description;
                    // Events with no date, no place and no citation are built but then dropped.
                    // They are neither stored in lwd nor returned.
                    if (HasFactAValue(otherEventRecord.Date, otherEventRecord.Place,
                                      otherEventRecord.Citation))
                    {
                        // The value is a plain string join, so a Type of "X" and an Id of 12 give
                        // "X12". Lookups must build the key the same way.
                        lwd.Add(newLDSBaptismFact.Id,
                                otherEventRecord.Type + otherEventRecord.Id);
                        facts.Add(newLDSBaptismFact);
                    }
                }
                else
                {
                    switch (otherEventRecord.Type)
                    {
                    case OtherEventRecord.INDIVIDUALFACT:
                        // An individual event counts as a standard individual fact only when its
                        // tag is in lwn. Otherwise it is treated as custom.
                        newFact.FactType = ((IEnumerable<string>) lwn).Contains(newFact.Tag)
                            ? FactType.Individual
                            : FactType.Custom;
                        break;
                    case OtherEventRecord.HUSBANDWIFEFACT:
                        newFact.FactType = FactType.Family;
                        break;
                    }

                    // When the lookup gave no GEDCOM tag, the fact-type title is kept as the
                    // custom tag and the fact is marked custom.
                    if (string.IsNullOrWhiteSpace(newFact.Tag))
                    {
                        newFact.CustomFactTag =
                            lvv[otherEventRecord.GetFactId() - 1].Title;
                        newFact.Tag = FactLookup.CUSTOM_FACT_TAG;
                    }

                    newFact.FactDate = ProcessDateIntoFactDate(otherEventRecord.Date);
                    newFact.PlaceDetails.Description = otherEventRecord.Place;
                    newFact.Privacy.IsPrivate = otherEventRecord.GetPrivacyFlag() == "P";
                    newFact.Citations.Citations.Add(ProcessCitations(otherEventRecord.Citation));
                    newFact.Details = otherEventRecord.Description;
                    if (HasFactAValue(otherEventRecord.Date, otherEventRecord.Place,
                                      otherEventRecord.Citation))
                    {
                        lwd.Add(newFact.Id, otherEventRecord.Type + otherEventRecord.Id);
                        facts.Add(newFact);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a Person for each individual record and attaches the event facts from
        /// LoadFactTypes. It then picks the home person. LoadFactTypes must run first so that lwd
        /// is filled.
        /// </summary>
        private static void LoadIndividuals(List<Fact> facts)
        {
            int individualID = 0;

            lwb = new Dictionary<int, string>(lvm.Count * 4);
            foreach (IndividualRecord individualRecord in lvm)
            {
                var newPerson = new Person();
                // The id is bumped before any skip below, so it always equals the record's 1-based
                // position. It keys both lvp lookups and lwb.
                individualID += 1;

                var gender = individualRecord.GetGender();
                if (gender == OtherEventRecord.HUSBANDWIFEFACT)
                    newPerson.Biology.Gender = Gender.Male;
                else if (gender == "")
                    newPerson.Biology.Gender = Gender.Female;
                else if (gender == "")
                    newPerson.Biology.Gender = Gender.NotYetKnown;
                else
                    continue;

                // The second argument picks which name-record line to read. A missing line comes
                // back as null.
                var customId = getNameRecordKeyValueLine(individualID, 11);
                if (!string.IsNullOrWhiteSpace(customId))
                    newPerson.CustomIds.Add(new CustomUniqueId { Id = customId, Type = "" });
                newPerson.AncestralFileNumber = getNameRecordKeyValueLine(individualID, 10);
                newPerson.RecordIdentifier = individualID.ToString();
                // A valid stored unique id replaces the Id generated for the new person. This
                // keeps the same person's Id stable across imports.
                if (GuidEncoder.IsBase64GuidString(individualRecord.GetUniqueId()))
                    newPerson.Id = GuidEncoder.GetBase64StringFromNormalizedGuidString(individualRecord.GetUniqueId());

                // IsLoaded stays false while the name fields are filled and is set true once they
                // are all in place.
                var primaryName = new Name { IsInitialized = false, IsPrimary = true };
                GedcomTypeHelper.ParseGedcomName(getNameRecordKeyValueLine(individualID, 1), primaryName);
                primaryName.Prefix = getNameRecordKeyValueLine(individualID, 4);
                primaryName.Nickname = getNameRecordKeyValueLine(individualID, 7);
                primaryName.IsInitialized = true;
                newPerson.Names.Names.Add(primaryName);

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

                newPerson.LastSaved = individualRecord.GetLastChanged();

                var attributeDetails = getNameRecordKeyValueLine(individualID, 8);
                if (!string.IsNullOrWhiteSpace(attributeDetails))
                {
                    var attributeFact = new Fact { FactType = FactType.Attribute, Tag = "", IsPrimary = true };
                    attributeFact.Details = attributeDetails;
                    newPerson.Facts.Add(attributeFact);
                }

                newPerson.Birth.FactDate = ProcessDateIntoFactDate(individualRecord.BirthDate);
                newPerson.Birth.PlaceDetails.Description = individualRecord.BirthPlace;
                newPerson.Birth.Citations.Citations.Add(ProcessCitations(individualRecord.GetBirthCitation()));
                newPerson.Death.FactDate = ProcessDateIntoFactDate(individualRecord.DeathDate);
                newPerson.Death.PlaceDetails.Description = individualRecord.DeathPlace;
                newPerson.Death.Citations.Citations.Add(ProcessCitations(individualRecord.GetDeathCitation()));
                newPerson.Death.Cause = getNameRecordKeyValueLine(individualID, 9);

                // A death or a burial with any date, place or citation marks the person as not
                // living. Otherwise IsLiving is left untouched.
                if (HasFactAValue(individualRecord.DeathDate, individualRecord.DeathPlace, individualRecord.GetDeathCitation()) ||
                    HasFactAValue(individualRecord.GetBurialDate(), individualRecord.GetBurialPlace(), individualRecord.GetBurialCitation()))
                    newPerson.IsLiving = false;

                if (HasFactAValue(individualRecord.GetChristeningDate(), individualRecord.GetChristeningPlace(), individualRecord.GetChristeningCitation()))
                {
                    var christeningFact = new Fact { FactType = FactType.Individual, Tag = "", IsPrimary = true };
                    christeningFact.FactDate = ProcessDateIntoFactDate(individualRecord.GetChristeningDate());
                    christeningFact.PlaceDetails.Description = individualRecord.GetChristeningPlace();
                    christeningFact.Citations.Citations.Add(ProcessCitations(individualRecord.GetChristeningCitation()));
                    newPerson.Facts.Add(christeningFact);
                }

                if (HasFactAValue(individualRecord.GetBurialDate(), individualRecord.GetBurialPlace(), individualRecord.GetBurialCitation()))
                {
                    var burialFact = new Fact { FactType = FactType.Individual, Tag = "", IsPrimary = true };
                    burialFact.FactDate = ProcessDateIntoFactDate(individualRecord.GetBurialDate());
                    burialFact.PlaceDetails.Description = individualRecord.GetBurialPlace();
                    burialFact.Citations.Citations.Add(ProcessCitations(individualRecord.GetBurialCitation()));
                    newPerson.Facts.Add(burialFact);
                }

                if (HasFactAValue(individualRecord.GetEndowmentDate(), individualRecord.GetEndowmentTemple(), individualRecord.GetEndowmentCitation()))
                {
                    var endowmentFact = new LDSEndowmentFact { FactType = FactType.LDS, Tag = "", IsPrimary = true };
                    endowmentFact.FactDate = ProcessDateIntoFactDate(individualRecord.GetEndowmentDate());
                    endowmentFact.TempleCode = ConvertTempleCode(individualRecord.GetEndowmentTemple());
                    endowmentFact.EndowmentDateStatus = (LDSEndowmentDateStatus) ParseEnumValue(individualRecord.GetEndowmentDate().GetStatus(), LDSEndowmentDateStatus.Blank);
                    endowmentFact.Citations.Citations.Add(ProcessCitations(individualRecord.GetEndowmentCitation()));
                    newPerson.LDSFacts.Add(endowmentFact);
                }

                if (HasFactAValue(individualRecord.GetBaptismDate(), individualRecord.GetBaptismTemple(), individualRecord.GetBaptismCitation()))
                {
                    var baptismFact = new LDSBaptismFact { FactType = FactType.LDS, Tag = "", IsPrimary = true };
                    baptismFact.FactDate = ProcessDateIntoFactDate(individualRecord.GetBaptismDate());
                    baptismFact.TempleCode = ConvertTempleCode(individualRecord.GetBaptismTemple());
                    // The raw temple text goes into the place description only when
                    // HasBaptismTemple is false. In that case the status is forced to Completed
                    // instead of being parsed from the date.
                    baptismFact.PlaceDetails.Description = !individualRecord.HasBaptismTemple() ? individualRecord.GetBaptismTemple() : string.Empty;
                    baptismFact.BaptismDateStatus = individualRecord.HasBaptismTemple()
                        ? (LDSBaptismDateStatus) ParseEnumValue(individualRecord.GetBaptismDate().GetStatus(), LDSBaptismDateStatus.Blank)
                        : LDSBaptismDateStatus.Completed;
                    baptismFact.Citations.Citations.Add(ProcessCitations(individualRecord.GetBaptismCitation()));
                    newPerson.LDSFacts.Add(baptismFact);
                }

                // Finds this person's events by rebuilding the Type + Id key used in
                // LoadFactTypes. The type is INDIVIDUALFACT and the owner is the positional
                // individualID.
                var factIds = lwd.Where(pair => pair.Value == OtherEventRecord.INDIVIDUALFACT + individualID)
                                 .Select(pair => pair.Key)
                                 .ToList();
                // The matched facts are split by type: LDS facts go to LDSFacts and all others go
                // to Facts.
                newPerson.Facts.AddRange(factIds.SelectMany(factId => facts.Where(fact => fact.Id == factId && fact.FactType != FactType.LDS)));
                newPerson.LDSFacts.AddRange(factIds.SelectMany(factId => facts.Where(fact => fact.Id == factId && fact.FactType == FactType.LDS)));

                newPerson.Story = new Story();
                newPerson.Story.ImportText = PrepareNote(individualRecord.Note).Text;
                AddMultimediaToObject(individualRecord.Multimedia, newPerson);
                newPerson.ContactAddress = ProcessAddress(individualRecord.GetAddress());
                newPerson.Citations.Citations.Add(ProcessCitations(individualRecord.Citation));
                // The person is mapped only after every skip, so people dropped by the gender
                // check are never in lwb.
                lwb.Add(individualID, newPerson.Id);
                ((DataCollection)lwf).PeopleCollection.Add(newPerson);
            }

            ((DataCollection)lwf).FamilyProperties.HomePersonId = lwb.ContainsKey(((HeaderRecord)lvl).GetBasePersonRecordId())
                                                              ? lwb[((HeaderRecord)lvl).GetBasePersonRecordId()]
                                                              : lwb.FirstOrDefault().Value;
            ((DataCollection)lwf).FamilyProperties.CurrentPersonId = ((DataCollection)lwf).FamilyProperties.HomePersonId;
        }

        /// <summary>
        /// Returns the Name of the name record stored under this person and line number. It gives
        /// null when there is no such record.
        /// </summary>
        private static string getNameRecordKeyValueLine(int individualId, int nameRecordId)
        {
            lvp.TryGetValue(System.Tuple.Create(individualId, nameRecordId), out var nameRecord);
            return nameRecord?.Name;
        }
    }
}

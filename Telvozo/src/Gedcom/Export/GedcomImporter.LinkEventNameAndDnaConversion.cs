/*
 * Converts parsed GEDCOM-file records (the Genealogy3.GedcomFile types) into the app's family-tree
 * objects: facts, citations, associations, names, places, DNA tests, addresses, privacy, sex and
 * quality values. ImportEvents, ImportNegatedEvents and ImportOrdinances build one Fact per source
 * record. They then hand nested data to ImportPlace, ImportCitations, ImportAssociations,
 * ImportFamilyLink and ImportMediaLinks, so citations and media at every level pass through the
 * same helpers. Source ids become app ids through static dictionaries such as MediaLookup,
 * TasksById, NoteTags, PersonTags and personIdMap, which are only read here and so must already
 * hold their mappings. Unrecognised enumerated text is reported and mapped to a fallback value
 * instead of throwing.
 */
using System;
using System.Linq;
using Telvozo.MyFamilyTree;
using CollectionUtilities;

namespace Gedcom.Export
{
    internal partial class GedcomImporter : Core.GedcomImporter<global::Core.Contexts.SpacedTextParser>
    {
        /// <summary>
        /// Helper function to add multimedia items and set photo/crest IDs for an individual.
        /// </summary>
        /// <param name="multimediaItems">The multimedia items to process.</param>
        /// <param name="targetCollection">The collection to add multimedia items to.</param>
        /// <param name="individual">The individual to set primary image/crest on (optional).</param>
        private static void ImportMediaLinks(
            System.Collections.Generic.IEnumerable<Genealogy3.GedcomFile.MultimediaLink> multimediaItems,
            Telvozo.MyFamilyTree.ObservableHashSet<string> targetCollection,
            Telvozo.MyFamilyTree.Person individual = null)
        {
            // Links are handled in input order. A link whose Href is not a key of MediaLookup is
            // skipped entirely, so its primary or crest flags are ignored as well.
            foreach (var multimediaLink in multimediaItems)
            {
                if (MediaLookup.TryGetValue(multimediaLink.Multimedia.Href, out string multimediaRef))
                {
                    // The link is added before the individual checks, so media on citations and
                    // facts are attached even though no individual is passed for them. A record
                    // with several files links each of them by the ids recorded when they were read.
                    targetCollection.Add(multimediaRef);
                    if (TasksById.TryGetValue(multimediaLink.Multimedia.Href, out var mediaRecord))
                        foreach (string fileId in mediaRecord.ParentIds)
                            targetCollection.Add(fileId);

                    // The packaged file is found by the mapped id. When no file has that id,
                    // multimediaItem is null, the Photo pattern test below fails, and no flags are
                    // applied even though the id was linked above.
                    var multimediaItem = ((Telvozo.MyFamilyTree.DataCollection)dataCollection).PackagedFileCollection.FirstOrDefault(i => i.Id == multimediaRef);
                    // Only callers that pass an individual get primary-image and crest handling.
                    // Citations and facts call this without one, so their media are only linked.
                    if (individual != null)
                    {
                        // Check if this photo is marked as primary/crest
                        if (multimediaItem is Photo photo && multimediaLink.Qualifiers.DateValue != null)
                        {
                            // A null or empty DateValue means no flags at all. Otherwise the text
                            // is read as a comma-separated list of flags.
                            var fileValue = multimediaLink.Qualifiers.DateValue;
                            if (!string.IsNullOrEmpty(fileValue))
                            {
                                // Each piece is trimmed before comparison, so "a, b" yields "a"
                                // and "b". One link may carry both flags, and a later link with
                                // the same flag overwrites the id set by an earlier one.
                                var fileValues = fileValue.Split(',');
                                foreach (var flag in fileValues)
                                {
                                    var trimmedFlag = flag?.Trim();
                                    // The static string.Equals(string, string) compares ordinally
                                    // and is case-sensitive, so a flag must match the localized
                                    // entry exactly apart from surrounding spaces.
                                    if (string.Equals(trimmedFlag, Localization3.StringTable.GetString(54068)))
                                    {
                                        // The primary image is set before the crop is checked. An
                                        // invalid or unreadable crop still leaves this photo
                                        // primary, with no new Face assigned.
                                        individual.PrimaryImageId = photo.Id;

                                        // Parse crop region if present
                                        if (multimediaLink.Left.HasValue || multimediaLink.Top.HasValue ||
                                            multimediaLink.Width.HasValue || multimediaLink.Height.HasValue)
                                        {
                                            // Dimensions are read from the photo's file on disk.
                                            // If either one comes back null, the crop is ignored
                                            // and HasFace and Face keep whatever values they had.
                                            var (photoWidth, photoHeight) = Imaging.ImageHelper.ReadImageDimensions(photo.FullyQualifiedPath);
                                            if (photoWidth.HasValue && photoHeight.HasValue)
                                            {
                                                // A missing Left or Top counts as 0, so the crop
                                                // starts at the photo's left or top edge.
                                                int left = multimediaLink.Left ?? 0;
                                                int top = multimediaLink.Top ?? 0;
                                                // Width and Height are the crop's sizes; a missing
                                                // one runs to the photo's right or bottom edge. For
                                                // example, Left 100 and no Width on a 1000-pixel
                                                // photo give a crop 900 pixels wide at x = 100.
                                                int cropWidth = multimediaLink.Width ?? photoWidth.Value - left;
                                                // For example, Top 50 with no Height on a
                                                // 600-pixel-high photo gives a crop 550 pixels high
                                                // starting at y = 50.
                                                int cropHeight = multimediaLink.Height ?? photoHeight.Value - top;

                                                // Validate the crop region is within photo bounds
                                                if (cropWidth > 0 && cropWidth <= photoWidth.Value - left &&
                                                    cropHeight > 0 && cropHeight <= photoHeight.Value - top &&
                                                    top < photoHeight.Value && left < photoWidth.Value)
                                                {
                                                    // A face box is set only when the crop fits inside
                                                    // the photo. On a 1000 by 800 photo, Left 100 with
                                                    // Width 950 is rejected because 950 exceeds the 900
                                                    // pixels left of x = 100.
                                                    individual.HasFace = true;
                                                    individual.Face = new FaceBox
                                                    {
                                                        X = left,
                                                        Y = top,
                                                        Width = cropWidth,
                                                        Height = cropHeight
                                                    };
                                                }
                                            }
                                        }
                                    }
                                    else if (string.Equals(trimmedFlag, Localization3.StringTable.GetString(54100)))
                                    {
                                        // The crest flag records only the photo id. Crop values on
                                        // the link are not used for it.
                                        individual.FamilyCrestId = photo.Id;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Helper function to import citations including all nested data,
        /// multimedia, and notes.
        /// </summary>
        /// <param name="citations">The citations from the source file.</param>
        /// <param name="targetCitations">The target citations collection to add to.</param>
        private static void ImportCitations(
            System.Collections.Generic.IEnumerable<Genealogy3.GedcomFile.Citation> citations,
            object targetCitations)
        {
            // Each source citation becomes one new Citation, appended in input order.
            // targetCitations must be a CitationCollection, or the final cast throws
            // InvalidCastException.
            foreach (var citationItem in citations)
            {
                // The source id is mapped through PersonTags. An id with no entry leaves Source
                // null instead of failing the import.
                var citation = new Citation
                {
                    Source = LookupIdOrNull(citationItem.Id, PersonTags),
                    Page = citationItem.Page
                };

                // The second item of each returned tuple goes to the matching Custom property,
                // next to the enum value.
                var (citationRole, customRole) = ParseRole(citationItem.Role);
                citation.Role = citationRole;
                citation.CustomRole = customRole;

                var (eventType, customEvent) = ReadEventType(citationItem.Event);
                citation.Event = eventType;
                citation.CustomEvent = customEvent;

                citation.CustomReference = citationItem.Reference;
                // ParseQuality reports unrecognised text and then yields Quality.Blank.
                citation.Quality = ParseQuality(citationItem.Quality);

                // Import nested citation data
                ReadFlatNotes(citationItem.Data.Citations, citation.ActualTexts);
                // No individual is passed, so media on a citation are only linked and never become
                // a primary image or crest.
                ImportMediaLinks(citationItem.Multimedia, citation.Multimedia);
                ReadNotes(citationItem.Notes, citation.Notes);
                // Inline notes and notes reached through Attribution go into the same collection,
                // inline ones first.
                ReadNotesByLink(citationItem.Attribution, citation.Notes);

                ((CitationCollection)targetCitations).Add(citation);
            }
        }

        /// <summary>
        /// Helper function to set Created date for an object.
        /// </summary>
        /// <param name="source">The source object holding the date.</param>
        /// <param name="target">The target object with Created property.</param>
        private static void ApplyCreatedDate(object source, object target)
        {
            // A missing or unparseable stamp becomes default(DateTime) through GetValueOrDefault,
            // not an error. The target must derive from ObjectBase for the cast to succeed.
            var created = GetSourceValue(source);
            ((ObjectBase)target).Created = DateParsing.DateParser.ParseDateTime((Genealogy3.GedcomFile.ChangeStamp)created).GetValueOrDefault();
        }

        /// <summary>
        /// Helper function to set the saved date and Notes for an object.
        /// </summary>
        /// <param name="source">The source record with the change date and notes.</param>
        /// <param name="target">The target object to set the date on.</param>
        /// <param name="notes">The notes collection to add to.</param>
        private static void ImportChangeRecord(object source, object target, object notes)
        {
            // Parsing follows the same rule as ApplyCreatedDate: an unparseable change stamp gives
            // default(DateTime) as the last-saved value.
            var changed = GetRecordValue(source);
            SetObjectLastSaved(target, DateParsing.DateParser.ParseDateTime((Genealogy3.GedcomFile.ChangeStamp)changed).GetValueOrDefault());
            // The source is cast to LineageInfo for its notes, so it must be one. Inline notes are
            // added before linked ones.
            ReadNotes(((Genealogy3.GedcomFile.LineageInfo)source).Notes, notes);
            ReadNotesByLink(((Genealogy3.GedcomFile.LineageInfo)source).Attribution, notes);
        }

        /// <summary>
        /// Helper function to set common address and contact fields for an address object.
        /// </summary>
        private static void ImportAddress(
            object srcAddress,
            System.Collections.Generic.List<string> phones,
            System.Collections.Generic.List<string> faxes,
            System.Collections.Generic.List<string> emails,
            System.Collections.Generic.List<string> website3s,
            object destAddress)
        {
            ((Telvozo.MyFamilyTree.Address)destAddress).Details = StringExtensions.StringHelpers.JoinDistinct(Localization3.StringTable.GetString(20150), new string[]
            {
                ((Genealogy3.GedcomFile.Address)srcAddress).Details,
                ((Genealogy3.GedcomFile.Address)srcAddress).Address1,
                ((Genealogy3.GedcomFile.Address)srcAddress).Address2,
                ((Genealogy3.GedcomFile.Address)srcAddress).City,
                ((Genealogy3.GedcomFile.Address)srcAddress).AddressType,
                ((Genealogy3.GedcomFile.Address)srcAddress).State,
                ((Genealogy3.GedcomFile.Address)srcAddress).Country,
                ((Genealogy3.GedcomFile.Address)srcAddress).PostalCode
            });

            ((Telvozo.MyFamilyTree.Address)destAddress).Phone = StringExtensions.StringHelpers.JoinNonBlank(Localization3.StringTable.GetString(20150), phones);
            ((Telvozo.MyFamilyTree.Address)destAddress).Fax = StringExtensions.StringHelpers.JoinNonBlank(Localization3.StringTable.GetString(20150), faxes);
            ((Telvozo.MyFamilyTree.Address)destAddress).Email = StringExtensions.StringHelpers.JoinNonBlank(Localization3.StringTable.GetString(20150), emails);
            ((Telvozo.MyFamilyTree.Address)destAddress).Website = StringExtensions.StringHelpers.JoinNonBlank(Localization3.StringTable.GetString(20150), website3s);
        }

        /// <summary>
        /// Helper function to add individual/family/place events to a collection.
        /// </summary>
        private static void ImportEvents(
            System.Collections.Generic.List<Genealogy3.GedcomFile.Event> sourceEvents,
            System.Collections.Generic.List<Fact> destEvents,
            string individualId = null,
            string spouseId = null)
        {
            // Each source event yields one Fact, appended to destEvents in input order. Nothing is
            // deduplicated.
            foreach (var ftmEvent in sourceEvents)
            {
                var fact = new Fact
                {
                    Tag = ftmEvent.Tag,
                    IsFamily = ftmEvent.IsFamily,
                };
                // Family events hold two ages, husband's then wife's, tagged with individualId and
                // spouseId. Both ids default to null, so callers that omit them get ages with no
                // person attached.
                if (ftmEvent.IsFamily)
                {
                    var husbandAge = App.Ages.AgeParser.Parse(ftmEvent.Husband);
                    husbandAge.PersonId = individualId;
                    fact.Ages.Add(husbandAge);

                    var wifeAge = App.Ages.AgeParser.Parse(ftmEvent.Wife);
                    wifeAge.PersonId = spouseId;
                    fact.Ages.Add(wifeAge);
                }
                else
                {
                    // Non-family events keep a single age in AgeAtEvent and add nothing to Ages.
                    fact.AgeAtEvent = App.Ages.AgeParser.Parse(ftmEvent.Age);
                }
                fact.TagType = ftmEvent.Type;
                fact.Details = ftmEvent.Value;
                fact.NumberDetails = ftmEvent.Number;
                // A plain date goes through ToCustomDate. ImportNegatedEvents uses
                // ImportCustomDate instead, which accepts only date periods.
                fact.FactDate = DateParsing.DateParser.ToCustomDate(ftmEvent.Date);
                // A new Place is built for every event, whatever the source place holds.
                fact.PlaceDetails = ImportPlace(ftmEvent.Place);
                fact.ResponsibleAgency = ftmEvent.ResponsibleAgency;
                fact.ReligiousAffiliation = ftmEvent.ReligiousAffiliation;
                fact.Cause = ftmEvent.Cause;
                // Privacy comes from the event's qualifiers. ImportPrivacy returns a default
                // Privacy when they carry no flag text.
                fact.Privacy = ImportPrivacy(ftmEvent.Qualifiers);
                // Every source reference is kept as a separate CustomUniqueId of kind Uid, in
                // input order.
                foreach (var customId in ftmEvent.SourceReferences)
                {
                    var customUniqueId = new CustomUniqueId { Id = customId, Kind = IdKind.Uid };
                    fact.CustomIds.Add(customUniqueId);
                }
                ImportAssociations(ftmEvent.Associations, fact.Associations);
                // The fact gets a family id only when the link owner is non-blank and known to
                // NoteTags.
                ImportFamilyLink(ftmEvent.Family, fact);
                // No individual is passed, so media on facts are linked but never marked primary
                // or crest.
                ImportMediaLinks(ftmEvent.Multimedia, fact.Multimedia);
                ReadNotes(ftmEvent.Notes, fact.Notes);
                ReadNotesByLink(ftmEvent.Attribution, fact.Notes);
                ImportCitations(ftmEvent.Citations, fact.Citations);
                // The four tag lists are passed by position as the phones, faxes, emails and
                // website3s of ImportAddress, which joins each list into one field.
                ImportAddress(ftmEvent.Address, ftmEvent.NameTags, ftmEvent.PlacePartsTags, ftmEvent.TitleTags, ftmEvent.PartialTags, fact.Address);

                // Visibility is set before the fact is added, so destEvents only receives facts
                // already marked visible.
                DistanceCalculators.FactValidator.IndicateFactVisibility(fact, true);
                destEvents.Add(fact);
            }
        }

        /// <summary>
        /// Helper function to add NotHappened entries to a Fact collection.
        /// </summary>
        private static void ImportNegatedEvents(
            System.Collections.Generic.List<Genealogy3.GedcomFile.FamilyEventRecord> sourceEvents,
            System.Collections.Generic.List<Fact> destEvents,
            string individualId = null,
            string spouseId = null)
        {
            // Each record becomes a fact flagged DidNotHappen. It keeps only tag, family flag,
            // period, notes and citations.
            foreach (var ftmEvent in sourceEvents)
            {
                // The tag is taken from Type.Text. ImportCustomDate keeps only FromOnly, ToOnly
                // and Span periods; any other date is reported and replaced by an empty
                // CustomDate.
                var fact = new Fact
                {
                    DidNotHappen = true,
                    IsFamily = ftmEvent.IsFamily,
                    Tag = ftmEvent.Type.Text,
                    FactDatePeriod = ImportCustomDate(ftmEvent.Date),
                };
                ReadNotes(ftmEvent.Notes, fact.Notes);
                ReadNotesByLink(ftmEvent.Attribution, fact.Notes);
                ImportCitations(ftmEvent.Citations, fact.Citations);

                // Negated facts are marked visible like ordinary events before they are added.
                DistanceCalculators.FactValidator.IndicateFactVisibility(fact, true);
                destEvents.Add(fact);
            }
        }

        /// <summary>
        /// Helper function to link a fact to its family record.
        /// </summary>
        private static void ImportFamilyLink(object familyLink, object fact)
        {
            // Returns early for a blank owner, so only a real owner string reaches the NoteTags
            // lookup.
            if (IsBlankString(GetLinkOwner(familyLink)))
            {
                return;
            }

            // An owner that NoteTags does not know leaves the fact's family id unchanged, without
            // reporting anything.
            if (NoteTags.TryGetValue((string)GetLinkOwner(familyLink), out string familyId))
            {
                SetFactFamilyId(fact, familyId);
            }
        }

        /// <summary>
        /// Helper function to add associations to a collection.
        /// </summary>
        private static void ImportAssociations(
            System.Collections.Generic.List<Genealogy3.GedcomFile.Association> sourceAssociations,
            Telvozo.MyFamilyTree.ObservableCollectionBase<Telvozo.MyFamilyTree.Association> destAssociations)
        {
            foreach (var associationItem in sourceAssociations)
            {
                var association = new Telvozo.MyFamilyTree.Association();
                // A non-blank Href takes precedence. If it is not in personIdMap, PersonId is null
                // and PersonName stays unset, because the Type branch is not tried. If both are
                // blank, neither is set.
                if (!string.IsNullOrWhiteSpace(associationItem.Person.Href))
                {
                    association.PersonId = LookupIdOrNull(associationItem.Person.Href, personIdMap);
                }
                else if (!string.IsNullOrWhiteSpace(associationItem.Person.Type))
                {
                    association.PersonName = associationItem.Person.Type;
                }

                // The role is split like a citation role: a known value plus custom text.
                var (associationRole, customRole) = ParseRole(associationItem.Role);
                association.Role = associationRole;
                association.CustomRole = customRole;

                ReadNotes(associationItem.Notes, association.Notes);
                ReadNotesByLink(associationItem.Attribution, association.Notes);
                // Citations inside an association use the same path as event citations, including
                // their notes and media.
                ImportCitations(associationItem.Citations, association.Citations);

                // Every source association is added, even one with neither a person id nor a name.
                destAssociations.Add(association);
            }
        }

        /// <summary>
        /// Helper function to add the mapped ids of linked records to a list.
        /// </summary>
        private static void ImportLinkIds(
            System.Collections.Generic.List<Genealogy3.GedcomFile.Link> links,
            System.Collections.Generic.IList<string> destIds,
            System.Collections.Generic.Dictionary<string, string> lookup)
        {
            foreach (var link in links)
            {
                // A null Href is looked up as the empty string, because Dictionary.TryGetValue
                // throws on a null key. Unmapped links are skipped, so destIds may end up shorter
                // than links, and duplicate ids are kept.
                if (lookup.TryGetValue(link.Href ?? string.Empty, out string id))
                {
                    destIds.Add(id);
                }
            }
        }

        /// <summary>
        /// Returns the mapped id of a linked record, or an empty string when unknown.
        /// </summary>
        private static string LookupLink(object link, System.Collections.Generic.Dictionary<string, string> lookup)
        {
            // Unlike LookupIdOrNull, an unknown or null Href gives string.Empty here, not null.
            if (lookup.TryGetValue(((Genealogy3.GedcomFile.Link)link).Href ?? string.Empty, out string id))
            {
                return id;
            }
            return string.Empty;
        }

        /// <summary>
        /// Helper function to add sealing (ordinance) entries to a Fact collection.
        /// </summary>
        private static void ImportOrdinances(
            System.Collections.Generic.List<Genealogy3.GedcomFile.OrdinanceEvent> sourceSealings,
            System.Collections.Generic.List<Fact> destSealings)
        {
            foreach (var sealing in sourceSealings)
            {
                // An unparseable status date becomes default(DateTime). The date status comes from
                // ClassifyLdsDateStatus applied to the status text.
                var fact = new Fact
                {
                    Tag = sealing.Tag,
                    IsFamily = sealing.IsFamily,
                    FactDate = DateParsing.DateParser.ToCustomDate(sealing.Date),
                    Temple = sealing.Temple,
                    PlaceDetails = ImportPlace(sealing.Place),
                    StatusDate = DateParsing.DateParser.ParseDateTime(sealing.StatusDate).GetValueOrDefault(),
                    DateStatus = ClassifyLdsDateStatus(sealing.Status),
                };

                // The family link is set after construction and only when the owner maps through
                // NoteTags.
                ImportFamilyLink(sealing.Family, fact);
                ReadNotes(sealing.Notes, fact.Notes);
                ReadNotesByLink(sealing.Attribution, fact.Notes);
                ImportCitations(sealing.Citations, fact.Citations);

                // Ordinance facts are marked visible before being appended in input order.
                DistanceCalculators.FactValidator.IndicateFactVisibility(fact, true);
                destSealings.Add(fact);
            }
        }

        /// <summary>
        /// Helper function to add name variants (including translations) to a name collection.
        /// </summary>
        private static void ImportNames(
            System.Collections.Generic.List<Genealogy3.GedcomFile.NameRecord> sourceNames,
            object destNames)
        {
            foreach (var nameItem in sourceNames)
            {
                // Given names, nicknames and the call name come from nameItem.Names. Surnames,
                // patronym and matronym come from nameItem.Structured.
                var name = new Name();
                SplitPersonNames(nameItem.Names, out string givenNames, out string nickNames, out string callName);
                SplitEventNames(nameItem.Structured, out string surnames, out string patronym, out string matronym);
                var (nameType, customNameType) = ParseNameType(nameItem.Type);
                name.NameType = nameType;
                name.CustomNameType = customNameType;
                // The localized format receives the given names, the U+2005 four-per-em space
                // character and the nicknames as arguments, using the invariant culture. Trim then
                // removes any whitespace at either end of the result.
                name.Names = string.Format(System.Globalization.CultureInfo.InvariantCulture, Localization3.StringTable.GetString(56512), givenNames, '\u2005', nickNames).Trim();
                name.CallName = callName;
                name.Prefix = JoinNames(nameItem.Prefixes);
                name.Suffix = JoinNames(nameItem.Suffixes);
                name.SurnamePrefix = JoinNames(nameItem.Proper);
                name.Surname = surnames;
                name.Matronymic = matronym;
                name.Patronymic = patronym;
                name.Nickname = JoinNames(nameItem.NickNames);
                // ImportedTranslations is set on every imported name, even one whose Full list is
                // empty.
                name.ImportedTranslations = true;
                // Each translation copies only the Name text of each part into its lists, keeping
                // the source order.
                foreach (var nameTranslation in nameItem.Full)
                {
                    var name2 = new NameTranslation
                    {
                        Name = nameTranslation.Name,
                        Language = nameTranslation.Language,
                    };
                    name2.Prefixes.AddRange(nameTranslation.Prefixes.Select(i => i.Name));
                    name2.Names.AddRange(nameTranslation.Names.Select(i => i.Name));
                    name2.Nicknames.AddRange(nameTranslation.NickNames.Select(i => i.Name));
                    name2.SurnamePrefixes.AddRange(nameTranslation.Proper.Select(i => i.Name));
                    name2.Surnames.AddRange(nameTranslation.Structured.Select(i => i.Name));
                    name2.Suffixes.AddRange(nameTranslation.Suffixes.Select(i => i.Name));
                    name.Translations.Add(name2);
                }

                ((NameCollection)destNames).Add(name);
            }

            // When nothing was added, an empty placeholder name is inserted, so the collection
            // never ends up empty and First below cannot throw.
            if (!((NameCollection)destNames).Names.Any())
            {
                // Add default empty name if no names exist
                ((NameCollection)destNames).Add(new Name(string.Empty, string.Empty, false));
            }

            // Mark first name as primary
            ((NameCollection)destNames).Names.First().IsPrimary = true;
        }

        /// <summary>
        /// Helper function to add DNA tests (YDNA, AtDNA, MtDNA) to a biology structure.
        /// </summary>
        private static void ImportDnaTests(
            System.Collections.Generic.List<Genealogy3.GedcomFile.DnaResult> ydnaTests,
            System.Collections.Generic.List<Genealogy3.GedcomFile.DnaResult> atdnaTests,
            System.Collections.Generic.List<Genealogy3.GedcomFile.DnaResult> mtdnaTests,
            object biology)
        {
            // Add Y-DNA tests
            foreach (var ydna in ydnaTests)
            {
                // Y-DNA tests are added first, then mtDNA, then atDNA, each kind in source order.
                // The biology object is cast to Biology at each add.
                var dnaTest = new YDNA
                {
                    Description = ydna.Description,
                    Name = ydna.Name,
                    Haplogroup = ydna.Haplogroup
                };
                ReadNotes(ydna.Notes, dnaTest.Notes);

                // Y-DNA markers are copied field by field. SNPs keep RSID, position and genotype,
                // and STRs keep marker and repeat count.
                foreach (var snp in ydna.SNPs)
                {
                    var snpEntry = new YDNASNP();
                    snpEntry.RSID = snp.RSID;
                    snpEntry.Position = snp.Position;
                    snpEntry.Genotype = snp.Genotype;
                    dnaTest.SNPs.Add(snpEntry);
                }

                foreach (var str in ydna.STRs)
                {
                    var strEntry = new YDNASTR();
                    strEntry.Marker = str.Marker;
                    strEntry.Repeats = str.Repeats;
                    dnaTest.STRs.Add(strEntry);
                }

                ((Biology)biology).YDNA.Add(dnaTest);
            }

            // Add mtDNA tests
            foreach (var mtdna in mtdnaTests)
            {
                var dnaTest = new MtDNA
                {
                    Description = mtdna.Description,
                    Name = mtdna.Name,
                    Haplogroup = mtdna.Haplogroup,
                    FullSequence = mtdna.FullSequence,
                    ReferenceSample = mtdna.ReferenceSample
                };
                ReadNotes(mtdna.Notes, dnaTest.Notes);

                // mtDNA SNPs carry only a Difference value, unlike the Y-DNA and atDNA SNP
                // entries.
                foreach (var snp in mtdna.SNPs)
                {
                    var snpEntry = new MtDNASNP();
                    snpEntry.Difference = snp.Difference;
                    dnaTest.SNPs.Add(snpEntry);
                }

                ((Biology)biology).MtDNA.Add(dnaTest);
            }

            // Add atDNA (autosomal DNA) tests
            foreach (var atdna in atdnaTests)
            {
                var dnaTest = new AtDNA
                {
                    Description = atdna.Description,
                    Name = atdna.Name
                };
                ReadNotes(atdna.Notes, dnaTest.Notes);

                // atDNA SNPs also record the chromosome, which the Y-DNA SNP entries do not.
                foreach (var snp in atdna.SNPs)
                {
                    var snpEntry = new AtDNASNP();
                    snpEntry.RSID = snp.RSID;
                    snpEntry.Chromosome = snp.Chromosome;
                    snpEntry.Position = snp.Position;
                    snpEntry.Genotype = snp.Genotype;
                    dnaTest.SNPs.Add(snpEntry);
                }

                foreach (var str in atdna.STRs)
                {
                    var strEntry = new AtDNASTR();
                    strEntry.Marker = str.Marker;
                    strEntry.Repeats = str.Repeats;
                    dnaTest.STRs.Add(strEntry);
                }

                ((Biology)biology).AtDNA.Add(dnaTest);
            }
        }

        /// <summary>
        /// Builds a new Place from the source place: description, coordinates, format and language
        /// first, then translations, notes and custom ids. The source must be a
        /// Genealogy3.GedcomFile.Place for the casts below to succeed.
        /// </summary>
        private static Place ImportPlace(object sourcePlace)
        {
            var place = new Place();

            SetPlaceDescription(place, GetPlaceName(sourcePlace));
            SetPlaceLatitude(place, GetPlaceLatitude(sourcePlace));
            SetPlaceLongitude(place, GetPlaceLongitude(sourcePlace));
            SetPlaceFormat(place, GetPlaceParts(sourcePlace));
            place.Language = (string)GetPlaceLanguage(sourcePlace);

            // Each language-tagged value becomes one PlaceTranslation, in source order.
            foreach (var translation in ((Genealogy3.GedcomFile.Place)sourcePlace).ValueLanguageTag)
            {
                var placeTranslation = new PlaceTranslation
                {
                    Description = (string)GetNameRecordName(translation),
                    Language = (string)GetNameRecordLanguage(translation)
                };
                place.Translations.Add(placeTranslation);
            }

            ReadNotes(((Genealogy3.GedcomFile.Place)sourcePlace).Notes, GetPlaceNotes(place));
            ReadNotesByLink(((Genealogy3.GedcomFile.Place)sourcePlace).Attribution, GetPlaceNotes(place));
            // Custom ids are read from the place's BranchStatus entries into place.CustomIds.
            ReadCustomIds(((Genealogy3.GedcomFile.Place)sourcePlace).BranchStatus, place.CustomIds);

            return place;
        }

        /// <summary>
        /// Converts a date period into the app's CustomDate model; unsupported
        /// descriptors are reported and yield an empty date.
        /// </summary>
        private static Telvozo.MyFamilyTree.CustomDate ImportCustomDate(object srcDate)
        {
            // Only period descriptors are accepted. For example, a Span date is returned as
            // converted, while a single exact date falls to the default branch.
            var date = (Telvozo.MyFamilyTree.CustomDate)GetTaskDateText(srcDate);
            var dateDescriptor = date.DateDescriptor;

            switch (dateDescriptor)
            {
                case DateDescriptor.FromOnly:
                case DateDescriptor.ToOnly:
                case DateDescriptor.Span:
                    return date;
                default:
                    // An unsupported descriptor is reported with the source position and text, and
                    // a fresh empty CustomDate is returned instead of the converted one.
                    ReportInvalidDatePeriod(GetDateTicks(srcDate), GetDateValue(srcDate));
                    return new Telvozo.MyFamilyTree.CustomDate();
            }
        }

        /// <summary>
        /// Returns the mapped id, or a new unique id when the key is unknown.
        /// </summary>
        private static string LookupOrUnknown(object id, System.Collections.Generic.Dictionary<string, string> lookup)
        {
            // A null id is looked up as the empty string. An unknown key yields a new id on every
            // call, and that id is not stored, so two calls with the same unknown key return
            // different ids.
            if (!lookup.TryGetValue((string)(id ?? string.Empty), out var guid))
            {
                return AppEnvironment.GuidEncoder.NewGuidString();
            }
            return guid;
        }

        /// <summary>
        /// Returns the mapped id, or null when the key is unknown.
        /// </summary>
        private static string LookupIdOrNull(object id, System.Collections.Generic.Dictionary<string, string> lookup)
        {
            // Returns null on a miss. Callers such as ImportAssociations rely on this to leave a
            // reference empty.
            if (lookup.TryGetValue((string)(id ?? string.Empty), out var guid))
            {
                return guid;
            }
            return null;
        }

        /// <summary>
        /// Maps privacy settings to app's Privacy type.
        /// Flags is a comma separated text, combine individual privacy fields.
        /// </summary>
        private static Telvozo.MyFamilyTree.Privacy ImportPrivacy(object srcPrivacy)
        {
            var ftPrivacy = new Telvozo.MyFamilyTree.Privacy();
            // With no flag text, a default Privacy is returned and nothing is reported.
            if (GetMediaItems(srcPrivacy) == null)
            {
                return ftPrivacy;
            }

            // The text is split on commas and each piece is trimmed. Flags add up, so "a, b" can
            // set both private and read-only.
            var items = (string[])SplitText(GetMediaItems(srcPrivacy), new char[] { ',' });
            for (var index = 0; index < items.Length; index++)
            {
                var item = items[index];
                var flag = item == null ? null : (string)TrimText(item);

                // Either of two localized entries marks the item private.
                if (AreStringsEqual(flag, LookupByIndex(44092)) || AreStringsEqual(flag, LookupByIndex(44110)))
                {
                    SetPrivacyIsPrivate(ftPrivacy, true);
                }
                else if (AreStringsEqual(flag, Localization3.StringTable.GetString(44138)))
                {
                    SetPrivacyIsReadOnly(ftPrivacy, true);
                }
                else
                {
                    // An unrecognised piece is reported as it was before trimming, and the
                    // remaining pieces are still processed.
                    ReportInvalidEnumeration(GetMediaTicks(srcPrivacy), item);
                }
            }

            return ftPrivacy;
        }

        /// <summary>
        /// Maps sex (gender) values to the Sex enum; unknown values are reported.
        /// </summary>
        private static Telvozo.MyFamilyTree.Sex ParseSex(object srcSex)
        {
            // Values are checked in a fixed order: female, male, unknown, other. The first uses
            // the == operator, which for strings is an ordinal, case-sensitive comparison.
            var sex = ((Genealogy3.GedcomFile.ValueRecord)srcSex).Text;

            if (sex == (string)LookupByIndex(37224))
            {
                return Telvozo.MyFamilyTree.Sex.Female;
            }

            if (AreStringsEqual(sex, Localization3.StringTable.GetString(37218)))
            {
                return Telvozo.MyFamilyTree.Sex.Male;
            }

            if (AreStringsEqual(sex, LookupByIndex(37230)))
            {
                return Telvozo.MyFamilyTree.Sex.Unknown;
            }

            if (AreStringsEqual(sex, Localization3.StringTable.GetString(54240)))
            {
                return Telvozo.MyFamilyTree.Sex.Other;
            }

            // Unmatched text is reported, and the method returns Sex.NotYetKnown, which is
            // distinct from the explicit Unknown value.
            ReportInvalidEnumeration(GetNodeTicks(srcSex), GetNodeValue2(srcSex));
            return Telvozo.MyFamilyTree.Sex.NotYetKnown;
        }

        /// <summary>
        /// Maps quality ratings to the Quality enum.
        /// </summary>
        private static Telvozo.MyFamilyTree.Quality ParseQuality(object srcQuality)
        {
            // Text is checked against four localized ratings, from weak to excellent, and the
            // first match wins.
            var quality = (string)GetNodeValue2(srcQuality);

            if (AreStringsEqual(quality, LookupByIndex(19392)))
            {
                return Telvozo.MyFamilyTree.Quality.Weak;
            }

            if (AreStringsEqual(quality, LookupByIndex(43604)))
            {
                return Telvozo.MyFamilyTree.Quality.Satisfactory;
            }

            if (quality == Localization3.StringTable.GetString(44226))
            {
                return Telvozo.MyFamilyTree.Quality.Good;
            }

            if (AreStringsEqual(quality, Localization3.StringTable.GetString(44232)))
            {
                return Telvozo.MyFamilyTree.Quality.Excellent;
            }

            // An unmatched rating is reported with the record's Value passed as both arguments,
            // and the method returns Quality.Blank.
            ReportInvalidEnumeration(((Genealogy3.GedcomFile.ValueRecord)srcQuality).Value, ((Genealogy3.GedcomFile.ValueRecord)srcQuality).Value);
            return Telvozo.MyFamilyTree.Quality.Blank;
        }
    }
}

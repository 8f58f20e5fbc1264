/*
 * Builds family-tree records from the loaded source data: one primary author from the contact
 * record aabr, then repositories, sources and media files, each added to dataCollection.
 * Repositories, sources and media files are keyed by their 1-based position in their input lists,
 * counting skipped records, in aacl, aack and photoIdsByNumber. ImportSources reads aacl to attach
 * repository citations, so it only links repositories that ImportRepositories has already stored.
 * Packaged files that turn out to be photos are also passed to AddRecordWithDetails.
 */
using System.Collections.ObjectModel;

namespace App.Archive
{
    /// <summary>
    /// Implements the logic for converting from GEDCOM to the family tree structure.
    /// </summary>
    internal partial class ArchiveLoader
    {
        /// <summary>
        /// Imports the contact of the source file as an author. This automates the inserting the Author instance and
        /// parsing the common components such as name.
        /// </summary>
        private static void ImportAuthors()
        {
            // The author is marked primary, and its address is filled from aabr by joining the
            // address parts through JoinNonBlankValues, with resource string 20150 as the first
            // argument.
            var author = new Telvozo.MyFamilyTree.Author();
            SetAuthorIsPrimary(author, true);
            SetAuthorName(author, BuildNameFromParts(GetContactCode(aabr), ((Genealogy6.GedcomFile.ContactDetails)aabr).Surname, 0));
            ((Telvozo.MyFamilyTree.Address)GetAuthorAddress(author)).Details = StringExtensions.StringHelpers.JoinNonBlankValues(GetResourceString(20150), new string[] { (string)CreateRecordByCode(((Genealogy6.GedcomFile.ContactDetails)aabr).Address1), (string)CreateRecordByCode(GetAddress2Value(aabr)), GetText(((Genealogy6.GedcomFile.ContactDetails)aabr).GetCity()), GetText(GetAddressCodeA(aabr)) });
            ((Telvozo.MyFamilyTree.Address)GetAuthorAddress(author)).Phone = GetText(GetPhone(aabr));
            SetAddressEmail(GetAuthorAddress(author), CreateRecordByCode(GetEmail(aabr)));
            string afn = (string)CreateRecordByCode(GetAfnCode(aabr));
            // An ancestral file number is attached as a custom ID only when the contact has a
            // non-blank one; otherwise no custom ID is added here.
            if (!IsBlankText(afn))
            {
                var uniqueId = new Telvozo.MyFamilyTree.CustomUniqueId();
                SetUniqueIdValue(uniqueId, afn);
                uniqueId.Type = (string)GetResourceString(39072);
                SetUniqueIdKind(uniqueId, Telvozo.MyFamilyTree.IdKind.AncestralFileNumber);
                author.CustomIds.Add(uniqueId);
            }
            ((Collection<Telvozo.MyFamilyTree.Author>)GetAuthorCollection(dataCollection)).Add(author);
        }

        /// <summary>
        /// Adds the sources to the source collection.
        /// </summary>
        private static void ImportSources()
        {
            int number = 0;
            foreach (var record in aaby)
            {
                // number counts every record, including skipped ones, so aack keys are positions
                // in aaby: if the second record has the owner flag, the third record is still
                // stored under 3 and there is no entry for 2.
                ++number;
                // Records with the owner flag produce no source and no aack entry.
                if (HasOwnerFlag(record))
                {
                    continue;
                }
                var source = new Telvozo.MyFamilyTree.Source();
                // The source's object ID is stored under the record's position before the source
                // is filled in.
                aack.Add(number, (string)GetObjectId(source));
                SetSourceAuthor(source, GetText(GetAuthorCode(record)));
                SetSourceTitle(source, GetText(record.Title));
                SetSourcePublisher(source, CreateRecordByCode(record.Publisher));
                SetSourceAbbreviation(source, CreateRecordByCode(GetShortTitleCode(record)));
                source.ActualText = (Telvozo.MyFamilyTree.FlatNote)CreateBoxedEvent(GetActualText(record));
                AddNoteToCollection(GetSourceNotes(source), aael(GetComments(record)));
                string repo;
                // The repository code is looked up in aacl, which ImportRepositories fills; when
                // there is no match the source is still added, just without a repository citation.
                if (aacl.TryGetValue(GetRepositoryCode(record), out repo))
                {
                    var citation = new Telvozo.MyFamilyTree.SourceRepositoryCitation();
                    citation.Repository = repo;
                    SetCitationCallNumber(citation, CreateRecordByCode(record.CallNumber));
                    source.Repositories.Add(citation);
                }
                // SetEntryById is called for every source that is not skipped, with the record's
                // multimedia code and the source.
                SetEntryById(GetMultimediaCode(record), source);
                ((Telvozo.MyFamilyTree.DataCollection)dataCollection).SourceCollection.Add(source);
            }
        }

        /// <summary>
        /// Adds the repositories to the data collection.
        /// </summary>
        private static void ImportRepositories()
        {
            int number = 0;
            foreach (var record in contacts)
            {
                var repository = new Telvozo.MyFamilyTree.Repository();
                // Counting happens before the GetIsActive check, so skipped records still use up a
                // number and aacl keys stay equal to positions in contacts.
                ++number;
                if (record.GetIsActive())
                {
                    continue;
                }
                // Records for which GetIsActive returns true never reach this line, so they get no
                // aacl entry and no repository.
                aacl.Add(number, repository.Id);
                SetRepositoryTitle(repository, CreateRecordByCode(GetAddressName(record)));
                SetAddressDetails(GetRepositoryAddress(repository), StringExtensions.StringHelpers.JoinNonBlankValues(GetResourceString(20150), new string[] { (string)CreateRecordByCode(GetAddress1Value(record)), (string)CreateRecordByCode(record.Address2), (string)CreateRecordByCode(GetAddressCodeB(record)), GetText(record.GetPostalCode()) }));
                ((Telvozo.MyFamilyTree.Address)GetRepositoryAddress(repository)).Phone = (string)CreateRecordByCode(GetAddressPhone(record));
                ((Telvozo.MyFamilyTree.NoteCollection)GetRepositoryNotes(repository)).Add((Telvozo.MyFamilyTree.Note)CreateBoxedAddress(GetNoteCode(record)));
                ((Telvozo.MyFamilyTree.DataCollection)dataCollection).RepositoryCollection.Add(repository);
            }
        }

        /// <summary>
        /// Adds the media entries to the data collection.
        /// </summary>
        private static void ImportPhotos()
        {
            int number = 0;
            foreach (var media in groupEntries)
            {
                // number advances for every media entry, even when no packaged file is created, so
                // photoIdsByNumber keys are positions in groupEntries, with gaps for missing
                // files.
                ++number;
                Telvozo.MyFamilyTree.PackagedFile file = PackagedFileHelpers.PackagedFileUtil.CreatePackagedFile(GetText(media.FileName), dataCollection, aact, null, null);
                // When CreatePackagedFile returns null, no title, description or ID is stored, and
                // nothing is added to the collection.
                if (file != null)
                {
                    SetPropertiesTitle(GetPackagedFileProperties(file), GetText(GetMediaCaption(media)));
                    SetPropertiesDescription(GetPackagedFileProperties(file), GetFlatNoteText(CreateBoxedAddress(GetMediaDescription(media))));
                    photoIdsByNumber.Add(number, file.Id);
                    ((Telvozo.MyFamilyTree.DataCollection)dataCollection).PackagedFileCollection.Add(file);
                }
                // Only packaged files that are Photo instances get the extra details; a null file
                // gives a null cast and is skipped here too.
                var photo = (object)file as Telvozo.MyFamilyTree.Photo;
                if (photo != null)
                {
                    AddRecordWithDetails(photo, media.GetOrder6(), GetMediaCodeA(media), GetMediaCodeB(media), GetMediaCodeC(media), media.GetIsFlagged(), media.GetIsReady(), media.GetOrder4());
                }
            }
        }

        // Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
        internal static string GetResourceString(int id)
        {
            // Returns the StringTable entry for the id as is.
            return Localization3.StringTable.GetString(id);
        }
    }
}

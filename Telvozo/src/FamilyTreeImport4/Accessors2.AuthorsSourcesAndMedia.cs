/*
 * Turns parsed records into family-tree objects and adds them to the shared dataCollection.
 * Sources, repositories and media each walk their own record list and build one object per record.
 * Each of them maps the record's 1-based position to the new object's id in a shared dictionary,
 * so later steps can resolve references by position. ImportSources looks repositories up through
 * repositoryIds, so that map must be filled before sources are imported. ImportAuthors instead
 * builds a single author from the header held in currentRecord.
 */
using System;

namespace FamilyTreeImport4
{
    internal partial class Accessors2
    {
        /// <summary>
        /// Runs the import steps in this fixed order, and the family import always runs last.
        /// </summary>
        private static void ImportAll()
        {
            RunImportAuthors();
            RunImportMedia();
            RunImportRepositories();
            RunImportSources();
            RunImportPeople();
            ImportFamilies();
        }

        private static void ImportAuthors()
        {
            Telvozo.MyFamilyTree.Author author = new Telvozo.MyFamilyTree.Author();
            // The header yields exactly one author, and it is marked primary; the name is the
            // header first name and household surname joined by a separator text.
            SetAuthorIsPrimary(author, true);
            SetAuthorName(author, TrimEndChars(string.Join((string)GetText(19724), new string[] { ((HeaderRecord)currentRecord).GetFirstName(), (string)GetHouseholdSurname(currentRecord) }), Array.Empty<char>()));
            author.Address.Details = StringExtensions.StringHelpers.JoinNonBlankValues(GetText(20150), new string[] { (string)GetHouseholdAddress1(currentRecord), ((HeaderRecord)currentRecord).Address2, (string)GetHouseholdAddressLine3(currentRecord), (string)GetHouseholdCountry(currentRecord) });
            SetAddressPhone(author.Address, GetHouseholdPhone(currentRecord));
            SetAddressEmail(GetAuthorAddress(author), GetHouseholdEmail(currentRecord));
            // The custom id is attached only when the household AFN text is not blank, so an
            // author without one has no custom ids.
            if (!IsBlankText(GetHouseholdAfn(currentRecord)))
            {
                Telvozo.MyFamilyTree.CustomUniqueId customId = new Telvozo.MyFamilyTree.CustomUniqueId() { Id = ((HeaderRecord)currentRecord).AFN, Type = Localization3.StringTable.cwao(39072) };
                SetCustomUniqueIdKind(customId, Telvozo.MyFamilyTree.IdKind.AncestralFileNumber);
                author.CustomIds.Add(customId);
            }
            ((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Author>)GetAuthorCollection(dataCollection)).Add(author);
        }

        private static void ImportSources()
        {
            // Position counter shared by the map below; it counts every record, including skipped
            // ones.
            int index = 0;
            foreach (SourceRecord record in media)
            {
                Telvozo.MyFamilyTree.Source source = new Telvozo.MyFamilyTree.Source();
                // Incremented before the skip test so keys stay equal to record positions: if the
                // third record is skipped, the fourth is still stored under 4 and key 3 is simply
                // absent.
                index++;
                if (HasSourceFlag(record))
                {
                    continue;
                }
                // Dictionary.Add throws on a duplicate key; keys stay unique within one pass
                // because index rises each iteration.
                sourceIds.Add(index, (string)GetObjectBaseId(source));
                SetSourceTitle2(source, GetSourceTitle(record));
                SetSourcePublisher(source, GetSourceNames(record));
                SetSourceAuthor2(source, GetSourceAuthor(record));
                string repositoryName;
                // A source gets a repository citation only when its repository position was
                // imported; a skipped or missing repository leaves the source without one.
                if (repositoryIds.TryGetValue(GetCitationRepository(record), out repositoryName))
                {
                    Telvozo.MyFamilyTree.SourceRepositoryCitation citation = new Telvozo.MyFamilyTree.SourceRepositoryCitation();
                    SetCitationRepository(citation, repositoryName);
                    SetCitationCallNumber(citation, GetCitationCallNumber(record));
                    source.Repositories.Add(citation);
                }
                ((Telvozo.MyFamilyTree.DataCollection)dataCollection).SourceCollection.Add(source);
            }
        }

        private static void ImportRepositories()
        {
            int index = 0;
            foreach (RepositoryRecord record in contacts)
            {
                Telvozo.MyFamilyTree.Repository repository = new Telvozo.MyFamilyTree.Repository();
                // Counted before the skip test, for the same reason as in ImportSources.
                index++;
                if (HasRepositoryFlag(record))
                {
                    continue;
                }
                repositoryIds.Add(index, (string)GetObjectBaseId(repository));
                SetRepositoryTitle(repository, record.Name);
                repository.Address.Details = StringExtensions.StringHelpers.JoinNonBlankValues(Localization3.StringTable.cwao(20150), new string[] { (string)GetRepositoryAddress1(record), (string)GetRepositoryAddress2(record), (string)GetRepositoryNameA(record), (string)GetRepositoryNameB(record) });
                SetAddressPhone(GetRepositoryAddress(repository), record.Phone);
                ((Telvozo.MyFamilyTree.DataCollection)dataCollection).RepositoryCollection.Add(repository);
            }
        }

        private static void ImportMedia()
        {
            int index = 0;
            foreach (FileRecord file in files)
            {
                index++;
                // A null result means no packaged file could be created for this record; it is
                // skipped, but its position is still counted so later keys line up.
                Telvozo.MyFamilyTree.PackagedFile packagedFile = PackagedFileHelpers.PackagedFileUtil.CreatePackagedFile(GetText(new int?(file.FileName)), dataCollection, lines, null, null);
                if (packagedFile == null)
                {
                    continue;
                }
                packagedFile.Properties.Title = GetText(new int?(GetMediaCaption(file)));
                SetPackagedDescription(GetPackagedFileProperties(packagedFile), GetText(new int?(GetMediaDescription(file))));
                labelsByCode.Add(index, (string)GetObjectBaseId(packagedFile));
                ((Telvozo.MyFamilyTree.DataCollection)dataCollection).PackagedFileCollection.Add(packagedFile);
                // Only packaged files that are photos get the extra link and flag data applied.
                Telvozo.MyFamilyTree.Photo photo = (object)packagedFile as Telvozo.MyFamilyTree.Photo;
                if (photo != null)
                {
                    CallArhm(photo, GetMediaLinkA(file), GetMediaLinkB(file), GetMediaLinkC(file), file.GetPaddingTop(), GetMediaFlagA(file), GetMediaFlagB(file), GetMediaLinkD(file));
                }
            }
        }
    }
}

using System;
using System.Collections.ObjectModel;
using System.Linq;
using Telvozo.MyFamilyTree;

namespace Genealogy11
{
    partial class FamilyTreeLoader2
    {
		/// <summary>
		/// returns the text of the fact with the given owner and type
		/// </summary>
		private static string GetFactText(int owner, int type)
		{
			FactEntry fact;
			// look up the fact for the owner and type
			factIndex.TryGetValue(Tuple.Create(owner, type), out fact);
			if (fact != null && fact.Text != null) {
				return fact.Text;
			}
			return String.Empty;
		}

		/// <summary>
		/// returns the text mentioned in the specified owner, for the name type given
		/// </summary>
		private static string GetName(int owner, int type)
		{
			FamilyTreeLoader2.EventRecord2 textConverter;
			// look up the entry for the owner
			if (Events.TryGetValue(owner, out textConverter) && textConverter != null) {
				if (textConverter.Type == type) {
					return textConverter.Text ?? String.Empty;
				}
			}
			return String.Empty;
		}

		/// <summary>
		/// returns the text of the address entry with the given id
		/// </summary>
		/// <param name="id">Address id</param>
		/// <returns>Text</returns>
		private static string GetTextValue(int id) {
			FamilyTreeLoader2.AddressRecord textConverter;
			// look up the entry for the id
			if (Addresses.TryGetValue(id, out textConverter) && textConverter != null)
			{
				return textConverter.Text ?? String.Empty;
			}
			return String.Empty;
		}

		/// <summary>
		/// converts the data stored in the internal objects into the appropriate data objects.
		/// </summary>
		private static void BuildFamilyTree() {
			BuildAuthors();
			BuildMediaFiles();
            RunBuildRepositories();
            RunBuildSources();
            RunIndexFacts();
            ImportPeople();
            RunImportFamilies();
        }

        private static void IndexFacts()
        {
            factIndex = Places.Select(DateFilters.Selectors.Lookup).ToDictionary(DateFilters.Selectors.CreatePair, DateFilters.Selectors.PassThrough);
        }

		/// <summary>
		/// updates the author list
		/// </summary>
		private static void BuildAuthors()
		{
			Telvozo.MyFamilyTree.Author author;

			// create a new author for us
			author = new Telvozo.MyFamilyTree.Author();
			SetAuthorPrimary(author, true);

			// name the author
			SetAuthorName(author, GetAddressName(currentRecord));

			// copy over the address details
			SetAddressDetails(GetAuthorAddress(author), StringExtensions.StringHelpers.JoinNonBlankValues(Localization3.StringTable.cwao(20150), new string[]
			{
			    (string)GetAddressLine1(currentRecord),
			    (string)GetAddressLine2(currentRecord),
			    (string)GetAddressCode(currentRecord),
			    (string)GetAddressCity(currentRecord),
			    (string)GetAddressState(currentRecord)
			}));
			SetAddressPhone(GetAuthorAddress(author), GetAddressPhone(currentRecord));
			((Telvozo.MyFamilyTree.Address)GetAuthorAddress(author)).Email = ((FamilyTreeLoader2.ContactInfo)currentRecord).Email;

			// get any custom id that we have
			if (!IsWhiteSpaceOnly(GetAddressAfn(currentRecord))) {

				// create the custom id
				CustomUniqueId customId = new CustomUniqueId
				{
				    Id = (string)GetAddressAfn(currentRecord)
				};

				SetUniqueIdType(customId, GetCalendarItem(39072));
				SetUniqueIdKind(customId, IdKind.AncestralFileNumber);

				// add it to the author
				author.CustomIds.Add(customId);
			}

			// add the author to the list
			((Collection<Telvozo.MyFamilyTree.Author>)GetAuthorCollection(dataCollection)).Add(author);
		}

		/// <summary>
		/// produces the source array and associates each source with a number
		/// </summary>
		private static void BuildSources()
		{
			Telvozo.MyFamilyTree.Source source;
			Telvozo.MyFamilyTree.SourceRepositoryCitation repositoryCitation;
			string repositoryId;
			int index = 0;

			foreach (var sourceHolder in Sources) {

				// create a new source
				source = new Telvozo.MyFamilyTree.Source();
				index++;
				if (HasAuthor(sourceHolder))
					continue;

				// add the source id to the map table
				SourceTitles.Add(index, (string)GetObjectId(source));

				// copy over the data
				SetSourceAuthorName(source, GetSourceAuthor(sourceHolder));
				source.Title = (string)GetSourceTitle(sourceHolder);
				SetSourcePublisher(source, GetSourceCallValue(sourceHolder));
				// find the repository data - in the internal object, the data is just a reference number
				if (altStrings.TryGetValue(sourceHolder.Repository, out repositoryId)) {
					// create a source repository holder
					repositoryCitation = new Telvozo.MyFamilyTree.SourceRepositoryCitation();
					// associate it to the repository
					SetCitationRepository(repositoryCitation, repositoryId);
					SetCitationCallNumber(repositoryCitation, GetSourceCallNumber(sourceHolder));
					source.Repositories.Add(repositoryCitation);
				}

				SetGlobalValue(GetSourceMultimedia(sourceHolder), source);
				AddNoteToCollection(GetSourceNotes(source), LoadNote(GetSourceComments(sourceHolder)));
				SetSourceFlatNote(source, LoadFlatNote(sourceHolder.ActualText));

				// add the source to the collection
				((DataCollection)dataCollection).SourceCollection.Add(source);
			}
		}

		/// <summary>
		/// updates the repository data list
		/// </summary>
		private static void BuildRepositories()
		{
			Telvozo.MyFamilyTree.Repository repository;
			int index = 0;
			// pull in the repository list
            foreach (var holder in Repositories)
            {
                // create a repository
                repository = new Telvozo.MyFamilyTree.Repository();
                index++;
                if (HasRepositoryValue(holder))
                    continue;

                // build the list of repositories and their associated ids
                altStrings.Add(index, (string)GetObjectId(repository));
                repository.Title = (string)GetRepositoryName(holder);
                // pick up the address
                ((Telvozo.MyFamilyTree.Address)GetRepositoryAddress(repository)).Details = StringExtensions.StringHelpers.JoinNonBlankValues(Localization3.StringTable.cwao(20150), new string[]
                {
                    (string)GetRepositoryAddressLine1(holder),
                    holder.Address2,
                    (string)GetRepositoryAddressValue(holder),
                    (string)GetRepositoryAddressCode(holder)
                });
                ((Telvozo.MyFamilyTree.Address)GetRepositoryAddress(repository)).Phone = (string)GetRepositoryPhone(holder);

				// add the repository to the archive
				((DataCollection)dataCollection).RepositoryCollection.Add(repository);
			}
        }

		/// <summary>
		/// copies in the list of photos
		/// </summary>
		private static void BuildMediaFiles()
		{
			Telvozo.MyFamilyTree.PackagedFile packagedFile;
			Telvozo.MyFamilyTree.Photo photo;
			int fileId = 0;

			foreach (var holder in MediaRecords) {
				fileId++;
				packagedFile = PackagedFileHelpers.PackagedFileUtil.CreatePackagedFile(GetGlobalItem(GetMediaFileName(holder)), dataCollection, pendingNames, null, null);
				if (packagedFile != null) {
					SetPackagedTitle(packagedFile.Properties, GetGlobalItem(GetMediaCaption(holder)));
					SetPackagedDescription(GetPackagedProperties(packagedFile), GetGlobalItem(GetMediaDescription(holder)));

					// store the id in a map array
					MediaFiles.Add(fileId, (string)GetObjectId(packagedFile));

					// add to the archive package
					((DataCollection)dataCollection).PackagedFileCollection.Add(packagedFile);
				}

				// if it's a photo, set the display properties
				photo = packagedFile as Telvozo.MyFamilyTree.Photo;
				if (photo != null) {
                    ApplyFormatting(photo, holder.Offset, GetMediaHeightValue(holder), holder.Depth, GetMediaWidthValue(holder), IsMediaFlagSet(holder), IsMediaPrimary(holder), GetMediaLengthValue(holder));
				}
			}
		}

    }
}

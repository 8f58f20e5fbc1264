/*
 * Builds the pending DataCollection from record tables that have already been read. It adds the
 * primary author with an address, then repositories, tasks, packaged files, sources and people.
 * The shared dictionaries RecordKeys, RepositoryKeys, CitationKeys and SourceKeys map each input
 * key to the id of the new object. LoadAuthors looks its person key up in RecordKeys, so the home
 * and last-saved person are set only if LoadPeople has filled RecordKeys first.
 */
using System.Linq;


namespace FamilyTreeImport3
{
    /// <summary>
    ///   オブジェクトモデルを <seealso cref="Telvozo.MyFamilyTree.DataCollection"/> 形式に変換します。
    /// </summary>
    partial class FamilyTreeImporter
    {
        /// <summary>
        ///   作成者の情報を読み込みます。
        /// </summary>
        static private void LoadAuthors()
        {
            // Takes the first record in dataRecords that matches the HasFactFlagLoop predicate and
            // splits its text into key/value lines, from which each author field below is read by
            // a looked-up key.
            var values = pb.ConfigReader.SplitKeyValueLines((string)GetDataRec(System.Linq.Enumerable.FirstOrDefault(dataRecords.Values, DelegateCache.Instance.HasFactFlagLoop)), Localization3.StringTable.cwao(152858));
            var personKey = GetValueOrEmpty(values, LookupString(152892));
            var authorName = GetValueOrEmpty(values, LookupString(152916));
            var addressPart1 = GetValueOrEmpty(values, LookupString(152944));
            var addressPart2 = GetValueOrEmpty(values, LookupString(152974));
            var addressPart3 = GetValueOrEmpty(values, LookupString(153004));
            var phoneArea = GetValueOrEmpty(values, LookupString(153034));
            var phoneLocal = GetValueOrEmpty(values, LookupString(153064));
            var email = GetValueOrEmpty(values, LookupString(153102));
            var fax = GetValueOrEmpty(values, LookupString(153132));
            var website = GetValueOrEmpty(values, LookupString(153158));

            var author = new Telvozo.MyFamilyTree.Author();
            author.IsPrimary = true;
            SetAuthorName(author, authorName);
            var address = new Telvozo.MyFamilyTree.Address();
            // The three address parts are joined with the same separator that is later placed
            // between the two phone parts; the helper's name says blank parts are skipped.
            SetAddressDetails(address, StringExtensions.StringHelpers.JoinNonBlankValues((string)LookupString(20150), new[] { addressPart1, addressPart2, addressPart3 }));
            // Trim removes any whitespace left at the ends of the joined area and local numbers.
            address.Phone = ((string)ConcatThreeStrings(phoneArea, LookupString(20150), phoneLocal)).Trim();
            address.Email = email;
            SetAddressFax(address, fax);
            SetAddressWebsite(address, website);
            SetAuthorAddress(author, address);
            ((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Author>)GetAuthorCollection(pendingState)).Add(author);

            // The person key must parse as a long and already exist in RecordKeys; otherwise both
            // person ids keep their current values.
            if (long.TryParse(personKey, out var personIndex) && RecordKeys.TryGetValue(personIndex, out var personId))
            {
                // The same person id becomes both the last-saved person and the home person.
                SetLastSavedPersonId(GetFamilyProperties(pendingState), personId);
                SetHomePersonId(((Telvozo.MyFamilyTree.DataCollection)pendingState).FamilyProperties, personId);
            }
        }

        /// <summary>
        ///   リポジトリの情報を読み込みます。
        /// </summary>
        private static void LoadRepositories()
        {
            // Only address entries whose AddressType is 3 become repositories; the other address
            // entries are skipped.
            foreach (var entry in addresses)
                if (entry.Value.AddressType == 3L)
                {
                    var repository = (Telvozo.MyFamilyTree.Repository)GetDataValue(entry.Value);
                    ((Telvozo.MyFamilyTree.DataCollection)pendingState).RepositoryCollection.Add(repository);
                    // Maps the address id to the new repository id; Dictionary.Add throws if two
                    // repository addresses share an id.
                    RepositoryKeys.Add(GetAddressId(entry.Value), repository.Id);
                }
        }

        /// <summary>
        ///   タスクの情報を読み込みます。
        /// </summary>
        private static void LoadTasks()
        {
            foreach (var entry in Tasks)
            {
                var task = CreateTask(entry.Value);
                // A null or non-Task result from CreateTask is skipped, because the type test
                // fails for both.
                if (task is Telvozo.MyFamilyTree.Task)
                    ((Telvozo.MyFamilyTree.DataCollection)pendingState).TaskCollection.Add(task);
            }
        }

        /// <summary>
        ///   添付ファイルの情報を読み込みます。
        /// </summary>
        private static void LoadPackagedFiles()
        {
            // Media entries whose value does not convert to a PackagedFile are not added.
            foreach (var entry in media)
                if (GetNameValue(entry.Value) is Telvozo.MyFamilyTree.PackagedFile packagedFile)
                {
                    ((Telvozo.MyFamilyTree.DataCollection)pendingState).PackagedFileCollection.Add(packagedFile);
                    // Each key may appear only once in CitationKeys; Dictionary.Add throws on a duplicate
                    // key.
                    CitationKeys.Add(entry.Key, packagedFile.Id);
                }
        }

        /// <summary>
        ///   出典の情報を読み込みます。
        /// </summary>
        private static void LoadSources()
        {
            foreach (var entry in Sources)
            {
                // The direct cast throws InvalidCastException if the converted value is not a
                // Source.
                var source = (Telvozo.MyFamilyTree.Source)GetPlaceValue(entry.Value);
                ((Telvozo.MyFamilyTree.DataCollection)pendingState).SourceCollection.Add(source);
                SourceKeys.Add(entry.Key, (string)GetObjectId(source));
            }
        }

        /// <summary>
        ///   人物の情報を読み込みます。
        /// </summary>
        private static void LoadPeople()
        {
            foreach (var entry in persons)
            {
                // The first 32 characters of each person value are parsed as a GUID and stored as
                // a compact string; a repeated key makes Add throw.
                RecordKeys.Add(entry.Key, AppEnvironment.GuidEncoder.GuidToCompactString(ParseGuid(Substring5(GetPersonValue(entry.Value), 0, 32))));
            }
            // The second pass adds people without triggering updates; it relies on RecordKeys already
            // holding every person's id.
            foreach (var entry in persons)
            {
                var person = (Telvozo.MyFamilyTree.Person)GetTagValue(entry.Value);
                ((Telvozo.MyFamilyTree.DataCollection)pendingState).PeopleCollection.AddWithoutUpdate(person);
            }
        }
    }
}

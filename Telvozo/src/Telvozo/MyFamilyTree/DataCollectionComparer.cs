/*
 * Computes an order-insensitive hash of a whole DataCollection. Each member collection (sources,
 * people, authors, tasks, packaged files, repositories) is reduced to one value: every element is
 * hashed with a shared static comparer, those element hashes are sorted, and they are folded in
 * sequence. The family id and the family properties hash are folded in after the collection
 * values. The comparers are built once in the static constructor and reused by every call.
 */
using System.Collections.Generic;
using System.Linq;
using Comparers.Person;

namespace Telvozo.MyFamilyTree
{
    internal class DataCollectionComparer
    {
        private static readonly PersonComparer _personComparer;
        private static readonly SourceComparer _sourceComparer;
        private static readonly RepositoryComparer _repositoryComparer;
        private static readonly TaskComparer _taskComparer;
        private static readonly AuthorComparer _authorComparer;
        private static readonly PackagedFileComparer _packagedFileComparer;
        private static FamilyPropertiesComparer _familyPropertiesComparer;
        /// <summary>
        /// Element comparers are created once for the type. All of them except the family
        /// properties comparer are set to include ids, through either the constructor argument true
        /// or CheckId.
        /// </summary>
        static DataCollectionComparer()
        {
            _personComparer = new PersonComparer(true);
            _sourceComparer = new SourceComparer(true);
            _repositoryComparer = new RepositoryComparer { CheckId = true };
            _taskComparer = new TaskComparer { CheckId = true };
            _authorComparer = new AuthorComparer { CheckId = true };
            _packagedFileComparer = new PackagedFileComparer { CheckId = true };
            _familyPropertiesComparer = new FamilyPropertiesComparer();
        }

        /// <summary>Returns a hash code for this instance.</summary>
        public int GetHashCode(DataCollection x)
        {
            int hash = FNVHash.Offset;

            int hashSourceCollection = GetCollectionHashCode<Source>(x.SourceCollection, _sourceComparer);
            int hashPersonCollection = GetCollectionHashCode<Person>(x.PeopleCollection, _personComparer);
            int hashAuthorCollection = GetCollectionHashCode<Author>(x.AuthorCollection, _authorComparer);
            int hashTaskCollection = GetCollectionHashCode<Task>(x.TaskCollection, _taskComparer);
            int hashPackagedFiles = GetCollectionHashCode<PackagedFile>(x.PackagedFileCollection, _packagedFileComparer);
            int hashRepositoryCollection = GetCollectionHashCode<Repository>(x.RepositoryCollection, _repositoryComparer);
            // Null and empty FamilyId both contribute 0, so they hash alike.
            int hashFamilyId = string.IsNullOrEmpty(x.FamilyId) ? 0 : x.FamilyId.GetHashCode();

            FNVHash.Hash(ref hash, hashSourceCollection);
            FNVHash.Hash(ref hash, hashPersonCollection);
            FNVHash.Hash(ref hash, hashAuthorCollection);
            FNVHash.Hash(ref hash, hashTaskCollection);
            FNVHash.Hash(ref hash, hashPackagedFiles);
            FNVHash.Hash(ref hash, hashRepositoryCollection);
            FNVHash.Hash(ref hash, hashFamilyId);

            FNVHash.Hash(ref hash, _familyPropertiesComparer.GetHashCode(x.FamilyProperties));

            return hash;
        }

        /// <summary>
        /// Element hashes are sorted before folding, so two collections holding the same elements
        /// in different orders hash alike. Duplicates still count, because each element's hash is
        /// folded. An empty collection returns FNVHash.Offset unchanged.
        /// </summary>
        private static int GetCollectionHashCode<T>(IEnumerable<T> x, IEqualityComparer<T> comparer) where T : ObjectBase
        {
            int hash = FNVHash.Offset;

            // AsParallel computes element hashes concurrently, and OrderBy restores a
            // deterministic ascending order before the foreach consumes them.
            var sortedHashCodes = x.AsParallel().Select(comparer.GetHashCode).OrderBy(y => y);

            foreach (int cHash in sortedHashCodes)
            {
                FNVHash.Hash(ref hash, cHash);
            }

            return hash;
        }
    }
}

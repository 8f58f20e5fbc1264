/*
 * Computes one int fingerprint of a DataCollection by hashing its six record collections, its
 * family id and its properties, and folding the results together with Fnv1aHasher. Each collection
 * is first reduced to a single value that does not depend on the order of its records.
 */
using System.Collections.Generic;
using System.Linq;
using App.Hashing;
using Telvozo.MyFamilyTree;
using Comparers2;

namespace App.Logic
{
    internal class TreeStatistics
    {
        /// <summary>
        /// Starts from Fnv1aHasher.Offset and folds in eight values: six collection hashes, then
        /// the family id hash from StringComparers.Family, then the FamilyProperties hash. Each
        /// comparer's GetHashCode is applied to every record of its collection.
        /// </summary>
        public int Hashcode(DataCollection dataCollection)
        {
            int hashCode = Fnv1aHasher.Offset;

            Fnv1aHasher.Combine(ref hashCode, HashcodeFromCollection(dataCollection.SourceCollection, ComparerRegistry.GetSourceComparerChecked()));
            Fnv1aHasher.Combine(ref hashCode, HashcodeFromCollection(dataCollection.PeopleCollection, ComparerRegistry.GetPersonComparerChecked()));
            Fnv1aHasher.Combine(ref hashCode, HashcodeFromCollection(dataCollection.AuthorCollection, ComparerRegistry.GetAuthorComparerChecked()));
            Fnv1aHasher.Combine(ref hashCode, HashcodeFromCollection(dataCollection.TaskCollection, ComparerRegistry.GetTaskComparerChecked()));
            Fnv1aHasher.Combine(ref hashCode, HashcodeFromCollection(dataCollection.PackagedFileCollection, ComparerRegistry.GetPackagedFileComparerChecked()));
            Fnv1aHasher.Combine(ref hashCode, HashcodeFromCollection(dataCollection.RepositoryCollection, ComparerRegistry.GetPlaceComparerChecked()));
            Fnv1aHasher.Combine(ref hashCode, StringComparers.Family.GetHashCode(dataCollection.FamilyId));
            Fnv1aHasher.Combine(ref hashCode, ComparerRegistry.GetRepositoryComparer().GetHashCode(dataCollection.FamilyProperties));

            return hashCode;
        }

        /// <summary>
        /// Hashes items in parallel, then sorts the hashes ascending so that thread scheduling and
        /// enumeration order cannot change the result. For example, item hashes 7 and 3 are always
        /// combined as 3 then 7. An empty collection returns Offset, and duplicate items each add
        /// their own hash.
        /// </summary>
        private static int HashcodeFromCollection<T>(IEnumerable<T> collection, IEqualityComparer<T> comparer) where T : ObjectBase
        {
            int hashCode = Fnv1aHasher.Offset;

            foreach (int itemHash in collection.AsParallel().Select(item => comparer.GetHashCode(item)).OrderBy(value => value))
            {
                Fnv1aHasher.Combine(ref hashCode, itemHash);
            }

            return hashCode;
        }
    }
}

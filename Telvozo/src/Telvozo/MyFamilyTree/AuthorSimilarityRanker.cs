/*
 * Scores how closely two authors match for merging, where a lower rank means a closer match. Rank
 * 0 means the author comparer judges them equal, ranks 1 to 4 come from partial name and address
 * matches, and 10 means nothing matched. The first argument is always returned as the new item and
 * the second as the existing one.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    internal class AuthorSimilarityRanker : ISimilarity<Author>
    {
        private ObjectBaseComparer<Address> addressComparer;
        private ObjectBaseComparer<Author> authorComparer;

        public AuthorSimilarityRanker()
        {
            addressComparer = new global::Comparers.Address.AddressComparer();
            authorComparer = new AuthorComparer();
        }

        public MergeMatch GetMatchRank(Author a, Author b)
        {
            MergeMatch result = default(MergeMatch);
            // A full match skips the partial checks and returns rank 0 at once.
            if (authorComparer.Equals(a, b))
            {
                result.Rank = 0;
                result.NewItem = a;
                result.ExistingItem = b;
                return result;
            }

            bool nameMatchExact = a.Name.EqualsOrBothEmpty(b.Name, false);
            // This is the same name comparison with its flag set to true; only ranks 2 and 4 rely
            // on it.
            bool nameMatchFuzzy = a.Name.EqualsOrBothEmpty(b.Name, true);
            bool addressMatch = addressComparer.Equals(a.FullAddress, b.FullAddress);
            // Rank 10 is kept when no test holds. The chain takes the first rule that holds, so an
            // exact name with a matching address gives 1 even though the rule for rank 3 also
            // holds.
            int rank = 10;
            if (nameMatchExact & addressMatch)
                rank = 1;
            else if (nameMatchFuzzy & addressMatch)
                rank = 2;
            else if (nameMatchExact | addressMatch)
                rank = 3;
            else if (nameMatchFuzzy)
                rank = 4;

            result.Rank = rank;
            result.NewItem = a;
            result.ExistingItem = b;
            return result;
        }
    }
}

using Telvozo.MyFamilyTree;
using Matching2;

namespace FamilyTree.Merge
{
    internal class RepositoryMergeMatcher : GenericComparerBase<Repository>
    {
        /// <summary>
        /// IsSimilar() matches similar items
        /// </summary>
        /// <param name="newItem">the new item</param>
        /// <param name="existingItem">the existing item</param>
        /// <returns>the match with its rank and category</returns>
        public MergeMatch IsSimilar(Repository newItem, Repository existingItem)
        {
            if (Comparers2.ComparerRegistry.GetPlaceComparer().Equals(newItem, existingItem))
            {
                // Pairs the registry comparer calls equal get rank 0 and skip the field checks.
                MergeMatch equalResult = new MergeMatch() { Rank = 0 };
                equalResult.NewItem = newItem;
                equalResult.ExistingItem = existingItem;
                equalResult.Category = MatchCategory.Possible;
                return equalResult;
            }

            bool titleMatch = StringComparers.OrdIgnoreCase.Equals(newItem.Title, existingItem.Title);
            bool articlesMatch = StringComparers.Articles.Equals(newItem.Title, existingItem.Title);
            bool notesMatch = App.Comparers.ComparerRegistry.GetNoteComparer().Equals(newItem.Notes.Notes, existingItem.Notes.Notes);
            bool addressMatch = Comparers2.ComparerRegistry.GetNoteComparer().Equals(newItem.Address, existingItem.Address);

            // The checks run from strongest to weakest, so the first condition that holds decides it.
            // For example, a title and address match sets 1 and stops there.
            int rank = 10; //'similar'
            if (titleMatch && addressMatch || notesMatch && addressMatch)
                rank = 1; //'possible'
            // && binds tighter than ||, so this reads as title, or articles with address, or
            // articles with notes.
            else if (titleMatch || articlesMatch && addressMatch || articlesMatch && notesMatch)
                rank = 2;
            else if (articlesMatch || addressMatch)
                rank = 3;

            MergeMatch result = new MergeMatch();
            result.Rank = rank;
            result.NewItem = newItem;
            result.ExistingItem = existingItem;
            // Only a pair where no check held keeps rank 10 and is marked Similar; every other
            // pair is Possible.
            result.Category = rank == 10 ? MatchCategory.Similar : MatchCategory.Possible;
            return result;            
        }
    }
}

/*
 * Filters items to repository view models other than the one whose Id is set. It keeps them when
 * IsEmpty holds, or when the title or display title matches.
 */
using Telvozo.MyFamilyTree;

namespace Filters
{
    sealed class IdTitleFilter : Filter
    {
        string id;

        public string Id
        {
            get => id;

            set
            {
                id = value;
            }
        }

        public override bool FilterCallback(object item)
        {
            if (item is RepositoryViewModel repository)
            {
                Repository r = repository.Repository;
                if (r == null)
                    return false;

                // This test runs before the IsEmpty check, so the matching repository stays
                // excluded even when IsEmpty holds.
                if (r.Id == Id)
                    return false;

                if (IsEmpty)
                    return true;

                string repositoryTitle;

                repositoryTitle = repository.Title;

                if (MatchesSpelling(repositoryTitle))
                    return true;

                if (MatchesSpelling(repository.DisplayTitle))
                    return true;
            }

            // Items that are not repository view models are rejected.
            return false;
        }
    }
}

/*
 * Passes repository view models whose repository differs from the one with the Id set here and
 * whose title or display title matches the filter.
 */
using Telvozo.MyFamilyTree;

namespace Telvozo.Services
{
    sealed class OtherRepositoryFilter : Filter
    {
        public string Id
        {
            get;
            set;
        }

        public override bool FilterCallback(object config)
        {
            RepositoryViewModel _RepositoryViewModel = config as RepositoryViewModel;

            var repository = _RepositoryViewModel != null ? _RepositoryViewModel.Repository : null;
            // Items that aren't repository view models, or have no repository, never pass.
            if (repository == null)
                return false;
            if (_RepositoryViewModel.Repository.Id == Id)
                return false;

            // When IsEmpty holds, every remaining repository passes without text matching.
            if (IsEmpty)
                return true;
            if (Matches(_RepositoryViewModel.Title))
                return true;
            if (Matches(_RepositoryViewModel.DisplayTitle))
                return true;

            return false;
        }
    }
}

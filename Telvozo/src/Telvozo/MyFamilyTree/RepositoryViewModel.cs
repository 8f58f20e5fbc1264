namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A repository as the repository list shows and filters it; its fields are read from the
    /// repository.
    /// </summary>
    public class RepositoryViewModel : ViewModelBase
    {
        public RepositoryViewModel(Repository repository)
        {
            Repository = repository;
        }

        public Repository Repository { get; }

        public string Title => Repository.Title;

        /// <summary>The title's first line, or the no-title text.</summary>
        public string DisplayTitle => RepositoryHelper.DisplayTitle(Repository);
    }
}

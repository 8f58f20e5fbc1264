namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A source as the source list shows and filters it; its fields are read from the source.
    /// </summary>
    public class SourceViewModel : ViewModelBase
    {
        public SourceViewModel(Source source)
        {
            Source = source;
        }

        public Source Source { get; }

        public string Title => Source.Title;

        /// <summary>The title's first line, or the no-title text.</summary>
        public string DisplayTitle => SourceHelper.DisplayTitle(Source);
    }
}

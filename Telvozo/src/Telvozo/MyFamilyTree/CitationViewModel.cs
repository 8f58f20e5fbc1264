namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A citation as the citation list shows and filters it.
    /// </summary>
    public class CitationViewModel : ViewModelBase
    {
        public CitationViewModel(Citation citation)
        {
            Citation = citation;
        }

        public Citation Citation { get; }
    }
}

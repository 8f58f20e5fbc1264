namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Implemented by records that carry source citations.
    /// </summary>
    public interface ICitation
    {
        CitationCollection Citations { get; }
    }
}

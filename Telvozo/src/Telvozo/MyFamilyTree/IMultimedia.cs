namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Implemented by records that link multimedia files by their ids.
    /// </summary>
    public interface IMultimedia
    {
        ObservableHashSet<string> Multimedia { get; }
    }
}

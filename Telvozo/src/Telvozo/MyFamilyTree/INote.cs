namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Implemented by records that carry notes.
    /// </summary>
    public interface INote
    {
        NoteCollection Notes { get; }
    }
}

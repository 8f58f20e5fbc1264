namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The kind of record a merge match pairs, which decides how the match is shown.
    /// </summary>
    public enum MatchType
    {
        Person,
        Repository,
        Multimedia,
        Author,
        Source,
        Task
    }
}

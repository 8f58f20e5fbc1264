namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The kind of record on either end of a link entry: a person, one of their names or facts,
    /// an association, a couple, or a media file.
    /// </summary>
    public enum LinkElement
    {
        Person,
        Name,
        Fact,
        Association,
        SpouseLink,
        PackagedFile
    }
}

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// What a citation or a media file is linked to: a person, one of their names or facts, an
    /// association, a couple, or a media file.
    /// </summary>
    public enum LinkType
    {
        LinkPerson,
        LinkName,
        LinkFact,
        LinkAssociation,
        LinkRelationship,
        LinkPackagedFile
    }
}

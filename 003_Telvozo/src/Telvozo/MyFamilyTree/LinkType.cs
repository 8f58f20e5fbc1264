namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// What a citation link hangs from: the person, a name, a fact, an association, a spouse
    /// relationship or a packaged file. Each member is named as its display text in the
    /// resources; the citation list is sorted by it.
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

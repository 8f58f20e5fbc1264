namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// What a LinkViewModel points at; the citation list is ordered by it.
	/// </summary>
	public enum LinkType
	{
		LinkPerson = 0,
		LinkName = 1,
		LinkFact = 2,
		LinkAssociation = 3,
		LinkRelationship = 4,
		LinkPackagedFile = 5
	}
}

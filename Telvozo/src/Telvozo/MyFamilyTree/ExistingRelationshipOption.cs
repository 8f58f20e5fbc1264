namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// As what an existing person is linked to the current one.
	/// </summary>
	public enum ExistingRelationshipOption
	{
		Parent,
		SpousePartner,
		Child,
		Sibling
	}
}

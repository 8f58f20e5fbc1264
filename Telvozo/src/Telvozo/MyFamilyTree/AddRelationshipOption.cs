namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Which relative the add-relative command creates.
	/// </summary>
	public enum AddRelationshipOption
	{
		Father,
		Mother,
		Spouse,
		Child,
		Sibling
	}
}

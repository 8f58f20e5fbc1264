namespace Telvozo.MyFamilyTree
{
	public enum AssociationKind
	{
		Birth,
		Father,
		Mother
	}
}

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The column the kinship list report is sorted by (Settings.Reports_KinshipListColumnSortOrder),
	/// like the other list reports' column sorts: a person's sort name or display name, or the
	/// relationship.
	/// </summary>
	public enum KinshipListColumnSort
	{
		PersonSortName = 0,
		PersonDisplayName = 1,
		Relationship = 2
	}
}

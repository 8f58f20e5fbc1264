namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The column the kinship report's list is sorted by, as the settings keep it (0 by default).
	/// </summary>
	public enum KinshipListColumnSort
	{
	}
}

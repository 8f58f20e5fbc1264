namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Which parts of a name a view or report shows, and in what order.
	/// </summary>
	public enum NameTypeOption
	{
		Full,
		Short,
		FullNamesFullSurname,
		Sort,
		Chart,
		FamilyName,
		Enumerate,
		List,
		Drawing,
		GUI,
		ShortName,
		LongestNameForInitials,
		GivenName,
		GivenNameAndSurnameAtBirth,
		Surname,
		PrimaryName
	}
}

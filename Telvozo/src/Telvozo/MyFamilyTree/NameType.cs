using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The kind of a name. Stored by number: new kinds belong at the end.
	/// </summary>
	[Serializable]
	public enum NameType
	{
		Birth,
		Married,
		Maiden,
		Aka,
		Nick,
		Immigrant,
		FormerSurname,
		Professional,
		Religious,
		Custom
	}
}

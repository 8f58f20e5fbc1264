using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// How sure the link of a child to a family is; Blank when not stated.
	/// </summary>
	[Serializable]
	public enum FamilyChildStatus
	{
		Blank,
		Challenged,
		Disproven,
		Proven,
		Custom
	}
}

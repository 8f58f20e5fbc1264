using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Blank for an exact age; LessThan and GreaterThan for GEDCOM's &lt; and &gt;.
	/// </summary>
	[Serializable]
	public enum AgeAtEventPrefix
	{
		Blank,
		LessThan,
		GreaterThan,
		None
	}
}

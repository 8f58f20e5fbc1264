using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Stored by number: new colours belong before Unknown.
	/// </summary>
	[Serializable]
	public enum HairColor
	{
		Auburn,
		Unknown,
		NotYetKnown
	}
}

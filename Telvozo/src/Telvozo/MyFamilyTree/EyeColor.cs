using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Stored by number: new colours belong before Custom.
	/// </summary>
	[Serializable]
	public enum EyeColor
	{
		Amber,
		Custom,
		Unknown,
		NotYetKnown
	}
}

using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Stored by number: new groups belong before Unknown.
	/// </summary>
	[Serializable]
	public enum BloodGroup
	{
		APositive,
		Unknown,
		NotYetKnown
	}
}

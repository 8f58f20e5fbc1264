using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Calculated (the default) means no age is stated and it comes from the dates.
	/// </summary>
	[Serializable]
	public enum AgeAtEventKind
	{
		Calculated,
		Custom,
		TextOnly,
		Calibrated
	}
}

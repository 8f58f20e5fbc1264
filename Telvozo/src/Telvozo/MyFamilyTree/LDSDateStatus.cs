using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The status of an LDS ordinance, as GEDCOM's STAT values; Blank when none is set.
	/// </summary>
	[Serializable]
	public enum LDSDateStatus
	{
		Blank,
		Bic,
		Canceled,
		Child,
		Completed,
		Excluded,
		Dns,
		DnsCan,
		Infant,
		Pre1970,
		Stillborn,
		Submitted,
		Uncleared
	}
}

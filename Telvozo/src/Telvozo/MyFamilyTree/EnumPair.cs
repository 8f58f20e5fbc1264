using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A descriptor key and its localized text: Description keeps the raw key for matching,
	/// LocalizedDescription is shown.
	/// </summary>
	[Serializable]
	public struct EnumPair
	{
		public String Description { get; set; }

		public String LocalizedDescription { get; set; }
	}
}

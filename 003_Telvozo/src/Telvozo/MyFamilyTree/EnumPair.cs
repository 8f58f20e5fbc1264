using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A descriptor key and the text it is shown with.
	/// </summary>
	[Serializable]
	public struct EnumPair
	{
		public string Description { get; set; }

		public string LocalizedDescription { get; set; }
	}
}

using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// One difference of a mitochondrial sequence from the reference sample, with its region.
	/// </summary>
	[Serializable]
	public class MtDNASNP : ObjectBase
	{
		public string Difference { get; set; }
		public string Region { get; set; }
		public string Value { get; set; }
	}
}

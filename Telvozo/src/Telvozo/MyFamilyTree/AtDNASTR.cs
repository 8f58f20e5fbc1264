using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// One STR marker of a test and its number of repeats.
	/// </summary>
	[Serializable]
	public class AtDNASTR : ObjectBase
	{
		public string Marker { get; set; }
		public string Repeats { get; set; }
	}
}

using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A GEDCOM line the program does not read itself, kept as it came (level, tag and data) so
	/// that it can be written back on export.
	/// </summary>
	[Serializable]
	public class CustomTag : ObjectBase
	{
		public int Level { get; set; }
		public string Tag { get; set; }
		public string Data { get; set; }
	}
}

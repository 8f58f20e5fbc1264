using System;

namespace Telvozo.MyFamilyTree
{
	[Serializable]
	public enum NamePartOption
	{
		// No caller names a part option; the default value lets a name be written to the tree file.
		None
	}
}

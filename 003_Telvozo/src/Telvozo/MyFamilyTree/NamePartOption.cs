using System;

namespace Telvozo.MyFamilyTree
{
	[Serializable]
	public enum NamePartOption
	{
	}
}

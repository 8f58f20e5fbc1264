using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// One entry of an enum offered in a list: the member's name and the enum type, so the
	/// chosen name can be turned back into the value.
	/// </summary>
	public class EnumValuePair
	{
		public string Name { get; set; }

		public Type Type { get; set; }
	}
}

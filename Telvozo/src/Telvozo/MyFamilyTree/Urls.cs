/*
 * Holds the product's web address and a help page address built from it.
 */
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
	internal class Urls
	{
		internal const string MyFamilyTree = "https://vendor.example/myfamilytree/";
		internal const string MediaFailed = MyFamilyTree + "help/kb0001.htm";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Urls()
		{
		}
	}
}

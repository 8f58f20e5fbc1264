// Stand-in for the obfuscator's hidden-string lookup. It decodes nothing and holds no texts: every
// lookup returns the stable placeholder "s" + the number asked for (Get(20236) gives "s20236").
using System.Globalization;

namespace Telvozo.MyFamilyTree
{
	internal static class ProtectedStrings
	{
		internal static object Get(int id)
		{
			return "s" + id.ToString(CultureInfo.InvariantCulture);
		}
	}
}

// Stand-in for the obfuscator's hidden-string lookup used by FileConversions. The real table and
// its decoder are not part of the tree: this class decodes nothing and holds no texts. Every lookup
// returns the stable placeholder "s" + the number asked for.
using System.Globalization;

namespace vf
{
	internal static class cgl
	{
		internal static string bxef(int id)
		{
			return "s" + id.ToString(CultureInfo.InvariantCulture);
		}
	}
}

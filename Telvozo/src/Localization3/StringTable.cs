// Stand-in for the obfuscator's hidden-string table. The real table and its decoder are not part
// of the tree: this class decodes nothing and holds no texts. Every lookup returns the stable
// placeholder "s" + the number asked for (cwao(35176) gives "s35176").
using System.Globalization;

namespace Localization3
{
	internal static class StringTable
	{
		internal static string cwao(int id)
		{
			return "s" + id.ToString(CultureInfo.InvariantCulture);
		}

		internal static string Get(int id)
		{
			return cwao(id);
		}

		internal static string GetText(int id)
		{
			return cwao(id);
		}

		internal static string GetString(int id)
		{
			return cwao(id);
		}
	}
}

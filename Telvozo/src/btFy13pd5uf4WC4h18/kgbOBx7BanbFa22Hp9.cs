// Stand-in for the obfuscator's hidden-string lookups (the GetString, GetText and LookupString
// wrappers end here). The real table and its decoder are not part of the tree: this class decodes
// nothing and holds no texts. Every lookup returns the stable placeholder "s" + the number asked for.
using System.Globalization;

namespace btFy13pd5uf4WC4h18
{
	internal static class kgbOBx7BanbFa22Hp9
	{
		internal static string appo(int id)
		{
			return "s" + id.ToString(CultureInfo.InvariantCulture);
		}

		internal static string anqs(int id)
		{
			return appo(id);
		}

		internal static string aepv(int id)
		{
			return appo(id);
		}
	}
}

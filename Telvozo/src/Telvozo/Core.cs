// Stand-in for the obfuscator's hidden-string lookups used by Paf2 (Core.GetString) and Fhs
// (StringTable.Instance.GetString). The real table and its decoder are not part of the tree: this
// class decodes nothing and holds no texts. Every lookup returns the stable placeholder "s" + the
// number asked for.
using System.Globalization;

namespace Telvozo
{
    internal static class Core
    {
        internal static string GetString(int id)
        {
            return "s" + id.ToString(CultureInfo.InvariantCulture);
        }

        internal sealed class StringTable
        {
            internal static readonly StringTable Instance = new StringTable();

            private StringTable()
            {
            }

            internal string GetString(int id)
            {
                return Core.GetString(id);
            }
        }
    }
}

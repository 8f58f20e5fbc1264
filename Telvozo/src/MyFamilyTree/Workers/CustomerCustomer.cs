// Stand-in for the obfuscator's hidden-string lookup that the wrappers of this folder end in.
// The real table and its decoder are not part of the tree: this class decodes nothing and holds
// no texts. Every lookup returns the stable placeholder "s" + the number asked for.
using System.Globalization;

namespace MyFamilyTree.Workers
{
    internal static class CustomerCustomer
    {
        internal static object DeleteGenericInitializer(int id)
        {
            return "s" + id.ToString(CultureInfo.InvariantCulture);
        }
    }
}

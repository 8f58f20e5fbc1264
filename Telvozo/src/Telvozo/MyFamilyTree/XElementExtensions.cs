using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace Telvozo.MyFamilyTree
{
    internal static class XElementExtensions
    {
        /// <summary>
        /// Elements with an empty or whitespace
        /// namespace get it, while elements that already have one keep theirs.
        /// </summary>
        internal static void SetMissingNamespace(this XElement element, XNamespace namespaceToSet)
        {
            if (string.IsNullOrWhiteSpace(element.Name.NamespaceName))
                element.Name = namespaceToSet + element.Name.LocalName;

            // Recursion runs for every child, even when the parent already had a namespace.
            foreach (var e in element.Elements())
            {
                e.SetMissingNamespace(namespaceToSet);
            }
        }
    }
}

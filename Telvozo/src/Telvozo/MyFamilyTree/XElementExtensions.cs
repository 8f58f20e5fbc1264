using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace Telvozo.MyFamilyTree
{
    internal static class XElementExtensions
    {
        /// <summary>
        /// Despite the name, this adds the namespace: elements with an empty or whitespace
        /// namespace get it, while elements that already have one keep theirs.
        /// </summary>
        internal static void RemoveNamespace(this XElement element, XNamespace namespaceToRemove)
        {
            if (string.IsNullOrWhiteSpace(element.Name.NamespaceName))
                element.Name = namespaceToRemove + element.Name.LocalName;

            // Recursion runs for every child, even when the parent already had a namespace.
            foreach (var e in element.Elements())
            {
                e.RemoveNamespace(namespaceToRemove);
            }
        }
    }
}

/*
 * Walks an XElement tree depth-first and moves every element whose namespace is empty into the
 * namespace passed as col. Elements that already have a namespace keep it, and their children are
 * still visited.
 */
using System.Windows;
using System.Xml.Linq;

namespace MyFamilyTree.Messages
{
    internal static class XElementNamespaceExtensions
    {
        internal static void ApplyMissingNamespace(this object asset, object col)
        {
            // A whitespace-only namespace name also counts as blank, so an element named item ends
            // up as {col}item.
            if (IsBlank(GetNamespaceName(GetName(asset))))
            {
                SetName(asset, CombineName(col, GetLocalName(GetName(asset))));
            }
            foreach (XElement XEl in ((XElement)asset).Elements())
            {
                VisitChild(XEl, col);
            }
        }
 
        internal static object GetName(object a)
        {
            return ((XElement)a).Name;
        }

        internal static object GetNamespaceName(object a)
        {
            return ((XName)a).NamespaceName;
        }

        internal static bool IsBlank(object a)
        {
            return string.IsNullOrWhiteSpace((string)a);
        }

        internal static object GetLocalName(object a)
        {
            return ((XName)a).LocalName;
        }

        internal static object CombineName(object a, object b)
        {
            // The cast from object is a plain reference cast, so passing a string instead of an
            // XNamespace throws InvalidCastException.
            return (XNamespace)a + (string)b;
        }

        internal static void SetName(object a, object b)
        {
            ((XElement)a).Name = (XName)b;
        }

        internal static void VisitChild(object a, object b)
        {
            // Each nesting level adds one call to the stack.
            ApplyMissingNamespace(a, b);
        }
    }
}

/*
 * Gives every element in an XML tree that has no namespace the supplied namespace, keeping its
 * local name, then recurses into child elements. Elements that already have a namespace keep it,
 * but their children are still visited. Every value is passed as Object and each helper casts it
 * back to its LINQ to XML type, so a value of the wrong type throws InvalidCastException at that
 * cast.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace XmlNamespaces
{
    static class NamespaceRewriter
    {
        internal static void SetNamespaceRecursively(this Object element, Object ns)
        {
            // A null, empty or whitespace-only namespace counts as none, so under namespace urn:a
            // an element named item becomes {urn:a}item.
            if (IsBlank(GetNamespaceName(GetElementName(element))))
            {
                SetElementName(element, MakeQualifiedName(ns, GetLocalName(GetElementName(element))));
            }
            // Elements() returns only direct children; deeper levels are reached through
            // recursion.
            IEnumerator<XElement> children = ((XContainer)element).Elements().GetEnumerator();
            try
            {
                while (AdvanceEnumerator(children))
                {
                    ApplyNamespaceToChild(children.Current, ns);
                }
            }
            finally
            {
                if (children != null)
                {
                    // Disposing in finally releases the enumerator even when a nested call throws.
                    DisposeEnumerator(children);
                }
            }
        }

        internal static Object GetElementName(Object element)
        {
            return ((XElement)element).Name;
        }

        internal static Object GetNamespaceName(Object name)
        {
            return ((XName)name).NamespaceName;
        }

        internal static bool IsBlank(Object text)
        {
            return string.IsNullOrWhiteSpace((String)text);
        }

        internal static Object GetLocalName(Object name)
        {
            return ((XName)name).LocalName;
        }

        internal static Object MakeQualifiedName(Object ns, Object localName)
        {
            return (XNamespace)ns + (String)localName;
        }

        internal static void SetElementName(Object element, Object name)
        {
            ((XElement)element).Name = (XName)name;
        }

        internal static void ApplyNamespaceToChild(Object child, Object ns)
        {
            SetNamespaceRecursively(child, ns);
        }

        internal static bool AdvanceEnumerator(Object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).MoveNext();
        }

        internal static void DisposeEnumerator(Object enumerator)
        {
            ((IDisposable)enumerator).Dispose();
        }
    }
}

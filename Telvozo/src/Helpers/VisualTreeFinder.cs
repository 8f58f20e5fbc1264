/*
 * Searches a WPF visual tree for elements that match a test, either upward through
 * VisualTreeHelper.GetParent or downward through child indexes. Upward searches test the starting
 * element itself before its parents and return the first match or null. Downward searches never
 * test the starting element, only its descendants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Helpers
{
    internal static class VisualTreeFinder
    {
        internal static DependencyObject FindAncestor(object o, Func<DependencyObject, bool> condition)
        {
            // A null argument yields null, but a non-null object that is not a DependencyObject
            // makes this cast throw.
            DependencyObject s = (DependencyObject)o;
            while (s != null)
            {
                if (condition(s))
                {
                    return s;
                }
                s = VisualTreeHelper.GetParent(s);
            }
            return null;
        }

        internal static T FindAncestorOfType<T>(object o) where T : DependencyObject
        {
            // Requires the exact runtime type, so instances of classes derived from T are passed
            // over.
            return FindAncestor(o, obj => obj.GetType() == typeof(T)) as T;
        }

        internal static T FindAncestorOfTypeDirect<T>(object o) where T : DependencyObject
        {
            DependencyObject s = (DependencyObject)o;
            while (s != null)
            {
                // Unlike FindAncestorOfType, this also matches classes derived from T.
                if (s is T t)
                {
                    return t;
                }
                s = VisualTreeHelper.GetParent(s);
            }
            return null;
        }

        /// <summary>
        /// Yields matches lazily in depth-first preorder: each child, then its whole subtree,
        /// before its next sibling.
        /// </summary>
        internal static IEnumerable<DependencyObject> DescendantsWhere(object o, Func<DependencyObject, bool> condition)
        {
            var initial = (DependencyObject)o;
            if (initial != null)
            {
                for (Int32 i = 0; i < VisualTreeHelper.GetChildrenCount(initial); ++i)
                {
                    var child = VisualTreeHelper.GetChild(initial, i);

                    if (condition(child))
                    {
                        yield return child;
                    }

                    foreach (var current in DescendantsWhere(child, condition))
                    {
                        yield return current;
                    }
                }
            }
        }

        internal static IEnumerable<T> DescendantsOfType<T>(object o) where T : DependencyObject
        {
            // Derived types are excluded by the predicate, and OfType only converts the element
            // type.
            return DescendantsWhere(o, obj => obj.GetType() == typeof(T)).OfType<T>();
        }
    }
}

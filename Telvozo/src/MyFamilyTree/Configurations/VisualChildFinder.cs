/*
 * Walks a WPF visual tree depth-first from the given object and returns the first descendant of
 * type T. It returns null when the start object is null or nothing matches.
 */
using System.Windows;
using System.Windows.Media;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Configurations;

internal static class VisualChildFinder
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static T FindVisualChild<T>(object first) where T : DependencyObject
    {
        if (first == null)
            return null;

        for (var g = 0; g < VisualTreeHelper.GetChildrenCount((DependencyObject)first); ++g)
        {
            var child = VisualTreeHelper.GetChild((DependencyObject)first, g);
            // A child that is itself a T wins at once. Otherwise its subtree is searched fully
            // before the next sibling is checked.
            T dep = child as T ?? FindVisualChild<T>(child);

            if (dep != null)
            {
                return dep;
            }
        }

        return null;
    }
}

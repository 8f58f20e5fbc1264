/*
 * Searches a WPF visual tree depth-first for the first descendant of type T, testing each child
 * before its subtree. The starting object itself is never tested, and a null start yields null.
 */
using System.Windows;
using System.Windows.Media;

namespace Telvozo.MyFamilyTree
{
	internal static class UITreeHelper
	{
		internal static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject
		{
			if (null == obj)
			{
				return null;
			}

			for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
			{
				var child = VisualTreeHelper.GetChild(obj, i);
				var childItem = child as T ?? FindVisualChild<T>(child);
				if (null != childItem)
				{
					return childItem;
				}
			}

			return null;
		}
	}
}

/*
 * Turns on panel virtualization for a WPF element by reading two public static DependencyProperty
 * fields of VirtualizingPanel found by name through reflection. The first is set to true, the
 * second to an enum value parsed from a name. If either field is missing, it stops.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
	internal static class VirtualizationHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EnableVirtualization(object element)
		{
			// FlattenHierarchy includes static fields inherited from base classes.
			const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy;

			FieldInfo flagField = typeof(VirtualizingPanel).GetField(GetString(135894), flags);
			// Without the field, nothing is set.
			if (flagField == null)
				return;
			var flagProperty = (DependencyProperty)flagField.GetValue(null);
			((DependencyObject)element).SetValue(flagProperty, true);

			FieldInfo modeField = typeof(VirtualizingPanel).GetField(GetString(135966), flags);
			// If the mode field is missing, the flag set above is kept.
			if (modeField == null)
				return;
			// The value is parsed into the property's own enum type, so a name it lacks makes
			// Enum.Parse throw.
			var modeProperty = (DependencyProperty)modeField.GetValue(null);
			((DependencyObject)element).SetValue(modeProperty, Enum.Parse(modeProperty.PropertyType, GetString(136006)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetString(int id)
		{
			return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
		}
	}
}

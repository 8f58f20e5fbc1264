/*
 * Attaches a nullable bool that, when true, gives an element a colour-replace effect turning pure
 * red into a theme brush from application resources. The brush key and tolerance depend on the
 * current theme (HC1, HC2, HCBlack, HCWhite or Dyslexic). False, or any other theme, clears the
 * effect.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace Telvozo.Mocks
{
	/// <summary>
	/// Attached property that recolours the squiggle to suit the current theme
	/// </summary>
	internal class SpellCheckSquiggleEffect
	{
		/// <summary>
		/// The default is null, so the callback runs only once a value is set on the element.
		/// </summary>
		public static readonly DependencyProperty UseCustomSquiggleProperty = DependencyProperty.RegisterAttached("UseCustomSquiggle", typeof(bool?), typeof(SpellCheckSquiggleEffect),
			new FrameworkPropertyMetadata(null, OnUseCustomSquiggleChanged));

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool? GetUseCustomSquiggle(object obj)
		{
			return (bool?)((DependencyObject)obj).GetValue(UseCustomSquiggleProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetUseCustomSquiggle(object obj, bool? value)
		{
			((DependencyObject)obj).SetValue(UseCustomSquiggleProperty, value);
		}
		/// <summary>
		/// Handles user preference changes to whether the Custom Squiggle should be used
		/// </summary>
		/// <param name="element">The object that was changed.</param>
		/// <param name="args">Contains the new value</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void OnUseCustomSquiggleChanged(object element, DependencyPropertyChangedEventArgs args)
		{
			// When the value is reset to null, the method returns early and leaves any existing
			// effect in place.
			if (args.NewValue == null)
				return;

			System.Windows.Media.Effects.Effect effect = null;

			// False skips the switch, so effect stays null and the final assignment clears the
			// element's effect.
			if ((bool)args.NewValue)
			{
				// The theme is read only at the moment the property changes. A later theme switch
				// does not update elements unless the property changes again.
				switch (global::MyFamilyTree.Messages.AppThemeManager.CurrentTheme)
				{
					case global::Telvozo.MyFamilyTree.AppThemes.HC1:
					case global::Telvozo.MyFamilyTree.AppThemes.HC2:
					case global::Telvozo.MyFamilyTree.AppThemes.HCBlack:
						// If the resource is missing or is not a SolidColorBrush, the output falls
						// back to pure red, which equals the input colour. The replacement then
						// leaves the red unchanged.
						var obj = Application.Current.TryFindResource(global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(73548)) as System.Windows.Media.SolidColorBrush;
						System.Windows.Media.Color contrastColor = obj == null ? System.Windows.Media.Color.FromRgb(0xff, 0x00, 0x00) : obj.Color;
						effect = new global::Telvozo.Dispatcher.ColorReplaceEffect() { InputColor = System.Windows.Media.Color.FromRgb(0xff, 0x00, 0x00), OutputColor = contrastColor, Tolerance = 0.5f };
						break;
					case global::Telvozo.MyFamilyTree.AppThemes.HCWhite:
						var ws = Application.Current.TryFindResource(global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(73548)) as System.Windows.Media.SolidColorBrush;
						System.Windows.Media.Color whiteColor = ws == null ? System.Windows.Media.Color.FromRgb(0xff, 0x00, 0x00) : ws.Color;
						// HCWhite uses the same resource key as the other HC themes but a wider
						// tolerance of 0.7, against 0.5.
						effect = new global::Telvozo.Dispatcher.ColorReplaceEffect() { InputColor = System.Windows.Media.Color.FromRgb(0xff, 0x00, 0x00), OutputColor = whiteColor, Tolerance = 0.7f };
						break;
					case global::Telvozo.MyFamilyTree.AppThemes.Dyslexic:
						// Dyslexic uses a different resource key, with tolerance 0.6.
						var ws2 = Application.Current.TryFindResource(global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(73494)) as System.Windows.Media.SolidColorBrush;
						System.Windows.Media.Color ws1 = ws2 == null ? System.Windows.Media.Color.FromRgb(0xff, 0x00, 0x00) : ws2.Color;
						effect = new global::Telvozo.Dispatcher.ColorReplaceEffect() { InputColor = System.Windows.Media.Color.FromRgb(0xff, 0x00, 0x00), OutputColor = ws1, Tolerance = 0.6f };
						break;
					// Any other theme leaves effect null, so true behaves like false there.
					default:
						break;
				}
			}

			if (element is System.Windows.FrameworkElement frameworkElement)
				frameworkElement.Effect = effect;
		}
	}
}

/*
 * Maps a ColorFilters value, attached to any element, to a WPF shader effect and assigns it to
 * that element's Effect. Setting the property runs OnColorFilterChanged, which builds a fresh
 * effect for the chosen filter. The ColorTone case also reads hue, saturation and brightness from
 * application settings and turns them into a colour through AssetParameter.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace MyFamilyTree.Exceptions
{
	/// <summary>
	/// Attached property that applies a color filter effect to an element
	/// </summary>
	internal class ColorFilterBehavior
	{
		/// <summary>
		/// The default is None, so elements that never set the property get no effect. WPF calls
		/// the callback only when the value actually changes, so setting the same filter again does
		/// not rebuild the effect.
		/// </summary>
		public static readonly DependencyProperty ColorFilterProperty = DependencyProperty.RegisterAttached("ColorFilter", typeof(global::Telvozo.MyFamilyTree.ColorFilters), typeof(ColorFilterBehavior),
					new FrameworkPropertyMetadata(global::Telvozo.MyFamilyTree.ColorFilters.None, OnColorFilterChanged));

		/// <summary>
		/// Both accessors cast obj to DependencyObject, so passing any other object throws
		/// InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::Telvozo.MyFamilyTree.ColorFilters GetColorFilter(object obj)
		{
			return (global::Telvozo.MyFamilyTree.ColorFilters)((DependencyObject)obj).GetValue(ColorFilterBehavior.ColorFilterProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetColorFilter(object obj, global::Telvozo.MyFamilyTree.ColorFilters value)
		{
			((DependencyObject)obj).SetValue(ColorFilterBehavior.ColorFilterProperty, value);
		}
		/// <summary>
		/// Handles user preference changes to the color filter
		/// </summary>
		/// <param name="element">The object that was changed.</param>
		/// <param name="args">Contains the new value</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void OnColorFilterChanged(object element, DependencyPropertyChangedEventArgs args)
		{
			if (args.NewValue == null)
				return;

			// This stays null for None and for any unlisted value, so the final assignment removes
			// whatever effect the element already had.
			System.Windows.Media.Effects.Effect usage = null;

			switch ((global::Telvozo.MyFamilyTree.ColorFilters)args.NewValue)
			{
				case global::Telvozo.MyFamilyTree.ColorFilters.None:
					break;
				case global::Telvozo.MyFamilyTree.ColorFilters.Invert:
					usage = new global::MyFamilyTree.Serialization.InvertColorsEffect();
					break;
				case global::Telvozo.MyFamilyTree.ColorFilters.Greyscale:
					usage = new global::Telvozo.Listeners.ProcListener();
					break;
				case global::Telvozo.MyFamilyTree.ColorFilters.GreyscaleInvert:
					usage = new global::MyFamilyTree.Configurations.WatcherInitializer();
					break;
				case global::Telvozo.MyFamilyTree.ColorFilters.Protanopia:
					usage = new MyFamilyTree.Factories.ColorDeficiencyShaderEffect() { ColorDeficiency = global::Telvozo.Effects.ColorDeficiency.Protanopia };
					break;
				case global::Telvozo.MyFamilyTree.ColorFilters.Deuteranopia:
					usage = new MyFamilyTree.Factories.ColorDeficiencyShaderEffect() { ColorDeficiency = global::Telvozo.Effects.ColorDeficiency.Deuteranopia };
					break;
				case global::Telvozo.MyFamilyTree.ColorFilters.Tritanopia:
					usage = new MyFamilyTree.Factories.ColorDeficiencyShaderEffect() { ColorDeficiency = global::Telvozo.Effects.ColorDeficiency.Tritanopia };
					break;
				case global::Telvozo.MyFamilyTree.ColorFilters.BlueConeMonochromacy:
					usage = new MyFamilyTree.Factories.ColorDeficiencyShaderEffect() { ColorDeficiency = global::Telvozo.Effects.ColorDeficiency.BlueConeMonochromacy };
					break;
				case global::Telvozo.MyFamilyTree.ColorFilters.Achromatopsia:
					usage = new MyFamilyTree.Factories.ColorDeficiencyShaderEffect() { ColorDeficiency = global::Telvozo.Effects.ColorDeficiency.Achromatopsia };
					break;
				case global::Telvozo.MyFamilyTree.ColorFilters.ColorTone:
					// The settings are read only when the property changes. Later edits to hue,
					// saturation or brightness take effect only when this callback runs again, and
					// with ApplyColorFilter off, ColorTone clears the effect like None.
					var obj = global::Telvozo.MyFamilyTree.Properties.Settings.Default;
					if (obj.ApplyColorFilter)
						usage = new global::Telvozo.Listeners.ColorToneShaderEffect() { ToneColor = AssetParameter(255, obj.ColorHue, obj.ColorSaturation, obj.ColorBrightness) };
					else
						usage = null;

					break;
				default:
					break;
			}

			// An element that is not a FrameworkElement receives nothing. Each call creates a new
			// effect instance, so no instance is shared between elements.
			if (element is System.Windows.FrameworkElement frameworkElement)
				frameworkElement.Effect = usage;
		}

		/// <summary>
		/// Converts a hue, saturation and brightness into a color
		/// </summary>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Windows.Media.Color AssetParameter(int alpha, float hue, float saturation, float brightness)
		{
			// Saturation and brightness are treated as percentages and hue as degrees. Brightness
			// becomes 0–255 and saturation 0–1, and Convert.ToInt32 rounds half to even before
			// each byte cast.
			brightness = brightness / 100.0f * 255.0f;
			saturation /= 100.0f;
			byte Y = (byte)System.Convert.ToInt32(brightness);

			// Dividing by 60 splits the hue circle into six sectors, and F is the position within
			// the current sector, from 0 up to just under 1.
			var hValue = hue / 60.0f;
			var F = hValue - System.Math.Floor(hValue);

			var P = brightness * (1f - saturation);
			byte Z = (byte)System.Convert.ToInt32(P);
			var Q = brightness * (1.0 - F * saturation);
			byte W = (byte)System.Convert.ToInt32(Q);
			var T = brightness * (1.0 - (1.0 - F) * saturation);
			byte S = (byte)System.Convert.ToInt32(T);

			// The % 6 folds hue 360 (hValue 6) back to sector 0. A negative hue yields a negative
			// sector and falls to the default case.
			int hueSector = System.Convert.ToInt32(System.Math.Floor(hValue)) % 6;
			// For example, hue 120, saturation 100 and brightness 100 give Y=255, F=0, Z=0, W=255
			// and S=0. Sector 2 then returns (Z, Y, S), which is opaque green (0, 255, 0).
			switch (hueSector)
			{
				case 0:
					return System.Windows.Media.Color.FromArgb(255, Y, S, Z);
				case 1:
					return System.Windows.Media.Color.FromArgb(255, W, Y, Z);
				case 2:
					return System.Windows.Media.Color.FromArgb(255, Z, Y, S);
				case 3:
					return System.Windows.Media.Color.FromArgb(255, Z, W, Y);
				case 4:
					return System.Windows.Media.Color.FromArgb(255, S, Z, Y);
				default:
					return System.Windows.Media.Color.FromArgb(255, Y, Z, W);
			}
		}
	}
}

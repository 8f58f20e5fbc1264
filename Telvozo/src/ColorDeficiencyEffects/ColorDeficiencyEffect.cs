/*
 * Defines a WPF shader effect that chooses a color deficiency through an enum property. Changing
 * that enum converts it to a float and stores it in DeficiencyIndex, which is passed to
 * pixel-shader constant register c0. Input is sampler register s0.
 */
namespace ColorDeficiencyEffects
{
	using System;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Media;
	using System.Windows.Media.Effects;
	using Telvozo.Effects;

	using ShaderResources;

	internal sealed class ColorDeficiencyEffect : ShaderEffect
	{
		static ColorDeficiencyEffect()
		{
			InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(ColorDeficiencyEffect), 0);
			// The change callback runs only when the value actually changes, so DeficiencyIndex
			// keeps its own 0f default until ColorDeficiency is set to something different.
			ColorDeficiencyProperty = DependencyProperty.Register("ColorDeficiency", typeof(ColorDeficiency), typeof(ColorDeficiencyEffect), new UIPropertyMetadata(ColorDeficiency.Normal, ColorDeficiencyPropertyChanged));
			DeficiencyIndexProperty = DependencyProperty.Register("DeficiencyIndex", typeof(float), typeof(ColorDeficiencyEffect), new UIPropertyMetadata(0f, PixelShaderConstantCallback(0)));
		}

		public static readonly DependencyProperty InputProperty;
		public static readonly DependencyProperty ColorDeficiencyProperty;
		public static readonly DependencyProperty DeficiencyIndexProperty;

		[Browsable(false)]
		public Brush Input
		{
			get { return (Brush)GetValue(InputProperty); }
			set { SetValue(InputProperty, value); }
		}

		public ColorDeficiency ColorDeficiency
		{
			get { return (ColorDeficiency)GetValue(ColorDeficiencyProperty); }
			set { SetValue(ColorDeficiencyProperty, value); }
		}

		public Single DeficiencyIndex
		{
			get { return (Single)GetValue(DeficiencyIndexProperty); }
			set { SetValue(DeficiencyIndexProperty, value); }
		}

		/// <summary>
		/// Casts the enum to its underlying number, so a member whose value is 2 becomes 2f.
		/// Assigning DeficiencyIndex then pushes that number to the shader through its constant
		/// callback.
		/// </summary>
		private static void ColorDeficiencyPropertyChanged(Object d, DependencyPropertyChangedEventArgs e)
		{
			((ColorDeficiencyEffect)d).DeficiencyIndex = (Single)(ColorDeficiency)e.NewValue;
		}
	}
}

/*
 * Pairs the exposure.ps shader from the assembly's Shaders resources with an Input sampler in
 * register s0 and a ToneColor constant in register c0. ToneColor defaults to light yellow.
 */
namespace ToneEffects
{
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Media;
	using System.Windows.Media.Effects;

	using ShaderResources;

	internal sealed class ToneEffect : ShaderEffect
	{
		public ToneEffect()
		{
			PixelShader = new PixelShader()
				{
					UriSource = ShaderUris.CreatePackUri("exposure.ps")
				};
			// Calling UpdateShaderValue for each property after PixelShader is assigned hands the
			// current, possibly default, values to the new shader.
			UpdateShaderValue(InputProperty);
			UpdateShaderValue(ToneColorProperty);
		}

		public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(ToneEffect), 0);
		public static readonly DependencyProperty ToneColorProperty = DependencyProperty.Register("ToneColor", typeof(Color), typeof(ToneEffect), new UIPropertyMetadata(Colors.LightYellow, PixelShaderConstantCallback(0)));
		[Browsable(false)]
		public Brush Input
		{
			get { return (Brush)GetValue(InputProperty); }
			set { SetValue(InputProperty, value); }
		}

		public Color ToneColor
		{
			get { return (Color)GetValue(ToneColorProperty); }
			set { SetValue(ToneColorProperty, value); }
		}
	}
}

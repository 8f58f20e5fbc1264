/*
 * Applies the grayscale.ps pixel shader from the assembly's Shaders resources to the Input brush
 * in sampler register s0. FilterColor, which defaults to white, is passed to constant register c0.
 */
namespace FilterEffects
{
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Media;
	using System.Windows.Media.Effects;

	using ShaderResources;

	internal sealed class FilterColorEffect : ShaderEffect
	{
		public FilterColorEffect()
		{
			PixelShader = new PixelShader()
				{
					UriSource = ShaderUris.CreatePackUri("grayscale.ps")
				};
			// Pushing both values right after the PixelShader is assigned means the shader starts
			// with their defaults, even if neither property is ever set.
			UpdateShaderValue(FilterColorProperty);
			UpdateShaderValue(InputProperty);
		}

		public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(FilterColorEffect), 0);
		public static readonly DependencyProperty FilterColorProperty = DependencyProperty.Register("FilterColor", typeof(Color), typeof(FilterColorEffect), new UIPropertyMetadata(Colors.White, PixelShaderConstantCallback(0)));
		[Browsable(false)]
		public Brush Input
		{
			get { return (Brush)GetValue(InputProperty); }
			set { SetValue(InputProperty, value); }
		}

		public Color FilterColor
		{
			get { return (Color)GetValue(FilterColorProperty); }
			set { SetValue(FilterColorProperty, value); }
		}
	}
}

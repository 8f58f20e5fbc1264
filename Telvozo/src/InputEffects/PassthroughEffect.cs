/*
 * Wraps a pixel shader whose resource file name comes from a string-table lookup. Its only
 * parameter is the Input sampler in register s0.
 */
namespace InputEffects
{
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Media;
	using System.Windows.Media.Effects;

	using ShaderResources;

	internal sealed class PassthroughEffect : ShaderEffect
	{
		static PassthroughEffect()
		{
			InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(PassthroughEffect), 0);
		}

		public PassthroughEffect()
		{
			PixelShader = new PixelShader()
				{
					UriSource = ShaderUris.CreatePackUri(Localization3.StringTable.cwao(11362))
				};
			// Sends the Input sampler to the newly created shader once, so it is bound before
			// Input is ever assigned.
			UpdateShaderValue(InputProperty);
		}

		public static readonly DependencyProperty InputProperty;

		[Browsable(false)]
		public Brush Input
		{
			get { return (Brush)GetValue(InputProperty); }
			set { SetValue(InputProperty, value); }
		}
	}
}

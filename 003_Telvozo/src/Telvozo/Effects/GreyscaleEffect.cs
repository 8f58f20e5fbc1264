namespace Telvozo.Effects
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Effects;

    /// <summary>
    /// Renders the input in greyscale; all instances share one compiled pixel shader loaded from the effect
    /// library.
    /// </summary>
    public sealed class GreyscaleEffect : ShaderEffect
    {
        public static readonly DependencyProperty InputProperty;

        private static readonly PixelShader _pixelShader;

        static GreyscaleEffect()
        {
            _pixelShader = new PixelShader
            {
                UriSource = EffectLibrary.GetPackUri($"effects/{nameof(GreyscaleEffect)}.ps")
            };

            // Sampler register 0 is the implicit input brush, so WPF feeds the rendered element
            // here.
            InputProperty = RegisterPixelShaderSamplerProperty(nameof(Input), typeof(GreyscaleEffect), 0);
        }

        public GreyscaleEffect()
        {
            this.PixelShader = _pixelShader;

            this.UpdateShaderValue(InputProperty);
        }

        [Browsable(false)]
        public Brush Input
        {
            get => (Brush)this.GetValue(InputProperty);
            set => this.SetValue(InputProperty, value);
        }
    }
}

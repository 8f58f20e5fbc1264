namespace Telvozo.Effects
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Effects;

    /// <summary>
    /// Renders the input with its colours inverted; all instances share one compiled pixel shader loaded from the effect
    /// library.
    /// </summary>
    public sealed class InvertColorEffect : ShaderEffect
    {
        public static readonly DependencyProperty InputProperty;

        private static readonly PixelShader _pixelShader;

        static InvertColorEffect()
        {
            _pixelShader = new PixelShader
            {
                UriSource = EffectLibrary.GetPackUri($"effects/{nameof(InvertColorEffect)}.ps")
            };

            // Sampler register 0 is the implicit input brush, so WPF feeds the rendered element
            // here.
            InputProperty = RegisterPixelShaderSamplerProperty(nameof(Input), typeof(InvertColorEffect), 0);
        }

        public InvertColorEffect()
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

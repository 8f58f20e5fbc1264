namespace Telvozo.Effects
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Effects;

    /// <summary>
    /// An effect whose only input is the rendered element: all instances of <typeparamref name="T"/>
    /// share one compiled pixel shader, effects/&lt;T's name&gt;.ps, loaded from the effect library.
    /// </summary>
    public abstract class InputShaderEffect<T> : ShaderEffect where T : InputShaderEffect<T>
    {
        // Sampler register 0 is the implicit input brush, so WPF feeds the rendered element here.
        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty(nameof(Input), typeof(T), 0);

        private static readonly PixelShader _pixelShader = new PixelShader
        {
            UriSource = EffectLibrary.GetPackUri($"effects/{typeof(T).Name}.ps")
        };

        protected InputShaderEffect()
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

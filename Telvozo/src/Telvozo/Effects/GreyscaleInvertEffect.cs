/*
 * Wraps a compiled pixel shader as a WPF effect. The shader is loaded once for the type and shared
 * by every instance. FilterColor is fed to shader constant register 0, and Input is fed to sampler
 * register 0. Each constructor pushes both current values, so the shader starts with them.
 */
namespace Telvozo.Effects
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Effects;

    public sealed class GreyscaleInvertEffect : ShaderEffect
    {
        public static readonly DependencyProperty FilterColorProperty;

        public static readonly DependencyProperty InputProperty;

        private static readonly PixelShader _pixelShader;

        static GreyscaleInvertEffect()
        {
            // Built once in the static constructor, so all instances reuse this single PixelShader
            // object.
            _pixelShader = new PixelShader
            {
                UriSource = EffectLibrary.GetPackUri($"effects/{nameof(GreyscaleInvertEffect)}.ps")
            };

            FilterColorProperty = DependencyProperty.Register(nameof(FilterColor), typeof(Color), typeof(GreyscaleInvertEffect), new UIPropertyMetadata(Colors.White, PixelShaderConstantCallback(0)));
            InputProperty = RegisterPixelShaderSamplerProperty(nameof(Input), typeof(GreyscaleInvertEffect), 0);

        }

        public GreyscaleInvertEffect()
        {
            this.PixelShader = _pixelShader;

            // Sends the current values, including the white default, to the shader. The property
            // callbacks only fire when a value changes.
            this.UpdateShaderValue(FilterColorProperty);
            this.UpdateShaderValue(InputProperty);
        }

        public Color FilterColor
        {
            get => (Color)this.GetValue(FilterColorProperty);
            set => this.SetValue(FilterColorProperty, value);
        }

        [Browsable(false)]
        public Brush Input
        {
            get => (Brush)this.GetValue(InputProperty);
            set => this.SetValue(InputProperty, value);
        }
    }
}

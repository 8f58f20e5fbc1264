using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Telvozo.Effects
{
    /// <summary>
    /// Colorizes the input image using the specified color and the input image's luminosity.
    /// </summary>
    public sealed class ColorToneEffect : ShaderEffect
    {
        /// <summary>
        /// Identifies the <see cref="Input"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty InputProperty =
            RegisterPixelShaderSamplerProperty("Input", typeof(ColorToneEffect), 0);

        /// <summary>
        /// Identifies the <see cref="ToneColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ToneColorProperty =
            DependencyProperty.Register("ToneColor", typeof(Color), typeof(ColorToneEffect), new UIPropertyMetadata(Color.FromArgb(255, 255, 229, 128), PixelShaderConstantCallback(0)));

        /// <summary>
        /// One PixelShader is shared by every instance; the shader bytecode is loaded once per type
        /// rather than per effect.
        /// </summary>
        private static PixelShader pixelShader = new PixelShader();

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "pack://application:,,,/ URIs are not construction-safe.")]
        static ColorToneEffect()
        {
            // Assigning UriSource in the static constructor defers building the pack URI until the
            // type is first used, when the application's pack scheme is available.
            pixelShader.UriSource = EffectLibrary.GetPackUri("ColorToneEffect.cso");
        }

        /// <summary>
        /// Creates an instance of the <see cref="ColorToneEffect"/> class.
        /// </summary>
        public ColorToneEffect()
        {
            // The shader must be assigned before pushing values, so the registers below are filled
            // on the shader this effect uses.
            this.PixelShader = pixelShader;

            // The callbacks only fire on change, so defaults would never reach the shader
            // registers without these explicit pushes.
            this.UpdateShaderValue(InputProperty);
            // Pushes the default tone colour into register c0 at construction.
            this.UpdateShaderValue(ToneColorProperty);
        }

        /// <summary>
        /// The <see cref="Brush" /> object containing the texture to perform the effect on.
        /// </summary>
        [Browsable(false)]
        public Brush Input
        {
            get { return (Brush)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }

        /// <summary>
        /// The color to colorize the input.
        /// </summary>
        /// <value>The default is <see cref="Color.FromArgb(255, 255, 229, 128)" />.</value>
        public Color ToneColor
        {
            get { return (Color)GetValue(ToneColorProperty); }
            set { SetValue(ToneColorProperty, value); }
        }
    }
}

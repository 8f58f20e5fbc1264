using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Telvozo.Effects
{
    /// <summary>
    /// Converts one color to another in the input image.
    /// </summary>
    public sealed class SpellCheckColorCorrectionEffect : ShaderEffect
    {
        /// <summary>
        /// Identifies the <see cref="Input"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty InputProperty =
            RegisterPixelShaderSamplerProperty("Input", typeof(SpellCheckColorCorrectionEffect), 0);

        /// <summary>
        /// Identifies the <see cref="InputColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty InputColorProperty =
            DependencyProperty.Register("InputColor", typeof(Color), typeof(SpellCheckColorCorrectionEffect), new UIPropertyMetadata(Color.FromRgb(255, 0, 0), PixelShaderConstantCallback(0)));

        /// <summary>
        /// Identifies the <see cref="OutputColor"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OutputColorProperty =
            DependencyProperty.Register("OutputColor", typeof(Color), typeof(SpellCheckColorCorrectionEffect), new UIPropertyMetadata(Color.FromRgb(0, 0, 255), PixelShaderConstantCallback(1)));

        /// <summary>
        /// Identifies the <see cref="Tolerance"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ToleranceProperty =
            DependencyProperty.Register("Tolerance", typeof(float), typeof(SpellCheckColorCorrectionEffect), new UIPropertyMetadata(0.3f, PixelShaderConstantCallback(2)));

        /// <summary>
        /// Shared by all instances, so the compiled shader is loaded once for this type.
        /// </summary>
        private static PixelShader pixelShader = new PixelShader();

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "pack://application:,,,/ URIs are not construction-safe.")]
        static SpellCheckColorCorrectionEffect()
        {
            // Built in the static constructor because pack URIs cannot be created safely during
            // field initialisation.
            pixelShader.UriSource = EffectLibrary.GetPackUri("SpellCheckColorCorrectionEffect.cso");
        }

        /// <summary>
        /// Creates an instance of the <see cref="SpellCheckColorCorrectionEffect"/> class.
        /// </summary>
        public SpellCheckColorCorrectionEffect()
        {
            // Set first so the register updates that follow target this shader.
            this.PixelShader = pixelShader;

            // Each property is pushed explicitly; without these calls the shader would see zeroed
            // registers until a property changed.
            this.UpdateShaderValue(InputProperty);
            // InputColor maps to register c0, OutputColor to c1, Tolerance to c2; the register
            // numbers must match the compiled shader's constants.
            this.UpdateShaderValue(InputColorProperty);
            this.UpdateShaderValue(OutputColorProperty);
            // Tolerance is passed as a float into c2; the default is 0.3.
            this.UpdateShaderValue(ToleranceProperty);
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
        /// The input color to convert.
        /// </summary>
        /// <value>The default is <see cref="Color.FromRgb(255, 0, 0)" />, which is Red.</value>
        public Color InputColor
        {
            get { return (Color)GetValue(InputColorProperty); }
            set { SetValue(InputColorProperty, value); }
        }

        /// <summary>
        /// The output color to convert to.
        /// </summary>
        /// <value>The default is <see cref="Color.FromRgb(0, 0, 255)" />, which is Blue.</value>
        public Color OutputColor
        {
            get { return (Color)GetValue(OutputColorProperty); }
            set { SetValue(OutputColorProperty, value); }
        }

        /// <summary>
        /// The maximum distance between colors to convert.
        /// </summary>
        /// <value>The default value is 0.3.</value>
        public float Tolerance
        {
            get { return (float)GetValue(ToleranceProperty); }
            set { SetValue(ToleranceProperty, value); }
        }
    }
}

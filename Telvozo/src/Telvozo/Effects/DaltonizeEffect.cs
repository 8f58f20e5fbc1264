using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Telvozo.Effects
{
    /// <summary>
    /// Alters the color of the input according to the <see cref="ColorDeficiency"/> algorithm.
    /// </summary>
    public sealed class DaltonizeEffect : ShaderEffect
    {
        /// <summary>
        /// Identifies the <see cref="Input"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty InputProperty =
            RegisterPixelShaderSamplerProperty("Input", typeof(DaltonizeEffect), 0);

        /// <summary>
        /// Identifies the <see cref="ColorDeficiency"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColorDeficiencyProperty =
            DependencyProperty.Register("ColorDeficiency", typeof(ColorDeficiency), typeof(DaltonizeEffect), new UIPropertyMetadata(ColorDeficiency.Normal, OnColorDeficiencyChanged));

        /// <summary>
        /// Identifies the <see cref="DeficiencyIndex"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DeficiencyIndexProperty =
            DependencyProperty.Register("DeficiencyIndex", typeof(float), typeof(DaltonizeEffect), new UIPropertyMetadata(0f, PixelShaderConstantCallback(0)));

        /// <summary>
        /// One shader instance shared across all DaltonizeEffect objects.
        /// </summary>
        private static PixelShader pixelShader = new PixelShader();

        /// <summary>
        /// ColorDeficiency is not bound to a register itself; its enum value is copied into
        /// DeficiencyIndex, which is the only value sent to the shader.
        /// </summary>
        private static void OnColorDeficiencyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Unboxes to the enum, then converts through int to float, since the shader register
            // takes a float. For example, an enum value of 3 becomes 3.0f in c0.
            d.SetValue(DeficiencyIndexProperty, (float)(int)(ColorDeficiency)e.NewValue);
        }

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "pack://application:,,,/ URIs are not construction-safe.")]
        static DaltonizeEffect()
        {
            // Loaded here instead of inline because pack URIs are not safe to build during field
            // initialisation.
            pixelShader.UriSource = EffectLibrary.GetPackUri("DaltonizeEffect.cso");
        }

        /// <summary>
        /// Creates an instance of the <see cref="DaltonizeEffect"/> class.
        /// </summary>
        public DaltonizeEffect()
        {
            this.PixelShader = pixelShader;

            this.UpdateShaderValue(InputProperty);
            // Only DeficiencyIndex is pushed; ColorDeficiency reaches the shader only through its
            // change callback.
            this.UpdateShaderValue(DeficiencyIndexProperty);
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
        /// The type and severity of color deficiency to apply.
        /// </summary>
        public ColorDeficiency ColorDeficiency
        {
            get { return (ColorDeficiency)GetValue(ColorDeficiencyProperty); }
            set { SetValue(ColorDeficiencyProperty, value); }
        }

        /// <summary>
        /// The severity of the color deficiency.
        /// </summary>
        public float DeficiencyIndex
        {
            // Setting DeficiencyIndex directly updates c0 without changing ColorDeficiency, so the
            // two can differ.
            get { return (float)GetValue(DeficiencyIndexProperty); }
            set { SetValue(DeficiencyIndexProperty, value); }
        }
    }
}

/*
 * Defines a WPF pixel-shader effect driven by two colors and a tolerance. The static constructor
 * registers a sampler input and three dependency properties bound to shader constant registers c0,
 * c1 and c2. It then loads one PixelShader that every instance shares. Each constructor attaches
 * that shader and pushes all four current values. After that, any property change reaches the
 * shader through its constant callback.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Runtime.CompilerServices;
using MyFamilyTree.Classes;
using MyFamilyTree.Workers;
using Telvozo.Maps;
using Telvozo.Stubs;

namespace Telvozo.Dispatcher {
    internal sealed partial class ColorReplaceEffect : ShaderEffect {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ColorReplaceEffect() {
            ContextPublisherStub.VerifyFailureUtils();
            InputProperty = ShaderEffect.RegisterPixelShaderSamplerProperty((string)CustomerCustomer.DeleteGenericInitializer(8856), typeof(ColorReplaceEffect), 0);
            // InputColor defaults to pure red and maps to c0. WPF passes a Color to the register
            // as a four-component float value.
            InputColorProperty = DependencyProperty.Register((string)CustomerCustomer.DeleteGenericInitializer(8968), typeof(Color), typeof(ColorReplaceEffect), new UIPropertyMetadata(Color.FromRgb(255, 0, 0), PixelShaderConstantCallback(0)));
            // OutputColor defaults to pure blue and uses c1, so changing it rewrites only that
            // register.
            OutputColorProperty = DependencyProperty.Register((string)CustomerCustomer.DeleteGenericInitializer(8992), typeof(Color), typeof(ColorReplaceEffect), new UIPropertyMetadata(Color.FromRgb(0, 0, 255), PixelShaderConstantCallback(1)));
            // Tolerance defaults to 0.3 in c2. No coercion or validation callback is registered,
            // so any float, including a negative one, reaches the shader unchanged.
            ToleranceProperty = DependencyProperty.Register((string)CustomerCustomer.DeleteGenericInitializer(9018), typeof(float), typeof(ColorReplaceEffect), new UIPropertyMetadata(0.3f, PixelShaderConstantCallback(2)));
            Shader = new PixelShader();
            // Loading happens once per type, and because Shader is static, every
            // ColorReplaceEffect instance renders with the same PixelShader object.
            Shader.UriSource = ComponentResourceUri.MakePackUri(CustomerCustomer.DeleteGenericInitializer(9040));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ColorReplaceEffect() {
            ContextPublisherStub.VerifyFailureUtils();
            RateSupportedAlgo(this);
            // The shader must be attached before the UpdateShaderValue calls. Each call writes the
            // property's current value, whether default or set, into its register, which the
            // callbacks alone would not do for untouched defaults.
            PixelShader = Shader;
            UpdateShaderValue(InputProperty);
            UpdateShaderValue(InputColorProperty);
            UpdateShaderValue(OutputColorProperty);
            UpdateShaderValue(ToleranceProperty);
        }

        internal static void RateSupportedAlgo(object instance)
        {
        }

        [Browsable(false)]
        public Brush Input {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Brush)GetValue(InputProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(InputProperty, value); }
        }

        public Color InputColor {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Color)GetValue(InputColorProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(InputColorProperty, value); }
        }

        public Color OutputColor {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Color)GetValue(OutputColorProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(OutputColorProperty, value); }
        }

        public float Tolerance {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (float)GetValue(ToleranceProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(ToleranceProperty, value); }
        }

        private static Type ResolveType(int token) {
            return Type.GetTypeFromHandle(DispatcherStubMap.LoginFailureUtils(token));
        }

        public static readonly DependencyProperty InputProperty;
        public static readonly DependencyProperty InputColorProperty;
        public static readonly DependencyProperty OutputColorProperty;
        /// <summary>
        /// These three constant properties and the Input sampler are assigned only in the static
        /// constructor, which runs before any instance constructor reads them.
        /// </summary>
        public static readonly DependencyProperty ToleranceProperty;
        #region Initializers

        private static PixelShader Shader;
        #endregion
    }
}

/*
 * Defines a WPF pixel-shader effect whose only shader constant is a float derived from an enum
 * property. The static constructor registers the sampler input and two dependency properties, then
 * loads one PixelShader that every instance shares. Each instance attaches that shader and pushes
 * its current values. Setting ColorDeficiency fires a callback that writes the enum's integer
 * value into DeficiencyIndex, and that property's metadata copies it into shader register c0.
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

namespace MyFamilyTree.Factories {
    internal sealed partial class ColorDeficiencyShaderEffect : ShaderEffect {
        public Telvozo.Effects.ColorDeficiency ColorDeficiency {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Telvozo.Effects.ColorDeficiency)GetValue(ColorDeficiencyProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(ColorDeficiencyProperty, value); }
        }

        public float DeficiencyIndex {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (float)GetValue(DeficiencyIndexProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(DeficiencyIndexProperty, value); }
        }

        /// <summary>
        /// The boxed enum in NewValue is unboxed to its own type and then cast through int, because
        /// it cannot be unboxed straight to float. For example, a member with value 3 becomes 3f.
        /// Writing DeficiencyIndex directly skips this conversion, so the two properties can
        /// disagree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnColorDeficiencyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { d.SetValue(DeficiencyIndexProperty, (float)(int)(Telvozo.Effects.ColorDeficiency)e.NewValue); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ColorDeficiencyShaderEffect() {
            ContextPublisherStub.VerifyFailureUtils();
            // Sampler register 0 receives whatever brush is set as Input, which is normally the
            // rendered element when the effect is applied.
            InputProperty = ShaderEffect.RegisterPixelShaderSamplerProperty((string)CustomerCustomer.DeleteGenericInitializer(8856), typeof(ColorDeficiencyShaderEffect), 0);
            ColorDeficiencyProperty = DependencyProperty.Register((string)CustomerCustomer.DeleteGenericInitializer(9148), typeof(Telvozo.Effects.ColorDeficiency), typeof(ColorDeficiencyShaderEffect), new UIPropertyMetadata(Telvozo.Effects.ColorDeficiency.Normal, OnColorDeficiencyChanged));
            // The default is 0f. Property-changed callbacks do not fire for defaults, so
            // DeficiencyIndex stays 0f until ColorDeficiency is first set to a value other than
            // Normal.
            DeficiencyIndexProperty = DependencyProperty.Register((string)CustomerCustomer.DeleteGenericInitializer(9182), typeof(float), typeof(ColorDeficiencyShaderEffect), new UIPropertyMetadata(0f, PixelShaderConstantCallback(0)));
            Shader = new PixelShader();
            Shader.UriSource = ComponentResourceUri.MakePackUri(CustomerCustomer.DeleteGenericInitializer(9216));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ColorDeficiencyShaderEffect() {
            ContextPublisherStub.VerifyFailureUtils();
            CreateSupportedSerializer(this);
            // The shader must be attached before UpdateShaderValue runs. Those calls push the
            // current values explicitly, because defaults never raised the constant callbacks.
            PixelShader = Shader;
            UpdateShaderValue(InputProperty);
            UpdateShaderValue(DeficiencyIndexProperty);
        }

        internal static void CreateSupportedSerializer(object instance)
        {
        }

        [Browsable(false)]
        public Brush Input {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Brush)GetValue(InputProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(InputProperty, value); }
        }

        private static Type ResolveType(int token) {
            return Type.GetTypeFromHandle(DispatcherStubMap.LoginFailureUtils(token));
        }

        public static readonly DependencyProperty InputProperty;
        public static readonly DependencyProperty ColorDeficiencyProperty;
        public static readonly DependencyProperty DeficiencyIndexProperty;
        #region Initializers

        private static PixelShader Shader;
        #endregion
    }
}

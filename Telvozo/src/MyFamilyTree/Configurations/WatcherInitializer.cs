/*
 * Wraps a compiled pixel shader, loaded from a pack URI, as a WPF effect with two inputs: a colour
 * passed to the shader as constant register c0 and a brush sampled through register s0. The shader
 * object is created once in a static field and assigned to each new instance. The constructor then
 * pushes both property values into the shader, and the FilterColor and Input properties read and
 * write those same registered properties.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace MyFamilyTree.Configurations
{
    internal sealed class WatcherInitializer : ShaderEffect
    {
        /// <summary>
        /// Registers FilterColor with a default of White. PixelShaderConstantCallback(0) copies
        /// every change into register c0. The field is typed object, so each use casts it back to
        /// DependencyProperty.
        /// </summary>
        public static readonly object valInitializer = System.Windows.DependencyProperty.Register("FilterColor", typeof(System.Windows.Media.Color), typeof(global::MyFamilyTree.Configurations.WatcherInitializer), new System.Windows.UIPropertyMetadata(System.Windows.Media.Colors.White, ShaderEffect.PixelShaderConstantCallback(0)));

        /// <summary>
        /// Binds the Input brush to sampler register s0, the texture the shader samples.
        /// </summary>
        public static readonly object m_TokenInitializer = ShaderEffect.RegisterPixelShaderSamplerProperty("Input", typeof(global::MyFamilyTree.Configurations.WatcherInitializer), 0);

        /// <summary>
        /// Each instance's PixelShader refers to this same object, so the pack resource is not
        /// re-created for every effect.
        /// </summary>
        private static readonly object _pixelShader = new global::System.Windows.Media.Effects.PixelShader()
        {
            UriSource = (global::System.Uri)global::MyFamilyTree.Classes.ComponentResourceUri.MakePackUri("/MyFamilyTree;component/Drawings/WatcherInitializer.F63.ps")
        };

        public WatcherInitializer()
        {
            PixelShader = ((System.Windows.Media.Effects.PixelShader)(WatcherInitializer._pixelShader));
            // UpdateShaderValue sends the current values to the shader. Without it, c0 would not
            // receive the default White until FilterColor was first set.
            UpdateShaderValue((System.Windows.DependencyProperty)valInitializer);
            UpdateShaderValue((System.Windows.DependencyProperty)m_TokenInitializer);
        }

        public System.Windows.Media.Color FilterColor {
            get {
                return (System.Windows.Media.Color)(GetValue((System.Windows.DependencyProperty)valInitializer));
            }
            set {
                SetValue((System.Windows.DependencyProperty)valInitializer, value);
            }
        }

        /// <summary>
        /// Hides Input from property grids, leaving only FilterColor exposed there.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Windows.Media.Brush Input {
            get {
                return (System.Windows.Media.Brush)(GetValue((System.Windows.DependencyProperty)m_TokenInitializer));
            }
            set {
                SetValue((System.Windows.DependencyProperty)m_TokenInitializer, value);
            }
        }
    }
}

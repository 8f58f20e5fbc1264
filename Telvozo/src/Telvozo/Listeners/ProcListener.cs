/*
 * Tints through a pixel shader that takes a colour in c0 and a brush in s0, with the same
 * structure as WatcherInitializer. A static shader object loaded from a pack URI is assigned to
 * every instance. The constructor pushes both property values, and the two properties get and set
 * the registered values through casts from object.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Telvozo.Listeners
{
    /// <summary>
    /// Tint effect with FilterColor in register c0 and Input in s0. It loads the same shader
    /// resource as InvertColorsEffect, which declares no constant, so c0 only matters if
    /// that shader reads it.
    /// </summary>
    internal sealed class ProcListener : ShaderEffect
    {
        /// <summary>
        /// Registers FilterColor with a default of White. Each change is copied into constant
        /// register c0 by PixelShaderConstantCallback(0).
        /// </summary>
        public static readonly object serializerInitializer = System.Windows.DependencyProperty.Register("FilterColor", typeof(System.Windows.Media.Color), typeof(global::Telvozo.Listeners.ProcListener), new System.Windows.UIPropertyMetadata(System.Windows.Media.Colors.White, ShaderEffect.PixelShaderConstantCallback(0)));

        /// <summary>
        /// Input is sampler 0, the image the shader reads its pixels from.
        /// </summary>
        public static readonly object m_SpecificationInitializer = ShaderEffect.RegisterPixelShaderSamplerProperty("Input", typeof(global::Telvozo.Listeners.ProcListener), 0);

        /// <summary>
        /// Built once per type and shared by every ProcListener.
        /// </summary>
        private static readonly object _pixelShader = new global::System.Windows.Media.Effects.PixelShader()
        {
            UriSource = (global::System.Uri)global::MyFamilyTree.Classes.ComponentResourceUri.MakePackUri("/MyFamilyTree;component/Drawings/WatcherInitializer.RgcBwRwS9_1.ps")
        };

        public ProcListener()
        {
            PixelShader = ((System.Windows.Media.Effects.PixelShader)(_pixelShader));
            // Both UpdateShaderValue calls are needed so c0 and s0 hold their starting values
            // before any property is set. The calls run after PixelShader is assigned.
            UpdateShaderValue((System.Windows.DependencyProperty)serializerInitializer);
            UpdateShaderValue((System.Windows.DependencyProperty)m_SpecificationInitializer);
        }

        public System.Windows.Media.Color FilterColor {
            get {
                return (System.Windows.Media.Color)(GetValue((System.Windows.DependencyProperty)serializerInitializer));
            }
            set {
                SetValue((System.Windows.DependencyProperty)serializerInitializer, value);
            }
        }

        /// <summary>
        /// Hides Input from designer property grids.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Windows.Media.Brush Input {
            get {
                return (System.Windows.Media.Brush)(GetValue((System.Windows.DependencyProperty)m_SpecificationInitializer));
            }
            set {
                SetValue((System.Windows.DependencyProperty)m_SpecificationInitializer, value);
            }
        }
    }
}

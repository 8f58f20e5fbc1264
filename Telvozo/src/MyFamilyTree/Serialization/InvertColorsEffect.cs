/*
 * Applies a pixel shader with no constants, only the Input brush sampled through register s0. One
 * static PixelShader, built from a pack URI, is assigned to every instance. The constructor then
 * pushes the sampler value into it.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace MyFamilyTree.Serialization
{
    internal sealed class InvertColorsEffect : ShaderEffect
    {
        /// <summary>
        /// Registers Input as sampler 0. The field is typed object and cast to DependencyProperty
        /// at each use.
        /// </summary>
        public static readonly object workerInitializer = ShaderEffect.RegisterPixelShaderSamplerProperty("Input", typeof(global::MyFamilyTree.Serialization.InvertColorsEffect), 0);

        /// <summary>
        /// The shader is created once when the type initializes and is shared by every instance.
        /// </summary>
        private static object _pixelShader = new global::System.Windows.Media.Effects.PixelShader()
        {
            UriSource = (global::System.Uri)global::MyFamilyTree.Classes.ComponentResourceUri.MakePackUri("/MyFamilyTree;component/Drawings/WatcherInitializer.RgcBwRwS9_1.ps")
        };

        public InvertColorsEffect()
        {
            PixelShader = ((System.Windows.Media.Effects.PixelShader)(_pixelShader));
            // This pushes the initial sampler value so the shader gets s0 without waiting for
            // Input to change.
            UpdateShaderValue((System.Windows.DependencyProperty)workerInitializer);
        }

        [System.ComponentModel.Browsable(false)]
        public System.Windows.Media.Brush Input {
            get {
                return (System.Windows.Media.Brush)(GetValue((System.Windows.DependencyProperty)workerInitializer));
            }
            set {
                SetValue((System.Windows.DependencyProperty)workerInitializer, value);
            }
        }
    }
}

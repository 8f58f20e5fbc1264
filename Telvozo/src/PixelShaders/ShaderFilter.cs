/*
 * Builds a WPF pixel-shader effect. The constructor runs the Bootstrapper step, loads a
 * PixelShader from a URI made from a StringTable entry, attaches it, and pushes the current values
 * of the color and input properties to the shader. The public properties and the static helpers
 * take object arguments and cast them to the WPF types, so passing the wrong type throws
 * InvalidCastException at the call rather than failing at compile time.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Localization3;
using ShaderResources;
using Startup;

namespace PixelShaders
{
    internal sealed class ShaderFilter : ShaderEffect
    {
        /// <summary>
        /// FilterColor dependency property.
        /// </summary>
        public static readonly object FilterColorProperty;

        /// <summary>
        /// Input dependency property.
        /// </summary>
        public static readonly object InputProperty;

        internal static object Instance;

        /// <summary>
        /// Initializes a new instance of the ShaderFilter class.
        /// </summary>
        public ShaderFilter() : base()
        {
            // Runs first, so the Bootstrapper step precedes every use of StringTable and
            // ShaderUris below.
            EnsureInitialized();

            ShaderFilter filter = this;

            PixelShader shader = new PixelShader();

            // The shader location is StringTable entry 11442 passed through
            // ShaderUris.CreatePackUri. Assigning it to UriSource is what makes the PixelShader
            // load the compiled shader.
            SetPixelShaderUri(shader, ShaderUris.CreatePackUri(StringTable.cwao(
 11442)));

            SetPixelShader(filter, shader);

            // UpdateShaderValue pushes a property's current value into its shader register or
            // sampler. Change callbacks fire only when a value changes, so without these two calls
            // the default values would not reach the shader. They must come after the shader is
            // attached.
            UpdateShaderValue5(this, FilterColorProperty);

            UpdateShaderValue5(this, InputProperty);
        }

        #region Public members

        /// <summary>
        /// The getter unboxes whatever the property holds to Color, so only Color values may be
        /// stored through SetDependencyValue.
        /// </summary>
        public Color FilterColor
        {
            get
            {
                return
                    (Color)GetDependencyValue(this, FilterColorProperty);
            }
            set
            {
                SetDependencyValue(this, FilterColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the input.
        /// </summary>
        [Browsable(false)]
        public Brush Input
        {
            get
            {
                // Calls GetValue directly instead of GetDependencyValue. Both return the same
                // stored value, which is cast here to Brush.
                return
                    (Brush)GetValue((DependencyProperty)InputProperty);
            }
            set
            {
                SetDependencyValue(this, InputProperty, value);
            }
        }

        #endregion

        internal static void EnsureInitialized()
        {
            Bootstrapper.cwdq();
        }

        internal static void SetPixelShaderUri(object shader, object uri)
        {
            ((PixelShader)shader).UriSource = (Uri)uri;
        }

        internal static void SetPixelShader(object effect, object shader)
        {
            ((ShaderFilter)effect).PixelShader = (PixelShader)shader;
        }

        internal static void UpdateShaderValue5(object effect, object property)
        {
            ((ShaderFilter)effect).UpdateShaderValue((DependencyProperty)property);
        }

        internal static bool IsInstanceNull()
        {
            return Instance == null;
        }

        internal static ShaderFilter GetInstance()
        {
            return (ShaderFilter)Instance;
        }

        internal static object GetDependencyValue(object target, object property)
        {
            return ((DependencyObject)target).GetValue((DependencyProperty)property);
        }

        internal static void SetDependencyValue(object target, object property, object value)
        {
            ((DependencyObject)target).SetValue((DependencyProperty)property, value);
        }

        internal static object GetResourceObject(int id)
        {
            return StringTable.cwao(id);
        }

        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Wraps ShaderEffect.PixelShaderConstantCallback. The callback it returns copies a
        /// property's new value into the given constant register, and is meant to be the change
        /// callback in a registered property's metadata.
        /// </summary>
        internal static object GetPixelShaderConstantCallback(int register)
        {
            return PixelShaderConstantCallback(register);
        }

        internal static object RegisterDependencyProperty(object name, Type propertyType, Type ownerType, object metadata)
        {
            return DependencyProperty.Register((string)name, propertyType, ownerType, (PropertyMetadata)metadata);
        }

        /// <summary>
        /// Wraps ShaderEffect.RegisterPixelShaderSamplerProperty, which registers a Brush property
        /// tied to sampler register samplerIndex. The name must be a string, or the cast throws.
        /// </summary>
        internal static object RegisterSamplerProperty(object name, Type ownerType, int samplerIndex)
        {
            return RegisterPixelShaderSamplerProperty((string)name, ownerType, samplerIndex);
        }
    }
}

/*
 * Wraps a pixel shader as a WPF effect with two inputs: a brush sampled through sampler register 0
 * (Input) and a color sent to float constant register 0 (ToneColor). The static constructor
 * registers both dependency properties and builds one PixelShader from a pack URI, which every
 * instance then shares. The instance constructor attaches that shader and pushes both current
 * values into it. Every accessor goes through small static helpers that take object arguments and
 * cast them to WPF types, so an argument of the wrong type fails with InvalidCastException inside
 * the helper.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Telvozo.Listeners;

internal sealed partial class ColorToneShaderEffect : ShaderEffect
{
    /// <summary>
    /// Dependency property behind Input, registered as sampler 0; assigned once in the static
    /// constructor.
    /// </summary>
    public static readonly object callbackInitializer;

    /// <summary>
    /// Dependency property behind ToneColor; its metadata callback copies each change into shader
    /// constant register 0.
    /// </summary>
    public static readonly object m_InterpreterInitializer;

    /// <summary>
    /// The single PixelShader shared by all instances, stored as object and cast back where it is
    /// used.
    /// </summary>
    private static object m_InfoInitializer;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static ColorToneShaderEffect()
    {
        // Runs before any registration; a throw in a static constructor surfaces as
        // TypeInitializationException on later use of the type.
        DisableSupportedAlgo();
        callbackInitializer = VisitSupportedAlgo(CollectSupportedAlgo(8856), typeof(ColorToneShaderEffect), 0);
        // The default color is opaque, with ARGB (255, 255, 229, 128);
        // PixelShaderConstantCallback(0) in the metadata writes every new value into float
        // register 0.
        m_InterpreterInitializer = SetupSupportedAlgo(CollectSupportedAlgo(8870), typeof(System.Windows.Media.Color), typeof(ColorToneShaderEffect),
            new System.Windows.UIPropertyMetadata(
                GetSupportedAlgo(255, 255, 229, 128), (System.Windows.PropertyChangedCallback)SearchSupportedAlgo(0)));
        // The shader object must exist before its source URI is assigned on the next line.
        m_InfoInitializer = new System.Windows.Media.Effects.PixelShader();
        PushSupportedAlgo(m_InfoInitializer, ComputeSupportedAlgo(CollectSupportedAlgo(8892)));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ColorToneShaderEffect()
    {
        DisableSupportedAlgo();
        // RunSupportedAlgo has an empty body, so this call changes nothing.
        RunSupportedAlgo(this);
        // The shader is attached first; the two UpdateShaderValue calls then push the current
        // values, so the shader starts with the default color and input instead of waiting for a
        // change.
        FillSupportedAlgo(this, m_InfoInitializer);
        PrintSupportedAlgo(this, callbackInitializer);
        PrintSupportedAlgo(this, m_InterpreterInitializer);
    }

    /// <summary>
    /// Empty body; calling it has no effect.
    /// </summary>
    internal static void RunSupportedAlgo(object instance)
    {
    }

    [System.ComponentModel.Browsable(false)]
    public System.Windows.Media.Brush Input
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            // GetValue returns the effective value, so values from bindings, styles or animations
            // come back here too.
            return (System.Windows.Media.Brush)SelectSupportedAlgo(
                this, callbackInitializer);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            // Bindings and styles call SetValue directly, so code added to this setter would not
            // run for them.
            LogoutSupportedAlgo(this, callbackInitializer,
                (object)value);
        }
    }

    public System.Windows.Media.Color ToneColor
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => (System.Windows.Media.Color)SelectSupportedAlgo(
            this, m_InterpreterInitializer);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            LogoutSupportedAlgo(this, m_InterpreterInitializer,
                value);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void DisableSupportedAlgo()
    {
        Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object CollectSupportedAlgo(int id)
    {
        // Forwards the id; callers that use the result as a property name cast it to string.
        return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static System.RuntimeTypeHandle FlushSupportedAlgo(int token)
    {
        // Forwards the token and returns the handle it yields.
        return Telvozo.Maps.DispatcherStubMap.LoginFailureUtils(token);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static System.Type SortSupportedAlgo(System.RuntimeTypeHandle handle)
    {
        // Converts a runtime handle into its Type.
        return System.Type.GetTypeFromHandle(handle);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object VisitSupportedAlgo(object name, System.Type ownerType, int samplerIndex)
    {
        // samplerIndex picks the shader sampler register; the constructor passes 0. A name that is
        // not a string throws at the cast.
        return System.Windows.Media.Effects.ShaderEffect.RegisterPixelShaderSamplerProperty((string)name, ownerType, samplerIndex);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static System.Windows.Media.Color GetSupportedAlgo(byte alpha, byte red, byte green, byte blue)
    {
        return System.Windows.Media.Color.FromArgb(alpha, red, green, blue);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object SearchSupportedAlgo(int register)
    {
        // The returned callback copies the property value into the given float register whenever
        // the value changes.
        return System.Windows.Media.Effects.ShaderEffect.PixelShaderConstantCallback(register);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object SetupSupportedAlgo(object name, System.Type propertyType, System.Type ownerType, object metadata)
    {
        // Register throws if the same name is already registered for ownerType, so it must run
        // only once per name, as the static constructor ensures.
        return System.Windows.DependencyProperty.Register((string)name, propertyType, ownerType,
            (System.Windows.PropertyMetadata)metadata);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object ComputeSupportedAlgo(object value)
    {
        // Forwards to MakePackUri; the result must be a Uri because PushSupportedAlgo casts it.
        return global::MyFamilyTree.Classes.ComponentResourceUri.MakePackUri(value);
    }

    /// <summary>
    /// Sets the shader's source; a non-Uri source throws at the cast.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void PushSupportedAlgo(object shader, object source)
    {
        ((System.Windows.Media.Effects.PixelShader)shader).UriSource = (System.Uri)source;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool ConnectSupportedAlgo()
    {
        // Fixed true; TestSupportedAlgo below is fixed false.
        return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool TestSupportedAlgo()
    {
        return false;
    }

    /// <summary>
    /// Attaches the shared shader to the given effect.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void FillSupportedAlgo(object effect, object shader)
    {
        ((ColorToneShaderEffect)effect).PixelShader = (System.Windows.Media.Effects.PixelShader)shader;
    }

    /// <summary>
    /// UpdateShaderValue reads the property's current value and runs its callback, which pushes
    /// that value into the shader.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void PrintSupportedAlgo(object effect, object property)
    {
        ((ColorToneShaderEffect)effect).UpdateShaderValue((System.Windows.DependencyProperty)property);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static object SelectSupportedAlgo(object target, object property)
    {
        // Both casts throw if the arguments are not a DependencyObject and a DependencyProperty.
        return ((System.Windows.DependencyObject)target).GetValue((System.Windows.DependencyProperty)property);
    }

    /// <summary>
    /// SetValue validates the value against the registered property type and throws if it does not
    /// match.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void LogoutSupportedAlgo(object target, object property, object value)
    {
        ((System.Windows.DependencyObject)target).SetValue((System.Windows.DependencyProperty)property, value);
    }
}

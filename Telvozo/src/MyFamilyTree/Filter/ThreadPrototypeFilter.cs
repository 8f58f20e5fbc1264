/*
 * Holds two read-only values fixed at construction: p returns the first and mt returns the second.
 * Instances compare by value, using the default comparers of T and TT, and the hash combines the
 * same two values, so equal instances hash alike. ToString writes both values into a text fetched
 * by numeric id. The fields are never reassigned.
 */
using System;

namespace MyFamilyTree.Filter;

internal sealed class ThreadPrototypeFilter<T, TT>
{
    /// <summary>
    /// Backing fields are hidden from the debugger; the accessors show their values.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly T _DefinitionInitializer;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly TT _DecoratorInitializer;

    public T p
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => _DefinitionInitializer;
    }

    public TT mt
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => _DecoratorInitializer;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Diagnostics.DebuggerHidden]
    public ThreadPrototypeFilter(T item, TT caller)
    {
        // Called first, so a throw here leaves no partly built object.
        Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        _DefinitionInitializer = item;
        _DecoratorInitializer = caller;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Diagnostics.DebuggerHidden]
    public override bool Equals(object last)
    {
        // The as cast turns null or any other type into null, which makes Equals return false;
        // both fields must then match.
        var other = last as ThreadPrototypeFilter<T, TT>;
        return other != null
               && System.Collections.Generic.EqualityComparer<T>.Default.Equals(_DefinitionInitializer,
                   other._DefinitionInitializer)
               && System.Collections.Generic.EqualityComparer<TT>.Default.Equals(_DecoratorInitializer,
                   other._DecoratorInitializer);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Diagnostics.DebuggerHidden]
    public override int GetHashCode()
    {
        // Each field hash is added after multiplying the running value by -1521134295, starting
        // from a fixed seed; null fields count as 0, and swapping the two values usually changes
        // the result.
        return (unchecked(-1883863235 * -1521134295) +
                System.Collections.Generic.EqualityComparer<T>.Default.GetHashCode(_DefinitionInitializer)) *
            -1521134295 +
            System.Collections.Generic.EqualityComparer<TT>.Default.GetHashCode(_DecoratorInitializer);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Diagnostics.DebuggerHidden]
    public override string ToString()
    {
        // Null fields format as empty; the null provider uses the current culture.
        return string.Format((IFormatProvider)null, (string)Workers.CustomerCustomer.DeleteGenericInitializer(8394), _DefinitionInitializer?.ToString(),
            _DecoratorInitializer?.ToString());
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool ReflectSupportedSetter()
    {
        // Fixed true for every T and TT; ResetSupportedSetter returns fixed false.
        return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool ResetSupportedSetter()
    {
        return false;
    }
}

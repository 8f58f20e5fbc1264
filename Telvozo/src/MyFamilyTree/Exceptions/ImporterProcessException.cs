/*
 * Holds two read-only values fixed at construction: the property p returns the first and the
 * method ViewCode returns the second. Equality is by value: two instances are equal and hash alike
 * when both stored values match under the default comparers of T and TT. ToString formats both
 * values into a text fetched by numeric id. The fields are never reassigned, so the hash stays
 * stable while the stored values' own hashes do not change.
 */
using System;

namespace MyFamilyTree.Exceptions;

internal sealed class ImporterProcessException<T, TT>
{
    /// <summary>
    /// Hidden from debugger views, so only the public accessor shows the value.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly T m_ProducerInitializer;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly TT _PolicyInitializer;

    public T p
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => m_ProducerInitializer;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public TT ViewCode()
    {
        return _PolicyInitializer;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Diagnostics.DebuggerHidden]
    public ImporterProcessException(T value, TT cfg)
    {
        // Runs before either field is assigned; if it throws, construction fails and no instance
        // exists.
        Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        m_ProducerInitializer = value;
        _PolicyInitializer = cfg;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Diagnostics.DebuggerHidden]
    public override bool Equals(object def)
    {
        // The as cast gives null for null or any other type, including this class with other type
        // arguments, so those cases return false.
        var other = def as ImporterProcessException<T, TT>;
        return other != null
               && System.Collections.Generic.EqualityComparer<T>.Default.Equals(m_ProducerInitializer,
                   other.m_ProducerInitializer)
               && System.Collections.Generic.EqualityComparer<TT>.Default.Equals(_PolicyInitializer,
                   other._PolicyInitializer);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Diagnostics.DebuggerHidden]
    public override int GetHashCode()
    {
        // Starts from a fixed seed, then for each field in turn multiplies by -1521134295 and adds
        // that field's hash, so field order matters; a null field contributes 0.
        return (unchecked(-737830173 * -1521134295) +
                System.Collections.Generic.EqualityComparer<T>.Default.GetHashCode(m_ProducerInitializer)) *
            -1521134295 + System.Collections.Generic.EqualityComparer<TT>.Default.GetHashCode(_PolicyInitializer);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Diagnostics.DebuggerHidden]
    public override string ToString()
    {
        // A null provider means the current culture; a null field yields null through ?. and is
        // written as empty text.
        return string.Format((IFormatProvider)null, (string)Workers.CustomerCustomer.DeleteGenericInitializer(8444), m_ProducerInitializer?.ToString(),
            _PolicyInitializer?.ToString());
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool IncludeSupportedSetter()
    {
        // Returns true whatever T and TT are; QuerySupportedSetter below is its fixed false
        // counterpart.
        return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool QuerySupportedSetter()
    {
        return false;
    }
}

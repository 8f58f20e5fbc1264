/*
 * Holds three read-only values fixed at construction and exposes them as Person, Spouse and Age.
 * Equality is by value: instances are equal only when all three values match under the default
 * comparers of their types, and GetHashCode combines the same three values, so equal instances
 * always hash alike. ToString formats the three values, in that order, into a text fetched by
 * numeric id. The fields are never reassigned after the constructor.
 */
using System;

namespace MyFamilyTree.Exceptions;

internal sealed class StrategyProcessException<T, TT, T3>
{
    /// <summary>
    /// The three backing fields are hidden from debugger views; the properties show the same
    /// values.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly T m_RecordInitializer;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly TT templateInitializer;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly T3 m_ObserverInitializer;

    public T Person
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => m_RecordInitializer;
    }

    public TT Spouse
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => templateInitializer;
    }

    public T3 Age
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => m_ObserverInitializer;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Diagnostics.DebuggerHidden]
    public StrategyProcessException(T item, TT counter, T3 template)
    {
        // Runs before any field is set; if it throws, no instance is created.
        Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        m_RecordInitializer = item;
        templateInitializer = counter;
        m_ObserverInitializer = template;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Diagnostics.DebuggerHidden]
    public override bool Equals(object def)
    {
        // Null or any other type, including other type arguments, fails the as cast and returns
        // false; the field checks stop at the first mismatch.
        var other = def as StrategyProcessException<T, TT, T3>;
        return other != null
               && System.Collections.Generic.EqualityComparer<T>.Default.Equals(m_RecordInitializer,
                   other.m_RecordInitializer)
               && System.Collections.Generic.EqualityComparer<TT>.Default.Equals(templateInitializer,
                   other.templateInitializer)
               && System.Collections.Generic.EqualityComparer<T3>.Default.Equals(m_ObserverInitializer,
                   other.m_ObserverInitializer);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Diagnostics.DebuggerHidden]
    public override int GetHashCode()
    {
        // With seed S = unchecked(874837055 * -1521134295) and m = -1521134295, the result is ((S
        // + h1) * m + h2) * m + h3, where h1 to h3 are the field hashes in order Person, Spouse,
        // Age. When all three are null each h is 0, so the result is S * m * m, wrapped to 32
        // bits.
        return
            ((unchecked(874837055 * -1521134295) +
              System.Collections.Generic.EqualityComparer<T>.Default.GetHashCode(m_RecordInitializer)) * -1521134295 +
             System.Collections.Generic.EqualityComparer<TT>.Default.GetHashCode(templateInitializer)) * -1521134295 +
            System.Collections.Generic.EqualityComparer<T3>.Default.GetHashCode(m_ObserverInitializer);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Diagnostics.DebuggerHidden]
    public override string ToString()
    {
        // Arguments go in order Person, Spouse, Age; null values print as empty, and the null
        // provider selects the current culture.
        return string.Format((IFormatProvider)null, (string)Workers.CustomerCustomer.DeleteGenericInitializer(8304), m_RecordInitializer?.ToString(), templateInitializer?.ToString(),
            m_ObserverInitializer?.ToString());
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool UpdateSupportedSetter()
    {
        // Always true; ValidateSupportedSetter below always returns false.
        return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool ValidateSupportedSetter()
    {
        return false;
    }
}

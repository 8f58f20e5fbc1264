/*
 * Holds a pair of read-only values, exposed as Id and Index, with equality by value. Two instances
 * are equal when both values match under the default comparers of T and TT, and GetHashCode mixes
 * the same two values, so equal pairs hash alike and can serve as dictionary keys. ToString writes
 * Id and Index into a text fetched by numeric id. Both fields are set once in the constructor and
 * never change.
 */
using System;

namespace Telvozo.Watchers;

internal sealed class IdIndexPair<T, TT>
{
    /// <summary>
    /// Hidden from debugger displays; Id and Index show the values instead.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly T m_EventInitializer;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly TT clientInitializer;

    public T Id
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => m_EventInitializer;
    }

    public TT Index
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => clientInitializer;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Diagnostics.DebuggerHidden]
    public IdIndexPair(T item, TT index)
    {
        // Called before the fields are set, so a throw aborts construction.
        Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        m_EventInitializer = item;
        clientInitializer = index;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Diagnostics.DebuggerHidden]
    public override bool Equals(object first)
    {
        // Null, other types and other type arguments all make the as cast return null, so Equals
        // returns false.
        var other = first as IdIndexPair<T, TT>;
        return other != null
               && System.Collections.Generic.EqualityComparer<T>.Default.Equals(m_EventInitializer,
                   other.m_EventInitializer)
               && System.Collections.Generic.EqualityComparer<TT>.Default.Equals(clientInitializer,
                   other.clientInitializer);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Diagnostics.DebuggerHidden]
    public override int GetHashCode()
    {
        // From a fixed seed, the result is (seed + hash(Id)) * -1521134295 + hash(Index); a null
        // value adds 0, and swapping Id and Index usually gives a different hash.
        return (unchecked(-168522775 * -1521134295) +
                System.Collections.Generic.EqualityComparer<T>.Default.GetHashCode(m_EventInitializer)) *
            -1521134295 + System.Collections.Generic.EqualityComparer<TT>.Default.GetHashCode(clientInitializer);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [System.Diagnostics.DebuggerHidden]
    public override string ToString()
    {
        // The null provider means the current culture, and null values print as empty.
        return string.Format((IFormatProvider)null, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(8494), m_EventInitializer?.ToString(),
            clientInitializer?.ToString());
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool ConnectSupportedSetter()
    {
        // Fixed true for any T and TT; TestSupportedSetter below is fixed false.
        return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static bool TestSupportedSetter()
    {
        return false;
    }
}

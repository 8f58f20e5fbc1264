/*
 * Pairs two readonly values, set once in the constructor, and bases equality, hashing and text
 * output on both of them. Equals compares the two fields in order with the default comparers.
 * GetHashCode combines hashes from the same comparers, so objects that compare equal also hash
 * equal. ToString fills a format string, fetched by numeric key, with both values. PatchField and
 * Comparator return the stored values as they are.
 */
namespace Telvozo.Listeners;

using Telvozo.Stubs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

/// <summary>
/// Immutable pair; both fields take part in equality and hashing.
/// </summary>
internal sealed class TestsListener<T, TT>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T m_List;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TT m_Comparator;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override bool Equals( object obj )
    {
        // Null or a different closed generic type is unequal.
        if (obj is not TestsListener<T, TT> other)
        {
            return false;
        }

        // Default comparers are used, so null equals null.
        if (!EqualityComparer<T>.Default.Equals(this.m_List, other.m_List))
        {
            return false;
        }

        return EqualityComparer<TT>.Default.Equals(this.m_Comparator, other.m_Comparator);
    }
    /// <summary>
    /// Computes (C + h1) * M + h2, with M = -1521134295 and C = seed * M. One more in the second
    /// hash adds 1 to the result, while one more in the first adds M, so field order matters.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override int GetHashCode() => ( unchecked(-2071932204 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(m_List) ) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_Comparator);

    /// <summary>
    /// If either value is null, its slot is formatted as empty text; the null provider selects the
    /// current culture.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override string ToString() => string.Format((IFormatProvider)null, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(1284), m_List?.ToString(), m_Comparator?.ToString());

    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public TestsListener( T info, TT pol )
    {
        // Runs before the fields are assigned.
        ContextPublisherStub.VerifyFailureUtils();
        m_List = info;
        m_Comparator = pol;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    public T PatchField()
    {
        return m_List;
    }
    public TT Comparator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_Comparator;
        }
    }

    /// <summary>
    /// Both flags are fixed: this one is always true and the next always false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ChangeSupportedQueue() => true;
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool DefineSupportedQueue() => false;
}

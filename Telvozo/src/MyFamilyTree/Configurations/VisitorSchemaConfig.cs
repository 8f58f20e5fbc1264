/*
 * Holds two values of any types, fixed at construction, and gives them value semantics. Equals,
 * GetHashCode and ToString all read the same two fields, so two instances with equal contents
 * compare equal and hash alike and can act as dictionary or set keys. The constructor calls a
 * shared check before storing anything, and two accessor methods return the stored values
 * unchanged.
 */
namespace MyFamilyTree.Configurations;

using Telvozo.Stubs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

/// <summary>
/// Immutable pair; its two values drive equality and hashing.
/// </summary>
internal sealed class VisitorSchemaConfig<T, TT>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T m_Helper;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TT _Reg;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override bool Equals( object item )
    {
        // Null or a different generic closing is unequal.
        if (item is not VisitorSchemaConfig<T, TT> other)
        {
            return false;
        }

        // Default comparers are used, so a null value equals null.
        if (!EqualityComparer<T>.Default.Equals(this.m_Helper, other.m_Helper))
        {
            return false;
        }

        return EqualityComparer<TT>.Default.Equals(this._Reg, other._Reg);
    }
    /// <summary>
    /// The result is (C + h1) * M + h2, where M is -1521134295 and C is the seed times M. A change
    /// of 1 in the second hash moves the result by 1, while a change of 1 in the first moves it by
    /// M, so swapping the two values usually gives a different hash.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override int GetHashCode() => ( unchecked(1623659287 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(m_Helper) ) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(_Reg);

    /// <summary>
    /// The format text is looked up by a numeric key. A null value is formatted as empty text, and
    /// the null provider means the current culture is used.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override string ToString() => string.Format((IFormatProvider)null, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(1432), m_Helper?.ToString(), _Reg?.ToString());

    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public VisitorSchemaConfig( T helper, TT reg )
    {
        // Runs before the fields are assigned.
        ContextPublisherStub.VerifyFailureUtils();
        m_Helper = helper;
        _Reg = reg;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    public T ConcatField()
    {
        return m_Helper;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    public TT WriteField()
    {
        return _Reg;
    }

    /// <summary>
    /// Both static flags return fixed constants and read no instance state.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool StopSupportedQueue() => true;
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ConcatSupportedQueue() => false;
}

/*
 * Wraps two values that are fixed at construction and exposes them through the Reader and Merchant
 * properties. Two instances count as equal when both stored values match under the default
 * comparers. The hash is built from the same comparers in the same order, which keeps it
 * consistent with Equals for use as a dictionary or set key. ToString writes both values into a
 * format string obtained by numeric key.
 */
namespace Telvozo.Maps;

using Telvozo.Stubs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

/// <summary>
/// Immutable pair compared and hashed by both values.
/// </summary>
internal sealed class BridgeStubMap<T, TT>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T _Reader;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TT m_Merchant;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override bool Equals( object param )
    {
        // Null or a different closed generic type gives false.
        if (param is not BridgeStubMap<T, TT> other)
        {
            return false;
        }

        // Second value is checked only after the first matches; null equals null.
        if (!EqualityComparer<T>.Default.Equals(this._Reader, other._Reader))
        {
            return false;
        }

        return EqualityComparer<TT>.Default.Equals(this.m_Merchant, other.m_Merchant);
    }
    /// <summary>
    /// With M = -1521134295, the hash is (seed·M + h1)·M + h2. A step of 1 in h2 changes the result
    /// by 1, and a step of 1 in h1 changes it by M, so pairs with swapped values rarely collide.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override int GetHashCode() => ( unchecked(-1342928055 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(_Reader) ) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_Merchant);

    /// <summary>
    /// A null value yields empty text in its slot, and passing a null provider formats with the
    /// current culture.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override string ToString() => string.Format((IFormatProvider)null, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(1482), _Reader?.ToString(), m_Merchant?.ToString());

    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public BridgeStubMap( T instance, TT visitor )
    {
        // Runs before assignment, so a throw here creates no instance.
        ContextPublisherStub.VerifyFailureUtils();
        _Reader = instance;
        m_Merchant = visitor;
    }
    public T Reader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _Reader;
        }
    }
    public TT Merchant
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_Merchant;
        }
    }

    /// <summary>
    /// Constant flags: each returns a fixed value and reads no fields.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool PostSupportedQueue() => true;
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool CompareSupportedQueue() => false;
}

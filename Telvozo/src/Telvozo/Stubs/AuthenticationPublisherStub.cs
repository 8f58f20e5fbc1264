/*
 * Holds two immutable values, readable through the Interceptor and Rules properties, and compares,
 * hashes and prints instances by those values. Equals checks the first value and moves on to the
 * second only when the first matches. GetHashCode combines the default-comparer hashes in that
 * same order, so equal instances share a hash. The constructor runs a shared check before
 * assigning either field.
 */
namespace Telvozo.Stubs;

using Telvozo.Stubs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

/// <summary>
/// Immutable pair whose equality and hash cover both values.
/// </summary>
internal sealed class AuthenticationPublisherStub<T, TT>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T m_Interceptor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TT _Rules;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override bool Equals( object obj )
    {
        // Null or a different closed generic type gives false.
        if (obj is not AuthenticationPublisherStub<T, TT> other)
        {
            return false;
        }

        // The second value is checked only when the first matches; null matches null.
        if (EqualityComparer<T>.Default.Equals(this.m_Interceptor, other.m_Interceptor))
        {
            return EqualityComparer<TT>.Default.Equals(this._Rules, other._Rules);
        }
        // Reached only when the first values differ, so the second values are never compared in
        // that case.
        return false;
    }
    /// <summary>
    /// The result equals (seed·M + h1)·M + h2 with M = -1521134295. Raising h2 by 1 adds 1 to the
    /// result, and raising h1 by 1 adds M.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override int GetHashCode() => ( unchecked(-561363641 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(m_Interceptor) ) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(_Rules);

    /// <summary>
    /// Both values are written into a format string fetched by numeric key; a null value prints as
    /// empty text, and the null provider means the current culture.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override string ToString() => string.Format((IFormatProvider)null, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(1236), m_Interceptor?.ToString(), _Rules?.ToString());

    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public AuthenticationPublisherStub( T task, TT cfg )
    {
        // Called before assignment, so a throw leaves no instance.
        ContextPublisherStub.VerifyFailureUtils();
        m_Interceptor = task;
        _Rules = cfg;
    }
    public T Interceptor
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_Interceptor;
        }
    }
    public TT Rules
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _Rules;
        }
    }

    /// <summary>
    /// Fixed flags: this one returns true and the next returns false, whatever the instance holds.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool AssetSupportedQueue() => true;
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool PrepareSupportedQueue() => false;
}

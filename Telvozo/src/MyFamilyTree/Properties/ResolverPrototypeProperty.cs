/*
 * Stores a pair of values that cannot change after construction and treats it as a value. Equality
 * checks the first value and then the second, and the hash mixes the same two values in the same
 * order. Because both use the default comparers, equal pairs always produce equal hashes, so the
 * pair can serve as a hash key. ToString renders both values through a format string fetched by
 * key, and a method and a property expose the stored values.
 */
namespace MyFamilyTree.Properties;

using Telvozo.Stubs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

/// <summary>
/// Immutable pair compared and hashed by content.
/// </summary>
internal sealed class ResolverPrototypeProperty<T, TT>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T _Printer;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TT m_Attribute;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override bool Equals( object res )
    {
        // Null or a different generic closing returns false.
        if (res is not ResolverPrototypeProperty<T, TT> other)
        {
            return false;
        }

        // First value is compared first, and the second only if it matches; two nulls are equal.
        if (!EqualityComparer<T>.Default.Equals(this._Printer, other._Printer))
        {
            return false;
        }

        return EqualityComparer<TT>.Default.Equals(this.m_Attribute, other.m_Attribute);
    }
    /// <summary>
    /// Mixes the values in field order: with M = -1521134295, the result is (seed·M + h1)·M + h2.
    /// For example, raising h2 by 1 raises the result by 1, but raising h1 by 1 shifts it by M.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override int GetHashCode() => ( unchecked(-855456424 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(_Printer) ) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_Attribute);

    /// <summary>
    /// Null values become empty text in the output; a null provider formats with the current
    /// culture.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override string ToString() => string.Format((IFormatProvider)null, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(1332), _Printer?.ToString(), m_Attribute?.ToString());

    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public ResolverPrototypeProperty( T res, TT attr )
    {
        // Runs before the fields are set, so a failure prevents construction.
        ContextPublisherStub.VerifyFailureUtils();
        _Printer = res;
        m_Attribute = attr;
    }
    /// <summary>
    /// Neither accessor copies or recomputes anything; each returns the field set in the
    /// constructor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    public T ChangeField()
    {
        return _Printer;
    }
    public TT Attribute
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_Attribute;
        }
    }

    /// <summary>
    /// Each of these flags returns a constant and ignores instance state.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool DeleteSupportedQueue() => true;
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool PatchSupportedQueue() => false;
}

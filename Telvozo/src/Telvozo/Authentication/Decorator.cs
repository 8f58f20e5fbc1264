/*
 * Holds a Producer value and a second value that is readable only through LogoutField, with value
 * equality, hashing and formatting over both. The constructor calls
 * ContextPublisherStub.VerifyFailureUtils before storing its arguments, and neither field changes
 * afterwards.
 */
namespace Telvozo.Authentication;

using Telvozo.Stubs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class Decorator<T, TT>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T m_Producer;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TT registry;

    public T Producer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_Producer;
        }
    }

    /// <summary>
    /// Returns the second constructor argument unchanged. The SpecialName attribute marks the name
    /// as having special meaning to tools, as accessors do.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    public TT LogoutField()
    {
        return registry;
    }

    /// <summary>
    /// If VerifyFailureUtils throws, the fields are never assigned and no instance is returned.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public Decorator( T setup, TT store )
    {
        ContextPublisherStub.VerifyFailureUtils();
        m_Producer = setup;
        registry = store;
    }

    /// <summary>
    /// Equal only to another Decorator with the same type arguments whose two fields both match
    /// under their default comparers. A null field compares equal to null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override bool Equals( object value )
    {
        if (value is not Decorator<T, TT> other)
        {
            return false;
        }

        if (!EqualityComparer<T>.Default.Equals(m_Producer, other.m_Producer))
        {
            return false;
        }

        return EqualityComparer<TT>.Default.Equals(registry, other.registry);
    }
    /// <summary>
    /// A seeded multiply-add over both field hashes. Null fields add 0, so instances that Equals
    /// calls equal share a hash.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override int GetHashCode() => (unchecked(-1835809550 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(m_Producer)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(registry);

    /// <summary>
    /// The format string comes from DeleteGenericInitializer, and null fields print as empty text.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override string ToString() => string.Format((IFormatProvider)null, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(1006), m_Producer?.ToString(), registry?.ToString());

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ForgotSupportedReponse() => true;
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool CalculateSupportedReponse() => false;
}

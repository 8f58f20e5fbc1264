/*
 * Defines two immutable generic holders: one pairs a Person with Relationships, and one groups a
 * Person, Spouse and Child. Each is compared, hashed and printed by value over all of its fields.
 * Both constructors call ContextPublisherStub.VerifyFailureUtils before storing their arguments,
 * and the fields are then only read through getters.
 */
namespace MyFamilyTree.Licensing;

using Telvozo.Stubs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

/// <summary>
/// Two instances are equal exactly when both fields match under their default comparers, so the
/// type can serve as a dictionary key or set element.
/// </summary>
internal sealed class Client<T, TT>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T creator;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TT _Pool;

    /// <summary>
    /// VerifyFailureUtils runs before either field is set, so if it throws, no instance exists. The
    /// arguments are stored as given, null included.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public Client( T instance, TT cfg )
    {
        ContextPublisherStub.VerifyFailureUtils();
        creator = instance;
        _Pool = cfg;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override bool Equals( object reference )
    {
        // Any other type is unequal, as is null or a Client with different type arguments.
        if (reference is not Client<T, TT> client)
        {
            return false;
        }

        // EqualityComparer<T>.Default treats two nulls as equal and uses IEquatable<T> when T
        // implements it.
        if (!EqualityComparer<T>.Default.Equals(this.creator, client.creator))
        {
            return false;
        }

        return EqualityComparer<TT>.Default.Equals(this._Pool, client._Pool);
    }
    /// <summary>
    /// Mixes the field hashes with the multiplier -1521134295 over a fixed seed. The seed product
    /// sits in an unchecked expression because it overflows int. A null field contributes 0, so
    /// instances that Equals calls equal always hash equally.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override int GetHashCode() => ( unchecked(402230726 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(creator) ) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(_Pool);

    /// <summary>
    /// The format string comes from DeleteGenericInitializer and is cast to string. A null field
    /// becomes a null argument, which string.Format renders as empty text.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override string ToString() => string.Format((IFormatProvider)null, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(1060), creator?.ToString(), _Pool?.ToString());

    public T Person
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return creator;
        }
    }
    public TT Relationships
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _Pool;
        }
    }


    /// <summary>
    /// Both return constants and read no state, whatever the type arguments.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool InvokeSupportedReponse() => true;
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool CountSupportedReponse() => false;
}

internal sealed class RefPredicateLicense<T, TT, T3>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T _Dic;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TT m_Listener;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T3 _Customer;

    /// <summary>
    /// Compares the three fields in declaration order and stops at the first mismatch. A null or
    /// differently typed argument is unequal.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override bool Equals( object obj )
    {
        if (obj is not RefPredicateLicense<T, TT, T3> other)
        {
            return false;
        }

        if (!EqualityComparer<T>.Default.Equals(this._Dic, other._Dic))
        {
            return false;
        }

        if (!EqualityComparer<TT>.Default.Equals(this.m_Listener, other.m_Listener))
        {
            return false;
        }

        return EqualityComparer<T3>.Default.Equals(this._Customer, other._Customer);

    }
    /// <summary>
    /// Uses the same scheme as Client with a different seed and one more multiply-add round for the
    /// third field, so swapping field values changes the result.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override int GetHashCode() => ( ( unchecked(100413852 * -1521134295) + EqualityComparer<T>.Default.GetHashCode(_Dic) ) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_Listener) ) * -1521134295 + EqualityComparer<T3>.Default.GetHashCode(_Customer);

    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public override string ToString() => string.Format((IFormatProvider)null, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(1142), _Dic?.ToString(), m_Listener?.ToString(), _Customer?.ToString());

    /// <summary>
    /// The parameters key, pred and child map to Person, Spouse and Child, in that order.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [DebuggerHidden]
    public RefPredicateLicense( T key, TT pred, T3 child )
    {
        ContextPublisherStub.VerifyFailureUtils();
        _Dic = key;
        m_Listener = pred;
        _Customer = child;
    }
    public T Person
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _Dic;
        }
    }
    public TT Spouse
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_Listener;
        }
    }
    public T3 Child
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _Customer;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool RegisterSupportedReponse() => true;
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool RevertSupportedReponse() => false;
}

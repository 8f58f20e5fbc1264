/*
 * Wraps two values of arbitrary types in an immutable object compared by value. The constructor
 * runs a check call, then fills two readonly fields. RevertInitializer returns the first field and
 * the property n returns the second. Equals and GetHashCode walk the fields in the same order with
 * the same default comparers, keeping equal instances at equal hashes, and ToString formats both
 * values.
 */
#pragma warning disable CA1051,CA1708,CA1812
#nullable enable

#pragma warning disable

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Telvozo.Maps
{
    internal sealed class ErrorStubMap<T, TT>
    {
        /// <summary>
        /// Always returns true; the result does not depend on the type arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResetSupportedTemplate()
        {
            return true;
        }

#pragma warning restore CA1812

        /// <summary>
        /// Always returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IncludeSupportedTemplate()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public ErrorStubMap(T first, TT vis)
        {
            // If this call throws, neither field is assigned and construction fails.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            callbackSystem = first;
            m_InterpreterSystem = vis;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override bool Equals(object? value)
        {
            // Returns false for null or any other closed generic type. Otherwise the first fields
            // are compared, and the second pair is checked only if the first pair matches.
            return value is ErrorStubMap<T, TT> other && EqualityComparer<T>.Default.Equals(callbackSystem, other.callbackSystem) && EqualityComparer<TT>.Default.Equals(m_InterpreterSystem, other.m_InterpreterSystem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Computes (seed + hash of first) * -1521134295 + hash of second; the multiplication
            // makes position matter, and a null field adds 0.
            return (unchecked(-1521134295 * -575979284) + EqualityComparer<T>.Default.GetHashCode(callbackSystem)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_InterpreterSystem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override string ToString()
        {
            // Current-culture formatting, because the provider is null. A null field is passed as
            // null and appears as empty text.
            return string.Format((IFormatProvider?)null, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(5232), new object?[] { callbackSystem?.ToString(), m_InterpreterSystem?.ToString() });
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T callbackSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TT m_InterpreterSystem;
        /// <summary>
        /// Returns the first stored value without altering it; the object keeps no other state to
        /// revert.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T RevertInitializer()
        {
            return callbackSystem;
        }
        public TT n { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_InterpreterSystem; } }
    }
}

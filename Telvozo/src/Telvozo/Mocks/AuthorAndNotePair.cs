/*
 * Holds two values of any types as an immutable pair with value equality. The constructor runs a
 * check call and then assigns both readonly fields once. The properties a and n return the first
 * and second value. Equals and GetHashCode use each type's default comparer in the same field
 * order, so any two equal pairs also share a hash. ToString formats both values through a format
 * string obtained from a call with a fixed number.
 */
#pragma warning disable CA1051,CA1702,CA1708,CA1812
#nullable enable

#pragma warning disable

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Telvozo.Mocks
{
    internal sealed class AuthorAndNotePair<T, TT>
    {
        /// <summary>
        /// Returns true regardless of T and TT; NoInlining keeps the call from being inlined into
        /// its caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FindSupportedTemplate()
        {
            return true;
        }

#pragma warning restore CA1812

        /// <summary>
        /// Returns false regardless of T and TT.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UpdateSupportedTemplate()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public AuthorAndNotePair(T item, TT pred)
        {
            // Executes before the assignments below, so a failure here stops construction before
            // any field holds a value.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            _ContextSystem = item;
            containerSystem = pred;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override bool Equals(object? obj)
        {
            // Matches only a AuthorAndNotePair with the same two type arguments. Two null fields count as
            // equal.
            return obj is AuthorAndNotePair<T, TT> other && EqualityComparer<T>.Default.Equals(_ContextSystem, other._ContextSystem) && EqualityComparer<TT>.Default.Equals(containerSystem, other.containerSystem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Computes (seed + hash of first) * -1521134295 + hash of second. A null field
            // contributes 0, so a pair of two nulls hashes to the seed times the multiplier.
            return (unchecked(-1521134295 * 1067741971) + EqualityComparer<T>.Default.GetHashCode(_ContextSystem)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(containerSystem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override string ToString()
        {
            // Slot 0 carries the first value and slot 1 the second; a null value is passed as null
            // and printed as empty text.
            return string.Format((IFormatProvider?)null, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(5136), new object?[] { _ContextSystem?.ToString(), containerSystem?.ToString() });
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T _ContextSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TT containerSystem;
        public T a { [MethodImpl(MethodImplOptions.NoInlining)] get { return _ContextSystem; } }
        public TT n { [MethodImpl(MethodImplOptions.NoInlining)] get { return containerSystem; } }
    }
}

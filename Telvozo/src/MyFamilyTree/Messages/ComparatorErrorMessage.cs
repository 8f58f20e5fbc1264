/*
 * Pairs two values of any types into an immutable object with value equality. The constructor runs
 * a check call, then stores both arguments in readonly fields that AddPublisher and NewPublisher
 * return unchanged. Equals and GetHashCode use the same default comparers in the same field order,
 * so equal instances hash alike. ToString fills a format string obtained from a call with a fixed
 * numeric argument.
 */
#pragma warning disable CA1051

#nullable enable

#pragma warning disable

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Messages
{
    internal sealed class ComparatorErrorMessage<T, TT>
    {
        /// <summary>
        /// Fixed flag: always true, with no dependence on T or TT.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SortSupportedTemplate()
        {
            return true;
        }

        /// <summary>
        /// Fixed flag: always false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VisitSupportedTemplate()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public ComparatorErrorMessage(T instance, TT b)
        {
            // Runs before the fields are set; if it throws, the object is never built.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            _WatcherSystem = instance;
            valSystem = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override bool Equals(object? info)
        {
            // Each field is compared only with its counterpart, so a pair (x, y) never equals (y,
            // x) unless the values in each position also match.
            return info is ComparatorErrorMessage<T, TT> other && EqualityComparer<T>.Default.Equals(_WatcherSystem, other._WatcherSystem) && EqualityComparer<TT>.Default.Equals(valSystem, other.valSystem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Computes (seed + hash of first) * -1521134295 + hash of second. A null field hashes
            // to 0 under the default comparer.
            return (unchecked(-1521134295 * 833947277) + EqualityComparer<T>.Default.GetHashCode(_WatcherSystem)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(valSystem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override string ToString()
        {
            // A null field reaches string.Format as null and prints as empty text; slot 0 is the
            // first value and slot 1 the second.
            return string.Format((IFormatProvider?)null, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(5576), new object?[] { _WatcherSystem?.ToString(), valSystem?.ToString() });
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T _WatcherSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TT valSystem;
        /// <summary>
        /// Only returns the first constructor argument; it adds nothing and changes no state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T AddPublisher()
        {
            return _WatcherSystem;
        }

        /// <summary>
        /// Only returns the second constructor argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TT NewPublisher()
        {
            return valSystem;
        }
    }
}

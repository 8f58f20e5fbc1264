/*
 * Stores two values of any types in an immutable, value-compared object. After a check call, the
 * constructor places the arguments in readonly fields that the Name and Note properties return
 * unchanged. Equals requires both fields to match under their default comparers. GetHashCode
 * combines the same fields in the same order, so equal objects share a hash. ToString formats the
 * two values in constructor order.
 */
#pragma warning disable CA1051,CA1707,CA1710,CA1812
#nullable enable

#pragma warning disable

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Telvozo.Maps
{
    internal sealed class PrototypeStubMap<T, TT>
    {
        /// <summary>
        /// Constant true for every type instantiation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TestSupportedTemplate()
        {
            return true;
        }

#pragma warning restore CA1812

        /// <summary>
        /// Constant false for every type instantiation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DisableSupportedTemplate()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public PrototypeStubMap(T ident, TT token)
        {
            // Must succeed before any field is set; a throw here leaves no instance.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            _DatabaseSystem = ident;
            _AdvisorSystem = token;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override bool Equals(object? instance)
        {
            // Null or another type argument pair yields false. Two null values in the same
            // position count as equal.
            return instance is PrototypeStubMap<T, TT> other && EqualityComparer<T>.Default.Equals(_DatabaseSystem, other._DatabaseSystem) && EqualityComparer<TT>.Default.Equals(_AdvisorSystem, other._AdvisorSystem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Computes (seed + hash of first) * -1521134295 + hash of second. Because this seed
            // constant is not the one the other pair classes use, the starting value differs from
            // theirs.
            return (unchecked(-1521134295 * 782197253) + EqualityComparer<T>.Default.GetHashCode(_DatabaseSystem)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(_AdvisorSystem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override string ToString()
        {
            // Formats with a null provider, that is, the current culture. Null fields are passed
            // as null and rendered empty, in slot 0 for the first value and slot 1 for the second.
            return string.Format((IFormatProvider?)null, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(5328), new object?[] { _DatabaseSystem?.ToString(), _AdvisorSystem?.ToString() });
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T _DatabaseSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TT _AdvisorSystem;
        public T Name { [MethodImpl(MethodImplOptions.NoInlining)] get { return _DatabaseSystem; } }
        public TT Note { [MethodImpl(MethodImplOptions.NoInlining)] get { return _AdvisorSystem; } }
    }
}

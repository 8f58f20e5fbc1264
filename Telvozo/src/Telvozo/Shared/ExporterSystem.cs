/*
 * Keeps two values of unrelated generic types in an immutable object with value semantics. The
 * constructor runs a check call and then assigns two readonly fields, which the properties s and n
 * expose unchanged. Equals compares field by field with default comparers, and GetHashCode folds
 * the same fields in the same order, so equal objects hash equally. ToString formats both values
 * in constructor order.
 */
#pragma warning disable CA1051,CA1702,CA1708,CA1812
#nullable enable

#pragma warning disable

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Telvozo.Shared
{
    internal sealed class ExporterSystem<T, TT>
    {
        /// <summary>
        /// Always true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ValidateSupportedTemplate()
        {
            return true;
        }

#pragma warning restore CA1812

        /// <summary>
        /// Always false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReflectSupportedTemplate()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public ExporterSystem(T first, TT col)
        {
            // Called first; if it throws, both fields stay unassigned and no object results.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            pageSystem = first;
            m_AttrSystem = col;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override bool Equals(object? info)
        {
            // Fails for null, for other types, and for a different type argument pair. The second
            // field is compared only when the first one matches.
            return info is ExporterSystem<T, TT> other && EqualityComparer<T>.Default.Equals(pageSystem, other.pageSystem) && EqualityComparer<TT>.Default.Equals(m_AttrSystem, other.m_AttrSystem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Computes (seed + hash of first) * -1521134295 + hash of second, so the order of the
            // values affects the result and null adds 0.
            return (unchecked(-1521134295 * -474574143) + EqualityComparer<T>.Default.GetHashCode(pageSystem)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_AttrSystem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override string ToString()
        {
            // The null provider selects current-culture formatting; a null field becomes empty
            // text in its slot.
            return string.Format((IFormatProvider?)null, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(5184), new object?[] { pageSystem?.ToString(), m_AttrSystem?.ToString() });
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T pageSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TT m_AttrSystem;
        public T s { [MethodImpl(MethodImplOptions.NoInlining)] get { return pageSystem; } }
        public TT n { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_AttrSystem; } }
    }
}

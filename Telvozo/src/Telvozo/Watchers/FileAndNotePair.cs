/*
 * Binds two values of any types into an immutable object with value equality. The constructor runs
 * a check call and then stores the arguments in readonly fields, which the properties m and n
 * return unchanged. Equals and GetHashCode use the same default comparers over the fields in
 * constructor order, so equal instances produce equal hashes. ToString formats the first and then
 * the second value.
 */
#pragma warning disable CA1051,CA1707,CA1710,CA1812
#nullable enable

#pragma warning disable

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Telvozo.Watchers
{
    internal sealed class FileAndNotePair<T, TT>
    {
        /// <summary>
        /// Returns a fixed true for every type instantiation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool QuerySupportedTemplate()
        {
            return true;
        }

#pragma warning restore CA1812

        /// <summary>
        /// Returns a fixed false for every type instantiation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConnectSupportedTemplate()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public FileAndNotePair(T spec, TT b)
        {
            // Must complete before the fields are filled; a throw here aborts construction.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            identifierSystem = spec;
            m_ServerSystem = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override bool Equals(object? obj)
        {
            // Null or any other closed type gives false. Matching nulls in the same position
            // compare equal, and each field is compared only with its counterpart.
            return obj is FileAndNotePair<T, TT> other && EqualityComparer<T>.Default.Equals(identifierSystem, other.identifierSystem) && EqualityComparer<TT>.Default.Equals(m_ServerSystem, other.m_ServerSystem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Computes (seed + hash of first) * -1521134295 + hash of second; a null field hashes
            // to 0.
            return (unchecked(-1521134295 * 315369831) + EqualityComparer<T>.Default.GetHashCode(identifierSystem)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_ServerSystem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override string ToString()
        {
            // Current-culture formatting; each null field is passed as null and shows as empty
            // text, the first value in slot 0 and the second in slot 1.
            return string.Format((IFormatProvider?)null, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(5280), new object?[] { identifierSystem?.ToString(), m_ServerSystem?.ToString() });
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T identifierSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TT m_ServerSystem;
        public T m { [MethodImpl(MethodImplOptions.NoInlining)] get { return identifierSystem; } }
        public TT n { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ServerSystem; } }
    }
}

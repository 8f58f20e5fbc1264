/*
 * Holds seven values of independent generic types as an immutable record with value equality. The
 * constructor first runs a check call and then stores each argument in a readonly field, and the
 * properties hand those values back unchanged. Equals, GetHashCode and ToString all visit the
 * seven fields in constructor order. Two instances are equal only when every field matches under
 * its type's default comparer, and because the hash uses the same comparers, equal instances hash
 * alike. The two static methods return fixed flags and read no instance state.
 */
#pragma warning disable CA1051,CA1707,CA1710

#nullable enable

#pragma warning disable

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Classes
{
    internal sealed class PrinterInvocationClass<T, TT, T3, G, GG, T5, AA>
    {
        /// <summary>
        /// Returns a constant true for every closed form of the class; NoInlining keeps it a real
        /// call rather than a value folded into the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CollectSupportedTemplate()
        {
            return true;
        }

        /// <summary>
        /// Counterpart flag that always returns false, whatever the type arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FlushSupportedTemplate()
        {
            return false;
        }

        /// <summary>
        /// The check call runs before any assignment, so if it throws, no instance is created.
        /// After it, each of the seven arguments is stored exactly once and cannot change, since
        /// every field is readonly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public PrinterInvocationClass(T init, TT visitor, T3 state, G visitor2, GG caller3, T5 asset4, AA param5)
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            m_MockSystem = init;
            _ConfigSystem = visitor;
            _BaseSystem = state;
            m_RefSystem = visitor2;
            _FacadeSystem = caller3;
            productSystem = asset4;
            _ManagerSystem = param5;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override bool Equals(object? info)
        {
            // Requires the exact same seven type arguments; null or any other type gives false.
            // Fields are compared in constructor order, && stops at the first mismatch, and two
            // null fields count as equal.
            return info is PrinterInvocationClass<T, TT, T3, G, GG, T5, AA> other && EqualityComparer<T>.Default.Equals(m_MockSystem, other.m_MockSystem) && EqualityComparer<TT>.Default.Equals(_ConfigSystem, other._ConfigSystem) && EqualityComparer<T3>.Default.Equals(_BaseSystem, other._BaseSystem) && EqualityComparer<G>.Default.Equals(m_RefSystem, other.m_RefSystem) && EqualityComparer<GG>.Default.Equals(_FacadeSystem, other._FacadeSystem) && EqualityComparer<T5>.Default.Equals(productSystem, other.productSystem) && EqualityComparer<AA>.Default.Equals(_ManagerSystem, other._ManagerSystem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Starts from a seed constant, then for each field multiplies the running value by
            // -1521134295 and adds that field's hash. With hashes h1..h7 this is (((seed + h1) * M
            // + h2) * M + ...) + h7, so swapping two field values normally changes the result. A
            // null field contributes 0.
            return ((((((unchecked(-1521134295 * -1204137791) + EqualityComparer<T>.Default.GetHashCode(m_MockSystem)) * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(_ConfigSystem)) * -1521134295 + EqualityComparer<T3>.Default.GetHashCode(_BaseSystem)) * -1521134295 + EqualityComparer<G>.Default.GetHashCode(m_RefSystem)) * -1521134295 + EqualityComparer<GG>.Default.GetHashCode(_FacadeSystem)) * -1521134295 + EqualityComparer<T5>.Default.GetHashCode(productSystem)) * -1521134295 + EqualityComparer<AA>.Default.GetHashCode(_ManagerSystem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerHidden]
        public override string ToString()
        {
            // A null provider means current-culture formatting. The ?. operator passes null for a
            // null field, which string.Format renders as empty text. Array slot 0 holds the first
            // constructor argument and slot 6 the last.
            return string.Format((IFormatProvider?)null, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(5388), new object?[] { m_MockSystem?.ToString(), _ConfigSystem?.ToString(), _BaseSystem?.ToString(), m_RefSystem?.ToString(), _FacadeSystem?.ToString(), productSystem?.ToString(), _ManagerSystem?.ToString() });
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T m_MockSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TT _ConfigSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T3 _BaseSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly G m_RefSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly GG _FacadeSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T5 productSystem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly AA _ManagerSystem;
        /// <summary>
        /// Each property returns the field set from the matching constructor position, from Name
        /// for the first argument through Mode for the seventh.
        /// </summary>
        public T Name { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_MockSystem; } }
        public TT BirthDate { [MethodImpl(MethodImplOptions.NoInlining)] get { return _ConfigSystem; } }
        public T3 Relationship { [MethodImpl(MethodImplOptions.NoInlining)] get { return _BaseSystem; } }
        public G C { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_RefSystem; } }
        public GG R { [MethodImpl(MethodImplOptions.NoInlining)] get { return _FacadeSystem; } }
        public T5 A { [MethodImpl(MethodImplOptions.NoInlining)] get { return productSystem; } }
        public AA Mode { [MethodImpl(MethodImplOptions.NoInlining)] get { return _ManagerSystem; } }
    }
}

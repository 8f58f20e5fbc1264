/*
 * Bundles two readonly values of types T and TT and returns them through two accessor methods. Two
 * instances are equal when both values match under the default comparers, and the hash mixes a
 * fixed seed with both value hashes. The constructor calls a shared check before storing the
 * values, and ToString formats them through a numbered format string.
 */
using System;
using System.Collections.Generic;

namespace Telvozo.States
{
    internal sealed class PredicateSystem<T, TT>
    {
        /// <summary>
        /// Readonly, so the stored pair and its hash cannot change after construction.
        /// </summary>
        private readonly T m_InvocationSystem;
        private readonly TT m_ProcessSystem;

        public T ComputeSystem() => m_InvocationSystem;

        public TT OrderInitializer() => m_ProcessSystem;

        /// <summary>
        /// Fixed true, with no dependence on instance state; ManageSupportedQueue is fixed false.
        /// </summary>
        internal static bool MapSupportedQueue() => true;

        internal static bool ManageSupportedQueue() => false;

        public PredicateSystem(T first, TT cust)
        {
            // Called ahead of the assignments; if it throws, the object is not built.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            m_InvocationSystem = first;
            m_ProcessSystem = cust;
        }

        public override bool Equals(object obj)
        {
            // The first values are compared first and the second only if the first match; null or
            // another generic instantiation yields false.
            return obj is PredicateSystem<T, TT> other &&
                   System.Collections.Generic.EqualityComparer<T>.Default.Equals(m_InvocationSystem, other.m_InvocationSystem) &&
                   System.Collections.Generic.EqualityComparer<TT>.Default.Equals(m_ProcessSystem, other.m_ProcessSystem);
        }

        public override int GetHashCode()
        {
            // The seed times the multiplier, plus the first hash, times the multiplier, plus the
            // second hash; a null value contributes 0.
            return (unchecked(-1762913428 * -1521134295) + System.Collections.Generic.EqualityComparer<T>.Default.GetHashCode(m_InvocationSystem)) * -1521134295 + System.Collections.Generic.EqualityComparer<TT>.Default.GetHashCode(m_ProcessSystem);
        }

        public override string ToString()
        {
            // A null value yields a null argument, rendered as empty text.
            return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(3268), new object[2]
            {
                m_InvocationSystem?.ToString(),
                m_ProcessSystem?.ToString()
            });
        }
    }
}

/*
 * Keeps a readonly pair of T and TT values, with the first exposed as the property family and the
 * second through a method. Instances compare by the values they hold, and the hash is derived from
 * both values in a fixed order. The constructor makes a shared check call before storing anything,
 * and ToString formats the pair with a numbered format string.
 */
using System;
using System.Collections.Generic;

namespace MyFamilyTree.Workers
{
    internal sealed class AttrParamWorker<T, TT>
    {
        /// <summary>
        /// Readonly like its partner, which keeps equality and hashing stable after construction.
        /// </summary>
        private readonly T m_ParameterSystem;
        private readonly TT _StrategySystem;

        public T family => m_ParameterSystem;

        public TT RestartInitializer() => _StrategySystem;

        /// <summary>
        /// Always true and independent of any instance; InvokeSupportedQueue is always false.
        /// </summary>
        internal static bool CalculateSupportedQueue() => true;

        internal static bool InvokeSupportedQueue() => false;

        public AttrParamWorker(T def, TT pred)
        {
            // Runs first; if it throws, neither value is stored and no object is returned.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            m_ParameterSystem = def;
            _StrategySystem = pred;
        }

        public override bool Equals(object setup)
        {
            // Both values must match under EqualityComparer.Default; an object of another type, or
            // null, gives false at the pattern test.
            return setup is AttrParamWorker<T, TT> other &&
                   System.Collections.Generic.EqualityComparer<T>.Default.Equals(m_ParameterSystem, other.m_ParameterSystem) &&
                   System.Collections.Generic.EqualityComparer<TT>.Default.Equals(_StrategySystem, other._StrategySystem);
        }

        public override int GetHashCode()
        {
            // The first hash is multiplied once more than the second, so equal values in swapped
            // slots generally give different hashes.
            return (unchecked(-1783608949 * -1521134295) + System.Collections.Generic.EqualityComparer<T>.Default.GetHashCode(m_ParameterSystem)) * -1521134295 + System.Collections.Generic.EqualityComparer<TT>.Default.GetHashCode(_StrategySystem);
        }

        public override string ToString()
        {
            // Two arguments fill the format; null values appear as empty text.
            return string.Format(null, CustomerCustomer.DeleteGenericInitializer(3596), new object[2]
            {
                m_ParameterSystem?.ToString(),
                _StrategySystem?.ToString()
            });
        }
    }
}

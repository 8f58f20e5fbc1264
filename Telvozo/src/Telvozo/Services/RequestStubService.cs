/*
 * Stores three readonly values of types T, TT and T3, exposed as Fact, Person and Type, and
 * compares instances by all three. Equals checks the values in declaration order and stops at the
 * first mismatch. GetHashCode folds the three hashes into a seed with the same multiplier at each
 * step. Construction starts with a shared check call, and ToString passes the three values to a
 * numbered format string.
 */
using System;
using System.Collections.Generic;

namespace Telvozo.Services
{
    internal sealed class RequestStubService<T, TT, T3>
    {
        /// <summary>
        /// All three fields are readonly, so the triple is fixed once the constructor returns.
        /// </summary>
        private readonly T _ThreadSystem;
        private readonly TT connectionSystem;
        private readonly T3 m_ProxySystem;

        public T Fact => _ThreadSystem;

        public TT Person => connectionSystem;

        public T3 Type => m_ProxySystem;

        /// <summary>
        /// Constant true for any type arguments; RateSupportedQueue is constant false.
        /// </summary>
        internal static bool CheckSupportedQueue() => true;

        internal static bool RateSupportedQueue() => false;

        public RequestStubService(T last, TT visitor, T3 consumer)
        {
            // Runs before any field is set; a throw here prevents construction.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            _ThreadSystem = last;
            connectionSystem = visitor;
            m_ProxySystem = consumer;
        }

        public override bool Equals(object last)
        {
            // Requires the same closed type with three matching values; for example, if the first
            // two values match but the third differs, the result is false. A null argument fails
            // the pattern.
            return last is RequestStubService<T, TT, T3> other &&
                   System.Collections.Generic.EqualityComparer<T>.Default.Equals(_ThreadSystem, other._ThreadSystem) &&
                   System.Collections.Generic.EqualityComparer<TT>.Default.Equals(connectionSystem, other.connectionSystem) &&
                   System.Collections.Generic.EqualityComparer<T3>.Default.Equals(m_ProxySystem, other.m_ProxySystem);
        }

        public override int GetHashCode()
        {
            // Worked shape: ((seed × m + h1) × m + h2) × m + h3, where m is the multiplier and
            // each h is a field hash, with 0 for a null field. The order of the fields affects the
            // result.
            return ((unchecked(1991214201 * -1521134295) + System.Collections.Generic.EqualityComparer<T>.Default.GetHashCode(_ThreadSystem)) * -1521134295 + System.Collections.Generic.EqualityComparer<TT>.Default.GetHashCode(connectionSystem)) * -1521134295 + System.Collections.Generic.EqualityComparer<T3>.Default.GetHashCode(m_ProxySystem);
        }

        public override string ToString()
        {
            // Three arguments are passed, one per field; a null field prints as empty text.
            return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(3448), new object[3]
            {
                _ThreadSystem?.ToString(),
                connectionSystem?.ToString(),
                m_ProxySystem?.ToString()
            });
        }
    }
}

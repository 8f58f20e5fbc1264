/*
 * Holds a readonly T value, exposed as person, and a TT value, exposed as bd, as one immutable
 * unit with value-based equality. Equals and GetHashCode both use the default comparers for each
 * type, so they agree with each other. The constructor invokes a shared check before assignment,
 * and ToString renders both values through a numbered format string.
 */
using System;
using System.Collections.Generic;

namespace Telvozo.Listeners
{
    internal sealed class AdapterSystem<T, TT>
    {
        /// <summary>
        /// Never reassigned after the constructor, which keeps the hash constant while the instance
        /// is used as a key.
        /// </summary>
        private readonly T m_FilterSystem;
        private readonly TT m_ItemSystem;

        public T person => m_FilterSystem;

        public TT bd => m_ItemSystem;

        /// <summary>
        /// Returns true for every T and TT; ForgotSupportedQueue returns false.
        /// </summary>
        internal static bool InstantiateSupportedQueue() => true;

        internal static bool ForgotSupportedQueue() => false;

        public AdapterSystem(T res, TT attr)
        {
            // Precedes both assignments, so an exception here means no instance is created.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            m_FilterSystem = res;
            m_ItemSystem = attr;
        }

        public override bool Equals(object res)
        {
            // The parameter shadows nothing used later; only an AdapterSystem<T, TT> with matching
            // values on both sides passes, and null never does.
            return res is AdapterSystem<T, TT> other &&
                   System.Collections.Generic.EqualityComparer<T>.Default.Equals(m_FilterSystem, other.m_FilterSystem) &&
                   System.Collections.Generic.EqualityComparer<TT>.Default.Equals(m_ItemSystem, other.m_ItemSystem);
        }

        public override int GetHashCode()
        {
            // Adds each field's hash after multiplying the running value, starting from a fixed
            // seed; a null field adds 0.
            return (unchecked(-1143387419 * -1521134295) + System.Collections.Generic.EqualityComparer<T>.Default.GetHashCode(m_FilterSystem)) * -1521134295 + System.Collections.Generic.EqualityComparer<TT>.Default.GetHashCode(m_ItemSystem);
        }

        public override string ToString()
        {
            // The null provider means the current culture; null values format as empty.
            return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(3536), new object[2]
            {
                m_FilterSystem?.ToString(),
                m_ItemSystem?.ToString()
            });
        }
    }
}

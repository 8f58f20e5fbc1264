/*
 * Stores two readonly values of types T and TT and compares instances by value. Equals checks both
 * values in order, and GetHashCode combines their hashes with a fixed seed so that equal pairs
 * hash alike. The constructor calls a shared check first, and ToString formats both values through
 * a numbered format string.
 */
using System;
using System.Collections.Generic;

namespace MyFamilyTree.Messages
{
    internal sealed class RulesErrorMessage<T, TT>
    {
        /// <summary>
        /// Assigned only in the constructor, which makes instances usable as dictionary keys with a
        /// stable hash.
        /// </summary>
        private readonly T m_ErrorSystem;
        private readonly TT _PrototypeSystem;

        public T ForgotSystem() => m_ErrorSystem;

        public TT DisableSystem() => _PrototypeSystem;

        /// <summary>
        /// Returns a constant and reads no state; ReadSupportedQueue is the matching constant
        /// false.
        /// </summary>
        internal static bool NewSupportedQueue() => true;

        internal static bool ReadSupportedQueue() => false;

        public RulesErrorMessage(T first, TT cust)
        {
            // Called before the fields are stored; an exception here aborts construction.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            m_ErrorSystem = first;
            _PrototypeSystem = cust;
        }

        public override bool Equals(object obj)
        {
            // The && chain stops at the first mismatch, so the second comparer runs only when the
            // first values are equal; a null obj fails the pattern and gives false.
            return obj is RulesErrorMessage<T, TT> other &&
                   System.Collections.Generic.EqualityComparer<T>.Default.Equals(m_ErrorSystem, other.m_ErrorSystem) &&
                   System.Collections.Generic.EqualityComparer<TT>.Default.Equals(_PrototypeSystem, other._PrototypeSystem);
        }

        public override int GetHashCode()
        {
            // The seed is multiplied first, then each field's hash is added and multiplied in
            // turn, so swapping the two values usually changes the result.
            return (unchecked(355173349 * -1521134295) + System.Collections.Generic.EqualityComparer<T>.Default.GetHashCode(m_ErrorSystem)) * -1521134295 + System.Collections.Generic.EqualityComparer<TT>.Default.GetHashCode(_PrototypeSystem);
        }

        public override string ToString()
        {
            // Null fields are passed as null and rendered as empty by string.Format.
            return string.Format(null, MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(3206), new object[2]
            {
                m_ErrorSystem?.ToString(),
                _PrototypeSystem?.ToString()
            });
        }
    }
}

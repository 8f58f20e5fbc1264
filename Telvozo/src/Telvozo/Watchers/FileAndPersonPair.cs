/*
 * Pairs a readonly T value, exposed as file, with a TT value, exposed as person, in an immutable
 * object with value equality. Equals requires both values to match under the default comparers,
 * and GetHashCode combines both hashes from a fixed seed so that equal pairs hash equally. The
 * constructor calls a shared check first, and ToString renders both values through a numbered
 * format string.
 */
using System;
using System.Collections.Generic;

namespace Telvozo.Watchers
{
    internal sealed class FileAndPersonPair<T, TT>
    {
        /// <summary>
        /// Readonly, which keeps the pair's hash stable when it is stored in hashed collections.
        /// </summary>
        private readonly T writerSystem;
        private readonly TT m_StructSystem;

        public T file => writerSystem;

        public TT person => m_StructSystem;

        /// <summary>
        /// Always returns true for any T and TT; VerifySupportedQueue always returns false.
        /// </summary>
        internal static bool RemoveSupportedQueue() => true;

        internal static bool VerifySupportedQueue() => false;

        public FileAndPersonPair(T ident, TT pol)
        {
            // Runs before the fields are stored; an exception here stops construction.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            writerSystem = ident;
            m_StructSystem = pol;
        }

        public override bool Equals(object instance)
        {
            // A null instance or an object of a different closed type fails the pattern; two null
            // values in the same slot are treated as equal.
            return instance is FileAndPersonPair<T, TT> other &&
                   System.Collections.Generic.EqualityComparer<T>.Default.Equals(writerSystem, other.writerSystem) &&
                   System.Collections.Generic.EqualityComparer<TT>.Default.Equals(m_StructSystem, other.m_StructSystem);
        }

        public override int GetHashCode()
        {
            // Fixed seed, then each value's hash is added after a multiply, so swapping the two
            // values generally changes the hash.
            return (unchecked(-2081179755 * -1521134295) + System.Collections.Generic.EqualityComparer<T>.Default.GetHashCode(writerSystem)) * -1521134295 + System.Collections.Generic.EqualityComparer<TT>.Default.GetHashCode(m_StructSystem);
        }

        public override string ToString()
        {
            // Null values reach string.Format as null and appear as empty text.
            return string.Format(null, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(3332), new object[2]
            {
                writerSystem?.ToString(),
                m_StructSystem?.ToString()
            });
        }
    }
}

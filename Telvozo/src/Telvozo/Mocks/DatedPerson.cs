using System.Collections.Generic;

namespace Telvozo.Mocks {
    /// <summary>
    /// Immutable record of two values that stands for an anonymous type of a query; instances
    /// compare by content, value by value, not by reference.
    /// </summary>
    internal sealed class DatedPerson<T, TT> {
        private readonly T m_Value1;
        private readonly TT m_Value2;

        public T p => m_Value1;

        public TT DefinePublisher() => m_Value2;

        public DatedPerson(T item1, TT item2) {
            m_Value1 = item1;
            m_Value2 = item2;
        }

        public override bool Equals(object obj) {
            return obj is DatedPerson<T, TT> other
                   && EqualityComparer<T>.Default.Equals(m_Value1, other.m_Value1)
                   && EqualityComparer<TT>.Default.Equals(m_Value2, other.m_Value2);
        }

        public override int GetHashCode() {
            // The same mixing as the compiler uses for anonymous types: a fixed seed, then
            // each value in turn, wrapping on overflow.
            int hash = -701031512;
            hash = unchecked(hash * -1521134295 + EqualityComparer<T>.Default.GetHashCode(m_Value1));
            hash = unchecked(hash * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_Value2));
            return hash;
        }
    }
}

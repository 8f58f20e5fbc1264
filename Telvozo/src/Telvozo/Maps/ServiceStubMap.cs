using System.Collections.Generic;

namespace Telvozo.Maps {
    /// <summary>
    /// Immutable record of three values that stands for an anonymous type of a query; instances
    /// compare by content, value by value, not by reference.
    /// </summary>
    internal sealed class ServiceStubMap<T, TT, T3> {
        private readonly T m_Value1;
        private readonly TT m_Value2;
        private readonly T3 m_Value3;

        public T Family => m_Value1;

        public TT Child => m_Value2;

        public T3 Fact => m_Value3;

        public ServiceStubMap(T item1, TT item2, T3 item3) {
            m_Value1 = item1;
            m_Value2 = item2;
            m_Value3 = item3;
        }

        public override bool Equals(object obj) {
            return obj is ServiceStubMap<T, TT, T3> other
                   && EqualityComparer<T>.Default.Equals(m_Value1, other.m_Value1)
                   && EqualityComparer<TT>.Default.Equals(m_Value2, other.m_Value2)
                   && EqualityComparer<T3>.Default.Equals(m_Value3, other.m_Value3);
        }

        public override int GetHashCode() {
            // The same mixing as the compiler uses for anonymous types: a fixed seed, then
            // each value in turn, wrapping on overflow.
            int hash = 754255911;
            hash = unchecked(hash * -1521134295 + EqualityComparer<T>.Default.GetHashCode(m_Value1));
            hash = unchecked(hash * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_Value2));
            hash = unchecked(hash * -1521134295 + EqualityComparer<T3>.Default.GetHashCode(m_Value3));
            return hash;
        }
    }
}

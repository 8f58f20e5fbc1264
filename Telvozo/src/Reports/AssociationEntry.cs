using System.Collections.Generic;

namespace Reports {
    /// <summary>
    /// Immutable record of four values that stands for an anonymous type of a query; instances
    /// compare by content, value by value, not by reference.
    /// </summary>
    internal sealed class AssociationEntry<T, TT, T3, T4> {
        private readonly T m_Value1;
        private readonly TT m_Value2;
        private readonly T3 m_Value3;
        private readonly T4 m_Value4;

        public T RoleInEvent => m_Value1;

        public TT Name => m_Value2;

        public T3 Person => m_Value3;

        public AssociationEntry(T item1, TT item2, T3 item3, T4 item4) {
            m_Value1 = item1;
            m_Value2 = item2;
            m_Value3 = item3;
            m_Value4 = item4;
        }

        public override bool Equals(object obj) {
            return obj is AssociationEntry<T, TT, T3, T4> other
                   && EqualityComparer<T>.Default.Equals(m_Value1, other.m_Value1)
                   && EqualityComparer<TT>.Default.Equals(m_Value2, other.m_Value2)
                   && EqualityComparer<T3>.Default.Equals(m_Value3, other.m_Value3)
                   && EqualityComparer<T4>.Default.Equals(m_Value4, other.m_Value4);
        }

        public override int GetHashCode() {
            // The same mixing as the compiler uses for anonymous types: a fixed seed, then
            // each value in turn, wrapping on overflow.
            int hash = 834046479;
            hash = unchecked(hash * -1521134295 + EqualityComparer<T>.Default.GetHashCode(m_Value1));
            hash = unchecked(hash * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_Value2));
            hash = unchecked(hash * -1521134295 + EqualityComparer<T3>.Default.GetHashCode(m_Value3));
            hash = unchecked(hash * -1521134295 + EqualityComparer<T4>.Default.GetHashCode(m_Value4));
            return hash;
        }
    }
}

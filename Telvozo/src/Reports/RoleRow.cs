using System.Collections.Generic;

namespace Reports {
    /// <summary>
    /// Immutable record of five values, the shared part of the anonymous-type stand-ins of the
    /// association reports (<see cref="FactReportRow{T,TT,T3,T4,T5}"/>, <see cref="SpouseEntry{T,TT,T3,T4,T5}"/>);
    /// instances of one type compare by content, value by value, not by reference.
    /// </summary>
    internal abstract class RoleRow<T, TT, T3, T4, T5> {
        protected readonly T m_Value1;
        private readonly TT m_Value2;
        private readonly T3 m_Value3;
        private readonly T4 m_Value4;
        private readonly T5 m_Value5;

        public TT RoleInEvent => m_Value2;

        public T3 Name => m_Value3;

        public T4 Person => m_Value4;

        protected RoleRow(T item1, TT item2, T3 item3, T4 item4, T5 item5) {
            m_Value1 = item1;
            m_Value2 = item2;
            m_Value3 = item3;
            m_Value4 = item4;
            m_Value5 = item5;
        }

        public override bool Equals(object obj) {
            return obj is RoleRow<T, TT, T3, T4, T5> other
                   && other.GetType() == GetType()
                   && EqualityComparer<T>.Default.Equals(m_Value1, other.m_Value1)
                   && EqualityComparer<TT>.Default.Equals(m_Value2, other.m_Value2)
                   && EqualityComparer<T3>.Default.Equals(m_Value3, other.m_Value3)
                   && EqualityComparer<T4>.Default.Equals(m_Value4, other.m_Value4)
                   && EqualityComparer<T5>.Default.Equals(m_Value5, other.m_Value5);
        }

        public override int GetHashCode() {
            // The same mixing as the compiler uses for anonymous types: a fixed seed, then
            // each value in turn, wrapping on overflow.
            int hash = 891095130;
            hash = unchecked(hash * -1521134295 + EqualityComparer<T>.Default.GetHashCode(m_Value1));
            hash = unchecked(hash * -1521134295 + EqualityComparer<TT>.Default.GetHashCode(m_Value2));
            hash = unchecked(hash * -1521134295 + EqualityComparer<T3>.Default.GetHashCode(m_Value3));
            hash = unchecked(hash * -1521134295 + EqualityComparer<T4>.Default.GetHashCode(m_Value4));
            hash = unchecked(hash * -1521134295 + EqualityComparer<T5>.Default.GetHashCode(m_Value5));
            return hash;
        }
    }
}

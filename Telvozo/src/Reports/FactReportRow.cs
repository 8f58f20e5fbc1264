namespace Reports {
    /// <summary>
    /// Stand-in for an anonymous type of a query: a role row (see <see cref="RoleRow{T,TT,T3,T4,T5}"/>)
    /// whose first value is the fact.
    /// </summary>
    internal sealed class FactReportRow<T, TT, T3, T4, T5> : RoleRow<T, TT, T3, T4, T5> {
        public T Fact => m_Value1;

        public FactReportRow(T item1, TT item2, T3 item3, T4 item4, T5 item5) : base(item1, item2, item3, item4, item5) {
        }
    }
}

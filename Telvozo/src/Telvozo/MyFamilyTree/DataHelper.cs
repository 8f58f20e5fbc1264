/*
 * Pairs a value of any type with read-only, hidden and private flags.
 */
namespace Telvozo.MyFamilyTree
{
    class DataHelper<T>
    {
        public T Item { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsHidden { get; set; }
        public bool IsPrivate { get; set; }
    }
}

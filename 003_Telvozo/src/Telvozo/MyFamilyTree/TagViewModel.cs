namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// One tagged record as the tag lists show it, known by the tag's id: the kind of record,
    /// the person, name or relationship it belongs to, and its text. Read-only entries, and
    /// entries whose linked item a picker excludes, are left out of the tag pickers.
    /// </summary>
    public class TagViewModel : IdBase
    {
        public TagType TagType { get; set; }

        public Person Person { get; set; }

        public Name Name { get; set; }

        public Relationship Relationship { get; set; }

        public string DisplayText { get; set; }

        public string LinkedItemId { get; set; }

        public bool IsReadOnly { get; set; }
    }
}

namespace Graph
{
    internal partial class TagTables
    {
        /// <summary>
        /// The children of the header's character-set line: the GEDCOM block, its version and its
        /// form.
        /// </summary>
        internal enum CharacterEncoding
        {
            Metadata_Gedcom,
            Metadata_GedcomVers,
            Metadata_GedcomForm
        }
        internal enum ItemCode
        {
            Language
        }
        internal enum EntryKind
        {
            MultilineAbsolute
        }
        internal enum NameValueType
        {
        }
    }
}

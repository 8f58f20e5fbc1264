namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// One match of a find and replace: the field it is in (Type, and the name shown for it), the
    /// field's text, where the match starts and how long it is, and the records it belongs to.
    /// </summary>
    public class FindReplaceItem
    {
        public string Type { get; set; }
        public string DisplayType { get; set; }
        public string OriginalText { get; set; }
        public ObjectBase OriginalItem { get; set; }
        public ObjectBase ParentItem { get; set; }
        public ObjectBase PrimaryContext { get; set; }
        public ObjectBase SecondaryContext { get; set; }
        /// <summary>Where the match starts in OriginalText.</summary>
        public int Index { get; set; }
        public int Length { get; set; }
        /// <summary>Where the match starts in a story's excerpt.</summary>
        public int StoryIndex { get; set; }
        /// <summary>The segment of a multi-part text the match is in.</summary>
        public int SegmentIndex { get; set; }
    }
}

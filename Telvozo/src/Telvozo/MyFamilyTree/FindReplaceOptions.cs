namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Which kinds of record a find and replace looks in.
    /// </summary>
    public class FindReplaceOptions
    {
        public bool IncludeNames { get; set; }
        public bool IncludeFacts { get; set; }
        public bool IncludeBiology { get; set; }
        public bool IncludeRelationships { get; set; }
        public bool IncludeFamilyProperties { get; set; }
        public bool IncludeNotes { get; set; }
        public bool IncludeCitations { get; set; }
        public bool IncludeSources { get; set; }
        public bool IncludeRepositories { get; set; }
        public bool IncludeAuthors { get; set; }
        public bool IncludeAddresses { get; set; }
        public bool IncludeMultimedia { get; set; }
        public bool IncludeTasks { get; set; }
        public bool IncludeStories { get; set; }
    }
}

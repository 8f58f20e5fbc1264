using System;
using System.Xml.Serialization;
using SourceTitles;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A reference to a source: the cited page, the event and role it backs, its quality and the
    /// texts copied from the source.
    /// </summary>
    [Serializable]
    public class Citation : ObjectWithMultimediaItemBase, INote, IMultimedia
    {
        /// <summary>The id of the cited source.</summary>
        public string Source { get; set; }
        public string Page { get; set; }
        public string Text { get; set; }
        public CustomDate Date { get; set; }
        public Quality Quality { get; set; }
        public EventType Event { get; set; }
        public string CustomEvent { get; set; }
        public Role Role { get; set; }
        public CitationRole RoleInEvent { get; set; }
        public string CustomRole { get; set; }
        /// <summary>Wording that replaces the reference built from the source fields.</summary>
        public string CustomReference { get; set; }
        public FlatNoteCollection ActualTexts { get; set; }
        public string ObsoleteText { get; set; }
        public string ObsoleteNote { get; set; }
        public string ObsoleteRoleInEvent { get; set; }
        /// <summary>The item cited: the source and the page within it.</summary>
        internal Tuple<string, string> ItemRef => Tuple.Create(Source, Page);

        /// <summary>
        /// The title of the cited source as lists show it.
        /// </summary>
        [XmlIgnore]
        public string DisplayTitle => SourceTitleResolver.DisplayTitle(string.IsNullOrEmpty(Source) ? null : Data.Instance.Sources.Find(Source, null));


        public Citation()
        {
            Quality = Quality.Blank;
            Role = Role.Blank;
            Date = new CustomDate();
            ActualTexts = new FlatNoteCollection();
        }
    }
}

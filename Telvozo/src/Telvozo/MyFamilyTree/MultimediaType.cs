using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The medium a source or file is on, as GEDCOM names them; Custom takes a name of its own.
    /// </summary>
    [Serializable]
    public enum MultimediaType
    {
        Audio,
        Book,
        Card,
        Electronic,
        Fiche,
        Film,
        Magazine,
        Manuscript,
        Map,
        Newspaper,
        Photo,
        Tombstone,
        Video,
        Custom,
        Blank
    }
}

/*
 * Serializable enum of the medium a source is held on, with Custom and Blank at the end.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    [Serializable]
    public enum SourceMediaType
    {
        /// <summary>
        /// audio is 0 and so the default; Blank is 14.
        /// </summary>
        audio,
        book,
        card,
        electronic,
        fiche,
        film,
        magazine,
        manuscript,
        map,
        newspaper,
        photo,
        tombstone,
        video,
        Custom,
        Blank
    }
}

using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A record with a change date and the notes written with that date.
    /// </summary>
    public interface ILastSaved
    {
        DateTime LastSaved { get; set; }

        NoteCollection LastSavedNotes { get; }
    }
}

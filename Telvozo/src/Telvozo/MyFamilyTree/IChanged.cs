/*
 * Lets a type expose a read-only FlatNoteCollection of changed notes.
 */
using LiteDB;

namespace Telvozo.MyFamilyTree
{	
	public interface IChanged
    {
        FlatNoteCollection ChangedNotes { get; }
	}
}

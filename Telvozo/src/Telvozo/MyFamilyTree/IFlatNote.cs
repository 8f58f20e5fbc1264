/*
 * Lets a type expose its notes as a read-only FlatNoteCollection property.
 */
using LiteDB;

namespace Telvozo.MyFamilyTree
{	
	public interface IFlatNote
    {
        FlatNoteCollection FlatNotes { get; }
    }
}

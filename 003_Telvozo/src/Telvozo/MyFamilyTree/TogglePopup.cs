using System.Windows.Controls.Primitives;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The note editors' drop-down (PART_Popup): they save the edited note when it closes and load
    /// the editor when it opens, through the Opened and Closed events.
    /// </summary>
    public class TogglePopup : Popup
    {
    }
}

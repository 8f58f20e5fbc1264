using System.Windows.Controls.Primitives;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The popup a note editor opens from its summary to edit the notes in full; it closes when
    /// the user clicks outside it, and the editor saves on Closed.
    /// </summary>
    public class TogglePopup : Popup
    {
        public TogglePopup()
        {
            StaysOpen = false;
        }
    }
}

using System.Windows.Controls.Primitives;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The one popup the application shows at a time. While it is open, help is looked up from
    /// it rather than from the element under the mouse.
    /// </summary>
    internal static class SinglePopup
    {
        internal static Popup RootPopup { get; set; }
    }
}

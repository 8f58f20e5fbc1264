using System.Windows;
using System.Windows.Automation.Peers;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Automation peer of a control that screen readers announce by a name the control gives,
    /// rather than by the name its content would give.
    /// </summary>
    public class CustomNameAutomationPeer(FrameworkElement owner, string name) : FrameworkElementAutomationPeer(owner)
    {
        protected override string GetNameCore()
        {
            return name;
        }
    }
}

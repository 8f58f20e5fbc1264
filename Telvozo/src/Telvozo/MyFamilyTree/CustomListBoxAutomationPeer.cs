/*
 * Provides UI Automation support for a list box whose item peers report the Custom control type
 * and give a clickable point only for items that are on screen.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;

namespace Telvozo.MyFamilyTree
{
    public partial class CustomListBoxAutomationPeer<T>(ListBox owner) : ListBoxAutomationPeer(owner) where T : DependencyObject
    {
        internal partial class CustomListBoxItemAutomationPeer(object item, SelectorAutomationPeer selectorAutomationPeer) : ListBoxItemAutomationPeer(item, selectorAutomationPeer)
        {
            // The localized type name; its value is lost, so none is announced.
            private static string tmh;

            /// <summary>
            /// Every item is exposed to automation clients as a custom element instead of a list
            /// item.
            /// </summary>
            protected override AutomationControlType GetAutomationControlTypeCore()
            {
                return AutomationControlType.Custom;
            }

            protected override string GetLocalizedControlTypeCore()
            {
                return tmh;
            }

            protected override Point GetClickablePointCore()
            {
                // An on-screen item uses the base clickable point; an off-screen item returns NaN
                // coordinates, meaning it has no point to click.
                if (!IsOffscreenCore())
                {
                    return base.GetClickablePointCore();
                }
                return new Point(double.NaN, double.NaN);
            }
        }
    }
}

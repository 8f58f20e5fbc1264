/*
 * Exposes a static marker shared by item automation peers, so callers can check whether it is
 * still null or read it.
 */
using System.Windows.Automation.Peers;
using System.Windows;

namespace Telvozo.MyFamilyTree
{
    public partial class CustomListBoxAutomationPeer<T> : ListBoxAutomationPeer
         where T : DependencyObject
    {
        internal partial class CustomListBoxItemAutomationPeer : ListBoxItemAutomationPeer
        {
            /// <summary>
            /// Static inside a generic class, so each type argument T gets its own value, shared by
            /// all item peers for that T.
            /// </summary>
            private static object pew;

            internal static bool IsMarkerUnset()
            {
                return (pew == null);
            }

            internal static object GetMarker()
            {
                return pew;
            }
        }
    }
}

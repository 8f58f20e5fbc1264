using System.Windows.Threading;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// This class allows to pause the execution of a thread until all async dispatcher items are executed.
    /// <para>For details see: <see href="http://msdn.microsoft.com/en-us/magazine/dd419663.aspx#id0090043"/></para>
    /// </summary>
    internal static class UIDispatcherHelper
    {
        internal static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            // Render priority runs after pending higher-priority work, so queued layout and input
            // are processed first.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Render, (DispatcherOperationCallback)delegate(object param)
            {
                frame.Continue = false;
                return null;
            }, null);
            // Runs a nested message loop until the queued callback clears Continue; must be called
            // on a dispatcher thread.
            System.Windows.Threading.Dispatcher.PushFrame(frame);
        }
    }
}

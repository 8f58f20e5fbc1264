/*
 * Event arguments carrying a source and a separate double-click source.
 */
using System;

using Telvozo.MyFamilyTree;

namespace Telvozo.Dispatcher
{
    class ObserverOrderDispatcher : EventArgs
    {
        public Source Source { get; set; }
        public Source DoubleClickSource { get; set; }
    }
}

/*
 * Carries the new zoom value, fixed at construction, to handlers of zoom-change events.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    public class ZoomChangedEventArgs : EventArgs
    {
        private readonly double zoom;
        public double Zoom
        {
            get { return zoom; }
        }

        public ZoomChangedEventArgs(double zoom)
        {
            this.zoom = zoom;
        }
    }
}

using System;

namespace Telvozo.MyFamilyTree
{
    internal sealed partial class AppEventManager
    {
        // The commands of the menu and the shortcut keys that the shown view carries out: each
        // raises its request, which the view that can print, show a slideshow or check spelling
        // handles.

        internal event EventHandler PrintRequested;

        internal void Print()
        {
            PrintRequested?.Invoke(this, EventArgs.Empty);
        }

        internal event EventHandler SlideshowRequested;

        internal void StartSlideshow()
        {
            SlideshowRequested?.Invoke(this, EventArgs.Empty);
        }

        internal event EventHandler SpellCheckRequested;

        internal void CheckSpelling()
        {
            SpellCheckRequested?.Invoke(this, EventArgs.Empty);
        }
    }
}

using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Carries a path with an event: the tree file opened, the changed path, or a changed
    /// setting's name. It may be null.
    /// </summary>
    public class PathEventArgs : EventArgs
    {
        public string Path { get; set; }
    }
}

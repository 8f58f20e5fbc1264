namespace Genealogy.Shell
{
    using System;

    /// <summary>
    /// Carries the path of the file a signal is about; the hub sets it through zmi before any
    /// handler runs, and it may be null.
    /// </summary>
    internal class PathEventArgs : EventArgs
    {
        public string Path { get; private set; }

        internal void zmi(string path)
        {
            Path = path;
        }
    }
}

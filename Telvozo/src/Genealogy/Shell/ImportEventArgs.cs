namespace Genealogy.Shell
{
    using System;

    /// <summary>
    /// The arguments of the hub's import-completed signal.
    /// </summary>
    internal class ImportEventArgs : EventArgs
    {
    }
}

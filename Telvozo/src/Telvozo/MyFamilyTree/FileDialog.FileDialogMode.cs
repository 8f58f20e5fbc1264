namespace Telvozo.MyFamilyTree
{
    internal static partial class FileDialog
    {
        /// <summary>
        /// Which dialog ShowDialog opens: an open dialog with several files allowed, a save
        /// dialog, or an open dialog for one file that checks the choice itself.
        /// </summary>
        internal enum FileDialogMode
        {
            Open,
            Save,
            CustomDialog
        }
    }
}

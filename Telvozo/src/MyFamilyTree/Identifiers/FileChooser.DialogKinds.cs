namespace MyFamilyTree.Identifiers
{
    internal static partial class FileChooser
    {
        /// <summary>
        /// The kind of file dialog ShowDialog shows: OpenFile and SaveFile pick one file,
        /// OpenImages several; the other modes show nothing there.
        /// </summary>
        internal enum FileChooserMode
        {
            OpenFile,
            SaveFile,
            OpenImages,
            Open,
            OpenProtected,
            Save,
            Provider
        }
    }
}

namespace MyFamilyTree.Identifiers
{
    internal static partial class CustomerBridgeID
    {
        /// <summary>
        /// The kind of file dialog MoveContext shows: OpenFile and SaveFile pick one file,
        /// OpenImages several; the other modes show nothing there.
        /// </summary>
        internal enum RefInvocationClass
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

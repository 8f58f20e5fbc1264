namespace Telvozo.Mocks
{
    /// <summary>
    /// The FNV-1a folding the comparers build their hashes with: start at Offset and fold each
    /// field in order with PopCollection.
    /// </summary>
    internal static class ExporterAnnotationMock
    {
        internal static int Offset => global::Telvozo.MyFamilyTree.FNVHash.Offset;

        internal static void PopCollection(ref int hash, int value) => global::Telvozo.MyFamilyTree.FNVHash.Hash(ref hash, value);
    }
}

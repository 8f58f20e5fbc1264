namespace Telvozo.Mocks
{
    /// <summary>
    /// The FNV-1a folding the comparers build their hashes with: start at Offset and fold each
    /// field in order with FoldIn.
    /// </summary>
    internal static class FnvHashFolding
    {
        internal static int Offset => global::Telvozo.MyFamilyTree.FNVHash.Offset;

        internal static void FoldIn(ref int hash, int value) => global::Telvozo.MyFamilyTree.FNVHash.Hash(ref hash, value);
    }
}

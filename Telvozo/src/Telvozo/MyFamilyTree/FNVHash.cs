namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// FNV-1a folding of 32-bit values, as the comparers build their hashes: start at Offset and
    /// fold each field in order. The step stands under several names, as its callers name it.
    /// </summary>
    internal static class FNVHash
    {
        private const int Prime = 16777619;

        /// <summary>
        /// 2166136261 read as a signed int.
        /// </summary>
        internal static int Offset => unchecked((int)2166136261);

        internal static void Hash(ref int hash, int value)
        {
            hash = unchecked((hash ^ value) * Prime);
        }

        internal static void Add(ref int hash, int value) => Hash(ref hash, value);

        internal static void AddField(ref int hash, int value) => Hash(ref hash, value);

        internal static void Combine(ref int hash, int value) => Hash(ref hash, value);

        internal static void HashCombine(ref int hash, int value) => Hash(ref hash, value);

        internal static void FNVHashNextWord(ref int hash, int value) => Hash(ref hash, value);

        internal static void Shuffle(ref int hash, int value) => Hash(ref hash, value);

        internal static void dse(ref int hash, int value) => Hash(ref hash, value);

        internal static void hew(ref int hash, int value) => Hash(ref hash, value);
    }
}

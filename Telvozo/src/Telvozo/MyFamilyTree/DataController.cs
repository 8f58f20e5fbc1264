namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Settings of the tree's database.
    /// </summary>
    internal static class DataController
    {
        /// <summary>
        /// Guids are written as their 32 hex digits, without separators or braces.
        /// </summary>
        internal const string LITEDB_UUID_FORMAT = "N";
    }
}

namespace MyFamilyTree.Messages
{
    /// <summary>
    /// Has only the None member, so a default-initialised value equals None.
    /// </summary>
    internal enum DatabaseTokenizer
    {
        None,
    }
}

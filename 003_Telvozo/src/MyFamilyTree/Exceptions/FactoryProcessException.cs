namespace MyFamilyTree.Exceptions
{
    internal enum FactoryProcessException
    {
        /// <summary>
        /// Explicit numbers keep stored values stable; do not renumber existing members.
        /// </summary>
        Sibling = 5,
        Husband = 6,
        Wife = 7,
        Spouse = 8,
        Child = 11,
        None = 15,
        SpousePartner = 16,
    }
}
